namespace Chart2DControl.Models
{
    /// <summary>
    /// One output row of getDataSet: the time offset, up to six series values with their names,
    /// and up to six alarm slots.
    /// </summary>
    public class OutputSeries
    {
        public double timeoffset;
        public double series1, series2, series3, series4, series5, series6;
        public string series1name, series2name, series3name, series4name, series5name, series6name;
        public double series1highalarm, series2highalarm, series3highalarm, series4highalarm, series5highalarm, series6highalarm;
        public double series1lowalarm, series2lowalarm, series3lowalarm, series4lowalarm, series5lowalarm, series6lowalarm;
        public string series1highalarmname, series2highalarmname, series3highalarmname, series4highalarmname, series5highalarmname, series6highalarmname;
        public string series1lowalarmname, series2lowalarmname, series3lowalarmname, series4lowalarmname, series5lowalarmname, series6lowalarmname;
    }
}
