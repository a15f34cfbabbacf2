/*
 * Stores the styling, visibility and alarm-threshold settings of one chart line, and turns the
 * line style into stroke settings on a WPF Polyline. DataSeries owns a DrawingVisual, a Polyline
 * and an untyped event list. AddLinePattern copies LineColor, LineThickness and LinePattern onto
 * the Polyline, so it must run again after any of them changes. DataSeries2Y adds an IsY2Data flag
 * and four more alarm setting groups with their own defaults. AlarmTag bundles one DataSeries2Y
 * with an AlarmVisibleEvent in two public fields.
 */
using LineCharts.Models;
using System.Collections;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Chart2DControl.Models
{
    public class DataSeries
    {
        /// <summary>
        /// Created once per series and exposed only through the get-only VisualLine, so every
        /// caller works with this same instance.
        /// </summary>
        private DrawingVisual visualLine = new DrawingVisual();
        /// <summary>
        /// AddLinePattern styles whichever Polyline this field holds at the moment it is called.
        /// </summary>
        private Polyline lineSeries = new Polyline();
        /// <summary>
        /// Untyped list, so nothing checks the type of the elements added to it.
        /// </summary>
        private ArrayList events = new ArrayList();
        /// <summary>
        /// Holds null until the constructor assigns Black through LineColor.
        /// </summary>
        private Brush lineColor;
        private Symbols symbols;
        private double lineThickness = 1;
        private LinePatternEnum linePattern = LinePatternEnum.Solid;
        private string seriesName = "Default Name";
        private bool visible = true;

        /// <summary>
        /// Every alarm group starts switched off, with a threshold of 0, thickness 1 and pattern
        /// None. The first low and high groups default to red and the second groups to green. Both
        /// low groups share the name "Low Alarm" and both high groups share "High Alarm", so
        /// callers that need to tell them apart must set the names themselves.
        /// </summary>
        public DataSeries()
        {
            LineColor = Brushes.Black;

            symbols = new Symbols();

            IsLowAlarmVisible = true;
            IsLowAlarm = false;
            LowAlarmName = "Low Alarm";
            LowAlarm = 0;
            LowAlarmThickness = 1;
            LowAlarmColor = Brushes.Red;
            LowAlarmPattern = LinePatternEnum.None;

            IsHighAlarmVisible = true;
            IsHighAlarm = false;
            HighAlarmName = "High Alarm";
            HighAlarm = 0;
            HighAlarmThickness = 1;
            HighAlarmColor = Brushes.Red;
            HighAlarmPattern = LinePatternEnum.None;

            IsLowAlarmVisible2 = true;
            IsLowAlarm2 = false;
            LowAlarmName2 = "Low Alarm";
            LowAlarm2 = 0;
            LowAlarmThickness2 = 1;
            LowAlarmColor2 = Brushes.Green;
            LowAlarmPattern2 = LinePatternEnum.None;

            IsHighAlarmVisible2 = true;
            IsHighAlarm2 = false;
            HighAlarmName2 = "High Alarm";
            HighAlarm2 = 0;
            HighAlarmThickness2 = 1;
            HighAlarmColor2 = Brushes.Green;
            HighAlarmPattern2 = LinePatternEnum.None;
        }


        /// <summary>
        /// Has no setter, so the DrawingVisual created with the series is never replaced.
        /// </summary>
        public DrawingVisual VisualLine
        {
            get { return visualLine; }
        }
        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }
        public Symbols Symbols
        {
            get { return symbols; }
            set { symbols = value; }
        }
        public Brush LineColor
        {
            get { return lineColor; }
            set { lineColor = value; }
        }
        /// <summary>
        /// Assigning a new Polyline drops the stroke settings from earlier AddLinePattern calls,
        /// because those were written to the old instance; call AddLinePattern again afterwards.
        /// </summary>
        public Polyline LineSeries
        {
            get { return lineSeries; }
            set { lineSeries = value; }
        }
        /// <summary>
        /// The setter accepts any list, including null, and Events then returns exactly that value.
        /// </summary>
        public ArrayList Events
        {
            get { return events; }
            set { events = value; }
        }
        public double LineThickness
        {
            get { return lineThickness; }
            set { lineThickness = value; }
        }
        public LinePatternEnum LinePattern
        {
            get { return linePattern; }
            set { linePattern = value; }
        }
        public string SeriesName
        {
            get { return seriesName; }
            set { seriesName = value; }
        }
        /// <summary>
        /// Reads LineColor, LineThickness and LinePattern at call time and writes them to the
        /// current LineSeries. Later changes to these properties have no effect on the line until
        /// this method is called again.
        /// </summary>
        public void AddLinePattern()
        {
            LineSeries.Stroke = LineColor;
            LineSeries.StrokeThickness = LineThickness;

            // Only Stroke, StrokeThickness and StrokeDashArray are written here, and only for the
            // listed patterns. The dash array is cleared first, so Solid and unknown values fall to
            // default and draw a solid line.
            LineSeries.StrokeDashArray = new DoubleCollection();
            switch (LinePattern)
            {
                case LinePatternEnum.Dash:
                    // WPF measures dash lengths in multiples of StrokeThickness. With
                    // LineThickness 2, for example, {4, 3} draws 8 units of line and leaves a 6
                    // unit gap.
                    LineSeries.StrokeDashArray = new DoubleCollection(new double[] { 4, 3 });
                    break;
                case LinePatternEnum.Dash2:
                    LineSeries.StrokeDashArray = new DoubleCollection(new double[] { 5, 3 });
                    break;
                case LinePatternEnum.Dot:
                    LineSeries.StrokeDashArray = new DoubleCollection(new double[] { 1, 2 });
                    break;
                case LinePatternEnum.DashDot:
                    // The four values repeat as a dash of 4, a gap of 2, a dot of 1 and a gap of
                    // 2, each scaled by the stroke thickness.
                    LineSeries.StrokeDashArray = new DoubleCollection(new double[] { 4, 2, 1, 2 });
                    break;
                case LinePatternEnum.DashDot2:
                    LineSeries.StrokeDashArray = new DoubleCollection(new double[] { 5, 2, 3, 2 });
                    break;
                // None hides the line by overwriting the Stroke that was just copied from
                // LineColor, and it leaves the dash array empty. LineColor itself is not changed,
                // so setting another pattern and calling this method again brings the colour back.
                case LinePatternEnum.None:
                    LineSeries.Stroke = Brushes.Transparent;
                    break;
                default:
                    break;
            }
        }

        #region ----- Series Alarm Setting -----
        /// <summary>
        /// Four groups of seven settings each. This class only stores them: neither AddLinePattern
        /// nor any other member here reads them.
        /// </summary>
        public bool IsLowAlarmVisible { get; set; }
        public bool IsLowAlarm { get; set; }
        public string LowAlarmName { get; set; }
        public double LowAlarm { get; set; }
        public double LowAlarmThickness { get; set; }
        public Brush LowAlarmColor { get; set; }
        public LinePatternEnum LowAlarmPattern { get; set; }

        public bool IsLowAlarmVisible2 { get; set; }
        public bool IsLowAlarm2 { get; set; }
        public string LowAlarmName2 { get; set; }
        public double LowAlarm2 { get; set; }
        public double LowAlarmThickness2 { get; set; }
        public Brush LowAlarmColor2 { get; set; }
        public LinePatternEnum LowAlarmPattern2 { get; set; }

        public bool IsHighAlarmVisible { get; set; }
        public bool IsHighAlarm { get; set; }
        public string HighAlarmName { get; set; }
        public double HighAlarm { get; set; }
        public double HighAlarmThickness { get; set; }
        public Brush HighAlarmColor { get; set; }
        public LinePatternEnum HighAlarmPattern { get; set; }

        public bool IsHighAlarmVisible2 { get; set; }
        public bool IsHighAlarm2 { get; set; }
        public string HighAlarmName2 { get; set; }
        public double HighAlarm2 { get; set; }
        public double HighAlarmThickness2 { get; set; }
        public Brush HighAlarmColor2 { get; set; }
        public LinePatternEnum HighAlarmPattern2 { get; set; }
        #endregion
    }

    /// <summary>
    /// Adds an IsY2Data flag and four more alarm groups, each named with a Y2 prefix, on top of the
    /// groups inherited from DataSeries.
    /// </summary>
    public class DataSeries2Y : DataSeries
    {
        /// <summary>
        /// False by default, so a new DataSeries2Y is not flagged as Y2 data until a caller sets
        /// IsY2Data.
        /// </summary>
        private bool m_isY2Data = false;

        public bool IsY2Data
        {
            get { return m_isY2Data; }
            set { m_isY2Data = value; }
        }

        /// <summary>
        /// The DataSeries constructor runs first, so the inherited line colour, symbols and alarm
        /// groups already hold their defaults. The Y2 groups below repeat those defaults: switched
        /// off, threshold 0, thickness 1, pattern None, red for the first groups and green for the
        /// second.
        /// </summary>
        public DataSeries2Y()
        {
            IsY2LowAlarmVisible = true;
            IsY2LowAlarm = false;
            Y2LowAlarmName = "Low Alarm";
            Y2LowAlarm = 0;
            Y2LowAlarmThickness = 1;
            Y2LowAlarmColor = Brushes.Red;
            Y2LowAlarmPattern = LinePatternEnum.None;

            IsY2HighAlarmVisible = true;
            IsY2HighAlarm = false;
            Y2HighAlarmName = "High Alarm";
            Y2HighAlarm = 0;
            Y2HighAlarmThickness = 1;
            Y2HighAlarmColor = Brushes.Red;
            Y2HighAlarmPattern = LinePatternEnum.None;

            IsY2LowAlarmVisible2 = true;
            IsY2LowAlarm2 = false;
            Y2LowAlarmName2 = "Low Alarm";
            Y2LowAlarm2 = 0;
            Y2LowAlarmThickness2 = 1;
            Y2LowAlarmColor2 = Brushes.Green;
            Y2LowAlarmPattern2 = LinePatternEnum.None;

            IsY2HighAlarmVisible2 = true;
            IsY2HighAlarm2 = false;
            Y2HighAlarmName2 = "High Alarm";
            Y2HighAlarm2 = 0;
            Y2HighAlarmThickness2 = 1;
            Y2HighAlarmColor2 = Brushes.Green;
            Y2HighAlarmPattern2 = LinePatternEnum.None;
        }

        #region ----- Series Alarm Setting -----
        public bool IsY2LowAlarmVisible { get; set; }
        public bool IsY2LowAlarm { get; set; }
        public string Y2LowAlarmName { get; set; }
        public double Y2LowAlarm { get; set; }
        public double Y2LowAlarmThickness { get; set; }
        public Brush Y2LowAlarmColor { get; set; }
        public LinePatternEnum Y2LowAlarmPattern { get; set; }

        public bool IsY2LowAlarmVisible2 { get; set; }
        public bool IsY2LowAlarm2 { get; set; }
        public string Y2LowAlarmName2 { get; set; }
        public double Y2LowAlarm2 { get; set; }
        public double Y2LowAlarmThickness2 { get; set; }
        public Brush Y2LowAlarmColor2 { get; set; }
        public LinePatternEnum Y2LowAlarmPattern2 { get; set; }

        public bool IsY2HighAlarmVisible { get; set; }
        public bool IsY2HighAlarm { get; set; }
        public string Y2HighAlarmName { get; set; }
        public double Y2HighAlarm { get; set; }
        public double Y2HighAlarmThickness { get; set; }
        public Brush Y2HighAlarmColor { get; set; }
        public LinePatternEnum Y2HighAlarmPattern { get; set; }

        public bool IsY2HighAlarmVisible2 { get; set; }
        public bool IsY2HighAlarm2 { get; set; }
        public string Y2HighAlarmName2 { get; set; }
        public double Y2HighAlarm2 { get; set; }
        public double Y2HighAlarmThickness2 { get; set; }
        public Brush Y2HighAlarmColor2 { get; set; }
        public LinePatternEnum Y2HighAlarmPattern2 { get; set; }
        #endregion
    }

    /// <summary>
    /// Stores the two references it is given, with no null check, and exposes them as public fields
    /// that callers can overwrite.
    /// </summary>
    public class AlarmTag
    {
        public DataSeries2Y ds;
        public AlarmVisibleEvent ae;

        public AlarmTag(DataSeries2Y ds, AlarmVisibleEvent ae)
        {
            this.ds = ds;
            this.ae = ae;
        }
    }
}
