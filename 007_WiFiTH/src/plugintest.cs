using System;
using System.Windows.Forms;

namespace WiFi_TH
{
    /// <summary>
    /// The plug-in test connect opens when it finds the sensor's port (connect.cs:351): it opens the
    /// port (#AK, #MR) and runs the firmware check (#VR, #MR), which sets sensortype, sensorfv and
    /// sensormac; a USB download also checks the sensor holds data (#DG, #DR). OK stores the port in
    /// commport; an unsupported sensor or a failure closes with Cancel, Cancel pressed with Abort.
    /// 003_FieldUpdate's plugintest is the same screen (testdialog).
    /// </summary>
    public class plugintest : testdialog
    {
        private connect confrm;
        private string comin = "";
        private string whereTo = "";

        public plugintest(outerwin form1, connect con, string comport, serialportform sport, string whereto)
        {
            m_parent = form1;
            confrm = con;
            comin = comport;
            sportfrm = sport;
            whereTo = whereto;
        }

        protected override bool runcheck()
        {
            if (sportfrm.runPluginTest(comin) && sportfrm.runFirmWareCheck() && globalclass.sensortype != "Unknown")
            {
                if (whereTo != "usb" || sportfrm.runUSBDataCheck())
                {
                    globalclass.commport = comin;
                    return true;
                }
                // Nothing to download: connect goes back home rather than trying again.
                failed = "NO DATA";
                failresult = DialogResult.Abort;
            }
            sportfrm.tryClose();
            globalclass.commport = null;
            return false;
        }

        protected override string failtext()
        {
            return failresult == DialogResult.Abort ? Config.getTrans("msgbox", "", "There is no data stored on the sensor") : "";
        }
    }
}
