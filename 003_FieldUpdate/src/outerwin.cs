using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace FieldUpdate
{
    /// <summary>
    /// Main window. Sets what the pages read, holds the one hidden serialportform and shows the
    /// pages over its client area: connect first, then FirmUpdate once a sensor passes the plug-in
    /// test. Closing or disposing it ends the program.
    /// </summary>
    public class outerwin : System.Windows.Forms.Form
    {
        private serialportform sportfrm;
        private connect conpage;
        private FirmUpdate firmpage;

        public outerwin()
        {
            Config.softwarename = "Field Update";
            Config.sensorname = "sensor";
            Config.sensortitlename = "Sensor";
            Config.imgprefix = "";
            Config.skipsections = "";
            // A red value of -1 selects the default green.
            Config.redval = -1;
            Config.backredval = 255;
            Config.backgreenval = 255;
            Config.backblueval = 255;
            Config.selbackredval = 220;
            Config.selbackgreenval = 220;
            Config.selbackblueval = 220;
            // Leaves the map empty when there is no sensormap.ini beside the program.
            Config.getSensorNames(Application.StartupPath);
            globalclass.temppath = Path.Combine(Path.GetTempPath(), Config.softwarename);

            this.Text = Config.softwarename;
            this.Icon = Config.getIcon();
            this.BackColor = Config.getBGColour();
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ClientSize = new System.Drawing.Size(800, 489);
            this.Shown += new System.EventHandler(this.outerwin_Shown);
            this.Move += new System.EventHandler(this.outerwin_Move);

            sportfrm = new serialportform(this);
            // DataReceived hands each reply over with BeginInvoke, which needs a window handle.
            // Reading Handle creates it while the form stays hidden.
            IntPtr sporthandle = sportfrm.Handle;
        }

        private void outerwin_Shown(object sender, EventArgs e)
        {
            // connect_Shown sets the cursor back.
            this.Cursor = Cursors.WaitCursor;
            conpage = new connect(this, sportfrm);
            showPage(conpage);
        }

        private void showPage(Form page)
        {
            // The frame sizes as they are on screen. connect places its plugintest overlay at
            // Left + bwidth, Top + tbar plus its own offsets.
            Point client = PointToScreen(Point.Empty);
            globalclass.bwidth = client.X - this.Left;
            globalclass.tbar = client.Y - this.Top;
            page.Owner = this;
            page.Location = client;
            page.Show();
        }

        private void outerwin_Move(object sender, EventArgs e)
        {
            if (conpage != null && conpage.Visible)
                conpage.Location = PointToScreen(Point.Empty);
            if (firmpage != null && firmpage.Visible)
                firmpage.Location = PointToScreen(Point.Empty);
        }

        /// <summary>
        /// A sensor passed the plug-in test: the firmware page replaces connect.
        /// </summary>
        public void showFirm()
        {
            conpage.Hide();
            firmpage = new FirmUpdate(this, sportfrm);
            showPage(firmpage);
        }

        /// <summary>
        /// Back from the firmware page: connect searches for a sensor again.
        /// </summary>
        public void hideFirm()
        {
            firmpage.Close();
            firmpage.Dispose();
            firmpage = null;
            conpage.restartCon();
            showPage(conpage);
        }

        /// <summary>
        /// Back on the connect page leaves the program.
        /// </summary>
        public void hideconnect()
        {
            conpage.Hide();
            Close();
        }

        protected override void Dispose(bool disposing)
        {
            // The pages go with this window (connect's timers stop). Closing serialportform closes
            // the port (its FormClosing), also when the final check disposes this window.
            if (disposing)
            {
                if (firmpage != null) firmpage.Dispose();
                if (conpage != null) conpage.Dispose();
                if (sportfrm != null && !sportfrm.IsDisposed)
                {
                    sportfrm.Close();
                    sportfrm.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
