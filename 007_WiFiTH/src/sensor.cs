using System;
using System.Drawing;
using System.Windows.Forms;

namespace WiFi_TH
{
    /// <summary>
    /// The enlarged view of one sensor's tile (sensorlist.handlers.cs sensor_Click): an MDI child over the
    /// list, whose BackgroundImage the list sets to a greyed snapshot of itself. It draws the large
    /// tile art for the sensor's type, unit and alarm state in the middle and shows the reading in
    /// the labels "temp", "tempremain", "humid", "sensorname" and "tempunit" ("1" = °C), which the
    /// list fills and a timer keeps in step with the tile, showing just the labels the tile shows. A
    /// click closes it.
    /// </summary>
    public class sensor : Form
    {
        private sensorlist m_list;
        private outerwin m_parent;
        private int m_sensorno;
        private Image art;
        private Rectangle artrect;
        private Label temp, tempremain, humid, sensorname, tempunit, closelabel;
        private Timer refreshtimer;

        public sensor(sensorlist list, int sensorno, outerwin outr)
        {
            m_list = list;
            m_sensorno = sensorno;
            m_parent = outr;
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.ShowIcon = false;
            this.ControlBox = false;
            this.StartPosition = FormStartPosition.Manual;
            this.BackColor = Color.FromArgb(45, 45, 45);
            this.BackgroundImageLayout = ImageLayout.None;
            this.DoubleBuffered = true;
            this.Name = "sensor";
            this.Text = "sensor";

            sensorname = label("sensorname", new Font("Franklin Gothic Medium", 16F), ContentAlignment.MiddleCenter);
            temp = label("temp", new Font("WIFI-TH-LCD", 54F), ContentAlignment.MiddleRight);
            tempremain = label("tempremain", new Font("WIFI-TH-LCD", 28F), ContentAlignment.BottomLeft);
            humid = label("humid", new Font("WIFI-TH-LCD", 32F), ContentAlignment.MiddleCenter);
            tempunit = label("tempunit", this.Font, ContentAlignment.MiddleCenter);
            tempunit.Visible = false;
            tempunit.TextChanged += new EventHandler(delegate { pickart(); });
            closelabel = label("closelabel", new Font("Franklin Gothic Medium", 10F), ContentAlignment.MiddleCenter);
            closelabel.Text = Config.getTrans("sensorlist", "", "Close");
            closelabel.Cursor = Cursors.Hand;

            foreach (Control c in this.Controls) c.Click += new EventHandler(sensor_Click);
            this.Click += new EventHandler(sensor_Click);
            this.Shown += new EventHandler(sensor_Shown);
            this.Resize += new EventHandler(delegate { place(); });
            this.FormClosed += new FormClosedEventHandler(sensor_FormClosed);

            refreshtimer = new Timer();
            refreshtimer.Interval = 1000;
            refreshtimer.Tick += new EventHandler(refreshtimer_Tick);
        }

        private Label label(string name, Font font, ContentAlignment align)
        {
            Label l = new Label();
            l.Name = name;
            l.AutoSize = false;
            l.UseMnemonic = false;
            l.BackColor = Color.Transparent;
            l.ForeColor = Color.White;
            l.Font = font;
            l.TextAlign = align;
            this.Controls.Add(l);
            return l;
        }

        /// <summary>The tile art is 300 x 300 in the middle; the labels sit on it.</summary>
        private void place()
        {
            artrect = new Rectangle((ClientSize.Width - 300) / 2, (ClientSize.Height - 300) / 2, 300, 300);
            sensorname.SetBounds(artrect.Left, artrect.Top + 20, 300, 40);
            temp.SetBounds(artrect.Left, artrect.Top + 80, 190, 100);
            tempremain.SetBounds(artrect.Left + 190, artrect.Top + 80, 90, 85);
            humid.SetBounds(artrect.Left, artrect.Top + 190, 300, 60);
            closelabel.SetBounds(artrect.Right - 80, artrect.Bottom + 5, 80, 25);
            Invalidate();
        }

        private Control tilecontrol(string prefix)
        {
            Control[] found = m_list.Controls.Find(prefix + m_sensorno, true);
            return found.Length > 0 ? found[0] : null;
        }

        /// <summary>The label shows what the tile's label shows: its text, and only while that is visible.</summary>
        private void showas(Label l, string prefix)
        {
            Control c = tilecontrol(prefix);
            if (c == null) return;
            l.Text = c.Text;
            l.Visible = c.Visible;
        }

        /// <summary>sensor_lrg_[f_][alarm_]&lt;type&gt;, as the tiles name their sensor_small_/sensor_med_ art.</summary>
        private void pickart()
        {
            string type = (tilecontrol("sensortype_")?.Text ?? "").ToLower().Replace("el-wifi-", "").Replace("+", "plus");
            string alarm = tilecontrol("alarm_")?.Text == Config.getTrans("moreinfo", "", "On") ? "alarm_" : "";
            string unit = tempunit.Text == "1" ? "" : "f_";
            art = (Image)Properties.Resources.ResourceManager.GetObject("sensor_lrg_" + unit + alarm + type);
            if (art == null) art = (Image)Properties.Resources.ResourceManager.GetObject("sensor_big_" + unit + alarm.TrimEnd('_'));
            if (art == null) art = Properties.Resources.sensor_big;
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (art != null) e.Graphics.DrawImage(art, artrect);
            using (Pen p = new Pen(Config.getColour(), 2)) e.Graphics.DrawRectangle(p, artrect);
        }

        private void refreshtimer_Tick(object sender, EventArgs e)
        {
            showas(temp, "sensortemp_");
            showas(tempremain, "sensortempremain_");
            showas(humid, "sensorhumid_");
            showas(sensorname, "sensorname_");
            pickart();
        }

        private void sensor_Shown(object sender, EventArgs e)
        {
            // The list sizes this view from outerwin's border widths; where those read 0 (Mono
            // without a window manager) it would overhang the MDI client, so it takes the client's size.
            if (MdiParent != null)
                foreach (Control c in MdiParent.Controls)
                    if (c is MdiClient) Size = c.ClientSize;
            place();
            refreshtimer_Tick(null, null);
            if (m_parent.ff != null)
            {
                m_parent.ff.Unfreeze(true);
                m_parent.ff = null;
            }
            m_parent.Cursor = Cursors.Default;
            refreshtimer.Enabled = true;
        }

        private void sensor_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void sensor_FormClosed(object sender, FormClosedEventArgs e)
        {
            refreshtimer.Enabled = false;
            refreshtimer.Dispose();
            // The snapshot holds its temp file open until it is disposed.
            if (BackgroundImage != null) BackgroundImage.Dispose();
            BackgroundImage = null;
        }
    }
}
