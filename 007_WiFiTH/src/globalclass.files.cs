using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace WiFi_TH
{
    /// <summary>
    /// The text data files (used when useSQL is false). The listeners append each sensor's readings to
    /// StartupPath\sensor&lt;id&gt;.wdf, lines "Y-M-D h:m:s,&lt;temp&gt;,&lt;hum&gt;,&lt;samplestart&gt;,&lt;received&gt;[,&lt;extra&gt;]"
    /// under the header line of the template blsensor.wdf. Readings closed off or exported become text files in
    /// Documents\&lt;softwarename&gt; named sensor&lt;id&gt;_D_M_Y_h_m_s_D_M_Y_h_m_s[_current].txt (first and last
    /// reading), in the graph program's log format; oldsensor&lt;id&gt;_... files hold retired readings, which the
    /// sensor's own lists leave out.
    /// </summary>
    public static partial class globalclass
    {
        static readonly object fileLock = new object();

        static string dataFile(string prefix, int sensorid)
        {
            return Path.Combine(Application.StartupPath, prefix + sensorid.ToString() + ".wdf");
        }

        static string textFolder()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Config.softwarename);
        }

        /// <summary>
        /// current: writes the readings so far as sensor&lt;id&gt;_..._current.txt (for the date-range page).
        /// newfile: closes the readings off into sensor&lt;id&gt;_....txt and starts the .wdf afresh from the template
        /// (a new logging session, a file the listener cannot read); retire: files them, and the sensor's earlier
        /// text files, as oldsensor&lt;id&gt;_... instead (readings deleted, sensor set up anew). No caller sets the
        /// last flag. False, with the reason in sensorDebug, when a file cannot be read or written.
        /// </summary>
        public static bool createCSV(int sensorid, bool current, bool newfile, bool retire, bool unused)
        {
            lock (fileLock)
            {
                try
                {
                    List<string[]> rows = readRows(dataFile("sensor", sensorid));
                    string folder = textFolder();
                    Directory.CreateDirectory(folder);
                    if (current) writeText(folder, "sensor", sensorid, rows, "_current");
                    if (newfile)
                    {
                        writeText(folder, retire ? "oldsensor" : "sensor", sensorid, rows, "");
                        foreach (string f in Directory.GetFiles(folder, "sensor" + sensorid.ToString() + "_*.txt"))
                        {
                            if (f.EndsWith("_current.txt")) File.Delete(f);
                            else if (retire) File.Copy(f, Path.Combine(folder, "old" + Path.GetFileName(f)), true);
                            if (retire && File.Exists(f)) File.Delete(f);
                        }
                        File.Copy(Path.Combine(Application.StartupPath, "blsensor.wdf"), dataFile("sensor", sensorid), true);
                    }
                    return true;
                }
                catch (Exception e)
                {
                    sensorDebug = " (" + e.Message + ")";
                    return false;
                }
            }
        }

        /// <summary>Drops the readings of samplestart and later (a resend); false if the file cannot be read.</summary>
        public static bool rebuildFile(int sensorid, uint samplestart)
        {
            lock (fileLock)
            {
                try
                {
                    string file = dataFile("sensor", sensorid);
                    List<string> keep = new List<string>();
                    foreach (string line in File.ReadAllLines(file, Encoding.Default))
                    {
                        string[] f = line.Split(',');
                        if (f.Length >= 5 && !line.Contains("time") && Convert.ToUInt32(f[3]) >= samplestart) continue;
                        keep.Add(line);
                    }
                    // as bytes: no byte-order mark before the header (Mono's Encoding.Default is UTF-8)
                    File.WriteAllBytes(file, Encoding.Default.GetBytes(string.Join("\r\n", keep.ToArray()) + "\r\n"));
                    return true;
                }
                catch (Exception e)
                {
                    sensorDebug = " (" + e.Message + ")";
                    return false;
                }
            }
        }

        /// <summary>A new, empty data file from the template.</summary>
        public static bool createData(int sensorid)
        {
            lock (fileLock)
            {
                try
                {
                    File.Copy(Path.Combine(Application.StartupPath, "blsensor.wdf"), dataFile("sensor", sensorid), true);
                    return true;
                }
                catch (Exception e)
                {
                    sensorDebug = " (" + e.Message + ")";
                    return false;
                }
            }
        }

        /// <summary>Moves the data file aside (oldsensor&lt;id&gt;.wdf) for archiveIt.</summary>
        public static bool deleteData(int sensorid)
        {
            lock (fileLock)
            {
                try
                {
                    string file = dataFile("sensor", sensorid), old = dataFile("oldsensor", sensorid);
                    if (File.Exists(old)) File.Delete(old);
                    if (File.Exists(file)) File.Move(file, old);
                    return true;
                }
                catch (Exception e)
                {
                    sensorDebug = " (" + e.Message + ")";
                    return false;
                }
            }
        }

        /// <summary>
        /// Writes the readings deleteData moved aside into folder as oldsensor&lt;id&gt;_....txt and removes that
        /// file; without one, the current readings as sensor&lt;id&gt;_....txt (they are kept in the .wdf).
        /// </summary>
        public static bool archiveIt(string folder, int sensorid)
        {
            lock (fileLock)
            {
                try
                {
                    Directory.CreateDirectory(folder);
                    string old = dataFile("oldsensor", sensorid);
                    if (File.Exists(old))
                    {
                        writeText(folder, "oldsensor", sensorid, readRows(old), "");
                        File.Delete(old);
                    }
                    else
                    {
                        writeText(folder, "sensor", sensorid, readRows(dataFile("sensor", sensorid)), "");
                    }
                    return true;
                }
                catch (Exception e)
                {
                    sensorDebug = " (" + e.Message + ")";
                    return false;
                }
            }
        }

        /// <summary>Copies the sensor's text files (sensor&lt;id&gt;_* and oldsensor&lt;id&gt;_*) from one folder to another.</summary>
        public static bool archiveToFolder(string from, string to, int sensorid)
        {
            try
            {
                Directory.CreateDirectory(to);
                foreach (string f in Directory.GetFiles(from, "*.txt"))
                {
                    string name = Path.GetFileName(f).ToLower();
                    if (name.StartsWith("sensor" + sensorid.ToString() + "_") || name.StartsWith("oldsensor" + sensorid.ToString() + "_"))
                        File.Copy(f, Path.Combine(to, Path.GetFileName(f)), true);
                }
                return true;
            }
            catch (Exception e)
            {
                sensorDebug = " (" + e.Message + ")";
                return false;
            }
        }

        // The data lines of a .wdf file (at least date, temperature, humidity, samplestart, received); the header
        // and lines that do not parse are left out. Field 0 becomes ISO "yyyy-MM-dd HH:mm:ss".
        static List<string[]> readRows(string file)
        {
            List<string[]> rows = new List<string[]>();
            if (!File.Exists(file)) return rows;
            foreach (string line in File.ReadAllLines(file, Encoding.Default))
            {
                string[] f = line.Trim().Split(',');
                DateTime d;
                double t;
                if (f.Length < 5 || !DateTime.TryParseExact(f[0], "yyyy-M-d H:m:s", CultureInfo.InvariantCulture, DateTimeStyles.None, out d)
                    || !double.TryParse(f[1], NumberStyles.Float, CultureInfo.InvariantCulture, out t)) continue;
                f[0] = d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                rows.Add(f);
            }
            return rows;
        }

        // One text file of readings: "<name>,Time,Temperature(°C|°F)[,Humidity(%RH)]" then "<n>,<date>,<t>[,<h>]".
        // The name is the one the readings were taken under (oldsensors keeps it while new settings are pending).
        static void writeText(string folder, string prefix, int sensorid, List<string[]> rows, string suffix)
        {
            if (rows.Count == 0) return;
            string name = "", type = "";
            int unit = 1;
            OleDbCommand cmd = new OleDbCommand("SELECT sensorname from oldsensors where sensorid = ?", dbconn);
            cmd.Parameters.AddWithValue("?", sensorid);
            object o = cmd.ExecuteScalar();
            OleDbDataAdapter ad = new OleDbDataAdapter("SELECT sensorname, tempunit, sensortype from sensors where sensorid = ?", dbconn);
            ad.SelectCommand.Parameters.AddWithValue("?", sensorid);
            System.Data.DataTable dt = new System.Data.DataTable();
            ad.Fill(dt);
            if (dt.Rows.Count > 0)
            {
                name = dt.Rows[0][0].ToString();
                if (dt.Rows[0][1] != DBNull.Value) unit = Convert.ToInt32(dt.Rows[0][1]);
                type = dt.Rows[0][2].ToString().ToUpper();
            }
            if (o != null && o != DBNull.Value) name = o.ToString();
            bool hum = type.Contains("TH");
            DateTime first = DateTime.ParseExact(rows[0][0], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            DateTime last = DateTime.ParseExact(rows[rows.Count - 1][0], "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            string file = Path.Combine(folder, prefix + sensorid.ToString() + "_" + first.ToString("d_M_yyyy_H_m_s") + "_" + last.ToString("d_M_yyyy_H_m_s") + suffix + ".txt");
            StringBuilder sb = new StringBuilder();
            sb.Append(name.Replace(",", " ") + ",Time,Temperature(" + (unit == 1 ? "°C" : "°F") + ")" + (hum ? ",Humidity(%RH)" : "") + "\r\n");
            for (int i = 0; i < rows.Count; i++)
            {
                double t = Convert.ToDouble(rows[i][1], CultureInfo.InvariantCulture);
                if (unit != 1) t = NewUDPListener.ctof(t);
                sb.Append((i + 1).ToString() + "," + rows[i][0] + "," + t.ToString(CultureInfo.InvariantCulture) + (hum ? "," + rows[i][2] : "") + "\r\n");
            }
            File.WriteAllBytes(file, Encoding.Default.GetBytes(sb.ToString()));
        }
    }
}
