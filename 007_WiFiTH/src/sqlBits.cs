using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace WiFi_TH
{
    /// <summary>
    /// The per-sensor readings databases, used instead of the text data files when
    /// globalclass.useSQL is set. Each sensor's readings live in Sensor_&lt;MAC with dashes&gt;.sdf in
    /// the program's folder, a copy of the blank blsensor.sdf, table readings(readingdate, reading1,
    /// reading2, samplestart, sensorid, audit). A finished session is archived to
    /// Documents\&lt;softwarename&gt;\Sensor&lt;mac&gt;_D_M_Y_h_m_s_D_M_Y_h_m_s.sdf (first and last reading),
    /// the names the date-range page lists. The listener keeps one connection per sensor open while
    /// it stores a message (addConnection .. closeConnection).
    /// </summary>
    public static class sqlBits
    {
        private static readonly Dictionary<int, OleDbConnection> connections = new Dictionary<int, OleDbConnection>();
        private static readonly object connLock = new object();

        private static string sdfFile(string mac)
        {
            return Application.StartupPath + "\\Sensor_" + mac + ".sdf";
        }

        private static OleDbConnection openFile(string fullPath)
        {
            OleDbConnection conn = new OleDbConnection("Data Source=" + fullPath);
            conn.Open();
            return conn;
        }

        /// <summary>The sensor's MAC in file-name form (dashes), from the sensors table; "" if unknown.</summary>
        private static string macOf(int sensorid)
        {
            OleDbCommand cmd = new OleDbCommand("SELECT macaddress from sensors where sensorid = ?", globalclass.dbconn);
            cmd.Parameters.AddWithValue("?", sensorid);
            object mac = cmd.ExecuteScalar();
            cmd.Dispose();
            return mac == null || mac == DBNull.Value ? "" : mac.ToString().Replace('.', '-');
        }

        /// <summary>Opens and keeps a connection to the sensor's file (mac as AA-BB-CC-DD-EE-FF),
        /// starting the file from the blank one if there is none yet. False if it cannot be opened.</summary>
        public static bool addConnection(int sensorid, string mac)
        {
            lock (connLock)
            {
                try
                {
                    closeConnection(sensorid);
                    if (!File.Exists(sdfFile(mac)))
                        File.Copy(Application.StartupPath + "\\blsensor.sdf", sdfFile(mac));
                    connections[sensorid] = openFile(sdfFile(mac));
                    return true;
                }
                catch (Exception e)
                {
                    Console.WriteLine("sqlBits.addConnection " + sensorid + ": " + e.Message);
                    return false;
                }
            }
        }

        public static void closeConnection(int sensorid)
        {
            lock (connLock)
            {
                OleDbConnection conn;
                if (connections.TryGetValue(sensorid, out conn))
                {
                    connections.Remove(sensorid);
                    conn.Close();
                }
            }
        }

        /// <summary>Runs an INSERT or DELETE on the sensor's open connection. values are bound in the
        /// order of names (the placeholders' order); false on failure or with no connection open.</summary>
        public static bool executeNonQuery(string sql, string[] names, ArrayList values, int sensorid)
        {
            OleDbConnection conn;
            lock (connLock)
            {
                if (!connections.TryGetValue(sensorid, out conn)) return false;
            }
            try
            {
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                for (int i = 0; i < names.Length && i < values.Count; i++)
                    cmd.Parameters.AddWithValue(names[i].StartsWith("@") ? names[i] : "@" + names[i], values[i]);
                cmd.ExecuteNonQuery();
                cmd.Dispose();
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine("sqlBits.executeNonQuery " + sensorid + ": " + e.Message);
                return false;
            }
        }

        /// <summary>Makes sure the open file of the sensor has its readings table.</summary>
        public static bool checkSensorTab(int sensorid)
        {
            OleDbConnection conn;
            lock (connLock)
            {
                if (!connections.TryGetValue(sensorid, out conn)) return false;
            }
            try
            {
                OleDbCommand cmd = new OleDbCommand("SELECT count(*) from readings", conn);
                cmd.ExecuteScalar();
                cmd.Dispose();
                return true;
            }
            catch
            {
                try
                {
                    OleDbCommand cmd = new OleDbCommand("CREATE TABLE readings (readingdate DATETIME, reading1 DOUBLE, reading2 DOUBLE, samplestart INTEGER, sensorid INT, audit SMALLINT)", conn);
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    return true;
                }
                catch (Exception e)
                {
                    Console.WriteLine("sqlBits.checkSensorTab " + sensorid + ": " + e.Message);
                    return false;
                }
            }
        }

        /// <summary>A new logging session (or a bad reading): the sensor's readings so far are
        /// archived to Documents\&lt;softwarename&gt; and its file starts again blank.</summary>
        public static bool replaceSQLdata(int sensorid)
        {
            return replaceSQLdata(sensorid, false);
        }

        /// <summary>As replaceSQLdata(sensorid). waitForListener is for the forms: the listener may be
        /// storing this sensor's readings on its own connection, so the file is only swapped once
        /// that connection is closed (up to 10 s). The listener itself (false) holds the connection:
        /// it is closed for the swap and opened again on the new file.</summary>
        public static bool replaceSQLdata(int sensorid, bool waitForListener)
        {
            DateTime until = DateTime.Now.AddSeconds(10);
            while (true)
            {
                lock (connLock)
                {
                    if (!waitForListener || !connections.ContainsKey(sensorid) || DateTime.Now > until)
                    {
                        bool reopen = connections.ContainsKey(sensorid);
                        try
                        {
                            string mac = macOf(sensorid);
                            if (mac == "") return false;
                            closeConnection(sensorid);
                            bool done = archive(mac) && newFile(mac);
                            if (reopen) connections[sensorid] = openFile(sdfFile(mac));
                            return done;
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("sqlBits.replaceSQLdata " + sensorid + ": " + e.Message);
                            return false;
                        }
                    }
                }
                Thread.Sleep(100);
            }
        }

        /// <summary>Deletes all of the sensor's readings: its archived sessions in
        /// Documents\&lt;softwarename&gt; and the readings in its current file.</summary>
        public static bool deleteAllData(int sensorid)
        {
            try
            {
                string mac = macOf(sensorid);
                if (mac == "") return false;
                string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Config.softwarename);
                if (Directory.Exists(folder))
                    foreach (string s in Directory.GetFiles(folder, "Sensor" + mac + "_*.sdf"))
                        File.Delete(s);
                if (File.Exists(sdfFile(mac)))
                {
                    OleDbConnection conn = openFile(sdfFile(mac));
                    OleDbCommand cmd = new OleDbCommand("DELETE from readings", conn);
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                    conn.Close();
                }
                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine("sqlBits.deleteAllData " + sensorid + ": " + e.Message);
                return false;
            }
        }

        /// <summary>A newly set-up sensor gets a blank file; with archiveOld, readings left in a file
        /// it had before are archived first.</summary>
        public static bool createSQLData(int sensorid, bool archiveOld)
        {
            lock (connLock)
            {
                try
                {
                    string mac = macOf(sensorid);
                    if (mac == "") return false;
                    closeConnection(sensorid);
                    if (archiveOld && !archive(mac)) return false;
                    return newFile(mac);
                }
                catch (Exception e)
                {
                    Console.WriteLine("sqlBits.createSQLData " + sensorid + ": " + e.Message);
                    return false;
                }
            }
        }

        private static bool newFile(string mac)
        {
            File.Copy(Application.StartupPath + "\\blsensor.sdf", sdfFile(mac), true);
            return true;
        }

        /// <summary>Copies the sensor's file, if it holds readings, to
        /// Documents\&lt;softwarename&gt;\Sensor&lt;mac&gt;_&lt;first&gt;_&lt;last&gt;.sdf.</summary>
        private static bool archive(string mac)
        {
            string file = sdfFile(mac);
            if (!File.Exists(file) || countReadings(file) <= 0) return true;
            DateTime start = getDate("SELECT min(readingdate) from readings", file);
            DateTime end = getDate("SELECT max(readingdate) from readings", file);
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Config.softwarename);
            Directory.CreateDirectory(folder);
            File.Copy(file, Path.Combine(folder, "Sensor" + mac + "_" + stamp(start) + "_" + stamp(end) + ".sdf"), true);
            return true;
        }

        private static string stamp(DateTime d)
        {
            return d.Day + "_" + d.Month + "_" + d.Year + "_" + d.Hour + "_" + d.Minute + "_" + d.Second;
        }

        /// <summary>Number of readings in the file; 0 if it cannot be read.</summary>
        public static int countReadings(string fullPath)
        {
            try
            {
                OleDbConnection conn = openFile(fullPath);
                OleDbCommand cmd = new OleDbCommand("SELECT count(*) from readings", conn);
                int n = Convert.ToInt32(cmd.ExecuteScalar());
                cmd.Dispose();
                conn.Close();
                return n;
            }
            catch
            {
                return 0;
            }
        }

        /// <summary>A date the query selects from the file (min or max of readingdate).</summary>
        public static DateTime getDate(string sql, string fullPath)
        {
            OleDbConnection conn = openFile(fullPath);
            try
            {
                OleDbCommand cmd = new OleDbCommand(sql, conn);
                object v = cmd.ExecuteScalar();
                cmd.Dispose();
                return v is DateTime ? (DateTime)v : DateTime.Parse(v.ToString(), CultureInfo.InvariantCulture);
            }
            finally
            {
                conn.Close();
            }
        }

        /// <summary>
        /// Writes the readings of a sensor file to a temporary CSV for the graph program, in the
        /// form the text data exports have; returns its path, or "" on failure. The caller deletes it.
        /// </summary>
        public static string createCSV(string sdfPath)
        {
            try
            {
                OleDbConnection conn = openFile(sdfPath);
                DataSet ds = new DataSet();
                OleDbDataAdapter ad = new OleDbDataAdapter("SELECT readingdate, reading1, reading2, samplestart, sensorid from readings order by readingdate", conn);
                ad.Fill(ds);
                ad.Dispose();
                conn.Close();
                DataTable rows = ds.Tables[0];
                if (rows.Rows.Count == 0) return "";
                Directory.CreateDirectory(globalclass.temppath);
                string csv = Path.Combine(globalclass.temppath, Path.GetFileNameWithoutExtension(sdfPath) + ".csv");
                // As the text exports: "<name>,Time,Temperature(°C|°F)[,Humidity(%RH)]", then
                // "<n>,<yyyy-MM-dd HH:mm:ss>,<t>[,<h>]"; readings are stored in °C.
                string name = "";
                int unit = 1;
                bool hum = false;
                OleDbDataAdapter sa = new OleDbDataAdapter("SELECT sensorname, tempunit, sensortype from sensors where sensorid = ?", globalclass.dbconn);
                sa.SelectCommand.Parameters.AddWithValue("?", rows.Rows[0]["sensorid"]);
                DataTable sensor = new DataTable();
                sa.Fill(sensor);
                sa.Dispose();
                if (sensor.Rows.Count > 0)
                {
                    name = sensor.Rows[0][0].ToString();
                    if (sensor.Rows[0][1] != DBNull.Value) unit = Convert.ToInt32(sensor.Rows[0][1]);
                    hum = sensor.Rows[0][2].ToString().ToUpper().Contains("TH");
                }
                StreamWriter w = new StreamWriter(csv, false, Encoding.Default);
                w.Write(name.Replace(",", " ") + ",Time,Temperature(" + (unit == 1 ? "°C" : "°F") + ")" + (hum ? ",Humidity(%RH)" : "") + "\r\n");
                for (int i = 0; i < rows.Rows.Count; i++)
                {
                    DataRow r = rows.Rows[i];
                    double t = Convert.ToDouble(r[1]);
                    if (unit != 1) t = NewUDPListener.ctof(t);
                    w.Write((i + 1).ToString() + "," + Convert.ToDateTime(r[0]).ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) + "," + t.ToString(CultureInfo.InvariantCulture)
                        + (hum ? "," + (r[2] == DBNull.Value ? "0" : Convert.ToDouble(r[2]).ToString(CultureInfo.InvariantCulture)) : "") + "\r\n");
                }
                w.Close();
                return csv;
            }
            catch (Exception e)
            {
                Console.WriteLine("sqlBits.createCSV " + sdfPath + ": " + e.Message);
                return "";
            }
        }

        /// <summary>
        /// At listener start, for a sensor whose row has no last reading: fills loggersRow's
        /// temperature, humidity, maxreaddate, maxrecdate and maxsamplestart (columns 2 to 6) from
        /// the newest reading in its file. The file holds no receive time, so maxrecdate is the
        /// reading's time. |DataDirectory| is the program's folder, where the files are.
        /// </summary>
        public static void getSensorInfo(string connStr, ref DataRow loggersRow, DataRow sensorsRow)
        {
            OleDbConnection conn = null;
            try
            {
                conn = new OleDbConnection(connStr.Replace("|DataDirectory|", Application.StartupPath));
                conn.Open();
                DataSet ds = new DataSet();
                OleDbCommand cmd = new OleDbCommand("SELECT reading1, reading2, readingdate, samplestart from readings where readingdate = (SELECT max(readingdate) from readings) order by samplestart desc", conn);
                OleDbDataAdapter ad = new OleDbDataAdapter(cmd);
                ad.Fill(ds);
                ad.Dispose();
                if (ds.Tables[0].Rows.Count > 0)
                {
                    DataRow last = ds.Tables[0].Rows[0];
                    loggersRow[2] = Convert.ToSingle(last[0]);
                    loggersRow[3] = last[1] == DBNull.Value ? 0 : Convert.ToInt32(last[1]);
                    loggersRow[4] = last[2];
                    loggersRow[5] = last[2];
                    loggersRow[6] = Convert.ToInt32(last[3]);
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("sqlBits.getSensorInfo " + sensorsRow[0] + ": " + e.Message);
            }
            finally
            {
                if (conn != null) conn.Close();
            }
        }
    }
}
