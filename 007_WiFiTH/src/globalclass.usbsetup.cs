using System;

namespace WiFi_TH
{
    // The check of a sensor name the set-up pages make before Next (settings.cs:770,
    // alertsettings.cs:342, sensorset_tc.cs:1400).
    public static partial class globalclass
    {
        /// <summary>
        /// True when every character is one the name boxes let through (their KeyPress filters):
        /// ASCII letters and digits, space and -+*#_.()@&amp; as the refusal message lists. A comma would
        /// split the settings string sent to the sensor.
        /// </summary>
        public static bool checkValidCharacters(string text)
        {
            foreach (char c in text)
            {
                if (!((c >= '0' && c <= '9') || (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z') || " -+*#_.()@&".IndexOf(c) >= 0))
                    return false;
            }
            return true;
        }
    }
}
