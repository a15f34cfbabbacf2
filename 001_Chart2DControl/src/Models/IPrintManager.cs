/*
 * Declares a print component's members: owner Window, read-only printing flag, grid, symbol, event
 * and zoom switches, page size, a Legend, a Border visual, a zoom entry, and Print and
 * PrintPreview taking a file path.
 */
using System.Windows.Controls;
using Chart2DControl.ViewModels;
using System.Windows;

namespace Chart2DControl.Models
{
    public interface IPrintManager
    {
        Window ParentWindow { get; set; }
        bool IsPrinting { get; }
        bool IsXGrid { get; set; }
        bool IsYGrid { get; set; }
        bool IsSymbol { get; set; }
        bool IsEvent { get; set; }

        bool IsZoom { get; set; }
        double PrintWidth { get; set; }
        double PrintHeight { get; set; }
        Legend Legend { get; set; }
        Border PrintVisual { get; }
        ZoomRestoreEntry Zoom { get; set; }

        void Print(string filePath);
        void PrintPreview(string filePath);
    }
}
