using System.Windows;
using System.Windows.Media;

namespace DataTimePoint
{
    /// <summary>
    /// Hosts the DrawingVisuals the data collections draw the series into.
    /// </summary>
    public class DrawingCanvas : FrameworkElement
    {
        private readonly VisualCollection m_visuals;

        public DrawingCanvas()
        {
            m_visuals = new VisualCollection(this);
        }

        protected override int VisualChildrenCount { get { return m_visuals.Count; } }

        protected override Visual GetVisualChild(int index) { return m_visuals[index]; }

        /// <summary>
        /// A visual still hosted by another canvas (the screen or a print layout) is moved here.
        /// </summary>
        public void AddVisual(Visual visual)
        {
            DrawingCanvas owner = VisualTreeHelper.GetParent(visual) as DrawingCanvas;
            if (owner != null) owner.DeleteVisual(visual);
            m_visuals.Add(visual);
        }

        /// <summary>
        /// Removing a visual this canvas does not hold does nothing.
        /// </summary>
        public void DeleteVisual(Visual visual)
        {
            m_visuals.Remove(visual);
        }
    }
}
