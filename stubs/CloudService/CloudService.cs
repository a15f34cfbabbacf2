// Stand-in for the cloud web service (<cloudUrl>/cloudservice.asmx) that WiFiTH's USB download asks
// whether a sensor is registered to the signed-in account. It listens on 127.0.0.1 and answers the
// SOAP 1.1 call GetSensor(key, mac, accountid) from the sensors registered with it: lines
// "MAC,accountid,sensorid" in a file (read again at every call) and/or --sensor options. The answer is
// the sensor id, or 0 when the account has no sensor with that MAC; a wrong key gets a SOAP fault.
// WiFiTH's settings.txt line "cloudUrl=http://127.0.0.1:<port>" points the program at it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Xml;

namespace CloudService
{
    static class Program
    {
        const string Usage = @"usage: mono CloudService.exe [--port N] [--sensors FILE] [--sensor MAC,ACCOUNT,ID]... [--key KEY] [--verbose]
  --port N      port on 127.0.0.1 (default 8090; 0 picks a free one)   prints 'url http://127.0.0.1:N'
  --sensors F   registered sensors, one 'MAC,accountid,sensorid' a line (# comments)
  --sensor S    one registered sensor 'MAC,accountid,sensorid'
  --key KEY     the service key callers must send (default CLOUD_SERVICE_KEY)
  'quit' on stdin ends it";

        static string sensorsFile, key = "CLOUD_SERVICE_KEY";
        static readonly List<string> sensors = new List<string>();
        static bool verbose;

        static int Main(string[] args)
        {
            int port = 8090;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--verbose") { verbose = true; continue; }
                if (i + 1 >= args.Length) { Console.Error.WriteLine(Usage); return 2; }
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[++i]); break;
                    case "--sensors": sensorsFile = args[++i]; break;
                    case "--sensor": sensors.Add(args[++i]); break;
                    case "--key": key = args[++i]; break;
                    default: Console.Error.WriteLine(Usage); return 2;
                }
            }
            if (port == 0)
            {
                TcpListener t = new TcpListener(IPAddress.Loopback, 0);
                t.Start();
                port = ((IPEndPoint)t.LocalEndpoint).Port;
                t.Stop();
            }
            HttpListener http = new HttpListener();
            http.Prefixes.Add("http://127.0.0.1:" + port + "/");
            http.Start();
            Console.WriteLine("url http://127.0.0.1:" + port);
            Console.Out.Flush();
            // "quit" on stdin ends the program (for tests).
            new System.Threading.Thread(() => { string l; while ((l = Console.In.ReadLine()) != null) if (l.Trim() == "quit") Environment.Exit(0); }) { IsBackground = true }.Start();
            while (true)
            {
                HttpListenerContext ctx = http.GetContext();
                try { Answer(ctx); }
                catch (Exception e) { if (verbose) Console.Error.WriteLine(e); }
                finally { ctx.Response.Close(); }
            }
        }

        static void Answer(HttpListenerContext ctx)
        {
            string body = new StreamReader(ctx.Request.InputStream, Encoding.UTF8).ReadToEnd();
            if (verbose) Console.Error.WriteLine(ctx.Request.HttpMethod + " " + ctx.Request.Url + "\n" + body);
            if (ctx.Request.HttpMethod != "POST" || !ctx.Request.Url.AbsolutePath.EndsWith("/cloudservice.asmx", StringComparison.OrdinalIgnoreCase))
            {
                ctx.Response.StatusCode = 404;
                return;
            }
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(body);
            XmlNamespaceManager ns = new XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("t", "http://tempuri.org/");
            XmlNode call = doc.SelectSingleNode("//t:GetSensor", ns);
            string result;
            if (call == null)
                result = Fault("soap:Client", "Unknown method");
            else if (Field(call, ns, "key") != key)
                result = Fault("soap:Client", "Invalid service key");
            else
                result = "<GetSensorResponse xmlns=\"http://tempuri.org/\"><GetSensorResult>" +
                    Lookup(Field(call, ns, "mac"), Field(call, ns, "accountid")) + "</GetSensorResult></GetSensorResponse>";
            if (result.StartsWith("<soap:Fault")) ctx.Response.StatusCode = 500;
            byte[] b = Encoding.UTF8.GetBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\" " +
                "xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\" xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"><soap:Body>" + result + "</soap:Body></soap:Envelope>");
            ctx.Response.ContentType = "text/xml; charset=utf-8";
            ctx.Response.ContentLength64 = b.Length;
            ctx.Response.OutputStream.Write(b, 0, b.Length);
        }

        static string Field(XmlNode call, XmlNamespaceManager ns, string name)
        {
            XmlNode n = call.SelectSingleNode("t:" + name, ns);
            return n == null ? "" : n.InnerText.Trim();
        }

        static string Fault(string code, string text)
        {
            return "<soap:Fault><faultcode>" + code + "</faultcode><faultstring>" + SecurityElementEscape(text) + "</faultstring></soap:Fault>";
        }

        static string SecurityElementEscape(string s) { return System.Security.SecurityElement.Escape(s); }

        static string Norm(string mac) { return mac.Trim().Replace('.', ':').Replace('-', ':').ToUpperInvariant(); }

        // The sensor id registered for this MAC in this account, else 0.
        static int Lookup(string mac, string account)
        {
            List<string> all = new List<string>(sensors);
            if (sensorsFile != null && File.Exists(sensorsFile)) all.AddRange(File.ReadAllLines(sensorsFile));
            foreach (string line in all)
            {
                string[] f = line.Split(',');
                if (line.TrimStart().StartsWith("#") || f.Length < 3) continue;
                if (Norm(f[0]) == Norm(mac) && f[1].Trim() == account) return int.Parse(f[2].Trim());
            }
            return 0;
        }
    }
}
