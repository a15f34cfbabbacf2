using System;
using System.Windows.Forms;

namespace WiFi_TH
{
    /// <summary>
    /// The plug-in test of the cloud set-up (connect_cloud.cs:357): opens the port (#AK, #MR) and runs
    /// the firmware check for the cloud, runFirmWareCheck(true), which fails for firmware below 3
    /// (1.3 for an alert module) after setting sensorfv and sensortype; connect_cloud then tells the
    /// user from those. OK stores the port in commport.
    /// </summary>
    public class plugintestcloud : testdialog
    {
        private connect_cloud confrm;
        private string comin = "";

        public plugintestcloud(outerwin form1, connect_cloud con, string comport, serialportform sport)
        {
            m_parent = form1;
            confrm = con;
            comin = comport;
            sportfrm = sport;
        }

        protected override bool runcheck()
        {
            if (sportfrm.runPluginTest(comin) && sportfrm.runFirmWareCheck(true) && globalclass.sensortype != "Unknown")
            {
                globalclass.commport = comin;
                return true;
            }
            sportfrm.tryClose();
            globalclass.commport = null;
            return false;
        }
    }
}
