/*
 * The dialog keeps the choices made in USBDownload1 and only starts work when starttimer fires
 * after Load. The whole download then runs on the UI thread. The tick releases the port from the
 * set-up serial form and opens WiFiSensorComms on globalclass.commport, passing showStatus for its
 * messages. SensorStorage then finds the sessions and writes them one by one. SensorStorage gets
 * this dialog so it can call setupProgress and updateProgress. Setting DialogResult at the end
 * reports OK or Abort to the caller.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace WiFi_TH
{
    /// <summary>
    /// The download dialog over USBDownload1: connects to the sensor on its USB port, rebuilds the
    /// logged sessions from its flash and writes each one to a file in the folder (".cld" files in
    /// the temp folder for the cloud), showing progress. OK when done, Abort if the sensor does not
    /// answer.
    /// </summary>
    public class USBDownload2 : Form
    {
        private outerwin m_parent;
        private string folder;
        /// <summary>
        /// Passed to both findSessions and readSessionData.
        /// </summary>
        private bool dateadjust;
        /// <summary>
        /// Passed to readSessionData with cloud.
        /// </summary>
        private bool fahrenheit;
        private bool cloud;
        private int cloudsensorid;
        private bool reset;

        private Label statuslab;
        private ProgressBar progress;
        private Timer starttimer;

        public USBDownload2(outerwin parent, string folder, bool dateadjust, bool fahrenheit, bool cloud, int cloudsensorid, bool reset)
        {
            InitializeComponent();
            m_parent = parent;
            this.folder = folder;
            this.dateadjust = dateadjust;
            this.fahrenheit = fahrenheit;
            this.cloud = cloud;
            this.cloudsensorid = cloudsensorid;
            this.reset = reset;
        }

        private void USBDownload2_Load(object sender, EventArgs e)
        {
            statuslab.Text = Config.getTrans("misc", "", "CONNECTING");
            // The download starts once the dialog has painted.
            starttimer.Enabled = true;
        }

        /// <summary>SensorStorage sizes the bar by the blocks holding sessions.</summary>
        public void setupProgress(int max)
        {
            statuslab.Text = Config.getTrans("misc", "", "DOWNLOADING");
            // Kept at 1 or more, so a count of 0 still gives a bar the increments can fill.
            progress.Maximum = Math.Max(max, 1);
            progress.Value = 0;
            Refresh();
        }

        public void updateProgress()
        {
            // ProgressBar throws if Value goes past Maximum, so extra calls just leave the bar
            // full.
            if (progress.Value < progress.Maximum)
                progress.Value++;
            progress.Refresh();
        }

        private void showStatus(string text)
        {
            statuslab.Text = text;
            statuslab.Refresh();
        }

        private void starttimer_Tick(object sender, EventArgs e)
        {
            // Switched off first so the timer fires only once; the work below blocks for the whole
            // download.
            starttimer.Enabled = false;
            // The set-up serial form still holds the port from the plug-in test.
            m_parent.sport.tryClose();

            WiFiSensorComms comms = new WiFiSensorComms(showStatus);
            if (!comms.initialisePort(globalclass.commport))
            {
                comms.Dispose();
                MessageBox.Show(Config.getTrans("msgbox", "", "Unable to connect to the") + " " + Config.sensorname + ", " + Config.getTrans("msgbox", "", "please unplug it, plug it back in and try again"), Config.getTrans("msgboxlabel", "", "Download Failed"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Setting DialogResult on a dialog shown with ShowDialog closes it. Here it also
                // tells the caller that no connection was made.
                DialogResult = DialogResult.Abort;
                return;
            }

            // The default folder, Documents\<software name>, may not exist yet.
            System.IO.Directory.CreateDirectory(folder);
            SensorStorage storage = new SensorStorage(comms, this);
            List<SensorStorageSession> sessions = storage.findSessions(dateadjust);
            // The bar is set up again to count sessions, replacing the block count that
            // setupProgress set during findSessions.
            progress.Maximum = Math.Max(sessions.Count, 1);
            progress.Value = 0;
            foreach (SensorStorageSession session in sessions)
            {
                storage.readSessionData(session, folder, dateadjust, fahrenheit, cloud);
                updateProgress();
            }
            // storage is disposed before comms, which it was built on.
            storage.Dispose();
            comms.Dispose();
            DialogResult = DialogResult.OK;
        }

        private void InitializeComponent()
        {
            this.statuslab = new Label();
            this.progress = new ProgressBar();
            this.starttimer = new Timer();
            this.SuspendLayout();
            // 
            // statuslab
            // 
            this.statuslab.BackColor = Color.Transparent;
            this.statuslab.Font = new Font("Franklin Gothic Medium", 14.25F);
            this.statuslab.ForeColor = Color.White;
            this.statuslab.Location = new Point(20, 90);
            this.statuslab.Name = "statuslab";
            this.statuslab.Size = new Size(423, 30);
            this.statuslab.TextAlign = ContentAlignment.MiddleCenter;
            // 
            // progress
            // 
            this.progress.Location = new Point(40, 140);
            this.progress.Name = "progress";
            this.progress.Size = new Size(383, 20);
            // 
            // starttimer
            // 
            this.starttimer.Interval = 500;
            this.starttimer.Tick += new EventHandler(this.starttimer_Tick);
            // 
            // USBDownload2
            // 
            this.BackColor = Color.FromArgb(43, 43, 43);
            this.ClientSize = new Size(463, 281);
            this.Controls.Add(this.progress);
            this.Controls.Add(this.statuslab);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "USBDownload2";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Load += new EventHandler(this.USBDownload2_Load);
            this.ResumeLayout(false);
        }
    }
}
