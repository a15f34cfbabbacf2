using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace WiFi_TH
{
    public partial class outerwin
    {
        /// <summary>
        /// The receiver for new-protocol sensors, which set-up tells to push to this PC on port 10080
        /// (#DS=&lt;realhostip&gt;,10080): each accepted connection's session runs in dataProcess.processData on a
        /// thread of its own; globalclass.threadcount counts the sessions in progress.
        /// </summary>
        private TcpListener tcpreceiver;

        private void starttcp()
        {
            try
            {
                tcpreceiver = new TcpListener(IPAddress.Any, 10080);
                tcpreceiver.Start();
            }
            catch (SocketException)
            {
                tcpreceiver = null;
                return;
            }
            Thread accept = new Thread(acceptsessions);
            accept.IsBackground = true;
            accept.Start();
        }

        private void acceptsessions()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = tcpreceiver.AcceptTcpClient();
                }
                catch
                {
                    return; // stopped
                }
                Interlocked.Increment(ref globalclass.threadcount);
                Thread session = new Thread(new dataProcess().processData);
                session.IsBackground = true;
                session.Start(client.GetStream());
            }
        }

        private void stoptcp()
        {
            if (tcpreceiver != null) tcpreceiver.Stop();
            tcpreceiver = null;
        }
    }
}
