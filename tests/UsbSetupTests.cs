using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using WiFi_TH;
using Xunit;

namespace Tests
{
    /// <summary>
    /// What the set-up tests share: a database and settings file of their own, the stand-in sensor
    /// (stubs/SensorDevice) on a pseudo-terminal, outerwin started as Program.Main does, and a user who
    /// answers the dialogs the pages open (errorBox with the button given, a failed test's OK, and any
    /// message box, whose text is kept in Messages).
    /// </summary>
    public class SetupRig : IDisposable
    {
        protected readonly string dir = Path.Combine(Path.GetTempPath(), "usbsetup-" + Guid.NewGuid().ToString("N"));
        protected outerwin w;
        protected Process device;
        protected readonly List<string> Messages = new List<string>();
        protected DialogResult errorBoxAnswer = DialogResult.OK;
        System.Windows.Forms.Timer user;

        public SetupRig()
        {
            Directory.CreateDirectory(dir);
            // The program opens its database by name in its own folder.
            outerwin.dbfile = Path.GetFileName(dir) + ".mdb";
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "wifith.mdb"), Path.Combine(AppDomain.CurrentDomain.BaseDirectory, outerwin.dbfile));
            databits.configfile = Path.Combine(dir, "settings.txt");
            Environment.SetEnvironmentVariable("WIFITH_SERIAL_DIR", Path.Combine(dir, "ports"));
        }

        public void Dispose()
        {
            if (user != null) user.Dispose();
            if (w != null) { w.Close(); w.Dispose(); Pump(100); }
            if (device != null)
            {
                try { device.StandardInput.WriteLine("quit"); } catch (Exception) { }
                if (!device.WaitForExit(3000)) device.Kill();
            }
            Environment.SetEnvironmentVariable("WIFITH_SERIAL_DIR", null);
            // The data files the set-up made beside the program.
            if (File.Exists(Path.Combine(Application.StartupPath, "blsensor.wdf")))
                foreach (string id in Sql("select sensorid from sensors").Split('\n').Where(l => l.Trim() != ""))
                    File.Delete(Path.Combine(Application.StartupPath, "sensor" + id.Trim() + ".wdf"));
            try { Directory.Delete(dir, true); } catch (IOException) { }
            File.Delete(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, outerwin.dbfile));
            outerwin.dbfile = "wifith.mdb";
        }

        /// <summary>Starts the stand-in sensor (settings in °C unless args say otherwise) and the program.</summary>
        protected void Start(params string[] args)
        {
            ProcessStartInfo si = new ProcessStartInfo("mono", "\"" + Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "SensorDevice.exe") + "\" serial --dir \"" + Path.Combine(dir, "ports") + "\" --state \"" + Path.Combine(dir, "device.state") + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")));
            si.UseShellExecute = false;
            si.RedirectStandardOutput = true;
            si.RedirectStandardInput = true;
            device = Process.Start(si);
            Assert.StartsWith("port ", device.StandardOutput.ReadLine());
            w = new outerwin();
            w.Show();
            user = new System.Windows.Forms.Timer { Interval = 100 };
            user.Tick += delegate { Answer(); };
            user.Start();
            Pump(300);
        }

        void Answer()
        {
            foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
            {
                if (f is errorBox)
                    f.DialogResult = errorBoxAnswer;
                else if (f is testdialog && Ctl(f, "okbut").Visible)
                {
                    Messages.Add(Ctl(f, "detaillab").Text);
                    Click(Ctl(f, "okbutlab"));
                }
                else if (f.GetType().Name == "MessageBoxForm")
                {
                    FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    Messages.Add(text != null ? (string)text.GetValue(f) : f.Text);
                    f.DialogResult = DialogResult.Cancel;
                }
            }
        }

        /// <summary>The page on top once the program has settled on one of type T.</summary>
        protected T Page<T>(int ms = 60000) where T : Form
        {
            Until(() => w.pages.Count > 0 && w.pages.Last() is T && w.pages.Last().Visible, ms);
            return (T)w.pages.Last();
        }

        protected static void Until(Func<bool> done, int ms)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (!done() && sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        protected static void Pump(int ms)
        {
            Until(() => false, ms);
        }

        protected static Control Ctl(Control page, string name)
        {
            return page.Controls.Find(name, true).First();
        }

        /// <summary>A click on the control, as the user's mouse gives it.</summary>
        protected static void Click(Control c)
        {
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(c, new object[] { EventArgs.Empty });
        }

        /// <summary>A page's own click handler, with the control clicked.</summary>
        protected static void Press(Form page, string handler, string control = null)
        {
            page.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(page, new object[] { control == null ? null : Ctl(page, control), EventArgs.Empty });
        }

        /// <summary>The stand-in's settings (key=value state file).</summary>
        protected Dictionary<string, string> DeviceState()
        {
            return File.ReadAllLines(Path.Combine(dir, "device.state")).Where(l => l.Contains('=')).ToDictionary(l => l.Substring(0, l.IndexOf('=')), l => l.Substring(l.IndexOf('=') + 1));
        }

        protected string Sql(string sql)
        {
            ProcessStartInfo psi = new ProcessStartInfo("sqlite3", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, outerwin.dbfile) + "\" \"" + sql + "\"") { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process p = Process.Start(psi)) { string o = p.StandardOutput.ReadToEnd(); p.WaitForExit(); return o.Trim(); }
        }

        /// <summary>
        /// Tests that make a sensor's data file need the program's folder (Application.StartupPath, where
        /// blsensor.wdf is) to be the test output: the xunit console must run from there.
        /// </summary>
        protected static void RequireProgramFolder()
        {
            Assert.True(File.Exists(Path.Combine(Application.StartupPath, "blsensor.wdf")), "no blsensor.wdf in " + Application.StartupPath + ": run xunit.console.exe from the test output folder");
        }

        /// <summary>From the home page to the networks page: the sensor found, tested and scanned.</summary>
        protected networks ToNetworks(Button entry)
        {
            entry.PerformClick();
            networks net = Page<networks>();
            Until(() => net.Controls.Find("connection_0", true).Length > 0, 20000);
            return net;
        }

        /// <summary>Chooses the first network, types its password and presses Next (the connection test).</summary>
        protected void JoinNetwork(networks net, string password)
        {
            Click(Ctl(net, "connection_0"));
            Ctl(net, "password").Text = password;
            Press(net, "nextoff_Click");
        }

        /// <summary>Names the sensor and picks its sample period on the settings page, then Next.</summary>
        protected void Settings(string name, int period)
        {
            settings page = Page<settings>();
            Ctl(page, "wifithname").Text = name;
            Press(page, "sampleRateItem_Click", "sampleRatePnl_" + period);
            Press(page, "nextoff_Click");
        }

        /// <summary>The success page once its save has ended; true when it saved.</summary>
        protected bool Saved()
        {
            success done = Page<success>();
            Until(() => Ctl(done, "nextoff").Visible, 60000);
            return Ctl(done, "nextofflab").Text == "FINISH";
        }
    }

    /// <summary>Setting up a sensor over USB from the home page, through outerwin's pages, against the stand-in sensor.</summary>
    public class UsbSetupTests : SetupRig
    {
        [Fact]
        public void ThSensorSetUpWithNameSamplePeriodAndAlarmsEndsInTheSensorAndItsRow()
        {
            RequireProgramFolder();
            Start("--mac", "00.11.22.33.44.01", "--product", "P0102", "--networks", "TestNet:-55:S3", "--settings", "60,1,30.00,0.00,80.00,20.00,0,0,0,0,1,0,0");
            JoinNetwork(ToNetworks(w.homepage.setupbut), "secret123");
            // °F, then back to the sensor's °C: the limits come back to the sensor's own.
            Press(Page<settings>(), "tempf_off_Click");
            Press(Page<settings>(), "tempc_off_Click");
            Settings("Lab1", 300);
            // The temperature alarms of a TH sensor: the WiFi flow's page, routed for this flow.
            wifisensorset temps = Page<wifisensorset>();
            Assert.Equal("30.0", Ctl(temps, "highalarmval").Text);
            Press(temps, "lowalarmon_Click");
            Press(temps, "lowAlarmItem_Click", "lowAlarmPnl_5");
            Press(temps, "highalarmon_Click");
            Press(temps, "highAlarmItem_Click", "highAlarmPnl_25.5");
            Press(temps, "nextoff_Click");
            Press(Page<sensorset2>(), "nextoff_Click");
            Assert.True(Saved(), string.Join("; ", Messages));

            Dictionary<string, string> dev = DeviceState();
            Assert.Equal("TestNet", dev["PS"].Split(',')[0]);
            Assert.Equal("secret123", dev["S3"]);
            Assert.Equal("Lab1,300,1,25.50,5.00,80.00,20.00,1,1,0,0,1,0,0", dev["SG"]);
            // Firmware 3.10 sends to this PC over TCP.
            Assert.EndsWith(",10080", dev["DS"]);
            Assert.Equal("1|Lab1|300|5.0|25.5|1|1|EL-WiFi-TH|TestNet|Temperature|Humidity", Sql("select sensorno,sensorname,sampleperiod,tempmin,tempmax,tempminalarm,tempmaxalarm,sensortype,ssid,ch1name,ch2name from sensors where macaddress='00.11.22.33.44.01'"));

            // Finish goes home; the next set-up looks for the sensor again.
            Click(Ctl(w.pages.Last(), "nextofflab"));
            Pump(300);
            Assert.Empty(w.pages);
            Assert.Null(globalclass.commport);
        }

        [Fact]
        public void AlertModuleSetUpWithSoundAndVolumeEndsInTheModuleAndItsRow()
        {
            Start("--mac", "00.11.22.33.44.02", "--product", "P3001", "--fw", "1.50", "--networks", "TestNet:-55:S0");
            networks net = ToNetworks(w.homepage.setupbut);
            Click(Ctl(net, "connection_0"));
            Press(net, "nextoff_Click");
            alertsettings page = Page<alertsettings>();
            Ctl(page, "wifithname").Text = "Door";
            Press(page, "nextoff_Click");
            alertset sound = Page<alertset>();
            Press(sound, "audio_Click", "audio4");
            ((MB.Controls.ColorSlider)Ctl(sound, "colorSlider2")).Value = 7;
            Press(sound, "nextoff_Click");
            Assert.True(Saved(), string.Join("; ", Messages));

            Dictionary<string, string> dev = DeviceState();
            Assert.Equal("Door,4,7,1,10,300", dev["SG"]);
            Assert.Equal("FF.FF.FF.FF.FF.FF", dev["SD"]);
            Assert.Equal("Door|7|4|-1", Sql("select sensorname,alertvol,alerttone,isAlert from sensors where macaddress='00.11.22.33.44.02'"));
        }

        [Fact]
        public void SensorWhoseMacHasDataHasItArchivedWhenTheUserChoosesArchive()
        {
            RequireProgramFolder();
            // Set up on this PC before: its row and its data file (beside the program) with two readings.
            string data = Path.Combine(Application.StartupPath, "sensor905.wdf");
            File.WriteAllText(data, "date time,temperature,humidity,samplestart,received time\r\n2026-12-1 10:0:0,21.5,45,0,2026-12-1 10:1:0\r\n2026-12-1 10:1:0,21.6,46,1,2026-12-1 10:2:0\r\n");
            string archive = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "WiFi Sensor Software");
            Start("--mac", "00.11.22.33.44.06", "--networks", "TestNet:-55:S3");
            Sql("insert into sensors(sensorid,sensorno,so,macaddress,sensorname) values (905,1,1,'00.11.22.33.44.06','Old')");
            ToNetworks(w.homepage.setupbut);
            string[] archived = Directory.GetFiles(archive, "oldsensor905_*.txt");
            string text = string.Join("\n", archived.Select(File.ReadAllText));
            foreach (string f in archived) File.Delete(f);

            Assert.False(File.Exists(data));
            Assert.Single(archived);
            Assert.Contains("21.6", text);
            Assert.Equal("0", Sql("select count(*) from sensors where macaddress='00.11.22.33.44.06'"));
        }

        [Fact]
        public void NetworkTestTheSensorFailsKeepsTheUserOnTheNetworksPage()
        {
            Start("--mac", "00.11.22.33.44.03", "--networks", "TestNet:-55:S3", "--join-fail");
            networks net = ToNetworks(w.homepage.setupbut);
            JoinNetwork(net, "wrongpass");
            Until(() => Messages.Count > 0, 60000);
            Pump(1000);

            Assert.Contains("could not join the network", Messages.Single());
            Assert.Same(net, w.pages.Last());
            Assert.False(((CheckBox)Ctl(net, "testpass")).Checked);
            Assert.Equal("", Sql("select count(*) from sensors where macaddress='00.11.22.33.44.03'").Replace("0", ""));
        }
    }
}
