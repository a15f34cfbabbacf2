/*
 * Holds the program's state as public static fields, grouped by the comments below, so any page
 * reads and writes them directly, with no copies or change events. Fields with no initializer
 * start at the language defaults: null for strings, 0 for numbers and false for flags. The fields
 * set to "" here can be compared with "" before anything fills them. The saved-settings group is
 * the set that databits loads and writes back.
 */
using System;
using System.Data.OleDb;

namespace WiFi_TH
{
    /// <summary>
    /// The program's shared state: the open databases, layout sizes, the sensor being set up and the
    /// settings databits keeps between runs. The data-file methods are in another part of this class.
    /// </summary>
    public static partial class globalclass
    {
        // connections, layout, paths (set by outerwin at start-up)
        public static OleDbConnection dbconn;
        public static OleDbConnection lanconn;
        public static int bwidth;
        public static int tbar;
        public static string temppath;
        public static bool isFrench;
        public static string checknum;

        // saved settings (databits)
        public static bool useSQL;
        /// <summary>
        /// "normal" is kept when settings.txt has no sensorview line or an empty one, because
        /// databits skips empty values.
        /// </summary>
        public static string sensorview = "normal";
        /// <summary>
        /// Empty until databits loads a path; saveconfig writes it back as it stands, so an empty
        /// value stays empty across runs.
        /// </summary>
        public static string datacopypath = "";
        public static string cloudUrl = "";
        /// <summary>
        /// Stays 0 when settings.txt lacks the key, and becomes 0 when the value is not an integer,
        /// since databits reads it with int.TryParse; the same holds for the other two int
        /// settings.
        /// </summary>
        public static int clouduserid;
        public static int cloudaccountid;
        public static string listenerUrl = "";
        /// <summary>
        /// saveconfig writes the number as it stands, 0 included.
        /// </summary>
        public static int listenerPort;

        // the sensor being set up (filled over serial)
        public static string sensormac;
        public static string macaddress;
        public static string testmacaddress;
        public static string sensortype;
        public static string sensorfv;
        public static string fullsensorfv;
        public static string gainspanfv;
        public static string sensorname;
        public static string commport;
        /// <summary>
        /// Starts empty. When one of the data-file methods fails, it overwrites this with the
        /// exception message in parentheses, led by a space, and returns false.
        /// </summary>
        public static string sensorDebug = "";
        public static string minsensorfv;
        public static bool pcSensor;

        // settings edited by the set-up pages
        public static int tempunit;
        public static int sampleperiod;
        public static int nosamples;
        public static int tempminalarm;
        public static int tempmaxalarm;
        public static int tempminalarm2;
        public static int tempmaxalarm2;
        public static int tempalarmhold;
        public static int tempalarmhold2;
        public static int humidminalarm;
        public static int humidmaxalarm;
        public static int humidalarmhold;
        public static int alarmdelay;
        public static int alarmdelay2;
        public static int audit;
        public static int probetype;
        public static int probetype2;
        public static int noprobes;
        public static int noprobes2;
        public static double tempmin;
        public static double tempmax;
        public static double tempmin2;
        public static double tempmax2;
        public static double tempmin_label;
        public static double tempmax_label;
        public static double tempmin2_label;
        public static double tempmax2_label;
        public static float humidmin;
        public static float humidmax;
        public static string channel1name;
        public static string channel2name;
        public static string origchannel1name;
        public static string origchannel2name;
        public static bool newsession;

        // alert module
        public static int alertmute;
        public static int alertsnooze;
        public static int alertvol;
        public static string alertsound;
        public static string attachedsensors;
        public static bool audioalert;
        public static bool visualalert;

        // network
        public static string ssid;
        public static string password;
        public static string security;
        public static string channel;
        public static string hostip;
        public static string realhostip;
        public static string sensorip;
        public static string subnet;
        /// <summary>
        /// These address fields start as "" rather than null, unlike most strings here, so they can
        /// be compared with "" before anything sets them.
        /// </summary>
        public static string staticipaddr = "";
        public static string staticgateway = "";
        public static string staticsubnet = "";
        public static string lockapmac = "";
        public static string networkadaptor = "";
        public static string entusername;
        public static string entpassword;
        public static string entauthentication;
        public static string rementusername;
        public static string rementauthentication;
        /// <summary>
        /// connecttest uses this as its failure text in place of the standard message when it is
        /// not "".
        /// </summary>
        public static string extranet;
        public static int selnet;
        public static string[] networksfound;
        public static bool doingCloud;

        // sensor list
        public static string sensorlistvals;
        public static int delsensorid;

        // listener and data side
        public static bool recreateData;
        public static bool restartlisten;
        public static bool inDates;
        public static string tempback;
        public static string humidback;
        public static int threadcount;
    }
}
