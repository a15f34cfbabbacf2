using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace WiFi_TH
{
    /// <summary>
    /// The main window: an MDI container whose client area holds the 800 x 489 pages (each an MDI
    /// child at 0,0 inside the 2-pixel client border). Pages move on only by calling the show* and
    /// hide* members here. The pages of the flow in progress are kept in order, so Back shows the
    /// page before, as it was left; the home page sits under them all.
    /// </summary>
    public partial class outerwin : Form
    {
        /// <summary>
        /// The snapshot the current page left on this window; the next page's Shown handler
        /// releases it.
        /// </summary>
        public FormFreezer ff;

        public serialportform sport;
        public NewUDPListener listener;
        public home homepage;
        /// <summary>The pages of the flow in progress, the one showing last.</summary>
        public List<Form> pages = new List<Form>();
        /// <summary>The sensor list when it is open; the WiFi settings flow returns to it.</summary>
        public Form existing;
        private bool shuttingdown;

        /// <summary>The main database, in the program's folder.</summary>
        public static string dbfile = "wifith.mdb";

        public outerwin()
        {
            // Brand values the pages read (Config is 003's class).
            Config.softwarename = "WiFi Sensor Software";
            Config.sensorname = "sensor";
            Config.sensortitlename = "Sensor";
            Config.imgprefix = "";
            Config.skipsections = "";
            Config.redval = -1;
            Config.backredval = 65;
            Config.backgreenval = 65;
            Config.backblueval = 65;
            Config.selbackredval = 90;
            Config.selbackgreenval = 90;
            Config.selbackblueval = 90;
            Config.sampleperiod = 60;
            Config.nosamples = 1;
            Config.getSensorNames(Application.StartupPath);

            globalclass.checknum = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            globalclass.isFrench = CultureInfo.CurrentCulture.TwoLetterISOLanguageName == "fr";
            globalclass.temppath = Path.Combine(Path.GetTempPath(), Config.softwarename);
            // The data folder the sensor list and the date-range page list (an installation makes it).
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Config.softwarename));
            new databits().loadconfig();

            // The translation database beside the program; with its table empty every text stays as written.
            globalclass.lanconn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=|DataDirectory|\\translation.mdb");
            globalclass.lanconn.Open();
            // |DataDirectory| is the program's folder.
            globalclass.dbconn = new OleDbConnection("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=|DataDirectory|\\" + dbfile);
            globalclass.dbconn.Open();

            this.IsMdiContainer = true;
            this.ClientSize = new Size(804, 493);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.BackColor = Config.getBGColour();
            this.Text = Config.softwarename;
            this.Icon = Config.getIcon();
            this.Name = "outerwin";
            this.Load += new EventHandler(outerwin_Load);
            this.FormClosing += new FormClosingEventHandler(outerwin_FormClosing);
        }

        private void outerwin_Load(object sender, EventArgs e)
        {
            measure();
            // One hidden serial form serves every page; its handles must exist for BeginInvoke.
            sport = new serialportform(this);
            IntPtr h = sport.Handle;
            foreach (Control c in sport.Controls) h = c.Handle;
            startlistener();
            starttcp();
            homepage = new home(this);
            homepage.MdiParent = this;
            homepage.Location = new Point(0, 0);
            homepage.Show();
        }

        /// <summary>
        /// bwidth and tbar place dialogs over a page: the page's client origin on screen is
        /// Left + bwidth + 2, Top + tbar + 2.
        /// </summary>
        private void measure()
        {
            Point p = PointToScreen(new Point(0, 0));
            globalclass.bwidth = p.X - Left;
            globalclass.tbar = p.Y - Top;
        }

        protected override void OnMove(EventArgs e)
        {
            base.OnMove(e);
            if (IsHandleCreated) measure();
        }

        /// <summary>The listener is a hidden form; its Load starts listening on UDP 8010.</summary>
        private void startlistener()
        {
            listener = new NewUDPListener(this);
            listener.Location = new Point(-100, -100);
            listener.Show();
        }

        /// <summary>Called by the listener when it has shut down.</summary>
        public void hidelistener(bool restartUDP)
        {
            NewUDPListener old = listener;
            listener = null;
            if (old != null) old.Dispose();
            if (restartUDP && !shuttingdown) startlistener();
        }

        /// <summary>Asks the listener to stop through the closing table and waits for it, then exits.</summary>
        private void outerwin_FormClosing(object sender, FormClosingEventArgs e)
        {
            shuttingdown = true;
            if (listener != null)
            {
                try
                {
                    OleDbCommand cmd = new OleDbCommand("UPDATE closing set request_close = 1", globalclass.dbconn);
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                }
                catch { }
                DateTime until = DateTime.Now.AddSeconds(20);
                while (listener != null && DateTime.Now < until)
                {
                    Application.DoEvents();
                    Thread.Sleep(20);
                }
            }
            stoptcp();
            if (sport != null) sport.tryClose();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);
            globalclass.dbconn.Close();
            globalclass.lanconn.Close();
        }

        // ---- page stack ----

        private Form toppage()
        {
            return pages.Count > 0 ? pages[pages.Count - 1] : homepage;
        }

        private void unfreeze()
        {
            if (ff != null)
            {
                ff.Unfreeze(true);
                ff = null;
            }
            this.Cursor = Cursors.Default;
        }

        /// <summary>Shows a new page over the current one; its Shown handler releases ff.</summary>
        public void showpage(Form page)
        {
            Form prev = toppage();
            page.MdiParent = this;
            page.Location = new Point(0, 0);
            pages.Add(page);
            page.Show();
            page.Location = new Point(0, 0);
            prev.Hide();
        }

        /// <summary>Closes the current page and shows the one before, as it was left.</summary>
        public void backpage()
        {
            if (pages.Count == 0) return;
            droppage();
            unfreeze();
        }

        /// <summary>Closes the current page and shows the one below it.</summary>
        private void droppage()
        {
            Form top = pages[pages.Count - 1];
            pages.RemoveAt(pages.Count - 1);
            toppage().Show();
            top.Close();
            top.Dispose();
        }

        /// <summary>Closes the pages above keep (all of them when keep is null).</summary>
        public void closeto(Form keep)
        {
            while (pages.Count > 0 && pages[pages.Count - 1] != keep)
                droppage();
            unfreeze();
        }

        public void gohome()
        {
            closeto(null);
            existing = null;
        }

        // ---- home entries ----

        public void showexisting()
        {
            existing = new sensorlist(this);
            showpage(existing);
        }

        // ---- set-up over USB ----

        public void hideconnect() { gohome(); }
        public void hideconnectcloud() { gohome(); }

        /// <summary>Cancel in the set-up: true when the user abandons it (back home).</summary>
        public bool cancelit()
        {
            if (MessageBox.Show(Config.getTrans("msgbox", "", "Are you sure you want to cancel the sensor setup?"), Config.getTrans("msgboxlabel", "", "Cancel Setup"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                gohome();
                return true;
            }
            unfreeze();
            return false;
        }

        // ---- download over USB ----

        public void showUSBDownload1()
        {
            showpage(new USBDownload1(this));
        }

        public void showUSBSuccess(bool cloud)
        {
            showpage(new USBDownloadSuccess(this, cloud));
        }

        public void closeit() { gohome(); }

        // ---- sensor list and its flows ----

        public void hideexisting() { gohome(); }

        public void showdaterange(int sensorid)
        {
            showpage(new daterange(this, sensorid));
        }

        public void hidedaterange() { backpage(); }

        public void showwifisettings()
        {
            showpage(new wifisettings(this));
        }

        public void showwifialertsettings()
        {
            showpage(new wifialertsettings(this));
        }

        /// <summary>Ends the WiFi settings flow, back to the sensor list.</summary>
        public void closewifi() { closeto(existing); }

        /// <summary>Cancel in the WiFi settings flow: true when the user abandons it.</summary>
        public bool cancelit1()
        {
            if (usbflow) return cancelit();
            if (MessageBox.Show(Config.getTrans("msgbox", "", "Are you sure you want to cancel the sensor update?"), Config.getTrans("msgboxlabel", "", "Cancel Update"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                closeto(existing);
                return true;
            }
            unfreeze();
            return false;
        }
    }
}
