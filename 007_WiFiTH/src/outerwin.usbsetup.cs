using System;
using System.Windows.Forms;

namespace WiFi_TH
{
    // The members of outerwin for the set-up of a sensor over USB and for the cloud ([usb-setup],
    // [cloud-setup]): connect / connect_cloud -> networks (-> netadvanced) -> settings or
    // alertsettings -> the alarm pages -> success. The temperature-alarm page of T/TP/TH types is
    // wifisensorset, the WiFi flow's page; while a set-up over USB is in progress its Next, Back and
    // Cancel come here through showwifisuccess, showwifisensorset2, hidewifisensorset and cancelit1.
    public partial class outerwin
    {
        private networks networkspage;

        /// <summary>True while the pages shown are those of a set-up over USB.</summary>
        public bool usbflow
        {
            get { return pages.Exists(p => p is connect || p is connect_cloud); }
        }

        /// <summary>A set-up starts without a port, so connect looks for the sensor.</summary>
        private void startsetup()
        {
            sport.tryClose();
            globalclass.commport = null;
        }

        private void openconnect(string whereto)
        {
            startsetup();
            showpage(new connect(this, sport, whereto));
        }

        private void openconnectcloud()
        {
            startsetup();
            showpage(new connect_cloud(this, sport));
        }

        private void opennetworks()
        {
            networkspage = new networks(this, sport, pages.Find(p => p is connect) as connect);
            showpage(networkspage);
        }

        private void opennetadvanced()
        {
            showpage(new netadvanced(this));
        }

        /// <summary>
        /// Leaves netadvanced for networks: after Next (test) networks tests the connection with the
        /// static address, releasing the snapshot netadvanced left; after Back it just shows.
        /// </summary>
        public void hidenetadvanced(bool test)
        {
            Form top = pages[pages.Count - 1];
            pages.RemoveAt(pages.Count - 1);
            toppage().Show();
            top.Close();
            top.Dispose();
            if (test)
                networkspage.runTest();
            else
                unfreeze();
        }

        /// <summary>The temperature-alarm page of T/TP/TH types; it reads the firmware as minsensorfv.</summary>
        private void opensensorset()
        {
            globalclass.minsensorfv = globalclass.sensorfv;
            showpage(new wifisensorset(this));
        }

        private void opensuccess()
        {
            showpage(new success(this, sport));
        }
    }
}
