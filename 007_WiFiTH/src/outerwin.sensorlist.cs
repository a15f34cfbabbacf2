using System;

namespace WiFi_TH
{
    // The members of outerwin that open the WiFi settings pages from the sensor list.
    public partial class outerwin
    {
        /// <summary>After the WiFi settings page: the temperature alarm page.</summary>
        public void showwifisensorset() { showpage(new wifisensorset(this)); }

        /// <summary>Back from the WiFi settings page to the sensor list.</summary>
        public void hidewifisettings() { backpage(); }
    }
}
