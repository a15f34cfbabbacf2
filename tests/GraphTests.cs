using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Lansano.Library.Component.LogFile;
using WiFi_TH;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Graphing a sensor's readings in two logging sessions, in text and SQL modes: sensor list ->
    /// Graph -> date-range page -> a row -> the graph program. The data files are where the program
    /// keeps them: its folder (Application.StartupPath, here the test runner's) and
    /// Documents\WiFi Sensor Software. A stand-in Graph\SytaVanGraph.exe in the program's folder
    /// records the arguments it is started with and a copy of the file it is given.
    /// </summary>
    public class GraphTests : IDisposable
    {
        static readonly string app = Application.StartupPath;
        static readonly string bin = AppDomain.CurrentDomain.BaseDirectory;
        static readonly string docs = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "WiFi Sensor Software");
        static readonly string graphDir = Path.Combine(app, "Graph");
        static readonly string seenArgs = Path.Combine(graphDir, "seen-args.txt");
        static readonly string seenFile = Path.Combine(graphDir, "seen-file.csv");
        readonly string dbBackup = Path.GetTempFileName();
        readonly List<string> made = new List<string> { seenArgs, seenFile };
        readonly string realGraph;
        readonly bool useSQL = globalclass.useSQL;
        outerwin win;
        int id;

        const string Mac = "98.8B.AD.00.11.22", MacFile = "98-8B-AD-00-11-22";
        // two sessions in one month (the page's first range is the month of the newest data)
        static readonly DateTime s1 = new DateTime(2026, 3, 3, 10, 0, 0), s2 = new DateTime(2026, 3, 5, 12, 30, 0);
        static readonly double[] t1 = { 21.5, 21.7, 22 }, h1 = { 45, 46, 47 }, t2 = { 19.2, 18.9, 19.4, 20.1 }, h2 = { 50, 51, 52, 53 };

        public GraphTests()
        {
            File.Copy(Path.Combine(bin, "wifith.mdb"), dbBackup, true);
            Sql("DELETE FROM sensors; INSERT INTO sensors (sensorno, so, macaddress, sensorname, sensortype, firmwareversion, sampleperiod, nosamples, tempunit, temperature, humidity, maxreaddate, maxrecdate, maxsamplestart, rssi, battery) " +
                "VALUES (1, 1, '" + Mac + "', 'Cold room', 'EL-WiFi-TH', '3.1', 600, 1, 1, 20.1, 53, '2026-03-05 13:00:00', '2026-03-05 13:00:00', 3, -500, 100)");
            id = Convert.ToInt32(Sql("SELECT sensorid FROM sensors"));
            DeleteDocs();
            string exe = Path.Combine(graphDir, "SytaVanGraph.exe");
            Directory.CreateDirectory(graphDir);
            if (File.Exists(exe)) File.Move(exe, realGraph = exe + ".real");
            File.WriteAllText(exe, "#!/bin/sh\ncp \"$1\" \"" + seenFile + "\"\nprintf '%s\\n' \"$@\" > \"" + seenArgs + ".part\"\nmv \"" + seenArgs + ".part\" \"" + seenArgs + "\"\n");
            Process.Start("chmod", "+x \"" + exe + "\"").WaitForExit();
            made.Add(exe);
        }

        public void Dispose()
        {
            if (win != null) { win.Close(); win.Dispose(); }
            globalclass.useSQL = useSQL;
            DeleteDocs();
            foreach (string f in made) if (File.Exists(f)) File.Delete(f);
            if (realGraph != null) File.Move(realGraph, Path.Combine(graphDir, "SytaVanGraph.exe"));
            else if (!Directory.EnumerateFileSystemEntries(graphDir).Any()) Directory.Delete(graphDir);
            File.Copy(dbBackup, Path.Combine(bin, "wifith.mdb"), true);
            File.Delete(dbBackup);
        }

        /// <summary>A template file shipped beside the program, put in the program's folder if missing.</summary>
        void Ship(string name)
        {
            if (File.Exists(Path.Combine(app, name))) return;
            File.Copy(Path.Combine(bin, name), Path.Combine(app, name));
            made.Add(Path.Combine(app, name));
        }

        void DeleteDocs()
        {
            Directory.CreateDirectory(docs);
            foreach (string f in Directory.GetFiles(docs, "Sensor" + MacFile + "_*").Concat(Directory.GetFiles(docs, "sensor" + id + "_*"))) File.Delete(f);
        }

        /// <summary>SQL on the program's database (sqlite3); the first value it prints.</summary>
        static string Sql(string sql)
        {
            ProcessStartInfo psi = new ProcessStartInfo("sqlite3", "-cmd \".timeout 5000\" \"" + Path.Combine(bin, "wifith.mdb") + "\" \"" + sql + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(psi)) { string o = p.StandardOutput.ReadToEnd(); p.WaitForExit(); return o.Trim(); }
        }

        static void Pump(int ms)
        {
            DateTime until = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < until) { Application.DoEvents(); Thread.Sleep(10); }
        }

        static void Click(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
            Pump(300);
        }

        void Start()
        {
            win = new outerwin();
            win.Show();
            Pump(300);
        }

        /// <summary>Home -> View sensors -> Graph (the one sensor is selected): the date-range page's rows.</summary>
        Label[] GraphPageRows()
        {
            win.homepage.viewbut.PerformClick();
            Pump(300);
            Click(win.existing.Controls.Find("label10", true).Single());
            daterange page = (daterange)win.pages.Last();
            return page.Controls.Find("panel1", true).Single().Controls.OfType<Label>().Where(l => l.Name.StartsWith("rdates_")).ToArray();
        }

        /// <summary>Chooses the row of the session starting at start; the graph program's arguments.</summary>
        static string[] Graph(Label[] rows, DateTime start)
        {
            Click(rows.Single(r => r.Text.StartsWith(start.ToShortDateString() + " " + start.ToLongTimeString())));
            for (int i = 0; i < 500 && !File.Exists(seenArgs); i++) Pump(20);
            return File.ReadAllLines(seenArgs);
        }

        static void AssertReadings(string file, DateTime start, double[] t, double[] h)
        {
            ILogFile log = new LogFile();
            Assert.True(log.Load(file), log.ErrorMessage);
            Assert.Equal(t.Select((v, i) => start.AddMinutes(10 * i)), log.Records.Select(r => r.dt));
            Assert.Equal(t, log.Records.Select(r => r.y1List[0]));
            Assert.Equal(h, log.Records.Select(r => r.y2List[0]));
        }

        /// <summary>The SQL-mode listener storing a session: open the sensor's file, at the first reading
        /// of a session start the file anew, insert, close.</summary>
        void StoreSql(DateTime start, double[] t, double[] h)
        {
            Assert.True(sqlBits.addConnection(id, MacFile));
            Assert.True(sqlBits.replaceSQLdata(id));
            for (int i = 0; i < t.Length; i++)
                Assert.True(sqlBits.executeNonQuery("INSERT INTO readings(readingdate,reading1,reading2,samplestart,sensorid) VALUES(@readingdate,@reading1,@reading2,@samplestart,@sensorid)",
                    new[] { "@readingdate", "@reading1", "@reading2", "samplestart", "sensorid" }, new ArrayList { start.AddMinutes(10 * i), t[i], h[i], (uint)i, id }, id));
            sqlBits.closeConnection(id);
        }

        static string WdfLines(DateTime start, double[] t, double[] h)
        {
            return string.Concat(t.Select((v, i) => start.AddMinutes(10 * i).ToString("yyyy-M-d H:m:s") + "," + v.ToString(System.Globalization.CultureInfo.InvariantCulture) + "," + h[i] + "," + i + "," + start.AddMinutes(10 * i + 1).ToString("yyyy-M-d H:m:s") + "\r\n"));
        }

        [Fact]
        public void TextMode_BothSessionsListed_ChosenFileGraphed()
        {
            globalclass.useSQL = false;
            string wdf = Path.Combine(app, "sensor" + id + ".wdf");
            made.Add(wdf);
            Ship("blsensor.wdf");
            File.WriteAllText(wdf, File.ReadAllText(Path.Combine(bin, "blsensor.wdf")) + WdfLines(s1, t1, h1));
            Start();
            Assert.True(globalclass.createCSV(id, false, true, false, false));   // the listener, at the next session's first reading
            File.AppendAllText(wdf, WdfLines(s2, t2, h2));

            Label[] rows = GraphPageRows();
            Assert.Equal(2, rows.Length);
            string[] args = Graph(rows, s2);
            Assert.Equal(1, args.Length);                  // the default brand adds no argument
            Assert.StartsWith(Path.Combine(docs, "sensor" + id + "_"), args[0]);
            AssertReadings(seenFile, s2, t2, h2);
        }

        [Fact]
        public void SqlMode_BothSessionsListed_ChosenOneExportedAndGraphed()
        {
            globalclass.useSQL = true;
            made.Add(Path.Combine(app, "Sensor_" + MacFile + ".sdf"));
            Ship("blsensor.sdf");
            Start();
            StoreSql(s1, t1, h1);
            StoreSql(s2, t2, h2);

            Label[] rows = GraphPageRows();
            Assert.Equal(2, rows.Length);
            string[] args = Graph(rows, s1);
            Assert.Equal(1, args.Length);                  // the default brand adds no argument
            Assert.EndsWith(".csv", args[0]);
            Assert.False(File.Exists(args[0]));            // deleted once the program has ended
            AssertReadings(seenFile, s1, t1, h1);
        }

        [Fact]
        public void SqlMode_DeleteReadings_ArchivesTheSessionThenDeletesAll()
        {
            globalclass.useSQL = true;
            string live = Path.Combine(app, "Sensor_" + MacFile + ".sdf");
            made.Add(live);
            Ship("blsensor.sdf");
            Start();
            StoreSql(s1, t1, h1);
            // the sensor list's "delete readings" without archiving to a folder
            Assert.True(sqlBits.replaceSQLdata(id, true));
            Assert.Single(Directory.GetFiles(docs, "Sensor" + MacFile + "_*.sdf"));
            sqlBits.deleteAllData(id);
            Assert.Empty(Directory.GetFiles(docs, "Sensor" + MacFile + "_*"));
            Assert.Equal(0, sqlBits.countReadings(live));
        }

        [Fact]
        public void SqlMode_ListenerStart_TakesTheLastReadingFromTheSensorsFile()
        {
            globalclass.useSQL = true;
            made.Add(Path.Combine(app, "Sensor_" + MacFile + ".sdf"));
            Ship("blsensor.sdf");
            Start();
            StoreSql(s1, t1, h1);
            win.Close();
            win.Dispose();
            Sql("UPDATE sensors SET temperature = NULL");
            Start();
            System.Data.DataRow row = NewUDPListener.loggers.Select("sensorid = " + id).Single();
            Assert.Equal((float)t1[2], row["temperature"]);
            Assert.Equal((int)h1[2], row["humidity"]);
            Assert.Equal(s1.AddMinutes(20), row["maxreaddate"]);
            Assert.Equal(2, row["maxsamplestart"]);
        }
    }
}
