using System.Xml.Linq;

namespace Lansano.WIFILogger.Management.Utils
{
    /// <summary>
    /// Class is used to parse or build XML events for external interfaces
    /// </summary>
    public class XMLEvents
    {
        /// <summary>
        /// Shared by every caller. Each Parse call overwrites both values, so read them right after
        /// the Parse they belong to.
        /// </summary>
        private static string m_ipAddress = "";
        private static string m_state = "";

        /// <summary>
        /// returns the IP Address from the latest Parse method
        /// </summary>
        public static string IPAddress { get { return m_ipAddress; } }
        /// <summary>
        /// returns the state from the latest Parse method
        /// </summary>
        public static string State { get { return m_state; } }

        /// <summary>
        /// create an event xml
        /// </summary>
        /// <param name="ipaddress">
        /// the IP Address to encode in the xml
        /// </param>
        /// <param name="state">
        /// the state to encode in the xml
        /// </param>
        /// <returns>
        /// the event xml string
        /// </returns>
        public static string CreateEvent(string ipaddress, string state)
        {
            XElement xelem = new XElement("Event",
                new XElement("IPAddress", ipaddress),
                new XElement("State", state));
            // The result is an Event element with IPAddress and State children, the same shape
            // Parse reads back.
            return xelem.ToString();
        }

        /// <summary>
        /// parse the event xml
        /// </summary>
        /// <param name="xml">
        /// the xml to ber parsed
        /// </param>
        public static void Parse(string xml)
        {
            XElement xelem = XElement.Parse(xml);
            // Both children must be present. A missing one makes Element return null and the Value
            // read throws; if only State is missing, the IP address has already been replaced.
            m_ipAddress = xelem.Element("IPAddress").Value;
            m_state = xelem.Element("State").Value;
        }
    }
}
