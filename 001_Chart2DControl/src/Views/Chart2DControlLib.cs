/*
 * Wraps a Chart2DViewModel as a WPF user control: the view model's screen layout becomes the
 * content, and the public properties and methods pass straight through to it. Resizing the plot
 * host redraws the chart. The three mouse handlers on the chart canvas turn a left-button press,
 * drag and release into a rubber-band zoom, and a double click into one zoom-out step. They share
 * the drag start point and the dragging flag.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Chart2DControl.Models;
using Chart2DControl.ViewModels;
using Lansano.Library.Component.ErrorLog;
using Lansano.Library.Component.LogFile;

namespace Chart2DControl.Views
{
    /// <summary>
    /// The chart control LogViewer hosts: title, axes, plot, legend and results line. The drawing,
    /// zoom and image work is done by its Chart2DViewModel.
    /// </summary>
    public class Chart2DControlLib : UserControl
    {
        /// <summary>
        /// Application.Current.Properties keys a date/time range dialog sets (DateTime values)
        /// before calling ZoomIn, to zoom to that range instead of one step.
        /// </summary>
        public const int ZoomStartTimeKey = 320, ZoomEndTimeKey = 321;

        private readonly Chart2DViewModel m_vm;
        private Point m_dragStart;
        private bool m_isDragging;

        public Chart2DControlLib(IErrorLog errorLog)
        {
            m_vm = new Chart2DViewModel(errorLog);
            Content = m_vm.Screen.Root;
            // Draw sizes the text canvas from the host's actual width and height, so each size
            // change redraws the chart at the new size.
            m_vm.Screen.Host.SizeChanged += (s, e) => m_vm.Draw(m_vm.Screen);
            Canvas chart = m_vm.Screen.ChartCanvas;
            chart.MouseLeftButtonDown += Chart_MouseLeftButtonDown;
            chart.MouseMove += Chart_MouseMove;
            chart.MouseLeftButtonUp += Chart_MouseLeftButtonUp;
        }

        public DataCollection2Y DataCollection { get { return m_vm.DataCollection; } }
        public IPrintManager PrintManager { get { return m_vm.PrintManager; } }
        public Window ParentWindow { get { return m_vm.PrintManager.ParentWindow; } set { m_vm.PrintManager.ParentWindow = value; } }

        public string Title { get { return m_vm.Title; } set { m_vm.Title = value; } }
        public string XLabel { get { return m_vm.XLabel; } set { m_vm.XLabel = value; } }
        public string YLabel { get { return m_vm.YLabel; } set { m_vm.YLabel = value; } }
        public string Y2Label { get { return m_vm.Y2Label; } set { m_vm.Y2Label = value; } }
        public bool IsXGrid { get { return m_vm.IsXGrid; } set { m_vm.IsXGrid = value; } }
        public bool IsYGrid { get { return m_vm.IsYGrid; } set { m_vm.IsYGrid = value; } }
        public bool IsLegend { get { return m_vm.IsLegend; } set { m_vm.IsLegend = value; } }
        public bool IsShowCheckBoxes { get { return m_vm.IsShowCheckBoxes; } set { m_vm.IsShowCheckBoxes = value; } }
        public bool IsXMajorTickMarks { get { return m_vm.IsXMajorTickMarks; } set { m_vm.IsXMajorTickMarks = value; } }
        public bool IsYMajorTickMarks { get { return m_vm.IsYMajorTickMarks; } set { m_vm.IsYMajorTickMarks = value; } }
        public bool IsY2MajorTickMarks { get { return m_vm.IsY2MajorTickMarks; } set { m_vm.IsY2MajorTickMarks = value; } }
        public XAxisFormatEnum XAxisFormat { get { return m_vm.XAxisFormat; } set { m_vm.XAxisFormat = value; } }
        public int RecordCount { get; set; }

        public void Open(ILogFile logFile) { m_vm.Open(logFile); }
        public void Close() { m_vm.Close(); }
        public void Refresh(bool alarmChanged) { m_vm.Refresh(alarmChanged); }
        /// <summary>
        /// Needs Open first: DataCollection is null until then and again after Close.
        /// </summary>
        public void AddDataSeries(DataSeries2Y ds) { m_vm.DataCollection.DataList.Add(ds); }
        public void SetY1Axis(double min, double max) { m_vm.SetY1Axis(min, max); }
        public void SetY2Axis(double min, double max) { m_vm.SetY2Axis(min, max); }
        public void ZoomIn() { m_vm.ZoomIn(); }
        public void ZoomOut() { m_vm.ZoomOut(); }
        public void ClearZoom() { m_vm.ClearZoom(); }
        public void Print() { m_vm.Print(); }
        public void PrintPreview() { m_vm.PrintPreview(); }
        /// <summary>
        /// Returns the current-view statistics text from PublishStats, which for non-event logs
        /// also writes it to key 300.
        /// </summary>
        public string getStats(string title) { return m_vm.PublishStats(); }
        public string getDataOut(string title) { return m_vm.GetDataOut(title); }

        /// <summary>
        /// A double click zooms out one level; a single press starts the zoom rectangle.
        /// </summary>
        private void Chart_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only the Results tool mode reacts, and RenderImage sets None while it draws
            // off-screen. With no log open there is nothing to zoom.
            if (m_vm.ToolMode != ToolMode.Results || m_vm.DataCollection == null)
                return;
            // The second press of a double click arrives with ClickCount 2 and zooms out instead
            // of starting a new drag.
            if (e.ClickCount == 2)
            {
                m_vm.ZoomOut();
                return;
            }
            m_dragStart = e.GetPosition(m_vm.Screen.ChartCanvas);
            m_isDragging = true;
            // Capturing the mouse keeps move and release events coming to the canvas when the
            // pointer leaves it mid-drag, so the release still ends the drag.
            m_vm.Screen.ChartCanvas.CaptureMouse();
            // Shows a zero-size rectangle at the press point, which the move handler then
            // stretches.
            m_vm.ShowZoomRectangle(m_dragStart, m_dragStart);
        }

        private void Chart_MouseMove(object sender, MouseEventArgs e)
        {
            if (m_isDragging)
                m_vm.ShowZoomRectangle(m_dragStart, e.GetPosition(m_vm.Screen.ChartCanvas));
        }

        private void Chart_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (!m_isDragging)
                return;
            m_isDragging = false;
            // ZoomToRectangle removes the rectangle and ignores drags under 3 pixels wide, so a
            // plain click changes nothing.
            m_vm.Screen.ChartCanvas.ReleaseMouseCapture();
            m_vm.ZoomToRectangle(m_dragStart, e.GetPosition(m_vm.Screen.ChartCanvas));
        }
    }
}
