using System;
using System.Windows;
using LogViewer.Models;
using LogViewer.Views;

namespace LogViewer
{
    /// <summary>
    /// Program start: SytaVanGraph.exe ["log file"] [brand/mode, e.g. SensorWATCH].
    /// </summary>
    public class App : Application
    {
        [STAThread]
        public static void Main(string[] args)
        {
            // The Application comes first: the view model builds the chart control (a UIElement)
            // and everything shares state through Application.Current.Properties.
            App app = new App();
            app.ShutdownMode = ShutdownMode.OnMainWindowClose;

            // Keys the toolbar and menu handlers unbox before any file is open.
            app.Properties[302] = "";
            app.Properties[303] = false;
            app.Properties[304] = false;
            app.Properties[308] = 0.0;
            app.Properties[309] = 0.0;
            app.Properties[310] = "";
            app.Properties[314] = 0;
            app.Properties[355] = "";

            MainViewModel viewModel = new MainViewModel();
            // The file is opened by MainView.Window_Loaded through FilePath.
            if (args.Length > 0)
            {
                viewModel.FilePath = args[0];
            }
            if (args.Length > 1)
            {
                viewModel.OpenFrom = args[1];
            }

            MainView view = new MainView();
            view.DataContext = viewModel;
            app.Run(view);
        }
    }
}
