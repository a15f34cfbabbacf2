// Stand-in for the WiFi temperature/humidity sensor on the network (the real device is hardware). Mode "wifi":
// the sensor as WiFiTH's listeners see it. It sends what the steps on its command line say, in order: old-protocol
// UDP message1 readings and message2 alarms (TH, T, TC ... models) and type-10 alert-module messages to port 8010,
// and new-protocol TCP sessions to port 10080, all to 127.0.0.1 unless told otherwise. Each reply is printed as
// "reply <hex>" with a decoded line, and checked: it must be addressed to this sensor's MAC, answer the message
// number sent, and (UDP) come within the wait time. Exit code 0 when every check passed.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace SensorDevice
{
    class WifiSensor
    {
        public const string Usage = @"usage: mono SensorDevice.exe wifi [options] STEP...
  --host H        listener host (default 127.0.0.1)   --udp-port N (8010)   --tcp-port N (10080)
  --mac MAC       sensor MAC, AA.BB.CC.DD.EE.FF (default 00.11.22.33.44.55)
  --model M       TH, TP, TC, T, T+, TP+, TH+ or ALERT (default TH)
  --period S      sample period in seconds (default 60)   --rssi N  signal byte (default 40)
  --battery N     battery code 0..13 in status bits 3-6 (default 8 = 80%)
  --no-probe      status bit 1 (probe present) cleared   --insync  status bit 18 (settings in sync) set
  --name TEXT     name in message1 / the TCP session (default Sensor)
  --wait MS       how long to wait for a UDP reply (default 3000)   --expect-none  a reply is an error
steps (values in degC and %RH; E1, E2, E3 send the error codes -32768, -32740, -32750):
  read START TIME V[:H],V[:H],...   message1: sample start number, unix time of the first sample (0 = now)
  alarm V[:H]                       message2 with the high-temperature alarm bit (7) set
  alert [ntp]                       type-10 message with MAC and RSSI DIBs; 'ntp' asks for the time-server IP
  session NUMBER TIME V[:H],... [audit=UNIXTIME] [code=N] [alarm=V] [error=E1] [volts=V]
                                    TCP session: header and DIBs, profile (temperature, humidity for TH models),
                                    samples; an audit event, a session code, a high-alarm or an error event; a
                                    voltage field before the others";

        string host = "127.0.0.1";
        int udpPort = 8010, tcpPort = 10080, period = 60, rssi = 40, battery = 8, wait = 3000;
        byte[] mac = { 0x00, 0x11, 0x22, 0x33, 0x44, 0x55 };
        string model = "TH", name = "Sensor";
        bool noProbe, inSync, expectNone;
        byte messageNumber;
        int failures;

        static readonly Dictionary<string, byte> products = new Dictionary<string, byte> {
            { "TH", 0x01 }, { "TP", 0x02 }, { "TC", 0x03 }, { "T", 0x04 }, { "T+", 0x06 }, { "TP+", 0x07 }, { "TH+", 0x08 }, { "ALERT", 0x30 } };
        // DIB data lengths by the low 5 bits of the type byte (11 = NUL-ended string, 12 = u16 length + data).
        static readonly int[] dibLengths = { 0, 1, 1, 2, 2, 4, 4, 8, 8, 4, 8, -1, -2, 4, 16, 6 };

        public static int Run(string[] args)
        {
            WifiSensor s = new WifiSensor();
            List<string> steps = new List<string>();
            for (int i = 1; i < args.Length; i++)
            {
                string a = args[i];
                if (!a.StartsWith("--")) { steps.Add(a); continue; }
                if (a == "--no-probe") { s.noProbe = true; continue; }
                if (a == "--insync") { s.inSync = true; continue; }
                if (a == "--expect-none") { s.expectNone = true; continue; }
                if (i + 1 >= args.Length) { Console.Error.WriteLine(Usage); return 2; }
                string v = args[++i];
                switch (a)
                {
                    case "--host": s.host = v; break;
                    case "--udp-port": s.udpPort = int.Parse(v); break;
                    case "--tcp-port": s.tcpPort = int.Parse(v); break;
                    case "--mac": s.mac = ParseMac(v); break;
                    case "--model": s.model = v.ToUpperInvariant(); break;
                    case "--period": s.period = int.Parse(v); break;
                    case "--rssi": s.rssi = int.Parse(v); break;
                    case "--battery": s.battery = int.Parse(v); break;
                    case "--name": s.name = v; break;
                    case "--wait": s.wait = int.Parse(v); break;
                    default: Console.Error.WriteLine("unknown option " + a + "\n" + Usage); return 2;
                }
            }
            if (!products.ContainsKey(s.model) || steps.Count == 0) { Console.Error.WriteLine(Usage); return 2; }
            try
            {
                for (int i = 0; i < steps.Count; i++)
                {
                    List<string> stepArgs = new List<string>();
                    while (i + 1 < steps.Count && !IsStep(steps[i + 1])) stepArgs.Add(steps[++i]);
                    string step = steps[i - stepArgs.Count];
                    s.messageNumber++;
                    switch (step)
                    {
                        case "read": s.Udp(s.Message1(uint.Parse(stepArgs[0]), int.Parse(stepArgs[1]), stepArgs[2])); break;
                        case "alarm": s.Udp(s.Message2(stepArgs[0])); break;
                        case "alert": s.Udp(s.Message10(stepArgs.Contains("ntp"))); break;
                        case "session": s.Session(stepArgs); break;
                        default: Console.Error.WriteLine("unknown step " + step + "\n" + Usage); return 2;
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("error " + e.Message);
                return 1;
            }
            Console.Out.Flush();
            return s.failures == 0 ? 0 : 1;
        }

        static bool IsStep(string a) { return a == "read" || a == "alarm" || a == "alert" || a == "session"; }

        static byte[] ParseMac(string v)
        {
            string[] p = v.Split('.', ':', '-');
            byte[] b = new byte[6];
            for (int i = 0; i < 6; i++) b[i] = byte.Parse(p[i], NumberStyles.HexNumber);
            return b;
        }

        uint Status()
        {
            uint st = (uint)((battery & 0xF) << 3);
            if (!noProbe) st |= 1u << 1;
            if (inSync) st |= 1u << 18;
            return st;
        }

        byte[] Header(int length, byte type, uint status)
        {
            byte[] m = new byte[length];
            m[0] = (byte)'C'; m[1] = (byte)'T'; m[2] = products[model]; m[3] = 0x01;
            Array.Copy(mac, 0, m, 4, 6);
            m[10] = type;
            m[11] = messageNumber;
            BitConverter.GetBytes(status).CopyTo(m, 12);
            return m;
        }

        // Raw sample value for the model's scaling: E1..E3 are the error codes.
        static short Raw(string v, double scale)
        {
            switch (v.ToUpperInvariant())
            {
                case "E1": return -32768;
                case "E2": return -32740;
                case "E3": return -32750;
            }
            return (short)Math.Round(double.Parse(v, CultureInfo.InvariantCulture) * scale);
        }

        double TempScale() { return model == "T+" || model == "TP+" || model == "TH+" ? 100 : 10; }

        // Old protocol readings: 44-byte header, then i16 per sample for TP, TC, T, T+, TP+; 4 bytes for TH and TH+.
        byte[] Message1(uint start, int time, string values)
        {
            string[] vals = values.Split(',');
            bool wide = model == "TH" || model == "TH+";
            byte[] m = Header(44 + vals.Length * (wide ? 4 : 2), 1, Status());
            byte[] nm = Encoding.ASCII.GetBytes(name);
            Array.Copy(nm, 0, m, 16, Math.Min(12, nm.Length));
            BitConverter.GetBytes((ushort)period).CopyTo(m, 28);
            m[30] = (byte)rssi;
            BitConverter.GetBytes(start).CopyTo(m, 32);
            BitConverter.GetBytes(time).CopyTo(m, 36);
            BitConverter.GetBytes((ushort)vals.Length).CopyTo(m, 40);
            for (int i = 0; i < vals.Length; i++)
            {
                string[] th = vals[i].Split(':');
                int at = 44 + i * (wide ? 4 : 2);
                BitConverter.GetBytes(Raw(th[0], TempScale())).CopyTo(m, at);
                if (model == "TH") m[at + 2] = th.Length > 1 ? (byte)Raw(th[1], 1) : (byte)0;
                if (model == "TH+") BitConverter.GetBytes(th.Length > 1 ? Raw(th[1], 10) : (short)0).CopyTo(m, at + 2);
            }
            return m;
        }

        // Old protocol alarm: status with alarm bit 7, current data at 16..19.
        byte[] Message2(string value)
        {
            byte[] m = Header(44, 2, Status() | (1u << 7));
            string[] th = value.Split(':');
            BitConverter.GetBytes(Raw(th[0], TempScale())).CopyTo(m, 16);
            if (model == "TH+") BitConverter.GetBytes(th.Length > 1 ? Raw(th[1], 10) : (short)0).CopyTo(m, 18);
            else if (th.Length > 1) m[18] = (byte)Raw(th[1], 1);
            return m;
        }

        // Type 10: header, DIB count, MAC DIB first (so the MAC sits at bytes 20..25), RSSI, optionally the request
        // 0x8010 = 05 80 (send the time-server IP).
        byte[] Message10(bool ntp)
        {
            List<byte> m = new List<byte>(Header(16, 10, Status()));
            m.Add((byte)(ntp ? 3 : 2));
            m.AddRange(new byte[] { 0x06, 0x80, 0x0F }); m.AddRange(mac);
            m.AddRange(new byte[] { 0x00, 0x80, 0x01, (byte)rssi });
            if (ntp) m.AddRange(new byte[] { 0x10, 0x80, 0x03, 0x05, 0x80 });
            return m.ToArray();
        }

        void Udp(byte[] message)
        {
            using (UdpClient c = new UdpClient(new IPEndPoint(IPAddress.Any, 0)))
            {
                c.Client.ReceiveTimeout = wait;
                c.Send(message, message.Length, host, udpPort);
                Console.WriteLine("sent " + Hex(message));
                byte[] reply;
                try
                {
                    IPEndPoint from = null;
                    reply = c.Receive(ref from);
                }
                catch (SocketException)
                {
                    Console.WriteLine("noreply");
                    if (!expectNone) failures++;
                    return;
                }
                Check(reply, message[10] == 10 ? reply.Length > 16 && reply[20] == message[11] : reply[11] == message[11]);
                if (message[10] == 10) Dibs(reply, 16);
                else Old(reply);
            }
        }

        void Check(byte[] reply, bool numberOk)
        {
            Console.WriteLine("reply " + Hex(reply));
            bool macOk = reply.Length >= 10;
            for (int i = 0; macOk && i < 6; i++) macOk = reply[4 + i] == mac[i];
            if (expectNone) { Console.WriteLine("bad reply: none expected"); failures++; }
            else if (!macOk || !numberOk) { Console.WriteLine("bad reply: " + (macOk ? "message number" : "MAC")); failures++; }
        }

        // message3 ack (24 bytes), message4 config (46), message5 TC config (56).
        static void Old(byte[] r)
        {
            uint st = BitConverter.ToUInt32(r, 12);
            string line = "type=" + r[10] + " msg=" + r[11] + " status=0x" + st.ToString("X8") + " celsius=" + ((st >> 20) & 1)
                + " time=" + BitConverter.ToInt32(r, 20);
            if (r.Length >= 46)
                line += " name=" + Encoding.ASCII.GetString(r, 24, 12).TrimEnd('\0') + " period=" + BitConverter.ToUInt16(r, 36)
                    + " tx=" + BitConverter.ToUInt16(r, 38) + " thigh=" + BitConverter.ToInt16(r, 40) / 10.0 + " tlow=" + BitConverter.ToInt16(r, 42) / 10.0
                    + " hhigh=" + r[44] + " hlow=" + r[45];
            if (r.Length >= 56)
                line += " delay=" + BitConverter.ToUInt16(r, 46) + " probe=" + r[54] + " audit=" + r[55];
            Console.WriteLine((r.Length >= 46 ? "config " : "ack ") + line.Replace(',', '.'));
        }

        // New-protocol reply: count byte, then DIBs "id:type=data" (strings as text).
        static void Dibs(byte[] r, int at)
        {
            StringBuilder sb = new StringBuilder("dibs");
            int count = r[at++];
            for (int i = 0; i < count && at + 3 <= r.Length; i++)
            {
                ushort id = BitConverter.ToUInt16(r, at);
                int type = r[at + 2] & 0x1F;
                at += 3;
                int len = dibLengths[type];
                string data;
                if (len == -1) { int e = Array.IndexOf(r, (byte)0, at); if (e < 0) e = r.Length; data = Encoding.ASCII.GetString(r, at, e - at); len = e - at + 1; }
                else if (len == -2) { int l = BitConverter.ToUInt16(r, at); data = Hex(r, at + 2, l); len = l + 2; }
                else data = Hex(r, at, Math.Min(len, r.Length - at));
                sb.Append(' ').Append(id.ToString("X4")).Append('=').Append(data);
                at += len;
            }
            Console.WriteLine(sb.ToString());
        }

        // TCP session: the same 16-byte header, DIBs, then the profile [n] + n x (i16 ident, u8 dib) and i16 samples.
        void Session(List<string> a)
        {
            uint number = uint.Parse(a[0]);
            uint time = uint.Parse(a[1]);
            string[] vals = a[2].Split(',');
            bool hum = model.StartsWith("TH");
            List<byte> dibs = new List<byte>();
            int n = 0;
            Action<ushort, byte, byte[]> dib = (id, type, data) => { dibs.AddRange(BitConverter.GetBytes(id)); dibs.Add(type); dibs.AddRange(data); n++; };
            dib(0x8006, 0x0F, mac);
            byte[] nm = Encoding.ASCII.GetBytes(name + "\0");
            dib(0x8008, 0x0B, nm);
            dib(0x8002, 0x03, BitConverter.GetBytes((short)period));
            dib(0x8000, 0x01, new byte[] { (byte)rssi });
            dib(0x8015, 0x05, BitConverter.GetBytes(number));
            dib(0x8016, 0x05, BitConverter.GetBytes(time == 0 ? (uint)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds - (uint)(period * vals.Length) : time));
            dib(0x8011, 0x03, BitConverter.GetBytes((ushort)vals.Length));
            string volts = null;
            foreach (string opt in a.GetRange(3, a.Count - 3))
            {
                string[] kv = opt.Split('=');
                if (kv[0] == "volts") volts = kv[1];
                if (kv[0] == "audit") dib(0x801E, 0x05, BitConverter.GetBytes(uint.Parse(kv[1])));
                else if (kv[0] == "code") dib(0x8020, 0x03, BitConverter.GetBytes(ushort.Parse(kv[1])));
                else if (kv[0] == "alarm" || kv[0] == "error") dib(0x800A, 0x0C, Event(kv[0] == "alarm", kv[1]));
            }
            List<byte> m = new List<byte>(Header(16, 10, Status()));
            m.Add((byte)n);
            m.AddRange(dibs);
            // profile: [voltage (measurement 3),] temperature (1) and humidity (4) on channel 0, i16 (length code 4)
            // in tenths (scale 1)
            m.Add((byte)((hum ? 2 : 1) + (volts != null ? 1 : 0)));
            if (volts != null) { m.AddRange(BitConverter.GetBytes((short)(3 << 9))); m.Add(0x24); }
            m.AddRange(BitConverter.GetBytes((short)(1 << 9))); m.Add(0x24);
            if (hum) { m.AddRange(BitConverter.GetBytes((short)(4 << 9))); m.Add(0x24); }
            foreach (string v in vals)
            {
                string[] th = v.Split(':');
                if (volts != null) m.AddRange(BitConverter.GetBytes(Raw(volts, 10)));
                m.AddRange(BitConverter.GetBytes(Raw(th[0], 10)));
                if (hum) m.AddRange(BitConverter.GetBytes(th.Length > 1 ? Raw(th[1], 10) : (short)0));
            }
            m.Add(0);
            byte[] msg = m.ToArray();
            using (TcpClient c = new TcpClient())
            {
                c.Connect(host, tcpPort);
                NetworkStream ns = c.GetStream();
                ns.ReadTimeout = 10000;
                ns.Write(msg, 0, msg.Length);
                Console.WriteLine("sent " + Hex(msg));
                byte[] buf = new byte[1024];
                int got;
                try { got = ns.Read(buf, 0, buf.Length); }
                catch (IOException) { got = 0; }
                if (got == 0)
                {
                    Console.WriteLine("noreply");
                    if (!expectNone) failures++;
                    return;
                }
                byte[] reply = new byte[got];
                Array.Copy(buf, reply, got);
                Check(reply, got > 20 && reply[20] == messageNumber);
                Dibs(reply, 16);
            }
        }

        // Alarm/error event (DIB 0x800A data): 6 bytes, u32 time, then the event id: 0x0260 temperature high alarm
        // (flag byte bit 7 = on) followed by the 0x0200 reading DIB; or 0x8004 error condition with sensor status
        // and the 0x0200 reading DIB holding the error code.
        byte[] Event(bool alarm, string v)
        {
            List<byte> e = new List<byte>(new byte[6]);
            e.AddRange(BitConverter.GetBytes((uint)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds));
            if (alarm)
            {
                e.AddRange(BitConverter.GetBytes((short)0x0260)); e.Add(0x01); e.Add(0x80);
                e.AddRange(BitConverter.GetBytes((short)0x0200)); e.Add(0x24); e.AddRange(BitConverter.GetBytes(Raw(v, 10)));
            }
            else
            {
                e.AddRange(BitConverter.GetBytes((short)-32764)); e.Add(0x03); e.Add(0x01); e.Add(0x00);
                e.AddRange(BitConverter.GetBytes((short)0x0200)); e.Add(0x24); e.AddRange(BitConverter.GetBytes(Raw(v, 10)));
            }
            List<byte> d = new List<byte>(BitConverter.GetBytes((ushort)e.Count));
            d.AddRange(e);
            return d.ToArray();
        }

        static string Hex(byte[] b) { return Hex(b, 0, b.Length); }
        static string Hex(byte[] b, int at, int len) { return BitConverter.ToString(b, at, len).Replace("-", ""); }
    }
}
