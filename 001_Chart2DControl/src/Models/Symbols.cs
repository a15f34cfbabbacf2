/*
 * Draws a marker at a point on a WPF Canvas. With SymbolType Circle, AddSymbol adds a 4 x 4
 * ellipse outlined in BorderColor and centred on the point; with None, the default, it adds
 * nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace LineCharts.Models
{
    public enum SymbolTypeEnum
    {
        None,
        Circle
    }

    /// <summary>
    /// Marker drawn at each point by the canvas (non-visual) drawing path.
    /// </summary>
    public class Symbols
    {
        public Brush BorderColor { get; set; }
        public SymbolTypeEnum SymbolType { get; set; }

        public Symbols()
        {
            BorderColor = Brushes.Black;
            SymbolType = SymbolTypeEnum.None;
        }

        public void AddSymbol(Canvas canvas, Point pt)
        {
            if (SymbolType != SymbolTypeEnum.Circle)
                return;
            Ellipse ellipse = new Ellipse { Width = 4, Height = 4, Stroke = BorderColor, StrokeThickness = 1 };
            // Offsetting by half the 4-pixel size centres the ellipse: a point at (100, 50) gets
            // its top-left corner at (98, 48).
            Canvas.SetLeft(ellipse, pt.X - 2);
            Canvas.SetTop(ellipse, pt.Y - 2);
            canvas.Children.Add(ellipse);
        }
    }
}
