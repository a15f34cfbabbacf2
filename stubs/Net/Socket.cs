// Stands in for System.Net.Sockets.Socket in WiFiTH's UDP listener (NewUDPListener). Mono 6.8 throws a
// SocketException on IOControl(SIO_UDP_CONNRESET) and does not implement Begin/EndReceiveMessageFrom
// (NotImplementedException). This class holds Mono's own Socket (System.dll, reached through the extern
// alias "sys" that Net.targets gives it) and maps just those calls onto what Mono has; the other members
// the listener calls pass straight through.
extern alias sys;
using System.Reflection;

namespace System.Net.Sockets
{
    internal class Socket
    {
        private sys::System.Net.Sockets.Socket s;

        // Windows' switch that stops an ICMP "port unreachable" from failing the next receive on a UDP socket.
        private const int SIO_UDP_CONNRESET = -1744830452;

        public Socket(AddressFamily addressFamily, SocketType socketType, ProtocolType protocolType)
        {
            s = new sys::System.Net.Sockets.Socket(addressFamily, socketType, protocolType);
        }

        public int IOControl(int ioControlCode, byte[] optionInValue, byte[] optionOutValue)
        {
            // Linux reports no ICMP errors on an unconnected UDP socket, so that switch has nothing to do.
            if (ioControlCode == SIO_UDP_CONNRESET)
                return 0;
            return s.IOControl(ioControlCode, optionInValue, optionOutValue);
        }

        public void Bind(EndPoint localEP) { s.Bind(localEP); }

        public void Close() { s.Close(); }

        public IAsyncResult BeginReceiveMessageFrom(byte[] buffer, int offset, int size, SocketFlags socketFlags,
            ref EndPoint remoteEP, AsyncCallback callback, object state)
        {
            return s.BeginReceiveFrom(buffer, offset, size, socketFlags, ref remoteEP, callback, state);
        }

        /// <summary>
        /// ipPacketInformation.Address is the local address the datagram came in on. BeginReceiveFrom
        /// does not give it, so it is the address this machine uses to reach the sender.
        /// </summary>
        public int EndReceiveMessageFrom(IAsyncResult asyncResult, ref SocketFlags socketFlags, ref EndPoint endPoint,
            out IPPacketInformation ipPacketInformation)
        {
            int n = s.EndReceiveFrom(asyncResult, ref endPoint);
            IPAddress local = null;
            try
            {
                using (sys::System.Net.Sockets.Socket probe = new sys::System.Net.Sockets.Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp))
                {
                    probe.Connect(((IPEndPoint)endPoint).Address, ((IPEndPoint)endPoint).Port);
                    local = ((IPEndPoint)probe.LocalEndPoint).Address;
                }
            }
            catch { }
            ConstructorInfo ctor = typeof(IPPacketInformation).GetConstructor(BindingFlags.NonPublic | BindingFlags.Instance,
                null, new Type[] { typeof(IPAddress), typeof(int) }, null);
            ipPacketInformation = (IPPacketInformation)ctor.Invoke(new object[] { local, 0 });
            return n;
        }

        public IAsyncResult BeginSendTo(byte[] buffer, int offset, int size, SocketFlags socketFlags, EndPoint remoteEP,
            AsyncCallback callback, object state)
        {
            return s.BeginSendTo(buffer, offset, size, socketFlags, remoteEP, callback, state);
        }

        public int EndSend(IAsyncResult asyncResult) { return s.EndSend(asyncResult); }
    }
}
