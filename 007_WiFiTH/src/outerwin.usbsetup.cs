using System;
using System.Windows.Forms;

namespace WiFi_TH
{
    // The members of outerwin for the set-up of a sensor over USB and for the cloud:
    // connect / connect_cloud -> networks (-> netadvanced) -> settings or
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

        /// <summary>Set up a sensor over USB (whereto "") or download its data (whereto "usb").</summary>
        public void showconnect(string whereto)
        {
            startsetup();
            showpage(new connect(this, sport, whereto));
        }

        public void showconnectcloud()
        {
            startsetup();
            showpage(new connect_cloud(this, sport));
        }

        public void shownetworks()
        {
            networkspage = new networks(this, sport, pages.Find(p => p is connect) as connect);
            showpage(networkspage);
        }

        public void shownetadvanced()
        {
            showpage(new netadvanced(this));
        }

        /// <summary>
        /// Leaves netadvanced for networks: after Next (test) networks tests the connection with the
        /// static address, releasing the snapshot netadvanced left; after Back it just shows.
        /// </summary>
        public void hidenetadvanced(bool test)
        {
            droppage();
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

        public void showsuccess()
        {
            showpage(new success(this, sport));
        }
    }
}
