/*
 * Loads a logger's text download file, draws it in a chart control as line series with alarm
 * lines, and exposes commands for opening, printing, zooming, exporting and exiting. Open, and
 * RefreshChart for reloading the same path, is the main path. It closes the chart and loads the
 * file into a fresh LogFile, raises events so the view can show or hide its events, statistics and
 * summary panels, and publishes numbered entries into Application.Current.Properties for other
 * code. It then configures the axes and adds one series per Y1 and Y2 column. Loaded must run
 * before any file is opened, because it creates the colour palette and hooks up the recent-file
 * menu. Symbol, event and grid choices are kept in fields so that each newly opened chart gets
 * them again.
 */
using LineCharts.Models;
using Chart2DControl.Models;
using Chart2DControl.Views;
using Lansano.Library.Component.ErrorLog;
using Lansano.Library.Component.LogFile;
using Lansano.Library.Component.Utils;
using Microsoft.Win32;
using SummaryReport;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using File = System.IO.File;
using WPF.Components.Controls;
using WPFMessageBox = WPF.Components.Controls.WPFMessageBox;
using WPFMessageBoxResult = WPF.Components.Controls.WPFMessageBoxResult;

namespace LogViewer.Models
{
    /// <summary>
    /// View model for the viewer window. It holds the loaded LogFile and the single chart control,
    /// and turns commands from the view into file and chart operations. OnPropertyChanged and
    /// ErrorLog come from ViewModelBase.
    /// </summary>
    public class MainViewModel : ViewModelBase
    {
        #region Data Members

        /// <summary>
        /// Backing store for WindowTitle. Its current value is also passed as the title to the
        /// chart's data export and statistics calls.
        /// </summary>
        private string m_windowTitle = "";
        /// <summary>
        /// The log loaded by the last Open or RefreshChart. It is replaced by a new LogFile on
        /// every load attempt, including attempts whose Load call fails.
        /// </summary>
        private ILogFile m_logFile = null;
        /// <summary>
        /// Series palette, indexed by series position: Y1 series take entries from index 0 and Y2
        /// series continue after them. It stays null until Loaded runs, and the Y1 and Y2 series of
        /// one log together must fit within its length.
        /// </summary>
        private Brush[] m_brushes = null;
        /// <summary>
        /// Path of the log being shown. It is assigned before loading, so it holds the chosen path
        /// even when that load fails. Export and RefreshChart reuse it.
        /// </summary>
        private string m_filePath = "";

        private bool m_isLandscape = true;
        /// <summary>
        /// Grid choices that persist across opens; ConfigureChart copies them onto each newly
        /// opened chart.
        /// </summary>
        private bool m_isXGrid = true;
        private bool m_isYGrid = true;
        /// <summary>
        /// Cleared by Print while a print is running. IsPrintEnabled combines it with m_isLogOpen.
        /// </summary>
        private bool m_isPrintEnabled = true;
        /// <summary>
        /// Launcher name compared in About, Help and Open to choose the about box, the help
        /// document and the decimal handling.
        /// </summary>
        private string m_OpenFrom = "";
        /// <summary>
        /// Second launcher name. Help tests it before OpenFrom, and Open uses it to seed the file
        /// dialog's folder from the registry.
        /// </summary>
        private string m_OpenFrom2 = "";
        public string fullsessionContent = "";
        /// <summary>
        /// Written by Stats with the statistics text the chart returns for the current view.
        /// </summary>
        public string currentviewContent = "";
        /// <summary>
        /// Logger title, serial number and MAC address, copied from the log on each successful load
        /// for other code to read.
        /// </summary>
        public string loggerName = "";
        public string loggerSN = "";
        public string macAddress = "";
        private bool m_hideSerialNo = false;
        /// <summary>
        /// Owner for the message boxes and the chart. Its cursor is reset to the arrow when a load
        /// fails or is cancelled, so it must be assigned before Open or RefreshChart can reach
        /// those branches.
        /// </summary>
        private Window m_parentWindow = null;
        public string highalarmStr = "";
        public string lowalarmStr = "";
        /// <summary>
        /// Label shown in front of the *.txt pattern in the open dialog's filter.
        /// </summary>
        public string fileType = "Easylog Download File";

        #region Commands

        /// <summary>
        /// Command fields, each filled on the first read of its matching property and reused
        /// afterwards. The public ones can be read directly and stay null until that first read,
        /// except printPreviewCommand, which the constructor creates.
        /// </summary>
        public ICommand openCommand;
        public ICommand printCommand;
        public ICommand printPreviewCommand;
        public ICommand helpCommand;
        public ICommand zoomInCommand;
        private ICommand saveCommand;
        private ICommand statsCommand;
        private ICommand loadedCommand;
        private ICommand zoomOutCommand;
        private ICommand exportCommand;
        private ICommand exitCommand;
        private ICommand clearzoomCommand;

        /// <summary>
        /// Native export entry points, bound from the DLL when first called. Export catches any
        /// failure here, including a missing library, and records it in ErrorLog. GenerateChart
        /// takes the log path and whether to chart in Fahrenheit.
        /// </summary>
        [DllImport("ExportToExcel.dll", EntryPoint = "GenerateChart", SetLastError = true)]
        internal static extern void GenerateChart([MarshalAs(UnmanagedType.LPTStr)] string fileName, bool bGenChartWithFahrenheit);

        /// <summary>
        /// Takes only the log path; Export calls it for event loggers instead of GenerateChart.
        /// </summary>
        [DllImport("ExportToExcel.dll", EntryPoint = "GenerateData", SetLastError = true)]
        internal static extern void GenerateData([MarshalAs(UnmanagedType.LPTStr)] string fileName);

        #endregion

        #endregion

        #region Events

        /// <summary>
        /// Raised towards the view. HideStatistics, ShowStatistics, HideSummary, ShowSummary,
        /// resetStats and startPrintPreview are invoked without a null check, so the view must
        /// subscribe to them before loading or previewing. HideEvents, ShowEvents, saveReadings and
        /// OpenEvent are checked first.
        /// </summary>
        public event EventHandler OpenEvent;
        public event EventHandler HideEvents;
        public event EventHandler ShowEvents;
        public event EventHandler populateComments;
        public event EventHandler HideStatistics;
        public event EventHandler HideSummary;
        public event EventHandler ShowSummary;
        public event EventHandler ShowStatistics;
        /// <summary>
        /// Raised when the user chooses Yes to saving changed comments before another file is
        /// opened.
        /// </summary>
        public event EventHandler saveReadings;
        public event EventHandler updateDisplay;
        public event EventHandler resetStats;
        public event EventHandler startPrintPreview;
        #endregion

        #region Properties

        #region Chart

        /// <summary>
        /// Last symbol and event choices accepted by IsSymbols and IsEvents. Open and RefreshChart
        /// reapply them to each new chart's data collection after its series are added.
        /// </summary>
        private bool m_isLogOpen;
        private bool m_isSymbols;
        private bool m_isEvents;

        /// <summary>
        /// Get the chart control and view model.
        /// </summary>
        public Chart2DControlLib ChartControl { get; private set; }

        /// <summary>
        /// Get and set the most recent files list
        /// </summary>
        public RecentFileList RecentFileList {
            // Recent-files menu supplied from outside. Loaded configures it and each successful
            // load inserts its path, so it must be assigned before either runs.
            get;
            set;
        }

        public Window ParentWindow
        {
            get { return m_parentWindow; }
            set { m_parentWindow = value; }
        }

        /// <summary>
        /// Get and set true to view the symbols in the chart.
        /// </summary>
        public bool IsSymbols
        {
            // Reads the live flag from the chart's data collection, and returns false while no
            // collection exists.
            get
            {
                bool bIsOn = false;
                if (ChartControl != null && ChartControl.DataCollection != null)
                {
                    bIsOn = ChartControl.DataCollection.IsSymbols;
                }
                return bIsOn;
            }
            // While there is no data collection the assignment is dropped entirely, so m_isSymbols
            // only changes once a chart holds data.
            set
            {
                if (ChartControl != null && ChartControl.DataCollection != null)
                {
                    ChartControl.DataCollection.IsSymbols = value;
                    m_isSymbols = value;
                    OnPropertyChanged("IsSymbols");
                }
            }
        }

        /// <summary>
        /// Get and set true to view the events in the chart.
        /// </summary>
        public bool IsEvents
        {
            get
            {
                bool bIsOn = false;
                if (ChartControl != null && ChartControl.DataCollection != null)
                {
                    bIsOn = ChartControl.DataCollection.IsEvents;
                }
                return bIsOn;
            }
            // Same pattern as IsSymbols, for event markers: with no data collection the value is
            // discarded and m_isEvents keeps its old value.
            set
            {
                if (ChartControl != null && ChartControl.DataCollection != null)
                {
                    ChartControl.DataCollection.IsEvents = value;
                    m_isEvents = value;
                    OnPropertyChanged("IsEvents");
                }
            }
        }

        /// <summary>
        /// Get and set true to view the x axis grid in the chart.
        /// </summary>
        public bool IsXGrid
        {
            get
            {
                bool bIsOn = false;
                if (ChartControl != null)
                {
                    bIsOn = ChartControl.IsXGrid;
                }
                return bIsOn;
            }
            // Stores the choice for later opens and applies it to both the on-screen chart and its
            // print manager, so printouts match the screen. It then refreshes with true. Without a
            // chart control the value is discarded.
            set
            {
                if (ChartControl != null)
                {
                    m_isXGrid = value;
                    ChartControl.IsXGrid = m_isXGrid;
                    ChartControl.PrintManager.IsXGrid = m_isXGrid;
                    ChartControl.Refresh(true);
                    OnPropertyChanged("IsXGrid");
                }
            }
        }

        /// <summary>
        /// Get and set true to view the y axis grid in the chart.
        /// </summary>
        public bool IsYGrid
        {
            get
            {
                bool bIsOn = false;
                if (ChartControl != null)
                {
                    bIsOn = ChartControl.IsYGrid;
                }
                return bIsOn;
            }
            // Same steps as IsXGrid, for the Y axis grid.
            set
            {
                if (ChartControl != null)
                {
                    m_isYGrid = value;
                    ChartControl.IsYGrid = m_isYGrid;
                    ChartControl.PrintManager.IsYGrid = m_isYGrid;
                    ChartControl.Refresh(true);
                    OnPropertyChanged("IsYGrid");
                }
            }
        }

        /// <summary>
        /// Get and set the window title.
        /// </summary>
        public string WindowTitle
        {
            get { return m_windowTitle; }
            set
            {
                m_windowTitle = value;
                OnPropertyChanged("WindowTitle");
            }
        }

        /// <summary>
        /// Get and set the opened file path.
        /// </summary>
        public string FilePath
        {
            // Plain accessor with no change notification; assigning it loads nothing, and Open and
            // RefreshChart work with the field directly.
            get { return m_filePath; }
            set { m_filePath = value; }
        }

        /// <summary>
        /// Get and set the program which has started the logview
        /// </summary>
        public string OpenFrom
        {
            get { return m_OpenFrom; }
            set { m_OpenFrom = value; }
        }

        /// <summary>
        /// Get and set the actual program which has started the logview
        /// </summary>
        public string OpenFrom2
        {
            get { return m_OpenFrom2; }
            set { m_OpenFrom2 = value; }
        }

        /// <summary>
        /// Get and set the value of serialno
        /// </summary>
        public bool hideSerialNo
        {
            get { return m_hideSerialNo; }
            set { m_hideSerialNo = value; }
        }
        #endregion

        #region Log File
        /// <summary>
        /// Get and set true if a log has been opened.
        /// </summary>
        public bool IsLogOpen
        {
            get { return m_isLogOpen; }
            // Also raises notifications for the three enable properties, because each is derived
            // from m_isLogOpen. Assigning true again, as the toggles do, makes bindings re-query
            // them.
            set
            {
                m_isLogOpen = value;
                OnPropertyChanged("IsLogOpen");
                OnPropertyChanged("IsSymbolEnabled");
                OnPropertyChanged("IsEventEnabled");
                OnPropertyChanged("IsPrintEnabled");
            }
        }
        #endregion

        /// <summary>
        /// Check if symbols toggle button should be enabled
        /// </summary>
        public bool IsSymbolEnabled
        {
            get
            {
                // The != binds before &, and & binds before ?:. The result is therefore
                // !IsEventLogger only when a log is open and a LogFile exists, and false
                // otherwise. Example: with a log open and an event-logger file, (true & true) ?
                // !true : false gives false, so the symbols toggle is disabled.
                return m_isLogOpen & m_logFile != null ? !m_logFile.IsEventLogger : false;
            }
        }

        /// <summary>
        /// Check if events toggle button should be enabled
        /// </summary>
        public bool IsEventEnabled
        {
            get
            {
                // Same test as IsSymbolEnabled, so the two toggles are always enabled or disabled
                // together.
                return m_isLogOpen & m_logFile != null ? !m_logFile.IsEventLogger : false;
            }
        }

        /// <summary>
        /// Check if print buttons should be enabled
        /// </summary>
        public bool IsPrintEnabled
        {
            get
            {
                // Both flags must hold: the print buttons are off before any log is loaded and
                // while Print is running.
                return m_isLogOpen & m_isPrintEnabled;
            }
            set
            {
                m_isPrintEnabled = value;
                OnPropertyChanged("IsPrintEnabled");
            }
        }

        /// <summary>
        /// Get and set symbol viability.
        /// </summary>
        public Visibility SymbolVisibilty
        {
            // Derived on every read from the data collection's symbol flag. It is Hidden, not
            // Collapsed, when the flag is off or no collection exists.
            get
            {
                Visibility isVisible = Visibility.Hidden;
                if(ChartControl != null && ChartControl.DataCollection != null)
                {
                    isVisible = ChartControl.DataCollection.IsSymbols ? Visibility.Visible : Visibility.Hidden;
                }
                return isVisible;
            }
            // Ignores the assigned value and only raises a change notification, which makes
            // bindings re-read the getter.
            set
            {
                OnPropertyChanged("SymbolVisibilty");
            }
        }

        /// <summary>
        /// Get and set event viability.
        /// </summary>
        public Visibility EventVisibilty
        {
            get
            {
                Visibility isVisible = Visibility.Hidden;
                if (ChartControl != null && ChartControl.DataCollection != null)
                {
                    isVisible = ChartControl.DataCollection.IsEvents ? Visibility.Visible : Visibility.Hidden;
                }
                return isVisible;
            }
            // Same as SymbolVisibilty: the assigned value is ignored and only a notification is
            // raised.
            set
            {
                OnPropertyChanged("EventVisibilty");
            }
        }
        #endregion

        #region Constructor

        /// <summary>
        /// Initialise a new instance.
        /// </summary>
        public MainViewModel()
        {
            WindowTitle = "EasyLogGraph";
            // The only place ChartControl is assigned; later loads close and reopen this same
            // instance rather than replacing it.
            ChartControl = new Chart2DControlLib(ErrorLog);
            // Created here: the view's saveJPEG executes the field directly.
            printPreviewCommand = new Commands.DelegateCommand(PrintPreview, () => IsLogOpen);
            // No data collection exists yet, so this assignment is dropped and symbols start off
            // through m_isSymbols' default. The visibility line only raises a notification.
            IsSymbols = false;
            SymbolVisibilty = Visibility.Hidden;
        }

        #endregion

        #region Command Handling

        /// <summary>
        /// Get a command that displays the help file.
        /// </summary>
        public ICommand HelpCommand
        {
            get
            {
                // Help can always execute, unlike the commands gated on IsLogOpen.
                if (helpCommand == null)
                {
                    helpCommand = new Commands.DelegateCommand(Help, () => true);
                }

                return helpCommand;
            }
        }

        /// <summary>
        /// Get a command to handle loading of the view model.
        /// </summary>
        public ICommand LoadedCommand
        {
            get
            {
                if (loadedCommand == null)
                {
                    loadedCommand = new Commands.DelegateCommand(Loaded, () => true);
                }

                return loadedCommand;
            }
        }

        /// <summary>
        /// Get a command to open a log file.
        /// </summary>
        public ICommand OpenCommand
        {
            get
            {
                if (openCommand == null)
                {
                    // Can always execute. Its string parameter is passed to Open as the file path,
                    // and a null or empty value makes Open show the file dialog.
                    openCommand = new Commands.DelegateCommand<string>(Open, (d) => true);
                }

                return openCommand;
            }
        }

        /// <summary>
        /// Get a command to print.
        /// </summary>
        public ICommand PrintCommand
        {
            get
            {
                if (printCommand == null)
                {
                    // Print, preview, zoom, save, statistics and export commands can execute only
                    // while IsLogOpen is true.
                    printCommand = new Commands.DelegateCommand(Print, () => IsLogOpen);
                }
                return printCommand;
            }
        }
        /// <summary>
        /// Get a command to show the print preview.
        /// </summary>
        public ICommand PrintPreviewCommand
        {
            get
            {
                // Every read of this property resets application properties 340, 341 and 342 to 0,
                // an empty string and false, so anything that reads it also resets those entries.
                // The indexer assignment is tried first, and the entries are added if it throws.
                try
                {
                    (Application.Current.Properties)[340] = 0;
                    (Application.Current.Properties)[341] = "";
                    (Application.Current.Properties)[342] = false;
                }
                catch
                {
                    (Application.Current.Properties).Add(340, 0);
                    (Application.Current.Properties).Add(341, "");
                    (Application.Current.Properties).Add(342, false);
                }
                // Normally already non-null, because the constructor creates this command.
                if (printPreviewCommand == null)
                {
                    printPreviewCommand = new Commands.DelegateCommand(PrintPreview, () => IsLogOpen);
                }

                return printPreviewCommand;
            }
        }

        /// <summary>
        /// Get a command to zoom out.
        /// </summary>
        public ICommand ZoomOutCommand
        {
            get
            {
                if (zoomOutCommand == null)
                {
                    zoomOutCommand = new Commands.DelegateCommand(ZoomOut, () => IsLogOpen);
                }

                return zoomOutCommand;
            }
        }

        /// <summary>
        /// Get a command to zoom in.
        /// </summary>
        public ICommand ZoomInCommand
        {
            get
            {
                if (zoomInCommand == null)
                {
                    zoomInCommand = new Commands.DelegateCommand(ZoomIn, () => IsLogOpen);
                }

                return zoomInCommand;
            }
        }

        /// <summary>
        /// Get a command to clear zoom.
        /// </summary>
        public ICommand ClearZoomCommand
        {
            get
            {
                if (clearzoomCommand == null)
                {
                    clearzoomCommand = new Commands.DelegateCommand(ClearZoom, () => IsLogOpen);
                }

                return clearzoomCommand;
            }
        }

        public ICommand SaveCommand
        {
            get
            {
                if (saveCommand == null)
                {
                    saveCommand = new Commands.DelegateCommand(Save, () => IsLogOpen);
                }

                return saveCommand;
            }
        }
        public ICommand StatsCommand
        {
            get
            {
                if (statsCommand == null)
                {
                    statsCommand = new Commands.DelegateCommand(Stats, () => IsLogOpen);
                }

                return statsCommand;
            }
        }
        /// <summary>
        /// Get a command to export.
        /// </summary>
        public ICommand ExportCommand
        {
            get
            {
                if (exportCommand == null)
                {
                    exportCommand = new Commands.DelegateCommand(Export, () => IsLogOpen);
                }

                return exportCommand;
            }
        }

        /// <summary>
        /// Get a command to exit.
        /// </summary>
        public ICommand ExitCommand
        {
            get
            {
                if (exitCommand == null)
                {
                    // Built with the single-argument constructor, without an executability
                    // condition.
                    exitCommand = new Commands.DelegateCommand(Exit);
                }

                return exitCommand;
            }
        }

        public void About(Window parent)
        {
            // Launches from "Lansano" get AboutBox, and every other launch gets C_AboutBox.
            if (m_OpenFrom == "Lansano")
            {
                Views.AboutBox aboutBox = new Views.AboutBox(parent);
                aboutBox.ShowDialog();
            }
            else
            {
                Views.C_AboutBox aboutBox = new Views.C_AboutBox(parent);
                aboutBox.ShowDialog();
            }
        }
        private void Save()
        {
            // Hands the data export to the chart control, passing the current window title.
            ChartControl.getDataOut(m_windowTitle);
        }
        /// <summary>
        /// Keeps the chart's statistics text for the current title in currentviewContent, where
        /// other code reads it.
        /// </summary>
        private void Stats() { currentviewContent = ChartControl.getStats(m_windowTitle); }
        /// <summary>
        /// Command implementation for show help file.
        /// </summary>
        public void Help()
        {
            // Help documents are looked up beside the entry assembly, with a compiled help file as
            // the default. The second launcher name selects one of two PDFs depending on the
            // company attribute, and the first launcher name selects a third PDF. The second
            // launcher is tested first, so it wins when both names match.
            string folder = System.IO.Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            string helpFile = System.IO.Path.Combine(folder, "EasyLog USB.chm");
            if (m_OpenFrom2 == "EasyLogCC")
            {
                if (ApplicationAttributes.CompanyName == "Welrarex") {
                    helpFile = System.IO.Path.Combine(folder, "PCP Recorder.pdf");
                } else {
                    helpFile = System.IO.Path.Combine(folder, "EasyLog CC.pdf");
                }
            }
            else if (m_OpenFrom == "Lansano") {
                helpFile = System.IO.Path.Combine(folder, "EasyLog USB Software.pdf");
            }
            // The document is started only if it exists; otherwise a warning box is shown and
            // nothing else changes.
            if (File.Exists(helpFile))
            {
                Common.StartProcess(helpFile);
            }
            else
            {
                System.Windows.MessageBox.Show("Unable to locate help file", "Unable To Locate Help", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        /// <summary>
        /// Toggle the symbols on the chart.
        /// </summary>
        public void ToggleSymbol()
        {
            // Flips the flag through IsSymbols, so the change takes effect only once the chart has
            // a data collection. The print manager is given the same flag so printouts match, and
            // Refresh(false) redraws the chart.
            IsSymbols = !IsSymbols;
            SymbolVisibilty = IsSymbols ? Visibility.Visible : Visibility.Hidden;
            ChartControl.PrintManager.IsSymbol = IsSymbols;
            ChartControl.Refresh(false);
            // Re-raises the notifications for the enable properties that depend on IsLogOpen.
            IsLogOpen = true;
        }

        /// <summary>
        /// Toggle the events on the chart.
        /// </summary>
        public void ToggleEvents()
        {
            // Same sequence as ToggleSymbol, for event markers and the print manager's event flag.
            IsEvents = !IsEvents;
            EventVisibilty = IsEvents ? Visibility.Visible : Visibility.Hidden;
            ChartControl.PrintManager.IsEvent = IsEvents;
            ChartControl.Refresh(false);
            IsLogOpen = true;
        }

        /// <summary>
        /// Command implementation dealing with loading of the model.
        /// </summary>
        private void Loaded()
        {
            // Builds the eight-brush palette that every series indexes into. The same brush
            // appears at two positions.
            m_brushes = new Brush[] { Brushes.Red, Brushes.Green, Brushes.Blue,
                Brushes.DarkRed, Brushes.DarkRed, Brushes.DarkGreen, Brushes.DarkBlue, Brushes.DarkGray };

            // The recent list is capped at six entries. A menu click calls Open with the stored
            // path, and because that path is non-empty, Open skips the file dialog but still asks
            // about unsaved comments.
            RecentFileList.MaxNumberOfFiles = 6;
            /* Register file selection event */
            RecentFileList.MenuClick += new EventHandler<RecentFileList.MenuClickEventArgs>((s, e) => Open(e.Filepath));
        }

        /// <summary>
        /// Command implementation to print the chart.
        /// </summary>
        private void Print()
        {
            // The print buttons are disabled for the duration of the chart's print call. If that
            // call throws, the re-enable line is skipped and the buttons stay off.
            IsPrintEnabled = false;
            ChartControl.Print();
            IsPrintEnabled = true;
        }

        private void PrintPreview()
        {
            // Subscribers run before the chart starts its preview. There is no null check, so a
            // subscriber must exist.
            startPrintPreview(this, null);
            ChartControl.PrintPreview();
        }

        /// <summary>
        /// Command implementation to zoom out.
        /// </summary>
        private void ZoomOut()
        {
            ChartControl.ZoomOut();
        }

        /// <summary>
        /// Command implementation to zoom in.
        /// </summary>
        private void ZoomIn()
        {
            ChartControl.ZoomIn();
        }
        /// <summary>
        /// After the chart clears its zoom, application property 314 is reset to 0; it is added if
        /// the indexer assignment throws.
        /// </summary>
        private void ClearZoom()
        {
            ChartControl.ClearZoom();
            try {
                (Application.Current.Properties)[314] = 0;
            }
            catch { (Application.Current.Properties).Add(314, 0); }
        }

        /// <summary>
        /// Command implementation for exporting data.
        /// </summary>
        private void Export()
        {
            // Works only while the current log is still on disk. Event loggers export raw data
            // through GenerateData and return early; other logs export a chart in the log's
            // temperature unit. A missing file is turned into an exception so it reaches the same
            // catch as native failures, and it is recorded in ErrorLog rather than shown to the
            // user.
            try
            {
                if (File.Exists(m_filePath))
                {
                    if (m_logFile.IsEventLogger)
                    {
                        GenerateData(m_filePath);
                        return;
                    }
                    GenerateChart(m_filePath, m_logFile.IsFahrenheit);
                }
                else
                {
                    throw new Exception("could not find file " + m_filePath);
                }
            }
            catch (Exception ex)
            {
                ErrorLog.Error("Failed to export chart data: " + ex.Message);
            }
        }

        /// <summary>
        /// Reload the current log file and refresh the chart display.
        /// </summary>
        public void RefreshChart()
        {
            // Reloads m_filePath from disk into a fresh LogFile and rebuilds the chart with the
            // same steps as Open. It does this without the unsaved-comments prompt, the file
            // dialog or the reset of key 370. The chart is closed before loading, so a failed or
            // cancelled load leaves it closed.
            ChartControl.Close();
            m_logFile = new LogFile();

            if (m_logFile.Load(m_filePath))
            {
                // A load can succeed with warnings. The user sees them with OK or Cancel, and
                // Cancel returns with the cursor restored and IsLogOpen unchanged.
                if (m_logFile.ErrorMessage.Length > 0)
                {
                    WPFMessageBox.ParentWindow = m_parentWindow;
                    WPFMessageBoxResult result = WPFMessageBox.Show("Open", m_logFile.ErrorMessage, m_logFile.ErrorDetails,
                        WPFMessageBoxButtons.OKCancel, WPFMessageBoxImage.Alert);
                    if (result == WPFMessageBoxResult.Cancel)
                    {
                        m_parentWindow.Cursor = Cursors.Arrow;
                        return;
                    }
                }

                // The events panel follows whether the file contains any events.
                if (!m_logFile.gotEvents)
                {
                    if (HideEvents != null)
                    {
                        HideEvents(this, null);
                    }
                }
                else
                {
                    if (ShowEvents != null)
                    {
                        ShowEvents(this, null);
                    }
                }

                // The statistics panel is shown only for the Count, Statistic and State event
                // types. Key 355 then holds "state" for State logs and an empty string for the
                // other two. For any other type, key 355 keeps whatever value it had before.
                if (m_logFile.EventType != LogEventType.Count
                    && m_logFile.EventType != LogEventType.Statistic
                    && m_logFile.EventType != LogEventType.State)
                {
                    HideStatistics(this, null);
                }
                else
                {
                    ShowStatistics(this, null);
                    if (m_logFile.EventType == LogEventType.State) {
                        try {
                            (Application.Current.Properties).Add(355, "state");
                        } catch { (Application.Current.Properties)[355] = "state"; }
                    } else {
                        try { (Application.Current.Properties).Add(355, ""); } catch { (Application.Current.Properties)[355] = ""; }
                    }
                }

                /* serialize the multiple series */
                List<int> Y1Y2List = new List<int>();
                // Y1 positions come first, then Y2 positions. For example, Y1Positions [1, 2] and
                // Y2Positions [4] give [1, 2, 4].
                Y1Y2List.AddRange(m_logFile.Y1Positions);
                Y1Y2List.AddRange(m_logFile.Y2Positions);
                // Keys 300 and 301 both receive the log's full session text, 302 is emptied, 303
                // and 304 are cleared, 312 receives the combined position list and 313 the comment
                // positions.
                try
                {
                    (Application.Current.Properties).Add(300, m_logFile.fullsessionContent);
                    (Application.Current.Properties).Add(301, m_logFile.fullsessionContent);
                    (Application.Current.Properties).Add(302, "");
                    (Application.Current.Properties).Add(303, false);
                    (Application.Current.Properties).Add(304, false);
                    (Application.Current.Properties).Add(312, Y1Y2List);
                    (Application.Current.Properties).Add(313, m_logFile.commentsPos);
                }
                catch
                {
                    (Application.Current.Properties)[300] = m_logFile.fullsessionContent;
                    (Application.Current.Properties)[301] = m_logFile.fullsessionContent;
                    (Application.Current.Properties)[302] = "";
                    (Application.Current.Properties)[303] = false;
                    (Application.Current.Properties)[304] = false;
                    (Application.Current.Properties)[312] = Y1Y2List;
                    (Application.Current.Properties)[313] = m_logFile.commentsPos;
                }
                loggerName = m_logFile.Title;
                loggerSN = m_logFile.serialNo;
                macAddress = m_logFile.macAddress;

                // For launches other than the first launcher name, a Y1 decimal count of 0 is
                // raised to 1 before the chart reads the log.
                if (m_OpenFrom != "Lansano")
                {
                    if (m_logFile.y1NoDecimals == 0)
                    {
                        m_logFile.y1NoDecimals = 1;
                    }
                }
                // Order matters here. The chart is opened on the log before its axes are
                // configured and series added, and the remembered symbol and event flags are
                // applied only after AddChartData has filled the data collection.
                ChartControl.Open(m_logFile);
                ConfigureChart(m_filePath);
                AddChartData(m_filePath);
                ChartControl.DataCollection.IsSymbols = m_isSymbols;
                ChartControl.DataCollection.IsEvents = m_isEvents;
                ChartControl.ParentWindow = ParentWindow;
                // Only a successful load adds the path to the recent list.
                RecentFileList.InsertFile(m_filePath);
                ChartControl.Refresh(false);
                if(OpenEvent != null)
                {
                }
                IsLogOpen = true;
            }
            else
            {
                // When Load fails, the error is shown with OK only and the cursor is reset.
                // m_logFile keeps the failed LogFile, and IsLogOpen keeps its previous value.
                WPFMessageBox.ParentWindow = m_parentWindow;
                WPFMessageBox.Show("Open", m_logFile.ErrorMessage, m_logFile.ErrorDetails,
                    WPFMessageBoxButtons.OK, WPFMessageBoxImage.Error);

                m_parentWindow.Cursor = Cursors.Arrow;
            }


        }
        /// <summary>
        /// Open the log file specified by the specified file path.
        /// </summary>
        /// <param name="filePath">The file path of the log file.</param>
        /// 
        public void Open(string filePath)
        {
            // The try covers only the unsaved-comments check. updateDisplay is raised first; then,
            // if key 370 reads true, Yes raises saveReadings and continues, No continues without
            // saving, and Cancel stops the open. Any exception in this block, including an
            // unsubscribed updateDisplay, is swallowed and the open goes on.
            try
            {
                updateDisplay(this, null);
                if (Convert.ToBoolean((Application.Current.Properties)[370]))
                {
                    MessageBoxResult result = System.Windows.MessageBox.Show("Comments have been added or modified. Do you want to save the changes?"
                                                , "Save Changes?", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                    if (result == MessageBoxResult.Yes)
                    {
                        if (saveReadings != null)
                        {
                            saveReadings(this, null);
                        }
                    }
                    else if (result == MessageBoxResult.Cancel)
                    {
                        return;
                    }
                }
            }
            catch {/*ignore*/ }
            // Raised before the file dialog, so subscribers are notified even when the user then
            // cancels the dialog.
            resetStats(this, null);
            // A null or empty path shows the dialog. Cancelling it returns before m_filePath, key
            // 370 or the chart change.
            if (filePath == null || filePath.Length == 0)
            {
                OpenFileDialog openFile = new OpenFileDialog();
                openFile.Filter = fileType + " (*.txt)|*.txt|All files (*.*)|*.*";
                if (OpenFrom2 == "EasyLogCC")
                {
                    // Registry.GetValue returns null when the key is absent and the supplied
                    // Documents folder when only the value is missing. The result becomes the
                    // dialog's starting folder only if that directory exists.
                    object elcc_path = Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\Lansano Electronics\EasyLog CC\Settings", "Saved Directory", Environment.GetFolderPath(Environment.SpecialFolder.Personal));
                    if (elcc_path != null)
                    {
                        String selected_path = elcc_path.ToString();
                        if (Directory.Exists(selected_path)) openFile.InitialDirectory = selected_path;
                    }
                }

                openFile.CheckFileExists = true;
                // Only a confirmed dialog sets m_filePath; from here on the chosen path is used
                // for loading, the recent list and later exports.
                if (openFile.ShowDialog() == true) m_filePath = openFile.FileName;
                else { return; }
            }
            else
            {
                m_filePath = filePath;
            }
            // Key 370 is the comments-changed flag: the new log starts with none. Add throws when
            // the key already exists, so the first open adds the entry and later opens overwrite it
            // through the indexer. The same pattern is used for every numbered application property
            // below.
            try { (Application.Current.Properties).Add(370, false); }
            catch { (Application.Current.Properties)[370] = false; }
            ChartControl.Close();
            m_logFile = new LogFile();

            if (m_logFile.Load(m_filePath))
            {
                // After a warning Cancel, key 370 has already been reset, m_filePath already
                // points at the new file and the previous chart is already closed.
                if (m_logFile.ErrorMessage.Length > 0)
                {
                    WPFMessageBox.ParentWindow = m_parentWindow;
                    WPFMessageBoxResult result = WPFMessageBox.Show("Open", m_logFile.ErrorMessage, m_logFile.ErrorDetails,
                        WPFMessageBoxButtons.OKCancel, WPFMessageBoxImage.Alert);
                    if (result == WPFMessageBoxResult.Cancel)
                    {
                        m_parentWindow.Cursor = Cursors.Arrow;
                        return;
                    }
                }

                /* do not display events if no events in file */
                if (!m_logFile.gotEvents)
                {
                    // HideEvents and ShowEvents are null-checked, so the view may leave them
                    // unsubscribed.
                    if (HideEvents != null)
                    {
                        HideEvents(this, null);
                    }
                }
                else
                {
                    if (ShowEvents != null)
                    {
                        ShowEvents(this, null);
                    }
                }

                /* do not display statistics if hidden */
                if (m_logFile.EventType != LogEventType.Count
                    && m_logFile.EventType != LogEventType.Statistic
                    && m_logFile.EventType != LogEventType.State)
                {
                    // Every event type other than Count, Statistic and State hides the statistics
                    // panel.
                    HideStatistics(this, null);
                }
                else
                {
                    ShowStatistics(this, null);
                    if (m_logFile.EventType == LogEventType.State) {
                        try {
                            (Application.Current.Properties).Add(355, "state");
                        } catch { (Application.Current.Properties)[355] = "state"; }
                    } else {
                        try { (Application.Current.Properties).Add(355, ""); } catch { (Application.Current.Properties)[355] = ""; }
                    }
                }

                /* serialize the multiple series */
                List<int> Y1Y2List = new List<int>();
                // The combined list does not record where Y1 ends, so a reader of key 312 needs
                // the log's Y1 count to split it.
                Y1Y2List.AddRange(m_logFile.Y1Positions);
                Y1Y2List.AddRange(m_logFile.Y2Positions);
                // The whole batch is tried with Add first. If any key already exists, the catch
                // rewrites all seven through the indexer, including entries the try had already
                // added.
                try
                {
                    (Application.Current.Properties).Add(300, m_logFile.fullsessionContent);
                    (Application.Current.Properties).Add(301, m_logFile.fullsessionContent);
                    (Application.Current.Properties).Add(302, "");
                    (Application.Current.Properties).Add(303, false);
                    (Application.Current.Properties).Add(304, false);
                    (Application.Current.Properties).Add(312, Y1Y2List);
                    (Application.Current.Properties).Add(313, m_logFile.commentsPos);
                }
                catch
                {
                    (Application.Current.Properties)[300] = m_logFile.fullsessionContent;
                    (Application.Current.Properties)[301] = m_logFile.fullsessionContent;
                    (Application.Current.Properties)[302] = "";
                    (Application.Current.Properties)[303] = false;
                    (Application.Current.Properties)[304] = false;
                    (Application.Current.Properties)[312] = Y1Y2List;
                    (Application.Current.Properties)[313] = m_logFile.commentsPos;
                }
                loggerName = m_logFile.Title;
                loggerSN = m_logFile.serialNo;
                macAddress = m_logFile.macAddress;

                // The adjustment to the decimal count is made before ChartControl.Open, so the
                // chart sees the raised value.
                if (m_OpenFrom != "Lansano")
                {
                    if (m_logFile.y1NoDecimals == 0)
                    {
                        m_logFile.y1NoDecimals = 1;
                    }
                }
                ChartControl.Open(m_logFile);
                ConfigureChart(m_filePath);
                AddChartData(m_filePath);
                ChartControl.DataCollection.IsSymbols = m_isSymbols;
                ChartControl.DataCollection.IsEvents = m_isEvents;
                ChartControl.ParentWindow = ParentWindow;
                RecentFileList.InsertFile(m_filePath);
                ChartControl.Refresh(false);
                // OpenEvent is raised only after the chart has been refreshed with the new series.
                if(OpenEvent != null)
                {
                    OpenEvent(this, null);
                }
                // Set last, so the commands and toggles gated on IsLogOpen become available only
                // once the chart is ready.
                IsLogOpen = true;
            }
            else
            {
                // The load failed outright, so the previous chart stays closed and no recent-file
                // entry is added.
                WPFMessageBox.ParentWindow = m_parentWindow;
                WPFMessageBox.Show("Open", m_logFile.ErrorMessage, m_logFile.ErrorDetails,
                    WPFMessageBoxButtons.OK, WPFMessageBoxImage.Error);

                m_parentWindow.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// Synchronously invokes an empty delegate at Background priority on the current thread's
        /// dispatcher. The call returns only after queued work of higher priority, such as layout
        /// and rendering, has been processed.
        /// </summary>
        private static void DoEvents()
        {
            Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Background, new EmptyDelegate(delegate { }));
        }

        /// <summary>
        /// Command implementation to exit.
        /// </summary>
        private void Exit()
        {
            // The error log is written before shutdown, while ErrorLog still holds the session's
            // entries.
            SaveErrorLog();
            Application.Current.Shutdown();
        }

        /// <summary>
        /// Configure the chart.
        /// </summary>
        /// <param name="filePath">The log file path.</param>
        private void ConfigureChart(string filePath)
        {
            // Sets the title with a leading space, the legend, the series check boxes, the x axis
            // label, ticks and automatic format, and the remembered grid choices, then configures
            // the Y axes. An exception anywhere is recorded in ErrorLog and leaves the chart
            // partly configured.
            try
            {
                ChartControl.Title = " " + m_logFile.Title;
                ChartControl.IsLegend = true;
                ChartControl.IsShowCheckBoxes = true;

                ChartControl.XLabel = "Elapsed Time";
                ChartControl.IsXMajorTickMarks = true;
                ChartControl.XAxisFormat = XAxisFormatEnum.Auto;
                ChartControl.IsXGrid = m_isXGrid;
                ChartControl.IsYGrid = m_isYGrid;

                ConfigureY1Axis();
                ConfigureChart2Y();
            }
            catch (Exception ex)
            {
                ErrorLog.Error("Failed to configure log chart: " + ex.Message);
            }
        }

        /// <summary>
        /// Configure the Y1 axis.
        /// </summary>
        private void ConfigureY1Axis()
        {
            // The label starts as the column heading at the first Y1 position, so the log must
            // have at least one Y1 column. If the heading has a parenthesised part, only that part
            // is kept. Example: "Temp (C)" has "(" at 5 and ")" at 7, giving index1 6 and
            // Substring(6, 1) = "C". With no parentheses, index1 is 0 and index2 is -1, so the
            // label is unchanged.
            ChartControl.YLabel = m_logFile.Columns[m_logFile.Y1Positions[0]];
            int index1 = ChartControl.YLabel.IndexOf("(") + 1;
            int index2 = ChartControl.YLabel.IndexOf(")");
            if (index1 != -1 && index2 != 0 && index2 > index1)
            {
                ChartControl.YLabel = ChartControl.YLabel.Substring(index1, index2 - index1);
            }

            // The axis range is taken directly from the log's Y1 minimum and maximum.
            ChartControl.SetY1Axis(m_logFile.Y1Min, m_logFile.Y1Max);
            ChartControl.IsYMajorTickMarks = true;
        }

        /// <summary>
        /// Configure the Y2 axis.
        /// </summary>
        private void ConfigureChart2Y()
        {
            // Logs without a second axis leave the Y2 label, range and tick marks untouched.
            if (!m_logFile.IsY2Axis)
            {
                return;
            }

            // Same label extraction as the Y1 axis, using the heading at the first Y2 position.
            ChartControl.Y2Label = m_logFile.Columns[m_logFile.Y2Positions[0]];
            int index1 = ChartControl.Y2Label.IndexOf("(") + 1;
            int index2 = ChartControl.Y2Label.IndexOf(")");
            if (index1 != -1 && index2 != 0 && index2 > index1)
            {
                ChartControl.Y2Label = ChartControl.Y2Label.Substring(index1, index2 - index1);
            }

            ChartControl.SetY2Axis(m_logFile.Y2Min, m_logFile.Y2Max);
            ChartControl.IsY2MajorTickMarks = true;
        }

        /// <summary>
        /// Add chart loaded data to the chart control.
        /// </summary>
        /// <param name="filePath"></param>
        private void AddChartData(string filePath)
        {
            try
            {
                // The chart's record count is copied before the single-record duplication below.
                ChartControl.RecordCount = m_logFile.RecordCount;
                /* if single plot */
                if (m_logFile.RecordCount == 1)
                {
                    /* duplicate with different time value */
                    LogRecord pt = new LogRecord();
                    // A single reading gets a twin stamped one second later, carrying the same
                    // validity flag, value lists and events.
                    pt.dt = m_logFile.Records[0].dt.AddSeconds(1);
                    pt.isvalid = m_logFile.Records[0].isvalid;
                    pt.y1List = m_logFile.Records[0].y1List;
                    pt.y2List = m_logFile.Records[0].y2List;
                    pt.y1Events = m_logFile.Records[0].y1Events;
                    pt.y2Events = m_logFile.Records[0].y2Events;
                    m_logFile.Records.Add(pt);
                }

                // The start and end times come from the first record and from the record at
                // RecordCount minus one. The collection is then initialised with the log's
                // frequency and count before any series is added.
                ChartControl.DataCollection.StartTime = m_logFile.Records[0].dt;
                ChartControl.DataCollection.EndTime = m_logFile.Records[m_logFile.RecordCount - 1].dt;
                ChartControl.DataCollection.Initialise(m_logFile.Frequency, m_logFile.RecordCount);

                AddY1Plots();
                AddY2Plots();
            }
            catch(Exception ex)
            {
                // Failures here go to the console, not to ErrorLog, and the remaining plotting
                // steps are skipped.
                Console.WriteLine("Failed to AddChartData: " + ex.Message);
            }
        }

        /// <summary>
        /// Add the Y1 plots.
        /// </summary>
        private void AddY1Plots()
        {

            // Event loggers hide the summary and get event series plotted against real time; other
            // logs show the summary and get evenly spaced series. Both events are raised with a
            // null sender and null arguments.
            if (m_logFile.IsEventLogger)
            {
                HideSummary(null, null);
                AddEventY1PLots();
                return;
            }
            ShowSummary(null, null);
            // dataIndex counts the Y1 series in order and indexes the palette and each record's
            // y1List and y1Events. pos only selects the column heading used as the series name.
            int dataIndex = 0;
            foreach (int pos in m_logFile.Y1Positions)
            {
                DataSeries2Y ds = new DataSeries2Y();
                ds.Symbols.BorderColor = m_brushes[dataIndex];
                ds.Symbols.SymbolType = SymbolTypeEnum.None;
                ds.LineColor = m_brushes[dataIndex];
                ds.LinePattern = LinePatternEnum.Solid;
                ds.SeriesName = m_logFile.Columns[pos];

                for (int recordIndex = 0; recordIndex < m_logFile.RecordCount; recordIndex++)
                {
                    // x ignores record timestamps. For example, a frequency of 60 gives x values
                    // of 0, 60 and 120 for the first three records.
                    double x = m_logFile.Frequency * recordIndex;
                    double y = m_logFile.Records[recordIndex].y1List[dataIndex];
                    ds.LineSeries.Points.Add(new Point(x, y));
                    ds.Events.Add(m_logFile.Records[recordIndex].y1Events[dataIndex]);
                }
                // The comparison sees the value before the increment, so only the first Y1 series
                // gets alarm lines, while dataIndex still advances for every series.
                if (dataIndex++ == 0)
                {
                    AddY1Alarms(ds);
                }
                ChartControl.AddDataSeries(ds);
            }
        }

        /// <summary>
        /// Points are placed at seconds since the log start rather than at record index, so uneven
        /// spacing between events is kept. For example, a record 90 s after StartTime lands at x
        /// 90.
        /// </summary>
        private void AddEventY1PLots()
        {
            int dataIndex = 0;
            foreach (int pos in m_logFile.Y1Positions)
            {
                EventDataSeries ds = new EventDataSeries();
                ds.Symbols.BorderColor = m_brushes[dataIndex];
                ds.Symbols.SymbolType = SymbolTypeEnum.None;
                ds.LineColor = m_brushes[dataIndex];
                ds.LinePattern = LinePatternEnum.Solid;
                ds.SeriesName = m_logFile.Columns[pos];
                ds.EventType = m_logFile.EventType;
                // Count logs begin with an extra point at (0, 0), stamped with the start time, so
                // the count line starts from zero.
                if (m_logFile.EventType == LogEventType.Count)
                {
                    ds.LineSeries.Points.Add(new Point(0, 0));
                    ds.AddEventTime(m_logFile.StartTime);
                }

                for (int recordIndex = 0; recordIndex < m_logFile.RecordCount; recordIndex++)
                {
                    TimeSpan ts = m_logFile.Records[recordIndex].dt - m_logFile.StartTime;
                    double x = ts.TotalSeconds;
                    double y = m_logFile.Records[recordIndex].y1List[dataIndex];
                    ds.LineSeries.Points.Add(new Point(x, y));

                    // Each point is paired with its record's timestamp, so event times stay
                    // aligned with points one for one.
                    ds.AddEventTime(m_logFile.Records[recordIndex].dt);
                }
                if (dataIndex++ == 0)
                {
                    AddY1Alarms(ds);
                }
                ChartControl.AddDataSeries(ds);
            }
        }

        /// <summary>
        /// Add Y2 plots.
        /// </summary>
        private void AddY2Plots()
        {
            int dataIndex = 0;
            // colorIndex starts one below the Y1 count and is incremented before use, so Y2
            // colours follow the Y1 colours. With two Y1 series, the first Y2 series uses brush 2
            // (Blue). dataIndex separately indexes y2List and y2Events.
            int colorIndex = m_logFile.Y1Positions.Count - 1;

            foreach (int pos in m_logFile.Y2Positions)
            {
                colorIndex++;
                DataSeries2Y ds = new DataSeries2Y();
                ds.IsY2Data = true;

                ds.Symbols.BorderColor = m_brushes[colorIndex];
                ds.Symbols.SymbolType = SymbolTypeEnum.None;
                ds.LineColor = m_brushes[colorIndex];
                ds.LinePattern = LinePatternEnum.Solid;
                ds.SeriesName = m_logFile.Columns[pos];

                for (int recordIndex = 0; recordIndex < m_logFile.RecordCount; recordIndex++)
                {
                    double x = m_logFile.Frequency * recordIndex;
                    double y = m_logFile.Records[recordIndex].y2List[dataIndex];
                    ds.LineSeries.Points.Add(new Point(x, y));
                    ds.Events.Add(m_logFile.Records[recordIndex].y2Events[dataIndex]);
                }
                if (dataIndex++ == 0)
                {
                    // As with Y1, only the first Y2 series carries alarm lines.
                    AddY2Alarms(ds);
                }
                ChartControl.AddDataSeries(ds);
            }
        }

        /// <summary>
        /// Add Y1 Alarms.
        /// </summary>
        /// <param name="ds">The Y1 datasource</param>
        private void AddY1Alarms(DataSeries2Y ds)
        {
            // Each alarm line is enabled only when its name is non-empty, and its value is then
            // copied as given. First-level alarms reuse the series' line colour with Dash and
            // DashDot patterns. Second-level alarms are green with the Dash2 and DashDot2
            // patterns.
            if (m_logFile.Y1LowAlarmName.Length > 0)
            {
                ds.IsLowAlarm = true;
                ds.LowAlarmName = m_logFile.Y1LowAlarmName;
                ds.LowAlarm = m_logFile.Y1LowAlarm;
                ds.LowAlarmColor = ds.LineColor;
                ds.LowAlarmPattern = LinePatternEnum.Dash;
            }
            if (m_logFile.Y1HighAlarmName.Length > 0)
            {
                ds.IsHighAlarm = true;
                ds.HighAlarmName = m_logFile.Y1HighAlarmName;
                ds.HighAlarm = m_logFile.Y1HighAlarm;
                ds.HighAlarmColor = ds.LineColor;
                ds.HighAlarmPattern = LinePatternEnum.DashDot;
            }

            if (m_logFile.Y1LowAlarmName2.Length > 0)
            {
                ds.IsLowAlarm2 = true;
                ds.LowAlarmName2 = m_logFile.Y1LowAlarmName2;
                ds.LowAlarm2 = m_logFile.Y1LowAlarm2;
                ds.LowAlarmColor2 = Brushes.Green;
                ds.LowAlarmPattern2 = LinePatternEnum.Dash2;
            }
            if (m_logFile.Y1HighAlarmName2.Length > 0)
            {
                ds.IsHighAlarm2 = true;
                ds.HighAlarmName2 = m_logFile.Y1HighAlarmName2;
                ds.HighAlarm2 = m_logFile.Y1HighAlarm2;
                ds.HighAlarmColor2 = Brushes.Green;
                ds.HighAlarmPattern2 = LinePatternEnum.DashDot2;
            }
        }

        /// <summary>
        /// Add Y2 Alarms.
        /// </summary>
        /// <param name="ds">The Y2 datasource</param>
        private void AddY2Alarms(DataSeries2Y ds)
        {
            // Same rules for the Y2 alarm properties, except that the second-level Y2 alarms are
            // dark red instead of green.
            if (m_logFile.Y2LowAlarmName.Length > 0)
            {
                ds.IsY2LowAlarm = true;
                ds.Y2LowAlarmName = m_logFile.Y2LowAlarmName;
                ds.Y2LowAlarm = m_logFile.Y2LowAlarm;
                ds.Y2LowAlarmColor = ds.LineColor;
                ds.Y2LowAlarmPattern = LinePatternEnum.Dash;
            }
            if (m_logFile.Y2HighAlarmName.Length > 0)
            {
                ds.IsY2HighAlarm = true;
                ds.Y2HighAlarmName = m_logFile.Y2HighAlarmName;
                ds.Y2HighAlarm = m_logFile.Y2HighAlarm;
                ds.Y2HighAlarmColor = ds.LineColor;
                ds.Y2HighAlarmPattern = LinePatternEnum.DashDot;
            }
            if (m_logFile.Y2LowAlarmName2.Length > 0)
            {
                ds.IsY2LowAlarm2 = true;
                ds.Y2LowAlarmName2 = m_logFile.Y2LowAlarmName2;
                ds.Y2LowAlarm2 = m_logFile.Y2LowAlarm2;
                ds.Y2LowAlarmColor2 = Brushes.DarkRed;
                ds.Y2LowAlarmPattern2 = LinePatternEnum.Dash2;
            }
            if (m_logFile.Y2HighAlarmName2.Length > 0)
            {
                ds.IsY2HighAlarm2 = true;
                ds.Y2HighAlarmName2 = m_logFile.Y2HighAlarmName2;
                ds.Y2HighAlarm2 = m_logFile.Y2HighAlarm2;
                ds.Y2HighAlarmColor2 = Brushes.DarkRed;
                ds.Y2HighAlarmPattern2 = LinePatternEnum.DashDot2;
            }
        }
        #endregion

        /// <summary>
        /// Save the error log.
        /// </summary>
        private void SaveErrorLog()
        {
            // Nothing is written when ErrorLog holds no entries. Otherwise the file is created
            // relative to the current working directory, and any earlier copy is truncated.
            if (ErrorLog.Count > 0)
            {
                string path = Common.GetRelativePathFromAssembly(1, "");
                using (FileStream file = File.Open("errorlog.txt", FileMode.Create, FileAccess.Write))
                {
                    StreamWriter stream = new StreamWriter(file);
                    // The writer itself is never disposed, so AutoFlush is what makes each write
                    // reach the file before the using block closes the underlying stream.
                    stream.AutoFlush = true;
                    stream.Write("Log Viewer error log: ");
                    DateTime time = DateTime.Now;
                    stream.WriteLine(time.ToShortDateString() + " - " + time.ToLongTimeString());
                    stream.WriteLine();
                    stream.WriteLine("Errors");
                    stream.WriteLine("------");
                    // Each of the three sections prints "None." when its loop writes nothing;
                    // count is reset between sections.
                    int count = 0;
                    foreach (LogEntry error in ErrorLog.GetErrors())
                    {
                        stream.WriteLine(error.Description);
                        count++;
                    }
                    if (count == 0) stream.WriteLine("None.");

                    stream.WriteLine();
                    stream.WriteLine("Warnings");
                    stream.WriteLine("--------");
                    count = 0;
                    foreach (LogEntry warning in ErrorLog.GetWarnings())
                    {
                        stream.WriteLine(warning.Description);
                        count++;
                    }
                    if (count == 0) stream.WriteLine("None.");

                    stream.WriteLine();
                    stream.WriteLine("Messages");
                    stream.WriteLine("--------");
                    count = 0;
                    foreach (LogEntry message in ErrorLog.GetMessages())
                    {
                        stream.WriteLine(message.Description);
                        count++;
                    }
                    if (count == 0) stream.WriteLine("None.");
                }
            }
        }

        /// <summary>
        /// Signature of the empty callback that DoEvents queues on the dispatcher.
        /// </summary>
        private delegate void EmptyDelegate();
    }
}
