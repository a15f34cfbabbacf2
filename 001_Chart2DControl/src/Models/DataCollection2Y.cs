/*
 * Holds the data series of a two-Y-axis time chart and turns them into drawings, alarm lines,
 * statistics text and tabular rows, all measured against the X window kept in the shared
 * ChartStyleGridlines2Y object. Each X position is computed as sample index times m_frequency
 * rather than read from stored X values, and a sample is inside the window when Xmin <= X <= Xmax.
 * Initialise sets the frequency, the record count and the full-range Xmax, and the zoom-count
 * methods recount the samples in the current window. AddVisualLines renders into DrawingVisuals
 * and publishes chart settings in Application.Current.Properties, AddLines and AddAlarms put
 * shapes on the canvas, and getStatsSet and getDataSet report on the same window.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Chart2DControl.Models
{
    // main data class
    public class DataCollection2Y : DataCollection
    {
        /// <summary>
        /// Number of samples inside the current X window. Initialise sets it to the full record
        /// count, CalculateZoomCount and CalculateZoomCount2 recount it against Xmin and Xmax,
        /// AddVisualLines publishes it under the ZoomCount property, and CalculateFilter turns it
        /// into a step size.
        /// </summary>
        protected int m_zoomCount;
        /// <summary>
        /// View model that owns the chart. Only AddLines uses it, to record in DataStart the canvas
        /// child index at which the first series polyline goes.
        /// </summary>
        protected ViewModels.Chart2DViewModel m_parent = null;
        /// <summary>
        /// Chart style shared with the rest of the chart. It supplies the X window (Xmin, Xmax),
        /// the point normalisers for the left and right axes, the canvas and the visual drawing
        /// surface, so every drawing and window test here depends on its current state.
        /// </summary>
        protected ChartStyleGridlines2Y m_cs2Y = null;
        /// <summary>
        /// Pen for the series line, its symbols and its event markers. AddVisualLines replaces it
        /// for each series, so after a call it holds the last series' stroke and thickness.
        /// </summary>
        private Pen m_linePen = new Pen();

        /// <summary>
        /// The constructor links the two objects both ways. The chart style gets this collection as
        /// its DataCollection, and this collection keeps the style in m_cs2Y. A null style
        /// therefore fails at the assignment below, before any drawing can happen.
        /// </summary>
        public DataCollection2Y(ViewModels.Chart2DViewModel parent, ChartStyleGridlines2Y cs)
        {
            m_parent = parent;
            m_cs2Y = cs;
            m_cs2Y.DataCollection = this;
        }

        /// <summary>
        /// Is true as soon as one series is flagged as right-axis data, and false for an empty
        /// list. The loop stops at the first match. The foreach casts each element to DataSeries2Y,
        /// so the list must contain only that type.
        /// </summary>
        public override bool IsY2Axis
        {
            get
            {
                bool isRetValue = false;

                foreach (DataSeries2Y ds in m_dataList)
                {
                    if (ds.IsY2Data)
                    {
                        isRetValue = true;
                        break;
                    }
                }

                return isRetValue;
            }
        }

        /// <summary>
        /// Sets the full time span from the sample count. Xmax is the X of the last sample,
        /// frequency × (count − 1), and there are ten major ticks across it. For example, frequency
        /// 2 and 101 records give Xmax 200 and a tick of 20, while a single record gives Xmax 0 and
        /// tick 0. Xmin is not changed here.
        /// </summary>
        public override void Initialise(double frequency, int recordCount)
        {
            m_recordCount = recordCount;
            // Before any zoom the window holds every record, so the zoom count starts equal to the
            // record count.
            m_zoomCount = recordCount;
            m_frequency = frequency;
            m_cs2Y.Xmax = m_frequency * (m_recordCount - 1);
            m_cs2Y.XMajorTick = m_cs2Y.Xmax / 10;
        }

        /// <summary>
        /// Removes each series' DrawingVisual from the drawing surface so its line disappears from
        /// the chart. The series objects stay in DataList and can be drawn again by AddVisualLines.
        /// </summary>
        public override void Clear()
        {
            foreach (DataSeries2Y series in DataList)
            {
                m_cs2Y.DrawingSurface.DeleteVisual(series.VisualLine);
            }
        }

        /// <summary>
        /// Builds one pipe-separated string of window statistics for all series. Each series adds
        /// its name, then the values held in min and max, the mean and the standard deviation, in
        /// that order. The window test uses the first series' sample count and X spacing for every
        /// series. An empty list gives an empty string.
        /// </summary>
        public string getStatsSet()
        {
            if (DataList.Count == 0) return "";// no stats to calculate

            int counter = 0;

            OutputSeries dataSet = new OutputSeries();
            DataSeries2Y series = DataList[0] as DataSeries2Y;
            int pointCount = series.LineSeries.Points.Count;
            bool isDataEvents = false;

            int exitPoint = -1;
            int filter = 1;

            string retValue = "";
            // Names are joined with '|' as well, so the result is a flat sequence of five fields
            // per series, for example "A|…|…|…|…|B|…|…|…|…", with no separate delimiter between
            // series.
            foreach (DataSeries2Y ds in DataList)
            {
                if (retValue == "")
                {
                    retValue = ds.SeriesName;
                }
                else
                {
                    retValue = retValue + "|" + ds.SeriesName;
                }
                // -99999 serves as the "nothing seen yet" marker for both trackers. A tracker
                // still at -99999 after the scan is printed as "---".
                double max = -99999;
                double min = -99999;
                double y_avg = 0.0;
                double std = 0.0;
                // Collects the in-window Y values of this series, which the mean and standard
                // deviation use below.
                List<double> values = new List<double>();

                for (int i = 0; i < pointCount; i++)
                {
                    exitPoint = i;
                    counter = 0;
                    // A zero frequency is replaced by 60 and written back to the field. Every
                    // later X computation in this object, including drawing and zoom counting,
                    // then uses 60 as well.
                    if (m_frequency == 0) m_frequency = 60;
                    // X is rebuilt from the index. For example, index 5 at frequency 60 gives X
                    // 300. The Y of this point is not used, only its X, for the window test.
                    Point point = new Point(i * m_frequency, series.LineSeries.Points[i].Y);

                    // X grows with the index, so the first sample beyond Xmax ends the scan for
                    // this series.
                    if (point.X > m_cs2Y.Xmax)
                    {
                        break;
                    }

                    if (point.X >= m_cs2Y.Xmin)
                    {
                        values.Add(ds.LineSeries.Points[i].Y);
                        if (max == -99999)
                        {
                            max = Convert.ToDouble(ds.LineSeries.Points[i].Y, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else
                        { 
                            if (Convert.ToDouble(ds.LineSeries.Points[i].Y, System.Globalization.CultureInfo.InvariantCulture) < max)
                            {
                                max = Convert.ToDouble(ds.LineSeries.Points[i].Y, System.Globalization.CultureInfo.InvariantCulture);
                            }
                        }

                        if (min == -99999)
                        {
                            min = Convert.ToDouble(ds.LineSeries.Points[i].Y, System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else
                        {
                            if (Convert.ToDouble(ds.LineSeries.Points[i].Y, System.Globalization.CultureInfo.InvariantCulture) > min)
                            {
                                min = Convert.ToDouble(ds.LineSeries.Points[i].Y, System.Globalization.CultureInfo.InvariantCulture);
                            }
                        }
                    }
                }

                if (min > -99999)
                {
                    // The numbers are formatted with the current culture's ToString, although they
                    // were read with the invariant culture.
                    retValue = retValue + "|" + min.ToString();
                }
                else
                {
                    retValue += "|---";
                }
                if (max > -99999)
                {
                    retValue = retValue + "|" + max.ToString();
                }
                else
                {
                    retValue += "|---";
                }
                // The standard deviation is the population form: it takes the square root of the
                // average squared distance from the mean, after the mean has already been rounded
                // to one decimal. For example, values 1, 2 and 3 give a mean of 2.0, squared
                // distances 1, 0 and 1 averaging 0.667, and a deviation of 0.8.
                if (values.Count > 0)
                {
                    y_avg = Math.Round(values.Average(),1);
                    std = Math.Round(Math.Sqrt(values.Average(v => Math.Pow(v - y_avg, 2))),1);
                    retValue = retValue + "|" + y_avg.ToString() + "|" + std.ToString();
                }
                else
                {
                    // With no in-window samples, both the mean and the deviation fields are "---",
                    // so every series keeps its five fields.
                    retValue += "|---|---";
                }
            }

            return retValue;
        }

        /// <summary>
        /// Returns one OutputSeries row per in-window sample index. A row carries the time offset,
        /// up to six series values with names, and alarm limits packed into numbered slots. An
        /// empty DataList gives null rather than an empty list, so callers must check for null. If
        /// the window holds no sample, a single fallback row built at the index where the scan
        /// stopped is returned instead.
        /// </summary>
        public List<OutputSeries> getDataSet()
        {
            List<OutputSeries> retValue = new List<OutputSeries>();
            if ( DataList.Count == 0 ) return null;

            int counter = 0;

            OutputSeries dataSet = new OutputSeries();
            DataSeries2Y series = DataList[0] as DataSeries2Y;
            int pointCount = series.LineSeries.Points.Count;
            bool isDataEvents = false;

            // Remembers the last index the scan reached. That is the first index past Xmax if the
            // loop broke, or the last sample if it did not. The fallback row after the loop reads
            // from it.
            int exitPoint = -1;
            // filter is declared once, outside the row loop, and is reset to the first slot at
            // the start of each row.
            int filter = 1;

            // The first series decides both the number of indices scanned and the window test.
            // Other series are read at the same index i, so they are expected to have at least as
            // many points.
            for (int i = 0; i < pointCount; i++)
            {
                exitPoint = i;
                counter = 0;
                // Unlike getStatsSet, this method does not replace a zero frequency. With
                // frequency 0, every X is 0 and every sample is in the window whenever Xmin <= 0
                // <= Xmax.
                Point point = new Point(i * m_frequency, series.LineSeries.Points[i].Y);

                if (point.X > m_cs2Y.Xmax)
                {
                    break;
                }

                // For example, frequency 0.5, Xmin 10 and Xmax 20 select indices 20 through 40,
                // which gives 21 rows.
                if (point.X >= m_cs2Y.Xmin)
                {
                    isDataEvents = true;
                    // A fresh row object is made for each selected index, so rows never share
                    // alarm or value fields.
                    dataSet = new OutputSeries();
                    filter = 1;
                    // Series are mapped to row columns by position: the first series fills
                    // series1, the second fills series2, and so on up to six. A seventh or later
                    // series matches no case and is left out of the row. filter is the next free
                    // alarm slot and moves forward as alarms are placed.
                    foreach (DataSeries2Y ds in DataList)
                    {
                        counter++;
                        switch (counter)
                        {
                            // The first series supplies the row's time offset, taken from its
                            // stored X and not from the index-based X. Its primary alarms always
                            // go into slots 1 and 2. filter ends at 2 if only first-level alarms
                            // exist, and at 3 if any second-level alarm exists, even when slot 1
                            // stayed empty. This case does not read the first series' right-axis
                            // alarms.
                            case 1:
                                dataSet.series1 = ds.LineSeries.Points[i].Y;
                                dataSet.timeoffset = ds.LineSeries.Points[i].X;
                                dataSet.series1name = ds.SeriesName;
                                if (ds.IsHighAlarm)
                                {
                                    filter = 2;
                                    dataSet.series1highalarm = ds.HighAlarm;
                                    dataSet.series1highalarmname = ds.HighAlarmName;
                                }
                                if (ds.IsLowAlarm)
                                {
                                    filter = 2;
                                    dataSet.series1lowalarm = ds.LowAlarm;
                                    dataSet.series1lowalarmname = ds.LowAlarmName;
                                }
                                if (ds.IsHighAlarm2)
                                {
                                    filter = 3;
                                    dataSet.series2highalarm = ds.HighAlarm2;
                                    dataSet.series2highalarmname = ds.HighAlarmName2;
                                }
                                if (ds.IsLowAlarm2)
                                {
                                    filter = 3;
                                    dataSet.series2lowalarm = ds.LowAlarm2;
                                    dataSet.series2lowalarmname = ds.LowAlarmName2;
                                }
                                break;
                            // Later series add alarms only when they are right-axis data. Their
                            // first-level right-axis alarms go into slot number filter and their
                            // second-level ones into slot filter+1, and filter moves one past the
                            // last slot used. For example, if the first series set only a high
                            // alarm, filter is 2. A right-axis second series with Y2HighAlarm and
                            // Y2LowAlarm2 then fills series2highalarm and series3lowalarm, leaving
                            // filter at 4.
                            case 2:
                                dataSet.series2 = ds.LineSeries.Points[i].Y;
                                dataSet.series2name = ds.SeriesName;
                                // A series that is not right-axis data contributes only its value
                                // and name. Its alarm limits never appear in the rows.
                                if (ds.IsY2Data)
                                {
                                    // Only slot positions 1 to 6 exist. When filter is 6, only
                                    // first-level right-axis alarms fit, into slot 6. When filter
                                    // reaches 7, no case matches and further right-axis alarms in
                                    // this row are dropped.
                                    switch (filter)
                                    {
                                        case 1:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series1highalarm = ds.Y2HighAlarm;
                                                dataSet.series1highalarmname = ds.Y2HighAlarmName;
                                                filter = 2;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series1lowalarm = ds.Y2LowAlarm;
                                                dataSet.series1lowalarmname = ds.Y2LowAlarmName;
                                                filter = 2;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series2highalarm = ds.Y2HighAlarm2;
                                                dataSet.series2highalarmname = ds.Y2HighAlarmName2;
                                                filter = 3;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series2lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series2lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 3;
                                            }
                                            break;
                                        case 2:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series2highalarm = ds.Y2HighAlarm;
                                                dataSet.series2highalarmname = ds.Y2HighAlarmName;
                                                filter = 3;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series2lowalarm = ds.Y2LowAlarm;
                                                dataSet.series2lowalarmname = ds.Y2LowAlarmName;
                                                filter = 3;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series3highalarm = ds.Y2HighAlarm2;
                                                dataSet.series3highalarmname = ds.Y2HighAlarmName2;
                                                filter = 4;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series3lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series3lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 4;
                                            }
                                            break;
                                        case 3:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series3highalarm = ds.Y2HighAlarm;
                                                dataSet.series3highalarmname = ds.Y2HighAlarmName;
                                                filter = 4;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series3lowalarm = ds.Y2LowAlarm;
                                                dataSet.series3lowalarmname = ds.Y2LowAlarmName;
                                                filter = 4;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series4highalarm = ds.Y2HighAlarm2;
                                                dataSet.series4highalarmname = ds.Y2HighAlarmName2;
                                                filter = 5;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series4lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series4lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 5;
                                            }
                                            break;
                                        case 4:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series4highalarm = ds.Y2HighAlarm;
                                                dataSet.series4highalarmname = ds.Y2HighAlarmName;
                                                filter = 5;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series4lowalarm = ds.Y2LowAlarm;
                                                dataSet.series4lowalarmname = ds.Y2LowAlarmName;
                                                filter = 5;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series5highalarm = ds.Y2HighAlarm2;
                                                dataSet.series5highalarmname = ds.Y2HighAlarmName2;
                                                filter = 6;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series5lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series5lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 6;
                                            }
                                            break;
                                        case 5:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series5highalarm = ds.Y2HighAlarm;
                                                dataSet.series5highalarmname = ds.Y2HighAlarmName;
                                                filter = 6;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series5lowalarm = ds.Y2LowAlarm;
                                                dataSet.series5lowalarmname = ds.Y2LowAlarmName;
                                                filter = 6;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series6highalarm = ds.Y2HighAlarm2;
                                                dataSet.series6highalarmname = ds.Y2HighAlarmName2;
                                                filter = 7;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series6lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series6lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 7;
                                            }
                                            break;
                                        case 6:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series6highalarm = ds.Y2HighAlarm;
                                                dataSet.series6highalarmname = ds.Y2HighAlarmName;
                                                filter = 7;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series6lowalarm = ds.Y2LowAlarm;
                                                dataSet.series6lowalarmname = ds.Y2LowAlarmName;
                                                filter = 7;
                                            }
                                            // In this case the second-level right-axis alarms have
                                            // no slot 7 to go to, so they are not copied.
                                            break;
                                    }
                                }
                                break;
                            // The third series uses the same slot logic as the second, starting
                            // from whatever filter the first two series left. Two right-axis
                            // series with full alarm sets can therefore fill slots up to 6 between
                            // them.
                            case 3:
                                dataSet.series3 = ds.LineSeries.Points[i].Y;
                                dataSet.series3name = ds.SeriesName;
                                if (ds.IsY2Data)
                                {
                                    switch (filter)
                                    {
                                        case 1:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series1highalarm = ds.Y2HighAlarm;
                                                dataSet.series1highalarmname = ds.Y2HighAlarmName;
                                                filter = 2;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series1lowalarm = ds.Y2LowAlarm;
                                                dataSet.series1lowalarmname = ds.Y2LowAlarmName;
                                                filter = 2;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series2highalarm = ds.Y2HighAlarm2;
                                                dataSet.series2highalarmname = ds.Y2HighAlarmName2;
                                                filter = 3;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series2lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series2lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 3;
                                            }
                                            break;
                                        case 2:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series2highalarm = ds.Y2HighAlarm;
                                                dataSet.series2highalarmname = ds.Y2HighAlarmName;
                                                filter = 3;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series2lowalarm = ds.Y2LowAlarm;
                                                dataSet.series2lowalarmname = ds.Y2LowAlarmName;
                                                filter = 3;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series3highalarm = ds.Y2HighAlarm2;
                                                dataSet.series3highalarmname = ds.Y2HighAlarmName2;
                                                filter = 4;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series3lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series3lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 4;
                                            }
                                            break;
                                        case 3:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series3highalarm = ds.Y2HighAlarm;
                                                dataSet.series3highalarmname = ds.Y2HighAlarmName;
                                                filter = 4;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series3lowalarm = ds.Y2LowAlarm;
                                                dataSet.series3lowalarmname = ds.Y2LowAlarmName;
                                                filter = 4;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series4highalarm = ds.Y2HighAlarm2;
                                                dataSet.series4highalarmname = ds.Y2HighAlarmName2;
                                                filter = 5;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series4lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series4lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 5;
                                            }
                                            break;
                                        case 4:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series4highalarm = ds.Y2HighAlarm;
                                                dataSet.series4highalarmname = ds.Y2HighAlarmName;
                                                filter = 5;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series4lowalarm = ds.Y2LowAlarm;
                                                dataSet.series4lowalarmname = ds.Y2LowAlarmName;
                                                filter = 5;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series5highalarm = ds.Y2HighAlarm2;
                                                dataSet.series5highalarmname = ds.Y2HighAlarmName2;
                                                filter = 6;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series5lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series5lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 6;
                                            }
                                            break;
                                        case 5:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series5highalarm = ds.Y2HighAlarm;
                                                dataSet.series5highalarmname = ds.Y2HighAlarmName;
                                                filter = 6;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series5lowalarm = ds.Y2LowAlarm;
                                                dataSet.series5lowalarmname = ds.Y2LowAlarmName;
                                                filter = 6;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series6highalarm = ds.Y2HighAlarm2;
                                                dataSet.series6highalarmname = ds.Y2HighAlarmName2;
                                                filter = 7;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series6lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series6lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 7;
                                            }
                                            break;
                                        case 6:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series6highalarm = ds.Y2HighAlarm;
                                                dataSet.series6highalarmname = ds.Y2HighAlarmName;
                                                filter = 7;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series6lowalarm = ds.Y2LowAlarm;
                                                dataSet.series6lowalarmname = ds.Y2LowAlarmName;
                                                filter = 7;
                                            }
                                            break;
                                    }
                                }
                                break;
                            // Same slot logic for the fourth series. By this point filter can
                            // already be 7, in which case this series only sets its value and
                            // name.
                            case 4:
                                dataSet.series4 = ds.LineSeries.Points[i].Y;
                                dataSet.series4name = ds.SeriesName;
                                if (ds.IsY2Data)
                                {
                                    switch (filter)
                                    {
                                        case 1:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series1highalarm = ds.Y2HighAlarm;
                                                dataSet.series1highalarmname = ds.Y2HighAlarmName;
                                                filter = 2;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series1lowalarm = ds.Y2LowAlarm;
                                                dataSet.series1lowalarmname = ds.Y2LowAlarmName;
                                                filter = 2;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series2highalarm = ds.Y2HighAlarm2;
                                                dataSet.series2highalarmname = ds.Y2HighAlarmName2;
                                                filter = 3;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series2lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series2lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 3;
                                            }
                                            break;
                                        case 2:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series2highalarm = ds.Y2HighAlarm;
                                                dataSet.series2highalarmname = ds.Y2HighAlarmName;
                                                filter = 3;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series2lowalarm = ds.Y2LowAlarm;
                                                dataSet.series2lowalarmname = ds.Y2LowAlarmName;
                                                filter = 3;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series3highalarm = ds.Y2HighAlarm2;
                                                dataSet.series3highalarmname = ds.Y2HighAlarmName2;
                                                filter = 4;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series3lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series3lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 4;
                                            }
                                            break;
                                        case 3:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series3highalarm = ds.Y2HighAlarm;
                                                dataSet.series3highalarmname = ds.Y2HighAlarmName;
                                                filter = 4;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series3lowalarm = ds.Y2LowAlarm;
                                                dataSet.series3lowalarmname = ds.Y2LowAlarmName;
                                                filter = 4;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series4highalarm = ds.Y2HighAlarm2;
                                                dataSet.series4highalarmname = ds.Y2HighAlarmName2;
                                                filter = 5;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series4lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series4lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 5;
                                            }
                                            break;
                                        case 4:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series4highalarm = ds.Y2HighAlarm;
                                                dataSet.series4highalarmname = ds.Y2HighAlarmName;
                                                filter = 5;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series4lowalarm = ds.Y2LowAlarm;
                                                dataSet.series4lowalarmname = ds.Y2LowAlarmName;
                                                filter = 5;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series5highalarm = ds.Y2HighAlarm2;
                                                dataSet.series5highalarmname = ds.Y2HighAlarmName2;
                                                filter = 6;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series5lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series5lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 6;
                                            }
                                            break;
                                        case 5:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series5highalarm = ds.Y2HighAlarm;
                                                dataSet.series5highalarmname = ds.Y2HighAlarmName;
                                                filter = 6;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series5lowalarm = ds.Y2LowAlarm;
                                                dataSet.series5lowalarmname = ds.Y2LowAlarmName;
                                                filter = 6;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series6highalarm = ds.Y2HighAlarm2;
                                                dataSet.series6highalarmname = ds.Y2HighAlarmName2;
                                                filter = 7;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series6lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series6lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 7;
                                            }
                                            break;
                                        case 6:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series6highalarm = ds.Y2HighAlarm;
                                                dataSet.series6highalarmname = ds.Y2HighAlarmName;
                                                filter = 7;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series6lowalarm = ds.Y2LowAlarm;
                                                dataSet.series6lowalarmname = ds.Y2LowAlarmName;
                                                filter = 7;
                                            }
                                            break;
                                    }
                                }
                                break;
                            // Same slot logic for the fifth series, which fills series5 and
                            // series5name and continues from the current filter.
                            case 5:
                                dataSet.series5 = ds.LineSeries.Points[i].Y;
                                dataSet.series5name = ds.SeriesName;
                                if (ds.IsY2Data)
                                {
                                    switch (filter)
                                    {
                                        case 1:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series1highalarm = ds.Y2HighAlarm;
                                                dataSet.series1highalarmname = ds.Y2HighAlarmName;
                                                filter = 2;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series1lowalarm = ds.Y2LowAlarm;
                                                dataSet.series1lowalarmname = ds.Y2LowAlarmName;
                                                filter = 2;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series2highalarm = ds.Y2HighAlarm2;
                                                dataSet.series2highalarmname = ds.Y2HighAlarmName2;
                                                filter = 3;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series2lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series2lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 3;
                                            }
                                            break;
                                        case 2:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series2highalarm = ds.Y2HighAlarm;
                                                dataSet.series2highalarmname = ds.Y2HighAlarmName;
                                                filter = 3;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series2lowalarm = ds.Y2LowAlarm;
                                                dataSet.series2lowalarmname = ds.Y2LowAlarmName;
                                                filter = 3;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series3highalarm = ds.Y2HighAlarm2;
                                                dataSet.series3highalarmname = ds.Y2HighAlarmName2;
                                                filter = 4;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series3lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series3lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 4;
                                            }
                                            break;
                                        case 3:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series3highalarm = ds.Y2HighAlarm;
                                                dataSet.series3highalarmname = ds.Y2HighAlarmName;
                                                filter = 4;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series3lowalarm = ds.Y2LowAlarm;
                                                dataSet.series3lowalarmname = ds.Y2LowAlarmName;
                                                filter = 4;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series4highalarm = ds.Y2HighAlarm2;
                                                dataSet.series4highalarmname = ds.Y2HighAlarmName2;
                                                filter = 5;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series4lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series4lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 5;
                                            }
                                            break;
                                        case 4:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series4highalarm = ds.Y2HighAlarm;
                                                dataSet.series4highalarmname = ds.Y2HighAlarmName;
                                                filter = 5;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series4lowalarm = ds.Y2LowAlarm;
                                                dataSet.series4lowalarmname = ds.Y2LowAlarmName;
                                                filter = 5;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series5highalarm = ds.Y2HighAlarm2;
                                                dataSet.series5highalarmname = ds.Y2HighAlarmName2;
                                                filter = 6;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series5lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series5lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 6;
                                            }
                                            break;
                                        case 5:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series5highalarm = ds.Y2HighAlarm;
                                                dataSet.series5highalarmname = ds.Y2HighAlarmName;
                                                filter = 6;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series5lowalarm = ds.Y2LowAlarm;
                                                dataSet.series5lowalarmname = ds.Y2LowAlarmName;
                                                filter = 6;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series6highalarm = ds.Y2HighAlarm2;
                                                dataSet.series6highalarmname = ds.Y2HighAlarmName2;
                                                filter = 7;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series6lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series6lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 7;
                                            }
                                            break;
                                        case 6:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series6highalarm = ds.Y2HighAlarm;
                                                dataSet.series6highalarmname = ds.Y2HighAlarmName;
                                                filter = 7;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series6lowalarm = ds.Y2LowAlarm;
                                                dataSet.series6lowalarmname = ds.Y2LowAlarmName;
                                                filter = 7;
                                            }
                                            break;
                                    }
                                }
                                break;
                            // Same slot logic for the sixth and last mapped series. Any series
                            // after it is skipped entirely by the outer switch.
                            case 6:
                                dataSet.series6 = ds.LineSeries.Points[i].Y;
                                dataSet.series6name = ds.SeriesName;
                                if (ds.IsY2Data)
                                {
                                    switch (filter)
                                    {
                                        case 1:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series1highalarm = ds.Y2HighAlarm;
                                                dataSet.series1highalarmname = ds.Y2HighAlarmName;
                                                filter = 2;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series1lowalarm = ds.Y2LowAlarm;
                                                dataSet.series1lowalarmname = ds.Y2LowAlarmName;
                                                filter = 2;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series2highalarm = ds.Y2HighAlarm2;
                                                dataSet.series2highalarmname = ds.Y2HighAlarmName2;
                                                filter = 3;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series2lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series2lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 3;
                                            }
                                            break;
                                        case 2:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series2highalarm = ds.Y2HighAlarm;
                                                dataSet.series2highalarmname = ds.Y2HighAlarmName;
                                                filter = 3;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series2lowalarm = ds.Y2LowAlarm;
                                                dataSet.series2lowalarmname = ds.Y2LowAlarmName;
                                                filter = 3;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series3highalarm = ds.Y2HighAlarm2;
                                                dataSet.series3highalarmname = ds.Y2HighAlarmName2;
                                                filter = 4;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series3lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series3lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 4;
                                            }
                                            break;
                                        case 3:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series3highalarm = ds.Y2HighAlarm;
                                                dataSet.series3highalarmname = ds.Y2HighAlarmName;
                                                filter = 4;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series3lowalarm = ds.Y2LowAlarm;
                                                dataSet.series3lowalarmname = ds.Y2LowAlarmName;
                                                filter = 4;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series4highalarm = ds.Y2HighAlarm2;
                                                dataSet.series4highalarmname = ds.Y2HighAlarmName2;
                                                filter = 5;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series4lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series4lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 5;
                                            }
                                            break;
                                        case 4:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series4highalarm = ds.Y2HighAlarm;
                                                dataSet.series4highalarmname = ds.Y2HighAlarmName;
                                                filter = 5;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series4lowalarm = ds.Y2LowAlarm;
                                                dataSet.series4lowalarmname = ds.Y2LowAlarmName;
                                                filter = 5;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series5highalarm = ds.Y2HighAlarm2;
                                                dataSet.series5highalarmname = ds.Y2HighAlarmName2;
                                                filter = 6;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series5lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series5lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 6;
                                            }
                                            break;
                                        case 5:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series5highalarm = ds.Y2HighAlarm;
                                                dataSet.series5highalarmname = ds.Y2HighAlarmName;
                                                filter = 6;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series5lowalarm = ds.Y2LowAlarm;
                                                dataSet.series5lowalarmname = ds.Y2LowAlarmName;
                                                filter = 6;
                                            }
                                            if (ds.IsY2HighAlarm2)
                                            {
                                                dataSet.series6highalarm = ds.Y2HighAlarm2;
                                                dataSet.series6highalarmname = ds.Y2HighAlarmName2;
                                                filter = 7;
                                            }
                                            if (ds.IsY2LowAlarm2)
                                            {
                                                dataSet.series6lowalarm = ds.Y2LowAlarm2;
                                                dataSet.series6lowalarmname = ds.Y2LowAlarmName2;
                                                filter = 7;
                                            }
                                            break;
                                        case 6:
                                            if (ds.IsY2HighAlarm)
                                            {
                                                dataSet.series6highalarm = ds.Y2HighAlarm;
                                                dataSet.series6highalarmname = ds.Y2HighAlarmName;
                                                filter = 7;
                                            }
                                            if (ds.IsY2LowAlarm)
                                            {
                                                dataSet.series6lowalarm = ds.Y2LowAlarm;
                                                dataSet.series6lowalarmname = ds.Y2LowAlarmName;
                                                filter = 7;
                                            }
                                            break;
                                    }
                                }
                                break;
                        }
                    }
                    // The row is added only for in-window indices, so the returned list is ordered
                    // by index, just like the samples.
                    retValue.Add(dataSet);
                }
            }
            // Fallback when no index lies in the window, for example when Xmin is above every
            // sample X. One row is built at exitPoint so the caller still gets names, values and
            // alarm limits.
            if (retValue.Count == 0)
            {
                // counter is reset so the position mapping starts again at series1 for the
                // fallback row.
                counter = 0;
                dataSet = new OutputSeries();
                foreach (DataSeries2Y ds in DataList)
                {
                    counter++;
                    switch (counter)
                    {
                        case 1:
                            // exitPoint is the first index past Xmax, or the last sample when the
                            // loop never broke. The row therefore shows the sample just beyond the
                            // window, or the final one.
                            dataSet.series1 = ds.LineSeries.Points[exitPoint].Y;
                            dataSet.timeoffset = ds.LineSeries.Points[exitPoint].X;
                            dataSet.series1name = ds.SeriesName;
                            if (ds.IsHighAlarm)
                            {
                                dataSet.series1highalarm = ds.HighAlarm;
                                dataSet.series1highalarmname = ds.HighAlarmName;
                            }
                            if (ds.IsLowAlarm)
                            {
                                dataSet.series1lowalarm = ds.LowAlarm;
                                dataSet.series1lowalarmname = ds.LowAlarmName;
                            }
                            if (ds.IsHighAlarm2)
                            {
                                dataSet.series2highalarm = ds.HighAlarm2;
                                dataSet.series2highalarmname = ds.HighAlarmName2;
                            }
                            if (ds.IsLowAlarm2)
                            {
                                dataSet.series2lowalarm = ds.LowAlarm2;
                                dataSet.series2lowalarmname = ds.LowAlarmName2;
                            }
                            // Unlike the row loop, the fallback uses fixed slots: the first
                            // series' primary alarms go into slots 1 and 2 and its right-axis
                            // alarms into slots 3 and 4, regardless of which are set.
                            if (ds.IsY2HighAlarm)
                            {
                                dataSet.series3highalarm = ds.Y2HighAlarm;
                                dataSet.series3highalarmname = ds.Y2HighAlarmName;
                            }
                            if (ds.IsY2LowAlarm)
                            {
                                dataSet.series3lowalarm = ds.Y2LowAlarm;
                                dataSet.series3lowalarmname = ds.Y2LowAlarmName;
                            }
                            if (ds.IsY2HighAlarm2)
                            {
                                dataSet.series4highalarm = ds.Y2HighAlarm2;
                                dataSet.series4highalarmname = ds.Y2HighAlarmName2;
                            }
                            if (ds.IsY2LowAlarm2)
                            {
                                dataSet.series4lowalarm = ds.Y2LowAlarm2;
                                dataSet.series4lowalarmname = ds.Y2LowAlarmName2;
                            }
                            break;
                        // In the fallback row, series two to six add only their value and name.
                        // None of their alarms are copied.
                        case 2:
                            dataSet.series2 = ds.LineSeries.Points[exitPoint].Y;
                            dataSet.series2name = ds.SeriesName;
                            break;
                        case 3:
                            dataSet.series3 = ds.LineSeries.Points[exitPoint].Y;
                            dataSet.series3name = ds.SeriesName;
                            break;
                        case 4:
                            dataSet.series4 = ds.LineSeries.Points[exitPoint].Y;
                            dataSet.series4name = ds.SeriesName;
                            break;
                        case 5:
                            dataSet.series5 = ds.LineSeries.Points[exitPoint].Y;
                            dataSet.series5name = ds.SeriesName;
                            break;
                        case 6:
                            dataSet.series6 = ds.LineSeries.Points[exitPoint].Y;
                            dataSet.series6name = ds.SeriesName;
                            break;
                    }
                }
                retValue.Add(dataSet);
            }

            return retValue;
        }

        /// <summary>
        /// Recounts m_zoomCount as the number of first-series sample indices whose X, index ×
        /// frequency, lies in [Xmin, Xmax]. It returns as soon as an X passes Xmax. If the list is
        /// empty or the first item is not a DataSeries2Y, it returns before resetting, so the old
        /// count stays.
        /// </summary>
        public void CalculateZoomCount()
        {
            if (DataList.Count == 0) return;

            DataSeries2Y series = DataList[0] as DataSeries2Y;
            if (series == null) return;

            m_zoomCount = 0;
            int pointCount = series.LineSeries.Points.Count;
            for (int i = 0; i < pointCount; i++)
            {
                Point point = new Point(i * m_frequency, series.LineSeries.Points[i].Y);
                if (point.X > m_cs2Y.Xmax) return;

                if (point.X >= m_cs2Y.Xmin)
                {
                    m_zoomCount++;
                }
            }
        }

        /// <summary>
        /// Gives the same count as CalculateZoomCount and also returns it. For example, frequency
        /// 2, Xmin 10 and Xmax 20 count indices 5 to 10, which is 6. An empty list or a first item
        /// that is not a DataSeries2Y returns 0 but leaves m_zoomCount unchanged.
        /// </summary>
        public int CalculateZoomCount2()
        {
            if (DataList.Count == 0) return 0;

            DataSeries2Y series = DataList[0] as DataSeries2Y;
            if (series == null) return 0;

            m_zoomCount = 0;
            int pointCount = series.LineSeries.Points.Count;
            for (int i = 0; i < pointCount; i++)
            {
                Point point = new Point(i * m_frequency, series.LineSeries.Points[i].Y);

                if (point.X > m_cs2Y.Xmax)
                {
                    break;
                }

                if (point.X >= m_cs2Y.Xmin)
                {
                    m_zoomCount++;
                }
            }

            return m_zoomCount;
        }

        /// <summary>
        /// Renders every series into its DrawingVisual on the drawing surface for the current
        /// window, and publishes the chart settings and series visibility in application
        /// properties. For each visible series, a single path is drawn through the normalised
        /// points, with optional small symbols and larger event markers. Hidden series get an empty
        /// visual.
        /// </summary>
        public override void AddVisualLines()
        {
            int counter = 0;
            // IDictionary.Add throws when the key already exists. On any call after the first, the
            // catch block overwrites all six values through the indexer. The catch also runs if
            // only a later Add failed, so all six end up with current values either way.
            try
            {
                Application.Current.Properties.Add((int)Enumerators.ChartPropertyEnum.Frequency, m_frequency);
                Application.Current.Properties.Add((int)Enumerators.ChartPropertyEnum.StartTime, m_startTime);
                Application.Current.Properties.Add((int)Enumerators.ChartPropertyEnum.ZoomXMinimum, m_cs2Y.Xmin);
                Application.Current.Properties.Add((int)Enumerators.ChartPropertyEnum.ZoomXMaximum, m_cs2Y.Xmax);
                Application.Current.Properties.Add((int)Enumerators.ChartPropertyEnum.FileStatus, "newdata");
                Application.Current.Properties.Add((int)Enumerators.ChartPropertyEnum.ZoomCount, m_zoomCount);
            }
            catch
            {
                Application.Current.Properties[(int)Enumerators.ChartPropertyEnum.Frequency] = m_frequency;
                Application.Current.Properties[(int)Enumerators.ChartPropertyEnum.StartTime] = m_startTime;
                Application.Current.Properties[(int)Enumerators.ChartPropertyEnum.ZoomXMinimum] = m_cs2Y.Xmin;
                Application.Current.Properties[(int)Enumerators.ChartPropertyEnum.ZoomXMaximum] = m_cs2Y.Xmax;
                Application.Current.Properties[(int)Enumerators.ChartPropertyEnum.FileStatus] = "newdata";
                Application.Current.Properties[(int)Enumerators.ChartPropertyEnum.ZoomCount] = m_zoomCount;
            }

            // Maps each series name to its visibility and is published after every series.
            // Dictionary.Add throws if two series share a name, so names must be unique by this
            // point, including names generated from "Default Name".
            Dictionary<string, bool> tempDictionary = new Dictionary<string, bool>();
            foreach (DataSeries2Y series in DataList)
            {
                // Each series gets its own pen built from its line stroke and thickness. The same
                // pen draws the line, the symbols and the event circles.
                m_linePen = new Pen(series.LineSeries.Stroke, series.LineSeries.StrokeThickness);
                m_linePen.MiterLimit = 0;

                // Unnamed series are renamed from their list position. counter advances for hidden
                // series too, so the third series becomes "DataSeries2" even when earlier ones are
                // hidden.
                if (series.SeriesName == "Default Name")
                {
                    series.SeriesName = "DataSeries" + counter.ToString();
                }

                series.AddLinePattern();
                // The visual is first deleted and then added back to the drawing surface before it
                // is redrawn.
                m_cs2Y.DrawingSurface.DeleteVisual(series.VisualLine);
                m_cs2Y.DrawingSurface.AddVisual(series.VisualLine);
                tempDictionary.Add(series.SeriesName, series.Visible);
                // RenderOpen replaces whatever the visual showed before. For a hidden series,
                // closing the context at once therefore leaves the visual blank instead of showing
                // an old line.
                using (DrawingContext context = series.VisualLine.RenderOpen())
                {
                    if (!series.Visible)
                    {
                        context.Close();
                    }
                    else
                    {
                        PathGeometry g = new PathGeometry();
                        PathFigure f = new PathFigure();
                        f.IsClosed = false;
                        bool isDataEvents = false;
                        bool firstTimeRound = true;

                        int pointCount = series.LineSeries.Points.Count;

                        Point lastPoint = new Point(0, 0);
                        Point lastPoint2 = new Point(0, 0);
                        Point lastPoint3 = new Point(0, 0);
                        for (int i = 0; i < pointCount; i++)
                        {
                            // isDataEvents is recomputed for each sample. A sample is an event
                            // when its entry in Events, converted to an integer, is at least 1.
                            // Events is indexed like the points, so it needs an entry for every
                            // index reached.
                            isDataEvents = false;
                            Point pt;
                            Point point = new Point(i * m_frequency, series.LineSeries.Points[i].Y);
                            if (Convert.ToInt32(series.Events[i]) >= 1) isDataEvents = true;
                            // The drawn range is padded by five samples on each side of the
                            // window, so the path runs past both plot edges instead of stopping at
                            // the first and last visible samples. For example, frequency 1, Xmin
                            // 10 and Xmax 20 draw indices 5 to 25.
                            double beforeStart = m_cs2Y.Xmin - 5 * m_frequency;
                            double afterStart = m_cs2Y.Xmax + 5 * m_frequency;

                            if (point.X > afterStart)
                            {
                                break;
                            }

                            if (point.X >= beforeStart)
                            {
                                // Right-axis series are scaled against the second Y axis and all
                                // others against the first. Both normalisers map the shared X
                                // range.
                                pt = series.IsY2Data ? m_cs2Y.NormalizePoint2Y(point) : m_cs2Y.NormalizePoint(point);
                                // The first sample in range only starts the figure. It is not
                                // added as a segment, is not pushed into the lastPoint history and
                                // gets no symbol, but it still gets an event circle.
                                if (firstTimeRound)
                                {
                                    firstTimeRound = false;
                                    f.StartPoint = pt;
                                    if (IsEvents)
                                    {
                                        if (isDataEvents) context.DrawEllipse(series.LineSeries.Stroke, m_linePen, pt, 5, 5);
                                    }
                                }
                                else
                                {
                                    // A point is skipped when its pixel Y equals the Y of any of
                                    // the last three kept points and it lies within one pixel in X
                                    // of the oldest of them, lastPoint3. This thins runs of equal
                                    // values crowded into the same pixel column. For example, kept
                                    // X values 100.2, 100.5 and 100.8 at Y 50 make a new point at
                                    // X 101.0, Y 50 a skip, because 101.0 − 100.2 = 0.8. The
                                    // history starts at (0,0).
                                    if ((pt.Y == lastPoint.Y | pt.Y == lastPoint2.Y | pt.Y == lastPoint3.Y) && Math.Abs(pt.X - lastPoint3.X) < 1)
                                    {
                                        // A skipped point still gets its event circle, so events
                                        // are never hidden by the thinning, but it gets no symbol.
                                        if (IsEvents)
                                        {
                                            if (isDataEvents) context.DrawEllipse(series.LineSeries.Stroke, m_linePen, pt, 5, 5);
                                        }
                                    }
                                    else
                                    {
                                        f.Segments.Add(new LineSegment(pt, true));
                                        // The history is shifted only when a segment is added.
                                        // Skipped points therefore never become lastPoint, and the
                                        // one-pixel test keeps measuring from the oldest kept
                                        // point.
                                        lastPoint3 = lastPoint2;
                                        lastPoint2 = lastPoint;
                                        lastPoint = pt;
                                        if (IsSymbols)
                                        {
                                            // Symbols have radius 2 and event markers radius 5.
                                            // With both options on, an event sample shows a small
                                            // dot inside a larger circle.
                                            context.DrawEllipse(series.LineSeries.Stroke, m_linePen, pt, 2, 2);
                                        }

                                        if (IsEvents)
                                        {
                                            if (isDataEvents) context.DrawEllipse(series.LineSeries.Stroke, m_linePen, pt, 5, 5);
                                        }
                                    }
                                }
                            }
                        }
                        // The path is an open figure (IsClosed is false) drawn with no fill, so
                        // only the stroke appears. Freezing makes the geometry read-only once it
                        // has been built.
                        g.Figures.Add(f);
                        if (g.CanFreeze)
                        {
                            g.Freeze();
                        }
                        context.DrawGeometry(null, m_linePen, g);
                    }
                }
                // The dictionary is published after every series, and the same object is stored
                // each time. After the last series it holds the name and visibility of all of
                // them.
                try
                {
                    Application.Current.Properties.Add((int)Enumerators.ChartPropertyEnum.SeriesDictionary, tempDictionary);
                }
                catch
                {
                    Application.Current.Properties[(int)Enumerators.ChartPropertyEnum.SeriesDictionary] = tempDictionary;
                }
                counter++;
            }
        }

        /// <summary>
        /// Draws each visible series as a canvas Polyline through all of its samples, with no
        /// window clipping, and adds a symbol per point. Unlike AddVisualLines, the line goes onto
        /// ChartCanvas, not the visual drawing surface.
        /// </summary>
        public override void AddLines()
        {
            int counter = 0;
            foreach (DataSeries2Y series in DataList)
            {
                // Hidden series are skipped before counter advances. Default names here are
                // numbered among visible series only, for example the second visible series
                // becomes "DataSeries1".
                if (!series.Visible) continue;


                if (series.SeriesName == "Default Name")
                {
                    series.SeriesName = "DataSeries" + counter.ToString();
                }

                series.AddLinePattern();
                Polyline line = new Polyline();
                line.Stroke = series.LineSeries.Stroke;
                line.StrokeThickness = series.LineSeries.StrokeThickness;
                int start = 0;
                int end = series.LineSeries.Points.Count;
                int counter2 = 0;
                for (int i = start; i < end; i++)
                {
                    // X is again index × frequency. counter2 runs in step with i, because the loop
                    // starts at 0, so line.Points[counter2++] is the point just added.
                    Point pt = new Point(counter2 * m_frequency, series.LineSeries.Points[i].Y);
                    if (series.IsY2Data) line.Points.Add(m_cs2Y.NormalizePoint2Y(pt));
                    else line.Points.Add(m_cs2Y.NormalizePoint(pt));
                    series.Symbols.AddSymbol(m_cs2Y.ChartCanvas, line.Points[counter2++]);
                }

                // DataStart records how many children the canvas had just before the first visible
                // series line was added. This is the index at which the series polylines begin.
                if (counter == 0) m_parent.DataStart = m_cs2Y.ChartCanvas.Children.Count;
                m_cs2Y.ChartCanvas.Children.Add(line);
                counter++;
            }
        }


        // with ordinary/non-visual drawing surface
        public override void AddAlarms()
        {
            // Each series can contribute up to eight horizontal alarm lines: first- and
            // second-level, low and high, for the left axis and the right axis. A line is drawn
            // only when the alarm is set and its visible flag is on.
            foreach (DataSeries2Y series in DataList)
            {
                if (series.IsLowAlarm && series.IsLowAlarmVisible)
                {
                    Line lowLine = new Line();
                    lowLine.Stroke = series.LowAlarmColor;
                    lowLine.StrokeThickness = series.LowAlarmThickness;

                    AddAlarmPattern(lowLine, series.LowAlarmPattern);
                    AddAlarmLine(lowLine, series.LowAlarm);
                }

                if (series.IsHighAlarm && series.IsHighAlarmVisible)
                {
                    Line highLine = new Line();
                    highLine.Stroke = series.HighAlarmColor;
                    highLine.StrokeThickness = series.HighAlarmThickness;

                    AddAlarmPattern(highLine, series.HighAlarmPattern);
                    AddAlarmLine(highLine, series.HighAlarm);
                }

                // Second-level left-axis alarm lines are always green. The other six kinds take
                // their colour from the series.
                if (series.IsLowAlarm2 && series.IsLowAlarmVisible2)
                {
                    Line lowLine2 = new Line();
                    lowLine2.Stroke = Brushes.Green;
                    lowLine2.StrokeThickness = series.LowAlarmThickness2;

                    AddAlarmPattern(lowLine2, series.LowAlarmPattern2);
                    AddAlarmLine(lowLine2, series.LowAlarm2);
                }

                if (series.IsHighAlarm2 && series.IsHighAlarmVisible2)
                {
                    Line highLine2 = new Line();
                    highLine2.Stroke = Brushes.Green;
                    highLine2.StrokeThickness = series.HighAlarmThickness2;

                    AddAlarmPattern(highLine2, series.HighAlarmPattern2);
                    AddAlarmLine(highLine2, series.HighAlarm2);
                }


                // Right-axis alarms go through AddY2AlarmLine, so their value is placed on the
                // second Y axis scale.
                if (series.IsY2LowAlarm && series.IsY2LowAlarmVisible)
                {
                    Line lowLine = new Line();
                    lowLine.Stroke = series.Y2LowAlarmColor;
                    lowLine.StrokeThickness = series.Y2LowAlarmThickness;

                    AddAlarmPattern(lowLine, series.Y2LowAlarmPattern);
                    AddY2AlarmLine(lowLine, series.Y2LowAlarm);
                }

                if (series.IsY2HighAlarm && series.IsY2HighAlarmVisible)
                {
                    Line highLine = new Line();
                    highLine.Stroke = series.Y2HighAlarmColor;
                    highLine.StrokeThickness = series.Y2HighAlarmThickness;

                    AddAlarmPattern(highLine, series.Y2HighAlarmPattern);
                    AddY2AlarmLine(highLine, series.Y2HighAlarm);
                }

                if (series.IsY2LowAlarm2 && series.IsY2LowAlarmVisible2)
                {
                    Line lowLine2 = new Line();
                    lowLine2.Stroke = series.Y2LowAlarmColor2;
                    lowLine2.StrokeThickness = series.Y2LowAlarmThickness2;

                    AddAlarmPattern(lowLine2, series.Y2LowAlarmPattern2);
                    AddY2AlarmLine(lowLine2, series.Y2LowAlarm2);
                }

                if (series.IsY2HighAlarm2 && series.IsY2HighAlarmVisible2)
                {
                    Line highLine2 = new Line();
                    highLine2.Stroke = series.Y2HighAlarmColor2;
                    highLine2.StrokeThickness = series.Y2HighAlarmThickness2;

                    AddAlarmPattern(highLine2, series.Y2HighAlarmPattern2);
                    AddY2AlarmLine(highLine2, series.Y2HighAlarm2);
                }
            }
        }

        /// <summary>
        /// Gives the line a dash pattern for the five named patterns. StrokeDashArray entries are
        /// multiples of the stroke thickness, so Dash {7, 3} at thickness 2 draws 14-pixel dashes
        /// with 6-pixel gaps. Any other pattern value leaves the dash array unset, which draws a
        /// solid line.
        /// </summary>
        private void AddAlarmPattern(Line line, LinePatternEnum pattern)
        {
            switch (pattern)
            {
                case LinePatternEnum.Dash:
                    line.StrokeDashArray = new DoubleCollection(new double[] { 7, 3 });
                    break;
                case LinePatternEnum.Dash2:
                    line.StrokeDashArray = new DoubleCollection(new double[] { 5, 3 });
                    break;
                case LinePatternEnum.Dot:
                    line.StrokeDashArray = new DoubleCollection(new double[] { 1, 2 });
                    break;
                case LinePatternEnum.DashDot:
                    line.StrokeDashArray = new DoubleCollection(new double[] { 7, 4, 2, 4 });
                    break;
                case LinePatternEnum.DashDot2:
                    line.StrokeDashArray = new DoubleCollection(new double[] { 5, 4, 3, 4 });
                    break;
            }
        }

        /// <summary>
        /// Places a horizontal line at the given alarm value across the full current X window, from
        /// Xmin to Xmax, using left-axis scaling, and adds it to the canvas. Each end is normalised
        /// separately for X and for Y.
        /// </summary>
        private void AddAlarmLine(Line line, double value)
        {
            line.X1 = m_cs2Y.NormalizePoint(new Point(m_cs2Y.Xmin, value)).X;
            line.Y1 = m_cs2Y.NormalizePoint(new Point(m_cs2Y.Xmin, value)).Y;
            line.X2 = m_cs2Y.NormalizePoint(new Point(m_cs2Y.Xmax, value)).X;
            line.Y2 = m_cs2Y.NormalizePoint(new Point(m_cs2Y.Xmax, value)).Y;
            m_cs2Y.ChartCanvas.Children.Add(line);
        }

        /// <summary>
        /// Does the same as AddAlarmLine but scales the value on the second Y axis, so right-axis
        /// limits line up with right-axis data.
        /// </summary>
        private void AddY2AlarmLine(Line line, double value)
        {
            line.X1 = m_cs2Y.NormalizePoint2Y(new Point(m_cs2Y.Xmin, value)).X;
            line.Y1 = m_cs2Y.NormalizePoint2Y(new Point(m_cs2Y.Xmin, value)).Y;
            line.X2 = m_cs2Y.NormalizePoint2Y(new Point(m_cs2Y.Xmax, value)).X;
            line.Y2 = m_cs2Y.NormalizePoint2Y(new Point(m_cs2Y.Xmax, value)).Y;
            m_cs2Y.ChartCanvas.Children.Add(line);
        }

        /// <summary>
        /// Maps the window sample count to a step size using strict greater-than thresholds. For
        /// example, 2500 samples give 2, exactly 2000 gives 1, and exactly 50000 gives 45, because
        /// it exceeds 45000 but not 50000. Only counts above 50000 give 51.
        /// </summary>
        private int CalculateFilter(int pointCount)
        {
            int filter = 1;
            if (m_zoomCount > 50000) filter = 51;
            else if (m_zoomCount > 45000) filter = 45;
            else if (m_zoomCount > 40000) filter = 41;
            else if (m_zoomCount > 35000) filter = 35;
            else if (m_zoomCount > 30000) filter = 31;
            else if (m_zoomCount > 25000) filter = 25;
            else if (m_zoomCount > 20000) filter = 21;
            else if (m_zoomCount > 15000) filter = 15;
            else if (m_zoomCount > 10000) filter = 11;
            else if (m_zoomCount > 5000) filter = 5;
            else if (m_zoomCount > 3000) filter = 3;
            else if (m_zoomCount > 2000) filter = 2;
            return filter;
        }
    }
}
