// Stand-in for the WiFi temperature/humidity sensor (the real device is hardware). Mode "serial": the sensor
// on its USB serial port. It opens a pseudo-terminal in raw mode, registers itself for the WMI
// Win32_SerialPort stand-in (stubs/Serial/Management.cs), and answers the serial commands of FieldUpdate
// (firmware update), WiFiTH set-up (engine B) and WiFiTH USB download (engine A, 2 MiB log flash) from the
// state it keeps. Usage: mono SensorDevice.exe serial [options]; see Usage below.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace SensorDevice
{
    static class Program
    {
        const string Usage = @"usage: mono SensorDevice.exe serial [options]
  --name N          registration name (file <dir>/<N>.port; default sensor1)
  --dir D           registration folder (default $WIFITH_SERIAL_DIR or /tmp/wifith-serial)
  --desc TEXT       device description (default 'STMicroelectronics Virtual COM Port')
  --mac MAC         (default 00.11.22.33.44.55)   --product CODE  #VR field 3 (default P0102)
  --fw VER          firmware version (default 3.10)   --hw VER  (default 1.00)   --nonvol HH (default 1A)
  --sensor-name N   name in #SG (default Sensor)    --settings CSV  #SG fields after the name
  --probes N        number of probes (#TT/#GP, default 1)   --ip A.B.C.D  address #AN reports (DHCP)
  --networks LIST   scan list 'ssid:rssi:S0..S5[:apmac];...' (default 'TestNet:-55:S3')
  --session SPEC    logged session START,EVERY,R1,R2,... ; R = v1[:v2][xN] (raw int16, N readings counting up)
  --sessions FILE   one SPEC per line     --logflash FILE  2 MiB log flash image instead of sessions
                    (block markers: unused FFFFFFFF, new session 1, continued 2)
  --state FILE      writes settings (key=value) after each change; FILE.firmware and FILE.logflash on
                    #RS/#CE, on 'dump' and 'quit' (stdin commands)
  --ef-fail         #EF answers #EF:2        --fw-fixed   firmware version stays after an update
  --join-fail       #PS is followed by #DA:2, #AN:2 and #TC:2 (as for an ssid not in --networks)
  --tc N            #TC answers #TC:N (default 1)
  --verbose         log traffic to stderr";

        static int Main(string[] args)
        {
            if (args.Length > 0 && args[0] == "wifi") return WifiSensor.Run(args);   // the sensor on the network: WifiSensor.cs
            if (args.Length == 0 || args[0] != "serial")
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            SerialDevice dev = new SerialDevice();
            for (int i = 1; i < args.Length; i++)
            {
                string a = args[i];
                bool flag = a == "--ef-fail" || a == "--fw-fixed" || a == "--join-fail" || a == "--verbose";
                if (!flag && i + 1 >= args.Length) { Console.Error.WriteLine(Usage); return 2; }
                if (!dev.Option(a, flag ? null : args[++i])) { Console.Error.WriteLine("unknown option " + a + "\n" + Usage); return 2; }
            }
            return dev.Run();
        }
    }

    class SerialDevice
    {
        // Block header markers of the log flash; WiFiTH's StorageMarkers enum must use the same values.
        public const uint STORAGE_MARKER_UNUSED = 0xFFFFFFFF, STORAGE_MARKER_NEW = 1, STORAGE_MARKER_CONT = 2;
        const int FLASH_SIZE = 2097152, BLOCK = 4096, HEADER = 16, READING = 8, BLOCK_READINGS = 510;

        string regName = "sensor1", regDir, desc = "STMicroelectronics Virtual COM Port", statePath, ip;
        string mac = "00.11.22.33.44.55", product = "P0102", fw = "3.10", hw = "1.00", nonvol = "1A";
        string networks = "TestNet:-55:S3";
        bool efFail, fwFixed, joinFail, verbose, settingsGiven;
        bool joined = true;            // whether the last #PS network could be joined (#DA, #AN)
        string tcResult = "1";
        // Every "#XX=value" setting written, by command; reads answer from here.
        readonly SortedDictionary<string, string> set = new SortedDictionary<string, string>(StringComparer.Ordinal);
        readonly byte[] logFlash = new byte[FLASH_SIZE];
        readonly byte[] firmware = new byte[FLASH_SIZE];
        int firmwareEnd;               // highest firmware byte written + 1
        bool firmwareWritten;
        readonly List<string> sessions = new List<string>();
        string logFlashFile;
        long clockOffset;              // device clock minus PC clock, from #TS

        int master = -1;
        string portPath;
        volatile bool quit;
        readonly object writeLock = new object();
        // Unprompted messages due at a time (#CT after the port opens or a restart, #DA after #PS).
        readonly List<KeyValuePair<DateTime, string>> pending = new List<KeyValuePair<DateTime, string>>();

        public SerialDevice()
        {
            regDir = Environment.GetEnvironmentVariable("WIFITH_SERIAL_DIR");
            if (string.IsNullOrEmpty(regDir)) regDir = "/tmp/wifith-serial";
            set["SG"] = "Sensor,60,1,30.00,0.00,80.00,20.00,0,0,0,0,0,0,0";
            for (int i = 0; i < FLASH_SIZE; i++) logFlash[i] = firmware[i] = 0xFF;
        }

        public bool Option(string name, string v)
        {
            switch (name)
            {
                case "--name": regName = v; break;
                case "--dir": regDir = v; break;
                case "--desc": desc = v; break;
                case "--mac": mac = v; break;
                case "--product": product = v; break;
                case "--fw": fw = v; break;
                case "--hw": hw = v; break;
                case "--nonvol": nonvol = v; break;
                case "--sensor-name": set["SG"] = v + set["SG"].Substring(set["SG"].IndexOf(',')); break;
                case "--settings": set["SG"] = set["SG"].Split(',')[0] + "," + v; settingsGiven = true; break;
                case "--probes": set["NP"] = v; break;
                case "--ip": ip = v; break;
                case "--networks": networks = v; break;
                case "--session": sessions.Add(v); break;
                case "--sessions":
                    foreach (string l in File.ReadAllLines(v))
                        if (l.Trim() != "" && !l.StartsWith("#")) sessions.Add(l.Trim());
                    break;
                case "--logflash": logFlashFile = v; break;
                case "--state": statePath = v; break;
                case "--ef-fail": efFail = true; break;
                case "--fw-fixed": fwFixed = true; break;
                case "--join-fail": joinFail = true; break;
                case "--tc": tcResult = v; break;
                case "--verbose": verbose = true; break;
                default: return false;
            }
            return true;
        }

        public int Run()
        {
            // WiFiTH takes P3001/P3003 for an alert module, whose #SG is name,sound,volume,visual,snooze,mute.
            if (!settingsGiven && (product.Contains("P3001") || product.Contains("P3003")))
                set["SG"] = set["SG"].Split(',')[0] + ",2,5,1,10,300";
            if (logFlashFile != null)
                Array.Copy(File.ReadAllBytes(logFlashFile), logFlash, FLASH_SIZE);
            else
                WriteSessions();
            OpenPty();
            Register();
            SaveState(false);
            Console.WriteLine("port " + portPath);
            Console.Out.Flush();
            Thread stdin = new Thread(ReadStdin) { IsBackground = true };
            stdin.Start();
            try { Loop(); }
            finally
            {
                try { File.Delete(Path.Combine(regDir, regName + ".port")); } catch (IOException) { }
                SaveState(true);
                close(master);
            }
            return 0;
        }

        // stdin commands for tests: "dump" writes the state files, "quit" ends the program.
        void ReadStdin()
        {
            string line;
            while ((line = Console.In.ReadLine()) != null)
            {
                if (line.Trim() == "quit") { quit = true; return; }
                if (line.Trim() == "dump") { lock (writeLock) SaveState(true); Console.WriteLine("dumped"); Console.Out.Flush(); }
            }
        }

        // ---- pseudo-terminal ----

        void OpenPty()
        {
            master = posix_openpt(O_RDWR | O_NOCTTY);
            if (master < 0 || grantpt(master) != 0 || unlockpt(master) != 0)
                throw new IOException("cannot open a pseudo-terminal");
            portPath = Marshal.PtrToStringAnsi(ptsname(master));
            // Raw mode on the line, so nothing is echoed or translated; opening and closing the slave
            // once also makes the master report a hang-up until the program opens the port.
            int slave = open(portPath, O_RDWR | O_NOCTTY);
            byte[] tio = new byte[64];
            tcgetattr(slave, tio);
            cfmakeraw(tio);
            tcsetattr(slave, 0, tio);
            close(slave);
            // Packet mode: the serial-port stand-in flushes the line's output queue only when it opens
            // the port, which shows here as TIOCPKT_FLUSHWRITE; that stands for the DTR raise a USB
            // sensor sees when a program opens its port.
            int one = 1;
            ioctl(master, TIOCPKT, ref one);
        }

        void Register()
        {
            Directory.CreateDirectory(regDir);
            string f = Path.Combine(regDir, regName + ".port");
            File.WriteAllText(f + ".tmp", desc + "\n" + portPath + "\n" + System.Diagnostics.Process.GetCurrentProcess().Id + "\n");
            File.Copy(f + ".tmp", f, true);
            File.Delete(f + ".tmp");
        }

        void Loop()
        {
            byte[] pfd = new byte[8];
            byte[] buf = new byte[4096];
            StringBuilder line = new StringBuilder();
            bool connected = false;
            while (!quit)
            {
                BitConverter.GetBytes(master).CopyTo(pfd, 0);
                BitConverter.GetBytes((short)POLLIN).CopyTo(pfd, 4);
                pfd[6] = pfd[7] = 0;
                int r = poll(pfd, 1, 50);
                short rev = BitConverter.ToInt16(pfd, 6);
                if (r > 0 && (rev & POLLHUP) != 0)
                {
                    // No program has the port open.
                    if (connected && verbose) Console.Error.WriteLine("port closed");
                    connected = false;
                    line.Length = 0;
                    Thread.Sleep(50);
                    continue;
                }
                connected = true;
                if (r > 0 && (rev & POLLIN) != 0)
                {
                    int n = (int)read(master, buf, (IntPtr)buf.Length);
                    if (n > 0 && buf[0] != 0)
                    {
                        if ((buf[0] & TIOCPKT_FLUSHWRITE) != 0)
                        {
                            if (verbose) Console.Error.WriteLine("port opened");
                            // The sensor announces itself on connection (WiFiSensorComms waits for it).
                            Later(300, "#CT");
                        }
                        n = 0;
                    }
                    for (int i = 1; i < n; i++)
                    {
                        char c = (char)buf[i];
                        if (c == '\r' || c == '\n')
                        {
                            string cmd = line.ToString().Trim();
                            line.Length = 0;
                            if (cmd != "") lock (writeLock) Send(Answer(cmd), cmd);
                        }
                        else line.Append(c);
                    }
                }
                lock (pending)
                    for (int i = 0; i < pending.Count; i++)
                        if (pending[i].Key <= DateTime.UtcNow)
                        {
                            lock (writeLock) Send(pending[i].Value, null);
                            pending.RemoveAt(i--);
                        }
            }
        }

        void Later(int ms, string msg)
        {
            lock (pending) pending.Add(new KeyValuePair<DateTime, string>(DateTime.UtcNow.AddMilliseconds(ms), msg));
        }

        // Each reply goes out in one write.
        void Send(string reply, string cmd)
        {
            if (verbose) Console.Error.WriteLine((cmd == null ? "" : "<< " + (cmd.Length > 80 ? cmd.Substring(0, 80) + "..." : cmd) + "\n") + ">> " + (reply.Length > 120 ? reply.Substring(0, 120) + "..." : reply));
            byte[] b = Encoding.ASCII.GetBytes(reply + "\r\n");
            write(master, b, (IntPtr)b.Length);
        }

        // ---- commands ----

        string Answer(string cmd)
        {
            string code = cmd.Length >= 3 && cmd[0] == '#' ? cmd.Substring(1, 2) : "00";
            string arg = cmd.Length > 4 && cmd[3] == '=' ? cmd.Substring(4) : null;
            string ok = "#" + code + ":1", fail = "#" + code + ":2";
            try
            {
                switch (code)
                {
                    case "AK": return ok;
                    case "MR": return ok + ":" + mac;
                    // Apart from hw, fw and product, the version answer is fixed text, so options
                    // and restarts change only those three fields.
                    case "VR": return ok + ":HV" + hw + ",FV" + fw + ",2.4*1.0*" + "Oct 18 2018 20:07:45," + product + ",TB1";
                    case "SG": return ok + ":" + set["SG"];
                    case "RF": return ReadFlash(arg, ok, fail);
                    case "DR": return ReadNonVol(arg, ok, fail);
                    case "EF":
                        if (efFail || arg != "65626F6F74") return fail;
                        for (int i = 0; i < FLASH_SIZE; i++) firmware[i] = 0xFF;
                        firmwareEnd = 0;
                        firmwareWritten = false;
                        return ok;
                    case "WF": return WriteFirmware(arg, ok, fail);
                    case "RS":
                    case "CE":
                        if (code == "CE" && arg != "4552415345") return fail;
                        Restart(code == "CE");
                        return ok;
                    case "SC":
                        if (arg == null) return fail;
                        Store("SC", arg);
                        Store("SG", arg);
                        return ok;
                    case "AS":
                        Store("AS" + arg.Split(',')[0], arg);
                        return ok;
                    case "AG": return ok + ":" + Get("AS" + arg, arg + ",0,0,0,0,0");
                    case "GM": return ok + ":" + Get("SM", "0");
                    case "TS":
                        clockOffset = long.Parse(arg) - Now();
                        Store("TS", arg);
                        return ok;
                    // The device clock is the PC clock shifted by the offset from the last #TS, so
                    // it runs at exactly the PC's rate. Before any #TS the offset is 0, and the
                    // answer is the PC's own Unix time.
                    case "GT": return ok + ":" + (Now() + clockOffset) + "," + Get("ST", "0,15").Split(',')[1];
                    case "TP":
                        Store("TP", arg);
                        Store("SP", arg + "," + Get("SP", "0,0").Split(',')[1]);
                        return ok;
                    case "SP":
                        Store("SP", arg.Contains(",") ? arg : arg + "," + Get("SP", "0,0").Split(',')[1]);
                        Store("TP", arg.Split(',')[0]);
                        return ok;
                    case "TT": return ok + ":" + Get("TP", "0") + "," + Get("NP", "1");
                    case "GP": return ok + ":" + Get("SP", "0,0") + "," + Get("NP", "1");
                    case "DG": return ok + ":" + Get("DS", "0.0.0.0,8010");
                    // Nothing is scanned by radio. The list is the --networks text, numbered from
                    // 1. Entries with fewer than three fields are skipped, and an entry without an
                    // AP MAC reports all zeros.
                    case "SR": return ScanList() + ok;
                    case "PS":
                        {
                            if (arg == null) return fail;
                            Store("PS", arg);
                            string ssid = arg.Split(',')[0];
                            bool known = false;
                            // No network is actually joined. Success depends only on the SSID
                            // appearing in --networks and on --join-fail being unset. The other
                            // #PS fields are stored for Address and the state file but play no
                            // part in the outcome.
                            foreach (string n in networks.Split(';'))
                                if (n.Split(':')[0] == ssid) known = true;
                            joined = known && !joinFail;
                            Later(500, joined ? "#DA:1" : "#DA:2");
                            return ok;
                        }
                    case "AN": return joined ? ok + ":" + Address() : fail;
                    case "TC": return "#TC:" + (joined ? tcResult : "2");
                    case "PK": case "SK":
                        Store(code, "1");
                        return ok;
                    // #TA plays a sound (kept as the last one played); the others are settings.
                    case "S1": case "S2": case "S3": case "S4": case "SM": case "ST": case "DS": case "SD": case "SA": case "TA":
                        if (arg == null) return fail;
                        Store(code, arg);
                        return ok;
                    default: return fail;
                }
            }
            catch (Exception e)
            {
                if (verbose) Console.Error.WriteLine("bad command " + cmd + ": " + e.Message);
                return fail;
            }
        }

        static long Now() { return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds; }

        string Get(string key, string def)
        {
            string v;
            return set.TryGetValue(key, out v) ? v : def;
        }

        void Store(string key, string value)
        {
            set[key] = value;
            SaveState(false);
        }

        // #RF=<addr 8 hex>,<len 4 hex> -> #RF:1:<addr>,<len>,<hex data>
        string ReadFlash(string arg, string ok, string fail)
        {
            string[] p = arg.Split(',');
            int addr = int.Parse(p[0], NumberStyles.HexNumber), len = int.Parse(p[1], NumberStyles.HexNumber);
            if (addr < 0 || len <= 0 || addr + len > FLASH_SIZE) return fail;
            return ok + ":" + p[0] + "," + p[1] + "," + BitConverter.ToString(logFlash, addr, len).Replace("-", "");
        }

        // #DR=88XX: byte XX of the non-volatile area 0x88. FF is its version, 02 says whether logged data is held.
        string ReadNonVol(string arg, string ok, string fail)
        {
            if (arg == null || arg.Length != 4 || !arg.StartsWith("88")) return fail;
            // Of the 0x88 area, only bytes FF and 02 carry values here. Any other byte of the area
            // reads as FF.
            string v = arg.EndsWith("FF") ? nonvol : arg.EndsWith("02") ? (HasSessions() ? "01" : "00") : "FF";
            return ok + ",88," + arg.Substring(2) + "," + v;
        }

        bool HasSessions()
        {
            for (int b = 0; b < FLASH_SIZE; b += BLOCK)
            {
                uint m = BitConverter.ToUInt32(logFlash, b);
                if (m == STORAGE_MARKER_NEW || m == STORAGE_MARKER_CONT) return true;
            }
            return false;
        }

        // #WF=<addr hex>,<len hex>,<hex data>: written into the firmware flash.
        string WriteFirmware(string arg, string ok, string fail)
        {
            string[] p = arg.Split(',');
            int addr = int.Parse(p[0], NumberStyles.HexNumber), len = int.Parse(p[1], NumberStyles.HexNumber);
            string hex = p[2];
            if (hex.Length != 2 * len || addr + len > FLASH_SIZE) return fail;
            for (int i = 0; i < len; i++)
                firmware[addr + i] = byte.Parse(hex.Substring(2 * i, 2), NumberStyles.HexNumber);
            firmwareEnd = Math.Max(firmwareEnd, addr + len);
            firmwareWritten = true;
            return ok;
        }

        // A restart runs the firmware written since the last erase: its version is the text at the start of
        // the image header (address 0), e.g. "FV2010.03" or "2010.03", letters skipped, digits and dots taken.
        // A factory reset also clears the settings. The sensor then announces itself again with #CT.
        void Restart(bool factory)
        {
            if (firmwareWritten && !fwFixed)
            {
                // The stored image is never executed. Only its first HEADER (16) bytes are
                // examined for the version, and the rest is kept for the .firmware file. If no
                // digit follows the leading letters, fw stays unchanged.
                int i = 0;
                while (i < HEADER && !char.IsDigit((char)firmware[i]) && char.IsLetter((char)firmware[i])) i++;
                string v = "";
                while (i < HEADER && (char.IsDigit((char)firmware[i]) || firmware[i] == '.')) v += (char)firmware[i++];
                if (v != "") fw = v;
            }
            firmwareWritten = false;
            if (factory)
            {
                string name = set["SG"];
                set.Clear();
                set["SG"] = name;
            }
            SaveState(true);
            Later(1000, "#CT");
        }

        string ScanList()
        {
            StringBuilder sb = new StringBuilder();
            int x = 1;
            foreach (string n in networks.Split(';'))
            {
                string[] f = n.Split(':');
                if (f.Length < 3) continue;
                sb.Append(x++ + "," + f[0] + "," + f[1] + "," + f[2] + "," + (f.Length > 3 ? f[3] : "00.00.00.00.00.00") + "\n");
            }
            return sb.ToString();
        }

        // The address the sensor got: the static one from #PS, else --ip, else one on this PC's first network.
        string Address()
        {
            string[] ps = Get("PS", "").Split(',');
            if (ps.Length > 4 && ps[4] != "" && ps[4] != "0.0.0.0" && ps[4] != "000.000.000.000") return ps[4];
            if (ip != null) return ip;
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
                if (nic.OperationalStatus == OperationalStatus.Up)
                    foreach (UnicastIPAddressInformation a in nic.GetIPProperties().UnicastAddresses)
                        if (a.Address.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && !System.Net.IPAddress.IsLoopback(a.Address))
                        {
                            byte[] b = a.Address.GetAddressBytes();
                            // No sensor sits on the network, so the address is made from the PC's
                            // own. The last byte becomes 250, or 251 when the PC's last byte is
                            // already 250, so a PC address ending in .250 gives one ending in .251
                            // and the two never coincide.
                            b[3] = (byte)(b[3] == 250 ? 251 : 250);
                            return new System.Net.IPAddress(b).ToString();
                        }
            return "127.0.0.1";
        }

        // Sessions are laid out from block 0: a NEW block, then CONT blocks each 510 readings on; later
        // blocks stay unused (erased). Header: marker, start time, sample number, sample period, reason 1.
        void WriteSessions()
        {
            int block = 0;
            foreach (string spec in sessions)
            {
                string[] p = spec.Split(',');
                uint start = uint.Parse(p[0]);
                ushort every = ushort.Parse(p[1]);
                List<short[]> readings = new List<short[]>();
                for (int i = 2; i < p.Length; i++)
                {
                    string r = p[i].Trim();
                    int count = 1;
                    int x = r.IndexOf('x');
                    if (x >= 0) { count = int.Parse(r.Substring(x + 1)); r = r.Substring(0, x); }
                    string[] v = r.Split(':');
                    for (int k = 0; k < count; k++)
                        readings.Add(new[] { (short)(short.Parse(v[0]) + k), (short)(v.Length > 1 ? short.Parse(v[1]) + k : 0) });
                }
                for (int i = 0; i < readings.Count || i == 0; i++)
                {
                    int slot = i % BLOCK_READINGS;
                    if (slot == 0)
                    {
                        if (block >= FLASH_SIZE / BLOCK) throw new ArgumentException("sessions do not fit the flash");
                        int h = block++ * BLOCK;
                        BitConverter.GetBytes(i == 0 ? STORAGE_MARKER_NEW : STORAGE_MARKER_CONT).CopyTo(logFlash, h);
                        BitConverter.GetBytes(start + (uint)(i * every)).CopyTo(logFlash, h + 4);
                        BitConverter.GetBytes((uint)i).CopyTo(logFlash, h + 8);
                        BitConverter.GetBytes(every).CopyTo(logFlash, h + 12);
                        BitConverter.GetBytes((ushort)1).CopyTo(logFlash, h + 14);
                    }
                    if (i >= readings.Count) break;
                    int a = (block - 1) * BLOCK + HEADER + slot * READING;
                    BitConverter.GetBytes(start + (uint)(i * every)).CopyTo(logFlash, a);
                    BitConverter.GetBytes(readings[i][0]).CopyTo(logFlash, a + 4);
                    BitConverter.GetBytes(readings[i][1]).CopyTo(logFlash, a + 6);
                }
            }
        }

        // Settings as key=value lines (every #XX= written, plus identity); flashes as raw files when asked.
        void SaveState(bool flashes)
        {
            if (statePath == null) return;
            StringBuilder sb = new StringBuilder();
            sb.Append("port=" + portPath + "\nmac=" + mac + "\nproduct=" + product + "\nfw=" + fw + "\n");
            foreach (KeyValuePair<string, string> kv in set) sb.Append(kv.Key + "=" + kv.Value + "\n");
            File.WriteAllText(statePath + ".tmp", sb.ToString());
            File.Copy(statePath + ".tmp", statePath, true);
            File.Delete(statePath + ".tmp");
            if (!flashes) return;
            using (FileStream f = File.Create(statePath + ".firmware")) f.Write(firmware, 0, firmwareEnd);
            File.WriteAllBytes(statePath + ".logflash", logFlash);
        }

        const int O_RDWR = 2, O_NOCTTY = 0x100;
        const short POLLIN = 1, POLLHUP = 16;
        const int TIOCPKT = 0x5420, TIOCPKT_FLUSHWRITE = 2;
        [DllImport("libc")] static extern int ioctl(int fd, ulong request, ref int arg);
        [DllImport("libc")] static extern int posix_openpt(int flags);
        [DllImport("libc")] static extern int grantpt(int fd);
        [DllImport("libc")] static extern int unlockpt(int fd);
        [DllImport("libc")] static extern IntPtr ptsname(int fd);
        [DllImport("libc")] static extern int open(string path, int flags);
        [DllImport("libc")] static extern int close(int fd);
        [DllImport("libc")] static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] static extern int poll(byte[] fds, uint nfds, int timeout);
        [DllImport("libc")] static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] static extern int tcsetattr(int fd, int action, byte[] termios);
        [DllImport("libc")] static extern void cfmakeraw(byte[] termios);
    }
}
