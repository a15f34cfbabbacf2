// Stand-in for System.IO.Ports.SerialPort (System.dll), compiled into FieldUpdate and WiFiTH.
// Mono 6.8's SerialPort cannot open a pseudo-terminal, throws on the ParityReplace,
// ReceivedBytesThreshold and DiscardNull setters and never raises DataReceived. This one opens the
// tty/pty path given as PortName through libc, sets raw mode, and raises DataReceived from a reader
// thread when bytes arrive. Only the members the programs call are here.
using System.ComponentModel;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;

namespace System.IO.Ports
{
    internal delegate void SerialDataReceivedEventHandler(object sender, SerialDataReceivedEventArgs e);

    internal class SerialDataReceivedEventArgs : EventArgs
    {
        internal SerialDataReceivedEventArgs(SerialData eventType) { EventType = eventType; }
        public SerialData EventType { get; private set; }
    }

    internal class SerialPort : Component
    {
        public const int InfiniteTimeout = -1;

        public SerialPort() { }
        public SerialPort(IContainer container) { container.Add(this); }
        public SerialPort(string portName) { PortName = portName; }

        // Settings are kept as values; baud rate, data bits, parity and stop bits go to the tty on Open.
        public string PortName { get; set; } = "COM1";
        public int BaudRate { get; set; } = 9600;
        public Parity Parity { get; set; } = Parity.None;
        public int DataBits { get; set; } = 8;
        public StopBits StopBits { get; set; } = StopBits.One;
        /// <summary>
        /// Handshake, RtsEnable, DtrEnable, the buffer sizes and WriteTimeout are only stored in
        /// this stub. Open never applies them to the tty and Write never times out, whereas
        /// System.IO.Ports.SerialPort uses them for flow control, the control lines and write
        /// timeouts.
        /// </summary>
        public Handshake Handshake { get; set; } = Handshake.None;
        public byte ParityReplace { get; set; } = 63;
        public int ReceivedBytesThreshold { get; set; } = 1;
        public bool DiscardNull { get; set; }
        public bool RtsEnable { get; set; }
        public bool DtrEnable { get; set; }
        public int ReadBufferSize { get; set; } = 4096;
        public int WriteBufferSize { get; set; } = 2048;
        public int ReadTimeout { get; set; } = InfiniteTimeout;
        public int WriteTimeout { get; set; } = InfiniteTimeout;
        public string NewLine { get; set; } = "\n";
        public Encoding Encoding { get; set; } = Encoding.ASCII;

        public event SerialDataReceivedEventHandler DataReceived;

        private int fd = -1;
        private Thread reader;
        private volatile bool stopping;
        private readonly List<byte> inbuf = new List<byte>();
        private Stream baseStream;
        private string openName;
        private static readonly HashSet<string> OpenPorts = new HashSet<string>();

        public bool IsOpen { get { return fd >= 0; } }

        public Stream BaseStream
        {
            get
            {
                if (!IsOpen) throw new InvalidOperationException("The port is closed.");
                return baseStream ?? (baseStream = new PortStream(this));
            }
        }

        public int BytesToRead { get { lock (inbuf) return inbuf.Count; } }
        /// <summary>
        /// Always 0 in this stub, since Write returns only after write() has taken every byte. The
        /// library class reports the bytes still waiting in its output buffer.
        /// </summary>
        public int BytesToWrite { get { return 0; } }

        /// <summary>Ports of the serial devices registered (see ManagementObjectSearcher) and any USB/ACM ttys.</summary>
        public static string[] GetPortNames()
        {
            List<string> names = new List<string>();
            foreach (string[] dev in System.Management.ManagementObjectSearcher.SerialDevices())
                names.Add(dev[1]);
            foreach (string pattern in new[] { "ttyUSB*", "ttyACM*" })
                names.AddRange(Directory.GetFiles("/dev", pattern));
            return names.ToArray();
        }

        public void Open()
        {
            if (IsOpen) throw new InvalidOperationException("The port is already open.");
            // As on Windows, a port is open to one SerialPort at a time.
            lock (OpenPorts)
                if (!OpenPorts.Add(PortName)) throw new UnauthorizedAccessException("Access to the port '" + PortName + "' is denied.");
            int f = open(PortName, O_RDWR | O_NOCTTY);
            if (f < 0)
            {
                int err = Marshal.GetLastWin32Error();
                lock (OpenPorts) OpenPorts.Remove(PortName);
                if (err == 13) throw new UnauthorizedAccessException("Access to the port '" + PortName + "' is denied.");
                throw new IOException("The port '" + PortName + "' does not exist (errno " + err + ").");
            }
            byte[] tio = new byte[64];
            if (tcgetattr(f, tio) == 0)
            {
                cfmakeraw(tio);
                uint cflag = BitConverter.ToUInt32(tio, 8) | CREAD | CLOCAL;
                // Only 7 data bits changes the character size here; 5 or 6 keep the 8-bit size set
                // by cfmakeraw. System.IO.Ports.SerialPort applies the requested size.
                if (DataBits == 7) cflag = (cflag & ~CSIZE) | CS7;
                if (Parity == Parity.Even) cflag |= PARENB;
                if (Parity == Parity.Odd) cflag |= PARENB | PARODD;
                if (StopBits == StopBits.Two) cflag |= CSTOPB;
                BitConverter.GetBytes(cflag).CopyTo(tio, 8);
                uint speed;
                // A rate missing from Speeds leaves the line at its previous speed without any
                // error, whereas the library class sets the BaudRate it is given.
                if (Speeds.TryGetValue(BaudRate, out speed)) cfsetspeed(tio, speed);
                tcsetattr(f, 0, tio);
            }
            tcflush(f, TCIOFLUSH);
            lock (inbuf) inbuf.Clear();
            fd = f;
            openName = PortName;
            stopping = false;
            reader = new Thread(ReadLoop) { IsBackground = true, Name = "SerialPort " + PortName };
            reader.Start(f);
        }

        public void Close()
        {
            int f = fd;
            if (f < 0) return;
            fd = -1;
            stopping = true;
            if (reader != null && reader != Thread.CurrentThread) reader.Join(1000);
            reader = null;
            close(f);
            lock (OpenPorts) OpenPorts.Remove(openName);
            baseStream = null;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }

        private void ReadLoop(object state)
        {
            int f = (int)state;
            byte[] pfd = new byte[8];
            byte[] buf = new byte[4096];
            while (!stopping)
            {
                BitConverter.GetBytes(f).CopyTo(pfd, 0);
                BitConverter.GetBytes((short)POLLIN).CopyTo(pfd, 4);
                pfd[6] = pfd[7] = 0;
                int r = poll(pfd, 1, 50);
                if (stopping) break;
                if (r <= 0) continue;
                short revents = BitConverter.ToInt16(pfd, 6);
                if ((revents & POLLIN) == 0)
                {
                    // Hang-up or error with nothing to read: the device went away.
                    if ((revents & (POLLHUP | POLLERR | POLLNVAL)) != 0) Thread.Sleep(50);
                    continue;
                }
                int n = (int)read(f, buf, (IntPtr)buf.Length);
                if (n <= 0) { Thread.Sleep(50); continue; }
                int count;
                lock (inbuf)
                {
                    for (int i = 0; i < n; i++)
                        if (!(DiscardNull && buf[i] == 0)) inbuf.Add(buf[i]);
                    count = inbuf.Count;
                    Monitor.PulseAll(inbuf);
                }
                SerialDataReceivedEventHandler h = DataReceived;
                if (h != null && count > 0 && count >= ReceivedBytesThreshold)
                {
                    try { h(this, new SerialDataReceivedEventArgs(SerialData.Chars)); }
                    catch (Exception e) { Console.Error.WriteLine("SerialPort DataReceived handler: " + e.Message); }
                }
            }
        }

        private void CheckOpen()
        {
            if (!IsOpen) throw new InvalidOperationException("The port is closed.");
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            CheckOpen();
            while (count > 0)
            {
                byte[] part = new byte[count];
                Array.Copy(buffer, offset, part, 0, count);
                int n = (int)write(fd, part, (IntPtr)count);
                if (n < 0) throw new IOException("Write to '" + PortName + "' failed (errno " + Marshal.GetLastWin32Error() + ").");
                offset += n;
                count -= n;
            }
        }

        public void Write(char[] buffer, int offset, int count)
        {
            byte[] b = Encoding.GetBytes(buffer, offset, count);
            Write(b, 0, b.Length);
        }

        public void Write(string text)
        {
            byte[] b = Encoding.GetBytes(text);
            Write(b, 0, b.Length);
        }

        public void WriteLine(string text)
        {
            Write(text + NewLine);
        }

        public string ReadExisting()
        {
            CheckOpen();
            byte[] b;
            lock (inbuf)
            {
                b = inbuf.ToArray();
                inbuf.Clear();
            }
            return Encoding.GetString(b);
        }

        /// <summary>Waits (up to ReadTimeout) until at least one byte is buffered, then returns up to count bytes.</summary>
        public int Read(byte[] buffer, int offset, int count)
        {
            CheckOpen();
            lock (inbuf)
            {
                WaitFor(() => inbuf.Count > 0);
                int n = Math.Min(count, inbuf.Count);
                inbuf.CopyTo(0, buffer, offset, n);
                inbuf.RemoveRange(0, n);
                return n;
            }
        }

        public string ReadLine()
        {
            CheckOpen();
            byte[] nl = Encoding.GetBytes(NewLine);
            lock (inbuf)
            {
                int at = -1;
                WaitFor(() => (at = IndexOf(nl)) >= 0);
                string line = Encoding.GetString(inbuf.GetRange(0, at).ToArray());
                inbuf.RemoveRange(0, at + nl.Length);
                return line;
            }
        }

        private int IndexOf(byte[] pattern)
        {
            for (int i = 0; i + pattern.Length <= inbuf.Count; i++)
            {
                int j = 0;
                while (j < pattern.Length && inbuf[i + j] == pattern[j]) j++;
                if (j == pattern.Length) return i;
            }
            return -1;
        }

        // Called with inbuf locked.
        private void WaitFor(Func<bool> ready)
        {
            DateTime end = ReadTimeout < 0 ? DateTime.MaxValue : DateTime.UtcNow.AddMilliseconds(ReadTimeout);
            while (!ready())
            {
                if (!IsOpen) throw new InvalidOperationException("The port is closed.");
                TimeSpan left = end - DateTime.UtcNow;
                if (left <= TimeSpan.Zero) throw new TimeoutException("The operation has timed out.");
                Monitor.Wait(inbuf, left > TimeSpan.FromMilliseconds(100) ? TimeSpan.FromMilliseconds(100) : left);
            }
        }

        public void DiscardInBuffer()
        {
            CheckOpen();
            tcflush(fd, TCIFLUSH);
            lock (inbuf) inbuf.Clear();
        }

        // Write hands everything to the line at once, so there is nothing to discard. The line's own
        // output queue is flushed only by Open: the stand-in sensor takes that flush as the port opening.
        public void DiscardOutBuffer()
        {
            CheckOpen();
        }

        private class PortStream : Stream
        {
            private readonly SerialPort port;
            public PortStream(SerialPort p) { port = p; }
            public override bool CanRead { get { return true; } }
            public override bool CanSeek { get { return false; } }
            public override bool CanWrite { get { return true; } }
            public override long Length { get { throw new NotSupportedException(); } }
            public override long Position { get { throw new NotSupportedException(); } set { throw new NotSupportedException(); } }
            public override void Flush() { }
            public override int Read(byte[] buffer, int offset, int count) { return port.Read(buffer, offset, count); }
            public override void Write(byte[] buffer, int offset, int count) { port.Write(buffer, offset, count); }
            public override long Seek(long offset, SeekOrigin origin) { throw new NotSupportedException(); }
            public override void SetLength(long value) { throw new NotSupportedException(); }
        }

        private static readonly Dictionary<int, uint> Speeds = new Dictionary<int, uint> {
            { 9600, 0xD }, { 19200, 0xE }, { 38400, 0xF }, { 57600, 0x1001 }, { 115200, 0x1002 }, { 230400, 0x1003 } };

        private const int O_RDWR = 2, O_NOCTTY = 0x100;
        private const int TCIFLUSH = 0, TCIOFLUSH = 2;
        private const short POLLIN = 1, POLLERR = 8, POLLHUP = 16, POLLNVAL = 32;
        private const uint CSIZE = 0x30, CS7 = 0x20, CSTOPB = 0x40, CREAD = 0x80, PARENB = 0x100, PARODD = 0x200, CLOCAL = 0x800;

        [DllImport("libc", SetLastError = true)] private static extern int open(string path, int flags);
        [DllImport("libc")] private static extern int close(int fd);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr read(int fd, byte[] buf, IntPtr count);
        [DllImport("libc", SetLastError = true)] private static extern IntPtr write(int fd, byte[] buf, IntPtr count);
        [DllImport("libc")] private static extern int poll(byte[] fds, uint nfds, int timeout);
        [DllImport("libc")] private static extern int tcgetattr(int fd, byte[] termios);
        [DllImport("libc")] private static extern int tcsetattr(int fd, int action, byte[] termios);
        [DllImport("libc")] private static extern void cfmakeraw(byte[] termios);
        [DllImport("libc")] private static extern int cfsetspeed(byte[] termios, uint speed);
        [DllImport("libc")] private static extern int tcflush(int fd, int queue);
    }
}
