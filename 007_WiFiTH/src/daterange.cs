/*
 * Lists one sensor's stored reading files in a borderless form and lets the user pick a date
 * window on a twelve-month bar to filter them. On load, popTrans applies translated texts,
 * getReadings scans the software's folder for that sensor's .sdf or .txt files and parses start
 * and end times from each file name into the fileSets table, and the bar, year labels and two
 * slider arrows are then placed around the latest data. Moving either arrow, or shifting the bar
 * by a month, goes through showRange, which turns slider steps into dates and calls showresults to
 * rebuild the clickable list of files that overlap the window. Clicking a row launches the
 * external graph program on that file, through a temporary CSV when the SQL store is in use. The
 * startdateval and enddateval fields are shared: getReadings fills them with the overall data
 * span, Load reads them, and showRange then overwrites them with the selected window.
 */
namespace WiFi_TH
{
    using BlueActivity.Controls;
    using MB.Controls;
    using System;
    using System.Collections;
    using System.ComponentModel;
    using System.Data;
    using System.Data.OleDb;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using System.Windows.Forms;
    using CustomControls;
    using WiFi_TH.Properties;

    /// <summary>
    /// The form is built per sensor by its outerwin parent and hands control back through the
    /// parent's hidedaterange; it opens no connection of its own but uses globalclass.dbconn and
    /// globalclass.lanconn.
    /// </summary>
    public class daterange : Form
    {
        private int startval = -1;
        private int endval = -1;
        /// <summary>
        /// Slider values last handled by showRange; with no dodates override, a call does nothing
        /// unless one of them has changed since then.
        /// </summary>
        private int oldstartval = -1;
        private int oldendval = -1;
        private DataSet results = new DataSet();
        private outerwin m_parent;
        private PictureBox selectionbar;
        private Panel s_arrowover;
        private Panel e_arrowover;
        /// <summary>
        /// Database key of the sensor; in SQL mode it is used to look up the MAC address, and in
        /// text mode it appears in file names as 'sensor&lt;id&gt;_'.
        /// </summary>
        private long sensorid;
        private Panel datepanel;
        private Label startdatelab;
        private Label yearlab;
        private Label yearlab2;
        private PictureBox monthup;
        private PictureBox monthdown;
        /// <summary>
        /// Calendar month (1–12) at the left edge of the twelve-month bar; showRange adds it, less
        /// one, to a slider's month index, and getdatagaps uses it to pick the bar's first day.
        /// </summary>
        private int datepanelval;
        /// <summary>
        /// Years of the bar's first part and of the part after December; monthup and monthdown move
        /// both together when datepanelval wraps.
        /// </summary>
        private int yearval1;
        private int yearval2;
        private Label dayslab;
        private CheckBox tempon;
        private CheckBox humidon;
        private CheckBox dewon;
        /// <summary>
        /// Set while Load rebuilds the bar so that slider ValueChanged events are ignored; it is
        /// cleared before the arrows are positioned, so those assignments do reach showRange.
        /// </summary>
        private bool ignoreit;
        private Label label2;
        private Label enddatelab;
        private ColorSlider endarrow;
        private ColorSlider startarrow;
        /// <summary>
        /// After getReadings these hold the earliest start and latest end over all the sensor's
        /// files; showRange later reuses the same fields for the selected window, so Load must read
        /// them before its first showRange call.
        /// </summary>
        private DateTime startdateval;
        private DateTime enddateval;
        private Panel panel1;
        private Label noreadings;
        private Label label1;
        private Label dataline;
        /// <summary>
        /// True between a MouseDown and a MouseUp on either arrow; while it is set, value changes
        /// update only the date labels and skip the list rebuild.
        /// </summary>
        private bool mouseDownVal;
        /// <summary>
        /// Ratio of datepanel's width to the 720-pixel design width; every pixel constant for the
        /// bar, the date labels and the list rows is multiplied by it. At design size it is 1, so
        /// one slider step is 15 px.
        /// </summary>
        private double scaleval = 1d;
        private CustomScrollbar customScrollbar1;
        private Panel panel2;
        private ArrayList gaps = new ArrayList();
        /// <summary>
        /// Holds one table built in Load: startdate, enddate, noreads (reading or line count),
        /// filename (full path), id (running number used to name the list labels) and latest (1 for
        /// the newest 'current' file, else 0).
        /// </summary>
        private DataSet fileSets = new DataSet();
        /// <summary>
        /// Overlay shown while the graph program runs in SQL mode, because the form blocks until
        /// that program exits.
        /// </summary>
        private AlphaGradientPanel diffpanel;
        private ColorWithAlpha colorWithAlpha1;
        private Label label3;
        private Label backbutlab;
        private Panel backbut;
        private DateTime startDateVal;
        private DateTime endDateVal;
        private IContainer components;

        /// <summary>
        /// InitializeComponent must run first because every control touched below is created there;
        /// the Config colours and images then replace the design-time ones. The UserPaint,
        /// AllPaintingInWmPaint and OptimizedDoubleBuffer styles make the stretched background
        /// paint in one buffered pass.
        /// </summary>
        public daterange(outerwin outr, long senid)
        {
        	this.InitializeComponent();
        	this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        	this.m_parent = outr;
        	this.sensorid = senid;
        	
        	
        	// The form gets its own Bitmap built from the resource image, stretched to the client
        	// area.
        	this.BackgroundImage = new Bitmap(Resources.backgroundbig);
            this.BackgroundImageLayout = ImageLayout.Stretch;

            this.yearlab.BackColor = Config.getColour();
            this.endarrow.ThumbInnerColor = Config.getColour();
            this.endarrow.ThumbOuterColor = Config.getColour();
            this.endarrow.ThumbPenColor = Config.getColour();
            this.startarrow.ThumbInnerColor = Config.getColour();
            this.startarrow.ThumbOuterColor = Config.getColour();
            this.startarrow.ThumbPenColor = Config.getColour();
            this.monthdown.Image = Config.getImg("leftarrow");
            this.monthup.Image = Config.getImg("rightarrow");

            this.customScrollbar1.DownArrowImage = Config.getImg("scdownarrow");
	     	this.customScrollbar1.UpArrowImage = Config.getImg("scuparrow");
	     	this.customScrollbar1.ThumbBottomImage = Config.getImg("scThumbBottom");
	     	this.customScrollbar1.ThumbTopImage = Config.getImg("scThumbTop");
	     	this.customScrollbar1.ThumbBottomSpanImage =Config.getImg("scThumbSpanBottom");
	     	this.customScrollbar1.ThumbTopSpanImage =Config.getImg("scThumbSpanTop");
	     	this.customScrollbar1.ThumbMiddleImage = Config.getImg("scThumbMiddle");
            
            this.selectionbar.Image = Config.getImg("greenblob");
        }
        
        /// <summary>
        /// Applies translated texts from the translation table to this form's controls. Rows for
        /// form 'daterange', plus 'misc' rows that have a label, are read sorted by their parent
        /// columns. parent1 to parent4 name a chain of nested containers starting at the form's own
        /// Controls, and label names the control inside the deepest given container whose Text is
        /// set. Rows without a translation are skipped.
        /// </summary>
        private void popTrans()
        {
            // Without a language connection the design-time texts stay in place.
            if (globalclass.lanconn == null) return;
            OleDbCommand dbArchivecmd = new OleDbCommand();
            OleDbDataAdapter dbArchiveadapter = new OleDbDataAdapter();
            DataSet dbArchiveds = new DataSet();
            DataTable dbArchivedt = new DataTable();
            dbArchivecmd = new OleDbCommand("select [label],[translation],[parent1],[parent2],[parent3],[parent4] from [translation] where ([form] = 'daterange' or ([form] = 'misc' and label is not null)) order by [parent1],[parent2],[parent3],[parent4],[label]", globalclass.lanconn);
            dbArchivecmd.CommandType = CommandType.Text;
            dbArchiveadapter.SelectCommand = dbArchivecmd;
            try
            {
                dbArchiveadapter.Fill(dbArchiveds);
            }
            catch (Exception fillError)
            {
                // When the query fails the form keeps its design texts; the error message text
                // itself is translated through Config.getTrans.
                MessageBox.Show(Config.getTrans("msgbox", "", "An error occured translating the form, the raw error message follows:") + Environment.NewLine + Environment.NewLine + fillError.Message, Config.getTrans("msgboxlabel", "", "Error"));
                dbArchiveds.Dispose();
                dbArchivedt.Dispose();
                return;
            }
            dbArchiveadapter.Dispose();
            dbArchivecmd.Dispose();
            dbArchivedt = dbArchiveds.Tables[0];
            Control p1 = null;
            Control p2 = null;
            Control p3 = null;
            Control p4 = null;
            try
            {
                foreach (DataRow dr in dbArchivedt.Rows)
                {
                    p1 = null;
                    p2 = null;
                    p3 = null;
                    p4 = null;
                    if (dr["translation"] != System.DBNull.Value)
                    {
                        if (dr["parent1"] != System.DBNull.Value)
                        {
                            try
                            {
                                // Controls[name] yields null for an unknown name, so a missing
                                // parent shows up as an exception on the next lookup or Text
                                // assignment; these catches skip or log that row only and move on
                                // to the next one.
                                p1 = this.Controls[dr["parent1"].ToString()];
                            }
                            catch
                            {
                                continue;
                            }
                            if (dr["parent2"] != System.DBNull.Value)
                            {
                                try
                                {
                                    p2 = p1.Controls[dr["parent2"].ToString()];
                                }
                                catch
                                {
                                    continue;
                                }
                                if (dr["parent3"] != System.DBNull.Value)
                                {
                                    try
                                    {
                                        p3 = p2.Controls[dr["parent3"].ToString()];
                                    }
                                    catch
                                    {
                                        continue;
                                    }
                                    if (dr["parent4"] != System.DBNull.Value)
                                    {
                                        try
                                        {
                                            p4 = p3.Controls[dr["parent4"].ToString()];
                                        }
                                        catch
                                        {
                                            continue;
                                        }
                                        try
                                        {
                                            // Deepest case: all four parents are given, so the
                                            // label is looked up inside parent4.
                                            p4.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
                                        }
                                        catch
                                        {
                                            Console.WriteLine("Unable to set translation to " + dr["translation"].ToString() + " for label " + dr["label"].ToString());
                                        }

                                    }
                                    else
                                    {
                                        try
                                        {
                                            p3.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
                                        }
                                        catch
                                        {
                                            Console.WriteLine("Unable to set translation to " + dr["translation"].ToString() + " for label " + dr["label"].ToString());
                                        }
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        p2.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
                                    }
                                    catch
                                    {
                                        Console.WriteLine("Unable to set translation to " + dr["translation"].ToString() + " for label " + dr["label"].ToString());
                                    }
                                }
                            }
                            else
                            {
                                try
                                {
                                    p1.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
                                }
                                catch
                                {
                                    Console.WriteLine("Unable to set translation to " + dr["translation"].ToString() + " for label " + dr["label"].ToString());
                                }
                            }
                        }
                        else
                        {
                            try
                            {
                                // No parents: the label is a direct child of the form.
                                this.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
                            }
                            catch
                            {
                                Console.WriteLine("Unable to set translation to " + dr["translation"].ToString() + " for label " + dr["label"].ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The outer catch covers anything else, such as a missing column; in that case the
                // remaining rows are not processed.
                Console.WriteLine("Overall translation catch error:" + ex.Message);
            }
        }

        /// <summary>
        /// Moves panel1's content to the custom bar's value. AutoScrollPosition is set with a
        /// positive offset but reads back negative, which refreshScroll undoes with Math.Abs.
        /// DoEvents lets the scrolled labels repaint while the thumb is dragged.
        /// </summary>
        void customScrollbar1_Scroll(object sender, EventArgs e)
        {
            panel1.AutoScrollPosition = new Point(0, customScrollbar1.Value);
            customScrollbar1.Invalidate();
            Application.DoEvents();
        }

        /// <summary>
        /// Syncs customScrollbar1 with panel1 after its content changes: the bar is hidden when the
        /// panel's height covers its whole display rectangle, and shown on top otherwise. The range
        /// ends 100 px short of the content height, so content 300 px tall gives a maximum of 200.
        /// </summary>
        public void refreshScroll()
        {

            if (panel1.Height >= panel1.DisplayRectangle.Height)
            {
                customScrollbar1.Visible = false;
            }
            else
            {
                customScrollbar1.Visible = true;
                customScrollbar1.BringToFront();
            }

            customScrollbar1.Minimum = 0;
            customScrollbar1.Maximum = this.panel1.DisplayRectangle.Height-100;
            // AutoScrollPosition.Y is negative once the panel has scrolled, hence Math.Abs.
            customScrollbar1.Value = Math.Abs(this.panel1.AutoScrollPosition.Y);
        }
        /// <summary>
        /// Builds the fileSets schema, fills it through getReadings, then sets up the bar around
        /// the last data date: arrow shapes, the bar's first month and its years, the initial arrow
        /// positions, and finally the dates and list through showRange(true).
        /// </summary>
        private void daterange_Load(object sender, EventArgs e)
        {
            this.popTrans();
            // Example: a datepanel stretched to 1080 px gives scaleval 1.5, and one slider step
            // becomes Convert.ToInt32(22.5), which rounds to the even 22 px.
            this.scaleval = Convert.ToDouble(this.datepanel.Width, CultureInfo.InvariantCulture) / Convert.ToDouble(720, CultureInfo.InvariantCulture);
            // Columns are added in positions 0–5, and the rest of the class reads rows by these
            // positions, so their order must stay as it is.
            this.fileSets.Tables.Add();
            DataColumn col1 = new DataColumn("startdate", System.Type.GetType("System.DateTime"));
            DataColumn col2 = new DataColumn("enddate", System.Type.GetType("System.DateTime"));
            DataColumn col3 = new DataColumn("noreads", System.Type.GetType("System.Int32"));
            DataColumn col4 = new DataColumn("filename", System.Type.GetType("System.String"));
            DataColumn col5 = new DataColumn("id", System.Type.GetType("System.Int32"));
            DataColumn col6 = new DataColumn("latest", System.Type.GetType("System.Int32"));
            this.fileSets.Tables[0].Columns.Add(col1);
            this.fileSets.Tables[0].Columns.Add(col2);
            this.fileSets.Tables[0].Columns.Add(col3);
            this.fileSets.Tables[0].Columns.Add(col4);
            this.fileSets.Tables[0].Columns.Add(col5);
            this.fileSets.Tables[0].Columns.Add(col6);

            // getReadings also sets startdateval and enddateval to the overall span, which the
            // setup below reads.
            if (this.getReadings())
            {
                // latest ASC places the newest 'current' file after all archived files in the
                // list.
                this.fileSets.Tables[0].DefaultView.Sort = "latest ASC, startdate ASC, enddate ASC";
                this.fileSets.Tables[0].DefaultView.RowStateFilter = DataViewRowState.CurrentRows;
                this.ignoreit = true;
                GraphicsPath path = new GraphicsPath();
                // Triangular thumbs 90% of the slider height: endarrow's apex points down and
                // startarrow's points up, so the two arrows face the bar that lies between them.
                Size size = new Size(this.endarrow.ThumbSize, ((Control)this.endarrow).Height * 9 / 10);
                path.AddPolygon(new Point[]
                {
                new Point(0, 0),
                new Point(size.Width, 0),
                new Point(size.Width / 2, size.Height)
                });
                this.endarrow.ThumbCustomShape = path;
                path = new GraphicsPath();
                size = new Size(this.endarrow.ThumbSize, ((Control)this.endarrow).Height * 9 / 10);
                path.AddPolygon(new Point[]
                {
                new Point(0, size.Height),
                new Point(size.Width, size.Height),
                new Point(size.Width / 2, 0)
                });
                this.startarrow.ThumbCustomShape = path;
                // Snapshot of the overall span, taken before showRange overwrites these fields.
                DateTime firstDate = this.startdateval;
                DateTime lastDate = this.enddateval;
                DateTime barDate = default(DateTime);
                TimeSpan dataSpan = lastDate.Subtract(firstDate);
                barDate = lastDate;
                // Chooses a bar that starts five months before the last data month: June gives a
                // bar starting in January (datepanelval 1) and March one starting in October (10).
                // yearlab gets 60 scaled px per month left in the first year and yearlab2 the rest
                // of the 720; a bar starting in October gives 3 × 60 = 180 and 539. Each case uses
                // the French bar image when globalclass.isFrench is set.
                switch (barDate.Month)
                {
                    case 1:
                        if (globalclass.isFrench)
                        {
                            this.datepanel.BackgroundImage = Resources.datebar8_fr;
                        }
                        else
                        {
                            this.datepanel.BackgroundImage = Resources.datebar8;
                        }
                        this.datepanelval = 8;
                        yearlab.Width = Convert.ToInt32(300 * scaleval);
                        yearlab2.Left = yearlab.Right + 1;
                        yearlab2.Width = Convert.ToInt32(419 * scaleval);
                        break;
                    case 2:
                        if (globalclass.isFrench)
                        {
                            this.datepanel.BackgroundImage = Resources.datebar9_fr;
                        }
                        else
                        {
                            this.datepanel.BackgroundImage = Resources.datebar9;
                        }
                        this.datepanelval = 9;
                        yearlab.Width = Convert.ToInt32(240 * scaleval);
                        yearlab2.Left = yearlab.Right + 1;
                        yearlab2.Width = Convert.ToInt32(479 * scaleval);
                        break;
                    case 3:
                        if (globalclass.isFrench)
                        {
                            this.datepanel.BackgroundImage = Resources.datebar10_fr;
                        }
                        else
                        {
                            this.datepanel.BackgroundImage = Resources.datebar10;
                        }
                        this.datepanelval = 10;
                        yearlab.Width = Convert.ToInt32(180 * scaleval);
                        yearlab2.Left = yearlab.Right + 1;
                        yearlab2.Width = Convert.ToInt32(539 * scaleval);
                        break;
                    case 4:
                        if (globalclass.isFrench)
                        {
                            this.datepanel.BackgroundImage = Resources.datebar11_fr;
                        }
                        else
                        {
                            this.datepanel.BackgroundImage = Resources.datebar11;
                        }
                        this.datepanelval = 11;
                        yearlab.Width = Convert.ToInt32(120 * scaleval);
                        yearlab2.Left = yearlab.Right + 1;
                        yearlab2.Width = Convert.ToInt32(599 * scaleval);
                        break;
                    case 5:
                        if (globalclass.isFrench)
                        {
                            this.datepanel.BackgroundImage = Resources.datebar12_fr;
                        }
                        else
                        {
                            this.datepanel.BackgroundImage = Resources.datebar12;
                        }
                        this.datepanelval = 12;
                        yearlab.Width = Convert.ToInt32(60 * scaleval);
                        yearlab2.Left = yearlab.Right + 1;
                        yearlab2.Width = Convert.ToInt32(659 * scaleval);
                        break;
                    case 6:
                        if (globalclass.isFrench)
                        {
                            this.datepanel.BackgroundImage = Resources.datebar_fr;
                        }
                        else
                        {
                            this.datepanel.BackgroundImage = Resources.datebar;
                        }
                        this.datepanelval = 1;
                        yearlab.Width = Convert.ToInt32(720 * scaleval);
                        yearlab2.Left = yearlab.Right + 1;
                        yearlab2.Width = 0;
                        break;
                    case 7:
                        if (globalclass.isFrench)
                        {
                            this.datepanel.BackgroundImage = Resources.datebar2_fr;
                        }
                        else
                        {
                            this.datepanel.BackgroundImage = Resources.datebar2;
                        }
                        this.datepanelval = 2;
                        yearlab.Width = Convert.ToInt32(660 * scaleval);
                        yearlab2.Left = yearlab.Right + 1;
                        yearlab2.Width = Convert.ToInt32(60 * scaleval);
                        break;
                    case 8:
                        if (globalclass.isFrench)
                        {
                            this.datepanel.BackgroundImage = Resources.datebar3_fr;
                        }
                        else
                        {
                            this.datepanel.BackgroundImage = Resources.datebar3;
                        }
                        this.datepanelval = 3;
                        yearlab.Width = Convert.ToInt32(600 * scaleval);
                        yearlab2.Left = yearlab.Right + 1;
                        yearlab2.Width = Convert.ToInt32(120 * scaleval);
                        break;
                    case 9:
                        if (globalclass.isFrench)
                        {
                            this.datepanel.BackgroundImage = Resources.datebar4_fr;
                        }
                        else
                        {
                            this.datepanel.BackgroundImage = Resources.datebar4;
                        }
                        this.datepanelval = 4;
                        yearlab.Width = Convert.ToInt32(540 * scaleval);
                        yearlab2.Left = yearlab.Right + 1;
                        yearlab2.Width = Convert.ToInt32(180 * scaleval);
                        break;
                    case 10:
                        if (globalclass.isFrench)
                        {
                            this.datepanel.BackgroundImage = Resources.datebar5_fr;
                        }
                        else
                        {
                            this.datepanel.BackgroundImage = Resources.datebar5;
                        }
                        this.datepanelval = 5;
                        yearlab.Width = Convert.ToInt32(480 * scaleval);
                        yearlab2.Left = yearlab.Right + 1;
                        yearlab2.Width = Convert.ToInt32(240 * scaleval);
                        break;
                    case 11:
                        if (globalclass.isFrench)
                        {
                            this.datepanel.BackgroundImage = Resources.datebar6_fr;
                        }
                        else
                        {
                            this.datepanel.BackgroundImage = Resources.datebar6;
                        }
                        this.datepanelval = 6;
                        yearlab.Width = Convert.ToInt32(420 * scaleval);
                        yearlab2.Left = yearlab.Right + 1;
                        yearlab2.Width = Convert.ToInt32(300 * scaleval);
                        break;
                    case 12:
                        if (globalclass.isFrench)
                        {
                            this.datepanel.BackgroundImage = Resources.datebar7_fr;
                        }
                        else
                        {
                            this.datepanel.BackgroundImage = Resources.datebar7;
                        }
                        this.datepanelval = 7;
                        yearlab.Width = Convert.ToInt32(360 * scaleval);
                        yearlab2.Left = yearlab.Right + 1;
                        yearlab2.Width = Convert.ToInt32(360 * scaleval);
                        break;
                }
                
                
                // Example: a last date of 15 March (bar starting October) steps back 150 days to
                // mid-October, so yearval1 is the previous year; 360 days further on reaches the
                // following October, so yearval2 is the year of the last date.
                barDate = barDate.AddDays(-150.0);
                
                this.yearval1 = barDate.Year;
                this.yearlab.Text = this.yearval1.ToString();
                barDate = barDate.AddDays(360.0);
                
                this.yearval2 = barDate.Year;
                this.yearlab2.Text = this.yearval2.ToString();
                this.ignoreit = false;
                // Places dataline from the overall span before the arrows are set, because the
                // longer-span case below reads dataline's left edge and width.
                this.getdatagaps();
                // Spans over a week put the end arrow just past dataline's right end and the start
                // arrow one step before it; Left 300 and Width 100 give lineEnd 407, and 407 / 15
                // = 27 in integer division, so end 28 and start 27. Shorter spans select steps 21
                // to 25, the bar's sixth month, which the switch above made the last data month.
                if (dataSpan.TotalDays > 7.0)
                {
                    int lineEnd = this.dataline.Left + this.dataline.Width + 7;
                    int stepWidth = this.endarrow.Width / 48;
                    try
                    {
                        // Any exception from this assignment is swallowed, and endarrow keeps its
                        // current value.
                        this.endarrow.Value = Convert.ToInt32(Math.Ceiling(Convert.ToDouble(lineEnd / stepWidth, CultureInfo.InvariantCulture))) + 1;
                    }
                    catch (Exception)
                    {
                    }
                    this.startarrow.Value = this.endarrow.Value - 1;
                }
                else
                {
                    this.startarrow.Value = 21;
                    this.endarrow.Value = 25;
                }
                // Forces the dates, the selection bar and the file list to be drawn even if
                // neither value changed.
                this.showRange(true);
            }
        }

        /// <summary>
        /// Fills fileSets with one row per sensor file that has data and widens startdateval and
        /// enddateval to cover all of them. In SQL mode it matches .sdf files by the sensor's MAC
        /// address, otherwise .txt files by 'sensor&lt;id&gt;_'; both look only at the top level of
        /// the software's folder under the user's Personal folder. All archived files with data are
        /// added, but of the files whose path contains 'current' only the one written most recently
        /// is added. Rows that share a start with a later-ending row are then deleted. Returns true
        /// on every path; the local result only records whether the span fields have been seeded
        /// yet.
        /// </summary>
        public bool getReadings()
        {
            bool result = false;
            // Scratch table of 'current' files and their last write times, used to pick the newest
            // one.
            DataTable dataTable = new DataTable();
            DataColumn col1 = new DataColumn("flname", System.Type.GetType("System.String"));
            DataColumn col2 = new DataColumn("datemod", System.Type.GetType("System.DateTime"));
            dataTable.Columns.Add(col1);
            dataTable.Columns.Add(col2);
            if (globalclass.useSQL)
            {
                // Clearing first keeps a repeated call from doubling the rows.
                this.fileSets.Tables[0].Rows.Clear();
                string[] files = Directory.GetFiles(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Config.softwarename), "*.sdf", SearchOption.TopDirectoryOnly);
                string macAddress = "";
                int fileCount = 0;
                string fileName = "";
                OleDbCommand dbArchivecmd = new OleDbCommand("SELECT macaddress from sensors where sensorid = @sensorid", globalclass.dbconn);
                dbArchivecmd.Parameters.AddWithValue("@sensorid", this.sensorid);
                try
                {
                    // Dots are replaced with hyphens before the name matching; if the lookup
                    // fails, macAddress stays empty and the test below matches every name
                    // containing 'sensor' but not 'oldsensor'.
                    macAddress = dbArchivecmd.ExecuteScalar().ToString().Replace('.', '-');
                }
                catch
                {
                }
                dbArchivecmd.Dispose();
                string[] fileList = files;
                for (int i = 0; i < fileList.Length; i++)
                {
                    string filePath = fileList[i];
                    // Case-insensitive test; the second clause is needed because 'oldsensor<mac>'
                    // also contains 'sensor<mac>'.
                    bool isSensorFile = filePath.ToLower().Contains("sensor" + macAddress.ToLower()) && !filePath.ToLower().Contains("oldsensor" + macAddress.ToLower());
                    if (isSensorFile)
                    {
                        // Current files are only collected here; the newest one is parsed after
                        // the loop.
                        if (filePath.ToLower().Contains("current"))
                        {
                            DataRow currentRow = dataTable.Rows.Add(new object[0]);
                            currentRow[0] = filePath;
                            currentRow[1] = File.GetLastWriteTime(filePath);
                            currentRow.AcceptChanges();
                        }
                        else
                        {
                            fileName = Path.GetFileName(filePath);
                            // Archived names carry both timestamps as underscore-separated fields:
                            // parts 1–3 are the start's day, month and year, parts 4–6 its hour,
                            // minute and second, and parts 7–12 the same for the end. That needs
                            // at least 13 parts, so shorter names are skipped.
                            string[] parts = fileName.Split('_');
                            bool hasParts = parts.Length >= 13;
                            if (hasParts)
                            {
                                // Strips the extension from the last field so that it parses as
                                // the end second.
                                parts[parts.Length - 1] = parts[parts.Length - 1].ToLower().Replace(".sdf", "");
                                // Files whose count is zero or less are left out of both the list
                                // and the span.
                                int readingCount = sqlBits.countReadings(filePath);
                                bool hasReadings = readingCount > 0;
                                if (hasReadings)
                                {
                                    fileCount++;
                                    DataRow newRow = this.fileSets.Tables[0].NewRow();
                                    // The fields go to DateTime in year, month, day order, so the
                                    // day-month-year fields of the name are read back to front.
                                    newRow[0] = new DateTime(Convert.ToInt32(parts[3]), Convert.ToInt32(parts[2]), Convert.ToInt32(parts[1]), Convert.ToInt32(parts[4]), Convert.ToInt32(parts[5]), Convert.ToInt32(parts[6]));
                                    newRow[1] = new DateTime(Convert.ToInt32(parts[9]), Convert.ToInt32(parts[8]), Convert.ToInt32(parts[7]), Convert.ToInt32(parts[10]), Convert.ToInt32(parts[11]), Convert.ToInt32(parts[12]));
                                    newRow[2] = readingCount;
                                    newRow[3] = filePath;
                                    // id is a running number in scan order; showresults puts it in
                                    // label names and readings_click finds rows by it.
                                    newRow[4] = fileCount;
                                    // In this branch the value is always 0, because the path has
                                    // already failed the 'current' test; only the newest current
                                    // file below can get 1.
                                    if (fileName.ToLower().Contains("current"))
                                    {
                                        newRow[5] = 1;
                                    }
                                    else
                                    {
                                        newRow[5] = 0;
                                    }
                                    this.fileSets.Tables[0].Rows.Add(newRow);
                                    // The first accepted file seeds the span, and later files only
                                    // widen it.
                                    bool isFirst = !result;
                                    if (isFirst)
                                    {
                                        result = true;
                                        this.startdateval = (DateTime)newRow[0];
                                        this.enddateval = (DateTime)newRow[1];
                                    }
                                    else
                                    {
                                        bool isEarlier = DateTime.Compare((DateTime)newRow[0], this.startdateval) < 0;
                                        if (isEarlier)
                                        {
                                            this.startdateval = (DateTime)newRow[0];
                                        }
                                        bool isLater = DateTime.Compare((DateTime)newRow[1], this.enddateval) > 0;
                                        if (isLater)
                                        {
                                            this.enddateval = (DateTime)newRow[1];
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                // Only the most recently written current file is parsed; any other current files
                // are left out.
                bool hasCurrent = dataTable.Rows.Count > 0;
                if (hasCurrent)
                {
                    // Sorted newest first by write time, so row 0 is the chosen file.
                    dataTable.DefaultView.Sort = "datemod DESC";
                    DataView currentView = dataTable.DefaultView;
                    currentView.Sort = "datemod DESC";
                    string latestPath = currentView[0].Row[0].ToString();
                    fileName = Path.GetFileName(latestPath);
                    string[] latestParts = fileName.Split('_');
                    bool hasLatestParts = latestParts.Length >= 13;
                    if (hasLatestParts)
                    {
                        latestParts[latestParts.Length - 1] = latestParts[latestParts.Length - 1].ToLower().Replace(".sdf", "");
                        int latestCount = sqlBits.countReadings(latestPath);
                        bool hasLatestReadings = latestCount > 0;
                        if (hasLatestReadings)
                        {
                            // The current file takes the next id after all archived files.
                            fileCount++;
                            DataRow latestRow = this.fileSets.Tables[0].NewRow();
                            latestRow[0] = new DateTime(Convert.ToInt32(latestParts[3]), Convert.ToInt32(latestParts[2]), Convert.ToInt32(latestParts[1]), Convert.ToInt32(latestParts[4]), Convert.ToInt32(latestParts[5]), Convert.ToInt32(latestParts[6]));
                            latestRow[1] = new DateTime(Convert.ToInt32(latestParts[9]), Convert.ToInt32(latestParts[8]), Convert.ToInt32(latestParts[7]), Convert.ToInt32(latestParts[10]), Convert.ToInt32(latestParts[11]), Convert.ToInt32(latestParts[12]));
                            latestRow[2] = latestCount;
                            latestRow[3] = latestPath;
                            latestRow[4] = fileCount;
                            if (fileName.ToLower().Contains("current"))
                            {
                                latestRow[5] = 1;
                            }
                            else
                            {
                                latestRow[5] = 0;
                            }
                            this.fileSets.Tables[0].Rows.Add(latestRow);
                            bool isFirstLatest = !result;
                            if (isFirstLatest)
                            {
                                result = true;
                                this.startdateval = (DateTime)latestRow[0];
                                this.enddateval = (DateTime)latestRow[1];
                            }
                            else
                            {
                                bool isEarlierLatest = DateTime.Compare((DateTime)latestRow[0], this.startdateval) < 0;
                                if (isEarlierLatest)
                                {
                                    this.startdateval = (DateTime)latestRow[0];
                                }
                                bool isLaterLatest = DateTime.Compare((DateTime)latestRow[1], this.enddateval) > 0;
                                if (isLaterLatest)
                                {
                                    this.enddateval = (DateTime)latestRow[1];
                                }
                            }
                        }
                	}
                }
            }
            else
            {
                // Text mode follows the same flow with .txt files, matched by the numeric sensor
                // id followed by '_' so that sensor 1 does not pick up the files of sensor 12.
                this.fileSets.Tables[0].Rows.Clear();
                string[] textFiles = Directory.GetFiles(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Config.softwarename), "*.txt", SearchOption.TopDirectoryOnly);
                int textCount = 0;
                string textName = "";
                string[] textList = textFiles;
                for (int j = 0; j < textList.Length; j++)
                {
                    string textPath = textList[j];
                    bool isSensorText = textPath.ToLower().Contains("sensor" + this.sensorid.ToString() + "_") && !textPath.ToLower().Contains("oldsensor" + this.sensorid.ToString() + "_");
                    if (isSensorText)
                    {
                        // An error in one file, such as a bad date field, shows a message and
                        // writes a debug file, and the scan then continues with the next file.
                        try
                        {
                            if (textPath.ToLower().Contains("current"))
                            {
                                DataRow currentTextRow = dataTable.Rows.Add(new object[0]);
                                currentTextRow[0] = textPath;
                                currentTextRow[1] = File.GetLastWriteTime(textPath);
                                currentTextRow.AcceptChanges();
                            }
                            else
                            {
                                textName = Path.GetFileName(textPath);
                                string[] textParts = textName.Split('_');
                                bool hasTextParts = textParts.Length >= 13;
                                if (hasTextParts)
                                {
                                    textParts[textParts.Length - 1] = textParts[textParts.Length - 1].ToLower().Replace(".txt", "");
                                    // TotalLines returns one fewer than the lines read, so a
                                    // one-line file counts as zero and is skipped.
                                    int lineCount = this.TotalLines(textPath);
                                    bool hasLines = lineCount > 0;
                                    if (hasLines)
                                    {
                                        textCount++;
                                        DataRow textRow = this.fileSets.Tables[0].NewRow();
                                        textRow[0] = new DateTime(Convert.ToInt32(textParts[3]), Convert.ToInt32(textParts[2]), Convert.ToInt32(textParts[1]), Convert.ToInt32(textParts[4]), Convert.ToInt32(textParts[5]), Convert.ToInt32(textParts[6]));
                                        textRow[1] = new DateTime(Convert.ToInt32(textParts[9]), Convert.ToInt32(textParts[8]), Convert.ToInt32(textParts[7]), Convert.ToInt32(textParts[10]), Convert.ToInt32(textParts[11]), Convert.ToInt32(textParts[12]));
                                        textRow[2] = lineCount;
                                        textRow[3] = textPath;
                                        textRow[4] = textCount;
                                        if (textName.ToLower().Contains("current"))
                                        {
                                            textRow[5] = 1;
                                        }
                                        else
                                        {
                                            textRow[5] = 0;
                                        }
                                        this.fileSets.Tables[0].Rows.Add(textRow);
                                        bool isFirstText = !result;
                                        if (isFirstText)
                                        {
                                            result = true;
                                            this.startdateval = (DateTime)textRow[0];
                                            this.enddateval = (DateTime)textRow[1];
                                        }
                                        else
                                        {
                                            bool isEarlierText = DateTime.Compare((DateTime)textRow[0], this.startdateval) < 0;
                                            if (isEarlierText)
                                            {
                                                this.startdateval = (DateTime)textRow[0];
                                            }
                                            bool isLaterText = DateTime.Compare((DateTime)textRow[1], this.enddateval) > 0;
                                            if (isLaterText)
                                            {
                                                this.enddateval = (DateTime)textRow[1];
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            MessageBox.Show(Config.getTrans("msgbox", "", "Error reading files, please check the installation folder for a debug file (filename: datedebug...)"), Config.getTrans("msgboxlabel", "", "Error Reading Files"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            DateTime now = DateTime.Now;
                            // The debug file goes to the start-up folder and is named by day,
                            // month, year, hour and minute, so a second failure in the same minute
                            // overwrites the first (append is false).
                            StreamWriter streamWriter = new StreamWriter(Application.StartupPath + "\\datedebug_" + now.Day.ToString() + "_" + now.Month.ToString() + "_" + now.Year.ToString() + "_" + now.Hour.ToString() + "_" + now.Minute.ToString() + ".txt", false, Encoding.Default);
                            streamWriter.WriteLine("DATE ERROR:");
                            streamWriter.WriteLine(ex.Message);
                            streamWriter.WriteLine("Full fileName: " + textPath.ToString());
                            streamWriter.WriteLine("Just fileName: " + textName.ToString());
                            streamWriter.Close();
                            streamWriter.Dispose();
                        }
                    }
                }

                // The newest current text file is added the same way as in SQL mode, with the next
                // id.
                if (dataTable.Rows.Count > 0)
                {
                    dataTable.DefaultView.Sort = "datemod DESC";
                    DataView dataView = dataTable.DefaultView;
                    dataView.Sort = "datemod DESC";
                    string fullName = dataView[0].Row[0].ToString();
                    textName = Path.GetFileName(fullName);
                    string[] nameParts = textName.Split('_');

                    if (nameParts.Length >= 13)
                    {
                        nameParts[nameParts.Length - 1] = nameParts[nameParts.Length - 1].ToLower().Replace(".txt", "");
                        int latestLines = this.TotalLines(fullName);
                        if (latestLines > 0)
                        {
                            textCount++;
                            DataRow row = fileSets.Tables[0].NewRow();
                            row[0] = new DateTime(Convert.ToInt32(nameParts[3]), Convert.ToInt32(nameParts[2]), Convert.ToInt32(nameParts[1]), Convert.ToInt32(nameParts[4]), Convert.ToInt32(nameParts[5]), Convert.ToInt32(nameParts[6]));
                            row[1] = new DateTime(Convert.ToInt32(nameParts[9]), Convert.ToInt32(nameParts[8]), Convert.ToInt32(nameParts[7]), Convert.ToInt32(nameParts[10]), Convert.ToInt32(nameParts[11]), Convert.ToInt32(nameParts[12]));
                            row[2] = latestLines;
                            row[3] = fullName;
                            row[4] = textCount;
                            if (textName.ToLower().Contains("current"))
                            {
                                row[5] = 1;
                            }
                            else
                            {
                                row[5] = 0;
                            }
                            fileSets.Tables[0].Rows.Add(row);
                            if (!result)
                            {
                                result = true;
                                this.startdateval = (DateTime)row[0];
                                this.enddateval = (DateTime)row[1];
                            }
                            else
                            {
                                if (DateTime.Compare((DateTime)row[0], this.startdateval) < 0)
                                {
                                    startdateval = (DateTime)row[0];
                                }
                                if (DateTime.Compare((DateTime)row[1], this.enddateval) > 0)
                                {
                                    this.enddateval = (DateTime)row[1];
                                }
                            }
                        }
                    }
                }
            }
            // Duplicate pass: with rows sorted by start and then end, a row with the same start as
            // the one before it and a later end marks the earlier row's id for removal. Files
            // starting at the same instant and ending 10:00 and 12:00 lose the 10:00 one; equal
            // ends keep both; three files with one start keep only the one that ends latest.
            this.fileSets.Tables[0].DefaultView.Sort = "startdate ASC, enddate ASC";
            DataView sortedView = this.fileSets.Tables[0].DefaultView;
            sortedView.Sort = "startdate ASC, enddate ASC";
            int previousId = -1;
            DateTime previousStart = new DateTime(1970, 1, 1, 0, 0, 0);
            DateTime previousEnd = new DateTime(1970, 1, 1, 0, 0, 0);
            ArrayList duplicates = new ArrayList();
            for (int k = 0; k < sortedView.Count; k++)
            {
                if (Convert.ToDateTime(sortedView[k][0]) == previousStart && Convert.ToDateTime(sortedView[k][1]) > previousEnd)
                {
                    duplicates.Add(previousId);
                }
                previousStart = Convert.ToDateTime(sortedView[k][0]);
                previousEnd = Convert.ToDateTime(sortedView[k][1]);
                previousId = Convert.ToInt32(sortedView[k][4]);
            }

            if (duplicates.Count > 0)
            {
                for (int l = 0; l < duplicates.Count; l++)
                {
                    int rowIndex = -1;
                    // rowIndex tracks the position within Rows so that the matching row can be
                    // deleted by index, and the loop breaks right after the delete, before the
                    // collection change could affect the enumeration. Rows already marked Deleted
                    // are skipped.
                    foreach (DataRow fileRow in this.fileSets.Tables[0].Rows)
                    {
                        rowIndex++;
                        if (fileRow.RowState == DataRowState.Deleted)
                        {
                            continue;
                        }
                        bool isDuplicate = Convert.ToInt32(fileRow["id"]) == Convert.ToInt32(duplicates[l]);
                        if (isDuplicate)
                        {
                            fileSets.Tables[0].Rows[rowIndex].Delete();
                            break;
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Counts the lines to end of file and returns one less, so an empty file gives -1 and a
        /// one-line file 0, and getReadings treats both as having no readings. The using block
        /// closes the reader even if reading throws.
        /// </summary>
        private int TotalLines(string filePath)
        {
            int result;
            using (StreamReader streamReader = new StreamReader(filePath))
            {
                int num = 0;
                while (streamReader.ReadLine() != null)
                {
                    num++;
                }
                result = num - 1;
            }
            return result;
        }

        /// <summary>
        /// Sets dataline's left edge and width at two pixels per day: the left edge comes from the
        /// days between the bar's first day (from datepanelval and yearval1) and startdateval, and
        /// the width from the days between startdateval and enddateval as they stand. A bar
        /// starting 1 October with data from 31 October to 10 November gives Left 60 and Width 20.
        /// </summary>
        public void getdatagaps()
        {
            DateTime now = default(DateTime);
            DateTime now2 = default(DateTime);
            switch (this.datepanelval)
            {
                case 1:
                    now = new DateTime(Convert.ToInt32(this.yearval1), 1, 1);
                    now2 = new DateTime(Convert.ToInt32(this.yearval2), 12, 31);
                    break;
                case 2:
                    now = new DateTime(Convert.ToInt32(this.yearval1), 2, 1);
                    now2 = new DateTime(Convert.ToInt32(this.yearval2), 1, 31);
                    break;
                case 3:
                    now = new DateTime(Convert.ToInt32(this.yearval1), 3, 1);
                    now2 = new DateTime(Convert.ToInt32(this.yearval2), 2, 28);
                    now2 = now2.AddDays(-1.0);
                    break;
                case 4:
                    now = new DateTime(Convert.ToInt32(this.yearval1), 4, 1);
                    now2 = new DateTime(Convert.ToInt32(this.yearval2), 3, 31);
                    break;
                case 5:
                    now = new DateTime(Convert.ToInt32(this.yearval1), 5, 1);
                    now2 = new DateTime(Convert.ToInt32(this.yearval2), 4, 30);
                    break;
                case 6:
                    now = new DateTime(Convert.ToInt32(this.yearval1), 6, 1);
                    now2 = new DateTime(Convert.ToInt32(this.yearval2), 5, 31);
                    break;
                case 7:
                    now = new DateTime(Convert.ToInt32(this.yearval1), 7, 1);
                    now2 = new DateTime(Convert.ToInt32(this.yearval2), 6, 30);
                    break;
                case 8:
                    now = new DateTime(Convert.ToInt32(this.yearval1), 8, 1);
                    now2 = new DateTime(Convert.ToInt32(this.yearval2), 7, 31);
                    break;
                case 9:
                    now = new DateTime(Convert.ToInt32(this.yearval1), 9, 1);
                    now2 = new DateTime(Convert.ToInt32(this.yearval2), 8, 31);
                    break;
                case 10:
                    now = new DateTime(Convert.ToInt32(this.yearval1), 10, 1);
                    now2 = new DateTime(Convert.ToInt32(this.yearval2), 9, 30);
                    break;
                case 11:
                    now = new DateTime(Convert.ToInt32(this.yearval1), 11, 1);
                    now2 = new DateTime(Convert.ToInt32(this.yearval2), 10, 31);
                    break;
                case 12:
                    now = new DateTime(Convert.ToInt32(this.yearval1), 12, 1);
                    now2 = new DateTime(Convert.ToInt32(this.yearval2), 11, 30);
                    break;
            }
            TimeSpan value = this.startdateval - now;
            TimeSpan value2 = this.enddateval - this.startdateval;
            // A start on or before the bar's first day leaves the left edge where it was.
            if (value.TotalDays > 0.0)
            {
                this.dataline.Left = Convert.ToInt32(value.TotalDays * 2.0);
                this.dataline.Visible = false;
            }
            else
            {
                this.dataline.Visible = false;
            }
            // A zero or negative span leaves the width unchanged.
            if (value2.TotalDays > 0.0)
            {
                this.dataline.Width = Convert.ToInt32(value2.TotalDays * 2.0);
                this.dataline.Visible = false;
                return;
            }
            this.dataline.Visible = false;
        }
		/// <summary>
		/// Turns the two slider values into dates. Steps 1–48 cover the bar's twelve months at four
		/// steps each, offsets 0–3 within a month mean days 1, 8, 16 and 24, and step 49 is the
		/// first day after the bar. The lower arrow always gives the start, so the arrows may
		/// cross. With dodates false, as during a drag, it only updates the labels and the date
		/// fields; with true it also places the selection bar and updates the day count and the
		/// file list.
		/// </summary>
		private void showRange(bool dodates)
        {
            // Skips the work when neither value has changed since the last call, unless dodates
            // forces it.
            if (this.oldstartval != this.startarrow.Value || this.oldendval != this.endarrow.Value || dodates)
            {
                this.oldstartval = this.startarrow.Value;
                this.oldendval = this.endarrow.Value;
                int lowVal = -1;
                int highVal = -1;
                // A negative value on either arrow clears the selection display instead.
                if (this.startarrow.Value > -1 && this.endarrow.Value > -1)
                {
                    Label lowLabel;
                    Label highLabel;
                    ColorSlider lowArrow;
                    ColorSlider highArrow;
                    // When the arrows cross, startarrow's value becomes the end date and the
                    // labels swap roles, so startdatelab then shows the end date.
                    if (this.startarrow.Value < this.endarrow.Value)
                    {
                        lowVal = this.startarrow.Value;
                        highVal = this.endarrow.Value;
                        lowLabel = this.startdatelab;
                        highLabel = this.enddatelab;
                        lowArrow = this.startarrow;
                        highArrow = this.endarrow;
                    }
                    else
                    {
                        lowVal = this.endarrow.Value;
                        highVal = this.startarrow.Value;
                        lowLabel = this.enddatelab;
                        highLabel = this.startdatelab;
                        lowArrow = this.endarrow;
                        highArrow = this.startarrow;
                    }
                    int startMonth = -1;
                    int startDay = -1;
                    switch (lowVal)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                            startMonth = 1;
                            break;
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                            startMonth = 2;
                            break;
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                            startMonth = 3;
                            break;
                        case 13:
                        case 14:
                        case 15:
                        case 16:
                            startMonth = 4;
                            break;
                        case 17:
                        case 18:
                        case 19:
                        case 20:
                            startMonth = 5;
                            break;
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                            startMonth = 6;
                            break;
                        case 25:
                        case 26:
                        case 27:
                        case 28:
                            startMonth = 7;
                            break;
                        case 29:
                        case 30:
                        case 31:
                        case 32:
                            startMonth = 8;
                            break;
                        case 33:
                        case 34:
                        case 35:
                        case 36:
                            startMonth = 9;
                            break;
                        case 37:
                        case 38:
                        case 39:
                        case 40:
                            startMonth = 10;
                            break;
                        case 41:
                        case 42:
                        case 43:
                        case 44:
                            startMonth = 11;
                            break;
                        case 45:
                        case 46:
                        case 47:
                        case 48:
                            startMonth = 12;
                            break;
                    }
                    // Example: lowVal 14 falls in month 4 (steps 13–16), its offset is 14 − 13 =
                    // 1, so the day is 8.
                    int offset = lowVal - (startMonth * 4 - 3);
                    switch (offset)
                    {
                        case 0:
                            startDay = 1;
                            break;
                        case 1:
                            startDay = 8;
                            break;
                        case 2:
                            startDay = 16;
                            break;
                        case 3:
                            startDay = 24;
                            break;
                    }
                    // Shifts the month from bar-relative to calendar; past December it wraps into
                    // yearval2. With datepanelval 10 (bar from October) month 4 becomes 13, which
                    // gives January of yearval2 and the label 08-01-<yearval2>.
                    startMonth += this.datepanelval - 1;
                    int startYear = this.yearval1;
                    if (startMonth > 12)
                    {
                        startMonth -= 12;
                        startYear = this.yearval2;
                    }
                    // Label format is DD-MM-YYYY with zero padding.
                    lowLabel.Text = startDay.ToString().PadLeft(2, '0') + "-" + startMonth.ToString().PadLeft(2, '0') + "-" + startYear.ToString();
                    this.startdateval = new DateTime(startYear, startMonth, startDay);
                    int endMonth = -1;
                    int endDay = -1;
                    switch (highVal)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                            endMonth = 1;
                            break;
                        case 5:
                        case 6:
                        case 7:
                        case 8:
                            endMonth = 2;
                            break;
                        case 9:
                        case 10:
                        case 11:
                        case 12:
                            endMonth = 3;
                            break;
                        case 13:
                        case 14:
                        case 15:
                        case 16:
                            endMonth = 4;
                            break;
                        case 17:
                        case 18:
                        case 19:
                        case 20:
                            endMonth = 5;
                            break;
                        case 21:
                        case 22:
                        case 23:
                        case 24:
                            endMonth = 6;
                            break;
                        case 25:
                        case 26:
                        case 27:
                        case 28:
                            endMonth = 7;
                            break;
                        case 29:
                        case 30:
                        case 31:
                        case 32:
                            endMonth = 8;
                            break;
                        case 33:
                        case 34:
                        case 35:
                        case 36:
                            endMonth = 9;
                            break;
                        case 37:
                        case 38:
                        case 39:
                        case 40:
                            endMonth = 10;
                            break;
                        case 41:
                        case 42:
                        case 43:
                        case 44:
                            endMonth = 11;
                            break;
                        case 45:
                        case 46:
                        case 47:
                        case 48:
                            endMonth = 12;
                            break;
                        // Step 49 can only come from endarrow, whose range is 2–49; it maps to
                        // month 1 with offset 49 − 1 = 48, which is read below as day 1 one year
                        // on.
                        case 49:
                            endMonth = 1;
                            break;
                    }
                    offset = highVal - (endMonth * 4 - 3);
                    switch (offset)
                    {
                        case 0:
                            endDay = 1;
                            break;
                        case 1:
                            endDay = 8;
                            break;
                        case 2:
                            endDay = 16;
                            break;
                        case 3:
                            endDay = 24;
                            break;
                        case 48:
                            endDay = 1;
                            break;
                    }
                    endMonth += this.datepanelval - 1;
                    int endYear = this.yearval1;
                    // Offset 48 keeps the shifted month and adds a year, so step 49 gives the
                    // first day of the bar's first month one year later, which is the end of the
                    // twelve-month bar; other overflows wrap the month as for the start, with
                    // yearval1 + 1 as the year. With datepanelval 10, step 49 gives
                    // 01-10-<yearval1 + 1>.
                    if (endMonth > 12 || offset == 48)
                    {
                        if (offset != 48)
                        {
                            endMonth -= 12;
                        }
                        endYear++;
                    }
                    highLabel.Text = endDay.ToString().PadLeft(2, '0') + "-" + endMonth.ToString().PadLeft(2, '0') + "-" + endYear.ToString();
                    // Centres each date label on its arrow's thumb; the end label uses value − 1
                    // because endarrow's range starts one step higher.
                    this.startdatelab.Left = ((Control)this.startarrow).Left + this.startarrow.Value * Convert.ToInt32(15 * scaleval) - this.startdatelab.Width / 2;
                    this.enddatelab.Left = ((Control)this.endarrow).Left + (this.endarrow.Value - 1) * Convert.ToInt32(15 * scaleval) - this.enddatelab.Width / 2;
                    this.enddateval = new DateTime(endYear, endMonth, endDay);
                    if (dodates)
                    {
                        if (this.startarrow.Value < this.endarrow.Value)
                        {
                            // Places the selection bar, in datepanel coordinates, across the gap
                            // between the arrows; the constant taken off is 8 scaled px when
                            // startarrow is the lower arrow and 23 when endarrow is, and the width
                            // is one step per step of gap.
                            this.selectionbar.Left = ((Control)lowArrow).Left + lowArrow.Value * Convert.ToInt32(15 * scaleval) - this.datepanel.Left - Convert.ToInt32(8 * scaleval);
                            this.selectionbar.Width = (highArrow.Value - lowArrow.Value) * Convert.ToInt32(15 * scaleval);
                        }
                        else
                        {
                            this.selectionbar.Left = ((Control)lowArrow).Left + lowArrow.Value * Convert.ToInt32(15 * scaleval) - this.datepanel.Left - Convert.ToInt32(23 * scaleval);
                            this.selectionbar.Width = (highArrow.Value - lowArrow.Value) * Convert.ToInt32(15 * scaleval);
                        }
                        if (!this.selectionbar.Visible)
                        {
                            this.selectionbar.Visible = true;
                        }
                        this.startdatelab.Visible = true;
                        this.enddatelab.Visible = true;
                        // Whole days between the two dates; steps 21 to 25 run from day 1 of one
                        // month to day 1 of the next, so 30 or 31 days.
                        TimeSpan span = this.enddateval.Subtract(this.startdateval);
                        this.dayslab.Text = span.Days.ToString() + " " + Config.getTrans("daterange", "", "DAYS");
                        // Rebuilds the list for the new window.
                        this.showresults(this.startdateval, this.enddateval);
                        return;
                    }
                }
                else
                {
                    // Negative values give zero days and hide the bar and both labels.
                    this.dayslab.Text = "0 " + Config.getTrans("daterange", "", "DAYS");
                    this.selectionbar.Visible = false;
                    this.startdatelab.Visible = false;
                    this.enddatelab.Visible = false;
                }
            }
        }
		/// <summary>
		/// Rebuilds panel1 with two clickable labels for each file in fileSets whose start day or
		/// end day, with the time dropped, falls within the window inclusive. Files are listed by
		/// latest, then start, then end, so the current file comes last. A file that starts before
		/// the window and ends after it matches neither test and is not listed. The parameters
		/// shadow the fields of the same name.
		/// </summary>
		private void showresults(DateTime startdateval, DateTime enddateval)
        {
            this.panel1.Controls.Clear();
            Label label = new Label();
            int top = 0;
            DateTime startTime = default(DateTime);
            DateTime endTime = default(DateTime);
            int count = 0;
            DataView defaultView = fileSets.Tables[0].DefaultView;
            defaultView.Sort = "latest ASC, startdate ASC, enddate ASC";
            for (int i = 0; i < defaultView.Count; i++)
            {
                DataRow dataRow = defaultView[i].Row;
                // Scrolling to the top before placing each row keeps Top values relative to the
                // content origin rather than to the scrolled view.
                this.panel1.VerticalScroll.Value = this.panel1.VerticalScroll.Minimum;
                DateTime startDay = new DateTime(Convert.ToDateTime(dataRow[0]).Year, Convert.ToDateTime(dataRow[0]).Month, Convert.ToDateTime(dataRow[0]).Day, 0, 0, 0);
                DateTime endDay = new DateTime(Convert.ToDateTime(dataRow[1]).Year, Convert.ToDateTime(dataRow[1]).Month, Convert.ToDateTime(dataRow[1]).Day, 0, 0, 0);
                int startVsFrom = DateTime.Compare(startDay, startdateval);
                int startVsTo = DateTime.Compare(startDay, enddateval);
                int endVsFrom = DateTime.Compare(endDay, startdateval);
                int endVsTo = DateTime.Compare(endDay, enddateval);
                // Both comparisons are inclusive and day-only, so a file ending at 23:00 on the
                // window's first day is still listed.
                bool inRange = (startVsFrom >= 0 && startVsTo <= 0) || (endVsFrom >= 0 && endVsTo <= 0);
                if (inRange)
                {
                    startTime = (DateTime)dataRow[0];
                    endTime = (DateTime)dataRow[1];
                    count++;
                    label = new Label();
                    // Label names carry the row id after '_', and readings_click splits the name
                    // to find the row, so both labels of a row open the same file.
                    label.Name = "rdates_" + dataRow[4].ToString();
                    label.Top = top;
                    label.Left = 0;
                    // 310 plus 120 scaled px put the dates on the left and the count on the right
                    // across the 430-px panel2.
                    label.Width = Convert.ToInt32(310.0 * scaleval);
                    // 15 px: Mono draws no text in a label lower than its font's line (14 px
                    // at 9 pt), where Windows clipped it.
                    label.Height = Convert.ToInt32(15.0 * scaleval);
                    label.AutoSize = false;
                    label.TextAlign = ContentAlignment.TopLeft;
                    label.ForeColor = Config.getColour();
                    label.Text = string.Concat(new string[]
                    {
                        startTime.ToShortDateString(),
                        " ",
                        startTime.ToLongTimeString(),
                        " - ",
                        endTime.ToShortDateString(),
                        " ",
                        endTime.ToLongTimeString()
                    });
                    label.Click += readings_click;
                    label.Cursor = Cursors.Hand;
                    this.panel1.Controls.Add(label);
                    label = new Label();
                    label.Name = "readings_" + dataRow[4].ToString();
                    label.Top = top;
                    label.Left = Convert.ToInt32(310.0 * scaleval);
                    label.Width = Convert.ToInt32(120.0 * scaleval);
                    label.Height = Convert.ToInt32(15.0 * scaleval);
                    label.AutoSize = false;
                    label.ForeColor = Config.getColour();
                    label.TextAlign = ContentAlignment.TopRight;
                    // noreads holds the reading count in SQL mode and the line count less one in
                    // text mode.
                    label.Text = dataRow[2].ToString() + " " + Config.getTrans("daterange", "", "READINGS");
                    label.Click += readings_click;
                    label.Cursor = Cursors.Hand;
                    this.panel1.Controls.Add(label);
                    // Rows are 14 scaled px apart, so a label overlaps the next row by 1 px.
                    top += Convert.ToInt32(14.0 * scaleval);
                }
            }
            this.panel1.Visible = true;
            // Scrolls to the bottom so that the last rows listed are in view, then syncs the
            // custom scrollbar.
            this.panel1.VerticalScroll.Value = this.panel1.VerticalScroll.Maximum;
            this.refreshScroll();
            this.noreadings.Visible = false;
            this.noreadings.Text = "";
            label1.Visible = true;
        }

        /// <summary>
        /// Finds the fileSets row by the id in the clicked label's name and opens that file in the
        /// graph program in the Graph folder under the start-up path. SQL mode first exports the
        /// .sdf file through sqlBits.createCSV, waits for the program to exit with diffpanel shown
        /// over the form, and then deletes the CSV. Text mode passes the .txt path and returns at
        /// once. The path is quoted so a name with spaces stays one argument; when
        /// Config.softwarename differs from the default name, a second argument follows, either a
        /// fixed token or the software name itself.
        /// </summary>
        private void readings_click(object sender, EventArgs e)
        {
            Label label = (Label)sender;
            int fileId = 0;
            fileId = Convert.ToInt32(label.Name.Split(new char[]
			{
				'_'
			})[1]);
            foreach (DataRow dataRow in this.fileSets.Tables[0].Rows)
            {
                bool isMatch = fileId == (int)dataRow[4];
                if (isMatch)
                {
                    // Nothing is launched unless globalclass.net35() reports true; the user gets a
                    // message instead.
                    bool hasNet35 = globalclass.net35();
                    if (hasNet35)
                    {
                        bool useSQL = globalclass.useSQL;
                        if (useSQL)
                        {
                            string csvPath = sqlBits.createCSV(dataRow[3].ToString());
                            // An empty path from createCSV means the export failed.
                            bool hasCsv = csvPath != "";
                            if (hasCsv)
                            {
                                Process process = new Process();
                                process.StartInfo.FileName = Application.StartupPath + "\\Graph\\SytaVanGraph.exe";
                                process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                                bool isOtherProduct = Config.softwarename != "WiFi Sensor Software";
                                if (isOtherProduct)
                                {
                                    bool isWirelessSetup = Config.softwarename == "Wireless Setup";
                                    if (isWirelessSetup)
                                    {
                                        process.StartInfo.Arguments = "\"" + csvPath + "\" " + "BrariTo";
                                    }
                                    else
                                    {
                                        process.StartInfo.Arguments = "\"" + csvPath + "\" " + Config.softwarename;
                                    }
                                }
                                else
                                {
                                    process.StartInfo.Arguments = "\"" + csvPath + "\"";
                                }
                                this.diffpanel.Visible = true;
                                // Refresh paints diffpanel before WaitForExit blocks the UI
                                // thread, which then stays blocked until the graph program closes.
                                this.Refresh();
                                process.Start();
                                process.WaitForExit();
                                try
                                {
                                    // A failed delete is ignored and leaves the CSV in place.
                                    File.Delete(csvPath);
                                }
                                catch
                                {
                                }
                                this.diffpanel.Visible = false;
                            }
                            else
                            {
                                MessageBox.Show(Config.getTrans("msgbox", "", "Error loading data, please restart and try again"), Config.getTrans("msgboxlabel", "", "Error"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            }
                        }
                        else
                        {
                            bool isOtherProduct = Config.softwarename != "WiFi Sensor Software";
                            if (isOtherProduct)
                            {
                                bool isWirelessSetup = Config.softwarename == "Wireless Setup";
                                if (isWirelessSetup)
                                {
                                    Process.Start(Application.StartupPath + "\\Graph\\SytaVanGraph.exe", "\"" + dataRow[3].ToString() + "\" " + "BrariTo");
                                }
                                else
                                {
                                    Process.Start(Application.StartupPath + "\\Graph\\SytaVanGraph.exe", "\"" + dataRow[3].ToString() + "\" " + Config.softwarename);
                                }
                            }
                            else
                            {
                                Process.Start(Application.StartupPath + "\\Graph\\SytaVanGraph.exe", "\"" + dataRow[3].ToString() + "\"");
                            }
                        }
                    }
                    else
                    {
                        MessageBox.Show(Config.getTrans("msgbox", "", "You do not have .net Framework 3.5 installed, please install this to view the graph"), Config.getTrans("msgboxlabel", "", "Missing Framework"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    // Ids are unique, so the first match ends the search.
                    break;
                }
            }
            Cursor = Cursors.Default;
        }
        
        /// <summary>
        /// After the form is first shown, calls Unfreeze(true) on the parent's ff if it is set,
        /// then clears that reference so the call is made only once.
        /// </summary>
        private void daterange_Shown(object sender, EventArgs e)
        {
            if (this.m_parent.ff != null)
            {
                this.m_parent.ff.Unfreeze(true);
                this.m_parent.ff = null;
            }
        }

        /// <summary>
        /// Shifts the bar one month later: datepanelval steps forward, wrapping from 12 to 1 with
        /// both years advanced, and the matching bar image and year label widths are set (60 scaled
        /// px per month of the first year, the rest for yearlab2 after a 1-px gap). Both arrows
        /// move back four steps, one month, so they keep their dates where they can; near the left
        /// edge they clamp to 1 and 2 instead. Each value change also raises ValueChanged, and
        /// getdatagaps and showRange(true) then redraw for the new bar.
        /// </summary>
        private void monthup_Click(object sender, EventArgs e)
        {
            this.datepanelval++;
            if (this.datepanelval == 13)
            {
                this.datepanelval = 1;
                this.yearval1++;
                this.yearval2++;
            }
            switch (this.datepanelval)
            {
                case 1:
                    if (globalclass.isFrench)
                    {
                        this.datepanel.BackgroundImage = Resources.datebar_fr;
                    }
                    else
                    {
                        this.datepanel.BackgroundImage = Resources.datebar;
                    }
                    yearlab.Width = Convert.ToInt32(720 * scaleval);
                    yearlab2.Left = yearlab.Right + 1;
                    yearlab2.Width = 0;
                    break;
                case 2:
                    if (globalclass.isFrench)
                    {
                        this.datepanel.BackgroundImage = Resources.datebar2_fr;
                    }
                    else
                    {
                        this.datepanel.BackgroundImage = Resources.datebar2;
                    }
                    yearlab.Width = Convert.ToInt32(660 * scaleval);
                    yearlab2.Left = yearlab.Right + 1;
                    yearlab2.Width = Convert.ToInt32(59 * scaleval);
                    break;
                case 3:
                    if (globalclass.isFrench)
                    {
                        this.datepanel.BackgroundImage = Resources.datebar3_fr;
                    }
                    else
                    {
                        this.datepanel.BackgroundImage = Resources.datebar3;
                    }
                    yearlab.Width = Convert.ToInt32(600 * scaleval);
                    yearlab2.Left = yearlab.Right + 1;
                    yearlab2.Width = Convert.ToInt32(119 * scaleval);
                    break;
                case 4:
                    if (globalclass.isFrench)
                    {
                        this.datepanel.BackgroundImage = Resources.datebar4_fr;
                    }
                    else
                    {
                        this.datepanel.BackgroundImage = Resources.datebar4;
                    }
                    yearlab.Width = Convert.ToInt32(540 * scaleval);
                    yearlab2.Left = yearlab.Right + 1;
                    yearlab2.Width = Convert.ToInt32(179 * scaleval);
                    break;
                case 5:
                    if (globalclass.isFrench)
                    {
                        this.datepanel.BackgroundImage = Resources.datebar5_fr;
                    }
                    else
                    {
                        this.datepanel.BackgroundImage = Resources.datebar5;
                    }
                    yearlab.Width = Convert.ToInt32(480 * scaleval);
                    yearlab2.Left = yearlab.Right + 1;
                    yearlab2.Width = Convert.ToInt32(239 * scaleval);
                    break;
                case 6:
                    if (globalclass.isFrench)
                    {
                        this.datepanel.BackgroundImage = Resources.datebar6_fr;
                    }
                    else
                    {
                        this.datepanel.BackgroundImage = Resources.datebar6;
                    }
                    yearlab.Width = Convert.ToInt32(420 * scaleval);
                    yearlab2.Left = yearlab.Right + 1;
                    yearlab2.Width = Convert.ToInt32(299 * scaleval);
                    break;
                case 7:
                    if (globalclass.isFrench)
                    {
                        this.datepanel.BackgroundImage = Resources.datebar7_fr;
                    }
                    else
                    {
                        this.datepanel.BackgroundImage = Resources.datebar7;
                    }
                    yearlab.Width = Convert.ToInt32(360 * scaleval);
                    yearlab2.Left = yearlab.Right + 1;
                    yearlab2.Width = Convert.ToInt32(359 * scaleval);
                    break;
                case 8:
                    if (globalclass.isFrench)
                    {
                        this.datepanel.BackgroundImage = Resources.datebar8_fr;
                    }
                    else
                    {
                        this.datepanel.BackgroundImage = Resources.datebar8;
                    }
                    yearlab.Width = Convert.ToInt32(300 * scaleval);
                    yearlab2.Left = yearlab.Right + 1;
                    yearlab2.Width = Convert.ToInt32(419 * scaleval);
                    break;
                case 9:
                    if (globalclass.isFrench)
                    {
                        this.datepanel.BackgroundImage = Resources.datebar9_fr;
                    }
                    else
                    {
                        this.datepanel.BackgroundImage = Resources.datebar9;
                    }
                    yearlab.Width = Convert.ToInt32(240 * scaleval);
                    yearlab2.Left = yearlab.Right + 1;
                    yearlab2.Width = Convert.ToInt32(479 * scaleval);
                    break;
                case 10:
                    if (globalclass.isFrench)
                    {
                        this.datepanel.BackgroundImage = Resources.datebar10_fr;
                    }
                    else
                    {
                        this.datepanel.BackgroundImage = Resources.datebar10;
                    }
                    yearlab.Width = Convert.ToInt32(180 * scaleval);
                    yearlab2.Left = yearlab.Right + 1;
                    yearlab2.Width = Convert.ToInt32(539 * scaleval);
                    break;
                case 11:
                    if (globalclass.isFrench)
                    {
                        this.datepanel.BackgroundImage = Resources.datebar11_fr;
                    }
                    else
                    {
                        this.datepanel.BackgroundImage = Resources.datebar11;
                    }
                    yearlab.Width = Convert.ToInt32(120 * scaleval);
                    yearlab2.Left = yearlab.Right + 1;
                    yearlab2.Width = Convert.ToInt32(599 * scaleval);
                    break;
                case 12:
                    if (globalclass.isFrench)
                    {
                        this.datepanel.BackgroundImage = Resources.datebar12_fr;
                    }
                    else
                    {
                        this.datepanel.BackgroundImage = Resources.datebar12;
                    }
                    yearlab.Width = Convert.ToInt32(60 * scaleval);
                    yearlab2.Left = yearlab.Right + 1;
                    yearlab2.Width = Convert.ToInt32(659 * scaleval);
                    break;
            }
            this.yearlab.Text = this.yearval1.ToString();
            this.yearlab2.Text = this.yearval2.ToString();
            // Example: an endarrow at 6 or below goes to 2, while one at 10 becomes 6 and keeps
            // its date, since every step now stands one month later.
            if (this.endarrow.Value <= 6)
            {
                this.endarrow.Value = 2;
            }
            else
            {
                this.endarrow.Value -= 4;
            }
            if (this.startarrow.Value <= 4)
            {
                this.startarrow.Value = 1;
            }
            else
            {
                this.startarrow.Value -= 4;
            }
            this.getdatagaps();
            this.showRange(true);
        }

        /// <summary>
        /// Mirror of monthup: the bar moves one month earlier, wrapping from 1 to 12 with both
        /// years moved back, and the arrows move four steps right, clamped to 48 near the right
        /// end.
        /// </summary>
        private void monthdown_Click(object sender, EventArgs e)
        {
            this.datepanelval--;
            if (this.datepanelval == 0)
            {
                this.datepanelval = 12;
                this.yearval1--;
                this.yearval2--;
            }
            switch (this.datepanelval)
            {
                case 1:
                    if (globalclass.isFrench)
                    {
                        this.datepanel.BackgroundImage = Resources.datebar_fr;
                    }
                    else
                    {
                        this.datepanel.BackgroundImage = Resources.datebar;
                    }
                    yearlab.Width = Convert.ToInt32(720 * scaleval);
                    yearlab2.Left = yearlab.Right + 1;
                    yearlab2.Width = 0;
                    break;
                case 2:
                    if (globalclass.isFrench)
                    {
                        this.datepanel.BackgroundImage = Resources.datebar2_fr;
                    }
                    else
                    {
                        this.datepanel.BackgroundImage = Resources.datebar2;
                    }
                    yearlab.Width = Convert.ToInt32(660 * scaleval);
                    yearlab2.Left = yearlab.Right + 1;
                    yearlab2.Width = Convert.ToInt32(59 * scaleval);
                    break;
                case 3:
                    if (globalclass.isFrench)
                    {
                        this.datepanel.BackgroundImage = Resources.datebar3_fr;
                    }
                    else
                    {
                        this.datepanel.BackgroundImage = Resources.datebar3;
                    }
                    yearlab.Width = Convert.ToInt32(600 * scaleval);
                    yearlab2.Left = yearlab.Right + 1;
                    yearlab2.Width = Convert.ToInt32(119 * scaleval);
                    break;
                case 4:
                    if (globalclass.isFrench)
                    {
                        this.datepanel.BackgroundImage = Resources.datebar4_fr;
                    }
                    else
                    {
                        this.datepanel.BackgroundImage = Resources.datebar4;
                    }
                    yearlab.Width = Convert.ToInt32(540 * scaleval);
                    yearlab2.Left = yearlab.Right + 1;
                    yearlab2.Width = Convert.ToInt32(179 * scaleval);
                    break;
                case 5:
                    if (globalclass.isFrench)
                    {
                        this.datepanel.BackgroundImage = Resources.datebar5_fr;
                    }
                    else
                    {
                        this.datepanel.BackgroundImage = Resources.datebar5;
                    }
                    yearlab.Width = Convert.ToInt32(480 * scaleval);
                    yearlab2.Left = yearlab.Right + 1;
                    yearlab2.Width = Convert.ToInt32(239 * scaleval);
                    break;
                case 6:
                    if (globalclass.isFrench)
                    {
                        this.datepanel.BackgroundImage = Resources.datebar6_fr;
                    }
                    else
                    {
                        this.datepanel.BackgroundImage = Resources.datebar6;
                    }
                    yearlab.Width = Convert.ToInt32(420 * scaleval);
                    yearlab2.Left = yearlab.Right + 1;
                    yearlab2.Width = Convert.ToInt32(299 * scaleval);
                    break;
                case 7:
                    if (globalclass.isFrench)
                    {
                        this.datepanel.BackgroundImage = Resources.datebar7_fr;
                    }
                    else
                    {
                        this.datepanel.BackgroundImage = Resources.datebar7;
                    }
                    yearlab.Width = Convert.ToInt32(360 * scaleval);
                    yearlab2.Left = yearlab.Right + 1;
                    yearlab2.Width = Convert.ToInt32(359 * scaleval);
                    break;
                case 8:
                    if (globalclass.isFrench)
                    {
                        this.datepanel.BackgroundImage = Resources.datebar8_fr;
                    }
                    else
                    {
                        this.datepanel.BackgroundImage = Resources.datebar8;
                    }
                    yearlab.Width = Convert.ToInt32(300 * scaleval);
                    yearlab2.Left = yearlab.Right + 1;
                    yearlab2.Width = Convert.ToInt32(419 * scaleval);
                    break;
                case 9:
                    if (globalclass.isFrench)
                    {
                        this.datepanel.BackgroundImage = Resources.datebar9_fr;
                    }
                    else
                    {
                        this.datepanel.BackgroundImage = Resources.datebar9;
                    }
                    yearlab.Width = Convert.ToInt32(240 * scaleval);
                    yearlab2.Left = yearlab.Right + 1;
                    yearlab2.Width = Convert.ToInt32(479 * scaleval);
                    break;
                case 10:
                    if (globalclass.isFrench)
                    {
                        this.datepanel.BackgroundImage = Resources.datebar10_fr;
                    }
                    else
                    {
                        this.datepanel.BackgroundImage = Resources.datebar10;
                    }
                    yearlab.Width = Convert.ToInt32(180 * scaleval);
                    yearlab2.Left = yearlab.Right + 1;
                    yearlab2.Width = Convert.ToInt32(539 * scaleval);
                    break;
                case 11:
                    if (globalclass.isFrench)
                    {
                        this.datepanel.BackgroundImage = Resources.datebar11_fr;
                    }
                    else
                    {
                        this.datepanel.BackgroundImage = Resources.datebar11;
                    }
                    yearlab.Width = Convert.ToInt32(120 * scaleval);
                    yearlab2.Left = yearlab.Right + 1;
                    yearlab2.Width = Convert.ToInt32(599 * scaleval);
                    break;
                case 12:
                    if (globalclass.isFrench)
                    {
                        this.datepanel.BackgroundImage = Resources.datebar12_fr;
                    }
                    else
                    {
                        this.datepanel.BackgroundImage = Resources.datebar12;
                    }
                    yearlab.Width = Convert.ToInt32(60 * scaleval);
                    yearlab2.Left = yearlab.Right + 1;
                    yearlab2.Width = Convert.ToInt32(659 * scaleval);
                    break;
            }
            this.yearlab.Text = this.yearval1.ToString();
            this.yearlab2.Text = this.yearval2.ToString();
            // endarrow clamps at 48 rather than at its maximum of 49, so after this shift it never
            // sits on the end-of-bar step.
            if (this.endarrow.Value >= 45)
            {
                this.endarrow.Value = 48;
            }
            else
            {
                this.endarrow.Value += 4;
            }
            if (this.startarrow.Value >= 45)
            {
                this.startarrow.Value = 48;
            }
            else
            {
                this.startarrow.Value += 4;
            }
            this.getdatagaps();
            this.showRange(true);
        }

        private void pictureBox5_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Converts Celsius to Fahrenheit rounded to one decimal; 21.5 gives 1.8 × 21.5 + 32 =
        /// 70.7.
        /// </summary>
        public static double ctof(double c)
        {
            double d = 1.8 * c + 32.0;
            d = Math.Round(d, 1);
            return Math.Round(d, 1);
        }

        /// <summary>
        /// Handles ValueChanged for both sliders. Outside a drag, such as a keyboard or code
        /// change, it hides the selection bar and calls showRange(true), which shows the bar again
        /// in its new place; during a drag it only updates the date labels.
        /// </summary>
        private void endarrow_ValueChanged(object sender, EventArgs e)
        {
            if (!this.ignoreit)
            {
                if (!this.mouseDownVal)
                {
                    this.selectionbar.Visible = false;
                    this.showRange(true);
                    return;
                }
                this.showRange(false);
            }
        }

        /// <summary>
        /// Shared MouseUp for both sliders: ends the drag and redraws in full, so the list is
        /// rebuilt only once, on release.
        /// </summary>
        private void startarrow_MouseUp(object sender, MouseEventArgs e)
        {
            this.mouseDownVal = false;
            this.showRange(true);
        }

        /// <summary>
        /// Shared MouseDown for both sliders: marks the drag and hides the selection bar until
        /// release.
        /// </summary>
        private void endarrow_MouseDown(object sender, MouseEventArgs e)
        {
            this.mouseDownVal = true;
            this.selectionbar.Visible = false;
        }

        /// <summary>
        /// Shows the pressed image, paints it with Refresh and waits 200 ms on the UI thread so the
        /// press is visible before the parent's hidedaterange is called; the normal image is put
        /// back afterwards. backbutlab, which covers the button, is wired to this handler as well.
        /// </summary>
        private void backbut_Click(object sender, EventArgs e)
        {
            this.backbut.BackgroundImage = Resources.new_back2_on;
            this.Refresh();
            System.Threading.Thread.Sleep(200);
            this.m_parent.hidedaterange();
            this.backbut.BackgroundImage = Resources.new_back2;
        }

        private void noreadings_Click(object sender, EventArgs e)
        {
            this.pictureBox5_Click(null, null);
        }

        /// <summary>
        /// Disposes the designer's component container when disposing; base.Dispose then handles
        /// the form and its child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout at 800 × 489: datepanel is 720 px wide at x 40, with endarrow (range
        /// 2–49) above it and startarrow (range 1–48) below, both 720 px wide so each of the 48
        /// steps is 15 px. Both sliders share the ValueChanged, MouseDown and MouseUp handlers, and
        /// the Back label and panel share backbut_Click. panel1 scrolls inside panel2 with
        /// customScrollbar1 beside it, while diffpanel, tempon, humidon, dewon, dataline and
        /// selectionbar all start hidden.
        /// </summary>
        private void InitializeComponent()
        {
        	System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(daterange));
        	this.label2 = new System.Windows.Forms.Label();
        	this.startdatelab = new System.Windows.Forms.Label();
        	this.yearlab = new System.Windows.Forms.Label();
        	this.yearlab2 = new System.Windows.Forms.Label();
        	this.dayslab = new System.Windows.Forms.Label();
        	this.tempon = new System.Windows.Forms.CheckBox();
        	this.humidon = new System.Windows.Forms.CheckBox();
        	this.dewon = new System.Windows.Forms.CheckBox();
        	this.enddatelab = new System.Windows.Forms.Label();
        	this.endarrow = new MB.Controls.ColorSlider();
        	this.startarrow = new MB.Controls.ColorSlider();
        	this.monthdown = new System.Windows.Forms.PictureBox();
        	this.monthup = new System.Windows.Forms.PictureBox();
        	this.datepanel = new System.Windows.Forms.Panel();
        	this.dataline = new System.Windows.Forms.Label();
        	this.selectionbar = new System.Windows.Forms.PictureBox();
        	this.panel1 = new System.Windows.Forms.Panel();
        	this.noreadings = new System.Windows.Forms.Label();
        	this.label1 = new System.Windows.Forms.Label();
        	this.customScrollbar1 = new CustomControls.CustomScrollbar();
        	this.panel2 = new System.Windows.Forms.Panel();
        	this.diffpanel = new BlueActivity.Controls.AlphaGradientPanel();
        	this.colorWithAlpha1 = new BlueActivity.Controls.ColorWithAlpha();
        	this.label3 = new System.Windows.Forms.Label();
        	this.backbutlab = new System.Windows.Forms.Label();
        	this.backbut = new System.Windows.Forms.Panel();
        	((System.ComponentModel.ISupportInitialize)(this.monthdown)).BeginInit();
        	((System.ComponentModel.ISupportInitialize)(this.monthup)).BeginInit();
        	this.datepanel.SuspendLayout();
        	((System.ComponentModel.ISupportInitialize)(this.selectionbar)).BeginInit();
        	this.panel2.SuspendLayout();
        	this.diffpanel.SuspendLayout();
        	this.backbut.SuspendLayout();
        	this.SuspendLayout();
        	// 
        	// label2
        	// 
        	this.label2.BackColor = System.Drawing.Color.Transparent;
        	this.label2.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.label2.ForeColor = System.Drawing.Color.White;
        	this.label2.Location = new System.Drawing.Point(37, 85);
        	this.label2.Name = "label2";
        	this.label2.Size = new System.Drawing.Size(514, 21);
        	this.label2.TabIndex = 79;
        	this.label2.Text = "Select the period to be displayed on the graph(s):";
        	// 
        	// startdatelab
        	// 
        	this.startdatelab.AutoSize = true;
        	this.startdatelab.BackColor = System.Drawing.Color.Transparent;
        	this.startdatelab.Font = new System.Drawing.Font("Franklin Gothic Medium", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.startdatelab.ForeColor = System.Drawing.Color.White;
        	this.startdatelab.Location = new System.Drawing.Point(291, 285);
        	this.startdatelab.Name = "startdatelab";
        	this.startdatelab.Size = new System.Drawing.Size(70, 16);
        	this.startdatelab.TabIndex = 178;
        	this.startdatelab.Text = "21-03-2011";
        	// 
        	// yearlab
        	// 
        	this.yearlab.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(198)))), ((int)(((byte)(63)))));
        	this.yearlab.Font = new System.Drawing.Font("Franklin Gothic Medium", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.yearlab.Location = new System.Drawing.Point(40, 148);
        	this.yearlab.Name = "yearlab";
        	this.yearlab.Size = new System.Drawing.Size(358, 16);
        	this.yearlab.TabIndex = 180;
        	this.yearlab.Text = "2010";
        	this.yearlab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        	// 
        	// yearlab2
        	// 
        	this.yearlab2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(195)))), ((int)(((byte)(181)))), ((int)(((byte)(155)))));
        	this.yearlab2.Font = new System.Drawing.Font("Franklin Gothic Medium", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.yearlab2.Location = new System.Drawing.Point(399, 148);
        	this.yearlab2.Name = "yearlab2";
        	this.yearlab2.Size = new System.Drawing.Size(361, 16);
        	this.yearlab2.TabIndex = 181;
        	this.yearlab2.Text = "2011";
        	this.yearlab2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        	// 
        	// dayslab
        	// 
        	this.dayslab.BackColor = System.Drawing.Color.Transparent;
        	this.dayslab.Font = new System.Drawing.Font("Franklin Gothic Medium", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.dayslab.ForeColor = System.Drawing.Color.White;
        	this.dayslab.Location = new System.Drawing.Point(630, 304);
        	this.dayslab.Name = "dayslab";
        	this.dayslab.Size = new System.Drawing.Size(130, 16);
        	this.dayslab.TabIndex = 184;
        	this.dayslab.Text = "21-03-2011";
        	this.dayslab.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        	// 
        	// tempon
        	// 
        	this.tempon.AutoSize = true;
        	this.tempon.Checked = true;
        	this.tempon.CheckState = System.Windows.Forms.CheckState.Checked;
        	this.tempon.Location = new System.Drawing.Point(735, 67);
        	this.tempon.Name = "tempon";
        	this.tempon.Size = new System.Drawing.Size(15, 14);
        	this.tempon.TabIndex = 188;
        	this.tempon.UseVisualStyleBackColor = true;
        	this.tempon.Visible = false;
        	// 
        	// humidon
        	// 
        	this.humidon.AutoSize = true;
        	this.humidon.Checked = true;
        	this.humidon.CheckState = System.Windows.Forms.CheckState.Checked;
        	this.humidon.Location = new System.Drawing.Point(735, 47);
        	this.humidon.Name = "humidon";
        	this.humidon.Size = new System.Drawing.Size(15, 14);
        	this.humidon.TabIndex = 189;
        	this.humidon.UseVisualStyleBackColor = true;
        	this.humidon.Visible = false;
        	// 
        	// dewon
        	// 
        	this.dewon.AutoSize = true;
        	this.dewon.Checked = true;
        	this.dewon.CheckState = System.Windows.Forms.CheckState.Checked;
        	this.dewon.Location = new System.Drawing.Point(735, 27);
        	this.dewon.Name = "dewon";
        	this.dewon.Size = new System.Drawing.Size(15, 14);
        	this.dewon.TabIndex = 190;
        	this.dewon.UseVisualStyleBackColor = true;
        	this.dewon.Visible = false;
        	// 
        	// enddatelab
        	// 
        	this.enddatelab.AutoSize = true;
        	this.enddatelab.BackColor = System.Drawing.Color.Transparent;
        	this.enddatelab.Font = new System.Drawing.Font("Franklin Gothic Medium", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.enddatelab.ForeColor = System.Drawing.Color.White;
        	this.enddatelab.Location = new System.Drawing.Point(291, 179);
        	this.enddatelab.Name = "enddatelab";
        	this.enddatelab.Size = new System.Drawing.Size(70, 16);
        	this.enddatelab.TabIndex = 191;
        	this.enddatelab.Text = "21-03-2011";
        	// 
        	// endarrow
        	// 
        	this.endarrow.BackColor = System.Drawing.Color.Transparent;
        	this.endarrow.BarInnerColor = System.Drawing.Color.Transparent;
        	this.endarrow.BarOuterColor = System.Drawing.Color.Transparent;
        	this.endarrow.BarPenColor = System.Drawing.Color.Transparent;
        	this.endarrow.BorderRoundRectSize = new System.Drawing.Size(8, 8);
        	this.endarrow.DrawFocusRectangle = false;
        	this.endarrow.ElapsedInnerColor = System.Drawing.Color.Transparent;
        	this.endarrow.ElapsedOuterColor = System.Drawing.Color.Transparent;
        	this.endarrow.LargeChange = 5;
        	this.endarrow.Location = new System.Drawing.Point(47, 198);
        	this.endarrow.Maximum = 49;
        	this.endarrow.Minimum = 2;
        	this.endarrow.MouseEffects = false;
        	this.endarrow.Name = "endarrow";
        	this.endarrow.Size = new System.Drawing.Size(720, 17);
        	this.endarrow.SmallChange = 1;
        	this.endarrow.TabIndex = 192;
        	this.endarrow.ThumbInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(198)))), ((int)(((byte)(63)))));
        	this.endarrow.ThumbOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(198)))), ((int)(((byte)(63)))));
        	this.endarrow.ThumbPenColor = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(198)))), ((int)(((byte)(63)))));
        	this.endarrow.ThumbRoundRectSize = new System.Drawing.Size(1, 1);
        	this.endarrow.Value = 20;
        	this.endarrow.ValueChanged += new System.EventHandler(this.endarrow_ValueChanged);
        	this.endarrow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endarrow_MouseDown);
        	this.endarrow.MouseUp += new System.Windows.Forms.MouseEventHandler(this.startarrow_MouseUp);
        	// 
        	// startarrow
        	// 
        	this.startarrow.BackColor = System.Drawing.Color.Transparent;
        	this.startarrow.BarInnerColor = System.Drawing.Color.Transparent;
        	this.startarrow.BarOuterColor = System.Drawing.Color.Transparent;
        	this.startarrow.BarPenColor = System.Drawing.Color.Transparent;
        	this.startarrow.BorderRoundRectSize = new System.Drawing.Size(8, 8);
        	this.startarrow.DrawFocusRectangle = false;
        	this.startarrow.ElapsedInnerColor = System.Drawing.Color.Transparent;
        	this.startarrow.ElapsedOuterColor = System.Drawing.Color.Transparent;
        	this.startarrow.LargeChange = 5;
        	this.startarrow.Location = new System.Drawing.Point(34, 265);
        	this.startarrow.Maximum = 48;
        	this.startarrow.Minimum = 1;
        	this.startarrow.MouseEffects = false;
        	this.startarrow.Name = "startarrow";
        	this.startarrow.Size = new System.Drawing.Size(720, 17);
        	this.startarrow.SmallChange = 1;
        	this.startarrow.TabIndex = 193;
        	this.startarrow.ThumbInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(198)))), ((int)(((byte)(63)))));
        	this.startarrow.ThumbOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(198)))), ((int)(((byte)(63)))));
        	this.startarrow.ThumbPenColor = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(198)))), ((int)(((byte)(63)))));
        	this.startarrow.ThumbRoundRectSize = new System.Drawing.Size(1, 1);
        	this.startarrow.Value = 20;
        	this.startarrow.ValueChanged += new System.EventHandler(this.endarrow_ValueChanged);
        	this.startarrow.MouseDown += new System.Windows.Forms.MouseEventHandler(this.endarrow_MouseDown);
        	this.startarrow.MouseUp += new System.Windows.Forms.MouseEventHandler(this.startarrow_MouseUp);
        	// 
        	// monthdown
        	// 
        	this.monthdown.BackColor = System.Drawing.Color.Transparent;
        	this.monthdown.Cursor = System.Windows.Forms.Cursors.Hand;
        	this.monthdown.Image = global::WiFi_TH.Properties.Resources.leftarrow;
        	this.monthdown.Location = new System.Drawing.Point(24, 225);
        	this.monthdown.Name = "monthdown";
        	this.monthdown.Size = new System.Drawing.Size(14, 30);
        	this.monthdown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        	this.monthdown.TabIndex = 183;
        	this.monthdown.TabStop = false;
        	this.monthdown.Click += new System.EventHandler(this.monthdown_Click);
        	// 
        	// monthup
        	// 
        	this.monthup.BackColor = System.Drawing.Color.Transparent;
        	this.monthup.Cursor = System.Windows.Forms.Cursors.Hand;
        	this.monthup.Image = global::WiFi_TH.Properties.Resources.rightarrow;
        	this.monthup.Location = new System.Drawing.Point(762, 225);
        	this.monthup.Name = "monthup";
        	this.monthup.Size = new System.Drawing.Size(14, 30);
        	this.monthup.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        	this.monthup.TabIndex = 182;
        	this.monthup.TabStop = false;
        	this.monthup.Click += new System.EventHandler(this.monthup_Click);
        	// 
        	// datepanel
        	// 
        	this.datepanel.BackgroundImage = global::WiFi_TH.Properties.Resources.datebar;
        	this.datepanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        	this.datepanel.Controls.Add(this.dataline);
        	this.datepanel.Controls.Add(this.selectionbar);
        	this.datepanel.Location = new System.Drawing.Point(40, 215);
        	this.datepanel.Name = "datepanel";
        	this.datepanel.Size = new System.Drawing.Size(720, 50);
        	this.datepanel.TabIndex = 81;
        	// 
        	// dataline
        	// 
        	this.dataline.BackColor = System.Drawing.Color.Transparent;
        	this.dataline.ForeColor = System.Drawing.Color.Red;
        	this.dataline.Location = new System.Drawing.Point(0, 25);
        	this.dataline.Name = "dataline";
        	this.dataline.Size = new System.Drawing.Size(100, 1);
        	this.dataline.TabIndex = 1;
        	this.dataline.Visible = false;
        	// 
        	// selectionbar
        	// 
        	this.selectionbar.BackColor = System.Drawing.Color.Transparent;
        	this.selectionbar.Image = global::WiFi_TH.Properties.Resources.greenblob;
        	this.selectionbar.Location = new System.Drawing.Point(1, 1);
        	this.selectionbar.Name = "selectionbar";
        	this.selectionbar.Size = new System.Drawing.Size(12, 48);
        	this.selectionbar.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        	this.selectionbar.TabIndex = 0;
        	this.selectionbar.TabStop = false;
        	this.selectionbar.Visible = false;
        	// 
        	// panel1
        	// 
        	this.panel1.AutoScroll = true;
        	this.panel1.BackColor = System.Drawing.Color.Transparent;
        	this.panel1.Font = new System.Drawing.Font("Franklin Gothic Medium", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.panel1.Location = new System.Drawing.Point(0, 0);
        	this.panel1.Name = "panel1";
        	this.panel1.Size = new System.Drawing.Size(450, 111);
        	this.panel1.TabIndex = 195;
        	// 
        	// noreadings
        	// 
        	this.noreadings.BackColor = System.Drawing.Color.Transparent;
        	this.noreadings.Font = new System.Drawing.Font("Franklin Gothic Medium", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.noreadings.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(142)))), ((int)(((byte)(198)))), ((int)(((byte)(63)))));
        	this.noreadings.Location = new System.Drawing.Point(630, 327);
        	this.noreadings.Name = "noreadings";
        	this.noreadings.Size = new System.Drawing.Size(130, 16);
        	this.noreadings.TabIndex = 196;
        	this.noreadings.Text = "21-03-2011";
        	this.noreadings.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        	this.noreadings.Visible = false;
        	this.noreadings.Click += new System.EventHandler(this.noreadings_Click);
        	// 
        	// label1
        	// 
        	this.label1.BackColor = System.Drawing.Color.Transparent;
        	this.label1.Font = new System.Drawing.Font("Franklin Gothic Medium", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.label1.ForeColor = System.Drawing.Color.White;
        	this.label1.Location = new System.Drawing.Point(328, 304);
        	this.label1.Name = "label1";
        	this.label1.Size = new System.Drawing.Size(174, 16);
        	this.label1.TabIndex = 197;
        	this.label1.Text = "Click on row to view graph";
        	this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        	this.label1.Visible = false;
        	// 
        	// customScrollbar1
        	// 
        	this.customScrollbar1.ChannelColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
        	this.customScrollbar1.DownArrowImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.DownArrowImage")));
        	this.customScrollbar1.LargeChange = 10;
        	this.customScrollbar1.Location = new System.Drawing.Point(758, 323);
        	this.customScrollbar1.Maximum = 100;
        	this.customScrollbar1.Minimum = 0;
        	this.customScrollbar1.MinimumSize = new System.Drawing.Size(19, 92);
        	this.customScrollbar1.Name = "customScrollbar1";
        	this.customScrollbar1.Size = new System.Drawing.Size(19, 111);
        	this.customScrollbar1.SmallChange = 1;
        	this.customScrollbar1.TabIndex = 198;
        	this.customScrollbar1.ThumbBottomImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.ThumbBottomImage")));
        	this.customScrollbar1.ThumbBottomSpanImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.ThumbBottomSpanImage")));
        	this.customScrollbar1.ThumbMiddleImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.ThumbMiddleImage")));
        	this.customScrollbar1.ThumbTopImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.ThumbTopImage")));
        	this.customScrollbar1.ThumbTopSpanImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.ThumbTopSpanImage")));
        	this.customScrollbar1.UpArrowImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.UpArrowImage")));
        	this.customScrollbar1.Value = 0;
        	this.customScrollbar1.Scroll += new System.EventHandler(this.customScrollbar1_Scroll);
        	// 
        	// panel2
        	// 
        	this.panel2.BackColor = System.Drawing.Color.Transparent;
        	this.panel2.Controls.Add(this.panel1);
        	this.panel2.Location = new System.Drawing.Point(326, 323);
        	this.panel2.Name = "panel2";
        	this.panel2.Size = new System.Drawing.Size(430, 111);
        	this.panel2.TabIndex = 199;
        	// 
        	// diffpanel
        	// 
        	this.diffpanel.BackColor = System.Drawing.Color.Transparent;
        	this.diffpanel.Border = true;
        	this.diffpanel.BorderColor = System.Drawing.Color.Black;
        	this.diffpanel.Colors.Add(this.colorWithAlpha1);
        	this.diffpanel.ContentPadding = new System.Windows.Forms.Padding(0);
        	this.diffpanel.Controls.Add(this.label3);
        	this.diffpanel.CornerRadius = 10;
        	this.diffpanel.Corners = ((BlueActivity.Controls.Corner)((((BlueActivity.Controls.Corner.TopLeft | BlueActivity.Controls.Corner.TopRight) 
        	            | BlueActivity.Controls.Corner.BottomLeft) 
        	            | BlueActivity.Controls.Corner.BottomRight)));
        	this.diffpanel.Gradient = false;
        	this.diffpanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
        	this.diffpanel.GradientOffset = 1F;
        	this.diffpanel.GradientSize = new System.Drawing.Size(0, 0);
        	this.diffpanel.GradientWrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
        	this.diffpanel.Grayscale = false;
        	this.diffpanel.Image = null;
        	this.diffpanel.ImageAlpha = 50;
        	this.diffpanel.ImagePadding = new System.Windows.Forms.Padding(5);
        	this.diffpanel.ImagePosition = BlueActivity.Controls.ImagePosition.Center;
        	this.diffpanel.ImageSize = new System.Drawing.Size(48, 48);
        	this.diffpanel.Location = new System.Drawing.Point(101, 109);
        	this.diffpanel.Name = "diffpanel";
        	this.diffpanel.Rounded = true;
        	this.diffpanel.Size = new System.Drawing.Size(599, 86);
        	this.diffpanel.TabIndex = 200;
        	this.diffpanel.Visible = false;
        	// 
        	// colorWithAlpha1
        	// 
        	this.colorWithAlpha1.Alpha = 200;
        	this.colorWithAlpha1.Color = System.Drawing.Color.White;
        	this.colorWithAlpha1.Parent = this.diffpanel;
        	// 
        	// label3
        	// 
        	this.label3.AutoSize = true;
        	this.label3.Font = new System.Drawing.Font("Franklin Gothic Medium", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        	this.label3.Location = new System.Drawing.Point(140, 21);
        	this.label3.Name = "label3";
        	this.label3.Size = new System.Drawing.Size(318, 48);
        	this.label3.TabIndex = 0;
        	this.label3.Text = "To continue using the software please\r\nclose the graph tool";
        	this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        	// 
        	// backbutlab
        	// 
        	this.backbutlab.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
        	            | System.Windows.Forms.AnchorStyles.Left) 
        	            | System.Windows.Forms.AnchorStyles.Right)));
        	this.backbutlab.Cursor = System.Windows.Forms.Cursors.Hand;
        	this.backbutlab.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.25F);
        	this.backbutlab.ForeColor = System.Drawing.Color.White;
        	this.backbutlab.Location = new System.Drawing.Point(0, 0);
        	this.backbutlab.Name = "backbutlab";
        	this.backbutlab.Size = new System.Drawing.Size(92, 30);
        	this.backbutlab.TabIndex = 1;
        	this.backbutlab.Text = "Back";
        	this.backbutlab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        	this.backbutlab.Click += new System.EventHandler(this.backbut_Click);

        	// 
        	// backbut
        	// 
        	this.backbut.BackColor = System.Drawing.Color.Transparent;
        	this.backbut.BackgroundImage = global::WiFi_TH.Properties.Resources.new_back2;
        	this.backbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        	this.backbut.Controls.Add(this.backbutlab);
        	this.backbut.Location = new System.Drawing.Point(685, 441);
        	this.backbut.Name = "backbut";
        	this.backbut.Size = new System.Drawing.Size(92, 30);
        	this.backbut.TabIndex = 201;
        	this.backbut.Click += new System.EventHandler(this.backbut_Click);
        	// 
        	// daterange
        	// 
        	this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        	this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
        	this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        	this.ClientSize = new System.Drawing.Size(800, 489);
        	this.ControlBox = false;
        	this.Controls.Add(this.backbut);
        	this.Controls.Add(this.diffpanel);
        	this.Controls.Add(this.customScrollbar1);
        	this.Controls.Add(this.panel2);
        	this.Controls.Add(this.label1);
        	this.Controls.Add(this.noreadings);
        	this.Controls.Add(this.startarrow);
        	this.Controls.Add(this.endarrow);
        	this.Controls.Add(this.enddatelab);
        	this.Controls.Add(this.dewon);
        	this.Controls.Add(this.humidon);
        	this.Controls.Add(this.tempon);
        	this.Controls.Add(this.dayslab);
        	this.Controls.Add(this.monthdown);
        	this.Controls.Add(this.monthup);
        	this.Controls.Add(this.yearlab2);
        	this.Controls.Add(this.yearlab);
        	this.Controls.Add(this.startdatelab);
        	this.Controls.Add(this.datepanel);
        	this.Controls.Add(this.label2);
        	this.DoubleBuffered = true;
        	this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        	this.MaximizeBox = false;
        	this.MinimizeBox = false;
        	this.Name = "daterange";
        	this.ShowIcon = false;
        	this.ShowInTaskbar = false;
        	this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        	this.Text = "Form1";
        	this.Load += new System.EventHandler(this.daterange_Load);
        	this.Shown += new System.EventHandler(this.daterange_Shown);
        	((System.ComponentModel.ISupportInitialize)(this.monthdown)).EndInit();
        	((System.ComponentModel.ISupportInitialize)(this.monthup)).EndInit();
        	this.datepanel.ResumeLayout(false);
        	((System.ComponentModel.ISupportInitialize)(this.selectionbar)).EndInit();
        	this.panel2.ResumeLayout(false);
        	this.diffpanel.ResumeLayout(false);
        	this.diffpanel.PerformLayout();
        	this.backbut.ResumeLayout(false);
        	this.ResumeLayout(false);
        	this.PerformLayout();
        }
    }
}
