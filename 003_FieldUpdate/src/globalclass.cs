using System.Data.OleDb;

namespace FieldUpdate
{
    /// <summary>
    /// State shared by the pages. outerwin sets the paths and frame sizes at start; the plug-in
    /// test and serialportform fill in the port and what the sensor reports; FirmUpdate keeps the
    /// version read before the update for the final check.
    /// </summary>
    public static class globalclass
    {
        /// <summary>Translation database; null means no translation.</summary>
        public static OleDbConnection lanconn = null;
        /// <summary>Sensor database, read only by Config.getSensorConfig.</summary>
        public static OleDbConnection dbconn = null;
        /// <summary>Port of the last successful plug-in test, null after a failure.</summary>
        public static string commport = null;
        /// <summary>True while plugintest runs as the check after an update.</summary>
        public static bool doingfinal = false;
        /// <summary>Folder for the page screenshots and the unpacked firmware.</summary>
        public static string temppath = "";
        /// <summary>Width of outerwin's side frame and height of its caption and top frame.</summary>
        public static int bwidth = 0;
        public static int tbar = 0;
        /// <summary>Firmware version from #VR: "V2010.02", or "2010.02" while doingfinal.</summary>
        public static string sensorfv = "";
        /// <summary>Version before the update, in the form the final check reads.</summary>
        public static string oldsensorfv = "";
        public static string sensorhv = "";
        public static string sensorsys = "";
        public static string sensortype = "";
        public static string sensortypeval = "";
        public static string sensormac = "";
        /// <summary>Non-volatile area version from #DR=88FF, 0xFF when unknown.</summary>
        public static byte sensorNonVolVer = 0xFF;
    }
}
