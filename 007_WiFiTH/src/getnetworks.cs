using System;
using System.Windows.Forms;

namespace WiFi_TH
{
    /// <summary>
    /// The scan dialog of the networks page (networks.cs:503): the sensor scans for networks
    /// (runNetworkScan: #VR, #MR, #TS, #SR, probes), which fills globalclass.networksfound. OK when
    /// the scan completed; networks tries up to three times otherwise.
    /// </summary>
    public class getnetworks : testdialog
    {
        public getnetworks(outerwin form1, serialportform sport)
        {
            m_parent = form1;
            sportfrm = sport;
            checking = "SCANNING";
            passed = "SCAN COMPLETE";
            failed = "SCAN FAILED";
        }

        protected override bool runcheck()
        {
            return sportfrm.runNetworkScan();
        }
    }
}
