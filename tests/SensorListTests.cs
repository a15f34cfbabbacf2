using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Diagnostics;
using WiFi_TH;
using Xunit;

namespace Tests
{
    /// <summary>
    /// Shared by the sensor list and WiFi settings tests: a fresh database with two sensors, WiFiTH's
    /// main window on it, and the user's clicks and message-box answers.
    /// </summary>
    public static class SensorListRig
    {
        /// <summary>
        /// The test database sits next to the test binaries, beside the wifith.mdb it is copied
        /// from.
        /// </summary>
        public static string db = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sensorlist.mdb");
        static Queue<DialogResult> answers = new Queue<DialogResult>();
        static Timer answerer;

        /// <summary>Two TH sensors: Alpha (°C, 21.5, 45 %) and Beta (°F, named "Beta up" in sensorsup).
        /// Their sensorids are given: the copied database's sensorid counter may have moved on (other tests use it).</summary>
        public static outerwin Start(bool fresh = true)
        {
            if (fresh)
            {
                // Overwriting gives each fresh start the same two sensors, whatever an earlier
                // test left in the file.
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wifith.mdb"), db, true);
                // Removing the list settings file means a layout chosen in an earlier test cannot
                // carry over; Start(false) keeps it.
                File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sensorlist.txt"));
                // Alpha has tempunit 1 and Beta has tempunit 0. Both read 21.5, which Alpha shows
                // as "21" and "5" and Beta shows as "70".
                Sql("INSERT INTO sensors(sensorid,sensorno,so,macaddress,sensorname,ipaddress,sensortype,firmwareversion,dateadded,sampleperiod,nosamples,tempunit,tempminalarm,tempmaxalarm,humidminalarm,humidmaxalarm,tempmin,tempmax,humidmin,humidmax,tempalarmhold,humidalarmhold,rssi,battery,temperature,humidity,maxreaddate,maxrecdate,maxsamplestart,probetype,alarmdelay,channel2alarmdelay,audit) VALUES " +
                    "(1,1,1,'00.1A.2B.3C.4D.01','Alpha','127.0.0.1','EL-WiFi-TH','3.1',datetime('now','localtime'),60,1,1,0,0,0,0,5,30,20,80,0,0,80,90,21.5,45,datetime('now','localtime'),datetime('now','localtime'),1,0,0,0,0)," +
                    "(2,2,2,'00.1A.2B.3C.4D.02','Beta','127.0.0.1','EL-WiFi-TH','3.1',datetime('now','localtime'),60,1,0,0,0,0,0,5,30,20,80,0,0,70,100,21.5,50,datetime('now','localtime'),datetime('now','localtime'),1,0,0,0,0)");
                // The name in sensorsup is the one the tile shows, so Beta's tile reads "Beta up"
                // and not "Beta".
                Sql("INSERT INTO sensorsup(sensorid,sensorno,macaddress,sensorname,tempunit,sampleperiod,nosamples) VALUES (2,2,'00.1A.2B.3C.4D.02','Beta up',0,60,1)");
            }
            // These are process-wide statics that the window picks up. Stop puts them back so
            // later tests see the defaults.
            outerwin.dbfile = Path.GetFileName(db);
            databits.configfile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sensorlist.txt");
            // The layout test leaves "list" here, so every start resets it.
            globalclass.sensorview = "normal";
            outerwin w = new outerwin();
            w.Show();
            // Lets the window load before the test touches it.
            Pump(300);
            return w;
        }

        /// <summary>The home page's "view sensors", as the user clicks it.</summary>
        public static sensorlist OpenList(outerwin w)
        {
            w.homepage.viewbut.PerformClick();
            Pump(300);
            return (sensorlist)w.existing;
        }

        public static void Stop(outerwin w)
        {
            // Close and Dispose come first so the window lets go of the test database before the
            // statics are reset.
            w.Close();
            w.Dispose();
            Pump(100);
            outerwin.dbfile = "wifith.mdb";
            databits.configfile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "settings.txt");
            globalclass.sensorview = "normal";
        }

        /// <summary>SQL on the test database (sqlite3), each result row split at '|'.</summary>
        public static List<string[]> Sql(string sql)
        {
            // The SQL is wrapped in double quotes on the command line, so statements must use
            // single quotes only. The timeout makes sqlite3 wait up to 5 s when the app holds a
            // lock, instead of failing.
            ProcessStartInfo psi = new ProcessStartInfo("sqlite3", "-cmd \".timeout 5000\" \"" + db + "\" \"" + sql + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(psi))
            {
                string o = p.StandardOutput.ReadToEnd();
                p.WaitForExit();
                // Empty output gives an empty list, which the delete tests assert with
                // Assert.Empty. '|' is sqlite3's default column separator.
                return o.Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries).Select(l => l.Split('|')).ToList();
            }
        }

        public static void Pump(int ms)
        {
            DateTime until = DateTime.Now.AddMilliseconds(ms);
            // Timers and window messages only run on this thread while it pumps, so a plain Sleep
            // would freeze the list's refresh.
            while (DateTime.Now < until) { Application.DoEvents(); System.Threading.Thread.Sleep(10); }
        }

        /// <summary>
        /// Condition is checked every 50 ms. After the deadline it is checked once more, so a
        /// change that lands right at the end still counts.
        /// </summary>
        public static bool WaitFor(Func<bool> done, int ms = 8000)
        {
            DateTime until = DateTime.Now.AddMilliseconds(ms);
            while (DateTime.Now < until)
            {
                if (done()) return true;
                Pump(50);
            }
            return done();
        }

        public static Control Find(Form f, string name)
        {
            Control[] c = f.Controls.Find(name, true);
            // Null when no control has the name; tests use this to see that a tile is gone.
            return c.Length > 0 ? c[0] : null;
        }

        /// <summary>A left click (the Click event), as on a tile, label or picture.</summary>
        public static void Click(Control c)
        {
            // OnClick is protected, so reflection raises Click without moving the mouse.
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        /// <summary>A right-click as Mono raises it: MouseDown, then Click, both with the right button.</summary>
        public static void RightClick(Control c)
        {
            // Right button, one click, at (5, 5) inside the control.
            MouseEventArgs right = new MouseEventArgs(MouseButtons.Right, 1, 5, 5, 0);
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { right });
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { right });
        }

        /// <summary>Opens a tile's context menu on it, as a right-click does, and picks an item.</summary>
        public static void Menu(Control tile, string item)
        {
            ContextMenuStrip menu = tile.ContextMenuStrip;
            // Sets SourceControl to the tile, as after a real right-click; the menu item's handler
            // runs with this in place.
            typeof(ContextMenuStrip).GetMethod("SetSourceControl", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(menu, new object[] { tile });
            menu.Show(tile, new Point(5, 5));
            ((ToolStripMenuItem)menu.Items[item]).PerformClick();
            menu.Close();
            Pump(100);
        }

        /// <summary>The next message boxes get these answers, in turn.</summary>
        public static void Answer(params DialogResult[] results)
        {
            // Answers queue across calls. One timer serves them all, and answers not used stay
            // queued for later boxes.
            foreach (DialogResult r in results) answers.Enqueue(r);
            if (answerer != null) return;
            answerer = new Timer();
            // A Forms timer ticks on the UI thread, also inside a modal box's own message loop, so
            // it can answer the box while the test waits.
            answerer.Interval = 100;
            answerer.Tick += delegate
            {
                // Setting DialogResult closes the modal box. An answer is only used up when a box
                // is showing.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToArray())
                    if (f.GetType().Name == "MessageBoxForm" && f.Visible && answers.Count > 0)
                        f.DialogResult = answers.Dequeue();
            };
            answerer.Start();
        }
    }

    public class SensorListTests
    {
        [Fact]
        public void TwoSensorsShowAsTilesWithNamesReadingsAndUnits()
        {
            outerwin w = SensorListRig.Start();
            try
            {
                sensorlist list = SensorListRig.OpenList(w);
                Assert.True(list.Visible);
                Assert.Equal("Alpha", SensorListRig.Find(list, "sensorname_1").Text);
                Assert.Equal("Beta up", SensorListRig.Find(list, "sensorname_2").Text);
                // 21.5 is split between two labels: whole degrees "21" here and the tenths "5"
                // below.
                Assert.Equal("21", SensorListRig.Find(list, "sensortemp_1").Text);
                Assert.Equal("5", SensorListRig.Find(list, "sensortempremain_1").Text);
                Assert.Equal("45", SensorListRig.Find(list, "sensorhumid_1").Text);
                Assert.Equal("1", SensorListRig.Find(list, "tempunit_1").Text);
                Assert.Equal("0", SensorListRig.Find(list, "tempunit_2").Text);
                // 21.5 °C is 70.7 °F; the tile shows the whole degrees, 70.
                Assert.Equal("70", SensorListRig.Find(list, "sensortemp_2").Text);
            }
            finally { SensorListRig.Stop(w); }
        }

        [Fact]
        public void ReadingWrittenToTheRowShowsAfterATimerTick()
        {
            outerwin w = SensorListRig.Start();
            try
            {
                sensorlist list = SensorListRig.OpenList(w);
                // The list is not reopened, so the new values must arrive through its own refresh.
                SensorListRig.Sql("UPDATE sensors set temperature = 23.0, humidity = 51, maxrecdate = datetime('now','localtime') where sensorno = 1");
                Assert.True(SensorListRig.WaitFor(() => SensorListRig.Find(list, "sensortemp_1").Text == "23"));
                Assert.Equal("51", SensorListRig.Find(list, "sensorhumid_1").Text);
                // A negative fraction of .8 rounds away from zero; a TH+ reading of 21.5 (stored as
                // one digit) keeps its half.
                SensorListRig.Sql("UPDATE sensors set temperature = -5.8, maxrecdate = datetime('now','localtime') where sensorno = 1");
                Assert.True(SensorListRig.WaitFor(() => SensorListRig.Find(list, "sensortemp_1").Text == "-6"));
                SensorListRig.Sql("UPDATE sensors set sensortype = 'EL-WiFi-TH+', temperature = 21.5, maxrecdate = datetime('now','localtime') where sensorno = 1");
                Assert.True(SensorListRig.WaitFor(() => SensorListRig.Find(list, "sensortemp_1").Text == "21"));
                Assert.True(SensorListRig.WaitFor(() => SensorListRig.Find(list, "sensortempremain_1").Text == "5"));
            }
            finally { SensorListRig.Stop(w); }
        }

        [Fact]
        public void MoveDownSwapsTheOrderAndTheTiles()
        {
            outerwin w = SensorListRig.Start();
            try
            {
                sensorlist list = SensorListRig.OpenList(w);
                // Sensor 1 starts with so 1 and sensor 2 with so 2; moving sensor 1 down swaps
                // them to 2 and 1.
                SensorListRig.Menu(SensorListRig.Find(list, "sensor_1"), "moveDownToolStripMenuItem");
                Assert.Equal(new[] { "2", "1" }, SensorListRig.Sql("SELECT so from sensors order by sensorno").Select(r => r[0]));
                Assert.True(SensorListRig.Find(list, "sensor_2").Top < SensorListRig.Find(list, "sensor_1").Top);
            }
            finally { SensorListRig.Stop(w); }
        }

        [Fact]
        public void DeleteSensorRemovesItsRows()
        {
            outerwin w = SensorListRig.Start();
            try
            {
                // An oldsensors row is added so the delete must clear that table too.
                SensorListRig.Sql("INSERT INTO oldsensors(sensorid,sensorname) VALUES (2,'Beta old')");
                sensorlist list = SensorListRig.OpenList(w);
                // Selecting by left-click first, as a user would; the right-click test covers the
                // other path.
                SensorListRig.Click(SensorListRig.Find(list, "sensor_2"));
                // Two message boxes follow: the first is answered Yes, the second No.
                SensorListRig.Answer(DialogResult.Yes, DialogResult.No);
                SensorListRig.Menu(SensorListRig.Find(list, "sensor_2"), "deleteSensorToolStripMenuItem");
                Assert.True(SensorListRig.WaitFor(() => SensorListRig.Find(list, "sensor_2") == null));
                // With union all, a leftover row in any of the three tables makes the result
                // non-empty.
                Assert.Empty(SensorListRig.Sql("SELECT 1 from sensors where sensorid = 2 union all SELECT 1 from sensorsup where sensorid = 2 union all SELECT 1 from oldsensors where sensorid = 2"));
                Assert.NotNull(SensorListRig.Find(list, "sensor_1"));
                // Alpha keeps so 1 after Beta is gone.
                Assert.Single(SensorListRig.Sql("SELECT so from sensors where so = 1"));
            }
            finally { SensorListRig.Stop(w); }
        }

        // Mono's Click after the right button's MouseDown cleared the selection, so Delete Sensor deleted nothing.
        [Fact]
        public void RightClickedRowIsDeletedByDeleteSensor()
        {
            outerwin w = SensorListRig.Start();
            try
            {
                sensorlist list = SensorListRig.OpenList(w);
                // Only the right-click selects this tile.
                SensorListRig.RightClick(SensorListRig.Find(list, "sensor_2"));
                SensorListRig.Answer(DialogResult.Yes, DialogResult.No);
                SensorListRig.Menu(SensorListRig.Find(list, "sensor_2"), "deleteSensorToolStripMenuItem");
                Assert.True(SensorListRig.WaitFor(() => SensorListRig.Find(list, "sensor_2") == null));
                Assert.Empty(SensorListRig.Sql("SELECT 1 from sensors where sensorid = 2 union all SELECT 1 from sensorsup where sensorid = 2"));
            }
            finally { SensorListRig.Stop(w); }
        }

        [Fact]
        public void LayoutChoiceSurvivesClosingAndReopening()
        {
            outerwin w = SensorListRig.Start();
            try
            {
                sensorlist list = SensorListRig.OpenList(w);
                SensorListRig.Click(SensorListRig.Find(list, "listviewoff"));
                // 55 is the tile height in list layout.
                Assert.Equal(55, SensorListRig.Find(list, "sensor_1").Height);
            }
            finally { SensorListRig.Stop(w); }
            // Reset again so a "list" seen after the restart can only have been read back from
            // sensorlist.txt.
            globalclass.sensorview = "normal";
            // Start(false) keeps the database and sensorlist.txt from the first run.
            w = SensorListRig.Start(false);
            try
            {
                sensorlist list = SensorListRig.OpenList(w);
                Assert.Equal("list", globalclass.sensorview);
                Assert.Equal(55, SensorListRig.Find(list, "sensor_1").Height);
                Assert.False(SensorListRig.Find(list, "listviewoff").Visible);
            }
            finally { SensorListRig.Stop(w); }
        }

        // sensorlist.commands.cs asked for sensor_small_red_f_* while the art is named sensor_small_f_red_*:
        // a °F tile with an error whose alarm state then changed lost its background.
        [Fact]
        public void FahrenheitTileWithAnErrorKeepsItsRedArtWhenItsAlarmChanges()
        {
            outerwin w = SensorListRig.Start();
            try
            {
                // Sensor 2 has its error set before the list opens, so its tile is built with the
                // red art.
                SensorListRig.Sql("UPDATE sensors set errorcode = 1 where sensorno = 2");
                sensorlist list = SensorListRig.OpenList(w);
                // Only the alarm changes after the tile exists; this is the path that picks new
                // art.
                SensorListRig.Sql("UPDATE sensors set tempmaxalarm = 1 where sensorno = 2");
                Assert.True(SensorListRig.WaitFor(() => SensorListRig.Find(list, "alarm_2").Text == "Enabled"));
                // A missing art name would leave this null.
                Assert.NotNull(SensorListRig.Find(list, "sensorprev_2").BackgroundImage);
            }
            finally { SensorListRig.Stop(w); }
        }
    }
}
