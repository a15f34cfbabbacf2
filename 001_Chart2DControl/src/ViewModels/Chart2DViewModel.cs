using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Chart2DControl.Models;
using Chart2DControl.Views;
using DataTimePoint;
using Lansano.Library.Component.ErrorLog;
using Lansano.Library.Component.LogFile;

namespace Chart2DControl.ViewModels
{
    /// <summary>
    /// Runs the chart: picks the style and data collection for the log, draws them into a
    /// layout (the screen's, or an off-screen one for print and JPEG), keeps the zoom stack and
    /// publishes the view state through Application.Current.Properties.
    /// </summary>
    public class Chart2DViewModel
    {
        /// <summary>
        /// The elements one drawing of the chart needs: title and axis labels around the text
        /// canvas, the plot canvas with its drawing surface, the legend and the results line.
        /// </summary>
        public class ChartLayout
        {
            public Grid Root = new Grid { Background = Brushes.White };
            public TextBlock Title = new TextBlock { FontSize = 16, FontWeight = FontWeights.Bold, HorizontalAlignment = HorizontalAlignment.Center };
            public TextBlock XLabel = new TextBlock { HorizontalAlignment = HorizontalAlignment.Center };
            public TextBlock YLabel = new TextBlock { VerticalAlignment = VerticalAlignment.Center, LayoutTransform = new RotateTransform(-90) };
            public TextBlock Y2Label = new TextBlock { VerticalAlignment = VerticalAlignment.Center, LayoutTransform = new RotateTransform(90) };
            public Border Host = new Border { ClipToBounds = true };
            public Canvas TextCanvas = new Canvas();
            public Canvas ChartCanvas = new Canvas { Background = Brushes.Transparent, ClipToBounds = true };
            public DrawingCanvas Drawing = new DrawingCanvas();
            public WrapPanel LegendPanel = new WrapPanel { HorizontalAlignment = HorizontalAlignment.Center };
            public StackPanel Results = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Center };
            public Legend Legend;

            public ChartLayout()
            {
                for (int i = 0; i < 5; i++)
                    Root.RowDefinitions.Add(new RowDefinition { Height = i == 1 ? new GridLength(1, GridUnitType.Star) : GridLength.Auto });
                Grid plot = new Grid();
                plot.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                plot.ColumnDefinitions.Add(new ColumnDefinition());
                plot.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
                Host.Child = TextCanvas;
                Place(plot, YLabel, 0, 0); Place(plot, Host, 0, 1); Place(plot, Y2Label, 0, 2);
                Place(Root, Title, 0, 0); Place(Root, plot, 1, 0); Place(Root, XLabel, 2, 0);
                Place(Root, LegendPanel, 3, 0); Place(Root, Results, 4, 0);
            }

            private static void Place(Grid grid, UIElement element, int row, int column)
            {
                Grid.SetRow(element, row);
                Grid.SetColumn(element, column);
                grid.Children.Add(element);
            }

            public void Clear()
            {
                TextCanvas.Children.Clear(); ChartCanvas.Children.Clear();
                LegendPanel.Children.Clear(); Results.Children.Clear();
                Title.Text = XLabel.Text = YLabel.Text = Y2Label.Text = "";
            }
        }

        private readonly IErrorLog m_errorLog;
        private readonly Stack<ZoomRestoreEntry> m_zoomStack = new Stack<ZoomRestoreEntry>();
        private ChartStyleGridlines2Y m_cs;
        private Rectangle m_zoomRect;
        private double m_percentHigh = -1;
        private string m_fileName = "";

        public Chart2DViewModel(IErrorLog errorLog)
        {
            m_errorLog = errorLog;
            Screen = new ChartLayout();
            PrintManager = new PrintManager(this);
            ToolMode = ToolMode.Results;
            XLabel = YLabel = Y2Label = Title = "";
            IsXMajorTickMarks = IsYMajorTickMarks = IsY2MajorTickMarks = true;
        }

        public ChartLayout Screen { get; private set; }
        public PrintManager PrintManager { get; private set; }
        public DataCollection2Y DataCollection { get; private set; }
        public ToolMode ToolMode { get; set; }
        /// <summary>
        /// Index of the data polyline among the chart canvas children (set by the collections).
        /// </summary>
        public int DataStart { get; set; }

        public string Title { get; set; }
        public string XLabel { get; set; }
        public string YLabel { get; set; }
        public string Y2Label { get; set; }
        public bool IsXGrid { get; set; }
        public bool IsYGrid { get; set; }
        public bool IsLegend { get; set; }
        public bool IsShowCheckBoxes { get; set; }
        public bool IsXMajorTickMarks { get; set; }
        public bool IsYMajorTickMarks { get; set; }
        public bool IsY2MajorTickMarks { get; set; }
        public XAxisFormatEnum XAxisFormat { get; set; }

        private void LogError(string text)
        {
            if (m_errorLog != null) m_errorLog.Error(text);
        }

        private static void SetProperty(object key, object value)
        {
            Application.Current.Properties[key] = value;
        }

        /// <summary>
        /// Event loggers get the event style (high/low gridlines) and collection (step lines),
        /// other logs the two-axis style and line collection.
        /// </summary>
        public void Open(ILogFile logFile)
        {
            Close();
            m_cs = logFile.IsEventLogger ? new EventChartStyleGridlines() : new ChartStyleGridlines2Y();
            m_cs.LogEventType = logFile.EventType;
            m_cs.noDecimals = logFile.y1NoDecimals;
            m_cs.IsBitmap = true;
            Attach(Screen);
            DataCollection = logFile.IsEventLogger ? new EventDataCollection(this, m_cs) : new DataCollection2Y(this, m_cs);
            DataCollection.LogEventType = logFile.EventType;
            Screen.Legend = new Legend(this);
            PrintManager.Legend = Screen.Legend;
            Y2Label = "";
            m_fileName = logFile.FileName;
        }

        public void Close()
        {
            if (DataCollection != null)
                DataCollection.Clear();
            DataCollection = null;
            m_cs = null;
            m_zoomStack.Clear();
            m_percentHigh = -1;
            Screen.Clear();
        }

        public void SetY1Axis(double min, double max)
        {
            if (m_cs == null) return;
            m_cs.Ymin = m_cs.CalculateMinAxis(min, max);
            m_cs.Ymax = m_cs.CalculateMaxAxis(min, max);
        }

        public void SetY2Axis(double min, double max)
        {
            if (m_cs == null) return;
            m_cs.Y2Min = m_cs.CalculateMinAxis(min, max);
            m_cs.Y2Max = m_cs.CalculateMaxAxis(min, max);
        }

        /// <summary>
        /// Rebuilds the legend and redraws the whole chart, so alarm changes (true) and series or
        /// symbol changes (false) take the same path.
        /// </summary>
        public void Refresh(bool alarmChanged)
        {
            if (DataCollection == null) return;
            try
            {
                Screen.Legend.IsLegend = IsLegend;
                Screen.Legend.IsShowCheckBoxes = IsShowCheckBoxes;
                Screen.Legend.AddLegend(Screen.LegendPanel, DataCollection);
            }
            catch (Exception ex)
            {
                LogError("Chart legend: " + ex.Message);
            }
            Draw(Screen);
        }

        /// <summary>
        /// "Time high" of a state logger over the full view, shown while statistics are on.
        /// </summary>
        public void SetPercentage(double visibleRangeSeconds, double highSeconds, bool isFullView)
        {
            if (isFullView && visibleRangeSeconds > 0)
                m_percentHigh = highSeconds / visibleRangeSeconds * 100.0;
        }

        private void Attach(ChartLayout l)
        {
            m_cs.ChartCanvas = l.ChartCanvas;
            m_cs.TextCanvas = l.TextCanvas;
            m_cs.DrawingSurface = l.Drawing;
        }

        /// <summary>
        /// Draws axes, gridlines, alarm lines, the series (lines, symbols, events) and the results
        /// line into the layout, at the size of its plot area (800 x 500 while it has none, e.g.
        /// when the table view hides the chart). AddVisualLines publishes keys 306-310, 314 and
        /// 701; the view's date-range text goes to key 311.
        /// </summary>
        public void Draw(ChartLayout l)
        {
            if (DataCollection == null || m_cs == null) return;
            try
            {
                Attach(l);
                m_cs.Title = Title; m_cs.XLabel = XLabel; m_cs.YLabel = YLabel; m_cs.Y2Label = Y2Label;
                m_cs.IsXGrid = IsXGrid; m_cs.IsYGrid = IsYGrid; m_cs.XAxisFormat = XAxisFormat;
                m_cs.IsXMajorTickMarks = IsXMajorTickMarks; m_cs.IsYMajorTickMarks = IsYMajorTickMarks;
                m_cs.IsY2MajorTickMarks = IsY2MajorTickMarks;
                m_cs.IsY2Grid = IsY2MajorTickMarks && DataCollection.IsY2Axis;

                l.TextCanvas.Children.Clear();
                l.ChartCanvas.Children.Clear();
                l.TextCanvas.Width = l.Host.ActualWidth > 1 ? l.Host.ActualWidth : 800;
                l.TextCanvas.Height = l.Host.ActualHeight > 1 ? l.Host.ActualHeight : 500;
                l.TextCanvas.Children.Add(l.ChartCanvas);
                m_cs.AddChartStyle(l.Title, l.XLabel, l.YLabel, l.Y2Label);
                m_cs.DrawChartStyle(l.Title, l.XLabel, l.YLabel, l.Y2Label);
                l.Drawing.Width = l.ChartCanvas.Width;
                l.Drawing.Height = l.ChartCanvas.Height;
                l.ChartCanvas.Children.Add(l.Drawing);
                DataCollection.AddVisualLines();
                SetProperty(311, m_cs.XFullMajorText(m_cs.Xmin) + "  -  " + m_cs.XFullMajorText(m_cs.Xmax));

                l.Legend.IsLegend = IsLegend;
                l.Legend.AddResults(l.Results, DataCollection, m_cs.Xmin, m_cs.Xmax);
                if (DataCollection.LogEventType == LogEventType.State && m_percentHigh >= 0
                    && Convert.ToBoolean(Application.Current.Properties[317]))
                {
                    l.Results.Children.Add(new TextBlock { Text = "Time high: " + m_percentHigh.ToString("0.0") + "%", Margin = new Thickness(15, 0, 0, 0) });
                }
            }
            catch (Exception ex)
            {
                LogError("Chart drawing: " + ex.Message);
            }
        }

        #region Zoom

        private ZoomRestoreEntry CurrentView()
        {
            return new ZoomRestoreEntry(m_cs.Xmin, m_cs.Xmax, m_cs.Ymin, m_cs.Ymax, m_cs.Y2Min, m_cs.Y2Max);
        }

        private void ApplyView(ZoomRestoreEntry z)
        {
            m_cs.Xmin = z.xMin; m_cs.Xmax = z.xMax;
            m_cs.Ymin = z.yMin; m_cs.Ymax = z.yMax;
            m_cs.Y2Min = z.y2Min; m_cs.Y2Max = z.y2Max;
        }

        private void ZoomTo(ZoomRestoreEntry z)
        {
            if (!(z.xMax > z.xMin) || !(z.yMax > z.yMin) || !(z.y2Max > z.y2Min))
                return;
            m_zoomStack.Push(CurrentView());
            ApplyView(z);
            AfterZoom();
        }

        /// <summary>
        /// Redraws the new view and tells the view: current-view statistics (300), "refresh"
        /// (302); Draw has set the date range (311) and AddVisualLines the zoom range and count.
        /// </summary>
        private void AfterZoom()
        {
            if (!DataCollection.IsEventLogger)
                DataCollection.CalculateZoomCount();
            PrintManager.Zoom = CurrentView();
            Draw(Screen);
            PublishStats();
            SetProperty(302, "refresh");
        }

        /// <summary>
        /// With a range in keys ZoomStartTimeKey/ZoomEndTimeKey (from the date/time dialog) zooms
        /// to it and removes the keys; otherwise zooms to the middle half of the view.
        /// </summary>
        public void ZoomIn()
        {
            if (m_cs == null) return;
            ZoomRestoreEntry z = CurrentView();
            object start = Application.Current.Properties[Chart2DControlLib.ZoomStartTimeKey];
            object end = Application.Current.Properties[Chart2DControlLib.ZoomEndTimeKey];
            if (start is DateTime && end is DateTime)
            {
                Application.Current.Properties.Remove(Chart2DControlLib.ZoomStartTimeKey);
                Application.Current.Properties.Remove(Chart2DControlLib.ZoomEndTimeKey);
                z.xMin = ((DateTime)start - DataCollection.StartTime).TotalSeconds;
                z.xMax = ((DateTime)end - DataCollection.StartTime).TotalSeconds;
            }
            else
            {
                double quarter = (z.xMax - z.xMin) / 4;
                z.xMin += quarter;
                z.xMax -= quarter;
            }
            ZoomTo(z);
        }

        public void ZoomOut()
        {
            if (m_cs == null || m_zoomStack.Count == 0) return;
            ApplyView(m_zoomStack.Pop());
            AfterZoom();
        }

        public void ClearZoom()
        {
            if (m_cs == null || m_zoomStack.Count == 0) return;
            ApplyView(m_zoomStack.Last());
            m_zoomStack.Clear();
            AfterZoom();
        }

        public void ShowZoomRectangle(Point a, Point b)
        {
            if (m_zoomRect == null)
                m_zoomRect = new Rectangle { Stroke = Brushes.Gray, StrokeDashArray = new DoubleCollection(new double[] { 4, 2 }), Fill = new SolidColorBrush(Color.FromArgb(40, 0, 0, 255)) };
            if (!Screen.ChartCanvas.Children.Contains(m_zoomRect))
                Screen.ChartCanvas.Children.Add(m_zoomRect);
            Canvas.SetLeft(m_zoomRect, Math.Min(a.X, b.X));
            Canvas.SetTop(m_zoomRect, Math.Min(a.Y, b.Y));
            m_zoomRect.Width = Math.Abs(a.X - b.X);
            m_zoomRect.Height = Math.Abs(a.Y - b.Y);
        }

        /// <summary>
        /// Zooms to the dragged rectangle: X always, Y and Y2 too unless the log is an event
        /// logger (fixed axis) or the rectangle is flat. Drags under 3 pixels wide are ignored.
        /// </summary>
        public void ZoomToRectangle(Point a, Point b)
        {
            Screen.ChartCanvas.Children.Remove(m_zoomRect);
            if (m_cs == null || Math.Abs(a.X - b.X) < 3) return;
            double top = Math.Min(a.Y, b.Y), bottom = Math.Max(a.Y, b.Y);
            Point lo = m_cs.UnNormalizePoint(new Point(Math.Min(a.X, b.X), bottom));
            Point hi = m_cs.UnNormalizePoint(new Point(Math.Max(a.X, b.X), top));
            ZoomRestoreEntry z = CurrentView();
            z.xMin = lo.X;
            z.xMax = hi.X;
            if (!DataCollection.IsEventLogger && bottom - top >= 3)
            {
                double h = m_cs.ChartCanvas.Height, perPixel = (m_cs.Y2Max - m_cs.Y2Min) / h;
                z.yMin = lo.Y;
                z.yMax = hi.Y;
                z.y2Min = m_cs.Y2Min + (h - bottom) * perPixel;
                z.y2Max = m_cs.Y2Min + (h - top) * perPixel;
            }
            ZoomTo(z);
        }

        #endregion

        /// <summary>
        /// Current-view statistics (name|min|max|avg|sd per series) to key 300. Event loggers
        /// keep the full-session text there: getStatsSet would set their interval to 60 s.
        /// </summary>
        public string PublishStats()
        {
            if (DataCollection == null) return "";
            if (DataCollection.IsEventLogger) return Convert.ToString(Application.Current.Properties[300]);
            string stats = DataCollection.getStatsSet();
            SetProperty(300, stats);
            return stats;
        }

        /// <summary>
        /// The readings of the current view as text: the title, a header and one line per row.
        /// </summary>
        public string GetDataOut(string title)
        {
            List<OutputSeries> rows = DataCollection == null ? null : DataCollection.getDataSet();
            if (rows == null) return "";
            List<string> names = DataCollection.DataList.Take(6).Select(d => d.SeriesName).ToList();
            StringBuilder sb = new StringBuilder(title).AppendLine();
            sb.AppendLine("Time," + string.Join(",", names));
            foreach (OutputSeries o in rows)
            {
                double[] values = { o.series1, o.series2, o.series3, o.series4, o.series5, o.series6 };
                sb.Append(DataCollection.StartTime.AddSeconds(o.timeoffset).ToString("yyyy-MM-dd HH:mm:ss"));
                for (int i = 0; i < names.Count; i++)
                    sb.Append(',').Append(values[i].ToString(CultureInfo.InvariantCulture));
                sb.AppendLine();
            }
            return sb.ToString();
        }

        #region Images, print

        /// <summary>
        /// Draws the chart into a fresh off-screen layout of the given size (legend without check
        /// boxes) and renders it; for print the print manager's grid, symbol, event and zoom
        /// settings apply. The screen is drawn again afterwards, taking its series visuals back.
        /// </summary>
        public BitmapSource RenderImage(double width, double height, double dpi, bool forPrint)
        {
            ChartLayout l = new ChartLayout();
            l.Legend = new Legend(this) { IsLegend = IsLegend };
            ZoomRestoreEntry view = CurrentView();
            bool xGrid = IsXGrid, yGrid = IsYGrid, symbols = DataCollection.IsSymbols, events = DataCollection.IsEvents;
            ToolMode = ToolMode.None;
            try
            {
                if (forPrint)
                {
                    IsXGrid = PrintManager.IsXGrid; IsYGrid = PrintManager.IsYGrid;
                    DataCollection.IsSymbols = PrintManager.IsSymbol; DataCollection.IsEvents = PrintManager.IsEvent;
                    if (!PrintManager.IsZoom && m_zoomStack.Count > 0) ApplyView(m_zoomStack.Last());
                }
                l.Legend.AddLegend(l.LegendPanel, DataCollection);
                l.Title.Text = Title; l.XLabel.Text = XLabel; l.YLabel.Text = YLabel; l.Y2Label.Text = Y2Label;
                l.Root.Width = width;
                l.Root.Height = height;
                Arrange(l.Root, width, height);
                Draw(l);
                Arrange(l.Root, width, height);
                RenderTargetBitmap bmp = new RenderTargetBitmap((int)(width * dpi / 96), (int)(height * dpi / 96), dpi, dpi, PixelFormats.Pbgra32);
                bmp.Render(l.Root);
                return bmp;
            }
            finally
            {
                IsXGrid = xGrid; IsYGrid = yGrid;
                DataCollection.IsSymbols = symbols; DataCollection.IsEvents = events;
                ApplyView(view);
                ToolMode = ToolMode.Results;
                Draw(Screen);
            }
        }

        private static void Arrange(FrameworkElement element, double width, double height)
        {
            element.Measure(new Size(width, height));
            element.Arrange(new Rect(0, 0, width, height));
            element.UpdateLayout();
        }

        public void SaveJpeg(string path)
        {
            JpegBitmapEncoder encoder = new JpegBitmapEncoder { QualityLevel = 90 };
            encoder.Frames.Add(BitmapFrame.Create(RenderImage(1100, 700, 96, false)));
            using (FileStream fs = File.Create(path))
            {
                encoder.Save(fs);
            }
        }

        public void Print()
        {
            if (DataCollection == null) return;
            try
            {
                PrintManager.Print(m_fileName);
            }
            catch (Exception ex)
            {
                LogError("Chart print: " + ex.Message);
            }
        }

        /// <summary>
        /// With key 340 at 1 (an export asked for the chart image) writes the JPEG to the path in
        /// key 341; otherwise opens the print preview.
        /// </summary>
        public void PrintPreview()
        {
            if (DataCollection == null) return;
            try
            {
                if (Convert.ToInt32(Application.Current.Properties[340]) == 1)
                    SaveJpeg(Convert.ToString(Application.Current.Properties[341]));
                else
                    PrintManager.PrintPreview(m_fileName);
            }
            catch (Exception ex)
            {
                LogError("Chart print preview: " + ex.Message);
            }
        }

        #endregion
    }
}
