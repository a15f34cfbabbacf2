using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace WiFi_TH
{
    /// <summary>
    /// The sensor list page: fields, constructor, designer layout and Load. The tiles themselves are
    /// built at run time by populatesensors (sensorlist.populate.cs) inside innerPanel.
    /// </summary>
    public partial class sensorlist : Form
    {
        private outerwin m_parent;
        private System.ComponentModel.IContainer components = null;

        // Sensor numbers (sensors.sensorno) of the selected tiles; 0 marks a free slot.
        private int[] selectsensor = new int[0];
        private DataSet ds = new DataSet();
        // "sensorno,connect text" pairs kept across a layout change (sensorlist.layout.cs).
        private ArrayList cons = new ArrayList();
        private Color gr;
        private Color rd;
        private bool gotdata;
        private bool stopped;
        private bool ctrldown;
        private bool shownr;
        private int norows;
        private int maxso;
        private string archiveDelPath = "";
        private bool archiveDelData;
        private System.Media.SoundPlayer simpleSound = new System.Media.SoundPlayer();
        private Random random = new Random();

        private Panel innerPanel;
        private CustomControls.CustomScrollbar customScrollbar1;
        private ContextMenuStrip contextMenuStrip1;
        private ContextMenuStrip contextMenuStrip2;
        private ToolStripMenuItem moveUpToolStripMenuItem;
        private ToolStripMenuItem moveDownToolStripMenuItem;
        private ToolStripMenuItem moveTopToolStripMenuItem;
        private ToolStripMenuItem moveBottomToolStripMenuItem;
        private ToolStripMenuItem sortByNameToolStripMenuItem;
        private ToolStripMenuItem sortByMACAddressToolStripMenuItem;
        private ToolStripMenuItem resetAlarmToolStripMenuItem;
        private ToolStripMenuItem deleteReadingsaToolStripMenuItem;
        private ToolStripMenuItem deleteSensorToolStripMenuItem;
        private ToolStripMenuItem moreInfoToolStripMenuItem;
        private Timer readtimer;
        private Timer nextreadtimer;
        private Timer delsensortimer;
        private Timer resetTimer;
        private Timer batterytimer;
        private Timer delreadtimer;
        private Timer timer1;
        private ToolTip toolTip1;
        private CheckBox all;
        private CheckBox mute;
        private PictureBox selall;
        private PictureBox muteicon;
        private PictureBox gridviewoff;
        private PictureBox normalviewoff;
        private PictureBox listviewoff;
        private PictureBox pictureBox1;
        private Panel nextoff;
        private Label closelabel;
        private Label label3;
        private Label label2;
        private Label label10;
        private Label selalllabel;
        private Label mutelabel;
        private Label label9;
        private Label label13;
        private Label label14;
        private Label batch;
        private Label batfl;
        private Panel normalheadings;
        private Panel listhead;
        private Panel buttonpanel;
        private Button button1;

        public sensorlist(outerwin outr)
        {
            InitializeComponent();
            m_parent = outr;
            this.BackgroundImage = new Bitmap(Properties.Resources.backgroundbig);
            this.BackgroundImageLayout = ImageLayout.Stretch;
            gr = Config.getColour();
            rd = Color.Red;
        }

        /// <summary>Only used to vary a tile's build (sensorlist.populate.cs); the value is not kept.</summary>
        private int GetRandomInt(int min, int max)
        {
            return random.Next(min, max);
        }

        private void sensorlist_Load(object sender, EventArgs e)
        {
            label3.Text = Config.sensorname.ToUpper() + "S";
            selall.Image = Config.getImg("radio_off");
            mute_CheckedChanged(null, null);
            // The saved layout (databits) decides which layout buttons and headings show.
            gridviewoff.Visible = globalclass.sensorview != "grid";
            listviewoff.Visible = globalclass.sensorview != "list";
            normalviewoff.Visible = globalclass.sensorview != "normal";
            normalheadings.Visible = globalclass.sensorview != "grid";
            listhead.Visible = globalclass.sensorview != "grid";
            label9.Visible = globalclass.sensorview == "normal";
            label13.Visible = globalclass.sensorview == "list";
            label14.Visible = globalclass.sensorview == "list";
            // The tiles, the scrollbar and readtimer as resetTimer sets them up after a change.
            resetTimer_Tick(null, null);
            batterytimer.Enabled = true;
        }

        private Label textlabel(string name, string text, int x, int y, int w, int h, Control parent)
        {
            Label l = new Label();
            l.Name = name;
            l.Text = text;
            l.AutoSize = false;
            l.BackColor = Color.Transparent;
            l.ForeColor = Color.White;
            l.Font = new Font("Franklin Gothic Medium", 9.75F);
            l.TextAlign = ContentAlignment.MiddleLeft;
            l.SetBounds(x, y, w, h);
            parent.Controls.Add(l);
            return l;
        }

        private PictureBox iconbox(string name, Image img, int x, int y, int w, int h, Control parent)
        {
            PictureBox p = new PictureBox();
            p.Name = name;
            p.Image = img;
            p.SizeMode = PictureBoxSizeMode.StretchImage;
            p.BackColor = Color.Transparent;
            p.Cursor = Cursors.Hand;
            p.SetBounds(x, y, w, h);
            parent.Controls.Add(p);
            return p;
        }

        private ToolStripMenuItem menuitem(string name, string text, EventHandler click)
        {
            ToolStripMenuItem m = new ToolStripMenuItem(Config.getTrans("sensorlist", "", text));
            m.Name = name;
            m.Click += click;
            return m;
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();

            // title; a right-click on it toggles the raw next-reading countdown (shownr)
            this.label3 = textlabel("label3", "SENSORS", 20, 15, 400, 35, this);
            this.label3.Font = new Font("Franklin Gothic Medium", 18F);
            this.label3.ForeColor = Config.getColour();
            this.label3.MouseDown += new MouseEventHandler(this.label3_MouseDown);

            // layout buttons
            this.normalviewoff = iconbox("normalviewoff", Properties.Resources.normalview, 650, 20, 32, 32, this);
            this.normalviewoff.Click += new EventHandler(this.normalviewoff_Click);
            this.listviewoff = iconbox("listviewoff", Properties.Resources.listview, 690, 20, 32, 32, this);
            this.listviewoff.Click += new EventHandler(this.listviewoff_Click);
            this.gridviewoff = iconbox("gridviewoff", Properties.Resources.gridview, 730, 20, 32, 32, this);
            this.gridviewoff.Click += new EventHandler(this.gridviewoff_Click);

            // select all (all holds the state, selall shows it)
            this.all = new CheckBox();
            this.all.Name = "all";
            this.all.Visible = false;
            this.Controls.Add(this.all);
            this.selall = iconbox("selall", null, 41, 66, 13, 13, this);
            this.selall.Click += new EventHandler(this.selall_Click);
            this.selalllabel = textlabel("selalllabel", Config.getTrans("sensorlist", "", "Select All"), 60, 60, 100, 25, this);
            this.selalllabel.Click += new EventHandler(this.selall_Click);

            // column headings of the row layouts: normalheadings over the columns both share, listhead
            // from the status column on, where the list layout puts its reading instead (sensorlist.populate.cs)
            this.normalheadings = new Panel();
            this.normalheadings.Name = "normalheadings";
            this.normalheadings.BackColor = Color.Transparent;
            this.normalheadings.SetBounds(175, 60, 270, 25);
            this.Controls.Add(this.normalheadings);
            textlabel("signalhead", Config.getTrans("sensorlist", "", "Signal"), 0, 0, 80, 25, this.normalheadings);
            textlabel("batteryhead", Config.getTrans("sensorlist", "", "Battery"), 95, 0, 80, 25, this.normalheadings);
            textlabel("alarmhead", Config.getTrans("sensorlist", "", "Alarm"), 180, 0, 80, 25, this.normalheadings);
            this.listhead = new Panel();
            this.listhead.Name = "listhead";
            this.listhead.BackColor = Color.Transparent;
            this.listhead.SetBounds(462, 60, 318, 25);
            this.Controls.Add(this.listhead);
            Label statushead = textlabel("statushead", Config.getTrans("sensorlist", "", "Status"), 0, 0, 100, 25, this.listhead);
            statushead.TextAlign = ContentAlignment.MiddleCenter;
            this.label9 = textlabel("label9", Config.getTrans("sensorlist", "", "Reading"), 138, 0, 90, 25, this.listhead);
            // Status shows with Reading, in the normal layout only.
            this.label9.VisibleChanged += delegate { statushead.Visible = this.label9.Visible; };
            this.label13 = textlabel("label13", Config.getTrans("sensorlist", "", "Temp"), 3, 0, 68, 25, this.listhead);
            this.label13.TextAlign = ContentAlignment.MiddleCenter;
            this.label14 = textlabel("label14", Config.getTrans("sensorlist", "", "Humidity"), 91, 0, 68, 25, this.listhead);
            this.label14.TextAlign = ContentAlignment.MiddleCenter;

            // the tiles
            this.innerPanel = new Panel();
            this.innerPanel.Name = "innerPanel";
            this.innerPanel.BackColor = Color.Transparent;
            this.innerPanel.AutoScroll = true;
            this.innerPanel.SetBounds(23, 88, 754, 340);
            this.Controls.Add(this.innerPanel);
            this.customScrollbar1 = new CustomControls.CustomScrollbar();
            this.customScrollbar1.Name = "customScrollbar1";
            this.customScrollbar1.ChannelColor = Color.FromArgb(61, 59, 60);
            this.customScrollbar1.UpArrowImage = Config.getImg("scuparrow");
            this.customScrollbar1.DownArrowImage = Config.getImg("scdownarrow");
            this.customScrollbar1.ThumbMiddleImage = Config.getImg("scthumbbutsmall");
            this.customScrollbar1.SetBounds(779, 88, 15, 340);
            this.customScrollbar1.Scroll += new EventHandler(this.customScrollbar1_Scroll);
            this.Controls.Add(this.customScrollbar1);

            // buttons along the bottom
            this.buttonpanel = new Panel();
            this.buttonpanel.Name = "buttonpanel";
            this.buttonpanel.BackColor = Color.Transparent;
            this.buttonpanel.SetBounds(20, 436, 660, 40);
            this.Controls.Add(this.buttonpanel);
            this.label10 = textlabel("label10", Config.getTrans("sensorlist", "", "Graph"), 0, 5, 80, 30, this.buttonpanel);
            this.label10.Image = Properties.Resources.graph;
            this.label10.Cursor = Cursors.Hand;
            this.label10.Click += new EventHandler(this.label10_Click);
            this.label2 = textlabel("label2", Config.getTrans("sensorlist", "", "Configure"), 90, 5, 90, 30, this.buttonpanel);
            this.label2.Cursor = Cursors.Hand;
            this.label2.Click += new EventHandler(this.label2_Click);
            this.pictureBox1 = iconbox("pictureBox1", Properties.Resources.properties, 195, 5, 30, 30, this.buttonpanel);
            this.pictureBox1.Click += new EventHandler(this.pictureBox1_Click);
            this.muteicon = iconbox("muteicon", null, 245, 5, 30, 30, this.buttonpanel);
            this.muteicon.Click += new EventHandler(this.muteicon_Click);
            this.muteicon.MouseEnter += new EventHandler(this.muteicon_MouseEnter);
            this.mutelabel = textlabel("mutelabel", Config.getTrans("sensorlist", "", "Mute Alarm"), 280, 5, 110, 30, this.buttonpanel);
            this.mutelabel.Click += new EventHandler(this.muteicon_Click);
            this.mute = new CheckBox();
            this.mute.Name = "mute";
            this.mute.Visible = false;
            this.mute.CheckedChanged += new EventHandler(this.mute_CheckedChanged);
            this.buttonpanel.Controls.Add(this.mute);
            this.button1 = new Button();
            this.button1.Name = "button1";
            this.button1.Text = Config.getTrans("sensorlist", "", "Restart Listener");
            this.button1.ForeColor = Color.White;
            this.button1.FlatStyle = FlatStyle.Flat;
            this.button1.SetBounds(400, 5, 130, 30);
            this.button1.Click += new EventHandler(this.button1_Click);
            this.buttonpanel.Controls.Add(this.button1);

            // Close
            this.nextoff = new Panel();
            this.nextoff.Name = "nextoff";
            this.nextoff.BackColor = Color.Transparent;
            this.nextoff.BackgroundImage = Properties.Resources.new_back2;
            this.nextoff.BackgroundImageLayout = ImageLayout.Stretch;
            this.nextoff.SetBounds(691, 442, 92, 30);
            this.nextoff.Click += new EventHandler(this.closeoff_Click);
            this.Controls.Add(this.nextoff);
            this.closelabel = textlabel("closelabel", Config.getTrans("sensorlist", "", "Close"), 0, 0, 92, 30, this.nextoff);
            this.closelabel.TextAlign = ContentAlignment.MiddleCenter;
            this.closelabel.Cursor = Cursors.Hand;
            this.closelabel.Click += new EventHandler(this.closeoff_Click);

            // counters of the battery/alarm blinking (batterytimer_Tick)
            this.batch = textlabel("batch", "", 0, 0, 1, 1, this);
            this.batch.Visible = false;
            this.batfl = textlabel("batfl", "", 0, 0, 1, 1, this);
            this.batfl.Visible = false;

            // context menus: contextMenuStrip1 for sensors, contextMenuStrip2 for alert modules
            this.moveUpToolStripMenuItem = menuitem("moveUpToolStripMenuItem", "Move Up", this.moveUpToolStripMenuItem_Click);
            this.moveDownToolStripMenuItem = menuitem("moveDownToolStripMenuItem", "Move Down", this.moveDownToolStripMenuItem_Click);
            this.moveTopToolStripMenuItem = menuitem("moveTopToolStripMenuItem", "Move To Top", this.moveTopToolStripMenuItem_Click);
            this.moveBottomToolStripMenuItem = menuitem("moveBottomToolStripMenuItem", "Move To Bottom", this.moveBottomToolStripMenuItem_Click);
            this.sortByNameToolStripMenuItem = menuitem("sortByNameToolStripMenuItem", "Sort By Name", this.sortByNameToolStripMenuItem_Click);
            this.sortByMACAddressToolStripMenuItem = menuitem("sortByMACAddressToolStripMenuItem", "Sort By MAC Address", this.sortByMACAddressToolStripMenuItem_Click);
            this.resetAlarmToolStripMenuItem = menuitem("resetAlarmToolStripMenuItem", "Reset Alarm", this.resetAlarmToolStripMenuItem_Click);
            this.deleteReadingsaToolStripMenuItem = menuitem("deleteReadingsaToolStripMenuItem", "Delete Readings", this.deleteReadingsaToolStripMenuItem_Click);
            this.deleteSensorToolStripMenuItem = menuitem("deleteSensorToolStripMenuItem", "Delete Sensor", this.deleteSensorToolStripMenuItem_Click);
            this.moreInfoToolStripMenuItem = menuitem("moreInfoToolStripMenuItem", "More Info", this.moreInfoToolStripMenuItem_Click);
            this.contextMenuStrip1 = new ContextMenuStrip(this.components);
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            this.contextMenuStrip1.Items.AddRange(new ToolStripItem[] {
                this.moveUpToolStripMenuItem, this.moveDownToolStripMenuItem, this.moveTopToolStripMenuItem,
                this.moveBottomToolStripMenuItem, this.sortByNameToolStripMenuItem, this.sortByMACAddressToolStripMenuItem,
                this.resetAlarmToolStripMenuItem, this.deleteReadingsaToolStripMenuItem, this.deleteSensorToolStripMenuItem,
                this.moreInfoToolStripMenuItem });
            // Alert modules store no readings: the same actions, without Delete Readings.
            this.contextMenuStrip2 = new ContextMenuStrip(this.components);
            this.contextMenuStrip2.Name = "contextMenuStrip2";
            this.contextMenuStrip2.Items.AddRange(new ToolStripItem[] {
                menuitem("moveUpToolStripMenuItem2", "Move Up", this.moveUpToolStripMenuItem_Click),
                menuitem("moveDownToolStripMenuItem2", "Move Down", this.moveDownToolStripMenuItem_Click),
                menuitem("moveTopToolStripMenuItem2", "Move To Top", this.moveTopToolStripMenuItem_Click),
                menuitem("moveBottomToolStripMenuItem2", "Move To Bottom", this.moveBottomToolStripMenuItem_Click),
                menuitem("sortByNameToolStripMenuItem2", "Sort By Name", this.sortByNameToolStripMenuItem_Click),
                menuitem("sortByMACAddressToolStripMenuItem2", "Sort By MAC Address", this.sortByMACAddressToolStripMenuItem_Click),
                menuitem("resetAlarmToolStripMenuItem2", "Mute Alarm", this.resetAlarmToolStripMenuItem_Click),
                menuitem("deleteSensorToolStripMenuItem2", "Delete Sensor", this.deleteSensorToolStripMenuItem_Click),
                menuitem("moreInfoToolStripMenuItem2", "More Info", this.moreInfoToolStripMenuItem_Click) });

            // timers
            this.readtimer = new Timer(this.components);
            this.readtimer.Interval = 2000;
            this.readtimer.Tick += new EventHandler(this.readtimer_Tick);
            this.nextreadtimer = new Timer(this.components);
            this.nextreadtimer.Interval = 1000;
            this.nextreadtimer.Tick += new EventHandler(this.nextreadtimer_Tick);
            this.batterytimer = new Timer(this.components);
            this.batterytimer.Interval = 1000;
            this.batterytimer.Tick += new EventHandler(this.batterytimer_Tick);
            this.delsensortimer = new Timer(this.components);
            this.delsensortimer.Interval = 100;
            this.delsensortimer.Tick += new EventHandler(this.delsensortimer_Tick);
            this.resetTimer = new Timer(this.components);
            this.resetTimer.Interval = 100;
            this.resetTimer.Tick += new EventHandler(this.resetTimer_Tick);
            this.delreadtimer = new Timer(this.components);
            this.delreadtimer.Interval = 100;
            this.delreadtimer.Tick += new EventHandler(this.delreadtimer_Tick);
            this.timer1 = new Timer(this.components);
            this.timer1.Interval = 1000;
            this.timer1.Tick += new EventHandler(this.timer1_Tick);
            this.toolTip1 = new ToolTip(this.components);

            // the page
            this.AutoScaleMode = AutoScaleMode.None;
            this.BackColor = Color.FromArgb(65, 65, 65);
            this.ClientSize = new Size(800, 489);
            this.ControlBox = false;
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "sensorlist";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "sensorlist";
            this.Load += new EventHandler(this.sensorlist_Load);
            this.Shown += new EventHandler(this.sensorlist_Shown);
            this.FormClosing += new FormClosingEventHandler(this.sensorlist_FormClosing);
            this.KeyDown += new KeyEventHandler(this.sensorlist_KeyDown);
            this.KeyUp += new KeyEventHandler(this.sensorlist_KeyUp);
            this.ResumeLayout(false);
        }
    }
}
