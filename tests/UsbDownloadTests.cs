using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using WiFi_TH;
using Xunit;

namespace Tests
{
    /// <summary>
    /// USB download from outerwin.showUSBDownload1() on (the plug-in test before it has set the port and
    /// the sensor's identity), against the stand-in sensor (stubs/SensorDevice) holding logged sessions and
    /// the stand-in cloud service (stubs/CloudService).
    /// </summary>
    public class UsbDownloadTests : IDisposable
    {
        const string Mac = "00.11.22.33.44.55";
        // Two sessions: 600 TH readings a minute apart (two flash blocks), then 5 five minutes apart whose
        // last temperature is a probe error.
        static readonly string[] Sessions = { "1700000000,60,2345:456x600", "1700100000,300,2000:500x4,-32750:510" };

        readonly string dir = Path.Combine(Path.GetTempPath(), "usbdownload-" + Guid.NewGuid().ToString("N"));
        readonly List<Process> procs = new List<Process>();
        // Shared settings this class changes, put back when each test ends.
        readonly string configfile = databits.configfile, temppath = globalclass.temppath, tz = Environment.GetEnvironmentVariable("TZ"), cloudUrl = globalclass.cloudUrl;
        readonly int clouduserid = globalclass.clouduserid, cloudaccountid = globalclass.cloudaccountid;
        outerwin w;

        public UsbDownloadTests()
        {
            Directory.CreateDirectory(Path.Combine(dir, "out"));
        }

        public void Dispose()
        {
            if (w != null) { w.Close(); w.Dispose(); Pump(100); }
            foreach (Process p in procs)
            {
                try { p.StandardInput.WriteLine("quit"); } catch (Exception) { }
                if (!p.WaitForExit(3000)) p.Kill();
            }
            databits.configfile = configfile;
            globalclass.temppath = temppath;
            globalclass.cloudUrl = cloudUrl;
            globalclass.clouduserid = clouduserid;
            globalclass.cloudaccountid = cloudaccountid;
            Environment.SetEnvironmentVariable("TZ", tz);
            TimeZoneInfo.ClearCachedData();
            try { Directory.Delete(dir, true); } catch (IOException) { }
        }

        [Fact]
        public void DownloadToFolderWritesEachSessionWithTheDevicesReadings()
        {
            Download(Device(Sessions.SelectMany(s => new[] { "--session", s }).ToArray()), false, false);

            CheckSession(Sessions[0], 600, false, false, ".txt");
            CheckSession(Sessions[1], 5, false, false, ".txt");
            Assert.Equal(2, Directory.GetFiles(Path.Combine(dir, "out")).Length);
            Assert.Contains("5,2023-11-16 02:20:00,PROBE_ERROR,51", File.ReadAllLines(FileFor(Sessions[1], 5, false, ".txt")));
            // The success page's Back ends the flow at home.
            USBDownloadSuccess done = Assert.IsType<USBDownloadSuccess>(w.pages.Last());
            Call(done, "nextbutlab_Click", null, EventArgs.Empty);
            Pump(200);
            Assert.Empty(w.pages);
        }

        [Fact]
        public void FahrenheitAndLocalTimeChangeValuesAndTimes()
        {
            Environment.SetEnvironmentVariable("TZ", "America/New_York");
            TimeZoneInfo.ClearCachedData();
            Download(Device("--session", Sessions[0]), true, true);

            CheckSession(Sessions[0], 600, true, true, ".txt");
            Assert.Single(Directory.GetFiles(Path.Combine(dir, "out")));
        }

        [Fact]
        public void CloudChosenForARegisteredSensorWritesCloudFilesToTheTempFolder()
        {
            string url = Start("CloudService.exe", "--port", "0", "--sensor", Mac.Replace('.', ':') + ",7,42").Substring(4);
            File.WriteAllText(Path.Combine(dir, "settings.txt"), "cloudUrl=" + url + "\nclouduserid=3\ncloudaccountid=7\n");
            Download(Device(Sessions.SelectMany(s => new[] { "--session", s }).ToArray()), false, false, true);

            Assert.IsType<USBDownloadSuccess>(w.pages.Last());
            Assert.Empty(Directory.GetFiles(Path.Combine(dir, "out")));
            CheckSession(Sessions[0], 600, false, false, ".cld", globalclass.temppath);
            CheckSession(Sessions[1], 5, false, false, ".cld", globalclass.temppath);
        }

        // Signed in, but the cloud cannot be reached: the page still opens, offering the PC only.
        [Fact]
        public void CloudOutOfReachLeavesTheDownloadToThePc()
        {
            File.WriteAllText(Path.Combine(dir, "settings.txt"), "cloudUrl=http://127.0.0.1:1\nclouduserid=3\ncloudaccountid=7\n");
            Download(Device("--session", Sessions[1]), false, false);

            CheckSession(Sessions[1], 5, false, false, ".txt");
        }

        [Fact]
        public void FullFlashDownloadEndsAndASessionFromABlocksLastSlotSkipsTheNextHeader()
        {
            // No unused block: block 0 sent up to its last slot, block 1 continues with 10 readings, the
            // other blocks are sessions without readings.
            Download(Device("--logflash", Flash(512)), false, false);

            CheckSession("1700000000,60,2000:500x11", 11, false, false, ".txt");
            Assert.Single(Directory.GetFiles(Path.Combine(dir, "out")));
        }

        [Fact]
        public void DownloadEndsWhenOnlyTheLastBlockIsUnused()
        {
            Download(Device("--logflash", Flash(511)), false, false);

            CheckSession("1700000000,60,2000:500x11", 11, false, false, ".txt");
        }

        [Fact]
        public void SessionSentUpToABlocksEndStartsAtTheNextBlocksFirstReading()
        {
            Download(Device("--logflash", Flash(511, 510)), false, false);

            CheckSession("1700000060,60,2001:501x10", 10, false, false, ".txt");
        }

        // ---- the flow ----

        /// <summary>Opens the download page as the plug-in test does, makes the choices and presses Next.</summary>
        void Download(string port, bool fahrenheit, bool localTime, bool cloud = false)
        {
            // The download reads and writes no database rows: the one built beside the program serves.
            outerwin.dbfile = "wifith.mdb";
            databits.configfile = Path.Combine(dir, "settings.txt");
            if (!cloud && !File.Exists(databits.configfile))
                File.WriteAllText(databits.configfile, "clouduserid=0\ncloudaccountid=0\n");
            w = new outerwin();
            w.Show();
            Pump(300);
            globalclass.temppath = Path.Combine(dir, "temp");
            globalclass.commport = port;
            globalclass.sensormac = Mac;
            globalclass.sensortype = "EL-WiFi-TH";
            globalclass.fullsensorfv = "3.10";
            globalclass.pcSensor = false;

            w.showUSBDownload1();
            Pump(300);
            USBDownload1 page = Assert.IsType<USBDownload1>(w.pages.Last());
            ((TextBox)Field(page, "saveToFolder")).Text = Path.Combine(dir, "out");
            if (fahrenheit)
                Call(page, "tempf_off_Click", null, EventArgs.Empty);
            if (localTime)
                Call(page, "timeLbl_utc_Click", Field(page, "timeLbl_pc"), EventArgs.Empty);
            Assert.Equal(cloud, ((CheckBox)Field(page, "savetocloud_chk")).Checked);
            // Next shows the download panel (a cloud download starts there); with PC chosen, Next again downloads.
            Call(page, "nextbutlab_Click", null, EventArgs.Empty);
            if (!cloud)
                Call(page, "nextbutlab_Click", null, EventArgs.Empty);
            Pump(300);
        }

        /// <summary>The file the spec's session gives: header, then one line per reading in order.</summary>
        void CheckSession(string spec, int count, bool fahrenheit, bool localTime, string ext, string folder = null)
        {
            string file = FileFor(spec, count, localTime, ext, folder);
            Assert.True(File.Exists(file), file);
            string[] lines = File.ReadAllLines(file);
            Assert.Equal("Sensor,Time,TEMPERATURE(" + (fahrenheit ? "°F" : "°C") + "),HUMIDITY(%RH)", lines[0].TrimStart('\uFEFF'));
            List<long[]> expect = Readings(spec);
            Assert.Equal(count + 1, lines.Length);
            for (int i = 0; i < count; i++)
            {
                string[] f = lines[i + 1].Split(',');
                Assert.Equal((i + 1).ToString(), f[0]);
                Assert.Equal(Time(expect[i][0], localTime).ToString("yyyy-MM-dd HH:mm:ss"), f[1]);
                if (expect[i][1] > -30000)
                {
                    double t = expect[i][1] / 100.0;
                    Assert.Equal(fahrenheit ? t * 1.8 + 32 : t, double.Parse(f[2], CultureInfo.InvariantCulture), 3);
                }
                Assert.Equal(expect[i][2] / 10.0, double.Parse(f[3], CultureInfo.InvariantCulture), 3);
            }
        }

        string FileFor(string spec, int count, bool localTime, string ext, string folder = null)
        {
            DateTime start = Time(Readings(spec)[0][0], localTime);
            return Path.Combine(folder ?? Path.Combine(dir, "out"), Mac + " " + start.ToString("yyyy-MM-dd HH-mm-ss") + " " + count + " readings" + ext);
        }

        static DateTime Time(long unix, bool local)
        {
            DateTime t = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(unix);
            return local ? t.ToLocalTime() : t;
        }

        /// <summary>The readings a session spec (START,EVERY,v1:v2[xN],...) stands for: time, raw v1, raw v2.</summary>
        static List<long[]> Readings(string spec)
        {
            string[] p = spec.Split(',');
            List<long[]> r = new List<long[]>();
            for (int i = 2; i < p.Length; i++)
            {
                string[] x = p[i].Split('x');
                string[] v = x[0].Split(':');
                for (int k = 0; k < (x.Length > 1 ? int.Parse(x[1]) : 1); k++)
                    r.Add(new long[] { long.Parse(p[0]) + r.Count * long.Parse(p[1]), long.Parse(v[0]) + k, long.Parse(v[1]) + k });
            }
            return r;
        }

        /// <summary>
        /// A 2 MiB flash image: block 0 NEW with its first `sent` of 510 slots sent (time 0) and the rest
        /// unsent, block 1 CONT with 10 more readings, blocks 2 to used-1 NEW with no readings, the rest unused.
        /// </summary>
        string Flash(int used, int sent = 509)
        {
            byte[] f = Enumerable.Repeat((byte)0xFF, 2097152).ToArray();
            Action<int, uint, uint> header = (b, m, t) => { BitConverter.GetBytes(m).CopyTo(f, b * 4096); BitConverter.GetBytes(t).CopyTo(f, b * 4096 + 4); BitConverter.GetBytes(0u).CopyTo(f, b * 4096 + 8); BitConverter.GetBytes((ushort)60).CopyTo(f, b * 4096 + 12); BitConverter.GetBytes((ushort)1).CopyTo(f, b * 4096 + 14); };
            Action<int, uint, short> reading = (a, t, v) => { BitConverter.GetBytes(t).CopyTo(f, a); BitConverter.GetBytes(v).CopyTo(f, a + 4); BitConverter.GetBytes((short)(v - 1500)).CopyTo(f, a + 6); };
            header(0, 1, 1700000000 - 509 * 60);
            for (int s = 0; s < 510; s++)
                reading(16 + s * 8, s < sent ? 0 : 1700000000u, 2000);
            header(1, 2, 1700000060);
            for (int s = 0; s < 10; s++)
                reading(4096 + 16 + s * 8, 1700000060u + (uint)s * 60, (short)(2001 + s));
            for (int b = 2; b < used; b++)
                header(b, 1, 1700100000u + (uint)b);
            string file = Path.Combine(dir, "flash.bin");
            File.WriteAllBytes(file, f);
            return file;
        }

        // ---- stand-ins and helpers ----

        /// <summary>Starts the stand-in sensor on a pseudo-terminal; returns its port.</summary>
        string Device(params string[] args)
        {
            return Start("SensorDevice.exe", new[] { "serial", "--dir", Path.Combine(dir, "ports"), "--mac", Mac }.Concat(args).ToArray()).Substring(5);
        }

        /// <summary>Starts a stand-in beside the tests under mono; returns its first output line.</summary>
        string Start(string exe, params string[] args)
        {
            ProcessStartInfo si = new ProcessStartInfo("mono", "\"" + Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), exe) + "\" " + string.Join(" ", args.Select(a => "\"" + a + "\"")));
            si.UseShellExecute = false;
            si.RedirectStandardOutput = true;
            si.RedirectStandardInput = true;
            Process p = Process.Start(si);
            procs.Add(p);
            return p.StandardOutput.ReadLine();
        }

        static object Field(object o, string name)
        {
            return o.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
        }

        static void Call(object o, string name, params object[] args)
        {
            o.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
        }

        static void Pump(int ms)
        {
            Stopwatch sw = Stopwatch.StartNew();
            while (sw.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(10);
            }
        }
    }
}
