/*
 * Holds process-wide settings in static fields and offers helpers that read them. The helpers pick
 * resource images and icons by prefix, build colours, parse hidden sections, convert temperatures
 * and map sensor names. getSensorNames fills the sensorNames table from sensormap.ini, and
 * getSensorName only finds mapped names after that has run. getSensorConfig reads one sensor row
 * through globalclass.dbconn and formats it as tagged text lines. getTrans looks up translated UI
 * text through globalclass.lanconn. Because every member is static, whatever one caller sets is
 * seen by all the others.
 */
using System;
using System.Resources;
using System.Drawing;
using System.IO;
using System.Data;
using System.Windows.Forms;
using FieldUpdate.Properties;
using System.Data.OleDb;



namespace FieldUpdate
{
    class Config
    {
        /// <summary>
        /// Backing fields for the static properties below; nothing in this class sets them, so
        /// callers must assign them before the helpers that read them are used.
        /// </summary>
        private static string m_imgprefix;
        private static string m_sensortitlename;
        private static string m_sensorname;
        private static string m_softwarename;
        private static string m_skipsections;
        /// <summary>
        /// Main colour components; getColour treats a red value of -1 as "not configured" and
        /// ignores green and blue in that case.
        /// </summary>
        private static int m_redval;
        private static int m_greenval;
        private static int m_blueval;
        /// <summary>
        /// Background and selected-background components are passed straight to Color.FromArgb, so
        /// each must be 0 to 255 or that call throws.
        /// </summary>
        private static int m_backredval;
        private static int m_backgreenval;
        private static int m_backblueval;
        private static int m_selbackredval;
        private static int m_selbackgreenval;
        private static int m_selbackblueval;
        private static int m_sampleperiod;
        private static int m_nosamples;
        private static string m_firmwarelink;
        /// <summary>
        /// Two text columns, origname and mappedname; getSensorNames replaces the whole table, so
        /// references taken earlier keep the old rows.
        /// </summary>
        public static DataTable sensorNames = new DataTable();


        /// <summary>
        /// Each property below only reads or writes its backing field, with no checks or change
        /// notification.
        /// </summary>
        public static string imgprefix
        {
          get
          {
            return m_imgprefix;
          }
          set
          {
            m_imgprefix = value;
          }
        }

        public static string sensortitlename
        {
            get
            {
                return m_sensortitlename;
            }
            set
            {
                m_sensortitlename = value;
            }
        }

        public static string sensorname
        {
            get
            {
                return m_sensorname;
            }
            set
            {
                m_sensorname = value;
            }
        }

        public static string softwarename
        {
            get
            {
                return m_softwarename;
            }
            set
            {
                m_softwarename = value;
            }
        }

        public static string skipsections
        {
            get
            {
                return m_skipsections;
            }
            set
            {
                m_skipsections = value;
            }
        }

        public static int redval
        {
            get
            {
                return m_redval;
            }
            set
            {
                m_redval = value;
            }
        }
        
        public static int greenval
        {
            get
            {
                return m_greenval;
            }
            set
            {
                m_greenval = value;
            }
        }

                public static int blueval
        {
            get
            {
                return m_blueval;
            }
            set
            {
                m_blueval = value;
            }
        }

                public static int backredval
        {
            get
            {
                return m_backredval;
            }
            set
            {
                m_backredval = value;
            }
        }
        
                public static int backgreenval
        {
            get
            {
                return m_backgreenval;
            }
            set
            {
                m_backgreenval = value;
            }
        }

                public static int backblueval
        {
            get
            {
                return m_backblueval;
            }
            set
            {
                m_backblueval = value;
            }
        }

                public static int selbackredval
        {
            get
            {
                return m_selbackredval;
            }
            set
            {
                m_selbackredval = value;
            }
        }

                public static int selbackgreenval
        {
            get
            {
                return m_selbackgreenval;
            }
            set
            {
                m_selbackgreenval = value;
            }
        }

                public static int selbackblueval
        {
            get
            {
                return m_selbackblueval;
            }
            set
            {
                m_selbackblueval = value;
            }
        }

                public static int sampleperiod
        {
            get
            {
                return m_sampleperiod;
            }
            set
            {
                m_sampleperiod = value;
            }
        }
        
                public static int nosamples
        {
            get
            {
                return m_nosamples;
            }
            set
            {
                m_nosamples = value;
            }

        }

                public static string firmwarelink
        {
            get
            {
                return m_firmwarelink;
            }
            set
            {
                m_firmwarelink = value;
            }
        }

        /// <summary>
        /// Looks up imgprefix + imgname in the project resources, so the same image name resolves
        /// to a different bitmap per prefix; an unknown name gives null from GetObject.
        /// </summary>
        public static Bitmap getImg(string imgname)
        {
            ResourceManager rm = Properties.Resources.ResourceManager;
            Bitmap img = (Bitmap)rm.GetObject(imgprefix + imgname);
            return img;
        }

        /// <summary>
        /// Returns the application icon, chosen by software name first and otherwise by imgprefix.
        /// </summary>
        public static Icon getIcon()
        {
            ResourceManager rm = Properties.Resources.ResourceManager;
            // Exact, case-sensitive match; any other software name takes the prefixed icon.
            if (Config.softwarename == "Diligence WiFi")
            {
                Icon img = (Icon)rm.GetObject("dili_EL_WiFi");
                return img;
            }
            else
            {
                Icon img = (Icon)rm.GetObject(imgprefix + "EL_WiFi");
                return img;                
            }
        }

        /// <summary>
        /// Builds a fresh two-column table, so when the file is absent the result is an empty table
        /// rather than the previous mapping.
        /// </summary>
        public static void getSensorNames(string startuppath)
        {
            sensorNames = new DataTable();
            DataColumn column;
            column = new DataColumn("origname");
            sensorNames.Columns.Add(column);
            column = new DataColumn("mappedname");
            sensorNames.Columns.Add(column);

            // The map file is expected directly in the given folder, with one "original,mapped"
            // pair per line.
            if (File.Exists(startuppath + "\\sensormap.ini"))
            {
                TextReader tr = new StreamReader(startuppath + "\\sensormap.ini");
                string line = tr.ReadToEnd();
                // Splitting on '\n' alone leaves a trailing '\r' on Windows line endings, which
                // the next step turns into a space and Trim then removes.
                string[] names = line.Split('\n');
            
                foreach (string name in names)
                {
                    // Example: "abc , Fridge 1\r" becomes origname "abc" and mappedname "Fridge
                    // 1".
                    string cleanname = name.Replace('\r',' ');
                    string[] namemap = cleanname.Split(',');
                    // Blank lines and lines without a comma are skipped; fields after the second
                    // are ignored.
                    if (namemap.Length < 2) continue;
                    DataRow row = sensorNames.Rows.Add();
                    row[0] = namemap[0].Trim();
                    row[1] = namemap[1].Trim();
                    row.AcceptChanges();
                }
            }
        }

        /// <summary>
        /// Case-insensitive lookup of an original sensor name; the first matching row wins, and an
        /// unmatched name comes back unchanged.
        /// </summary>
        public static string getSensorName(string origname)
        {
            foreach(DataRow row in sensorNames.Rows)
            {
                if(row[0].ToString().ToLower() == origname.ToLower())
                {
                    return row[1].ToString().Trim();
                }
            }

            return origname;

        }

        /// <summary>
        /// Falls back to green when red is -1; any other red value, together with green and blue,
        /// must be in 0 to 255.
        /// </summary>
        public static Color getColour()
        {
            if (redval != -1)
            {
                return Color.FromArgb(redval, greenval, blueval);
            }
            else
            {
                return Color.Green;
            }
        }


        /// <summary>
        /// Background colour built from the three back* components with no fallback.
        /// </summary>
        public static Color getBGColour()
        {
            return Color.FromArgb(backredval, backgreenval, backblueval);
        }

        public static Color getBGSelColour()
        {
            return Color.FromArgb(selbackredval, selbackgreenval, selbackblueval);
        }

        /// <summary>
        /// Reports whether a section number appears in the comma-separated skipsections list, for
        /// example "2,,5" hides 2 and 5.
        /// </summary>
        public static bool hideSection(int sectionno)
        {
            string[] sections = skipsections.Split(',');
            foreach (string section in sections)
            {
                // Empty entries from doubled or trailing commas are skipped, but an entry with
                // spaces or letters makes Convert.ToInt32 throw.
                if (section != "")
                {
                    if (Convert.ToInt32(section) == sectionno)
                        return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Converts Celsius to Fahrenheit rounded to the nearest half degree. Example: 21.3 C gives
        /// 70.34, rounded to 70.3; doubled this is 140.6, which rounds to 141; halved it is 70.5.
        /// </summary>
        public static double ctof(double c)
        {
            // The first Math.Round uses the default to-even rule, so only the doubled value uses
            // away-from-zero rounding.
            double retval = Math.Round((1.8 * c + 32), 1);
            retval = Math.Round(retval * 2, MidpointRounding.AwayFromZero);

            return Math.Round(retval / 2, 1);
        }

        /// <summary>
        /// Builds a text header for one sensor: "&lt;Tag&gt;value" lines joined by CRLF, then a CSV
        /// column line. Status bits 7 to 10 report whether the enabled temperature and humidity
        /// alarms have fired.
        /// </summary>
        public static string getSensorConfig(int sensorid, uint status)
        {
            string retval = "";
            DataSet ds = new DataSet();

            OleDbCommand cmd = new OleDbCommand("SELECT sensors.macaddress, sensors.sensorname, sensors.sampleperiod, " +
                "sensors.tempunit, sensors.tempmaxalarm, sensors.tempminalarm, sensors.humidmaxalarm, sensors.humidminalarm, " +
                "sensors.nosamples, sensors.tempmax, sensors.tempmin, sensors.humidmax, sensors.humidmin, sensors.humidalarmhold, " +
                "sensors.tempalarmhold, sensors.ssid, sensors.sensortype, sensors.firmwareversion, sensors.noprobe, " +
                "sensors.probetype, sensors.rssi, sensors.battery " +
                "from sensors where sensors.sensorid = @sensorid", globalclass.dbconn);
            // The query and Fill sit outside the try below, so database errors reach the caller
            // while row-level errors do not.
            cmd.Parameters.AddWithValue("@sensorid", sensorid);
            OleDbDataAdapter da = new OleDbDataAdapter(cmd);
            da.Fill(ds);
            da.Dispose();
            cmd.Dispose();
            // If the sensor id has no row, Rows[0] throws and the catch returns an empty string; a
            // conversion failure further down returns the lines built so far without the CSV line.
            try
            {
                DataRow dr = ds.Tables[0].Rows[0];
                if (dr["sensorname"] != DBNull.Value)
                {
                    // Each tag is preceded by CRLF unless it is the first line written, so the
                    // text never starts with a blank line.
                    if (retval == "")
                    { retval = "<Sensor Name>" + dr["sensorname"].ToString(); }
                    else
                    { retval = retval + "\r\n<Sensor Name>" + dr["sensorname"].ToString(); }
                }
                if (dr["sensortype"] != DBNull.Value)
                {
                    string sensortype = dr["sensortype"].ToString();
                    // Every occurrence of a fixed substring is removed from the stored sensor type
                    // before it is shown.
                    if (retval == "")
                    { retval = "<Sensor Type>" + sensortype.ToString().Replace("EL-WiFi-", ""); }
                    else
                    { retval = retval + "\r\n<Sensor Type>" + sensortype.ToString().Replace("EL-WiFi-", ""); }
                }
                if (dr["firmwareversion"] != DBNull.Value)
                {
                    if (retval == "")
                    { retval = "<Firmware Version>" + dr["firmwareversion"].ToString(); }
                    else
                    { retval = retval + "\r\n<Firmware Version>" + dr["firmwareversion"].ToString(); }
                }
                if (dr["macaddress"] != DBNull.Value)
                {
                    if (retval == "")
                    { retval = "<Sensor MAC>" + dr["macaddress"].ToString(); }
                    else
                    { retval = retval + "\r\n<Sensor MAC>" + dr["macaddress"].ToString(); }
                }
                if (dr["ssid"] != DBNull.Value)
                {
                    if (retval == "")
                    { retval = "<SSID>" + dr["ssid"].ToString(); }
                    else
                    { retval = retval + "\r\n<SSID>" + dr["ssid"].ToString(); }
                }
                // Transmit frequency is only written when a sample period exists, and it is
                // written after the sample-rate line.
                if (dr["sampleperiod"] != DBNull.Value)
                {
                    if (retval == "")
                    { retval = "<Sample Rate>" + dr["sampleperiod"].ToString(); }
                    else
                    { retval = retval + "\r\n<Sample Rate>" + dr["sampleperiod"].ToString(); }

                    if (dr["nosamples"] != DBNull.Value)
                    {
                        // Example: 5 samples at a period of 10 gives 50.
                        Int32 minstx = Convert.ToInt32(dr["nosamples"]) * Convert.ToInt32(dr["sampleperiod"]);
                        if (retval == "")
                        { retval = "<Transmit Frequency>" + (minstx).ToString(); }
                        else
                        { retval = retval + "\r\n<Transmit Frequency>" + (minstx).ToString(); }
                    }
                }
                // The scale defaults to Celsius; only a stored tempunit of exactly "0" selects
                // Fahrenheit, and the choice also decides whether the thresholds below are
                // converted.
                string unit = "C";
                if (dr["tempunit"] != DBNull.Value)
                {
                    if (dr["tempunit"].ToString() == "0") unit = "F";
                    if (retval == "")
                    { retval = "<Temp Scale>" + unit; }
                    else
                    { retval = retval + "\r\n<Temp Scale>" + unit; }
                }

                // Thresholds appear only when the alarm flag is "1" and a limit is stored.
                if (dr["tempmaxalarm"] != DBNull.Value && dr["tempmax"] != DBNull.Value)
                {
                    if (dr["tempmaxalarm"].ToString() == "1")
                    {
                        // The stored limit is parsed with the invariant culture, but ToString
                        // below formats it in the current culture.
                        Double tempmax = Convert.ToDouble(dr["tempmax"], System.Globalization.CultureInfo.InvariantCulture);
                        if (unit == "F")
                        {
                            tempmax = ctof(tempmax);
                        }
                        if (retval == "")
                        { retval = "<Temp High Alarm>" + tempmax.ToString(); }
                        else
                        { retval = retval + "\r\n<Temp High Alarm>" + tempmax.ToString(); }
                    }
                }
                if (dr["tempminalarm"] != DBNull.Value && dr["tempmin"] != DBNull.Value)
                {
                    if (dr["tempminalarm"].ToString() == "1")
                    {
                        Double tempmin = Convert.ToDouble(dr["tempmin"], System.Globalization.CultureInfo.InvariantCulture);
                        if (unit == "F")
                        {
                            tempmin = ctof(tempmin);
                        }
                        if (retval == "")
                        { retval = "<Temp Low Alarm>" + tempmin.ToString(); }
                        else
                        { retval = retval + "\r\n<Temp Low Alarm>" + tempmin.ToString(); }
                    }
                }
                // Humidity limits are written as stored, with no conversion or parsing.
                if (dr["humidmaxalarm"] != DBNull.Value && dr["humidmax"] != DBNull.Value)
                {
                    if (dr["humidmaxalarm"].ToString() == "1")
                    {
                        if (retval == "")
                        { retval = "<Humidity High Alarm>" + dr["humidmax"].ToString(); }
                        else
                        { retval = retval + "\r\n<Humidity High Alarm>" + dr["humidmax"].ToString(); }
                    }
                }
                if (dr["humidminalarm"] != DBNull.Value && dr["humidmin"] != DBNull.Value)
                {
                    if (dr["humidminalarm"].ToString() == "1")
                    {
                        if (retval == "")
                        { retval = "<Humidity Low Alarm>" + dr["humidmin"].ToString(); }
                        else
                        { retval = retval + "\r\n<Humidity Low Alarm>" + dr["humidmin"].ToString(); }
                    }
                }

                // The triggered lines repeat the same enable checks as the threshold lines, so a
                // disabled alarm never shows a triggered state.
                if (dr["tempmaxalarm"] != DBNull.Value && dr["tempmax"] != DBNull.Value)
                {
                    if (dr["tempmaxalarm"].ToString() == "1")
                    {
                        string alarmstatus = "NO";
                        // Example: status 0x80 sets bit 7, so the high temperature alarm reads
                        // YES; bits 8, 9 and 10 below follow the same pattern.
                        if (((status >> 7) & 0x0001) == 1) alarmstatus = "YES";
                        if (retval == "")
                        { retval = "<Temperature High Alarm Triggered>" + alarmstatus; }
                        else
                        { retval = retval + "\r\n<Temperature High Alarm Triggered>" + alarmstatus; }
                    }
                }

                if (dr["tempminalarm"] != DBNull.Value && dr["tempmin"] != DBNull.Value)
                {
                    if (dr["tempminalarm"].ToString() == "1")
                    {
                        string alarmstatus = "NO";
                        if (((status >> 8) & 0x0001) == 1) alarmstatus = "YES";
                        if (retval == "")
                        { retval = "<Temperature Low Alarm Triggered>" + alarmstatus; }
                        else
                        { retval = retval + "\r\n<Temperature Low Alarm Triggered>" + alarmstatus; }
                    }
                }

                if (dr["humidmaxalarm"] != DBNull.Value && dr["humidmax"] != DBNull.Value)
                {
                    if (dr["humidmaxalarm"].ToString() == "1")
                    {
                        string alarmstatus = "NO";
                        if (((status >> 9) & 0x0001) == 1) alarmstatus = "YES";
                        if (retval == "")
                        { retval = "<Humidity High Alarm Triggered>" + alarmstatus; }
                        else
                        { retval = retval + "\r\n<Humidity High Alarm Triggered>" + alarmstatus; }
                    }
                }
                if (dr["humidminalarm"] != DBNull.Value && dr["humidmin"] != DBNull.Value)
                {
                    if (dr["humidminalarm"].ToString() == "1")
                    {
                        string alarmstatus = "NO";
                        if (((status >> 10) & 0x0001) == 1) alarmstatus = "YES";
                        if (retval == "")
                        { retval = "<Humidity Low Alarm Triggered>" + alarmstatus; }
                        else
                        { retval = retval + "\r\n<Humidity Low Alarm Triggered>" + alarmstatus; }
                    }
                }

                if (dr["battery"] != DBNull.Value)
                {
                    // Integer division drops the last digit, so a stored 37 gives 3.
                    Int32 battery = Convert.ToInt32(dr["battery"]) / 10;
                    if (retval == "")
                    { retval = "<Battery Status>" + battery.ToString(); }
                    else
                    { retval = retval + "\r\n<Battery Status>" + battery.ToString(); }
                }

                if (dr["rssi"] != DBNull.Value)
                {
                    // Division truncates toward zero, so a stored -65 gives -6.
                    Int32 signal = Convert.ToInt32(dr["rssi"]) / 10;
                    if (retval == "")
                    { retval = "<Signal Strength>" + signal.ToString(); }
                    else
                    { retval = retval + "\r\n<Signal Strength>" + signal.ToString(); }
                }

                // A CRLF separates the tagged lines from the CSV line; with no tags, the CSV line
                // starts the text.
                if (retval == "")
                { }
                else
                {
                    retval += "\r\n";
                }

                // This column line is the last thing written, so output that ends without it means
                // an exception stopped the formatting early.
                retval += "time,temperature,humidity,samplestart,recdate\r\n";




            }
            catch { }


            return retval;
        }

        /// <summary>
        /// Returns translated UI text, falling back to origtext. With a label it looks up by form
        /// and label; without one it looks up by form and English text, then by English text alone
        /// across all forms.
        /// </summary>
        public static string getTrans(string form, string label = "", string origtext = "")
        {
            // With no language connection every call returns the given text untranslated.
            if (globalclass.lanconn == null) return origtext;

            string retval = origtext;
            if (label == "")
            {
                OleDbCommand cmd = new OleDbCommand("SELECT [english],[translation] from [translation] where [form] = @form and [english] = @origtext", globalclass.lanconn);
                cmd.Parameters.AddWithValue("@form", form);
                cmd.Parameters.AddWithValue("@origtext", origtext);
                OleDbDataAdapter da = new OleDbDataAdapter(cmd);
                DataTable options = new DataTable();
                da.Fill(options);
                cmd.Dispose();
                da.Dispose();

                // With several rows, the first whose English text equals origtext in an ordinal,
                // case-sensitive C# comparison is used, and its translation is taken even when
                // blank; if none match, origtext is kept.
                if (options.Rows.Count > 1)
                {
                    foreach (DataRow dr in options.Rows)
                    {
                        if (dr[0].ToString() == origtext)
                        {
                            retval = dr[1].ToString();
                            break;
                        }
                    }
                }
                else
                {
                    // A single row is used only when its translation is not blank.
                    if (options.Rows.Count > 0)
                    {
                        if (options.Rows[0][1].ToString().Trim() != "")
                        {
                            retval = options.Rows[0][1].ToString();
                        }
                    }
                    else
                    {

                        // This fallback ignores the form, so the first match from any form is
                        // used.
                        cmd = new OleDbCommand("SELECT [translation] from [translation] where [english] like @origtext", globalclass.lanconn);
                        // For multi-line text only the part before the first CR or LF is matched
                        // as a prefix, for example "Save\r\nAll" is searched as "Save%". retval
                        // still holds the full original text when nothing is found.
                        if (origtext.Contains("\r") || origtext.Contains("\n"))
                        {
                            Int32 pos1 = origtext.IndexOf("\r");
                            Int32 pos2 = origtext.IndexOf("\n");
                            Int32 startindex = -1;
                            if (pos1 > -1 && pos2 > -1)
                            {
                                if (pos1 < pos2)
                                    startindex = pos1;
                                else
                                    startindex = pos2;
                            }
                            else
                            {
                                if (pos1 > -1)
                                    startindex = pos1;
                                else
                                    startindex = pos2;
                            }
                            origtext = origtext.Substring(0, startindex);
                            cmd.Parameters.AddWithValue("@origtext", origtext + "%");
                        }
                        else
                        {
                            cmd.Parameters.AddWithValue("@origtext", origtext);
                        }
                        // With no row, ExecuteScalar returns null rather than DBNull, so the test
                        // passes and ToString inside the try throws; the catch keeps the fallback
                        // text.
                        if (cmd.ExecuteScalar() != DBNull.Value)
                        {
                            try
                            {
                                string temp = cmd.ExecuteScalar().ToString();
                                if (temp.Trim() != "")
                                {
                                    retval = temp;
                                }
                            }
                            catch
                            { }
                        }
                        cmd.Dispose();
                    }
                }
            }
            else
            {
                // With a label, only the first matching row is considered, and its translation is
                // used only when not blank.
                OleDbCommand cmd = new OleDbCommand("SELECT [english],[translation] from [translation] where [form] = @form and [label] = @label", globalclass.lanconn);
                cmd.Parameters.AddWithValue("@form", form);
                cmd.Parameters.AddWithValue("@label", label);
                OleDbDataAdapter da = new OleDbDataAdapter(cmd);
                DataTable options = new DataTable();
                da.Fill(options);
                cmd.Dispose();
                da.Dispose();

                if (options.Rows.Count > 0)
                {
                    if (options.Rows[0][1].ToString().Trim() != "")
                    {
                        retval = options.Rows[0][1].ToString();
                    }
                }
            }

            return retval;
        }
    }
}
