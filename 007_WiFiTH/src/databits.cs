/*
 * Reads and writes a few globalclass fields as "name=value" lines in settings.txt. loadconfig
 * copies each value it finds into its globalclass field and leaves the field's default when the
 * key is absent. saveconfig rewrites the whole file from the current globalclass values in the
 * same key format, so loadconfig at start-up picks up whatever the last save held.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace WiFi_TH
{
    /// <summary>
    /// Keeps the settings the program holds between runs, and nothing else sets, in a plain
    /// "name=value" file beside the program: the sensor list view, SQL mode, the data copy folder,
    /// the cloud sign-in values and the cloud listener address.
    /// </summary>
    public class databits
    {
        /// <summary>
        /// BaseDirectory, not the working directory, so the same file is used however the program
        /// is started.
        /// </summary>
        public static string configfile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.txt");

        public void loadconfig()
        {
            // With no file, globalclass keeps its field defaults, such as sensorview "normal".
            if (!File.Exists(configfile)) return;
            Dictionary<string, string> vals = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(configfile))
            {
                int eq = line.IndexOf('=');
                // Splits at the first '=', so "a=b=c" gives key "a" and value "b=c". Lines with no
                // '=', or starting with one, are skipped, and a repeated key keeps its last value.
                if (eq > 0) vals[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Trim();
            }
            string v;
            // An empty sensorview is ignored, so the default survives.
            if (vals.TryGetValue("sensorview", out v) && v != "") globalclass.sensorview = v;
            // Any value other than exactly "1" turns SQL mode off.
            if (vals.TryGetValue("useSQL", out v)) globalclass.useSQL = v == "1";
            if (vals.TryGetValue("datacopypath", out v)) globalclass.datacopypath = v;
            if (vals.TryGetValue("cloudUrl", out v)) globalclass.cloudUrl = v;
            // A value that is not an integer sets the field to 0, because int.TryParse writes 0 to
            // its out argument when it fails.
            if (vals.TryGetValue("clouduserid", out v)) int.TryParse(v, out globalclass.clouduserid);
            if (vals.TryGetValue("cloudaccountid", out v)) int.TryParse(v, out globalclass.cloudaccountid);
            if (vals.TryGetValue("listenerUrl", out v)) globalclass.listenerUrl = v;
            if (vals.TryGetValue("listenerPort", out v)) int.TryParse(v, out globalclass.listenerPort);
        }

        public void saveconfig()
        {
            // Every key is written each time, and keys not listed here are dropped from the file.
            File.WriteAllLines(configfile, new string[] {
                "sensorview=" + globalclass.sensorview,
                "useSQL=" + (globalclass.useSQL ? "1" : "0"),
                "datacopypath=" + globalclass.datacopypath,
                "cloudUrl=" + globalclass.cloudUrl,
                "clouduserid=" + globalclass.clouduserid,
                "cloudaccountid=" + globalclass.cloudaccountid,
                "listenerUrl=" + globalclass.listenerUrl,
                "listenerPort=" + globalclass.listenerPort });
        }
    }
}
