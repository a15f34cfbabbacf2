/*
 * Lays out and draws the frame, gridlines, tick marks and axis labels of a WPF chart whose X
 * values are seconds counted from the data collection's StartTime, with a left Y axis and an
 * optional right Y2 axis. AddChartStyle must run first: it measures the Y and Y2 label widths to
 * fix the left and right margins, places and sizes ChartCanvas inside TextCanvas, picks tick
 * spacings and first and last tick indices, and fills in the title and axis-label text blocks.
 * DrawChartStyle then reads that stored state to add the frame rectangle, X ticks with time labels
 * aligned to clock or calendar boundaries, Y and Y2 ticks with numeric labels, and the
 * collection's alarms. Lines go on ChartCanvas and text on TextCanvas. Fields such as m_pt, m_dx,
 * m_dy, m_size, m_offset and m_previousText are scratch values shared between methods, so the
 * order of calls matters.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Documents;
using System.Threading;
using System.Globalization;

namespace Chart2DControl.Models
{
    /// <summary>
    /// Data ranges come from the base class's Xmin/Xmax, Ymin/Ymax and Y2Min/Y2Max, and data points
    /// are mapped to ChartCanvas pixels through its NormalizePoint and NormalizePoint2Y.
    /// </summary>
    public class ChartStyleGridlines2Y : ChartStyle2Y
    {
        public enum GridlinePatternEnum
        {
            /// <summary>
            /// Numbering starts at 1, so the default value 0 matches no member; AddLinePattern's
            /// switch then sets no dash array and the gridline is drawn solid.
            /// </summary>
            Solid=1, 
            Dash, 
            Dot, 
            DashDot
        } 

        protected Brush m_gridlineColor = Brushes.DarkRed;
        protected GridlinePatternEnum m_gridlinePattern = GridlinePatternEnum.Dot;

        /// <summary>
        /// The single line that AddLinePattern styles; every caller assigns a fresh Line here
        /// before calling it, so one gridline's dash array never carries over to the next.
        /// </summary>
        protected Line m_gridline = null;
        protected Line m_tick = null;
        protected System.Windows.Controls.TextBlock m_tb = null;
        protected DataCollection2Y m_dc = null;

        /// <summary>
        /// Outer canvas that holds every text label and inside which ChartCanvas is positioned by
        /// the computed left and bottom offsets.
        /// </summary>
        protected Canvas m_textCanvas;
        protected ImageBrush m_textCanvasBackground;
        protected ImageBrush m_chartCanvasBackground;

        /// <summary>
        /// Replaced by DetermineXAxisFormat on each X-axis draw, unless it is None, which turns X
        /// labels off entirely.
        /// </summary>
        protected XAxisFormatEnum m_xFormat = XAxisFormatEnum.Auto;
        
        /// <summary>
        /// Scratch point and measured text size, reused by many methods; SetCanvasSize reads the
        /// m_size left by the last label measured in DetermineLeftOffset.
        /// </summary>
        protected Point m_pt;
        protected Size m_size;
        protected String m_title;
        protected String m_xLabel;
        /// <summary>
        /// Current X position in seconds from StartTime; FormatXAxisDays can overwrite it to snap a
        /// tick to midnight.
        /// </summary>
        protected double m_dx;
        protected String m_yLabel;
        protected double m_dy;

        protected Boolean m_isYGrid = false;
        protected Boolean m_isXMajorTickMarks = true;
        protected Boolean m_isXMinorTickMarks = false;
       

        protected double m_xMajorTick = 10.0, m_xMinorTick = 2.0;
        /// <summary>
        /// Widest label width in pixels, shared as scratch by DetermineRightOffset and
        /// DetermineLeftOffset; each resets it to 0 before measuring.
        /// </summary>
        protected double m_offset;
        protected Boolean m_isXGrid = false;
        protected Boolean m_isYMajorTickMarks = true;
        protected Boolean m_isYMinorTickMarks = false;
        protected double m_yMajorTick = 10.0, m_yMinorTick = 2.0;
        /// <summary>
        /// Pixel margins between TextCanvas and ChartCanvas; left and right are recomputed from
        /// label widths by AddChartStyle.
        /// </summary>
        protected double m_leftOffset=20, m_bottomOffset=32, m_rightOffset= 10;
        /// <summary>
        /// Tick indices: tick i of the X axis lies at i * m_xTick + m_xTickOffset seconds on the
        /// linear path, or i steps of whole months past the first aligned date on the month path.
        /// </summary>
        protected int m_xStart, m_xEnd;
        protected double m_xTick;
        protected double m_xScale;
        protected double m_xSpacing;
        /// <summary>
        /// Target pixel gap between gridlines; dividing it by a pixels-per-unit scale gives the
        /// data spacing handed to the spacing helpers.
        /// </summary>
        protected double m_optimalXSpacing = 100;
        /// <summary>
        /// Seconds from StartTime to the first tick boundary, so gridlines sit on clock or calendar
        /// boundaries rather than at the data start.
        /// </summary>
        protected double m_xTickOffset;
        protected long m_yStart, m_yEnd;
        protected double m_yTick;
        protected double m_yScale;
        protected double m_ySpacing;
        protected double m_optimalYSpacing = 60;
        protected long m_y2Start, m_y2End;
        protected double m_y2Tick;
        protected double m_y2Scale;
        protected double m_y2Spacing;
        protected double m_optimalY2Spacing = 80;
        /// <summary>
        /// Date and text of the last label produced; a formatter blanks a label whose text equals
        /// the previous one, so consecutive ticks never repeat text.
        /// </summary>
        private DateTime m_previousDate;
        private string m_previousText = "";
        /// <summary>
        /// Gridlines and tick marks are added only when this is true; text labels are added either
        /// way.
        /// </summary>
        private Boolean m_isBitmap;
        /// <summary>
        /// Minimum number of decimals for Y and Y2 labels; more are used when the tick step itself
        /// needs them.
        /// </summary>
        private int m_noDecimals;


        /// <summary>
        /// Must be set before AddChartStyle: StartTime, IsY2Axis and AddAlarms are all read from
        /// it.
        /// </summary>
        public DataCollection2Y DataCollection
        {
            get { return m_dc; }
            set { m_dc = value; }
        }

        public string Title
        {
            get { return m_title; }
            set { m_title = value; }
        }

        public int noDecimals
        {
            get { return m_noDecimals; }
            set { m_noDecimals = value; }
        }

        public string XLabel
        {
            get { return m_xLabel; }
            set { m_xLabel = value; }
        }

        public string YLabel
        {
            get { return m_yLabel; }
            set { m_yLabel = value; }
        }

        public GridlinePatternEnum GridlinePattern
        {
            get { return m_gridlinePattern; }
            set { m_gridlinePattern = value; }
        }

        public XAxisFormatEnum XAxisFormat
        {
            get { return m_xFormat; }
            set { m_xFormat = value; }
        }

        public double XMajorTick
        {
            get { return m_xMajorTick; }
            set { m_xMajorTick = value; }
        }

        public double XMinorTick
        {
            get { return m_xMinorTick; }
            set { m_xMinorTick = value; }
        }

        public double YMajorTick
        {
            get { return m_yMajorTick; }
            set { m_yMajorTick = value; }
        }

        public double YMinorTick
        {
            get { return m_yMinorTick; }
            set { m_yMinorTick = value; }
        }

        public Brush GridlineColor
        {
            get { return m_gridlineColor; }
            set { m_gridlineColor = value; }
        }

        /// <summary>
        /// Must be set before AddChartStyle; its ActualWidth/ActualHeight are used when positive,
        /// otherwise its Width/Height.
        /// </summary>
        public Canvas TextCanvas
        {
            get { return m_textCanvas; }
            set { m_textCanvas = value; }
        }

        public ImageBrush ChartCanvasBackground
        {
            get { return m_chartCanvasBackground; }
            set { m_chartCanvasBackground = value; }
        }

        public ImageBrush TextCanvasBackground
        {
            get { return m_textCanvasBackground; }
            set { m_textCanvasBackground = value; }
        }
        #region    XIsGrid

        public Boolean IsYGrid
        {
            get { return m_isYGrid; }
            set { m_isYGrid = value; }
        }

        public Boolean IsXGrid
        {
            get { return m_isXGrid; }
            set { m_isXGrid = value; }
        }
        #endregion

        public Boolean IsXMajorTickMarks
        {
            get { return m_isXMajorTickMarks; }
            set { m_isXMajorTickMarks = value; }
        }

        public Boolean IsXMinorTickMarks
        {
            get { return m_isXMinorTickMarks; }
            set { m_isXMinorTickMarks = value; }
        }

        public Boolean IsYMajorTickMarks
        {
            get { return m_isYMajorTickMarks; }
            set { m_isYMajorTickMarks = value; }
        }

        public Boolean IsYMinorTickMarks
        {
            get { return m_isYMinorTickMarks; }
            set { m_isYMinorTickMarks = value; }
        }

        public Boolean IsBitmap
        {
            get { return m_isBitmap; }
            set { m_isBitmap = value; }
        }

        public ChartStyleGridlines2Y()
        {
            // Title and label strings start empty so SetChartLabels assigns empty text rather than
            // null.
            m_pt = new Point(); m_tick = new Line(); m_gridline = new Line(); m_tb = new System.Windows.Controls.TextBlock();
            m_size = new Size(); m_title = ""; m_xLabel = ""; m_yLabel = ""; 
        }

        /// <summary>
        /// Layout pass: computes margins, canvas size and tick spacing, draws the frame and sets
        /// label texts; DrawChartStyle depends on the state it leaves behind.
        /// </summary>
        public void AddChartStyle(System.Windows.Controls.TextBlock tbTitle, System.Windows.Controls.TextBlock tbXLabel,
                                System.Windows.Controls.TextBlock tbYLabel, System.Windows.Controls.TextBlock tbY2Label)
        {
            try
            {
                // Runs before DetermineLeftOffset because the left pass subtracts m_rightOffset
                // when working out the usable X width.
                DetermineRightOffset();

                DetermineLeftOffset();

                // Must come before CalculateOptimalSpacing, which scales to the ChartCanvas size
                // set here.
                SetCanvasSize();

                CalculateOptimalSpacing();

                DrawChartRectangle();

                SetChartLabels(tbTitle, tbXLabel, tbYLabel, tbY2Label);
            }
            catch (Exception e)
            {
                // Any exception is only written to the console, so a failure part way leaves the
                // layout fields as far as they were computed.
                Console.WriteLine("Error creating chart: " + e.Message);
            }
        }

        /// <summary>
        /// Drawing pass, to be called after AddChartStyle so that offsets, tick steps and start and
        /// end indices are filled in.
        /// </summary>
        public void DrawChartStyle(System.Windows.Controls.TextBlock tbTitle, System.Windows.Controls.TextBlock tbXLabel,
                                System.Windows.Controls.TextBlock tbYLabel, System.Windows.Controls.TextBlock tbY2Label)
        {
            try
            {
                DrawChartRectangle();

                CreateXAxisTickMarks();

                CreateYAxisTickMarks();

                CreateY2AxisTickMarks();

                // Alarms are added last, after the axes, by the data collection itself.
                m_dc.AddAlarms();
            }
            catch (Exception e)
            {
                Console.WriteLine("Error drawing chart: " + e.Message);
            }
        }

        /// <summary>
        /// Sets m_rightOffset to the width needed by the Y2 labels, found by formatting every Y2
        /// tick value and measuring its text block.
        /// </summary>
        private void DetermineRightOffset()
        {
            if (!m_dc.IsY2Axis)
            {
                // Without a Y2 axis a fixed 28-pixel right margin is used and no Y2 tick values
                // are computed.
                m_rightOffset = 28.0;
                return;
            }

            // Scale is reset so that, when Y2Min equals Y2Max, it stays 0 and the spacing below
            // becomes positive infinity.
            m_y2Spacing = 0.0;
            m_y2Scale = 0.0;
            int ns = 0;

            double oldOffset = 30.0;
            m_offset = 0.0;
            double tbh = (TextCanvas.ActualHeight > 0.0) ? TextCanvas.ActualHeight : TextCanvas.Height;
            // m_offset only grows inside the loop and is the same on each pass, while oldOffset
            // walks toward it by 0.5; if the widest label is 24 px, oldOffset steps 30, 29.5 … 25,
            // and the loop stops once the two are within 1 px.
            while (Math.Abs(m_offset - oldOffset) > 1.0)
            {
                if (Y2Min != Y2Max)
                    m_y2Scale = (double)tbh / (Y2Max - Y2Min);
                // Converts the target 80-pixel gap into Y2 data units; the scale spans the full
                // text-canvas height.
                m_y2Spacing = m_optimalY2Spacing / m_y2Scale;

                m_y2Tick = OptimalSpacing(m_y2Spacing);
                m_y2Start = (long)Math.Ceiling(Y2Min / m_y2Tick);
                m_y2End = (long)Math.Floor(Y2Max / m_y2Tick);

                // Counts the decimals the tick step needs: a step of 0.25 formats as "0.25", the
                // separator is at index 1, giving 4 - 1 - 1 = 2 decimals; with noDecimals set to
                // 3, 3 are used instead.
                string t = m_y2Tick.ToString("0.######################");
                int p = t.IndexOf(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                int noDecimals = (p == -1) ? 0 : t.Length - p - 1;
                if (noDecimals < this.noDecimals) noDecimals = this.noDecimals;

                for (long i = m_y2Start; i <= m_y2End; ++i)
                {
                    m_dy = i * m_y2Tick;
                    m_pt = NormalizePoint(new Point(Xmin, m_dy));

                    System.Windows.Controls.TextBlock tb = new System.Windows.Controls.TextBlock();
                    // "N" format adds group separators, so the width measured here matches the
                    // text CreateY2AxisTickMarks will draw.
                    tb.Text = m_dy.ToString("N" + noDecimals.ToString());
                    if (tb.Text.Length > ns)
                        ns = tb.Text.Length;
                    tb.TextAlignment = TextAlignment.Right;
                    tb.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    m_size = tb.DesiredSize;
                    // Keeps the widest measured label over every tick.
                    if (m_offset < m_size.Width)
                        m_offset = m_size.Width;
                }

                // Moves oldOffset half a pixel toward m_offset, the loop's convergence step.
                if (oldOffset > m_offset) oldOffset -= .5;
                else if (oldOffset < m_offset) oldOffset += .5;
            }

            // Adds 5 px per character of the longest label text on top of the widest measured
            // width, e.g. a 30 px widest label with 6 characters gives 60.
            m_rightOffset = m_offset + 5 * ns;
        }

        /// <summary>
        /// Sets m_leftOffset from the widest Y label while also computing a provisional X tick step
        /// and range; CalculateOptimalSpacing recomputes the X and Y ticks once ChartCanvas has a
        /// size.
        /// </summary>
        private void DetermineLeftOffset()
        {
            // calculate the spacing between the gridlines as a fraction of the chart height 
            // and choose a spacing that is close to this fraction of the actual height 
            double oldOffset = 30.0;
            m_offset = 0.0;
            int ns = 0;
            double tbh = (TextCanvas.ActualHeight > 0.0) ? TextCanvas.ActualHeight : TextCanvas.Height;
            double tbw = (TextCanvas.ActualWidth > 0.0) ? TextCanvas.ActualWidth : TextCanvas.Width;
            while (Math.Abs(m_offset - oldOffset) > 1.0)
            {
                // X scale uses the converging oldOffset as the left margin, plus the right margin
                // and 5 px, so the X tick choice follows the margin estimate on each pass.
                if (Xmin != Xmax)
                    m_xScale = (double)(tbw - oldOffset - m_rightOffset-5) / (Xmax - Xmin);
                m_xSpacing = m_optimalXSpacing / m_xScale;

                // X spacing is in seconds and is rounded to a time-friendly step by the base class
                // helper.
                m_xTick = OptimalTimeSpacing(m_xSpacing);

                m_xTickOffset = CalclateFirstXAxisTickOffset();
                // find first x tick position such that the gridlines are always at the tick positions
                // no matter how the axis is shifted
                if (m_xTick >= 2419200.0)
                {
                    // Month path for steps of 28 days (2419200 s) or more: ticks are whole
                    // calendar months from the first aligned date, so their spacing in seconds
                    // varies.
                    DateTime dt = m_dc.StartTime;
                    dt = dt.AddSeconds(m_xTickOffset);
                    int incrementMonth;
                    // Steps of a year (31536000 s) or more become whole years in months, e.g.
                    // 63072000 s gives 24; shorter steps count 28-day units, e.g. 7776000 s gives
                    // 3 months.
                    if (m_xTick >= 31536000.0)
                    {
                        incrementMonth = (int)(m_xTick / 31536000.0) * 12;
                    }
                    else
                    {
                        incrementMonth = (int)(m_xTick / 2419200.0);
                    }

                    int i = -1;
             
                    // Walks forward a step at a time until a tick reaches Xmin; that index becomes
                    // m_xStart.
                    do
                    {
                        ++i;
                        DateTime d = dt.AddMonths(i * incrementMonth);
                        TimeSpan ts1 = d - m_dc.StartTime;
                        m_dx = ts1.TotalSeconds;
                    }
                    while (m_dx < Xmin);
                    m_xStart = i;

                    // Continues until a tick reaches or passes Xmax, so m_xEnd is the last index
                    // strictly before Xmax and never below m_xStart.
                    do
                    {
                        ++i;
                        DateTime d = dt.AddMonths(i * incrementMonth);
                        TimeSpan ts1 = d - m_dc.StartTime;
                        m_dx = ts1.TotalSeconds;
                    }
                    while (m_dx < Xmax);
                    m_xEnd = i  - 1;
                }
                else
                {
                    // Linear path example: Xmin 0, Xmax 7200, step 1800, offset 600 gives start
                    // ceil(-0.33) = 0 and end floor(3.67) = 3, ticks at 600, 2400, 4200, 6000.
                    m_xStart = (int)Math.Ceiling((Xmin - m_xTickOffset) / m_xTick);
                    m_xEnd = (int)Math.Floor((Xmax - m_xTickOffset) / m_xTick);
                }

                // Drops the last index when the linear formula places it past Xmax.
                if ((m_xEnd * m_xTick + m_xTickOffset) > Xmax)
                {
                    m_xEnd--;
                }

                // Y scale uses the full text-canvas height; when Ymin equals Ymax the scale keeps
                // its previous value.
                if (Ymin != Ymax)
                    m_yScale = (double)tbh / (Ymax - Ymin);
                m_ySpacing = m_optimalYSpacing / m_yScale;

                m_yTick = OptimalSpacing(m_ySpacing);
                m_yStart = (long)Math.Ceiling(Ymin / m_yTick);
                m_yEnd = (long)Math.Floor(Ymax / m_yTick);

                // Same decimal count rule as for Y2, so the measured Y labels match those
                // CreateYAxisTickMarks draws.
                string t = m_yTick.ToString("0.######################");
                int p = t.IndexOf(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
                int noDecimals = (p == -1) ? 0 : t.Length - p - 1;
                if (noDecimals < this.noDecimals) noDecimals = this.noDecimals;

                for (long j = m_yStart; j <= m_yEnd; ++j)
                {
                    m_dy = j * m_yTick;
                    m_pt = NormalizePoint(new Point(Xmin, m_dy));

                    System.Windows.Controls.TextBlock tb = new System.Windows.Controls.TextBlock();
                    tb.Text = m_dy.ToString("N" + noDecimals.ToString());
                    if (tb.Text.Length > ns)
                        ns = tb.Text.Length;
                    tb.TextAlignment = TextAlignment.Right;
                    tb.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                    m_size = tb.DesiredSize;
                    if (m_offset < m_size.Width)
                        m_offset = m_size.Width;
                }

                if (oldOffset > m_offset) oldOffset -= .5;
                else if (oldOffset < m_offset) oldOffset += .5;
            }

            // Same rule as the right margin: widest label width plus 5 px per character of the
            // longest text.
            m_leftOffset = m_offset + 5 * ns;
        }

        /// <summary>
        /// Places ChartCanvas inside TextCanvas and sizes it to what remains after the margins;
        /// Math.Abs keeps the size non-negative when margins exceed the canvas.
        /// </summary>
        private void SetCanvasSize()
        {
            Canvas.SetLeft(ChartCanvas, m_leftOffset);
            Canvas.SetBottom(ChartCanvas, m_bottomOffset);
            ChartCanvas.Width = Math.Abs(TextCanvas.Width - m_leftOffset - m_rightOffset);
            // Leaving half a label height above the chart means a Y label whose top is set to a
            // tick's chart Y ends up vertically centred on that tick in TextCanvas coordinates.
            ChartCanvas.Height = Math.Abs(TextCanvas.Height - m_bottomOffset - m_size.Height / 2.0);
        }

        /// <summary>
        /// Recomputes X and Y tick steps and index ranges against the actual ChartCanvas size;
        /// these are the values DrawChartStyle uses.
        /// </summary>
        private void CalculateOptimalSpacing()
        {
            // Skipped when the chart has no area, leaving the values from DetermineLeftOffset.
            if (ChartCanvas.Height > 0.0 && ChartCanvas.Width > 0.0)
            {
                // calculate the spacing between the gridlines as a fraction of the chart width and height 
                // and choose a spacing that is close to this fraction of the actual width and height 
                if (Xmin != Xmax)
                    m_xScale = (double)(ChartCanvas.Width) / (Xmax - Xmin);
                if (Ymin != Ymax)
                    m_yScale = (double)(ChartCanvas.Height) / (Ymax - Ymin);
                m_xSpacing = m_optimalXSpacing / m_xScale;

                m_xTick = OptimalTimeSpacing(m_xSpacing);

                m_ySpacing = m_optimalYSpacing / m_yScale;

                m_yTick = OptimalSpacing(m_ySpacing);

                
                // Offset is computed after m_xTick, since it aligns to multiples of the chosen
                // step.
                m_xTickOffset = CalclateFirstXAxisTickOffset(); 

                // find first x tick position such that the gridlines are always at the tick positions
                // no matter how the axis is shifted
                if (m_xTick >= 2419200.0)
                {
                    // Same month walk as in DetermineLeftOffset, without the final trim of m_xEnd.
                    DateTime dt = m_dc.StartTime;
                    dt = dt.AddSeconds(m_xTickOffset);
                    int incrementMonth;
                    if (m_xTick >= 31536000.0)
                    {
                        incrementMonth = (int)(m_xTick / 31536000.0) * 12;
                    }
                    else
                    {
                        incrementMonth = (int)(m_xTick / 2419200.0);
                    }

                    int i = -1;

                    do
                    {
                        ++i;
                        DateTime d = dt.AddMonths(i * incrementMonth);
                        TimeSpan ts1 = d - m_dc.StartTime;
                        m_dx = ts1.TotalSeconds;
                    }
                    while (m_dx < Xmin);
                    m_xStart = i;

                    do
                    {
                        ++i;
                        DateTime d = dt.AddMonths(i * incrementMonth);
                        TimeSpan ts1 = d - m_dc.StartTime;
                        m_dx = ts1.TotalSeconds;
                    }
                    while (m_dx < Xmax);
                    m_xEnd = i - 1;
                }
                else
                {
                    m_xStart = (int)Math.Ceiling((Xmin - m_xTickOffset) / m_xTick);
                    m_xEnd = (int)Math.Floor((Xmax - m_xTickOffset) / m_xTick);
                }

                // Y ticks are multiples of the step from zero, e.g. Ymin -3, Ymax 47, step 10
                // gives indices 0 to 4.
                m_yStart = (long)Math.Ceiling(Ymin / m_yTick);
                m_yEnd = (long)Math.Floor(Ymax / m_yTick);
            }
        }

        /// <summary>
        /// Both sets and returns m_xTickOffset, the seconds from StartTime to the first aligned
        /// tick; m_xTick must already be chosen.
        /// </summary>
        private double CalclateFirstXAxisTickOffset()
        {
            if (m_xTick < 2419200.0)
            {
                DateTime dt = m_dc.StartTime.Date;  //return midnight
                TimeSpan st = m_dc.StartTime -dt;
                // Aligns to multiples of the step counted from midnight: a start at 10:20 (37200
                // s) with a 3600 s step gives ceil(10.33) = 11 and an offset of 39600 - 37200 =
                // 2400 s, so the first tick is at 11:00.
                double tickPosition = (int)Math.Ceiling(st.TotalSeconds / m_xTick);
                m_xTickOffset = tickPosition*m_xTick - st.TotalSeconds;
            }
            else
            {
                int incrementMonth;
                if (m_xTick >= 31536000.0)
                {
                    incrementMonth = (int)(m_xTick / 31536000.0) * 12;
                }
                else
                {
                    incrementMonth = (int)(m_xTick / 2419200.0);
                }
                
                // Rounds up to the first day of a month, then forward to a month whose zero-based
                // number is a multiple of the step: a start on the 14th of month 2 with a 3-month
                // step moves to month 3, then by 3 - 2 = 1 to month 4.
                DateTime dt = m_dc.StartTime.Date;  //return midnight
                if (dt.Day > 1)
                {
                    dt = dt.AddMonths(1);
                    dt = new DateTime(dt.Date.Year,dt.Date.Month,1);
                }

                if ((dt.Month - 1) % incrementMonth > 0)
                {
                    dt = dt.AddMonths(incrementMonth - (dt.Month -1) % incrementMonth);//adjust month so that display shows 'every' 3 or 4  months
                }

                // May be negative when StartTime falls on the 1st after midnight, because the
                // aligned date is that day's midnight.
                TimeSpan ts1 = dt - m_dc.StartTime;
                m_xTickOffset = ts1.TotalSeconds;
            }
            return m_xTickOffset;
        }

        /// <summary>
        /// Each call adds a new black-outlined Rectangle the size of ChartCanvas as a child.
        /// </summary>
        protected virtual void DrawChartRectangle()
        {
            // now create the coordinate system on the canvas
            Rectangle rect = new Rectangle();
            rect.Stroke = Brushes.Black;
            rect.Width = ChartCanvas.Width;
            rect.Height = ChartCanvas.Height;
            ChartCanvas.Children.Add(rect);
        }

        /// <summary>
        /// Draws X labels, gridlines and ticks with the current thread's culture set to invariant,
        /// so month and day names and date separators do not depend on the user's locale.
        /// </summary>
        protected virtual void CreateXAxisTickMarks()
        {
            if (m_xFormat == XAxisFormatEnum.None)
                return;

            CultureInfo ci = Thread.CurrentThread.CurrentCulture;
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            // Chooses the format from the tick step, replacing whatever XAxisFormat held.
            DetermineXAxisFormat();
             //Initialisation - used for formatting label
            m_previousDate = m_dc.StartTime;
            // Resets duplicate suppression so the first label is never blanked by text left from
            // an earlier draw.
            m_previousText = "";
            switch (m_xFormat)
            {
                case XAxisFormatEnum.Days:
                    CreateXAxisTickMarksDays();
                    break;
                case XAxisFormatEnum.Months:
                    CreateXAxisTickMarksMonths();
                    break;
                // Seconds and Hours formats use the fixed-step path.
                default:
                    CreateXAxisTickMarksHours();
                    break;
            }
            Thread.CurrentThread.CurrentCulture = ci;
        }

        /// <summary>
        /// Fixed-step X axis: each tick i sits at i * m_xTick + m_xTickOffset seconds and is
        /// labelled by XMajorText.
        /// </summary>
        private void CreateXAxisTickMarksHours()
        {
            for (int i = m_xStart; i <= m_xEnd; ++i)
            {
                m_dx = i * m_xTick + m_xTickOffset;
                m_pt = NormalizePoint(new Point(m_dx, Ymin));

                System.Windows.Controls.TextBlock tb = new System.Windows.Controls.TextBlock();
                tb.Text = XMajorText(m_dx, m_xTick);

                // A blank (duplicate) label gets no gridline or tick, but its empty text block is
                // still added.
                if (tb.Text.Length > 0 && IsBitmap)
                {
                    if (IsXGrid)
                    {
                        m_gridline = new Line();
                        AddLinePattern();
                        m_gridline.X1 = NormalizePoint(new Point(m_dx, Ymin)).X;
                        m_gridline.Y1 = NormalizePoint(new Point(m_dx, Ymin)).Y;
                        m_gridline.X2 = NormalizePoint(new Point(m_dx, Ymax)).X;
                        m_gridline.Y2 = NormalizePoint(new Point(m_dx, Ymax)).Y;
                        ChartCanvas.Children.Add(m_gridline);
                    }

                    if (IsXMajorTickMarks)
                    {
                        Line tick = new Line();
                        tick.Stroke = Brushes.Black;
                        tick.X1 = m_pt.X;
                        tick.Y1 = m_pt.Y;
                        tick.X2 = m_pt.X;
                        // Tick mark is 8 px long toward smaller canvas Y from the axis point.
                        tick.Y2 = m_pt.Y - 8;
                        ChartCanvas.Children.Add(tick);
                    }
                }

                tb.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                m_size = tb.DesiredSize;
                TextCanvas.Children.Add(tb);
                // The last label is pulled 8 px further left than the centred position.
                if (i == m_xEnd)
                {
                    Canvas.SetLeft(tb, m_leftOffset + m_pt.X - m_size.Width / 2 - 8);
                }
                else
                {
                    Canvas.SetLeft(tb, m_leftOffset + m_pt.X - m_size.Width / 2);
                }
                // Labels sit below the axis point; m_leftOffset converts ChartCanvas X into
                // TextCanvas X.
                Canvas.SetTop(tb, m_pt.Y + 15 + m_size.Height / 2);
            }
        }

        /// <summary>
        /// Day-step X axis: gathers labels snapped to midnight, then draws them through AddLabel,
        /// possibly omitting the first.
        /// </summary>
        private void CreateXAxisTickMarksDays()
        {
            List<XLabel> labels = new List<XLabel>();
            // Runs two indices past m_xEnd because FormatXAxisDays can shift positions, leaving
            // room for a label that still falls before Xmax.
            for (int i = m_xEnd+2, j = m_xStart; j <= i; ++j)
            {
                m_dx = j * m_xTick + m_xTickOffset;
                string tbText = FormatXAxisDays();
                // Tests the position after FormatXAxisDays has adjusted m_dx, so a tick snapped
                // past Xmax ends the loop.
                if (m_dx > Xmax)
                {
                    break;
                }

                if (tbText.Length > 0)
                {
                    labels.Add(new XLabel(tbText,m_dx,m_previousDate));
                }
            }
            if (labels.Count > 1)
            {
                //We don't what for the label to be drawn incorrectly partway onto the graph
                Boolean skipPinnedStart = false;
                int iLabelStartPositions;
                // With three or more labels, the first is dropped when its gap to the second is
                // shorter than the regular gap, e.g. positions 3600, 86400, 172800 give 82800 <
                // 86400.
                if (labels.Count > 2)
                {
                    double xDistanceFromLabelStart = labels[1].pos - labels[0].pos;
                    double xDistanceFromEnd = labels[2].pos - labels[1].pos;
                    if (xDistanceFromLabelStart > 0 && xDistanceFromLabelStart < xDistanceFromEnd)
                    {
                        skipPinnedStart = true;
                    }
                }

                iLabelStartPositions = 0; //Counter - skips first position    


                // The counter only advances while skipPinnedStart is true, so exactly the first
                // label is skipped.
                foreach (XLabel xl in labels)
                {
                    //Skip axis start
                    if (skipPinnedStart && iLabelStartPositions++ == 0)
                    {
                        continue;
                    }

                    m_pt = NormalizePoint(new Point(xl.pos, Ymin));
                    AddLabel(xl.date, xl.pos);
                }
            }
            else if (labels.Count == 1)
            {
                m_pt = NormalizePoint(new Point(labels[0].pos, Ymin));
                AddLabel(labels[0].date, labels[0].pos);
            }
        }

        /// <summary>
        /// Month or year X axis: each tick is a whole number of months after the aligned first
        /// date, labelled with year or month text.
        /// </summary>
        private void CreateXAxisTickMarksMonths()
        {
            List<XLabel> labels = new List<XLabel>();
            int labelLimit = m_xEnd;
            string tbText = "";
           
            int incrementMonth;
            if (m_xTick >= 31536000.0)
            {
                incrementMonth = (int)(m_xTick / 31536000.0) * 12 ;
            }
            else
            {
                incrementMonth = (int)(m_xTick / 2419200.0); 
            }
                
            DateTime dt = m_dc.StartTime;
            dt = dt.AddSeconds(m_xTickOffset);
            for (int j = m_xStart; j <= labelLimit; ++j)
            {
                DateTime d = dt.AddMonths(j*incrementMonth);
                TimeSpan ts1 = d - m_dc.StartTime;
                m_dx = ts1.TotalSeconds;
                tbText="";
                // Ticks before StartTime get no text and so are not collected.
                if (m_dx >= 0)
                {
                    if (m_xTick >= 31536000.0)
                    {
                         tbText = FormatXAxisYears();
                    }
                    else
                    {
                        tbText = FormatXAxisMonths();
                    }
                }
                // Stops at the first tick past Xmax; a tick inside the range whose text was
                // blanked as a duplicate is simply not collected.
                if (m_dx > Xmax)
                {
                    break;
                }
                if (tbText.Length > 0)
                {
                    labels.Add(new XLabel(tbText,m_dx,m_previousDate));
                }
            }
            foreach (XLabel xl in labels)
            {
                m_pt = NormalizePoint(new Point(xl.pos, Ymin));
                AddLabel(xl.date, xl.pos);
            }
        }

        /// <summary>
        /// Labels the current m_dx as month and year in "MMM yyyy" form and records its date for
        /// duplicate checks.
        /// </summary>
        private string FormatXAxisMonths()
        {
            string tbText ="";

            m_pt = NormalizePoint(new Point(m_dx, Ymin));
            DateTime d = m_dc.StartTime;
            d = d.AddSeconds(m_dx);
            //Use LongDate as shortDate truncates to day and when xtick is small that will be midnight all the time. 
            DateTime dt = DateTime.Parse(d.ToLongDateString());
            // Because the tick steps are whole months from a 1st, consecutive labels normally
            // differ; identical text is blanked below.
            tbText = dt.ToString("MMM yyyy");
            m_previousDate = dt;
            if (tbText == m_previousText)
            {
                tbText = "";  //have the same text - chocie wether you print this or not
            }
            else
            {
                m_previousText = tbText; //store the current 
            }

            return tbText; 
        }

        /// <summary>
        /// Same as FormatXAxisMonths but with the year alone, for steps of a year or more.
        /// </summary>
        private string FormatXAxisYears()
        {
            string tbText = "";

            m_pt = NormalizePoint(new Point(m_dx, Ymin));
            DateTime d = m_dc.StartTime;
            d = d.AddSeconds(m_dx);
            DateTime dt = DateTime.Parse(d.ToLongDateString());
            tbText = dt.ToString("yyyy");
            m_previousDate = dt;
            if (tbText == m_previousText)
            {
                tbText = "";  //have the same text - chocie wether you print this or not
            }
            else
            {
                m_previousText = tbText; //store the current 
            }
            return tbText; 
        }
        /// <summary>
        /// Draws one X label centred under the given position, with gridline and tick when the text
        /// is non-empty and IsBitmap is set.
        /// </summary>
        private void AddLabel(String date, double position)
        {
            System.Windows.Controls.TextBlock tb = new System.Windows.Controls.TextBlock();
            tb.Text = date;

            Point ptOnBottom = NormalizePoint(new Point(position, Ymin));
            Point ptOnTop = NormalizePoint(new Point(position, Ymax));
            if (tb.Text.Length > 0 && IsBitmap)
            {
                if (IsXGrid)
                {
                    m_gridline = new Line();
                    AddLinePattern();
                    m_gridline.X1 = ptOnBottom.X;
                    m_gridline.Y1 = ptOnBottom.Y;
                    m_gridline.X2 = ptOnTop.X;
                    m_gridline.Y2 = ptOnTop.Y;
                    ChartCanvas.Children.Add(m_gridline);
                }

                if (IsXMajorTickMarks)
                {
                    Line tick = new Line();
                    tick.Stroke = Brushes.Black;
                    tick.X1 = ptOnBottom.X;
                    tick.Y1 = ptOnBottom.Y;
                    tick.X2 = ptOnBottom.X;
                    tick.Y2 = ptOnBottom.Y - 8;
                    ChartCanvas.Children.Add(tick);
                }
            }

            tb.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            m_size = tb.DesiredSize;
            TextCanvas.Children.Add(tb);
            // Centred horizontally on the position and placed at the same offset below the axis as
            // the fixed-step labels.
            Canvas.SetLeft(tb, m_leftOffset + ptOnBottom.X - m_size.Width / 2);
            Canvas.SetTop(tb, ptOnBottom.Y + 15 + m_size.Height / 2);
        }

        /// <summary>
        /// Labels the current m_dx with "MMM dd" text, snapping a position that falls after
        /// midnight to a midnight and updating m_dx and m_pt to match.
        /// </summary>
        private string FormatXAxisDays()
        {
            string tbText = "";
            m_pt = NormalizePoint(new Point(m_dx, Ymin));
            DateTime d = m_dc.StartTime;
            d = d.AddSeconds(m_dx);
            // Round-tripping through the long date string yields midnight of d's date; when d lies
            // after that midnight, it snaps back to it, or to the next midnight if the earlier one
            // is under a day after the previous label.
            DateTime dt = DateTime.Parse(d.ToLongDateString());
            //See time passed midnight into next date
            if ((d - dt).TotalSeconds > 0)
            {
                //See if using 'nicer' rounded date is within a day
                if ((dt - m_previousDate).TotalDays < 1)
                {
                    dt = dt.AddDays(1);// then try midnight of next day
                }
                // m_dx is rewritten here, which is why CreateXAxisTickMarksDays reads it only
                // after this call.
                TimeSpan ts1 = dt - m_dc.StartTime;
                m_dx = ts1.TotalSeconds;
                m_pt = NormalizePoint(new Point(m_dx, Ymin)); // recalculate because we've adjusted date
            }
            tbText = dt.ToString("MMM dd");
            m_previousDate = dt;
            if (tbText == m_previousText)
            {
                tbText = "";  //have the same text - chocie wether you print this or not
            }
            else
            {
                m_previousText = tbText; //store the current 
            }
            
            return tbText;
        }

        /// <summary>
        /// Formats StartTime plus the given seconds according to m_xFormat and blanks the text if
        /// it equals the previous label; a format not listed yields empty text.
        /// </summary>
        private string XMajorText(double increment, double tick)
        {
            string tbText = "";
            DateTime dt = m_dc.StartTime;
            dt = dt.AddSeconds(increment);
            switch (m_xFormat)
            {
                case XAxisFormatEnum.Seconds:
                    // Tenths of a second are shown only for sub-second steps.
                    if (tick < 1.0)
                        tbText = dt.ToString("HH:mm:ss.f");
                    else
                        tbText = dt.ToString("HH:mm:ss");
                    break;
                case XAxisFormatEnum.Hours:
                    tbText = dt.ToString("ddd HH:mm");
                    break;
                case XAxisFormatEnum.Days:
                    tbText = dt.ToString("ddd dd");
                    break;
                case XAxisFormatEnum.Months:
                    tbText = dt.ToString("MMM yy");
                    break;
                case XAxisFormatEnum.Date:
                    tbText = dt.ToString("dd/MM/yy");
                    break;
            }

            if (tbText == m_previousText)
            {
                tbText = "";
            }
            else
            {
                m_previousText = tbText; //store the current 
            }
            return tbText;  //have the same text - chocie wether you print this or not    
        }

        /// <summary>
        /// Draws a Y tick and numeric label for each multiple of m_yTick between m_yStart and
        /// m_yEnd, plus a horizontal gridline when IsYGrid is set.
        /// </summary>
        protected virtual void CreateYAxisTickMarks()
        {
            string ss = m_yTick.ToString("0.######################");
            int p = ss.IndexOf(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            int noDecimals=(p==-1)?0:ss.Length - p - 1;
            if (noDecimals < this.noDecimals) noDecimals = this.noDecimals;
            for (long j = m_yStart; j <= m_yEnd; ++j)
            {
                m_dy = j * m_yTick;
                m_pt = NormalizePoint(new Point(Xmin, m_dy));
                // Lines are drawn only for bitmap output; labels always.
                if (IsBitmap)
                {
                    if (IsYGrid)
                    {
                        m_gridline = new Line();
                        AddLinePattern();
                        m_gridline.X1 = NormalizePoint(new Point(Xmin, m_dy)).X;
                        m_gridline.Y1 = NormalizePoint(new Point(Xmin, m_dy)).Y;
                        m_gridline.X2 = NormalizePoint(new Point(Xmax, m_dy)).X;
                        m_gridline.Y2 = NormalizePoint(new Point(Xmax, m_dy)).Y;
                        ChartCanvas.Children.Add(m_gridline);
                    }

                    // Tick runs 8 px right from the left edge into the chart.
                    Line tick = new Line();
                    tick.Stroke = Brushes.Black;
                    tick.X1 = m_pt.X;
                    tick.Y1 = m_pt.Y;
                    tick.X2 = m_pt.X + 8;
                    tick.Y2 = m_pt.Y;
                    ChartCanvas.Children.Add(tick);
                }

                System.Windows.Controls.TextBlock tb = new System.Windows.Controls.TextBlock();
                tb.Text = m_dy.ToString("N" + noDecimals.ToString());
                tb.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                m_size = tb.DesiredSize;
                TextCanvas.Children.Add(tb);
                // Right-aligns the label: with ChartCanvas width equal to TextCanvas width minus
                // both margins, the label's right edge lands at m_leftOffset - 5, just left of the
                // chart.
                Canvas.SetRight(tb, ChartCanvas.Width + m_rightOffset +5);
                // Together with the half-height gap from SetCanvasSize this centres the label on
                // its tick.
                Canvas.SetTop(tb, m_pt.Y);
            }
        }

        /// <summary>
        /// Draws Y2 ticks and labels on the right edge using the values DetermineRightOffset
        /// computed; nothing is drawn unless IsY2Grid is set.
        /// </summary>
        private void CreateY2AxisTickMarks()
        {
            if (!IsY2Grid)
                return;

            string ss = m_y2Tick.ToString("0.######################");
            int p = ss.IndexOf(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            int noDecimals=(p==-1)?0:ss.Length - p - 1;
            if (noDecimals < this.noDecimals) noDecimals = this.noDecimals;
            for (long i = m_y2Start; i <= m_y2End; ++i)
            {
                m_dy = i * m_y2Tick;
                // Uses the Y2 mapping at Xmax so ticks sit on the right border.
                m_pt = NormalizePoint2Y(new Point(Xmax, m_dy));
                if (IsBitmap)
                {
                    Line tick = new Line();
                    tick.Stroke = Brushes.Black;
                    tick.X1 = m_pt.X;
                    tick.Y1 = m_pt.Y;
                    // Tick runs 8 px left from the right edge into the chart.
                    tick.X2 = m_pt.X - 8;
                    tick.Y2 = m_pt.Y;
                    ChartCanvas.Children.Add(tick);
                }

                System.Windows.Controls.TextBlock tb = new System.Windows.Controls.TextBlock();
                tb.Text = m_dy.ToString("N" + noDecimals.ToString());
                tb.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
                m_size = tb.DesiredSize;
                TextCanvas.Children.Add(tb);
                // Label's left edge is 5 px right of the chart's right border.
                Canvas.SetLeft(tb, ChartCanvas.Width + m_leftOffset+5);
                Canvas.SetTop(tb, m_pt.Y);
            }
        }

        /// <summary>
        /// Copies title and axis texts into the caller's text blocks and offsets the title and X
        /// label by the difference between the left and right margins plus 2 px.
        /// </summary>
        private void SetChartLabels(System.Windows.Controls.TextBlock tbTitle, System.Windows.Controls.TextBlock tbXLabel,
                                System.Windows.Controls.TextBlock tbYLabel, System.Windows.Controls.TextBlock tbY2Label)
        {
            tbTitle.Text = Title; tbXLabel.Text = XLabel; tbYLabel.Text = YLabel; tbY2Label.Text = Y2Label;
            tbXLabel.Margin = new Thickness(m_leftOffset - m_rightOffset+2, 2, 2, 2);
            tbTitle.Margin = new Thickness(m_leftOffset - m_rightOffset+2, 2, 2, 2);
        }

        /// <summary>
        /// Styles m_gridline with the gridline colour, 1 px thickness and the chosen dash pattern;
        /// the caller must assign m_gridline first.
        /// </summary>
        public void AddLinePattern()
        {
            m_gridline.Stroke = GridlineColor;
            m_gridline.StrokeThickness = 1;
            switch (GridlinePattern)
            {
                case GridlinePatternEnum.Solid:
                    break;
                case GridlinePatternEnum.Dash:
                    // WPF dash arrays are in multiples of stroke thickness, so at thickness 1 this
                    // is 4 px on, 3 px off.
                    m_gridline.StrokeDashArray = new DoubleCollection(new double[] { 4, 3 });
                    break;
                case GridlinePatternEnum.Dot:
                    m_gridline.StrokeDashArray = new DoubleCollection(new double[] { 1, 2 });
                    break;
                case GridlinePatternEnum.DashDot:
                    m_gridline.StrokeDashArray = new DoubleCollection(new double[] { 4, 2, 1, 2 });
                    break;
            }
        }

        #region Label formatter
        /// <summary>
        /// Full long date and long time of StartTime plus the given seconds, in the calling
        /// thread's culture.
        /// </summary>
        public string XFullMajorText(double increment)
        {   
            DateTime d = m_dc.StartTime;
            d = d.AddSeconds(increment);
            return d.ToLongDateString() + " " + d.ToLongTimeString();
        }

        /// <summary>
        /// Picks the label format from the step: under 12 hours (43200 s) Seconds, under a day
        /// Hours, under 28 days Days, otherwise Months.
        /// </summary>
        protected virtual void DetermineXAxisFormat()
        {
            if (m_xTick < 43200.0)
                m_xFormat = XAxisFormatEnum.Seconds;
            else if (m_xTick < 86400.0)
                m_xFormat = XAxisFormatEnum.Hours;
            else if (m_xTick < 2419200.0)
                m_xFormat = XAxisFormatEnum.Days;
            else m_xFormat = XAxisFormatEnum.Months;
        }
        #endregion 
    }
}
