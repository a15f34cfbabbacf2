// Stand-in for the WMI classes of System.Management (ManagementObjectSearcher, ManagementObjectCollection,
// ManagementBaseObject, ManagementObject), compiled into FieldUpdate and WiFiTH; Mono 6.8 does not
// implement WMI. It answers "select * from Win32_SerialPort" with one object per serial device present.
// A device makes itself known by a file <name>.port in the folder named by WIFITH_SERIAL_DIR
// (default /tmp/wifith-serial): line 1 its description, line 2 its port path, line 3 its process id.
// Name is "<description> (<port path>)", as Windows shows "... (COM5)".
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    internal class ManagementBaseObject
    {
        private readonly Dictionary<string, object> props;
        internal ManagementBaseObject(Dictionary<string, object> p) { props = p; }

        public object this[string propertyName]
        {
            get
            {
                object v;
                if (!props.TryGetValue(propertyName, out v)) throw new ArgumentException("Not found: " + propertyName);
                return v;
            }
        }

        public override string ToString() { return "\\\\localhost\\root\\cimv2:Win32_SerialPort.DeviceID=\"" + this["DeviceID"] + "\""; }
    }

    internal class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(Dictionary<string, object> p) : base(p) { }
    }

    internal class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementBaseObject> items;
        internal ManagementObjectCollection(List<ManagementBaseObject> i) { items = i; }
        public int Count { get { return items.Count; } }
        public IEnumerator<ManagementBaseObject> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return items.GetEnumerator(); }
    }

    internal class ManagementObjectSearcher : System.ComponentModel.Component
    {
        private readonly string query;
        public ManagementObjectSearcher(string queryString) { query = queryString; }

        public ManagementObjectCollection Get()
        {
            List<ManagementBaseObject> list = new List<ManagementBaseObject>();
            if (query.Trim().EndsWith("Win32_SerialPort", StringComparison.OrdinalIgnoreCase))
            {
                foreach (string[] dev in SerialDevices())
                {
                    Dictionary<string, object> p = new Dictionary<string, object>();
                    p["Name"] = p["Caption"] = dev[0] + " (" + dev[1] + ")";
                    p["Description"] = dev[0];
                    p["DeviceID"] = dev[1];
                    list.Add(new ManagementObject(p));
                }
            }
            return new ManagementObjectCollection(list);
        }

        /// <summary>{description, port path} of each registered device whose port and process still exist.</summary>
        internal static List<string[]> SerialDevices()
        {
            List<string[]> devs = new List<string[]>();
            string dir = Environment.GetEnvironmentVariable("WIFITH_SERIAL_DIR");
            if (string.IsNullOrEmpty(dir)) dir = "/tmp/wifith-serial";
            if (!Directory.Exists(dir)) return devs;
            string[] files = Directory.GetFiles(dir, "*.port");
            Array.Sort(files, StringComparer.Ordinal);
            foreach (string f in files)
            {
                try
                {
                    string[] l = File.ReadAllLines(f);
                    if (l.Length >= 3 && File.Exists(l[1]) && Directory.Exists("/proc/" + l[2].Trim()))
                        devs.Add(new[] { l[0], l[1] });
                }
                catch (IOException) { }
            }
            return devs;
        }
    }
}
