using System.IO;
using System.Printing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Chart2DControl.Models;

namespace Chart2DControl.ViewModels
{
    /// <summary>
    /// Prints the chart, or shows it in a ChartDocumentViewer, as one landscape page drawn with
    /// this manager's grid, symbol and event settings (the view model keeps them equal to the
    /// screen's).
    /// </summary>
    public class PrintManager : IPrintManager
    {
        private readonly Chart2DViewModel m_vm;

        public PrintManager(Chart2DViewModel vm)
        {
            m_vm = vm;
            IsXGrid = IsYGrid = true;
            IsZoom = true;
            // A4 landscape at 96 units per inch until a printer gives its printable area.
            PrintWidth = 1122;
            PrintHeight = 793;
        }

        public Window ParentWindow { get; set; }
        public bool IsPrinting { get; private set; }
        public bool IsXGrid { get; set; }
        public bool IsYGrid { get; set; }
        public bool IsSymbol { get; set; }
        public bool IsEvent { get; set; }
        /// <summary>
        /// True prints the zoomed view, false the full log.
        /// </summary>
        public bool IsZoom { get; set; }
        public double PrintWidth { get; set; }
        public double PrintHeight { get; set; }
        public Legend Legend { get; set; }
        public Border PrintVisual { get; private set; }
        /// <summary>
        /// The view last zoomed to.
        /// </summary>
        public ZoomRestoreEntry Zoom { get; set; }

        private void BuildPrintVisual()
        {
            PrintVisual = new Border { Width = PrintWidth, Height = PrintHeight, Background = Brushes.White };
            PrintVisual.Child = new Image { Source = m_vm.RenderImage(PrintWidth, PrintHeight, 192, true), Stretch = Stretch.Uniform };
            PrintVisual.Measure(new Size(PrintWidth, PrintHeight));
            PrintVisual.Arrange(new Rect(0, 0, PrintWidth, PrintHeight));
        }

        public void Print(string filePath)
        {
            PrintDialog pd = new PrintDialog();
            pd.PrintTicket.PageOrientation = PageOrientation.Landscape;
            if (pd.ShowDialog() != true)
                return;
            IsPrinting = true;
            try
            {
                PrintWidth = pd.PrintableAreaWidth;
                PrintHeight = pd.PrintableAreaHeight;
                BuildPrintVisual();
                pd.PrintVisual(PrintVisual, Path.GetFileName(filePath));
            }
            finally
            {
                IsPrinting = false;
            }
        }

        /// <summary>
        /// The viewer's print button sets key 377, which the main view turns into Print.
        /// </summary>
        public void PrintPreview(string filePath)
        {
            BuildPrintVisual();
            FixedPage page = new FixedPage { Width = PrintWidth, Height = PrintHeight };
            page.Children.Add(PrintVisual);
            FixedDocument doc = new FixedDocument();
            doc.DocumentPaginator.PageSize = new Size(PrintWidth, PrintHeight);
            doc.Pages.Add(new PageContent { Child = page });
            Window window = new Window
            {
                Title = "Print Preview - " + Path.GetFileName(filePath),
                Owner = ParentWindow,
                Width = 900,
                Height = 700,
                Content = new ChartDocumentViewer { Document = doc }
            };
            window.Show();
        }
    }
}
