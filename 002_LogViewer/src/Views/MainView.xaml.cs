/*
 * Loads a comma-separated log file into an in-memory DataTable and shows it either as the view
 * model's chart or as an editable grid with alarm colouring. It saves or exports the data as text,
 * CSV, JPEG, graph PDF, data PDF or summary report PDF. State is shared with the view model and
 * dialogs through integer keys in Application.Current.Properties, and several DispatcherTimers
 * poll those keys for flags such as "refresh", "newdata", a pending image file or a finished save.
 * Window_Loaded must run first: it takes the view model from DataContext, creates the timers and
 * subscribes to the view model's events, and mvm_OpenEvent then rebuilds the table through
 * createDataTable. Image exports run in two stages: a path is stored and the view model's print
 * preview command executed, then waitForFileTimer waits for the file and finishes the export that
 * imageAction selects.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Shapes;
using LogViewer.Models;
using Microsoft.Win32;
using System.Windows.Threading;
using System.Diagnostics;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Globalization;

namespace LogViewer.Views
{
    /// <summary>
    /// MainView.xaml の相互作用ロジック
    /// </summary>
    public partial class MainView : Window
    {
        /// <summary>
        /// Keys into Application.Current.Properties, the dictionary shared with the view model and
        /// dialogs. A read such as (bool)Properties[key] or (double)Properties[key] throws when the
        /// key is missing or holds another type, so every key read through a cast must be seeded
        /// first. The constructor and the loaded and open handlers seed several of them.
        /// </summary>
        private const int currentViewStatsKey = 300;
        private const int fullSessionStatsKey = 301;
        /// <summary>
        /// Holds the string "refresh" when m_statsTimer_Tick should rebuild the statistics panel;
        /// that tick sets it back to an empty string.
        /// </summary>
        private const int refreshStatsKey = 302;
        private const int showAlarmsKey = 303;
        /// <summary>
        /// True while the table view is showing. switchviewButton_Click flips it, so setting it to
        /// true and then calling that handler forces the graph view.
        /// </summary>
        private const int graphDisplayKey = 304;
        /// <summary>
        /// Seconds between readings; 0 means each row carries its own timestamp in field 1 of the
        /// file.
        /// </summary>
        private const int logIntervalKey = 306;
        private const int logDateTimeKey = 307;
        /// <summary>
        /// The zoom bounds, in the same unit as the filter column (seconds after logDateTimeKey).
        /// Every row filter in this window reads them as boxed doubles.
        /// </summary>
        private const int startRowValueKey = 308;
        private const int endRowValueKey = 309;
        /// <summary>
        /// Set to "newdata" when the grid should be rebuilt; m_dataTimer_Tick clears it, and
        /// m_statsTimer_Tick also reacts to it.
        /// </summary>
        private const int dataLoadedKey = 310;
        private const int fullDateRangeKey = 311;
        /// <summary>
        /// A List&lt;int&gt; of file field indexes that hold chart channels. createDataTable and
        /// createSummaryReport read it, and createSummaryReport sorts it in place.
        /// </summary>
        private const int symbolColumnsKey = 312;
        /// <summary>
        /// File field index of the comments field, or a negative value when the file has none.
        /// </summary>
        private const int commentColumnKey = 313;
        /// <summary>
        /// Compared with the full row count to enable zoom out. The export handlers also check it
        /// above 0 to decide whether to ask between current and full data.
        /// </summary>
        private const int totalRowsKey = 314;
        /// <summary>
        /// Holds "current" after ExportWin when the user picks the zoomed range; any other value
        /// means the full data.
        /// </summary>
        private const int exportOptionKey = 315;
        private const int statisticsEnabledKey = 317;
        /// <summary>
        /// Set to 1 by saveJPEG while an image is pending at imagePathKey, and back to 0 by
        /// waitForFileTimer_Tick once the file exists.
        /// </summary>
        private const int saveImageToFileKey = 340;
        private const int imagePathKey = 341;
        private const int gridStateKey = 342;
        private const int startupFlagKey = 352;
        private const int eventTypeKey = 355;
        /// <summary>
        /// True while comments have unsaved changes. cellEditEnding sets it; a text save, or
        /// declining to save on close, clears it.
        /// </summary>
        private const int saveFlagKey = 370;
        /// <summary>
        /// Once true, OnWindowClosing lets the close through without any prompt; m_closeTimer_Tick
        /// sets it after a successful save.
        /// </summary>
        private const int closeFlagKey = 375;
        /// <summary>
        /// Save outcome read by m_closeTimer_Tick: 0 while pending, 1 when the save dialog was
        /// cancelled, 2 after the file was written.
        /// </summary>
        private const int saveDataBtnPressedKey = 376;
        private const int printPreviewKey = 377;
        private const int commentsKey = 381;
        /// <summary>
        /// A Dictionary&lt;string, bool&gt; from column name to whether that series goes into the
        /// summary report; names absent from it are included.
        /// </summary>
        private const int colsWantedKey = 701;

        [DllImport("ExportToExcel.dll", EntryPoint = "GenerateChart", SetLastError = true)]
        internal static extern void GenerateChart([MarshalAs(UnmanagedType.LPTStr)] string fileName, bool bGenChartWithFahrenheit);

        /// <summary>
        /// The window's view model, taken from DataContext in Window_Loaded; command lambdas and
        /// handlers that run before that see null.
        /// </summary>
        private MainViewModel mvm = null;

        /// <summary>
        /// Status bar text put back when the pointer leaves a toolbar button or a menu closes.
        /// </summary>
        private string helpText = "";

        /// <summary>
        /// Every timer is created in InitialiseTimer, which Window_Loaded calls; until then they
        /// are all null.
        /// </summary>
        private DispatcherTimer m_closeTimer = null;
        private DispatcherTimer m_chartTimer = null;
        private DispatcherTimer m_statsTimer = null;
        private DispatcherTimer m_dataTimer = null;
        private DispatcherTimer m_dataColourTimer = null;
        private DispatcherTimer exportMenuTimer = null;
        private DispatcherTimer waitForFileTimer = null;
        private DispatcherTimer PrintPreviewTimer = null;


        private int nocols = 0;
        /// <summary>
        /// Which export waitForFileTimer_Tick completes once the image exists: 1 opens the JPEG, 2
        /// builds a graph PDF, 3 builds a summary report.
        /// </summary>
        private int imageAction = 0;
        /// <summary>
        /// The whole file as loaded by createDataTable: one row per reading plus the helper columns
        /// Events, Comments, filter, so and hide. Every view, save and export filters a DataView
        /// over it.
        /// </summary>
        private DataTable dataToView = new DataTable();
        private DataTable currentView = new DataTable();        

        /// <summary>
        /// Comment text by integer id, rebuilt by mvm_PopulateComments.
        /// </summary>
        private Dictionary<int, string> comments = new Dictionary<int, string>();

        /// <summary>
        /// Alarm thresholds with units, taken from the first data row. switchviewButton_Click hides
        /// the show-alarms panel when both lists are empty.
        /// </summary>
        private List<string> m_highalarmValues = new List<string>();
        private List<string> m_lowalarmValues = new List<string>();

        /// <summary>
        /// Display names of the chart channel columns, used to decide which columns the grid and
        /// the data PDF show.
        /// </summary>
        private List<string> datacolnames = new List<string>();
        /// <summary>
        /// Highest numeric suffix given to a duplicate header name, so saveData knows how many
        /// "(n)" suffixes to strip.
        /// </summary>
        private int maxColcnt = 0;

        /// <summary>
        /// First and last reading times from createDataTable, handed to the manual zoom dialog.
        /// </summary>
        private DateTime m_endTime;
        private DateTime m_startTime;

        /// <summary>
        /// Set when a comment cell changes; OnWindowClosing asks to save while it is true.
        /// </summary>
        private bool isDirty = false;

        /// <summary>
        /// widthval is the total fixed width of the grid columns generated so far. donedatawidth
        /// says whether the comments column has already taken the remaining width. showDataGrid and
        /// switchviewButton_Click reset both before the columns regenerate.
        /// </summary>
        private int widthval = 0;
        private bool donedatawidth = false;

        /// <summary>
        /// Source of the random number in temporary image file names.
        /// </summary>
        private Random r = new Random();

        /// <summary>
        /// Cell text captured when a comment editor gets focus; cellEditEnding compares against it
        /// to detect a change.
        /// </summary>
        private string oldval = "";

        #region コンストラクタ

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MainView()
        {
            // The named elements used below exist only after InitializeComponent.
            this.InitializeComponent();

            // Dropping files onto the grid opens the first one through the view model.
            MainViewGrid.AllowDrop = true;
            MainViewGrid.Drop += new DragEventHandler(MainViewGrid_Drop);

            // Lets referenced assemblies load from resources embedded in this executable when
            // normal probing fails.
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;

            this.AddCommandBindings();

            Closing += OnWindowClosing;

            // Seeds the close and save flags that OnWindowClosing, m_closeTimer_Tick and
            // PrintPreviewTimer_Tick read with casts. Indexer assignment adds a missing key, and
            // the catch adds the keys if that assignment throws.
            try
            {
                Application.Current.Properties[startupFlagKey] = false;
                Application.Current.Properties[closeFlagKey] = false;
                Application.Current.Properties[saveDataBtnPressedKey] = 0;
                Application.Current.Properties[printPreviewKey] = 0; //if equal to 0 do nothing, == 1 then something pressed
            }
            catch
            {
                Application.Current.Properties.Add(startupFlagKey, false);
                Application.Current.Properties.Add(closeFlagKey, false);
                Application.Current.Properties.Add(saveDataBtnPressedKey, 0);
                Application.Current.Properties.Add(printPreviewKey, 0); //if equal to 0 do nothing, == 1 then something pressed
            }
        }
        #endregion

        private void exitButton_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Windowクローズ時の処理
        /// </summary>
        /// <param name="sender">イベントのソース</param>
        /// <param name="e">イベント引数</param>
        private void OnWindowClosing(object sender, CancelEventArgs e)
        {
            // When closeFlagKey is true, the close comes from m_closeTimer_Tick after a save.
            // Everything below is then skipped, so the window closes without a second prompt.
            if ((bool)Application.Current.Properties[closeFlagKey] == false)
            {
                // Moving focus to the dummy element takes it off any comment cell being edited
                // before isDirty is tested.
                dummy.Focus();

                if (isDirty)
                {
                    MessageBoxResult r = MessageBox.Show("Comments have been added or modified. Do you want to save the changes?", "Save Changes?", MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

                    // Yes: saveData runs synchronously with its own dialog and sets
                    // saveDataBtnPressedKey to 2 or 1. This close is cancelled, and m_closeTimer
                    // reads that value and closes again only after a completed save.
                    if (r == MessageBoxResult.Yes)
                    {
                        Application.Current.Properties[saveDataBtnPressedKey] = 0;
                        saveButton_Click(null, null);
                        e.Cancel = true;
                        m_closeTimer.Start();
                        return;
                    }
                    else if (r == MessageBoxResult.Cancel)
                    {
                        // Cancel keeps the window open with the changes; No falls through and
                        // discards them.
                        e.Cancel = true;
                        return;
                    }
                }

                // Reaching here means the close goes ahead, so the unsaved-comment flags are
                // cleared.
                isDirty = false;

                try
                {
                    Application.Current.Properties[saveFlagKey] = false;
                }
                catch
                {
                    Application.Current.Properties.Add(saveFlagKey, false);
                }
            }
        }

        /// <summary>
        /// ToolBarロード時の処理
        /// </summary>
        /// <param name="sender">イベントのソース</param>
        /// <param name="e">イベント引数</param>
        private void ToolBar_Loaded(object sender, RoutedEventArgs e)
        {
            // Hides the toolbar's overflow area by finding the template part named OverflowGrid; a
            // template without that part is left unchanged.
            ToolBar toolBar = sender as ToolBar;

            // Find named place holder of ToolBar
            FrameworkElement placeholder = toolBar.Template.FindName("OverflowGrid", toolBar) as FrameworkElement;
            if (placeholder != null)
            {
                placeholder.Visibility = Visibility.Collapsed;
            }
        }

        #region プライベートイベントメソッド
        /// <summary>
        /// 埋め込みリソースからのアセンブリ解決
        /// </summary>
        /// <param name="sender">イベントのソース</param>
        /// <param name="args">イベント引数</param>
        private Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Maps the requested assembly's simple name to an embedded resource name. A request
            // for "Foo, Culture=neutral" looks for "LogViewer.Resources.Foo.dll".
            string assemblyName = "LogViewer.Resources." +
                          new AssemblyName(args.Name).Name + ".dll";
            Assembly assem = null;
            using (var stream = Assembly.GetExecutingAssembly()
                                .GetManifestResourceStream(assemblyName))
            {
                // When no such resource exists this returns null, and the runtime continues with
                // its normal failure for that assembly.
                if (stream != null)
                {
                    byte[] data = new byte[stream.Length];
                    stream.Read(data, 0, data.Length);
                    assem = Assembly.Load(data);
                }
            }
            return assem;
        }

        /// <summary>
        /// Binds Open and Print to view model commands. The lambdas read mvm when invoked, so they
        /// depend on Window_Loaded having set it.
        /// </summary>
        private void AddCommandBindings()
        {
            // Add handler for Open command 
            this.CommandBindings.Add(
                new CommandBinding(
                    ApplicationCommands.Open,
                    (s, e) => this.mvm.OpenCommand.Execute(String.Empty)));
            // Print is enabled only while the view model reports an open log.
            this.CommandBindings.Add(
                new CommandBinding(
                    ApplicationCommands.Print,
                    (target, e) => this.mvm.PrintCommand.Execute(null),
                    (s, e) => e.CanExecute = mvm.IsLogOpen));
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // DataContext must be a MainViewModel; any other value leaves mvm null and the next
            // line throws.
            mvm = this.DataContext as MainViewModel;
            mvm.ParentWindow = this;

            // The window is wired up only when LoadedCommand allows it; otherwise the timers and
            // event handlers stay unset.
            if (this.mvm.LoadedCommand.CanExecute(null))
            {
                this.symbolMenuImage.Visibility = Visibility.Hidden;
                this.eventMenuImage.Visibility = Visibility.Hidden;
                // RecentFileList is handed over before LoadedCommand runs, and the chart control
                // is placed in mainBorder after it.
                mvm.RecentFileList = this.RecentFileList;
                this.mvm.LoadedCommand.Execute(null);
                this.mainBorder.Child = mvm.ChartControl;

                // The timers must exist before the event handlers below can start them.
                InitialiseTimer();

                mvm.OpenEvent += new EventHandler(mvm_OpenEvent);
                mvm.HideEvents += new EventHandler(mvm_HideEvents);
                mvm.ShowEvents += new EventHandler(mvm_ShowEvents);
                mvm.ShowStatistics += new EventHandler(mvm_ShowStatistics);
                mvm.HideStatistics += new EventHandler(mvm_HideStatistics);
                mvm.populateComments += new EventHandler(mvm_PopulateComments);
                mvm.saveReadings += new EventHandler(mvm_saveReadings);
                mvm.updateDisplay += new EventHandler(mvm_updateDisplay);
                mvm.resetStats += new EventHandler(mvm_resetStats);
                mvm.startPrintPreview += new EventHandler(mvm_startPrintPreview);
                mvm.HideSummary += new EventHandler(mvm_HideSummary);
                mvm.ShowSummary += new EventHandler(mvm_ShowSummary);

                // The mode is chosen by which executables sit beside the entry assembly.
                string AppFolder = System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location);

                //Check to see if this is an internal EasyLogUSB or EasyLog USB call
                string Target = System.IO.Path.Combine(AppFolder, "EasyLogUSB.exe");
                string Target1 = System.IO.Path.Combine(AppFolder, "EasyLog USB.exe");
                string Target2 = System.IO.Path.Combine(AppFolder, "EasyLogCC.exe");
                
                string Target3 = System.IO.Path.Combine(AppFolder, "PCP recorder.exe");

                mvm.OpenFrom2 = "";

                // Any of these four executables selects the "Lansano" mode used throughout for
                // images, event text and comments.
                if (System.IO.File.Exists(Target) || System.IO.File.Exists(Target1) || System.IO.File.Exists(Target2) || System.IO.File.Exists(Target3))
                {
                    mvm.OpenFrom = "Lansano";
                }

                // The third and fourth executables also hide the serial number and set OpenFrom2.
                // When both exist, the third wins because it is checked first.
                if (System.IO.File.Exists(Target2))
                {
                    mvm.hideSerialNo = true;
                    mvm.OpenFrom2 = "EasyLogCC";
                    this.Title = "EasyLogGraph CC";
                }
                else if (System.IO.File.Exists(Target3))
                {
                    mvm.hideSerialNo = true;
                    mvm.OpenFrom2 = "EasyLogCC";

                    this.Title = "PCP recorder";
                    mvm.fileType = "PCP recorder Download File";

                    Uri iconUri = new Uri("/Resources/Welrarex.png", UriKind.Relative);
                    this.Icon = BitmapFrame.Create(Application.GetResourceStream(iconUri).Stream);

                }

                // These images apply to every mode; the mode-specific block below overrides some
                // of them.
                this.dateSelector.Visibility = Visibility.Collapsed;
                this.showAlarmImage.Source = new BitmapImage(new Uri("/Resources/alarm_up.png", UriKind.Relative));
                this.dateSelector.Source = new BitmapImage(new Uri("/Resources/date_up.png", UriKind.Relative));
                this.manualzoomButtonImage.Source = new BitmapImage(new Uri("/Resources/manualzoom.png", UriKind.Relative));


                //Display the correct images
                if (mvm.OpenFrom == "Lansano")
                {
                    // This is the mode set by the executable check above: every menu check mark
                    // and toolbar icon uses the L_-prefixed resources.
                    this.symbolMenuImage.Source = new BitmapImage(new Uri("/Resources/L_ok.ico", UriKind.Relative));
                    this.eventMenuImage.Source = new BitmapImage(new Uri("/Resources/L_ok.ico", UriKind.Relative));
                    this.xAxisMenuImage.Source = new BitmapImage(new Uri("/Resources/L_ok.ico", UriKind.Relative));
                    this.yAxisMenuImage.Source = new BitmapImage(new Uri("/Resources/L_ok.ico", UriKind.Relative));
                    this.toolbarMenuImage.Source = new BitmapImage(new Uri("/Resources/L_ok.ico", UriKind.Relative));
                    this.statusBarMenuImage.Source = new BitmapImage(new Uri("/Resources/L_ok.ico", UriKind.Relative));
                    this.statisticsMenuImage.Source = new BitmapImage(new Uri("/Resources/L_ok.ico", UriKind.Relative));

                    this.MenuOpenButton.Source = new BitmapImage(new Uri("/Resources/L_Open.png", UriKind.Relative));
                    this.openButtonImage.Source = new BitmapImage(new Uri("/Resources/L_Open.png", UriKind.Relative));
                    this.zoomInButtonImage.Source = new BitmapImage(new Uri("/Resources/L_FindPlus.png", UriKind.Relative));
                    this.zoomOutButtonImage.Source = new BitmapImage(new Uri("/Resources/L_FindMinus.png", UriKind.Relative));
                    this.manualzoomButtonImage.Source = new BitmapImage(new Uri("/Resources/L_manualzoom.png", UriKind.Relative));
                    this.menuPrintImage.Source = new BitmapImage(new Uri("/Resources/L_Print.png", UriKind.Relative));
                    this.printButtonImage.Source = new BitmapImage(new Uri("/Resources/L_Print.png", UriKind.Relative));
                    this.saveButtonImage.Source = new BitmapImage(new Uri("/Resources/L_Save.png", UriKind.Relative));
                    this.exportButtonImage.Source = new BitmapImage(new Uri("/Resources/L_Export.png", UriKind.Relative));
                    this.symbolsButtonImage.Source = new BitmapImage(new Uri("/Resources/L_BlueCircle_off.png", UriKind.Relative));
                    this.eventsButtonImage.Source = new BitmapImage(new Uri("/Resources/L_BlueCircle_off.png", UriKind.Relative));
                    this.switchviewButtonImage.Source = new BitmapImage(new Uri("/Resources/L_dataview.png", UriKind.Relative));
                    this.statisticsButtonImage.Source = new BitmapImage(new Uri("/Resources/L_BlueCircle_off.png", UriKind.Relative));
                }
                else if (mvm.OpenFrom == "SensorWATCH")
                {
                    // The E_ mode is selected by an OpenFrom value this file never assigns.
                    // Besides its own title, icon and images, it hides the help menu.
                    this.Title = "Wireless Setup Graph";                    

                    Uri iconUri = new Uri("/Resources/CALROLIN.png", UriKind.Relative);
                    this.Icon = BitmapFrame.Create(Application.GetResourceStream(iconUri).Stream);

                    this.symbolMenuImage.Source = new BitmapImage(new Uri("/Resources/E_ok.ico", UriKind.Relative));
                    this.eventMenuImage.Source = new BitmapImage(new Uri("/Resources/E_ok.ico", UriKind.Relative));
                    this.xAxisMenuImage.Source = new BitmapImage(new Uri("/Resources/E_ok.ico", UriKind.Relative));
                    this.yAxisMenuImage.Source = new BitmapImage(new Uri("/Resources/E_ok.ico", UriKind.Relative));
                    this.toolbarMenuImage.Source = new BitmapImage(new Uri("/Resources/E_ok.ico", UriKind.Relative));
                    this.statusBarMenuImage.Source = new BitmapImage(new Uri("/Resources/E_ok.ico", UriKind.Relative));

                    this.MenuOpenButton.Source = new BitmapImage(new Uri("/Resources/E_Open.png", UriKind.Relative));
                    this.openButtonImage.Source = new BitmapImage(new Uri("/Resources/E_Open.png", UriKind.Relative));
                    this.zoomInButtonImage.Source = new BitmapImage(new Uri("/Resources/E_FindPlus.png", UriKind.Relative));
                    this.zoomOutButtonImage.Source = new BitmapImage(new Uri("/Resources/E_FindMinus.png", UriKind.Relative));
                    this.menuPrintImage.Source = new BitmapImage(new Uri("/Resources/E_Print.png", UriKind.Relative));
                    this.printButtonImage.Source = new BitmapImage(new Uri("/Resources/E_Print.png", UriKind.Relative));
                    this.saveButtonImage.Source = new BitmapImage(new Uri("/Resources/E_Save.png", UriKind.Relative));
                    this.exportButtonImage.Source = new BitmapImage(new Uri("/Resources/E_Export.png", UriKind.Relative));
                    this.symbolsButtonImage.Source = new BitmapImage(new Uri("/Resources/E_BlueCircle_off.png", UriKind.Relative));
                    this.eventsButtonImage.Source = new BitmapImage(new Uri("/Resources/E_BlueCircle_off.png", UriKind.Relative));
                    this.switchviewButtonImage.Source = new BitmapImage(new Uri("/Resources/E_dataview.png", UriKind.Relative));
                    this.statisticsButtonImage.Source = new BitmapImage(new Uri("/Resources/E_BlueCircle_off.png", UriKind.Relative));
                    this.manualzoomButtonImage.Source = new BitmapImage(new Uri("/Resources/E_manualzoom.png", UriKind.Relative));

                    this.helpMenu.Visibility = Visibility.Collapsed;
                    this.helpindex.Visibility = Visibility.Collapsed;
                    this.helpindexsep.Visibility = Visibility.Collapsed;

                }
                else
                {
                    // Any other mode keeps the default images and also hides the help menu.
                    this.helpMenu.Visibility = Visibility.Collapsed;
                    this.helpindex.Visibility = Visibility.Collapsed;
                    this.helpindexsep.Visibility = Visibility.Collapsed;
                    this.Title = "View Data";
                }


                // A file path already set at load time is opened right away, after the same view
                // reset that mvm_OpenEvent performs, minus createDataTable.
                if (mvm.FilePath != null && mvm.FilePath != "")
                {
                    try
                    {
                        // Add throws when the key exists, so the catch overwrites it; either way
                        // the key ends up false.
                        Application.Current.Properties.Add(statisticsEnabledKey, false);
                    }
                    catch
                    {
                        Application.Current.Properties[statisticsEnabledKey] = false;
                    }

                    try
                    {
                        Application.Current.Properties.Add(graphDisplayKey, true);
                    }
                    catch
                    {
                        Application.Current.Properties[graphDisplayKey] = true;
                    }

                    // graphDisplayKey is true here, so this call switches to the graph view and
                    // sets the key back to false.
                    switchviewButton_Click(null, null);

                    statisticsButton.IsChecked = false;
                    // With the button unchecked, this runs the hide branch and collapses the
                    // statistics panel.
                    statisticsButton_Click(null, null);

                    zoomOutButton.IsEnabled = false;
                    dataToView = new DataTable();

                    // From now on m_statsTimer polls the refresh and newdata flags, and
                    // m_chartTimer enables export half a second later.
                    m_statsTimer.Start();

                    m_chartTimer.IsEnabled = true;

                    zoomOutButton.IsEnabled = false;

                    mvm.Open(mvm.FilePath);
                }

            }
        }

        /// <summary>
        /// Resets the view for a newly opened file. It clears comment state and flags, forces the
        /// graph view with statistics off, rebuilds dataToView from the file and restarts the
        /// polling timers.
        /// </summary>
        private void mvm_OpenEvent(object sender, EventArgs e)
        {
            // Focus moves off the grid first, so no comment edit stays open against the table
            // about to be replaced.
            dummy.Focus();

            isDirty = false;

            try
            {
                Application.Current.Properties.Add(statisticsEnabledKey, false);
            }
            catch
            {
                Application.Current.Properties[statisticsEnabledKey] = false;
            }

            try               
            {
                // Comment text and row count are cleared so that exports don't pick up the
                // previous file's values.
                Application.Current.Properties[commentsKey] = "";
            }
            catch
            {
                Application.Current.Properties.Add(commentsKey, "");
            }

            try
            {
                Application.Current.Properties[totalRowsKey] = 0;
            }
            catch
            {
                Application.Current.Properties.Add(totalRowsKey, 0);
            }

            // Set directly, since the key already exists from Window_Loaded or an earlier open;
            // true makes the next call switch to the graph view.
            Application.Current.Properties[graphDisplayKey] = true;

            switchviewButton_Click(null, null);

            statisticsButton.IsChecked = false;
            statisticsButton_Click(null, null);

            zoomOutButton.IsEnabled = false;
            dataToView = new DataTable();

            // createDataTable reads the file at mvm.FilePath and the properties logDateTimeKey,
            // logIntervalKey, symbolColumnsKey and commentColumnKey, which must all be set by now.
            createDataTable();
            m_statsTimer.Start();

            m_chartTimer.IsEnabled = true;

        }

        /// <summary>
        /// Hides the statistics button and menu item, and the menu check mark if it shows.
        /// </summary>
        private void mvm_HideStatistics(object sender, EventArgs e)
        {
            statisticsButton.Visibility = Visibility.Collapsed;
            statisticsMenuItem.Visibility = Visibility.Collapsed;
            if (statisticsMenuImage.Visibility == Visibility.Visible) statisticsMenuImage.Visibility = Visibility.Collapsed;
        }

        private void mvm_HideSummary(object sender, EventArgs e)
        {
            exportPanel_summReport.Visibility = Visibility.Collapsed;
        }

        private void mvm_ShowSummary(object sender, EventArgs e)
        {
            exportPanel_summReport.Visibility = Visibility.Visible;
        }

        private void mvm_ShowStatistics(object sender, EventArgs e)
        {
            statisticsButton.Visibility = Visibility.Visible;
            statisticsMenuItem.Visibility = Visibility.Visible;
        }

        private void mvm_HideEvents(object sender, EventArgs e)
        {
            eventsButton.Visibility = Visibility.Collapsed;
            eventMenuItem.Visibility = Visibility.Collapsed;
            if (eventMenuImage.Visibility == Visibility.Visible) eventMenuImage.Visibility = Visibility.Collapsed;
        }

        private void mvm_saveReadings(object sender, EventArgs e)
        {
            saveButton_Click(null, null);
        }

        private void mvm_updateDisplay(object sender, EventArgs e)
        {
            dummy.Focus();
        }

        /// <summary>
        /// Arms print preview: PrintPreviewTimer prints once printPreviewKey becomes 1.
        /// </summary>
        private void mvm_startPrintPreview(object sender, EventArgs e)
        {
            Application.Current.Properties[printPreviewKey] = 0;
            PrintPreviewTimer.Start();
        }

        private void mvm_resetStats(object sender, EventArgs e)
        {
            statisticsButton.IsChecked = false;
            statisticsButton_Click(null, null);
        }

        /// <summary>
        /// sender is a string of entries separated by '|', each in the form "id,text". For
        /// "3,checked|7,door open" the dictionary becomes {3: "checked", 7: "door open"}. Entries
        /// without a comma are skipped and text after a second comma is dropped. A non-numeric id
        /// throws FormatException, and a repeated id makes Add throw ArgumentException.
        /// </summary>
        private void mvm_PopulateComments(object sender, EventArgs e)
        {
            string s = (string)sender;

            string[] temp = s.Split('|');
            this.comments.Clear();
            foreach (string st in temp)
            {
                if (st.Contains(','))
                {
                    string[] temp2 = st.Split(',');
                    this.comments.Add(Convert.ToInt32(temp2[0]), temp2[1]);
                }
            }
        }

        private void mvm_ShowEvents(object sender, EventArgs e)
        {
            eventsButton.Visibility = Visibility.Visible;
            eventMenuItem.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Creates every timer with its interval and tick handler but starts none of them. The 500
        /// ms timers poll shared properties, the colour timer repaints the grid every 100 ms, and
        /// the export menu timer hides the menu 700 ms after the pointer leaves it.
        /// </summary>
        private void InitialiseTimer()
        {
            m_chartTimer = new DispatcherTimer();
            m_chartTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);
            m_chartTimer.Tick += new EventHandler(m_chartTimer_Tick);//adds method to event

            m_statsTimer = new DispatcherTimer();
            m_statsTimer.Tick += new EventHandler(m_statsTimer_Tick);
            m_statsTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);

            m_dataTimer = new DispatcherTimer();
            m_dataTimer.Tick += new EventHandler(m_dataTimer_Tick);
            m_dataTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);

            m_dataColourTimer = new DispatcherTimer();
            m_dataColourTimer.Tick += new EventHandler(m_dataColourTimer_Tick);
            m_dataColourTimer.Interval = new TimeSpan(0, 0, 0, 0, 100);

            exportMenuTimer = new DispatcherTimer();
            exportMenuTimer.Tick += new EventHandler(exportMenuTimer_Tick);
            exportMenuTimer.Interval = new TimeSpan(0, 0, 0, 0, 700);

            waitForFileTimer = new DispatcherTimer();
            waitForFileTimer.Tick += new EventHandler(waitForFileTimer_Tick);
            waitForFileTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);

            m_closeTimer = new DispatcherTimer();
            m_closeTimer.Tick += new EventHandler(m_closeTimer_Tick);
            m_closeTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);

            PrintPreviewTimer = new DispatcherTimer();
            PrintPreviewTimer.Tick += new EventHandler(PrintPreviewTimer_Tick);
            PrintPreviewTimer.Interval = new TimeSpan(0, 0, 0, 0, 500);                        

        }

        /// <summary>
        /// Once started, polls printPreviewKey every 500 ms. A value of 1 is reset to 0 before
        /// printing, so each request prints once.
        /// </summary>
        private void PrintPreviewTimer_Tick(object sender, EventArgs e)
        {
            if (Convert.ToByte(Application.Current.Properties[printPreviewKey]) == 1)
            {
                Application.Current.Properties[printPreviewKey] = 0;
                printButton_Click(null, null);
            }
        }

        /// <summary>
        /// Waits for saveData, started from OnWindowClosing, to report. Any non-zero outcome stops
        /// the timer. Only 2, a written file, sets closeFlagKey and closes, and OnWindowClosing
        /// then lets that close through. A cancelled save (1) leaves the window open.
        /// </summary>
        private void m_closeTimer_Tick(object sender, EventArgs e)
        {
            if (Convert.ToByte(Application.Current.Properties[saveDataBtnPressedKey]) > 0)
            {
                m_closeTimer.IsEnabled = false;

                if (Convert.ToByte(Application.Current.Properties[saveDataBtnPressedKey]) == 2)
                {
                    Application.Current.Properties[closeFlagKey] = true;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Second stage of every image export. It polls until a file exists at imagePathKey, then
        /// stops itself, clears saveImageToFileKey and finishes the export that imageAction names.
        /// </summary>
        private void waitForFileTimer_Tick(object sender, EventArgs e)
        {
            //Check to see if file exists
            if (System.IO.File.Exists(Application.Current.Properties[imagePathKey].ToString()))
            {
                Application.Current.Properties[saveImageToFileKey] = 0;
                waitForFileTimer.IsEnabled = false;

                if (imageAction == 1)
                {
                    try
                    {
                        // Opens the JPEG with its default application; any failure is ignored.
                        Process.Start(Application.Current.Properties[imagePathKey].ToString());
                    }
                    catch
                    {
                    }
                }
                else if (imageAction == 2)
                {
                    // createPDF asks for the PDF path, embeds the image and deletes it. An empty
                    // result means the dialog was cancelled or the file could not be created.
                    string p = createPDF(Application.Current.Properties[imagePathKey].ToString());
                    if (p != "")
                    {
                        Process.Start(p);
                    }
                    // The busy overlay that pdfgraph_Click shows is removed here, whatever
                    // createPDF returned.
                    disableAll.Visibility = Visibility.Collapsed;
                    generatingPDF.Visibility = Visibility.Collapsed;
                    this.Cursor = System.Windows.Input.Cursors.Arrow;
                }
                else if (imageAction == 3)
                {                    
                    // createSummaryReport shows and hides its own overlay and deletes the image
                    // itself.
                    createSummaryReport();                 
                    
                }
            }
        }

        /// <summary>
        /// One-shot: runs once, 500 ms after being enabled. It turns on export and enables
        /// excelButton only when a COM class is registered under the ProgID it looks up.
        /// </summary>
        private void m_chartTimer_Tick(object sender, EventArgs e)
        {
            m_chartTimer.IsEnabled = false;

            exportButton.IsEnabled = true;

            Type ExcelObjType = Type.GetTypeFromProgID("Excel.Application");
            if (ExcelObjType == null)
            {
                excelButton.IsEnabled = false;
                excelButton.Foreground = Brushes.Gray;
            }
            else
            {
                excelButton.IsEnabled = true;
                excelButton.Foreground = Brushes.White;
            }
        }

        /// <summary>
        /// Every 500 ms, a "refresh" request is consumed and the statistics panel is rebuilt for
        /// the selected radio button. Both branches refresh the full date range text and the
        /// zoom-out button.
        /// </summary>
        private void m_statsTimer_Tick(object sender, EventArgs e)
        {
            // A missing key makes ToString or the int cast throw, and the whole tick is then
            // skipped silently.
            try
            {
                if (Application.Current.Properties[refreshStatsKey].ToString() == "refresh")
                {
                    Application.Current.Properties[refreshStatsKey] = "";

                    if (currentview.IsChecked == true)
                    {
                        stats_filter(currentview, null);
                    }
                    else
                    {
                        stats_filter(fullsession, null);
                    }

                    fulldateRange.Text = Application.Current.Properties[fullDateRangeKey].ToString();

                    // Zoom out is offered only when the visible range holds fewer rows than the
                    // whole file. With 200 of 1000 rows it is enabled; with 1000 of 1000 it is
                    // disabled.
                    if ((int)Application.Current.Properties[totalRowsKey] < dataToView.Rows.Count)
                    {
                        zoomOutButton.IsEnabled = true;
                    }
                    else
                    {
                        zoomOutButton.IsEnabled = false;
                    }
                }
                else if (Application.Current.Properties[dataLoadedKey].ToString() == "newdata")
                {
                    // newdata is not cleared here. m_dataTimer_Tick clears it while the table view
                    // is shown, so in graph view this branch repeats on every tick.
                    fulldateRange.Text = Application.Current.Properties[fullDateRangeKey].ToString();

                    if ((int)Application.Current.Properties[totalRowsKey] < dataToView.Rows.Count)
                    {
                        zoomOutButton.IsEnabled = true;
                    }
                    else
                    {
                        zoomOutButton.IsEnabled = false;
                    }
                }
            }
            catch
            { }
        }

        /// <summary>
        /// Runs only while the table view is shown. A non-empty dataLoadedKey is consumed, the grid
        /// scrolled to the top and rebuilt for the current zoom and alarm filter.
        /// </summary>
        private void m_dataTimer_Tick(object sender, EventArgs e)
        {            
            if (Application.Current.Properties[dataLoadedKey].ToString() != "")
            {
                Application.Current.Properties[dataLoadedKey] = "";
                try
                {
                    // The grid's ScrollViewer is found by searching its visual tree; before the
                    // template is applied there is none, and scrolling is skipped.
                    ScrollViewer scrollviewer1 = GetVisualChild<ScrollViewer>(dataTable);
                    if (scrollviewer1 != null)
                    {
                        scrollviewer1.ScrollToTop();
                    }
                }
                catch
                {                    
                }
                showDataGrid();
            }
        }

        /// <summary>
        /// Recolours the alarm cells every 100 ms while the table view is shown; see colourCells.
        /// </summary>
        private void m_dataColourTimer_Tick(object sender, EventArgs e)
        {
            colourCells();
        }

        /// <summary>
        /// Hides the export menu once, 700 ms after the pointer left it or its button, unless
        /// exportMenu_MouseEnter stopped the timer first.
        /// </summary>
        private void exportMenuTimer_Tick(object sender, EventArgs e)
        {
            exportMenuTimer.Stop();
            exportMenu.Visibility = Visibility.Collapsed;
        }

        private void zoomButton_MouseLeave(object sender, MouseEventArgs e)
        {
            mainStatusIndicator.Text = helpText;
        }

        private void zoomInButton_MouseEnter(object sender, MouseEventArgs e)
        {
            mainStatusIndicator.Text = "Zoom In - Left click and drag to select zoom area when in Graph View.";
        }

        private void zoomOutButton_MouseEnter(object sender, MouseEventArgs e)
        {
            mainStatusIndicator.Text = "Zoom Out - Press the 'Zoom Out' button or double left click in Chart Area when in Graph View to zoom out one level";
        }

        private void statistics_MouseEnter(object sender, MouseEventArgs e)
        {
            mainStatusIndicator.Text = "Show the Max, Min, Average and Standard Deviation (based on a normal distribution)";
        }

        /// <summary>
        /// The hint names the view the button switches to. graphDisplayKey true means the table is
        /// showing, so the button offers the graph.
        /// </summary>
        private void switch_MouseEnter(object sender, MouseEventArgs e)
        {
            if ((bool)Application.Current.Properties[graphDisplayKey])
            {
                mainStatusIndicator.Text = "Show the data in a graph view";
            }
            else
            {
                if (mvm.OpenFrom == "Lansano")
                {
                    mainStatusIndicator.Text = "Show the data in a table view and add comments to specific data points";
                }
                else
                {
                    mainStatusIndicator.Text = "Show the data in a table view";
                }
            }
        }

        private void events_MouseEnter(object sender, MouseEventArgs e)
        {
            mainStatusIndicator.Text = "Mark the graph if any user event has taken place on the logger";
        }

        private void save_MouseEnter(object sender, MouseEventArgs e)
        {
            mainStatusIndicator.Text = "Save the readings to a new file (including any comments)";
        }

        private void symbols_MouseEnter(object sender, MouseEventArgs e)
        {
            mainStatusIndicator.Text = "Show logged data points on the graph - WARNING, large data files may take time to update the graph";
        }

        private void open_MouseEnter(object sender, MouseEventArgs e)
        {
            mainStatusIndicator.Text = "Open graph from file";
        }

        private void print_MouseEnter(object sender, MouseEventArgs e)
        {
            mainStatusIndicator.Text = "Print the current graph view";
        }

        private void export_MouseEnter(object sender, MouseEventArgs e)
        {
            mainStatusIndicator.Text = "Export the data as a CSV file, a JPEG image, a PDF of table or graph views or directly into Excel";
        }

        private void AboutMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.mvm.About(this);
        }

        /// <summary>
        /// Toggles the toolbar. The check mark is Hidden rather than Collapsed, so the menu keeps
        /// its layout.
        /// </summary>
        private void toolbarMenuItem_Click(object sender, RoutedEventArgs e)
        {
            mainToolBar.Visibility = (mainToolBar.Visibility == System.Windows.Visibility.Collapsed ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
            toolbarMenuImage.Visibility = (mainToolBar.Visibility == System.Windows.Visibility.Collapsed ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible);
        }

        private void statusBarMenuItem_Click(object sender, RoutedEventArgs e)
        {
            mainStatusBar.Visibility = (mainStatusBar.Visibility == System.Windows.Visibility.Collapsed ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
            statusBarMenuImage.Visibility = (mainStatusBar.Visibility == System.Windows.Visibility.Collapsed ? System.Windows.Visibility.Hidden : System.Windows.Visibility.Visible);
        }

        private void MenuItem_ClearStatusText(object sender, RoutedEventArgs e)
        {
            mainStatusIndicator.Text = "";
        }

        /// <summary>
        /// The symbol and event check marks are synced from the view model each time the menu
        /// opens, and only while a log is open.
        /// </summary>
        private void viewMenuItem_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            if (this.mvm.IsLogOpen)
            {
                this.symbolMenuImage.Visibility = (this.mvm.IsSymbols ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden);
                this.eventMenuImage.Visibility = (this.mvm.IsEvents ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden);
            }
        }

        private void viewMenuItem_SubmenuClosed(object sender, RoutedEventArgs e)
        {
            mainStatusIndicator.Text = helpText;
        }

        private void xAxisMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.mvm.IsXGrid = !this.mvm.IsXGrid;
            this.xAxisMenuImage.Visibility = (this.mvm.IsXGrid ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden);
        }

        private void yAxisMenuItem_Click(object sender, RoutedEventArgs e)
        {
            this.mvm.IsYGrid = !this.mvm.IsYGrid;
            this.yAxisMenuImage.Visibility = (this.mvm.IsYGrid ? System.Windows.Visibility.Visible : System.Windows.Visibility.Hidden);
        }

        /// <summary>
        /// Unlike symbolsButton_Click, this tests the state before the toggle.
        /// </summary>
        private void symbolsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            // The menu item does not toggle the button, so an unchecked button here means symbols
            // are being turned on.
            if (symbolsButton.IsChecked == false)
            {
                Double min = (Double)Application.Current.Properties[startRowValueKey];
                Double max = (Double)Application.Current.Properties[endRowValueKey];

                // Counts the rows inside the zoom range. Above 50000 the user is asked first, and
                // declining leaves symbols off without calling ToggleSymbol.
                DataView tempv = new DataView(dataToView);
                // DataView expressions need '.' as the decimal point, so a culture's ',' is
                // replaced. With min 12.7 and max 3600.5 in a comma culture, the filter reads
                // "filter >= 12 and filter <= 3600.5"; only min is floored.
                tempv.RowFilter = "filter >= " + Math.Floor(min).ToString().Replace(",", ".") + " and filter <= " + max.ToString().Replace(",", ".");
                if (tempv.Count > 50000)
                {
                    if (MessageBox.Show("This is a large data file. It may take a few minutes to redraw the graph. Do you want to proceed?", "Large Data File", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No)
                    {
                        symbolsButton.IsChecked = false;
                        return;
                    }
                }
                if (mvm.OpenFrom == "Lansano")
                {
                    symbolsButtonImage.Source = new BitmapImage(new Uri("/Resources/L_BlueCircle.png", UriKind.Relative));
                }
                else if (mvm.OpenFrom == "SensorWATCH")
                {
                    symbolsButtonImage.Source = new BitmapImage(new Uri("/Resources/E_BlueCircle.png", UriKind.Relative));
                }
                else
                {
                    symbolsButtonImage.Source = new BitmapImage(new Uri("/Resources/BlueCircle.png", UriKind.Relative));
                }
            }
            else
            {
                if (mvm.OpenFrom == "Lansano")
                {
                    symbolsButtonImage.Source = new BitmapImage(new Uri("/Resources/L_BlueCircle_off.png", UriKind.Relative));
                }
                else if (mvm.OpenFrom == "SensorWATCH")
                {
                    symbolsButtonImage.Source = new BitmapImage(new Uri("/Resources/E_BlueCircle_off.png", UriKind.Relative));
                }
                else
                {
                    symbolsButtonImage.Source = new BitmapImage(new Uri("/Resources/BlueCircle_off.png", UriKind.Relative));
                }
            }
            // The view model owns the symbol state, so after the toggle the button is resynced
            // from IsSymbols.
            this.mvm.ToggleSymbol();
            if (symbolsButton.IsChecked != this.mvm.IsSymbols) symbolsButton.IsChecked = this.mvm.IsSymbols;
        }

        /// <summary>
        /// A ToggleButton flips IsChecked before Click is raised, so true here means symbols are
        /// being turned on. Otherwise the steps match symbolsMenuItem_Click.
        /// </summary>
        private void symbolsButton_Click(object sender, RoutedEventArgs e)
        {
            if (symbolsButton.IsChecked == true)
            {
                Double min = (Double)Application.Current.Properties[startRowValueKey];
                Double max = (Double)Application.Current.Properties[endRowValueKey];

                DataView tempv = new DataView(dataToView);
                tempv.RowFilter = "filter >= " + Math.Floor(min).ToString().Replace(",", ".") + " and filter <= " + max.ToString().Replace(",", ".");
                if (tempv.Count > 50000)
                {
                    if (MessageBox.Show("This is a large data file. It may take a few minutes to redraw the graph. Do you want to proceed?", "Large Data File", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.No)
                    {
                        symbolsButton.IsChecked = false;
                        return;
                    }
                }
                if (mvm.OpenFrom == "Lansano")
                {
                    symbolsButtonImage.Source = new BitmapImage(new Uri("/Resources/L_BlueCircle.png", UriKind.Relative));
                }
                else if (mvm.OpenFrom == "SensorWATCH")
                {
                    symbolsButtonImage.Source = new BitmapImage(new Uri("/Resources/E_BlueCircle.png", UriKind.Relative));
                }
                else
                {
                    symbolsButtonImage.Source = new BitmapImage(new Uri("/Resources/BlueCircle.png", UriKind.Relative));
                }
            }
            else
            {
                if (mvm.OpenFrom == "Lansano")
                {
                    symbolsButtonImage.Source = new BitmapImage(new Uri("/Resources/L_BlueCircle_off.png", UriKind.Relative));
                }
                else if (mvm.OpenFrom == "SensorWATCH")
                {
                    symbolsButtonImage.Source = new BitmapImage(new Uri("/Resources/E_BlueCircle_off.png", UriKind.Relative));
                }
                else
                {
                    symbolsButtonImage.Source = new BitmapImage(new Uri("/Resources/BlueCircle_off.png", UriKind.Relative));
                }
            }
            this.mvm.ToggleSymbol();
            if (symbolsButton.IsChecked != this.mvm.IsSymbols) symbolsButton.IsChecked = this.mvm.IsSymbols;
        }

        /// <summary>
        /// Unlike the symbol handlers, the toggle runs first and the icon follows the resynced
        /// IsChecked.
        /// </summary>
        private void eventsButton_Click(object sender, RoutedEventArgs e)
        {
            dummy.Focus();
            this.mvm.ToggleEvents();
            if (eventsButton.IsChecked != this.mvm.IsEvents) eventsButton.IsChecked = this.mvm.IsEvents;

            if (eventsButton.IsChecked == false)
            {
                if (mvm.OpenFrom == "Lansano")
                {
                    eventsButtonImage.Source = new BitmapImage(new Uri("/Resources/L_BlueCircle_off.png", UriKind.Relative));
                }
                else if (mvm.OpenFrom == "SensorWATCH")
                {
                    eventsButtonImage.Source = new BitmapImage(new Uri("/Resources/E_BlueCircle_off.png", UriKind.Relative));
                }
                else
                {
                    eventsButtonImage.Source = new BitmapImage(new Uri("/Resources/BlueCircle_off.png", UriKind.Relative));
                }
            }
            else
            {
                if (mvm.OpenFrom == "Lansano")
                {
                    eventsButtonImage.Source = new BitmapImage(new Uri("/Resources/L_BlueCircle.png", UriKind.Relative));
                }
                else if (mvm.OpenFrom == "SensorWATCH")
                {
                    eventsButtonImage.Source = new BitmapImage(new Uri("/Resources/E_BlueCircle.png", UriKind.Relative));
                }
                else
                {
                    eventsButtonImage.Source = new BitmapImage(new Uri("/Resources/BlueCircle.png", UriKind.Relative));
                }
            }
        }

        private void exportButton_Click(object sender, RoutedEventArgs e)
        {
            if (exportMenu.Visibility == Visibility.Visible)
            {
                exportMenu.Visibility = Visibility.Collapsed;
            }
            else
            {
                exportMenu.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Saves the full table as a download text file; see saveData.
        /// </summary>
        private void saveButton_Click(object sender, RoutedEventArgs e)
        {
            saveData(false, "txt");
        }

        private void printButton_Click(object sender, RoutedEventArgs e)
        {
            mvm.PrintCommand.Execute(null);
        }

        private void zoomOutButton_Click(object sender, RoutedEventArgs e)
        {
            mvm.ZoomOutCommand.Execute(null);
        }

        /// <summary>
        /// Like symbolsMenuItem_Click, this tests the state before the toggle: an unchecked button
        /// means the panel is being opened.
        /// </summary>
        private void statisticsMenuItem_Click(object sender, RoutedEventArgs e)
        {
            Thickness t = new Thickness();
            Thickness d = new Thickness();
            t = this.mainBorder.Margin;
            d = this.fulldateBorder.Margin;

            if (statisticsButton.IsChecked != true)
            {
                if (mvm.OpenFrom == "Lansano")
                {
                    statisticsButtonImage.Source = new BitmapImage(new Uri("/Resources/L_BlueCircle.png", UriKind.Relative));
                }
                else if (mvm.OpenFrom == "SensorWATCH")
                {
                    statisticsButtonImage.Source = new BitmapImage(new Uri("/Resources/E_BlueCircle.png", UriKind.Relative));
                }
                else
                {
                    statisticsButtonImage.Source = new BitmapImage(new Uri("/Resources/BlueCircle.png", UriKind.Relative));
                }

                // StatsCommand runs before the panel is built from the stored statistics strings.
                mvm.StatsCommand.Execute(null);


                if (fullsession.IsChecked == true)
                {
                    stats_filter(fullsession, null);
                }
                else
                {
                    stats_filter(currentview, null);
                }

                statisticsButton.IsChecked = true;
                statisticsMenuImage.Visibility = Visibility.Visible;
                // With the panel open, the chart and date borders span two grid columns with no
                // right margin, leaving the third column to statsBorder. Closing restores a span
                // of 3 and a right margin of 20.
                t.Right = 0;
                d.Right = 0;
                this.mainBorder.Margin = t;
                this.fulldateBorder.Margin = d;
                this.mainBorder.SetValue(Grid.ColumnSpanProperty, 2);
                this.fulldateBorder.SetValue(Grid.ColumnSpanProperty, 2);

                this.statsBorder.Visibility = Visibility.Visible;
                Application.Current.Properties[statisticsEnabledKey] = true;
            }
            else
            {
                if (mvm.OpenFrom == "Lansano")
                {
                    statisticsButtonImage.Source = new BitmapImage(new Uri("/Resources/L_BlueCircle_off.png", UriKind.Relative));
                }
                else if (mvm.OpenFrom == "SensorWATCH")
                {
                    statisticsButtonImage.Source = new BitmapImage(new Uri("/Resources/E_BlueCircle_off.png", UriKind.Relative));
                }
                else
                {
                    statisticsButtonImage.Source = new BitmapImage(new Uri("/Resources/BlueCircle_off.png", UriKind.Relative));
                }

                statisticsButton.IsChecked = false;
                statisticsMenuImage.Visibility = Visibility.Hidden;
                t.Right = 20;
                d.Right = 20;
                this.mainBorder.Margin = t;
                this.fulldateBorder.Margin = d;
                this.mainBorder.SetValue(Grid.ColumnSpanProperty, 3);
                this.fulldateBorder.SetValue(Grid.ColumnSpanProperty, 3);
                this.statsBorder.Visibility = Visibility.Collapsed;
                Application.Current.Properties[statisticsEnabledKey] = false;
            }
        }

        /// <summary>
        /// Runs on a real click, and also when called after the button was set in code
        /// (mvm_resetStats and the open handlers). When eventTypeKey holds "state", only the chart
        /// is refreshed and the layout is left alone.
        /// </summary>
        private void statisticsButton_Click(object sender, RoutedEventArgs e)
        {
            Thickness t = new Thickness();
            Thickness d = new Thickness();
            t = this.mainBorder.Margin;
            d = this.fulldateBorder.Margin;

            if (statisticsButton.IsChecked == true)
            {
                if (mvm.OpenFrom == "Lansano")
                {
                    statisticsButtonImage.Source = new BitmapImage(new Uri("/Resources/L_BlueCircle.png", UriKind.Relative));
                }
                else if (mvm.OpenFrom == "SensorWATCH")
                {
                    statisticsButtonImage.Source = new BitmapImage(new Uri("/Resources/E_BlueCircle.png", UriKind.Relative));
                }
                else
                {
                    statisticsButtonImage.Source = new BitmapImage(new Uri("/Resources/BlueCircle.png", UriKind.Relative));
                }

                try
                {
                    // Indexer assignment adds the key when it is missing; the Add fallback runs
                    // only if the assignment throws.
                    Application.Current.Properties[statisticsEnabledKey] = true;
                }
                catch
                {
                    Application.Current.Properties.Add(statisticsEnabledKey, true);
                }

                //if the view data button has already been pressed once then just zoomin again else do stats calculations subsequently done with a zoomin
                if (Application.Current.Properties[eventTypeKey].ToString() == "state")
                {
                    mvm.RefreshChart();
                }
                else
                {
                    mvm.StatsCommand.Execute(null);

                    if (fullsession.IsChecked == true)
                    {
                        stats_filter(fullsession, null);
                    }
                    else
                    {
                        stats_filter(currentview, null);
                    }

                    statisticsButton.IsChecked = true;
                    statisticsMenuImage.Visibility = Visibility.Visible;

                    this.mainBorder.SetValue(Grid.ColumnSpanProperty, 2);
                    this.fulldateBorder.SetValue(Grid.ColumnSpanProperty, 2);
                    t.Right = 0;
                    d.Right = 0;
                    this.mainBorder.Margin = t;
                    this.fulldateBorder.Margin = d;
                    this.statsBorder.Visibility = Visibility.Visible;
                }
            }
            else
            {
                if (mvm.OpenFrom == "Lansano")
                {
                    statisticsButtonImage.Source = new BitmapImage(new Uri("/Resources/L_BlueCircle_off.png", UriKind.Relative));
                }
                else if (mvm.OpenFrom == "SensorWATCH")
                {
                    statisticsButtonImage.Source = new BitmapImage(new Uri("/Resources/E_BlueCircle_off.png", UriKind.Relative));
                }
                else
                {
                    statisticsButtonImage.Source = new BitmapImage(new Uri("/Resources/BlueCircle_off.png", UriKind.Relative));
                }

                try
                {
                    Application.Current.Properties[statisticsEnabledKey] = false;
                }
                catch
                {
                    Application.Current.Properties.Add(statisticsEnabledKey, false);
                }
                try
                {
                    // Makes sure eventTypeKey exists before ToString reads it. An existing value
                    // is kept, because Add throws and the catch ignores it.
                    Application.Current.Properties.Add(eventTypeKey, "");
                }
                catch { }

                //if user has only one view data and uncheck the stats button then just zoom in state else normal stats calculations
                if (Application.Current.Properties[eventTypeKey].ToString() == "state")
                {
                    mvm.RefreshChart();
                }
                else
                {
                    statisticsButton.IsChecked = false;
                    statisticsMenuImage.Visibility = Visibility.Hidden;

                    this.mainBorder.SetValue(Grid.ColumnSpanProperty, 3);
                    this.fulldateBorder.SetValue(Grid.ColumnSpanProperty, 3);
                    t.Right = 20;
                    d.Right = 20;
                    this.mainBorder.Margin = t;
                    this.fulldateBorder.Margin = d;

                    this.statsBorder.Visibility = Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Only the first dropped path is opened. Drops without a file list, and any failure while
        /// opening, are ignored.
        /// </summary>
        private void MainViewGrid_Drop(object sender, DragEventArgs e)
        {
            try
            {                
                object dataObject = e.Data.GetData("FileDrop");

                String[] filenames = (dataObject as String[]);
                if (filenames != null && filenames.Length > 0)
                {
                    string s = filenames[0];
                    mvm.OpenCommand.Execute((object)s);                                        
                }
            }
            catch (Exception)
            {
            }
        }

        private void PageSetupMenuItem_Click(object sender, RoutedEventArgs e)
        {

        }

        #endregion

        /// <summary>
        /// Rebuilds the statistics panel from a '|'-separated string with five fields per channel:
        /// name, max, min, average and standard deviation. sender must be a RadioButton. The one
        /// named fullsession selects the full-session string; any other selects the current-view
        /// string.
        /// </summary>
        private void stats_filter(object sender, RoutedEventArgs e)
        {
            RadioButton s = (RadioButton)sender;            
            string[] fullses;
            if (s.Name == "fullsession")
            {
                fullses = Application.Current.Properties[fullSessionStatsKey].ToString().Split('|');
            }
            else
            {
                fullses = Application.Current.Properties[currentViewStatsKey].ToString().Split('|');
            }
           
            // Each channel takes four grid rows: name, max/min, avg/std and separator. Integer
            // division gives d = (n / 5) * 3 + n / 5, so 10 fields (two channels) make 6 + 2 = 8
            // rows, and an incomplete group adds none.
            double d = (((fullses.Count()) / 5 * 3)) + fullses.Count() / 5;

            Grid g = new Grid();
            g.Width = 215;
            g.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
            g.VerticalAlignment = System.Windows.VerticalAlignment.Top;
            g.ShowGridLines = false;
            g.Background = new SolidColorBrush(Colors.White);

            ColumnDefinition cd1 = new ColumnDefinition();
            ColumnDefinition cd2 = new ColumnDefinition();
            g.ColumnDefinitions.Add(cd1);
            g.ColumnDefinitions.Add(cd2);

            byte indexnum = 0;
            for (int i = 0; i < Convert.ToInt32(d); i++)
            {
                indexnum++;
                RowDefinition rd1 = new RowDefinition();

                // Every fourth row is a 10-pixel separator row; the others are 20 pixels.
                if (indexnum == 4)
                {
                    rd1.Height = new GridLength(10);
                    indexnum = 0;
                }
                else
                {
                    rd1.Height = new GridLength(20);
                }

                g.RowDefinitions.Add(rd1);
            }

            int count = 0;
            indexnum = 0;
            byte colid = 1;

            foreach (string str in fullses)
            {
                // indexnum counts the finished lines within a channel and colid the column within
                // a line. indexnum 3 means the previous channel is complete, so a separator line
                // comes first.
                if (indexnum == 3)
                {
                    Line myLine2 = new Line();
                    myLine2.X1 = 0;
                    myLine2.X2 = 205;
                    myLine2.Y1 = 10;
                    myLine2.Y2 = 10;
                    myLine2.StrokeThickness = 2;
                    myLine2.Stroke = Brushes.Black;

                    Grid.SetRow(myLine2, count);
                    Grid.SetColumnSpan(myLine2, 2);
                    g.Children.Add(myLine2);

                    indexnum = 0;
                    colid = 1;
                    count++;                    
                }                

                // The channel name spans both columns on its own row.
                if (colid == 1 && indexnum == 0)
                {
                    TextBlock t5 = new TextBlock();
                    t5.Text = str;
                    t5.HorizontalAlignment = System.Windows.HorizontalAlignment.Center;
                    Grid.SetRow(t5, count);
                    Grid.SetColumnSpan(t5, 2);
                    g.Children.Add(t5);
                    colid = 1;
                    indexnum++;
                    count++;
                    continue;
                }

                // Max goes in column 0 and Min in column 1 of the same row; the row advances only
                // after Min.
                if (indexnum == 1)
                {
                    if (colid == 1)
                    {
                        TextBlock t1 = new TextBlock();
                        t1.Text = "  Max: " + str;
                        t1.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        Grid.SetRow(t1, count);
                        Grid.SetColumn(t1, colid-1);
                        g.Children.Add(t1);
                        colid++;
                    }
                    else if (colid == 2)
                    {
                        TextBlock t2 = new TextBlock();
                        t2.Text = "Min: " + str;
                        t2.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        Grid.SetRow(t2, count);
                        Grid.SetColumn(t2, colid - 1);
                        g.Children.Add(t2);
                        colid = 1;
                        indexnum++;
                        count++;
                    }
                    continue;
                }

                if (indexnum == 2)
                {
                    if (colid == 1)
                    {
                        TextBlock t3 = new TextBlock();
                        t3.Text = "  Avg: " + str;
                        t3.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        Grid.SetRow(t3, count);
                        Grid.SetColumn(t3, colid - 1);
                        g.Children.Add(t3);
                        colid++;
                    }
                    else if (colid == 2)
                    {
                        TextBlock t4 = new TextBlock();
                        t4.Text = "Std: " + str;
                        t4.HorizontalAlignment = System.Windows.HorizontalAlignment.Left;
                        Grid.SetRow(t4, count);
                        Grid.SetColumn(t4, colid - 1);
                        g.Children.Add(t4);
                        colid = 1;
                        indexnum++;
                        count++;
                    }
                    continue;
                }
            }

            // A closing separator follows the last channel.
            count++;

            Line myLine = new Line();
            myLine.X1 = 0;
            myLine.X2 = 205;
            myLine.Y1 = 10;
            myLine.Y2 = 10;
            myLine.StrokeThickness = 2;
            myLine.Stroke = Brushes.Black;

            Grid.SetRow(myLine, count);
            Grid.SetColumnSpan(myLine, 2);
            g.Children.Add(myLine);

            // The new grid replaces whatever the statistics panel showed before.
            this.stats.Content = g;
        }

        private void showAlarm_MouseEnter(object sender, MouseEventArgs e)
        {
            showAlarmImage.Source = new BitmapImage(new Uri("/Resources/alarm_over.png", UriKind.Relative));
        }

        /// <summary>
        /// When the pointer leaves, the alarm image is set to pressed or released to match
        /// showAlarmsKey.
        /// </summary>
        private void showAlarm_MouseLeave(object sender, MouseEventArgs e)
        {
            if ((bool)Application.Current.Properties[showAlarmsKey])
            {
                showAlarmImage.Source = new BitmapImage(new Uri("/Resources/alarm_down.png", UriKind.Relative));
            }
            else
            {
                showAlarmImage.Source = new BitmapImage(new Uri("/Resources/alarm_up.png", UriKind.Relative));
            }
        }

        /// <summary>
        /// Flips between all readings and alarm rows only. The label names the next action. newdata
        /// makes m_dataTimer_Tick scroll to the top and rebuild, and showDataGrid applies the new
        /// filter at once.
        /// </summary>
        private void showAlarm_Click(object sender, MouseButtonEventArgs e)
        {
            dummy.Focus();
            showAlarmImage.Source = new BitmapImage(new Uri("/Resources/alarm_down.png", UriKind.Relative));
            if ((bool)Application.Current.Properties[showAlarmsKey])
            {
                Application.Current.Properties[showAlarmsKey] = false;
                Application.Current.Properties[dataLoadedKey] = "newdata";
                showAlarmLabel.Text = "Show Alarms Only";                
            }
            else
            {
                Application.Current.Properties[showAlarmsKey] = true;
                Application.Current.Properties[dataLoadedKey] = "newdata";
                showAlarmLabel.Text = "Show All Readings";
            }
            
            showDataGrid();
        }

        /// <summary>
        /// Switches between graph and table. graphDisplayKey true means the table is showing: the
        /// first branch switches to the graph and clears the key, the second switches to the table
        /// and sets it. Chart-only buttons are enabled only in graph view, and the table-view
        /// timers run only while the table shows.
        /// </summary>
        private void switchviewButton_Click(object sender, RoutedEventArgs e)
        {
            if ((bool)Application.Current.Properties[graphDisplayKey])
            {
                dummy.Focus();
                Application.Current.Properties[graphDisplayKey] = false;
                if (mvm.OpenFrom == "Lansano")
                {
                    switchviewButtonImage.Source = new BitmapImage(new Uri("/Resources/L_dataview.png", UriKind.Relative));
                }
                else if (mvm.OpenFrom == "SensorWATCH")
                {
                    switchviewButtonImage.Source = new BitmapImage(new Uri("/Resources/E_dataview.png", UriKind.Relative));
                }
                else
                {
                    switchviewButtonImage.Source = new BitmapImage(new Uri("/Resources/dataview.png", UriKind.Relative));
                }
                switchviewMenuItem.Header = "Data View";
                switchviewtext.Text = "Data View";
                switchview.ToolTip = "Show Data View";
                zoomInButton.IsEnabled = true;
                symbolsButton.IsEnabled = true;
                statisticsButton.IsEnabled = true;
                printButton.IsEnabled = true;
                this.mainBorder.Visibility = Visibility.Visible;
                // The statistics panel comes back only if it was switched on.
                if (statisticsButton.IsChecked == true) statsBorder.Visibility = Visibility.Visible;
                this.dataBorder.Visibility = Visibility.Collapsed;

                m_dataTimer.Stop();
                m_dataColourTimer.Stop();
            }
            else
            {
                // Column widths are recomputed when the grid regenerates its columns.
                widthval = 0;
                donedatawidth = false;                
                Application.Current.Properties[graphDisplayKey] = true;
                if (mvm.OpenFrom == "Lansano")
                {
                    switchviewButtonImage.Source = new BitmapImage(new Uri("/Resources/L_graphview.png", UriKind.Relative));
                }
                else if (mvm.OpenFrom == "SensorWATCH")
                {
                    switchviewButtonImage.Source = new BitmapImage(new Uri("/Resources/E_graphview.png", UriKind.Relative));
                }
                else
                {
                    // Outside the two named modes, the serial number is hidden whatever the logger
                    // reports.
                    serialnumberVal.Visibility = Visibility.Collapsed;
                    Snolab.Visibility = Visibility.Collapsed;
                    switchviewButtonImage.Source = new BitmapImage(new Uri("/Resources/graphview.png", UriKind.Relative));
                }
                switchviewMenuItem.Header = "Graph View";
                switchviewtext.Text = "Graph View";
                switchview.ToolTip = "Show Graph View";
                zoomInButton.IsEnabled = false;
                symbolsButton.IsEnabled = false;
                statisticsButton.IsEnabled = false;
                printButton.IsEnabled = false;
                this.mainBorder.Visibility = Visibility.Collapsed;
                this.statsBorder.Visibility = Visibility.Collapsed;
                this.dataBorder.Visibility = Visibility.Visible;
                loggernameVal.Text = mvm.loggerName;
                serialnumberVal.Text = mvm.loggerSN;
                // An empty serial number, or hideSerialNo, hides it in every mode.
                if (mvm.loggerSN == null || mvm.loggerSN.Trim() == "" || mvm.hideSerialNo == true)
                {
                    Snolab.Visibility = Visibility.Collapsed;
                    serialnumberVal.Visibility = Visibility.Collapsed;
                }

                // With no thresholds in the first data row there is nothing to filter, so the
                // show-alarms control is hidden.
                if (m_lowalarmValues.Count == 0 && m_highalarmValues.Count == 0)
                {
                    this.showALpanel.Visibility = Visibility.Collapsed;
                }

                m_dataTimer.Start();
                m_dataColourTimer.Start();
                showDataGrid();
            }
        }

        /// <summary>
        /// Parses the file at mvm.FilePath into dataToView. The header line gives the columns, and
        /// each data line gives one row: rowid, a display date, the fields, an event text, a
        /// comment and three helper columns. filter holds whole seconds after logDateTimeKey and
        /// drives every zoom filter, so holds the 1-based line order, and hide is 0 when any value
        /// hits an alarm.
        /// </summary>
        private void createDataTable()
        {
            m_lowalarmValues.Clear();
            m_highalarmValues.Clear();
            // Every call rebuilds the table from scratch, together with its alarm lists and
            // channel names.
            dataToView = new DataTable();

            datacolnames.Clear();

            DateTime startDateTime = (DateTime)Application.Current.Properties[logDateTimeKey];
            int interval = Convert.ToInt32(Application.Current.Properties[logIntervalKey]);

            maxColcnt = 0;
            m_startTime = startDateTime;

            // Always true, so the Comments column is always created.
            bool addComments = true;

            List<int> intList = (List<int>)Application.Current.Properties[symbolColumnsKey];
            int commentColumn = (int)Application.Current.Properties[commentColumnKey];

            using (StreamReader sr = new StreamReader(mvm.FilePath, Encoding.Default))
            {
                bool firstLine = true;
                bool newdata = true;

                String line;
                int count = -1;
                int rowNumber = 0;

                List<int> eventCols = new List<int>();
                List<int> datacols = new List<int>();
                List<int> datacolsName = new List<int>();

                int commentInitial = -1;
                int commentCol = -1;
                int eventCol = -1;
                int filterCol = -1;
                int lablogGridCol = -1;
                int lablogCol = -1;

                while ((line = sr.ReadLine()) != null)
                {
                    if (firstLine)
                    {
                        // Fields 0 and 1 of the header are replaced by rowid and Reading Date.
                        // From field 2 on, each header name becomes a column in order, except a
                        // "comments" field, whose position is only remembered.
                        string[] temp = line.Split(',');

                        dataToView.Columns.Add("rowid");
                        dataToView.Columns.Add("Reading Date");
                        for (int i = 2; i < temp.Length; i++)
                        {
                            if (temp[i].ToLower() != "comments")
                            {
                                if (temp[i].ToLower() == "event") eventCols.Add(i);
                                if (temp[i].ToLower() == "serial number")
                                {
                                    // lablogGridCol is the table column and lablogCol the file
                                    // field of the serial number; they are kept apart because the
                                    // two indexes differ once a comments field has been skipped.
                                    lablogGridCol = dataToView.Columns.Count;
                                    lablogCol = i;
                                }
                                // DataTable rejects a column name that is already present, so
                                // duplicates get " (2)", " (3)" and so on. Headers Temp, Temp,
                                // Temp become Temp, Temp (2), Temp (3), and maxColcnt becomes 3.
                                try
                                {
                                    dataToView.Columns.Add(temp[i]);
                                }
                                catch
                                {
                                    byte dupcol = 2;
                                    while (true)
                                    {
                                        try
                                        {
                                            dataToView.Columns.Add(temp[i] + " (" + dupcol.ToString() + ")");
                                            break;
                                        }
                                        catch
                                        {
                                            dupcol++;
                                        }
                                    }
                                    if (dupcol > maxColcnt) maxColcnt = dupcol;
                                }
                            }
                            else
                            {
                                commentInitial = i;
                            }
                        }
                        // The helper columns go after the file's own fields, so the data columns
                        // keep the lower indexes.
                        dataToView.Columns.Add("Events");
                        eventCol = dataToView.Columns.Count - 1;
                        if (addComments == true)
                        {
                            dataToView.Columns.Add("Comments");
                            commentCol = dataToView.Columns.Count - 1;
                        }
                        // filter, so and hide are typed Int32, so DataView expressions and sorts
                        // treat them as numbers.
                        dataToView.Columns.Add("filter", System.Type.GetType("System.Int32"));
                        filterCol = dataToView.Columns.Count - 1;
                        dataToView.Columns.Add("so", System.Type.GetType("System.Int32"));
                        dataToView.Columns.Add("hide", System.Type.GetType("System.Int32"));
                        firstLine = false;

                        // Channel display names; a name already in the list gets " (2)" appended.
                        foreach (int i in intList)
                        {
                            if (datacolnames.Contains(temp[i]))
                            {
                                byte dupcol = 2;
                                datacolnames.Add(temp[i] + " (" + dupcol.ToString() + ")");
                                datacols.Add(i);
                                datacolsName.Add(datacolnames.Count - 1);
                                if (dupcol > maxColcnt) maxColcnt = dupcol;
                            }
                            else
                            {
                                datacolnames.Add(temp[i]);
                                datacols.Add(i);
                                datacolsName.Add(datacolnames.Count - 1);
                            }
                        }
                    }
                    else
                    {
                        // rowNumber starts at 1 and feeds so; count starts at 0 and feeds rowid
                        // and the time offset.
                        rowNumber++;
                        string[] temp = line.Split(',');

                        count++;
                        System.Data.DataRow row = dataToView.Rows.Add();
                        row["so"] = rowNumber;
                        row["hide"] = 1;

                        // rowid is the reading index, scaled by the interval when there is one:
                        // with a 60-second interval the rows get 0, 60, 120.
                        if (interval == 0)
                        {
                            row[0] = count;
                        }
                        else
                        {
                            row[0] = count * interval;
                        }

                        DateTime readingDate = new DateTime();

                        // With a fixed interval, the time is computed as start + interval × index
                        // and shown in the current culture's short date and long time. Without an
                        // interval, the file's own field 1 is kept as text.
                        if (interval > 0)
                        {
                            row[1] = startDateTime.AddSeconds(interval * count).ToShortDateString() + " " + startDateTime.AddSeconds(interval * count).ToLongTimeString();
                            readingDate = startDateTime.AddSeconds(interval * count);
                        }
                        else
                        {
                            row[1] = temp[1];
                            try
                            {
                                readingDate = Convert.ToDateTime(temp[1]);
                            }
                            catch
                            {
                                // A timestamp that fails to parse is retried without its
                                // fractional part, so "10:15:30.5" becomes "10:15:30". If that
                                // fails too, readingDate stays at DateTime.MinValue.
                                string sn = temp[1];
                                if (sn.Contains('.'))
                                {
                                    sn = sn.Substring(0, sn.LastIndexOf('.'));
                                    try
                                    {
                                        readingDate = Convert.ToDateTime(sn);
                                    }
                                    catch
                                    {
                                    }
                                }
                            }
                        }

                        // A date before the start time has its day and month swapped
                        if (readingDate < startDateTime)
                        {
                            // The swapped date is rebuilt with month = old day and day = old
                            // month. When the old day is over 12 the constructor throws and the
                            // date is kept unchanged. The rebuild also drops any milliseconds.
                            try
                            {
                                readingDate = new DateTime(readingDate.Year, readingDate.Day, readingDate.Month, readingDate.Hour, readingDate.Minute, readingDate.Second);
                            }
                            catch
                            {
                            }
                        }

                        // The date is round-tripped through its current-culture text to compute
                        // filter. If that text does not parse and holds two or more dots (a dotted
                        // date), filter comes straight from readingDate; with one dot, the part
                        // after it is cut off before parsing.
                        string ds = readingDate.ToString();
                        bool filterDone = false;

                        try
                        {
                            Convert.ToDateTime(ds);
                        }
                        catch
                        {
                            if (ds.Contains('.'))
                            {
                                if (ds.LastIndexOf('.') > ds.IndexOf('.'))
                                {
                                    TimeSpan diff1 = readingDate - startDateTime;
                                    row[filterCol] = diff1.TotalSeconds;
                                    filterDone = true;
                                }
                                else
                                {
                                    ds = ds.Substring(0, ds.LastIndexOf('.'));
                                }
                            }
                        }

                        if (!filterDone)
                        {
                            try
                            {
                                // filter is the number of seconds after the start: start 10:00:00
                                // and reading 10:02:30 give 150. A parse failure leaves filter
                                // unset for this row.
                                TimeSpan diff1 = Convert.ToDateTime(ds) - startDateTime;
                                row[filterCol] = diff1.TotalSeconds;
                            }
                            catch
                            {
                            }
                        }

                        // m_endTime follows each row read, so after the loop it holds the final
                        // reading's time.
                        if (interval == 0)
                        {
                            try
                            {
                                m_endTime = Convert.ToDateTime(ds);
                            }
                            catch
                            {
                                m_endTime = readingDate;
                            }
                        }
                        else
                        {
                            m_endTime = startDateTime.AddSeconds(interval * count);
                        }

                        string unit = "";
                        string eventText = "";

                        for (int i = 2; i < temp.Length; i++)
                        {
                            double highAlarmValue = -999;
                            double lowAlarmValue = -999;

                            // Comments and serial number fields are handled outside this loop;
                            // every other field goes through event, alarm and value handling.
                            // row[i] uses the file index i as the table column index.
                            if (i != commentInitial && i != lablogCol)
                            {
                                for (int j = 0; j < eventCols.Count; j++)
                                {
                                    // A positive event value is attributed to the nearest chart
                                    // channel at or before the event field. With channels at
                                    // fields 2 and 5 and an event at field 4, the channel at field
                                    // 2 is named.
                                    if (i == eventCols[j])
                                    {
                                        if (Convert.ToInt32(temp[i]) > 0)
                                        {
                                            int mycolname = -1;

                                            for (int k = 0; k < datacols.Count; k++)
                                            {
                                                if (datacols[k] > eventCols[j]) break;
                                                mycolname = datacolsName[k];
                                            }
                                            // In the L_ mode, value 1 starts the text with the
                                            // channel name and later 1s in the same row append
                                            // further names; other modes use a fixed text. Value 2
                                            // replaces the text for the whole row.
                                            if (Convert.ToInt32(temp[i]) == 1)
                                            {
                                                if (eventText == "")
                                                {
                                                    if (mvm.OpenFrom == "Lansano")
                                                    {
                                                        eventText = "Max/Min Reset - " + datacolnames[mycolname].ToString();
                                                    }
                                                    else
                                                    {
                                                        eventText = "Audit Check";
                                                    }
                                                }
                                                else
                                                {
                                                    if (mvm.OpenFrom == "Lansano") eventText = eventText + "," + datacolnames[mycolname].ToString();
                                                }
                                            }
                                            else if (Convert.ToInt32(temp[i]) == 2)
                                            {
                                                eventText = "Inspected";
                                            }
                                        }
                                    }
                                }

                                // Only chart channel fields look for alarm thresholds, in the one
                                // or two columns that follow them.
                                foreach (int c in intList)
                                {
                                    if (i == c)
                                    {
                                        string colName = dataToView.Columns[i].ColumnName;
                                        // The unit is the text inside the column name's
                                        // parentheses: "Temperature (°C)" gives "°C".
                                        if (colName.Contains("("))
                                        {
                                            unit = colName.Substring(colName.IndexOf("(") + 1, colName.IndexOf(")") - (colName.IndexOf("(") + 1));
                                        }

                                        // A following column whose name contains "alarm" holds a
                                        // threshold, high when the name also contains "high" and
                                        // low otherwise. The values are parsed with the invariant
                                        // culture.
                                        string nextName = dataToView.Columns[i + 1].ColumnName.ToLower();
                                        if (nextName.Contains("alarm"))
                                        {
                                            if (nextName.Contains("high"))
                                            {
                                                highAlarmValue = Convert.ToDouble(temp[i + 1], CultureInfo.InvariantCulture);
                                            }
                                            else
                                            {
                                                lowAlarmValue = Convert.ToDouble(temp[i + 1], CultureInfo.InvariantCulture);
                                            }

                                            string secondName = dataToView.Columns[i + 2].ColumnName.ToLower();
                                            if (secondName.Contains("alarm"))
                                            {
                                                if (secondName.Contains("high"))
                                                {
                                                    highAlarmValue = Convert.ToDouble(temp[i + 2], CultureInfo.InvariantCulture);
                                                }
                                                else
                                                {
                                                    lowAlarmValue = Convert.ToDouble(temp[i + 2], CultureInfo.InvariantCulture);
                                                }
                                            }

                                            // Only the first threshold-bearing channel met on the
                                            // first data row fills the alarm lists, giving entries
                                            // such as "30°C". Later rows still use their own
                                            // thresholds for flagging.
                                            if (newdata)
                                            {
                                                if (highAlarmValue > -999) m_highalarmValues.Add(highAlarmValue.ToString() + unit);
                                                if (lowAlarmValue > -999) m_lowalarmValues.Add(lowAlarmValue.ToString() + unit);

                                                newdata = false;
                                            }
                                        }
                                        break;
                                    }
                                }

                                // -999 marks "no threshold". A value at or above the high
                                // threshold gets six trailing spaces, and a value at or below the
                                // low one gets four. colourCells reads those suffixes, and hide =
                                // 0 marks the row for the alarms-only filter.
                                if (highAlarmValue > -999 && Convert.ToDouble(temp[i], CultureInfo.InvariantCulture) >= highAlarmValue)
                                {
                                    row[i] = temp[i] + "      ";
                                    row["hide"] = 0;
                                }
                                else if (lowAlarmValue > -999 && Convert.ToDouble(temp[i], CultureInfo.InvariantCulture) <= lowAlarmValue)
                                {
                                    row[i] = temp[i] + "    ";
                                    row["hide"] = 0;
                                }
                                else
                                {
                                    row[i] = temp[i];
                                }
                            }
                            else if (i == lablogCol)
                            {
                                row[lablogGridCol] = temp[i];
                            }
                        }

                        // The comment comes from the field that commentColumnKey names, not from
                        // the position remembered from the header.
                        if (addComments == true && commentColumn > -1)
                        {
                            row[commentCol] = temp[commentColumn];
                        }

                        if (eventText != "")
                        {
                            row[eventCol] = eventText;
                        }
                        // AcceptChanges leaves the row unmodified, so the loaded table holds no
                        // pending edits.
                        row.AcceptChanges();
                    }
                }
            }
            // Once a table exists, the view switch can be used.
            switchview.IsEnabled = true;
        }

        /// <summary>
        /// Points the grid at a fresh DataView over dataToView, limited to the zoom range and, in
        /// alarms-only mode, to rows with hide = 0. Setting ItemsSource regenerates the columns
        /// through dataTable_AutoGeneratingColumn, which is why the width accumulators are reset
        /// first.
        /// </summary>
        private void showDataGrid()
        {
            donedatawidth = false;
            widthval = 0;

            double min = (double)Application.Current.Properties[startRowValueKey];
            double max = (double)Application.Current.Properties[endRowValueKey];
            
            DataGrid dg = dataTable;
            
            DataView dv = new DataView(dataToView);

            if ((bool)Application.Current.Properties[showAlarmsKey])
            {
                // Decimal commas are replaced because DataView expressions need '.'; min is
                // floored, max is not.
                dv.RowFilter = "filter >= " + Math.Floor(min).ToString().Replace(",", ".") + " and filter <= " + max.ToString().Replace(",", ".") + " and hide = 0";
            }
            else
            {
                dv.RowFilter = "filter >= " + Math.Floor(min).ToString().Replace(",", ".") + " and filter <= " + max.ToString().Replace(",", ".");
            }
            dg.DataContext = dv;
            dg.ItemsSource = dv;
        }

        /// <summary>
        /// Depth-first search for the first descendant of type T; returns null when there is none.
        /// </summary>
        static T GetVisualChild<T>(DependencyObject parent) where T : System.Windows.Media.Visual
        {
            T child = default(T);

            int numVisuals = System.Windows.Media.VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < numVisuals; i++)
            {
                System.Windows.Media.Visual v = (System.Windows.Media.Visual)System.Windows.Media.VisualTreeHelper.GetChild(parent, i);
                child = v as T;
                if (child == null)
                {
                    child = GetVisualChild<T>(v);
                }
                if (child != null)
                {
                    break;
                }
            }
            return child;
        }

        private void dataTable_LoadingRow(object sender, DataGridRowEventArgs e)
        {            
        }

        private void dataTable_UnLoadingRow(object sender, DataGridRowEventArgs e)
        {            
        }

        /// <summary>
        /// Decides for each generated column whether it shows and how wide. Date, event and channel
        /// columns add fixed widths to widthval, and the Comments column gets what is left: window
        /// width − widthval − 105. With a 1000-pixel window, the date (130), two channels (240) and
        /// events (120) give 1000 − 490 − 105 = 405. Any other column is cancelled, which hides
        /// rowid, thresholds, serial number and the helper columns.
        /// </summary>
        private void dataTable_AutoGeneratingColumn(object sender, DataGridAutoGeneratingColumnEventArgs e)
        {
            DataGridAutoGeneratingColumnEventArgs dga = null;            

            if (e.Column.Header.ToString() == "Reading Date")
            {
                e.Column.CanUserSort = false;
                e.Column.Width = 130;
                if(!donedatawidth) widthval = widthval + 130;
                e.Column.IsReadOnly = true;
                // The date format comes from the user's regional settings in the registry, with
                // defaults when the values are absent.
                String shortD = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Control Panel\International", "sShortDate", "yyyy-dd-MM");
                String timeF = (string)Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Control Panel\International", "sTimeFormat", "HH:mm:ss");
                ((DataGridTextColumn)e.Column).Binding.StringFormat = shortD + " " + timeF;
            }
            else if (e.Column.Header.ToString() == "rowid")
            {
                e.Cancel = true;
            }
            else if (e.Column.Header.ToString() == "Comments")
            {
                e.Column.CanUserSort = false;

                // The comments column is remembered and sized at the end of this call. Its editor
                // caps comments at 140 characters.
                dga = e;
                e.Column.IsReadOnly = false;
                Style s = new Style(typeof(TextBox));
                s.Setters.Add(new Setter(TextBox.MaxLengthProperty, 140));
                ((DataGridTextColumn)e.Column).EditingElementStyle = s;
            }
            else if (e.Column.Header.ToString() == "Events")
            {
                // Events show only while the events button is checked.
                if (eventsButton.IsChecked == true)
                {
                    e.Column.CanUserSort = false;
                    e.Column.IsReadOnly = true;
                    if (!donedatawidth) e.Column.Width = 120;
                    widthval = widthval + 120;
                }
                else
                {
                    e.Cancel = true;
                }
            }
            else
            {
                bool c = false;
                foreach (string s in datacolnames)
                {
                    if (s == e.Column.Header.ToString())
                    {
                        c = true;
                        break;
                    }
                }

                if (c)
                {
                    e.Column.CanUserSort = false;
                    e.Column.IsReadOnly = true;
                    e.Column.Width = 120;
                    if (!donedatawidth) widthval = widthval + 120;
                }
                else
                {
                    e.Cancel = true;
                }
            }

            if(dga != null) {
                dga.Column.Width = this.Width - widthval - 105;
                donedatawidth = true;
            }
        }

        /// <summary>
        /// Commits a comment when its text differs from oldval. Commas become spaces because the
        /// file is comma-separated. isDirty and saveFlagKey mark the unsaved change, and oldval is
        /// reset for the next edit.
        /// </summary>
        private void cellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
        {
            TextBox tb = e.EditingElement as TextBox;
            var rowView = e.Row.Item as DataRowView;
            // Rows are DataRowViews because ItemsSource is a DataView.
            System.Data.DataRow row = rowView.Row;
                        
            string newval = "";
            if (tb.Text != null) newval = tb.Text;

            if (newval != oldval)
            {                
                row.BeginEdit();
                row["Comments"] = newval.Replace(",", " ");
                row.AcceptChanges();
                isDirty = true;
                try
                {
                    Application.Current.Properties.Add(saveFlagKey, true);
                }
                catch
                {
                    Application.Current.Properties[saveFlagKey] = true;
                }
            }
            oldval = "";
        }

        /// <summary>
        /// If focus lands on something other than a TextBox, tb is null, the access throws, and the
        /// catch leaves oldval unchanged.
        /// </summary>
        private void cellEditBeginning(object sender, RoutedEventArgs e)
        {
            try
            {
                // GotFocus is handled on the DataGrid; the editing TextBox is the original source.
                TextBox tb = e.OriginalSource as TextBox;
                if (tb.Text != null) oldval = tb.Text;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Writes dataToView as a download text file or CSV. usefilter limits it to the zoomed
        /// range. It always sets saveDataBtnPressedKey to 2 after writing or 1 on cancel,
        /// which the close flow depends on.
        /// </summary>
        private void saveData(bool usefilter, string ext)
        {
            // Focus leaves any comment editor before the table is read.
            dummy.Focus();

            //save to file code
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "Save Log File";
            sfd.RestoreDirectory = true;

            // The text save suggests a name. In the L_ mode "run1.txt" becomes "run1
            // (modified).txt" unless "(modified)" is already present; other modes use the logger
            // name followed by the day, month and year numbers.
            if (ext == "txt")
            {
                if (mvm.OpenFrom == "Lansano")
                {
                    if (!mvm.FilePath.Contains("(modified)"))
                    {
                        if (mvm.FilePath.IndexOf("\\") > -1)
                        {
                            sfd.FileName = mvm.FilePath.Substring(mvm.FilePath.LastIndexOf("\\") + 1).Replace(".txt", " (modified).txt");
                        }
                        else if (mvm.FilePath.IndexOf("/") > -1)
                        {
                            sfd.FileName = mvm.FilePath.Substring(mvm.FilePath.LastIndexOf("/") + 1).Replace(".txt", " (modified).txt");
                        }
                        else
                        {
                            sfd.FileName = mvm.loggerName + " (modified)." + ext;
                        }
                    }
                    else
                    {
                        if (mvm.FilePath.IndexOf("\\") > -1)
                        {
                            sfd.FileName = mvm.FilePath.Substring(mvm.FilePath.LastIndexOf("\\") + 1);
                        }
                        else if (mvm.FilePath.IndexOf("/") > -1)
                        {
                            sfd.FileName = mvm.FilePath.Substring(mvm.FilePath.LastIndexOf("/") + 1);
                        }
                    }
                }
                else
                {
                    sfd.FileName = mvm.loggerName + " " + System.DateTime.Now.Day.ToString() + " " + System.DateTime.Now.Month.ToString() + " " + System.DateTime.Now.Year.ToString() + "." + ext;
                }

                sfd.DefaultExt = ".txt";
                sfd.Filter = "EasyLog Download File (.txt)|*.txt";
            }
            else if (ext == "csv")
            {
                // The CSV dialog starts in Documents, or in a folder read from the registry when
                // OpenFrom2 holds the third executable's value, and falls back to Documents if
                // that folder is missing. usefilter adds " (modified)" to the name.
                string String1 = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (mvm.OpenFrom2 == "EasyLogCC")
                {
                    String1 = Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\Lansano Electronics\EasyLog CC\Settings", "Saved Directory", System.Environment.GetFolderPath(Environment.SpecialFolder.Personal)).ToString();
                }

                if (!System.IO.Directory.Exists(String1))
                {
                    String1 = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }

                if (usefilter)
                {
                    if (mvm.FilePath.IndexOf("\\") > -1)
                    {
                        sfd.FileName = String1 + "\\" + mvm.FilePath.Substring(mvm.FilePath.LastIndexOf("\\") + 1).Replace(".txt", "") + " (modified)." + ext;
                    }
                    else if (mvm.FilePath.IndexOf("/") > -1)
                    {
                        sfd.FileName = String1 + "/" + mvm.FilePath.Substring(mvm.FilePath.LastIndexOf("/") + 1).Replace(".txt", "") + " (modified)." + ext;
                    }
                }
                else
                {
                    if (mvm.FilePath.IndexOf("\\") > -1)
                    {
                        sfd.FileName = String1 + "\\" + mvm.FilePath.Substring(mvm.FilePath.LastIndexOf("\\") + 1).Replace(".txt", "") + "." + ext;
                    }
                    else if (mvm.FilePath.IndexOf("/") > -1)
                    {
                        sfd.FileName = String1 + "/" + mvm.FilePath.Substring(mvm.FilePath.LastIndexOf("/") + 1).Replace(".txt", "") + "." + ext;
                    }
                }

                sfd.DefaultExt = ".csv";
                sfd.Filter = "CSV Files (.csv)|*.csv";
            }

            bool? b = null;
            // If the dialog throws, for instance on an unusable suggested name, it is shown again
            // with the name cleared.
            try
            {
                b = sfd.ShowDialog();
            }
            catch
            {
                sfd.FileName = "";
                b = sfd.ShowDialog();
            }

            if (b == true)
            {
                this.Cursor = System.Windows.Input.Cursors.Wait;

                // The first pass over the columns builds the header line. It also records the
                // positions of columns that must not be written as data: events, serial number,
                // filter, so, hide and the calibration columns it recognises.
                int cols = -1;
                string actualheader = "";

                short eventcol = -1;
                short lablogcol = -1;
                short filtercol = -1;
                short socol = -1;
                short hidecol = -1;

                short[] chCalCol = new short[12];
                string[] calHeader = { "ch1 user calibrated", "ch1 point 1 input", "ch1 point 1 offset", "ch1 point 2 input", "ch1 point 2 offset", "ch1 offset", "ch2 user calibrated", "ch2 point 1 input", "ch2 point 1 offset", "ch2 point 2 input", "ch2 point 2 offset", "ch2 offset" };
                    
                System.IO.TextWriter tw = new System.IO.StreamWriter(@sfd.FileName, false, Encoding.Default);

                foreach (System.Data.DataColumn c in dataToView.Columns)
                {
                    cols++;

                    // Column 0 (rowid) is headed by the logger name, cut before "- User
                    // Calibrated" when that text appears after its start; column 1 is headed Time.
                    if (cols == 0)
                    {
                        if (mvm.loggerName.IndexOf("- User Calibrated") > 0)
                        {
                            actualheader = mvm.loggerName.Substring(0, mvm.loggerName.IndexOf("- User Calibrated")).Trim();
                        }
                        else
                        {
                            actualheader = mvm.loggerName.Trim();
                        }
                    }
                    else if (cols == 1)
                    {
                        actualheader = actualheader + ",Time";
                    }
                    else
                    {
                        if (c.ColumnName != "Events" && c.ColumnName.ToLower() != "serial number" && c.ColumnName.ToLower() != "filter" && c.ColumnName.ToLower() != "ch1 user calibrated" && c.ColumnName.ToLower() != "ch1 point 1 input" && c.ColumnName.ToLower() != "ch1 point 1 offset" && c.ColumnName.ToLower() != "ch1 point 2 input" && c.ColumnName.ToLower() != "ch1 point 2 offset" && c.ColumnName.ToLower() != "ch1 offset" && c.ColumnName.ToLower() != "ch2 offset" && c.ColumnName.ToLower() != "so" && c.ColumnName.ToLower() != "hide")
                        {
                            string singleheader = c.ColumnName;
                            // Duplicate suffixes are stripped: with maxColcnt 3, "Temp (2)" has
                            // "(0)" through "(3)" removed and becomes "Temp".
                            if (singleheader.Contains("("))
                            {
                                for (int i = 0; i <= maxColcnt; i++)
                                {
                                    string find = "(" + i.ToString() + ")";
                                    singleheader = singleheader.Replace(find, "").Trim();
                                }
                            }
                            actualheader = actualheader + "," + singleheader;
                        }
                        else if (c.ColumnName == "Events")
                        {
                            eventcol = Convert.ToInt16(cols);
                        }
                        else if (c.ColumnName.ToLower() == "serial number")
                        {
                            lablogcol = Convert.ToInt16(cols);
                        }
                        else if (c.ColumnName.ToLower() == "filter")
                        {
                            filtercol = Convert.ToInt16(cols);
                        }
                        else if (c.ColumnName.ToLower() == "so")
                        {
                            socol = Convert.ToInt16(cols);
                        }
                        else if (c.ColumnName.ToLower() == "hide")
                        {
                            hidecol = Convert.ToInt16(cols);
                        }
                        else if (c.ColumnName.ToLower() == "ch1 user calibrated")
                        {
                            chCalCol[0] = Convert.ToInt16(cols);
                        }
                        else if (c.ColumnName.ToLower() == "ch1 point 1 input")
                        {
                            chCalCol[1] = Convert.ToInt16(cols);
                        }
                        else if (c.ColumnName.ToLower() == "ch1 point 1 offset")
                        {
                            chCalCol[2] = Convert.ToInt16(cols);
                        }
                        else if (c.ColumnName.ToLower() == "ch1 point 2 input")
                        {
                            chCalCol[3] = Convert.ToInt16(cols);
                        }
                        else if (c.ColumnName.ToLower() == "ch1 point 2 offset")
                        {
                            chCalCol[4] = Convert.ToInt16(cols);
                        }
                        else if (c.ColumnName.ToLower() == "ch1 offset")
                        {
                            chCalCol[5] = Convert.ToInt16(cols);
                        }
                        else if (c.ColumnName.ToLower() == "ch2 user calibrated")
                        {
                            chCalCol[6] = Convert.ToInt16(cols);
                        }
                        else if (c.ColumnName.ToLower() == "ch2 point 1 input")
                        {
                            chCalCol[7] = Convert.ToInt16(cols);
                        }
                        else if (c.ColumnName.ToLower() == "ch2 point 1 offset")
                        {
                            chCalCol[8] = Convert.ToInt16(cols);
                        }
                        else if (c.ColumnName.ToLower() == "ch2 point 2 input")
                        {
                            chCalCol[9] = Convert.ToInt16(cols);
                        }
                        else if (c.ColumnName.ToLower() == "ch2 point 2 offset")
                        {
                            chCalCol[10] = Convert.ToInt16(cols);
                        }
                        else if (c.ColumnName.ToLower() == "ch2 offset")
                        {
                            chCalCol[11] = Convert.ToInt16(cols);
                        }
                    }
                }

                // In the L_ mode, the serial number and calibration headings go at the end,
                // matching the values appended to the first data row.
                if (mvm.OpenFrom == "Lansano" && mvm.loggerSN != "")
                {
                    actualheader = actualheader + ",Serial Number";
                }

                if (mvm.OpenFrom == "Lansano")
                {
                    for (int i = 0; i <= 11; i++)
                    {
                        // chCalCol entries stay 0 for calibration columns that were not found.
                        // Column 0 is rowid, so 0 can mean absent.
                        if (chCalCol[i] > 0)
                        {
                            actualheader = actualheader + "," + calHeader[i];
                        }
                    }
                }

                
                tw.WriteLine(actualheader);
                cols = 0;
                

                double min = (double)Application.Current.Properties[startRowValueKey];
                double max = (double)Application.Current.Properties[endRowValueKey];

                DataView dv = new DataView(dataToView);
                // Here both bounds are floored to whole numbers, unlike the grid filter. Sorting
                // by so writes the rows in their file order.
                if(usefilter) dv.RowFilter = "filter >= " + Convert.ToInt32(Math.Floor(min)).ToString() + " and filter <= " + Convert.ToInt32(Math.Floor(max)).ToString();
                dv.Sort = "so asc";

                for (int j = 0; j < dv.Count; j++)
                {
                    actualheader = "";
                    System.Data.DataRow r = dv[j].Row;
                    for (int i = 0; i < r.ItemArray.Length; i++)
                    {
                        bool chCalflag = false;
                        if (mvm.OpenFrom == "Lansano")
                        {
                            for (int k = 0; k <= 11; k++)
                            {
                                if (chCalCol[k] > 0 && i == chCalCol[k])
                                {
                                    chCalflag = true;
                                    break;
                                } 
                            }
                        }

                        // Calibration, events, serial number, filter, so and hide are skipped. The
                        // first field written, from rowid, is replaced by the 1-based row number.
                        if (!chCalflag && i != eventcol && i != lablogcol && i != filtercol && i != socol && i != hidecol)
                        {   
                            if (actualheader == "")
                            {
                                actualheader = (j + 1).ToString();
                            }
                            else
                            {
                                if (r.ItemArray[i] != System.DBNull.Value)
                                {
                                    if (i == 1)
                                    {
                                        string ds = r.ItemArray[i].ToString();
                                        string formatstr = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;
                                        
                                        if (ds.Contains('.'))
                                        {
                                            // Stored text with two or more dots is parsed with the
                                            // culture's short date and long time pattern; tenths
                                            // are added only when the time part splits into more
                                            // than three pieces on '.'.
                                            if (ds.LastIndexOf('.') > ds.IndexOf('.'))
                                            {
                                                var sh = ds.Split(' ');
                                                if (sh.Length > 1)
                                                {
                                                    var mychars = sh[1].Split('.');
                                                    if (mychars.Length > 3)
                                                    {
                                                        formatstr += ".f";
                                                        actualheader = actualheader + "," + DateTime.ParseExact(r.ItemArray[i].ToString(), formatstr, CultureInfo.CurrentCulture).ToString("yyyy-MM-dd HH:mm:ss.f").ToString().Replace(".", ":");
                                                        if (actualheader.Substring(actualheader.Length - 2, 1) == ":")
                                                        {
                                                            actualheader = actualheader.Substring(0, actualheader.Length - 2) + "." + actualheader.Substring(actualheader.Length - 1);
                                                        }
                                                    }
                                                }

                                                if (!formatstr.EndsWith(".f"))
                                                    actualheader = actualheader + "," + DateTime.ParseExact(r.ItemArray[i].ToString(), formatstr, CultureInfo.CurrentCulture).ToString("yyyy-MM-dd HH:mm:ss").ToString().Replace(".", ":");
                                            }
                                            else
                                            {
                                                actualheader = actualheader + "," + Convert.ToDateTime(r.ItemArray[i]).ToString("yyyy-MM-dd HH:mm:ss.f").ToString().Replace(".", ":");
                                                if (actualheader.Substring(actualheader.Length - 2, 1) == ":")
                                                {
                                                    actualheader = actualheader.Substring(0, actualheader.Length - 2) + "." + actualheader.Substring(actualheader.Length - 1);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Text without a dot is parsed with the culture
                                            // pattern, or written unchanged if it does not match.
                                            try
                                            {
                                                actualheader = actualheader + "," + DateTime.ParseExact(r.ItemArray[i].ToString(), formatstr, CultureInfo.CurrentCulture).ToString("yyyy-MM-dd HH:mm:ss");
                                            }
                                            catch
                                            {
                                                actualheader = actualheader + "," + r.ItemArray[i].ToString();
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // Trim also drops the alarm padding that createDataTable
                                        // added, so exported values carry no trailing spaces.
                                        actualheader = actualheader + "," + r.ItemArray[i].ToString().Replace(" - Low Alarm", "").Replace(" - High Alarm", "").Trim();
                                    }
                                }
                                else
                                {
                                    // DBNull writes an empty field, which keeps the later fields
                                    // in position.
                                    actualheader += ",";
                                }
                            }
                        }
                        Console.WriteLine("here");
                    }

                    // Only the first data row carries the serial number and calibration values,
                    // under the headings appended earlier.
                    if (j == 0 && mvm.OpenFrom == "Lansano")
                    {
                        if (mvm.loggerSN != "")
                        {
                            actualheader = actualheader + "," + mvm.loggerSN;                                
                        }

                        for (int i = 0; i <= 11; i++)
                        {
                            if (chCalCol[i] > 0)
                            {
                                actualheader = actualheader + "," + r.ItemArray[chCalCol[i]].ToString();
                            }
                        }
                    }
                    tw.WriteLine(actualheader);
                }
                
                tw.Close();
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                // A text save clears the unsaved-comment flags; a CSV export leaves them as they
                // are.
                if (ext == "txt")
                {
                    try
                    {
                        Application.Current.Properties.Add(saveFlagKey, false);
                    }
                    catch
                    {
                        Application.Current.Properties[saveFlagKey] = false;
                    }
                    isDirty = false;
                }

                try
                {
                    // A saved download file is not opened afterwards in "Lansano" mode. Every
                    // other save or export is opened with its default application.
                    if (mvm.OpenFrom != "Lansano" || ext != "txt")
                        Process.Start(sfd.FileName);
                }
                catch
                {
                }

                // 2 tells m_closeTimer_Tick that the file was written; 1, below, means the dialog
                // was cancelled.
                Application.Current.Properties[saveDataBtnPressedKey] = 2;
            }
            else
            {
                Application.Current.Properties[saveDataBtnPressedKey] = 1;
            }

        }

        private void dateSelector_MouseEnter(object sender, MouseEventArgs e)
        {
            dateSelector.Source = new BitmapImage(new Uri("/Resources/date_over.png", UriKind.Relative));
        }

        private void dateSelector_MouseLeave(object sender, MouseEventArgs e)
        {
            dateSelector.Source = new BitmapImage(new Uri("/Resources/date_up.png", UriKind.Relative));
        }

        private void dateSelector_Click(object sender, MouseButtonEventArgs e)
        {

        }

        /// <summary>
        /// The pointer on the menu stops the hide timer; leaving the menu or the export button
        /// starts it.
        /// </summary>
        private void exportMenu_MouseEnter(object sender, MouseEventArgs e)
        {
            exportMenuTimer.Stop();
        }

        private void exportMenu_MouseLeave(object sender, MouseEventArgs e)
        {
            exportMenuTimer.Start();
        }

        private void exportButton_MouseLeave(object sender, MouseEventArgs e)
        {
            exportMenuTimer.Start();
            mainStatusIndicator.Text = helpText;
        }

        /// <summary>
        /// Exports CSV. When totalRowsKey is above 0, ExportWin asks between the zoomed range and
        /// the full data. When the key is missing the cast throws, the catch leaves 0, and the full
        /// data is saved.
        /// </summary>
        private void csvdata_Click(object sender, MouseButtonEventArgs e)
        {
            dummy.Focus();
            this.exportMenu.Visibility = Visibility.Collapsed;

            int totalRows = 0;
            try
            {
                totalRows = (int)Application.Current.Properties[totalRowsKey];
            }
            catch
            { }
            
            if (totalRows > 0)
            {
                ExportWin winEx = new ExportWin();
                winEx.Owner = this;
                winEx.ShowDialog();

                if (winEx.DialogResult == true)                
                {
                    if (Application.Current.Properties[exportOptionKey].ToString() == "current")
                    {
                        //Using what's currently on the display
                        saveData(true, "csv");
                    }
                    else
                    {
                        saveData(false, "csv");
                    }
                }
            }
            else
            {
                saveData(false, "csv");
            }
        }        

        /// <summary>
        /// JPEG export. The zoomed range is saved at once. For the full data the zoom is cleared
        /// first, followed by a wait and then the save, with imageAction 1 so that the file is
        /// opened once it exists.
        /// </summary>
        private void jpeg_Click(object sender, MouseButtonEventArgs e)
        {
            dummy.Focus();
            string s = "";
            this.exportMenu.Visibility = Visibility.Collapsed;

            int totalRows = 0;
            try
            {
                totalRows = (int)Application.Current.Properties[totalRowsKey];
            }
            catch
            { }

            if (totalRows > 0)
            {
                ExportWin winEx = new ExportWin();
                winEx.Owner = this;
                winEx.ShowDialog();

                if (winEx.DialogResult == true)
                {
                    if (Application.Current.Properties[exportOptionKey].ToString() == "current")
                    {
                        //Using what's currently on the display
                        s = saveJPEG(true);
                    }
                    else
                    {
                        //Using the full data
                        mvm.ClearZoomCommand.Execute(null);
                        // imageAction is set before restoreZoom because checkJPEG reads it.
                        imageAction = 1;
                        restoreZoom();
                        return;
                    }
                }
            }
            else
            {
                s = saveJPEG(true);
            }
            
            if (s != "")
            {
                imageAction = 1;
                waitForFileTimer.IsEnabled = true;
            }
        }

        /// <summary>
        /// Thread.Sleep blocks the UI thread for one second after ClearZoomCommand, before the
        /// image request is made.
        /// </summary>
        private void restoreZoom()
        {
            Thread.Sleep(1000);
            checkJPEG();
        }

        /// <summary>
        /// imageAction 3 (summary report) needs a temporary image, so no dialog is shown; any other
        /// value asks for a path and becomes 1.
        /// </summary>
        private void checkJPEG()
        {
            //If full data being exported, do this;
            bool b = true;
            if (imageAction == 3) b = false;            

            string s = saveJPEG(b);
            
            if (s != "")
            {
                if(imageAction != 3) imageAction = 1;
                waitForFileTimer.IsEnabled = true;
            }
        }

        private void restoreZoomPDF() {

            Thread.Sleep(1000);
            checkJPEG2();

        }

        /// <summary>
        /// Graph PDF after the zoom was cleared: always a temporary image, then imageAction 2.
        /// </summary>
        private void checkJPEG2()
        {
            //If full data being exported, do this;
            string s = saveJPEG(false);           
            imageAction = 2;
            waitForFileTimer.IsEnabled = true;
        }

        /// <summary>
        /// Starts an image export. It picks a path (a dialog when saveToFile, otherwise a temporary
        /// file "graph&lt;n&gt;.jpg" in Documents with n below 35000), publishes it in imagePathKey
        /// with saveImageToFileKey = 1, clears any old file and executes printPreviewCommand.
        /// Nothing here writes the image; callers start waitForFileTimer to wait for it. Returns
        /// the path, or "" on cancel or when an old file can't be deleted.
        /// </summary>
        private string saveJPEG(bool saveToFile)
        {
            string fileName = "";
            //save to file code
            if (saveToFile)
            {
                SaveFileDialog sfd = new SaveFileDialog();
                sfd.Title = "Save EasyLog File";
                sfd.RestoreDirectory = true;

                string String1 = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                if (mvm.OpenFrom2 == "EasyLogCC")
                {
                    String1 = Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\Lansano Electronics\EasyLog CC\Settings", "Saved Directory", System.Environment.GetFolderPath(Environment.SpecialFolder.Personal)).ToString();
                }

                if (!System.IO.Directory.Exists(String1))
                {
                    String1 = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                }

                sfd.FileName = String1 + "\\" + System.IO.Path.GetFileNameWithoutExtension(mvm.FilePath) + ".jpg";
                sfd.DefaultExt = ".jpg";
                sfd.Filter = "JPEG Files (.jpg)|*.jpg";

                bool? b = sfd.ShowDialog();

                if (b == true)
                {
                    fileName = sfd.FileName;
                }
                else
                {
                    return "";
                }
            }
            else
            {
                fileName = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\graph" + r.Next(35000).ToString() + ".jpg";
            }

            try
            {
                Application.Current.Properties[saveImageToFileKey] = 1;
                Application.Current.Properties[imagePathKey] = fileName;
                Application.Current.Properties[gridStateKey] = false;
            }
            catch
            {
                Application.Current.Properties.Add(saveImageToFileKey, 1);
                Application.Current.Properties.Add(imagePathKey, fileName);
                Application.Current.Properties.Add(gridStateKey, false);
            }                                    
                        
            if (SaveImage(fileName, mainBorder)) {

                mvm.printPreviewCommand.Execute(null);

                return fileName;                
            }
            else {
                return "";
            }
        }

        /// <summary>
        /// Deletes any existing file at fileName, so a newly appearing file can be detected.
        /// Returns false only when that delete fails.
        /// </summary>
        public bool SaveImage(string fileName, FrameworkElement element)
        {
            if (File.Exists(fileName))
            {
                try
                {
                    File.Delete(fileName);
                }
                catch
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Graph PDF: the image goes to a temporary file, then createPDF runs through
        /// waitForFileTimer with imageAction 2. For the full data, the busy overlay is shown and
        /// the zoom cleared first.
        /// </summary>
        private void pdfgraph_Click(object sender, MouseButtonEventArgs e)
        {
            dummy.Focus();
            this.exportMenu.Visibility = Visibility.Collapsed;

            string s = "";

            int totalRows = 0;
            try
            {
                totalRows = (int)Application.Current.Properties[totalRowsKey];
            }
            catch
            { }

            if (totalRows > 0)
            {
                ExportWin winEx = new ExportWin();
                winEx.Owner = this;
                winEx.ShowDialog();

                if (winEx.DialogResult == true)
                {
                    if (Application.Current.Properties[exportOptionKey].ToString() == "current")
                    {
                        //Using what's currently on the display
                        s = saveJPEG(false);
                    }
                    else
                    {
                        //Using the full data  
                        disableAll.Visibility = Visibility.Visible;
                        generatingPDF.Visibility = Visibility.Visible;
                        this.Cursor = System.Windows.Input.Cursors.Wait;
                        this.InvalidateVisual();

                        Thread.Sleep(500);
                   
                        mvm.ClearZoomCommand.Execute(null);
                        restoreZoomPDF();

                        return;
                    }
                }
            }
            else
            {
                s = saveJPEG(false);
            }

            if (s != "")
            {
                imageAction = 2;
                waitForFileTimer.IsEnabled = true;
            }
        }


        private string createPDF(string imagePath)
        {
            //save to file code
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "Save EasyLog File";
            sfd.RestoreDirectory = true;

            string String1 = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (mvm.OpenFrom2 == "EasyLogCC")
            {
                String1 = Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\Lansano Electronics\EasyLog CC\Settings", "Saved Directory", System.Environment.GetFolderPath(Environment.SpecialFolder.Personal)).ToString();
            }

            if (!System.IO.Directory.Exists(String1))
            {
                String1 = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            sfd.FileName = String1 + "\\" + System.IO.Path.GetFileNameWithoutExtension(mvm.FilePath) + "_graph.pdf";
            sfd.DefaultExt = ".pdf";
            sfd.Filter = "PDF Files (.pdf)|*.pdf";

            bool? b = sfd.ShowDialog();

            if (b == true)
            {
                Document document = new Document();
                document.SetPageSize(PageSize.A4.Rotate());
                PdfWriter writer;

                try
                {
                    writer = PdfWriter.GetInstance(document, new FileStream(@sfd.FileName, System.IO.FileMode.Create));
                }
                catch
                {
                    System.Windows.MessageBox.Show("Unable to overwrite the selected file, please make sure it is not open and try again", "Unable To Save", MessageBoxButton.OK, MessageBoxImage.Warning);
                    return "";
                }

                document.Open();

                iTextSharp.text.Image jpg = iTextSharp.text.Image.GetInstance(imagePath);
                if (jpg.Width > document.PageSize.Width || jpg.Height > document.PageSize.Height)
                {
                    jpg.ScaleToFit(736, 520);
                }

                document.Add(jpg);

                document.Close();

                try
                {
                    File.Delete(imagePath);
                }
                catch
                {
                }

                return sfd.FileName;
            }
            else
            {
                try
                {
                    File.Delete(imagePath);
                }
                catch
                {
                }

                return "";
            }

        }

        /// <summary>
        /// Data PDF, with the same current-or-full choice as the other exports; the PDF is opened
        /// when one was written.
        /// </summary>
        private void pdfdata_Click(object sender, MouseButtonEventArgs e)
        {
            dummy.Focus();
            this.exportMenu.Visibility = Visibility.Collapsed;

            string s = "";

            int totalRows = 0;
            try
            {
                totalRows = (int)Application.Current.Properties[totalRowsKey];
            }
            catch
            { }

            if (totalRows > 0)
            {
                ExportWin winEx = new ExportWin();
                winEx.Owner = this;
                winEx.ShowDialog();

                if (winEx.DialogResult == true)
                {
                    if (Application.Current.Properties[exportOptionKey].ToString() == "current")
                    {
                        s = generateDataPDF(true);
                    }
                    else
                    {
                        s = generateDataPDF(false);
                    }
                }
            }
            else
            {
                s = generateDataPDF(false);
            }

            if (s != "") {
                Process.Start(s);
            }
        }

        /// <summary>
        /// Writes the data table to a PDF, with only the zoomed range when useFilter is set.
        /// Returns the path, or "" when cancelled or when no row qualifies.
        /// </summary>
        private string generateDataPDF(bool useFilter) {

            // Works on a copy, so columns can be removed without touching dataToView. Rows of dt
            // and dataToView keep the same indexes, which the row loop below relies on.
            double min = (double)Application.Current.Properties[startRowValueKey];
            double max = (double)Application.Current.Properties[endRowValueKey];

            System.Data.DataTable dt = dataToView.Copy();

            disableAll.Visibility = Visibility.Visible;
            generatingPDF.Visibility = Visibility.Visible;
            this.Cursor = System.Windows.Input.Cursors.Wait;
            this.InvalidateVisual();

            string sn = "";
            int ccount = -1;
            
            // Collects the indexes of columns to drop: rowid, Events when the events button is
            // off, and every column that is not Comments, Reading Date or a chart channel.
            foreach (System.Data.DataColumn c in dt.Columns)
            {
                ccount++;
                if (c.ColumnName == "rowid")
                {
                    sn = ccount.ToString();
                }                
                else if (c.ColumnName == "Events")
                {
                    if (eventsButton.IsChecked == false)
                    {
                        if (sn != "")
                        {
                            sn = sn + "," + ccount.ToString();
                        }
                        else
                        {
                            sn = ccount.ToString();
                        }
                    }
                }
                else if (c.ColumnName == "Comments" || c.ColumnName == "Reading Date") {
                    continue;
                }
                else
                {
                    bool c1 = false;
                    foreach (string s in datacolnames)
                    {
                        if (s == c.ColumnName)
                        {
                            c1 = true;
                            break;
                        }
                    }

                    if (!c1)
                    {
                        if (sn != "")
                        {
                            sn = sn + "," + ccount.ToString();
                        }
                        else
                        {
                            sn = ccount.ToString();
                        }
                    }
                }
            }

            string[] rowswanted = sn.Split(',');

            // Columns are removed from the highest index down so the remaining indexes stay valid:
            // dropping 0 and 5 removes 5 first.
            for (int i = dt.Columns.Count - 1; i >= 0; i--)
            {
                for (int j = 0; j < rowswanted.Length; j++)
                {
                    if (Convert.ToInt32(rowswanted[j]) == i)
                    {
                        dt.Columns.RemoveAt(i);
                        break;
                    }
                }
            }
            
            bool outputExists = false;

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "Save EasyLog File";
            sfd.RestoreDirectory = true;

            string String1 = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            if (mvm.OpenFrom2 == "EasyLogCC")
            {
                String1 = Microsoft.Win32.Registry.GetValue(@"HKEY_CURRENT_USER\Software\Lansano Electronics\EasyLog CC\Settings", "Saved Directory", System.Environment.GetFolderPath(Environment.SpecialFolder.Personal)).ToString();
            }

            if (!System.IO.Directory.Exists(String1))
            {
                String1 = System.Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            }

            sfd.FileName = String1 + "\\" +System.IO.Path.GetFileNameWithoutExtension(mvm.FilePath) + "_data.pdf";
            sfd.DefaultExt = ".pdf";
            sfd.Filter = "PDF Files (.pdf)|*.pdf";

            bool? b = sfd.ShowDialog();

            // An existing file is deleted first; if that fails, the user is told and nothing is
            // written.
            if (b == true)
            {
                if (System.IO.File.Exists(sfd.FileName))
                {
                    try
                    {
                        File.Delete(sfd.FileName);
                    }
                    catch
                    {
                        System.Windows.MessageBox.Show("Unable to overwrite the selected file, please make sure it is not open and try again", "Unable To Save", MessageBoxButton.OK, MessageBoxImage.Warning);
                        disableAll.Visibility = Visibility.Collapsed;
                        generatingPDF.Visibility = Visibility.Collapsed;
                        this.Cursor = System.Windows.Input.Cursors.Arrow;

                        return "";
                    }
                }

                Document document = new Document(PageSize.A4, 30f, 30f, 40f, 25f);
                PdfWriter writer = PdfWriter.GetInstance(document, new FileStream(@sfd.FileName, System.IO.FileMode.OpenOrCreate));

                int colcount = dt.Columns.Count;
                                               
                document.Open();

                // The title names the serial number unless it is empty or already part of the
                // logger name.
                if (mvm.loggerName.Contains(mvm.loggerSN))
                {
                    document.Add(new iTextSharp.text.Paragraph(mvm.loggerName));
                }
                else if (mvm.loggerSN != null && mvm.loggerSN.Trim() != "")
                {
                    document.Add(new iTextSharp.text.Paragraph(mvm.loggerName + " Serial No: " + mvm.loggerSN));
                }
                else
                {
                    document.Add(new iTextSharp.text.Paragraph(mvm.loggerName));
                }

                document.Add(new iTextSharp.text.Paragraph(" "));

                iTextSharp.text.pdf.PdfPTable table = new iTextSharp.text.pdf.PdfPTable(colcount);
                table.WidthPercentage = 100;

                // The first row of cells holds the column names in bold.
                for (int i = 0; i < dt.Columns.Count; i++)
                {
                    iTextSharp.text.Font fnt = iTextSharp.text.FontFactory.GetFont("Helvetica", 10, iTextSharp.text.Font.BOLD);
                    iTextSharp.text.pdf.PdfPCell pdfc = new iTextSharp.text.pdf.PdfPCell(new Phrase(dt.Columns[i].ColumnName, fnt));
                    table.AddCell(pdfc);
                }

                for (int i = 0; i < dataToView.Rows.Count; i++)
                {
                    // Every 50 source rows, the cells gathered so far are added to the document
                    // and the table is cleared. At i = 0 this adds the header row.
                    if (i % 50 == 0) {
                        document.Add(table);                                                
                        table.DeleteBodyRows();
                        table.SkipFirstHeader = true;
                    }

                    for (int j = 0; j < dt.Columns.Count; j++)
                    {                                                                        
                        DataRow pdfv = dataToView.Rows[i];

                        // With useFilter, only rows whose filter lies in [min, max] are written;
                        // outputExists records that at least one cell was.
                        if ((useFilter && Convert.ToInt32(pdfv["filter"]) >= min && Convert.ToInt32(pdfv["filter"]) <= max) || !useFilter)
                        {
                            outputExists = true;

                            DataRow dr = dt.Rows[i];
                            iTextSharp.text.Font fnt = iTextSharp.text.FontFactory.GetFont("Helvetica", 10, iTextSharp.text.Font.NORMAL);
                            iTextSharp.text.pdf.PdfPCell pdfc = new iTextSharp.text.pdf.PdfPCell(new Phrase(dr[j].ToString(), fnt));
                            table.AddCell(pdfc);
                        }
                    }
                }

                document.Add(table);
                document.Close();
                

                this.Cursor = System.Windows.Input.Cursors.Arrow;
                disableAll.Visibility = Visibility.Collapsed;
                generatingPDF.Visibility = Visibility.Collapsed;

                // When no row qualified, the user sees a message and "" is returned instead of the
                // path, with the file already written left in place.
                if (outputExists)
                {                    
                    return sfd.FileName;
                }
                else
                {
                    System.Windows.MessageBox.Show("No data to export", "No Data", MessageBoxButton.OK, MessageBoxImage.Warning);
                    disableAll.Visibility = Visibility.Collapsed;
                    generatingPDF.Visibility = Visibility.Collapsed;
                    this.Cursor = System.Windows.Input.Cursors.Arrow;

                    return "";
                }                
            }
            else
             {
                 disableAll.Visibility = Visibility.Collapsed;
                 generatingPDF.Visibility = Visibility.Collapsed;
                 this.Cursor = System.Windows.Input.Cursors.Arrow;

                 return "";
             }
        }        

        private void excelButton_Click(object sender, MouseButtonEventArgs e)
        {
            mvm.ExportCommand.Execute(null);
        }

        /// <summary>
        /// Colours each realised grid cell by the padding createDataTable added. Six spaces mean a
        /// high alarm (red); otherwise four mean a low alarm (light blue). The six-space test comes
        /// first because such text also contains four spaces. Other editable cells get the
        /// comma-blocking input handler, removed first so repeated ticks never attach it twice.
        /// Cells whose content isn't a TextBlock throw and are skipped.
        /// </summary>
        private void colourCells()
        {
            IEnumerable<DataGridRow> rowsCol = DataGridHelper.GetDataGridRows(this.dataTable);

            foreach (DataGridRow row in rowsCol)
            {
                for (int i = 0; i < this.dataTable.Columns.Count; i++)
                {
                    DataGridCell checkCell = DataGridHelper.GetCell(this.dataTable, row, i);
                    
                    {
                        try
                        {
                            var tb = (TextBlock)checkCell.Content;
                            if (tb.Text.ToString().ToLower().Contains("      "))
                            {
                                checkCell.Background = Brushes.Red;
                                checkCell.Foreground = Brushes.White;
                            }
                            else if (tb.Text.ToString().ToLower().Contains("    "))
                            {
                                checkCell.Background = Brushes.LightBlue;
                                checkCell.Foreground = Brushes.Black;
                            }
                            else
                            {
                                checkCell.Foreground = Brushes.Black;
                                checkCell.Background = Brushes.White;
                                if (!checkCell.IsReadOnly)
                                {
                                    checkCell.PreviewTextInput -= PreviewTextInput;
                                    checkCell.PreviewTextInput += new TextCompositionEventHandler(PreviewTextInput);
                                }
                            }
                        }
                        catch{
                            
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Rejects typed commas in comment cells, because the file is comma-separated.
        /// </summary>
        private void PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (e.Text == ",")
            {
                e.Handled = true;
            }
        }
        #region マウス入力時の処理
        /// <summary>
        /// サブメニューでのマウス入力時の処理
        /// </summary>
        /// <param name="sender">イベントのソース</param>
        /// <param name="e">イベント引数</param>
        private void highlightSubMenu(object sender, MouseEventArgs e)
        {
            TextBlock item  = sender as TextBlock;
            item.Background = Brushes.Gray;
        }

        private void removehighlightSubMenu(object sender, MouseEventArgs e)
        {
            TextBlock item = sender as TextBlock;
            item.Background = Brushes.Black;
        }

        /// <summary>
        /// Opens the date range dialog, bounded by the first and last reading; on OK it executes
        /// ZoomInCommand.
        /// </summary>
        private void manualzoomButton_Click(object sender, RoutedEventArgs e)
        {
            dateRange dr = new dateRange(m_startTime, m_endTime);
            dr.Owner = this;
            dr.ShowDialog();
            if (dr.DialogResult == true)
            {
                mvm.ZoomInCommand.Execute(null);
            }
        }

        private void manualzoomButton_MouseEnter(object sender, MouseEventArgs e)
        {
            mainStatusIndicator.Text = "Zoom Date/Time - Enter time period to be displayed";
        }

        private void manualzoomButton_MouseLeave(object sender, MouseEventArgs e)
        {
            mainStatusIndicator.Text = helpText;
        }
        #endregion

        /// <summary>
        /// Summary report: the chart image always goes to a temporary file, and imageAction 3 sends
        /// waitForFileTimer on to createSummaryReport. For the full data, the zoom is cleared
        /// first.
        /// </summary>
        private void exportPanel_summReport_MouseLeftButtonDown_1(object sender, MouseButtonEventArgs e)
        {
            dummy.Focus();
            
            this.exportMenu.Visibility = Visibility.Collapsed;

            string s = "";

            int totalRows = 0;
            try
            {
                totalRows = (int)Application.Current.Properties[totalRowsKey];
            }
            catch
            { }

            if (totalRows > 0)
            {
                ExportWin winEx = new ExportWin();
                winEx.Owner = this;
                winEx.ShowDialog();

                if (winEx.DialogResult == true)
                {
                    if (Application.Current.Properties[exportOptionKey].ToString() == "current")
                    {
                        //Using what's currently on the display
                        s = saveJPEG(false);
                    }
                    else
                    {
                        //Using the full data                    
                        mvm.ClearZoomCommand.Execute(null);
                        imageAction = 3;
                        restoreZoom();
                        return;
                    }
                }
            }
            else
            {
                s = saveJPEG(false);
            }

            if (s != "")
            {
                imageAction = 3;
                waitForFileTimer.IsEnabled = true;
            }
        }

        /// <summary>
        /// Builds the summary report PDF from the chart image at imagePathKey and the readings in
        /// range. Readings are flattened into dtAll, one row per reading and selected channel.
        /// Channel info, alarm thresholds and temperature/humidity pairs are derived, all of it
        /// goes to SummaryReport.createSummary, and the returned stream is written to the chosen
        /// file. Every exit disposes the bitmap and deletes the temporary image.
        /// </summary>
        private void createSummaryReport()
        {           

            disableAll.Visibility = Visibility.Visible;
            generatingPDF.Visibility = Visibility.Visible;
            this.Cursor = System.Windows.Input.Cursors.Wait;
            this.InvalidateVisual();

            //Get picture            
            System.Drawing.Bitmap chartBMP = new System.Drawing.Bitmap(Application.Current.Properties[imagePathKey].ToString());

            // dtAll is the long form the report takes: time, 1-based channel number, reading and
            // unit.
            DataTable dtAll = new DataTable();
            DataColumn mycol;
            mycol = new DataColumn("ReadingDateTime", typeof(System.DateTime));
            dtAll.Columns.Add(mycol);

            mycol = new DataColumn("Channel", typeof(System.Int32));
            dtAll.Columns.Add(mycol);

            mycol = new DataColumn("Reading", typeof(System.Double));
            dtAll.Columns.Add(mycol);

            mycol = new DataColumn("ChannelUnit", typeof(System.String));
            dtAll.Columns.Add(mycol);

            // Sorted in place below, which also reorders the list stored under symbolColumnsKey.
            List<int> chartCol = (List<int>)Application.Current.Properties[symbolColumnsKey];
            double min = (double)Application.Current.Properties[startRowValueKey];
            double max = (double)Application.Current.Properties[endRowValueKey];
            DataView tempv = new DataView(dataToView);
            // The zoomed range applies only when a zoom row count is set. Otherwise every row is
            // used.
            if(Convert.ToInt32(Application.Current.Properties[totalRowsKey]) > 0) tempv.RowFilter = "filter >= " + Convert.ToInt32(Math.Floor(min)).ToString() + " and filter <= " + Convert.ToInt32(Math.Floor(max)).ToString();
            // Reading Date is a text column, so rows are ordered by its text.
            tempv.Sort = "Reading Date asc";

            DataRow dr =null;

            chartCol.Sort();

            // A report needs at least two readings in range.
            if (tempv.Count <= 1)
            {
                System.Windows.MessageBox.Show("There is not enough data to export, only files with 2 or more readings can be exported", "Not Enough Data", MessageBoxButton.OK, MessageBoxImage.Warning);
                disableAll.Visibility = Visibility.Collapsed;
                generatingPDF.Visibility = Visibility.Collapsed;
                this.Cursor = System.Windows.Input.Cursors.Arrow;

                //delete image file
                chartBMP.Dispose();
                // A System.Drawing.Bitmap keeps its source file locked until disposed, so the
                // bitmap is disposed before the image is deleted.
                try
                {
                    File.Delete(Application.Current.Properties[imagePathKey].ToString());
                }
                catch
                {                 
                }
                return;
            }

            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Title = "Save EasyLog File";
            sfd.RestoreDirectory = true;

            // Unlike the other exports, the suggested name has no folder.
            sfd.FileName = System.IO.Path.GetFileNameWithoutExtension(mvm.FilePath) + "_summary.pdf";
            sfd.DefaultExt = ".pdf";
            sfd.Filter = "PDF Files (.pdf)|*.pdf";

            bool? b = sfd.ShowDialog();
            if (b == false)
            {
                disableAll.Visibility = Visibility.Collapsed;
                generatingPDF.Visibility = Visibility.Collapsed;
                this.Cursor = System.Windows.Input.Cursors.Arrow;

                chartBMP.Dispose();
                try
                {
                    File.Delete(Application.Current.Properties[imagePathKey].ToString());
                }
                catch
                {
                }

                return;
            }
            else
            {            
                if (System.IO.File.Exists(sfd.FileName))
                {
                    try
                    {
                        File.Delete(sfd.FileName);
                    }
                    catch
                    {
                        System.Windows.MessageBox.Show("Unable to overwrite the selected file, please make sure it is not open and try again", "Unable To Save", MessageBoxButton.OK, MessageBoxImage.Warning);
                        disableAll.Visibility = Visibility.Collapsed;
                        generatingPDF.Visibility = Visibility.Collapsed;

                        this.Cursor = System.Windows.Input.Cursors.Arrow;

                        chartBMP.Dispose();
                        try
                        {
                            File.Delete(Application.Current.Properties[imagePathKey].ToString());
                        }
                        catch
                        {
                        }

                        return;
                    }
                }

                // A series not listed in colwanted, or a missing dictionary, counts as wanted,
                // because the lookup failure leaves col1 true.
                Dictionary<string, bool> colwanted = (Dictionary<string, bool>)Application.Current.Properties[colsWantedKey];

                bool readingexist = false;
                // maxsigf is the most decimal places seen in any wanted reading, and at least 1:
                // "21.375" gives 3. Trim keeps the alarm padding out of the count, and the
                // invariant parse below accepts trailing spaces.
                int maxsigf = 1;

                foreach (DataRowView rv in tempv)
                {
                    int z = 0;
                    foreach (int i in chartCol)
                    {
                        bool col1 = true;
                        try
                        {
                            col1 = colwanted[dataToView.Columns[i].ColumnName];
                        }
                        catch
                        {

                        }
                        if (col1)
                        {
                            string[] sfd1 = null;
                            try
                            {
                                sfd1 = rv.Row[i].ToString().Split('.');
                            }
                            catch
                            {
                                try
                                {
                                    sfd1 = rv.Row[i].ToString().Split(',');
                                }
                                catch
                                {
                                }
                            }
                            if (sfd1 != null)
                            {
                                if (sfd1.Length > 1)
                                {
                                    int siga = sfd1[1].Trim().Length;
                                    if (siga > maxsigf)
                                    {
                                        maxsigf = siga;
                                    }
                                }
                            }

                            readingexist = true;
                            z++;
                            // Channel numbers restart at 1 for each row and count only wanted
                            // channels, matching the keys of dtChartInfo.
                            dr = dtAll.Rows.Add();

                            string formatstr = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern + " " + System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.LongTimePattern;

                            // The date column holds text in the current culture's short date and
                            // long time format, parsed back with that format, or for interval-0
                            // logs the file's own text, parsed as the loader parses it.
                            dr["ReadingDateTime"] = DateTime.TryParseExact(rv.Row[1].ToString(), formatstr, CultureInfo.CurrentCulture, DateTimeStyles.None, out DateTime readingDate) ? readingDate : Convert.ToDateTime(rv.Row[1].ToString());
                            dr["Channel"] = z;
                            dr["Reading"] = Convert.ToDouble(rv.Row[i], System.Globalization.CultureInfo.InvariantCulture);

                            // The unit is the text inside the column name's parentheses, or empty
                            // when there are none.
                            string sc = dataToView.Columns[i].ColumnName;
                            if (sc.IndexOf("(") > -1) {
                                dr["ChannelUnit"] = sc.Substring(sc.IndexOf("(") + 1, sc.IndexOf(")") - 1 - sc.IndexOf("(")).Trim();
                            } else {
                                dr["ChannelUnit"] = "";
                            }                            

                            dr.AcceptChanges();                        
                        }
                    }
                }
                // With every channel deselected there is nothing to report.
                if (!readingexist)
                {
                    System.Windows.MessageBox.Show("No series selected to create a summary report", "Unable To Create Report", MessageBoxButton.OK, MessageBoxImage.Warning);
                    disableAll.Visibility = Visibility.Collapsed;
                    generatingPDF.Visibility = Visibility.Collapsed;
                    this.Cursor = System.Windows.Input.Cursors.Arrow;

                    chartBMP.Dispose();
                    try
                    {
                        File.Delete(Application.Current.Properties[imagePathKey].ToString());
                    }
                    catch
                    {
                    }
                    return;
                }


                #region SummaryReport

                // dtChartInfo maps each wanted channel number to one entry: its name without the
                // unit, and whether that name contains "°". "Temp (°C)" becomes {"Temp": true}.
                Dictionary<int, Dictionary<string, bool>> dtChartInfo = new Dictionary<int, Dictionary<string, bool>>();

                int cz = 0;

                //loop to find all temperature points
                foreach (int i in chartCol)
                {
                    bool col1 = true;
                    try
                    {
                        col1 = colwanted[dataToView.Columns[i].ColumnName];
                    }
                    catch
                    {
                    }

                    if (col1)
                    {
                        cz++;

                        Dictionary<string, bool> tempcol = new Dictionary<string, bool>();
                        string cs = dataToView.Columns[i].ColumnName;
                        bool b4 = false;
                        if (cs.Contains("°")) {
                            b4 = true;
                        }
                        
                        if (cs.IndexOf("(") > -1)
                        {
                            cs = cs.Substring(0, cs.IndexOf("(")).Trim();
                        }

                        tempcol.Add(cs, b4);
                        dtChartInfo.Add(cz, tempcol);
                    }
                }

                DataTable dtAlarm = new DataTable();
                mycol = new DataColumn("Channel", typeof(System.Int32));
                dtAlarm.Columns.Add(mycol);

                mycol = new DataColumn("LowAlarm", typeof(System.Double));
                dtAlarm.Columns.Add(mycol);

                mycol = new DataColumn("HighAlarm", typeof(System.Double));
                dtAlarm.Columns.Add(mycol);

                // Walks every table column. ac counts the wanted columns seen so far and names the
                // channel a threshold belongs to. When a column is missing from colwanted, the
                // lookup throws and createalarm keeps the previous column's value. Threshold
                // values come from the first data row and are merged into one row per channel.
                int ci = -1;
                int ac = 0;
                bool createalarm = false;

                foreach (DataColumn dc in dataToView.Columns)
                {
                    ci++;

                    try
                    {
                        if (colwanted[dc.ColumnName]) {
                            ac++;
                        }
                        createalarm = colwanted[dc.ColumnName];
                    }
                    catch
                    {
                    }

                    if ((createalarm == true) && (dc.ColumnName.ToLower().Contains("alarm")))
                    {
                        DataRow drAlarm = null;

                        foreach(DataRow drAlarmtemp in dtAlarm.Rows){
                            if(Convert.ToInt32(drAlarmtemp["Channel"]) == ac){
                                drAlarm = drAlarmtemp;
                                break;
                            }
                        }

                        if (drAlarm == null)
                        {
                            drAlarm = dtAlarm.Rows.Add();
                            drAlarm["Channel"] = ac;
                        }                            	

                        if ((dc.ColumnName.ToLower().Contains("low")))
                        {
                            drAlarm["LowAlarm"] = Convert.ToDouble(dataToView.Rows[0][ci], System.Globalization.CultureInfo.InvariantCulture);
                        }
                        else if ((dc.ColumnName.ToLower().Contains("high")))
                        {
                            drAlarm["HighAlarm"] = Convert.ToDouble(dataToView.Rows[0][ci], System.Globalization.CultureInfo.InvariantCulture);
                        }
                        drAlarm.AcceptChanges();
                    }
                }

                // Pairs each temperature channel (a name with "°", not a dew channel) with the
                // next channel whose name contains "rh", by position in chartCol, counting every
                // channel whether wanted or not. "Temp (°C)" followed by "Humidity (%rh)" gives
                // {1: 2}.
                Dictionary<int, int> dtChartRH = new Dictionary<int, int>();
                
                int temCol = -1;
                int tef = 0;
                foreach (int i in chartCol)
                {
                    tef++;
                    
                    if(dataToView.Columns[i].ColumnName.Contains("°") && !dataToView.Columns[i].ColumnName.ToLower().Contains("dew")){
                        temCol = tef;
                    }else if (dataToView.Columns[i].ColumnName.ToLower().Contains("rh")){                        
                        if(temCol > -1) {
                            dtChartRH.Add(temCol, tef);
                            temCol = -1;
                        }
                    }
                }

                // The three calls differ only in the identifier passed and the report kind string.
                MemoryStream ms;

                if (mvm.OpenFrom != "Lansano")
                {
                    // Outside "Lansano" mode the MAC address stands in for the serial number and
                    // the report kind is "WiFi". Otherwise it is "PR" or "EL" depending on the
                    // file type.
                    ms = SummaryReport.SummaryReport.createSummary(mvm.loggerName, mvm.macAddress, Convert.ToInt32(Application.Current.Properties[logIntervalKey]), dtAll, dtChartInfo, dtAlarm, chartBMP, 83.14472, maxsigf, dtChartRH, "", "", null, "WiFi", "", null, "", "", "", "", -1);
                }
                else
                {
                    if (mvm.fileType == "PCP recorder Download File")
                    {
                        ms = SummaryReport.SummaryReport.createSummary(mvm.loggerName, mvm.loggerSN, Convert.ToInt32(Application.Current.Properties[logIntervalKey]), dtAll, dtChartInfo, dtAlarm, chartBMP, 83.14472, maxsigf, dtChartRH, "", "", null, "PR", "", null, "", "", "", "", -1);
                    }
                    else
                    {
                        ms = SummaryReport.SummaryReport.createSummary(mvm.loggerName, mvm.loggerSN, Convert.ToInt32(Application.Current.Properties[logIntervalKey]), dtAll, dtChartInfo, dtAlarm, chartBMP, 83.14472, maxsigf, dtChartRH, "", "", null, "EL", "", null, "", "", "", "", -1);
                    }
                }

                // The report is written in one piece and opened. A failure shows a message and
                // still falls through to the cleanup.
                byte[] bytes = ms.ToArray();
                try
                {
                    FileStream file = new FileStream(@sfd.FileName , FileMode.Create);
                    file.Write(bytes, 0, bytes.Length);
                    file.Close();

                    Process.Start(@sfd.FileName);
                }
                catch
                {
                    System.Windows.MessageBox.Show("Error saving PDF, please restart and try again", "Error Saving", MessageBoxButton.OK, MessageBoxImage.Warning);
                }

                //Remove files created
                chartBMP.Dispose();
                try
                {
                    File.Delete(Application.Current.Properties[imagePathKey].ToString());
                }
                catch
                {
                }

                disableAll.Visibility = Visibility.Collapsed;
                generatingPDF.Visibility = Visibility.Collapsed;
                this.Cursor = System.Windows.Input.Cursors.Arrow;
                #endregion
            }


        }
    }
}
