/*
 * Shows the sensor found by the plug-in test and writes a new firmware image to it through the
 * shared serialportform, then starts plugintest again to check the result. readFirmware turns the
 * chosen file into bytes, and updatebut_Click splits them into a 16-byte header and the data. It
 * then runs eraseFlash, sendHeader, sendData and restartSensor in that order, stopping at the
 * first step that fails. While sendData runs it calls updateProgress once per packet, so packets
 * and packetsdone are set before that call. Whether the final check worked is decided in
 * finalcheck_FormClosed by whether outerwin has been disposed.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;

namespace FieldUpdate
{
    /// <summary>
    /// Firmware page, shown by outerwin.showFirm after a passed plug-in test. The user picks a
    /// firmware file (a zip holding the image, or the image itself) and starts the update: erase,
    /// header (the first 16 bytes), data (the rest, in 32-byte packets) and restart. A final
    /// plugintest on the same port then tells whether the version changed.
    /// </summary>
    public class FirmUpdate : System.Windows.Forms.Form
    {
        private outerwin m_parent;
        private serialportform sportfrm;
        /// <summary>
        /// Number of 32-byte packets the data splits into, the total that updateProgress measures
        /// against; 0 until an update starts.
        /// </summary>
        private int packets = 0;
        /// <summary>
        /// Packets acknowledged so far in this run; updateProgress increments it and
        /// updatebut_Click resets it.
        /// </summary>
        private int packetsdone = 0;

        public FirmUpdate(outerwin outr, serialportform sport)
        {
            InitializeComponent();
            // With these styles the page paints through an off-screen buffer, so the background
            // image is redrawn without flicker.
            this.SetStyle(ControlStyles.UserPaint |
                            ControlStyles.AllPaintingInWmPaint |
                            ControlStyles.OptimizedDoubleBuffer, true);
            m_parent = outr;
            sportfrm = sport;

            this.BackgroundImage = new Bitmap(Properties.Resources.backgroundbig);
            // The designer title has its word Sensor replaced by Config.sensortitlename before it
            // goes to getTrans.
            titlelab.Text = Config.getTrans("FirmUpdate", "titlelab", titlelab.Text.Replace("Sensor", Config.sensortitlename));
            infolab.Text = Config.getTrans("FirmUpdate", "", "Type") + ": " + globalclass.sensortype + Environment.NewLine +
                Config.getTrans("FirmUpdate", "", "Hardware") + ": " + globalclass.sensorhv + "    " +
                Config.getTrans("FirmUpdate", "", "Firmware") + ": " + globalclass.sensorfv + Environment.NewLine +
                Config.getTrans("FirmUpdate", "", "Build") + ": " + globalclass.sensorsys + Environment.NewLine +
                Config.getTrans("FirmUpdate", "", "MAC") + ": " + globalclass.sensormac;
        }

        /// <summary>
        /// Called by serialportform.sendData after each acknowledged packet.
        /// </summary>
        public void updateProgress()
        {
            packetsdone++;
            // Example: 10 packets on the 720-pixel bar give 720 * 3 / 10 = 216 pixels after the
            // third packet. Max keeps the divisor at 1 while packets is 0, and Min holds the fill
            // at the bar's width if more packets are reported than counted.
            uploadfill.Width = Math.Min(uploadbar.Width, uploadbar.Width * packetsdone / Math.Max(packets, 1));
            // The update runs inside a click handler without returning to the message loop, so the
            // bar is repainted here or it would not move.
            uploadbar.Refresh();
        }

        private void browsebut_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Firmware (*.zip;*.bin)|*.zip;*.bin|All files (*.*)|*.*";
            if (ofd.ShowDialog(this) == DialogResult.OK)
            {
                filebox.Text = ofd.FileName;
            }
            ofd.Dispose();
        }

        /// <summary>
        /// A zip is unpacked into temppath\firmware and its first file is the image; any other
        /// file is the image itself. Null when it cannot be read or is shorter than the header.
        /// </summary>
        private byte[] readFirmware(string filename)
        {
            try
            {
                string imagefile = filename;
                // Lower-casing first means ".ZIP" is treated as a zip too.
                if (filename.ToLower().EndsWith(".zip"))
                {
                    string folder = globalclass.temppath + "\\firmware";
                    if (Directory.Exists(folder))
                    {
                        // Clears what an earlier unpack left behind, so files[0] can only come
                        // from this zip.
                        Directory.Delete(folder, true);
                    }
                    Directory.CreateDirectory(folder);
                    if (!ZipHelp.UnZip(filename, folder, 0))
                    {
                        return null;
                    }
                    string[] files = Directory.GetFiles(folder);
                    // Sorting makes "first file" mean the alphabetically first one, whatever order
                    // GetFiles returns. Only files at the top of the folder are counted, not those
                    // in subfolders.
                    Array.Sort(files);
                    // An empty zip leaves files empty, so this throws and the catch returns null.
                    imagefile = files[0];
                }
                byte[] image = File.ReadAllBytes(imagefile);
                // Exactly 16 bytes is rejected as well, since a header with no data behind it
                // gives nothing to send.
                if (image.Length <= 16)
                {
                    return null;
                }
                return image;
            }
            catch
            {
                // Any failure, such as a missing file, a bad path or a zip that will not unpack,
                // gives the same null and the caller's one message.
                return null;
            }
        }

        private void updatebut_Click(object sender, EventArgs e)
        {
            byte[] image = readFirmware(filebox.Text.Trim());
            if (image == null)
            {
                showStatus("THE FIRMWARE FILE COULD NOT BE READ", Color.Red);
                return;
            }
            // With these hidden, nothing can start a second update or leave the page mid-way. Back
            // only comes back through failed.
            updatebut.Visible = false;
            browsebut.Visible = false;
            backbut.Visible = false;
            filebox.ReadOnly = true;

            // The final check reads the version without the letter in front ("2010.02", not
            // "V2010.02"), so the version from the plug-in test is kept in that form.
            string oldfv = "";
            // Keeps digits and dots wherever they are: "V2010.02" becomes "2010.02", and "V1.2b"
            // becomes "1.2".
            foreach (char c in globalclass.sensorfv)
            {
                if (c == '.' || (c >= '0' && c <= '9'))
                    oldfv += c;
            }
            globalclass.oldsensorfv = oldfv;

            byte[] header = new byte[16];
            Array.Copy(image, header, 16);
            byte[] data = new byte[image.Length - 16];
            Array.Copy(image, 16, data, 0, data.Length);
            // Rounds up: 100 data bytes give (100 + 31) / 32 = 4 packets, the last holding 4
            // bytes.
            packets = (data.Length + 31) / 32;
            packetsdone = 0;
            uploadfill.Width = 0;

            showStatus("ERASING FLASH", Color.Black);
            // The erase has to come first, before header and data are written.
            if (!sportfrm.eraseFlash())
            {
                failed("ERASING THE FLASH FAILED");
                return;
            }
            showStatus("WRITING HEADER", Color.Black);
            if (!sportfrm.sendHeader(header))
            {
                failed("WRITING THE HEADER FAILED");
                return;
            }
            showStatus("WRITING FIRMWARE", Color.Black);
            if (!sportfrm.sendData(data, data.Length, this))
            {
                failed("WRITING THE FIRMWARE FAILED");
                return;
            }
            // sendData stops early at blank flash, so the bar is filled here.
            uploadfill.Width = uploadbar.Width;
            showStatus("RESTARTING " + Config.sensorname.ToUpper(), Color.Black);
            if (!sportfrm.restartSensor(false))
            {
                failed("RESTARTING THE " + Config.sensorname.ToUpper() + " FAILED");
                return;
            }

            // Not through connect, whose search sets doingfinal back to false.
            globalclass.doingfinal = true;
            // globalclass.commport is the port of the last successful plug-in test, the one just
            // used for the update.
            plugintest pi = new plugintest(m_parent, globalclass.commport, sportfrm);
            // Centred over this page.
            pi.Left = this.Left + (this.Width - pi.Width) / 2;
            pi.Top = this.Top + (this.Height - pi.Height) / 2;
            // Shown without a modal loop of its own: OK on a finished final check disposes
            // outerwin, and Mono ends the program's loop on that only when no dialog loop runs.
            pi.FormClosed += new FormClosedEventHandler(finalcheck_FormClosed);
            // Show returns at once, so this handler ends here; the outcome arrives when plugintest
            // closes and finalcheck_FormClosed runs.
            pi.Show(this);
        }

        private void finalcheck_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A finished final check has disposed outerwin, which ends the program. Otherwise the
            // sensor did not answer after the restart.
            if (m_parent.IsDisposed)
            {
                return;
            }
            // Cleared so a later plug-in test is not treated as the final check.
            globalclass.doingfinal = false;
            failed("THE FINAL CHECK COULD NOT CONNECT");
        }

        private void showStatus(string text, Color colour)
        {
            // The English text is the translation key, so every status string passed in must match
            // the translation table.
            statuslab.Text = Config.getTrans("FirmUpdate", "", text);
            statuslab.ForeColor = colour;
            // Painted now, because the next serial step blocks the UI thread.
            statuslab.Refresh();
        }

        /// <summary>
        /// The failed step is shown and Back leads to the connect page, since every failed step
        /// closes the port.
        /// </summary>
        private void failed(string text)
        {
            showStatus(text, Color.Red);
            // Only Back is offered; Browse and Update stay hidden, so another attempt starts again
            // from the connect page.
            backbut.Visible = true;
        }

        private void backbut_Click(object sender, EventArgs e)
        {
            // The pressed image stays up for 200 ms before leaving the page.
            backbut.BackgroundImage = Properties.Resources.new_back_on;
            backbut.Refresh();
            Thread.Sleep(200);
            // hideFirm closes and disposes this form, so nothing should follow this call.
            m_parent.hideFirm();
        }

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.titlelab = new System.Windows.Forms.Label();
            this.infolab = new System.Windows.Forms.Label();
            this.filelab = new System.Windows.Forms.Label();
            this.filebox = new System.Windows.Forms.TextBox();
            this.browsebut = new System.Windows.Forms.Panel();
            this.browsebutlab = new System.Windows.Forms.Label();
            this.updatebut = new System.Windows.Forms.Panel();
            this.updatebutlab = new System.Windows.Forms.Label();
            this.uploadbar = new System.Windows.Forms.Panel();
            this.uploadfill = new System.Windows.Forms.Panel();
            this.statuslab = new System.Windows.Forms.Label();
            this.backbut = new System.Windows.Forms.Panel();
            this.backbutlab = new System.Windows.Forms.Label();
            this.browsebut.SuspendLayout();
            this.updatebut.SuspendLayout();
            this.uploadbar.SuspendLayout();
            this.backbut.SuspendLayout();
            this.SuspendLayout();
            // 
            // titlelab
            // 
            this.titlelab.BackColor = System.Drawing.Color.Transparent;
            this.titlelab.Font = new System.Drawing.Font("Franklin Gothic Medium", 18F);
            this.titlelab.Location = new System.Drawing.Point(40, 25);
            this.titlelab.Name = "titlelab";
            this.titlelab.Size = new System.Drawing.Size(720, 36);
            this.titlelab.Text = "Sensor Firmware Update";
            // 
            // infolab
            // 
            this.infolab.BackColor = System.Drawing.Color.Transparent;
            this.infolab.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.infolab.Location = new System.Drawing.Point(40, 75);
            this.infolab.Name = "infolab";
            this.infolab.Size = new System.Drawing.Size(720, 100);
            // 
            // filelab
            // 
            this.filelab.BackColor = System.Drawing.Color.Transparent;
            this.filelab.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.filelab.Location = new System.Drawing.Point(40, 195);
            this.filelab.Name = "filelab";
            this.filelab.Size = new System.Drawing.Size(560, 22);
            this.filelab.Text = "Firmware file (.zip or image):";
            // 
            // filebox
            // 
            this.filebox.Font = new System.Drawing.Font("Microsoft Sans Serif", 10F);
            this.filebox.Location = new System.Drawing.Point(40, 222);
            this.filebox.Name = "filebox";
            this.filebox.Size = new System.Drawing.Size(560, 23);
            this.filebox.TabIndex = 1;
            // 
            // browsebut
            // 
            this.browsebut.BackColor = System.Drawing.Color.DimGray;
            this.browsebut.BackgroundImage = global::FieldUpdate.Properties.Resources.browse;
            this.browsebut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.browsebut.Controls.Add(this.browsebutlab);
            this.browsebut.Location = new System.Drawing.Point(615, 217);
            this.browsebut.Name = "browsebut";
            this.browsebut.Size = new System.Drawing.Size(145, 32);
            // 
            // browsebutlab
            // 
            this.browsebutlab.BackColor = System.Drawing.Color.Transparent;
            this.browsebutlab.Cursor = System.Windows.Forms.Cursors.Hand;
            this.browsebutlab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.browsebutlab.Font = new System.Drawing.Font("Franklin Gothic Medium", 8.5F);
            this.browsebutlab.ForeColor = System.Drawing.Color.White;
            this.browsebutlab.Name = "browsebutlab";
            this.browsebutlab.Text = "BROWSE";
            this.browsebutlab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.browsebutlab.Click += new System.EventHandler(this.browsebut_Click);
            // 
            // updatebut
            // 
            this.updatebut.BackColor = System.Drawing.Color.Green;
            this.updatebut.BackgroundImage = global::FieldUpdate.Properties.Resources.updatenow;
            this.updatebut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.updatebut.Controls.Add(this.updatebutlab);
            this.updatebut.Location = new System.Drawing.Point(315, 270);
            this.updatebut.Name = "updatebut";
            this.updatebut.Size = new System.Drawing.Size(170, 40);
            // 
            // updatebutlab
            // 
            this.updatebutlab.BackColor = System.Drawing.Color.Transparent;
            this.updatebutlab.Cursor = System.Windows.Forms.Cursors.Hand;
            this.updatebutlab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.updatebutlab.Font = new System.Drawing.Font("Franklin Gothic Medium", 10F);
            this.updatebutlab.ForeColor = System.Drawing.Color.White;
            this.updatebutlab.Name = "updatebutlab";
            this.updatebutlab.Text = "UPDATE NOW";
            this.updatebutlab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.updatebutlab.Click += new System.EventHandler(this.updatebut_Click);
            // 
            // uploadbar
            // 
            this.uploadbar.BackColor = System.Drawing.Color.Gainsboro;
            this.uploadbar.BackgroundImage = global::FieldUpdate.Properties.Resources.uploadoff;
            this.uploadbar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.uploadbar.Controls.Add(this.uploadfill);
            this.uploadbar.Location = new System.Drawing.Point(40, 335);
            this.uploadbar.Name = "uploadbar";
            this.uploadbar.Size = new System.Drawing.Size(720, 24);
            // 
            // uploadfill
            // 
            this.uploadfill.BackColor = System.Drawing.Color.Green;
            this.uploadfill.BackgroundImage = global::FieldUpdate.Properties.Resources.uploadon;
            this.uploadfill.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.uploadfill.Location = new System.Drawing.Point(0, 0);
            this.uploadfill.Name = "uploadfill";
            this.uploadfill.Size = new System.Drawing.Size(0, 24);
            // 
            // statuslab
            // 
            this.statuslab.BackColor = System.Drawing.Color.Transparent;
            this.statuslab.Font = new System.Drawing.Font("Microsoft Sans Serif", 14F);
            this.statuslab.Location = new System.Drawing.Point(40, 372);
            this.statuslab.Name = "statuslab";
            this.statuslab.Size = new System.Drawing.Size(720, 31);
            this.statuslab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // backbut
            // 
            this.backbut.BackColor = System.Drawing.Color.DimGray;
            this.backbut.BackgroundImage = global::FieldUpdate.Properties.Resources.new_back;
            this.backbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.backbut.Controls.Add(this.backbutlab);
            this.backbut.Location = new System.Drawing.Point(40, 425);
            this.backbut.Name = "backbut";
            this.backbut.Size = new System.Drawing.Size(95, 32);
            // 
            // backbutlab
            // 
            this.backbutlab.BackColor = System.Drawing.Color.Transparent;
            this.backbutlab.Cursor = System.Windows.Forms.Cursors.Hand;
            this.backbutlab.Dock = System.Windows.Forms.DockStyle.Fill;
            this.backbutlab.Font = new System.Drawing.Font("Franklin Gothic Medium", 8.5F);
            this.backbutlab.ForeColor = System.Drawing.Color.White;
            this.backbutlab.Name = "backbutlab";
            this.backbutlab.Text = "BACK";
            this.backbutlab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.backbutlab.Click += new System.EventHandler(this.backbut_Click);
            // 
            // FirmUpdate
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(800, 489);
            this.Controls.Add(this.titlelab);
            this.Controls.Add(this.infolab);
            this.Controls.Add(this.filelab);
            this.Controls.Add(this.filebox);
            this.Controls.Add(this.browsebut);
            this.Controls.Add(this.updatebut);
            this.Controls.Add(this.uploadbar);
            this.Controls.Add(this.statuslab);
            this.Controls.Add(this.backbut);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "FirmUpdate";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "FirmUpdate";
            this.browsebut.ResumeLayout(false);
            this.updatebut.ResumeLayout(false);
            this.uploadbar.ResumeLayout(false);
            this.backbut.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Label titlelab;
        private System.Windows.Forms.Label infolab;
        private System.Windows.Forms.Label filelab;
        private System.Windows.Forms.TextBox filebox;
        private System.Windows.Forms.Panel browsebut;
        private System.Windows.Forms.Label browsebutlab;
        private System.Windows.Forms.Panel updatebut;
        private System.Windows.Forms.Label updatebutlab;
        private System.Windows.Forms.Panel uploadbar;
        /// <summary>
        /// The fill sits inside uploadbar at 0,0 with width 0; its width is the progress that
        /// updateProgress and updatebut_Click set.
        /// </summary>
        private System.Windows.Forms.Panel uploadfill;
        private System.Windows.Forms.Label statuslab;
        private System.Windows.Forms.Panel backbut;
        private System.Windows.Forms.Label backbutlab;
    }
}
