using System;
using System.Windows.Forms;

namespace WiFi_TH
{
    // The members of outerwin that open the set-up and WiFi-settings pages.
    public partial class outerwin
    {
        public void showsettings()
        {
            // [usb-setup] shows alertsettings(this, sport) for EL-WiFi-ALERT, else settings(this, sport) here.
        }

        public void hidesettings() { backpage(); }

        public void showsensorset()
        {
            if (globalclass.sensortype == "EL-WiFi-ALERT")
                showpage(new alertset(this, sport));
            else
            {
                // [usb-setup] shows sensorset_tc(this, 1) for EL-WiFi-TC/DTC/DTP+, else the
                // temperature-alarm page for T/TP/TH types here.
            }
        }

        public void hidesensorset() { backpage(); }

        public void showsensorset2()
        {
            if (globalclass.sensortype == "EL-WiFi-DTC" || globalclass.sensortype == "EL-WiFi-DTP+")
            {
                // [usb-setup] shows sensorset_tc(this, 2) here.
            }
            else
                showpage(new sensorset2(this));
        }

        public void hidesensorset2() { backpage(); }

        public void showwifisensorset2() { showpage(new wifisensorset2(this)); }
        public void hidewifisensorset() { backpage(); }
        public void hidewifisensorset2() { backpage(); }
        public void showwifisuccess() { showpage(new wifisuccess(this)); }

    }
}
