using System;
using System.Collections;
using System.Data;

namespace WiFi_TH
{
    // [graph] brings sqlBits (the per-sensor Sensor_<MAC>.sdf files, used only when globalclass.useSQL is
    // true) and replaces this file; until then the files that call it compile against these.
    public static class sqlBits
    {
        public static bool addConnection(int sensorid, string mac) { throw new NotImplementedException("[graph]"); }
        public static void closeConnection(int sensorid) { throw new NotImplementedException("[graph]"); }
        public static bool executeNonQuery(string sql, string[] names, ArrayList values, int sensorid) { throw new NotImplementedException("[graph]"); }
        public static bool replaceSQLdata(int sensorid) { throw new NotImplementedException("[graph]"); }
        public static bool replaceSQLdata(int sensorid, bool b) { throw new NotImplementedException("[graph]"); }
        public static bool checkSensorTab(int sensorid) { throw new NotImplementedException("[graph]"); }
        public static void deleteAllData(int sensorid) { throw new NotImplementedException("[graph]"); }
        public static bool createSQLData(int sensorid, bool b) { throw new NotImplementedException("[graph]"); }
        public static void getSensorInfo(string connStr, ref DataRow loggersRow, DataRow sensorsRow) { throw new NotImplementedException("[graph]"); }
    }
}
