using System;
using System.Windows.Forms;

namespace WiFi_TH
{
    /// <summary>
    /// The network test of the networks page (networks.cs:1678): networks ticks p1's "secure" box when
    /// the chosen network needs a password; the sensor then joins the network (runNetworkTest: #PS,
    /// #PK, the key, #AN) with the password typed on the page. A pass ticks the page's testpass box;
    /// a failure shows why (globalclass.extranet) and waits for OK.
    /// </summary>
    public class connecttest : testdialog
    {
        private networks netfrm;

        public connecttest(outerwin form1, networks net, serialportform sport)
        {
            m_parent = form1;
            netfrm = net;
            sportfrm = sport;
            checking = "TESTING CONNECTION";
        }

        private string pagetext(string name)
        {
            Control[] c = netfrm.Controls.Find(name, true);
            return c.Length > 0 ? c[0].Text : "";
        }

        protected override bool runcheck()
        {
            // A hidden network's password is typed on its own panel.
            Control[] other = netfrm.Controls.Find("otherpanel", true);
            string pw = other.Length > 0 && other[0].Visible ? pagetext("otherpassword") : pagetext("password");
            bool pass = sportfrm.runNetworkTest(secure, pw, pagetext("keyno"));
            ((CheckBox)netfrm.Controls["testpass"]).Checked = pass;
            return pass;
        }

        protected override string failtext()
        {
            if (globalclass.extranet != "")
                return globalclass.extranet;
            return Config.getTrans("msgbox", "", "The sensor could not join the network, please check the network and password and try again");
        }
    }
}
