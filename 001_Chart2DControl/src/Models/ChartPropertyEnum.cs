namespace Chart2DControl.Enumerators
{
    /// <summary>
    /// Keys into Application.Current.Properties that the chart writes; the numbers are the ones
    /// LogViewer's MainView reads (logIntervalKey 306 ... colsWantedKey 701).
    /// </summary>
    public enum ChartPropertyEnum
    {
        Frequency = 306,
        StartTime = 307,
        ZoomXMinimum = 308,
        ZoomXMaximum = 309,
        FileStatus = 310,
        ZoomCount = 314,
        SeriesDictionary = 701
    }
}

namespace Chart2DControl.Models
{
    /// <summary>
    /// The same Application.Current.Properties keys under the names EventDataCollection uses.
    /// KEY_FLAG ("falling") is a key of its own that nothing else uses.
    /// </summary>
    public static class StringTable
    {
        public const int KEY_FREQUENCY = 306;
        public const int KEY_STARTTIME = 307;
        public const int KEY_XMIN = 308;
        public const int KEY_XMAX = 309;
        public const int KEY_VISUAL_STATUS = 310;
        public const int KEY_VISUAL_COUNT = 314;
        public const int KEY_FLAG = 356;
    }
}
