using System;

namespace WiFi_TH
{
    // [listener] brings the data-file methods (createCSV, rebuildFile, createData, deleteData,
    // archiveIt, archiveToFolder) and replaces this file; until then the files that call them compile
    // against these.
    public static partial class globalclass
    {
        public static bool createCSV(int sensorid, bool a, bool b, bool c, bool d) { throw new NotImplementedException("[listener]"); }
        public static bool rebuildFile(int sensorid, uint samplestart) { throw new NotImplementedException("[listener]"); }
        public static bool createData(int sensorid) { throw new NotImplementedException("[listener]"); }
        public static bool archiveIt(string folder, int sensorid) { throw new NotImplementedException("[listener]"); }
    }
}
