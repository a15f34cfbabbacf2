/*
 * Collects an optional static address, gateway and subnet mask for the sensor. The three boxes
 * start from the globalclass values. Next validates them and writes them back before calling
 * outerwin.hidenetadvanced(true). Back calls hidenetadvanced(false), and Cancel freezes the page
 * and asks outerwin.cancelit.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;

namespace WiFi_TH
{
    /// <summary>
    /// The advanced network page, reached from networks with "Advanced" ticked
    /// (outerwin.shownetadvanced): a static address for the sensor. Empty address = DHCP. Next
    /// stores staticipaddr, staticgateway and staticsubnet and goes back to networks, which tests
    /// the connection (networks.runTest); Back returns to networks without testing.
    /// </summary>
    public class netadvanced : setuppage
    {
        public TextBox staticipaddr, staticgateway, staticsubnet;

        public netadvanced(outerwin outr) : base(outr, "netadvanced", "ADVANCED NETWORK SETTINGS")
        {
            label(Config.getTrans("netadvanced", "", "Enter a static IP address for the sensor, or leave it empty for the router to assign one (DHCP)."), 60, 70, 680, 40);
            staticipaddr = field("staticipaddr", "Sensor IP Address", globalclass.staticipaddr, 130);
            staticgateway = field("staticgateway", "Gateway", globalclass.staticgateway, 170);
            staticsubnet = field("staticsubnet", "Subnet Mask", globalclass.staticsubnet, 210);
            button("canceloff", Properties.Resources.new_cancel, Properties.Resources.new_cancel_on, "CANCEL", 509, delegate
            {
                // The snapshot is taken first because cancelit releases ff whether or not the user
                // confirms.
                m_parent.ff = new FormFreezer(this, m_parent, true);
                m_parent.cancelit();
            });
            button("backoff", Properties.Resources.new_back, Properties.Resources.new_back_on, "BACK", 601, delegate
            {
                m_parent.hidenetadvanced(false);
            });
            button("nextoff", Properties.Resources.new_next, Properties.Resources.new_next_on, "NEXT", 693, nextoff_Click);
        }

        /// <summary>
        /// The caption sits 3 pixels lower than the box so its text lines up; a null value shows as
        /// an empty box.
        /// </summary>
        private TextBox field(string name, string caption, string value, int y)
        {
            label(Config.getTrans("netadvanced", "", caption) + ":", 60, y + 3, 200, 20);
            TextBox t = new TextBox();
            t.Name = name;
            t.Text = value ?? "";
            t.SetBounds(270, y, 160, 20);
            this.Controls.Add(t);
            return t;
        }

        /// <summary>
        /// Requires exactly four dot-separated parts because IPAddress.TryParse alone also accepts
        /// short forms such as "10.1". For example, "192.168.1" fails the split test.
        /// </summary>
        private static bool isaddress(string s)
        {
            IPAddress a;
            return s.Split('.').Length == 4 && IPAddress.TryParse(s, out a);
        }

        private void nextoff_Click(object sender, EventArgs e)
        {
            string ip = staticipaddr.Text.Trim();
            // An empty address means DHCP and skips validation; otherwise all three boxes must
            // pass.
            if (ip != "" && !(isaddress(ip) && isaddress(staticgateway.Text.Trim()) && isaddress(staticsubnet.Text.Trim())))
            {
                MessageBox.Show(Config.getTrans("msgbox", "", "Please enter the IP address, gateway and subnet mask as four numbers separated by dots, e.g. 192.168.1.20"), Config.getTrans("msgboxlabel", "", "Invalid Address"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            globalclass.staticipaddr = ip;
            // With DHCP the gateway and subnet are stored empty even if their boxes still hold
            // text.
            globalclass.staticgateway = ip == "" ? "" : staticgateway.Text.Trim();
            globalclass.staticsubnet = ip == "" ? "" : staticsubnet.Text.Trim();
            m_parent.Cursor = Cursors.WaitCursor;
            // The wait cursor and snapshot stay until networks finishes its connection test.
            m_parent.ff = new FormFreezer(this, m_parent, true);
            m_parent.hidenetadvanced(true);
        }
    }
}
