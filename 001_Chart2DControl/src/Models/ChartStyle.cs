/*
 * Maps chart data coordinates to pixel positions on a WPF Canvas (or a DrawingCanvas) and back,
 * using the Xmin..Xmax and Ymin..Ymax ranges, with the Y axis flipped so larger values sit higher.
 * It also rounds raw tick spacings to tidy numeric or time steps and pads axis limits by a tenth
 * of the data range, except for three LogEventType values, which get fixed limits. ChartStyle2Y
 * adds a second Y range plus tick and grid settings, and maps points against that range.
 * ChartCanvas must be assigned before any normalize call, because its size is read outside every
 * try block; the visual mapping also reads DrawingSurface.
 */
namespace Chart2DControl.Models
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using DataTimePoint;
    using Lansano.Library.Component.LogFile;

    public class ChartStyle
    {
        public ChartStyle()
        {

        }

        /// <summary>
        /// The Y range starts at 0..100, like the X range below.
        /// </summary>
        private double ymin = 0;
        private double ymax = 100;

        public double Ymin
        {
            get { return ymin; }
            set { ymin = value; }
        }
        public double Ymax
        {
            get { return ymax; }
            set { ymax = value; }
        }

        // variables 
        private Canvas chartCanvas;
        private DrawingCanvas drawingSurface = null;
        private LogEventType logEventType;

        public Canvas ChartCanvas
        {
            get { return chartCanvas; }
            set { chartCanvas = value; }
        }
        public DrawingCanvas DrawingSurface
        {
            get { return drawingSurface; }
            set { drawingSurface = value; }
        }
        public LogEventType LogEventType
        {
            get 
            { 
                return logEventType; 
            }
            set { logEventType = value; }
        }

        private double xmin = 0;
        private double xmax = 100;
        public double Xmin
        {
            get 
            { 
                return xmin; 
            }
            set 
            {
                xmin = value; 
            }
        }
        public double Xmax
        {
            get 
            { 
                return xmax;
            }
            set { xmax = value; }
        }
        /// <summary>
        /// Scales X from Xmin..Xmax onto 0..Width and inverts Y, so Ymin lands at Height and Ymax
        /// at 0. Example: with X 0..100, Width 200 and pt.X 25, X is 50; with Y 0..100, Height 100
        /// and pt.Y 25, Y is 75. An unset (NaN) width or height returns (0,0).
        /// </summary>
        public Point NormalizePoint(Point pt)
        {
            Point ptOut = new Point();

            if (ChartCanvas.Width.ToString() != "NaN" && ChartCanvas.Height.ToString() != "NaN")
            {
                try
                {
                    // now get the normalized point
                    ptOut.X = (pt.X - Xmin) * ChartCanvas.Width / (Xmax - Xmin);
                    // If Ymax equals Ymin, the double division gives an infinite or NaN result
                    // rather than an exception, so the catch does not cover that case.
                    ptOut.Y = ChartCanvas.Height - (pt.Y - Ymin) * ChartCanvas.Height / (Ymax - Ymin);
                }
                catch (Exception)
                {
                }
                
            }
            
            return ptOut;
        }

        /// <summary>
        /// NormalizePoint 
        /// </summary>
        /// <param name="inView">if point is within view of Chart then True else False</param>
        public Point NormalizePoint(Point pt, ref bool inView)
        {
            {
                // inView tests only the X value, inclusive at both ends; Y is never checked. The
                // point is normalized whether or not it is in view.
                inView = false;
                // check if point is within view
                if (pt.X >= Xmin && pt.X <= Xmax)
                {
                    inView = true;
                }
            }
            return NormalizePoint(pt);
        }

        /// <summary>
        /// Inverse of NormalizePoint. Example: with X 0..100 and Width 200, a pixel X of 50 gives
        /// 25. When the canvas size is unset, the input is returned unchanged rather than (0,0).
        /// </summary>
        public Point UnNormalizePoint(Point pt)
        {
            if (ChartCanvas.Width.ToString() == "NaN" || ChartCanvas.Height.ToString() == "NaN")
                return pt;
            Point ptOut = new Point();
            
            try
            {
                ptOut.X = pt.X * (Xmax - Xmin) / ChartCanvas.Width + Xmin;
                ptOut.Y = Ymin + (ChartCanvas.Height - pt.Y) * (Ymax - Ymin) / ChartCanvas.Height;
            }
            catch (Exception)
            {
            }
            return ptOut;
        }

        /// <summary>
        /// Uses the same mapping as NormalizePoint, but scales by DrawingSurface's size while the
        /// NaN guard still tests ChartCanvas. If DrawingSurface is null, the exception is caught
        /// and (0,0) is returned.
        /// </summary>
        public Point NormalizeVisualPoint(Point pt)
        {
            Point ptOut = new Point();

            if (ChartCanvas.Width.ToString() != "NaN" && ChartCanvas.Height.ToString() != "NaN")
            {
                try
                {
                    // now get the normalized point
                    ptOut.X = (pt.X - Xmin) * DrawingSurface.Width / (Xmax - Xmin);
                    ptOut.Y = DrawingSurface.Height - (pt.Y - Ymin) * DrawingSurface.Height / (Ymax - Ymin);
                }
                catch (Exception)
                {
                }

            }
 
            return ptOut;
        }
        public Point NormalizeVisualPoint(Point pt, ref bool inView)
        {
            {
                // As in the NormalizePoint overload, only X decides inView.
                inView = false;
                // check if point is within view
                if (pt.X >= Xmin && pt.X <= Xmax)
                {
                    inView = true;
                }
            }
            return NormalizeVisualPoint(pt);
        }
        /// <summary>
        /// Snaps a spacing to the nearest of 1, 2, 5 or 10 times the power of ten at or below it.
        /// Example: 37 gives exp 10 and candidates 10, 20, 50 with deltas 27, 17, 13, so the result
        /// is 50; 8 picks 5 from 1, 2, 5, then 10 wins with a delta of 2.
        /// </summary>
        public double OptimalSpacing(double original)
        {
            double[] mantis = { 1, 2, 5 };
            double exp = Math.Pow(10, Math.Floor(Math.Log(original) / Math.Log(10)));
            // Starts the difference larger than any candidate's delta, so the first mantissa
            // always sets a result.
            double diff = 100 * exp;
            double result = 0;
            double bis = 100;
            foreach (double mantise in mantis)
            {
                double delta = Math.Abs(original - mantise * exp);
                if (delta < diff)
                {
                    diff = delta;
                    result = mantise * exp;
                }

                if (mantise < bis)
                    bis = mantise;
            }

            // bis ends as the smallest mantissa (1), so this checks the next decade, 10 times exp,
            // as a last candidate.
            if (Math.Abs(original - (10 * bis) * exp) < Math.Abs(original - result))
                result = (10 * bis) * exp;

            return result;
        }

        /// <summary>
        /// Time steps are in seconds, with the first entry at 0.1 seconds and the last at 4 years.
        /// The result is the first entry strictly greater than the input, so an exact match moves
        /// up one step: 60 gives 120.
        /// </summary>
        public double OptimalTimeSpacing(double original)
        {
            double[] mantis = new double[] {0.1,
                                            0.2,
                                            0.5,
                                            1, //1sec
                                            2,
                                            5,
                                            10,
                                            15,
                                            30,
                                            60,
                                            120,
                                            300,
                                            600,
                                            900,
                                            1800,
                                            3600,
                                            7200,
                                            10800,
                                            21600,
                                            43200,
                                            86400, //1 day
                                            172800,
                                            604800,
                                            1209600,
                                            2419200,
                                            4838400,
                                            7257600,
                                            9676800,
                                            15724800,
                                            31536000,
                                            63072000,
                                            94608000,
                                            126144000 //4 years
                                            };
            double result = 0;
            // Inputs above the last entry get 189216000. An input of exactly 126144000 passes
            // neither this test nor any entry, so the result stays 0.
            if (original > 1.26144e+08)
            {
                //6 years
                result = 1.89216e+08;
            }
            else
            {
                foreach (double mantise in mantis)
                {
                    if (mantise > original)
                    {
                        result = mantise;
                        break;
                    }

                }

           
            }
            return result;
        }

        /// <summary>
        /// For arm, button and alarm events, returns a fixed -0.2 whatever min and max are.
        /// Otherwise it subtracts a tenth of the range and rounds down to a whole number. The cast
        /// truncates toward zero, so negatives get an extra -1: min -3, max 17 gives -5, which
        /// becomes -6. Min 12, max 32 gives 10.
        /// </summary>
        public double CalculateMinAxis(double min, double max)
        {
            double inc = -0.2;
            if (logEventType != LogEventType.ArmEvents &&
                logEventType != LogEventType.ButtonEvents &&
                logEventType != LogEventType.AlarmEvents)
            {
                inc = (max - min) / 10;
                inc = min - inc;
                if (inc < 0)
                    inc = (int)inc - 1;
                else
                    inc = (int)inc;
            }

            return inc;
        }
        /// <summary>
        /// Mirrors CalculateMinAxis, with a fixed 1.2 for the same three event types. Positive
        /// results are truncated and then raised by 1, so min 0, max 50 gives 55, which becomes 56.
        /// Negative results are only truncated toward zero: -8.5 becomes -8.
        /// </summary>
        public double CalculateMaxAxis(double min, double max)
        {
            double inc = 1.2;
            if (logEventType != LogEventType.ArmEvents &&
                logEventType != LogEventType.ButtonEvents &&
                logEventType != LogEventType.AlarmEvents)
            {
                inc = (max - min) / 10;
                inc = max + inc;
                if (inc < 0)
                    inc = (int)inc;
                else
                    inc = (int)inc + 1;
            }

            return inc;
        }
    }

    /// <summary>
    /// Adds a second Y axis that shares the X range and the canvas with the base class.
    /// </summary>
    public class ChartStyle2Y : ChartStyle
    {
        /// <summary>
        /// Of these settings, only Y2Min and Y2Max are read in this class, by NormalizePoint2Y. The
        /// rest are stored for callers.
        /// </summary>
        private string y2Label = "";
        private double y2Min = 0;
        private double y2Max = 100;
        private double y2MajorTick = 10;
        private double y2MinorTick = 2;
        private bool isY2MajorTickMarks = true;
        private bool isY2MinorTickMarks = false;
        private bool isY2Grid = false;

        public string Y2Label
        {
            get 
            { 
                return y2Label; 
            }
            set 
            { 
                y2Label = value; 
            }
        }

        public double Y2Min
        {
            get 
            { 
                return y2Min; 
            }
            set 
            { 
                y2Min = value; 
            }
        }
       
        public double Y2Max
        {
            get 
            { 
                return y2Max; 
            }
            set 
            { 
                y2Max = value; 
            }
        }

        public double Y2MajorTick
        {
            get
            {
                return y2MajorTick;
            }

            set
            {
                y2MajorTick = value;
            }
        }

        public double Y2MinorTick
        {
            get
            {
                return y2MinorTick;
            }

            set
            {
                y2MinorTick = value;
            }
        }

        public bool IsY2MajorTickMarks
        {
            get
            {
                return isY2MajorTickMarks;
            }

            set
            {
                isY2MajorTickMarks = value;
            }
        }

        public bool IsY2MinorTickMarks
        {
            get
            {
                return isY2MinorTickMarks;
            }

            set
            {
                isY2MinorTickMarks = value;
            }
        }

        public bool IsY2Grid
        {
            get
            {
                return isY2Grid;
            }

            set
            {
                isY2Grid = value;
            }
        }
        /// <summary>
        /// Maps X as the base class does, and maps Y against Y2Min..Y2Max instead of Ymin..Ymax.
        /// Example: Y2 0..50, Height 250, pt.Y 10 gives 250 - 50 = 200.
        /// </summary>
        public Point NormalizePoint2Y(Point pt)
        {
            {

                // Unlike the base methods, an unset size is written back to the canvas as 270 by
                // 250. This resizes ChartCanvas for every later caller.
                if (ChartCanvas.Width.ToString() == "NaN")
                    ChartCanvas.Width = 270;
                if (ChartCanvas.Height.ToString() == "NaN")
                    ChartCanvas.Height = 250;

                return new Point()
                {
                    X = (pt.X - Xmin) * ChartCanvas.Width / (Xmax - Xmin),
                    Y = ChartCanvas.Height - (pt.Y - y2Min) * ChartCanvas.Height / (Y2Max - y2Min)
                };
            }
        }
    }

    /// <summary>
    /// A struct with public fields, so each assignment copies all three values, and changing a copy
    /// leaves the original untouched.
    /// </summary>
    public struct XLabel
    {
        public String date;
        public double pos;
        public DateTime dt;

        public XLabel(String date, double pos, DateTime dt)
        {
            this.date = date;
            this.pos = pos;
            this.dt = dt;
        }
    }

}
