/*
 * Picks the next set-up page from globalclass.sensortype. Alert modules get their own settings and
 * alarm pages. TC, DTC and DTP+ types get sensorset_tc, and other types get the shared pages. Each
 * hide member just calls backpage, and the two wifi* show members switch to the USB set-up pages
 * while usbflow is true.
 */
using System;
using System.Windows.Forms;

namespace WiFi_TH
{
    // The members of outerwin that open the set-up and WiFi-settings pages.
    public partial class outerwin
    {
        public void showsettings()
        {
            if (globalclass.sensortype == "EL-WiFi-ALERT")
                showpage(new alertsettings(this, sport));
            else
                showpage(new settings(this, sport));
        }

        public void hidesettings() { backpage(); }

        public void showsensorset()
        {
            if (globalclass.sensortype == "EL-WiFi-ALERT")
                showpage(new alertset(this, sport));
            else
            {
                // All three types start on sensorset_tc page 1. DTC and DTP+ then reach its page 2
                // through showsensorset2, while TC goes on to sensorset2.
                if (globalclass.sensortype == "EL-WiFi-TC" || globalclass.sensortype == "EL-WiFi-DTC" || globalclass.sensortype == "EL-WiFi-DTP+")
                    showpage(new sensorset_tc(this, 1));
                else
                    opensensorset();
            }
        }

        public void hidesensorset() { backpage(); }

        public void showsensorset2()
        {
            if (globalclass.sensortype == "EL-WiFi-DTC" || globalclass.sensortype == "EL-WiFi-DTP+")
            {
                showpage(new sensorset_tc(this, 2));
            }
            else
                showpage(new sensorset2(this));
        }

        public void hidesensorset2() { backpage(); }

        public void showwifisensorset2() { if (usbflow) showsensorset2(); else showpage(new wifisensorset2(this)); }
        public void hidewifisensorset() { backpage(); }
        public void hidewifisensorset2() { backpage(); }
        public void showwifisuccess() { if (usbflow) showsuccess(); else showpage(new wifisuccess(this)); }

    }
}
