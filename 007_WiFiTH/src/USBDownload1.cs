/*
 * Drives the first page of a USB download wizard, where the user chooses whether the sensor's data
 * goes to the cloud or to this PC, and how it is saved. On load, the form translates its labels
 * from the translation table, shows the sensor details, and asks the cloud web service whether it
 * knows this device. If the device is not found, or the user is not signed in, only the PC option
 * can be picked. Hidden checkboxes hold the choices; clickable picture boxes show their state, and
 * each checkbox's CheckedChanged handler updates its image and shows or hides the PC options
 * panel. The Next button first reveals a confirmation panel, then startDownload hands the chosen
 * folder, temperature unit and time-zone flag to USBDownload2 as a modal dialog.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.IO;

namespace WiFi_TH
{
    public partial class USBDownload1 : Form
    {
        /// <summary>
        /// Owner window: its FormFreezer (ff), cursor, closeit and showUSBSuccess are used by this
        /// form.
        /// </summary>
        outerwin m_parent;
        /// <summary>
        /// Set in Load; when true, the cloud and PC tick boxes cannot be toggled, so the PC option
        /// stays selected.
        /// </summary>
        bool pcOnly;
        bool ignoreMe;
        /// <summary>
        /// Cloud id of this sensor from the GetSensor lookup, or 0 when there is no lookup or it
        /// fails. It is passed to startDownload only on the cloud path.
        /// </summary>
        int cloudsensorid;

        public USBDownload1(outerwin mpar)
        {
            InitializeComponent();
            // Double-buffered user painting, so the stretched background image is drawn without
            // flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.BackgroundImage = new Bitmap(WiFi_TH.Properties.Resources.backgroundbig);
            this.BackgroundImageLayout = ImageLayout.Stretch;
            
            m_parent = mpar;

            // Both visible tick images start off; Load then checks one hidden checkbox, and its
            // CheckedChanged handler switches its image on.
            savetocloud.Image = Config.getImg("tickbox_off");
            savetopc.Image = Config.getImg("tickbox_off");
        }
        private void USBDownload1_Shown(object sender, EventArgs e)
        {
            // If the caller left the owner frozen, unfreeze it and clear the reference so
            // canceloff_Click can store a new freezer there.
            if (m_parent.ff != null)
            {
                m_parent.ff.Unfreeze(true);
                m_parent.ff = null;
            }
            m_parent.Cursor = Cursors.Default;
        }
        /// <summary>
        /// Fills this form's texts from the [translation] table: rows for 'usbdownload1' plus
        /// labelled 'misc' rows. Each row names up to four nested parent controls and a control, by
        /// Name. Without a database connection, the designer texts stay as they are.
        /// </summary>
        private void popTrans()
        {
            if (globalclass.lanconn == null)
                return;
            OleDbCommand cmd = new OleDbCommand();
            OleDbDataAdapter da = new OleDbDataAdapter();
            DataSet ds = new DataSet();

            DataTable dt = new DataTable();
            cmd = new OleDbCommand("select [label],[translation],[parent1],[parent2],[parent3],[parent4] from [translation] where ([form] = 'usbdownload1' or ([form] = 'misc' and label is not null)) order by [parent1],[parent2],[parent3],[parent4],[label]", globalclass.lanconn);
            cmd.CommandType = CommandType.Text;
            da.SelectCommand = cmd;
            try
            {
                da.Fill(ds);
            }
            catch (Exception e)
            {
                // A failed query leaves every text untranslated; the user sees the raw error and
                // the method returns.
                MessageBox.Show(Config.getTrans("msgbox","","An error occured translating the form, the raw error message follows:") + Environment.NewLine + Environment.NewLine + e.Message, Config.getTrans("msgboxlabel","","Error"));
                ds.Dispose();
                dt.Dispose();
                return;
            }
            da.Dispose();
            cmd.Dispose();
            dt = ds.Tables[0];

            // route through all the controls to translate them
            Control c1;
            Control c2;
            Control c3;
            Control c4;

            c1 = null;
            c2 = null;
            c3 = null;
            c4 = null;
            try
            {
                // Worked case: parent1 = "pcOptions", parent2 = null, label = "label5" sets
                // pcOptions.Controls["label5"].Text. Rows with no parent1 target the form's direct
                // children. Rows with a null translation are skipped.
                foreach (DataRow r in dt.Rows)
                {
                    // Reset per row so a lookup from an earlier row is never reused.
                    c1 = null;
                    c2 = null;
                    c3 = null;
                    c4 = null;
                    if (r["translation"] != DBNull.Value)
                    {
                        if (r["parent1"] != DBNull.Value)
                        {
                            // look for this control at level 1
                            try
                            {
                                // The ControlCollection string indexer gives null for an unknown
                                // name. The miss then surfaces as an exception at the next lookup
                                // or at the Text assignment, which skips or logs that row only.
                                c1 = (Control)(this.Controls[r["parent1"].ToString()]);
                            }
                            catch
                            {
                                continue;
                            }

                            // look for this control at level 2
                            if (r["parent2"] != DBNull.Value)
                            {
                                try
                                {
                                    c2 = (Control)(c1.Controls[r["parent2"].ToString()]);
                                }
                                catch
                                {
                                    continue;
                                }

                                // look for this control at level 3
                                if (r["parent3"] != DBNull.Value)
                                {
                                    try
                                    {
                                        c3 = (Control)(c2.Controls[r["parent3"].ToString()]);
                                    }
                                    catch
                                    {
                                        continue;
                                    }

                                    // see if it has a forth level parent
                                    if (r["parent4"] != DBNull.Value)
                                    {
                                        try
                                        {
                                            c4 = (Control)(c3.Controls[r["parent4"].ToString()]);
                                        }
                                        catch
                                        {
                                            continue;
                                        }

                                        // change the label of this control
                                        try
                                        {
                                            c4.Controls[r["label"].ToString()].Text = r["translation"].ToString();
                                        }
                                        catch
                                        {
                                            Console.WriteLine("Unable to set translation to " + r["translation"].ToString() + " for label " + r["label"].ToString());
                                        }
                                        // The deepest named parent decides the target, so nothing
                                        // below this point may run for the row.
                                        continue; //ignore the rest!
                                    }
                                    else
                                    {
                                        // change the level3 control
                                        try
                                        {
                                            c3.Controls[r["label"].ToString()].Text = r["translation"].ToString();
                                        }
                                        catch
                                        {
                                            Console.WriteLine("Unable to set translation to " + r["translation"].ToString() + " for label " + r["label"].ToString());
                                        }
                                        continue; //ignore the rest!
                                    }
                                }
                                else
                                {
                                    // change the level 2 control
                                    try
                                    {
                                        c2.Controls[r["label"].ToString()].Text = r["translation"].ToString();
                                    }
                                    catch
                                    {
                                        Console.WriteLine("Unable to set translation to " + r["translation"].ToString() + " for label " + r["label"].ToString());
                                    }
                                    continue; //ignore the rest!
                                }
                            }
                            else
                            {
                                // change the level 1 control
                                try
                                {
                                    c1.Controls[r["label"].ToString()].Text = r["translation"].ToString();
                                }
                                catch
                                {
                                    Console.WriteLine("Unable to set translation to " + r["translation"].ToString() + " for label " + r["label"].ToString());
                                }
                                continue; //ignore the rest!
                            }
                        }
                        // change the label of the control on the actual form
                        try
                        {
                            this.Controls[r["label"].ToString()].Text = r["translation"].ToString();
                        }
                        catch
                        {
                            Console.WriteLine("Unable to set translation to " + r["translation"].ToString() + " for label " + r["label"].ToString());
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Catches anything the per-row handlers do not, such as a missing column; the rows
                // after it are then not processed.
                Console.WriteLine("Overall translation catch error:" + e.Message);
            }

        }

        private void USBDownload1_Load(object sender, EventArgs e)
        {
            popTrans();
            // Builds "<title> Mac Address: <mac>   <title> Type: <type>   <title> Firmware
            // Version: <fv>", and then swaps the type text for a display name.
            sensorversions.Text = Config.sensortitlename + " " + Config.getTrans("misc","","Mac Address") + ": " + globalclass.sensormac + "   " + Config.sensortitlename + " " + Config.getTrans("misc","","Type") + ": " + globalclass.sensortype + "   " + Config.sensortitlename + " " + Config.getTrans("misc","","Firmware Version") + ": " + globalclass.fullsensorfv;
            if (Config.softwarename != "WiFi Sensor Software")
            {
                // Replace changes every occurrence of the sensor type string anywhere in the line.
                // Under the default software name, a type such as "EL-ABC" is shown as "ABC".
                if (Config.softwarename == "Wireless Setup")
                    sensorversions.Text = sensorversions.Text.Replace(globalclass.sensortype,"SensorWATCH");
                else
                    sensorversions.Text = sensorversions.Text.Replace(globalclass.sensortype, Config.getSensorName(globalclass.sensortype));
            }
            else
            {
                sensorversions.Text = sensorversions.Text.Replace(globalclass.sensortype, globalclass.sensortype.Replace("EL-", ""));
            }
            
            label1.Visible = false;

            // Default PC destination is a folder named after the software inside the user's
            // Personal folder; browseBtn_Click can change it.
            saveToFolder.Text = Environment.GetFolderPath(Environment.SpecialFolder.Personal) + "\\" + Config.softwarename;
            TimeZone currentZone = TimeZone.CurrentTimeZone;
            // The PC entry of the time-zone popup shows this machine's standard zone name.
            // startDownload treats any choice not containing "(UTC)" as local time.
            timeLbl_pc.Text = currentZone.StandardName;

            // enable cloud option, if option

            if (globalclass.clouduserid > 0)
            {
                // Only a signed-in user (clouduserid > 0) is checked against the cloud. The MAC is
                // sent with dots replaced by colons, e.g. "AA.BB" becomes "AA:BB".
                WiFi_TH.cloudservice.CloudService cs = new cloudservice.CloudService();
                cs.Url = globalclass.cloudUrl + "/cloudservice.asmx";
                try
                {
                    cloudsensorid = cs.GetSensor("CLOUD_SERVICE_KEY",globalclass.sensormac.Replace(".",":"),globalclass.cloudaccountid);
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Cloud sensor lookup error:" + ex.Message);
                    // A service error counts the same as an unknown device, so the form falls back
                    // to PC-only.
                    cloudsensorid = 0;
                }
                if (cloudsensorid > 0)
                {
                    pcOnly = false;
                    // Setting cloud to checked raises its CheckedChanged, which hides the PC
                    // options. The PC box is already unchecked, so the second line raises no
                    // event.
                    savetocloud_chk.Checked = true;
                    savetopc_chk.Checked = false;
                }
                else
                {
                    pcOnly = true;
                    label1.Text = Config.getTrans("misc","","Device not found on the cloud, data can only be downloaded to PC");
                    label1.ForeColor = Color.Red;
                    label1.Visible = true;
                    // Checking the PC box raises its CheckedChanged, which turns its image on and
                    // shows the PC options panel.
                    savetopc_chk.Checked = true;
                    savetocloud_chk.Checked = false;
                }
            }
            else
            {
                pcOnly = true;
                label1.Text = Config.getTrans("misc","","You must be signed in to the cloud to use this feature");
                label1.ForeColor = Color.Red;
                label1.Visible = true;
                savetopc_chk.Checked = true;
                savetocloud_chk.Checked = false;
            }
            // For this sensor kind the time-zone choice is hidden; startDownload also forces
            // dateadjust off for it. This explanatory text is not translated.
            if (globalclass.pcSensor)
            {
                timetext.Visible = false;
                delayDropDown.Visible = false;
                label6.Text = "Your data will be saved in the timezone" + Environment.NewLine + "of the PC the device was originally set up on";
            }
        }

        /// <summary>
        /// Runs only when Checked really changes. The cloud box being checked is what hides
        /// pcOptions, and nextbutlab_Click uses pcOptions.Visible to choose the cloud or PC path.
        /// </summary>
        private void savetocloud_chk_CheckedChanged(object sender, EventArgs e)
        {
            if (savetocloud_chk.Checked)
            {
                savetocloud.Image = Config.getImg("tickbox_on");
                hidePCoptions();
            }
            else
            {
                savetocloud.Image = Config.getImg("tickbox_off");
                showPCoptions();
            }
        }

        private void savetopc_chk_CheckedChanged(object sender, EventArgs e)
        {
            if (savetopc_chk.Checked)
            {
                savetopc.Image = Config.getImg("tickbox_on");
                showPCoptions();
            }
            else
            {
                savetopc.Image = Config.getImg("tickbox_off");
                hidePCoptions();
            }
        }

        /// <summary>
        /// The cloud and PC boxes always flip together as an exclusive pair. The order of the two
        /// assignments gives the same panel visibility either way, because both handlers agree on
        /// it.
        /// </summary>
        private void savetocloud_Click(object sender, EventArgs e)
        {
            // Closes the time-zone popup first, as every click handler here does.
            USBDownload1_Click(null, null);
            if (pcOnly)
                return;
            if (savetocloud_chk.Checked)
            {
                savetocloud_chk.Checked = false;
                savetopc_chk.Checked = true;
            }
            else
            {
                savetocloud_chk.Checked = true;
                savetopc_chk.Checked = false;
            }
        }

        /// <summary>
        /// Mirror of savetocloud_Click for the PC tick image, with the same pcOnly lock.
        /// </summary>
        private void savetopc_Click(object sender, EventArgs e)
        {
            USBDownload1_Click(null, null);
            if (pcOnly)
                return;
            if (savetopc_chk.Checked)
            {
                savetopc_chk.Checked = false;
                savetocloud_chk.Checked = true;
            }
            else
            {
                savetopc_chk.Checked = true;
                savetocloud_chk.Checked = false;
            }
        }

        private void showPCoptions()
        {
            pcOptions.Visible = true;
        }
        private void hidePCoptions()
        {
            pcOptions.Visible = false;
        }

        /// <summary>
        /// Opens or closes the time-zone popup; BringToFront keeps it drawn above the neighbouring
        /// controls inside pcOptions.
        /// </summary>
        private void delayDropDown_Click(object sender, EventArgs e)
        {
            if (timePanel.Visible)
            {
                timePanel.Visible = false;
            }
            else
            {
                timePanel.Visible = true;
                timePanel.BringToFront();
            }
        }

        /// <summary>
        /// Shared by both popup entries. The clicked label's text becomes timetext, which
        /// startDownload scans for "(UTC)".
        /// </summary>
        private void timeLbl_utc_Click(object sender, EventArgs e)
        {
            Label sentFrom = (Label)sender;
            timetext.Text = sentFrom.Text;
            timePanel.Visible = false;
        }

        /// <summary>
        /// Also called with null arguments by other handlers, just to hide the time-zone popup.
        /// </summary>
        private void USBDownload1_Click(object sender, EventArgs e)
        {
            timePanel.Visible = false;
        }

        /// <summary>
        /// The hidden selectedTemp box keeps "C" or "F" for startDownload; only "F" selects
        /// Fahrenheit.
        /// </summary>
        private void tempc_off_Click(object sender, EventArgs e)
        {
            USBDownload1_Click(null, null);
            tempc_off.Image = Config.getImg("temp1on");
            tempf_off.Image = Config.getImg("temp2off");
            selectedTemp.Text = "C";
            selectedTempLab.Text = "°C";
        }

        private void tempf_off_Click(object sender, EventArgs e)
        {
            USBDownload1_Click(null, null);
            tempc_off.Image = Config.getImg("temp1off");
            tempf_off.Image = Config.getImg("temp2on");
            selectedTemp.Text = "F";
            selectedTempLab.Text = "°F";
        }

        /// <summary>
        /// The button label sets the mode. On the first page it reads the translated "Cancel" and
        /// asks to abort; after Next has set it to "Back", it returns to the options page.
        /// </summary>
        private void canceloff_Click(object sender, EventArgs e)
        {
            if (cancelbutlab.Text == Config.getTrans("misc","","Cancel"))
            {
                USBDownload1_Click(null, null);
                canceloff.BackgroundImage = WiFi_TH.Properties.Resources.new_cancel_on;
                // Refresh plus a 200 ms sleep lets the pressed image paint and stay visible,
                // because the handler blocks the UI thread.
                this.Refresh();
                Thread.Sleep(200);

                // The freezer is stored on the owner before the prompt. It is frozen only if the
                // user confirms, and then the owner closes the wizard.
                m_parent.ff = new FormFreezer(this, m_parent, false);

                // Default button is No, so pressing Enter keeps the download page open.
                if (MessageBox.Show(Config.getTrans("msgbox","","Are you sure you want to cancel the current download?"), Config.getTrans("msgboxlabel","","Ok To Cancel"), MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) != DialogResult.Yes)
                {
                    canceloff.BackgroundImage = WiFi_TH.Properties.Resources.new_cancel;
                }
                else
                {
                    m_parent.ff.Freeze();
                    m_parent.closeit();
                }
            }
            else
            {
                USBDownload1_Click(null, null);
                canceloff.BackgroundImage = WiFi_TH.Properties.Resources.new_cancel_on;
                this.Refresh();

                Thread.Sleep(200);

                DownloadPanel.Visible = false;
                cancelbutlab.Text = Config.getTrans("misc","","Cancel");
                canceloff.BackgroundImage = WiFi_TH.Properties.Resources.new_cancel;
                nextbutlab.Text = Config.getTrans("misc","","Next");
                // Recentres the label in its button. With both 91 px wide, Left = 45 - 45 = 0.
                nextbutlab.Left = nextoff.Width / 2 - nextbutlab.Width / 2;
            }
        }

        /// <summary>
        /// Two-step button. With the download panel hidden, it shows that panel; with the panel
        /// shown, it starts a PC download into the chosen folder.
        /// </summary>
        private void nextbutlab_Click(object sender, EventArgs e)
        {
            nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next_on;
            nextoff.Refresh();

            Thread.Sleep(200);

            if (DownloadPanel.Visible)
            {
                // The folder box is read-only and starts with a default path; this guards the case
                // where it ends up empty.
                if (saveToFolder.Text == "" || saveToFolder.Text == null)
                {
                    MessageBox.Show(Config.getTrans("msgbox","","You have not selected a destination folder to save the downloaded data"), Config.getTrans("msgboxlabel","","Missing Folder"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    startDownload(saveToFolder.Text, selectedTemp.Text, timetext.Text);
                }
            }
            else
            {
                // The reset option is hidden on both paths, but resetChk.Checked is still passed
                // on to USBDownload2.
                resetCheck.Visible = false;
                label8.Visible = false;
                DownloadPanel.BringToFront();
                // pcOptions is visible only when the PC box is checked, so this branch is the PC
                // path. It shows the folder picker and relabels the buttons Download and Back.
                if (pcOptions.Visible)
                {
                    pcDownloadOption.Visible = true;
                    DownloadPanel.Visible = true;
                    
                    nextbutlab.Text = Config.getTrans("misc","","Download");
                    nextbutlab.Left = nextoff.Width / 2 - nextbutlab.Width / 2;
                    cancelbutlab.Text = Config.getTrans("misc","","Back");
                    canceloff.BackgroundImage = WiFi_TH.Properties.Resources.new_cancel;
                }
                else
                {
                    pcDownloadOption.Visible = false;
                    DownloadPanel.Visible = true;
                    this.Refresh();
                    Thread.Sleep(100);
                    // Cloud path starts at once, using the temp folder, Celsius, UTC (so no date
                    // adjustment) and the cloud sensor id.
                    startDownload(globalclass.temppath,"C","(UTC)",cloudsensorid);
                }
            }
            nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;
        }

        /// <summary>
        /// Shows USBDownload2 modally, over a capture of the middle 463x281 area of this form. A
        /// nonzero sensorid marks a cloud download.
        /// </summary>
        private void startDownload(String folder, String tempunit, String timez,int sensorid=0)
        {
           // Centres the capture: for an 800x489 client, drawX = 400 - 231 = 169 and drawY = 244 -
           // 140 = 104.
           int drawX = this.Width / 2 - 231;
            int drawY = this.Height / 2 - 140;
            
            Graphics g = this.CreateGraphics();
            Rectangle r = new Rectangle(drawX, drawY, 463, 281);
            PictureBox screenShot = new PictureBox();
            screenShot.Image = new Bitmap(r.Width, r.Height, g);
            Graphics myGraphic = Graphics.FromImage(screenShot.Image);
            // Copies the on-screen pixels of that area into the bitmap, so the dialog's background
            // looks like this form behind it.
            myGraphic.CopyFromScreen(this.PointToScreen(new Point(drawX,drawY)),new Point(0,0),new Size(463,281));
            myGraphic.Dispose();

            try
            {
                System.IO.Directory.CreateDirectory(globalclass.temppath);
            }
            catch
            {
            }
         
            // Worked case: tempunit "F" gives fahr = true; "C" or anything else gives Celsius.
            bool fahr = false;
            if (tempunit == "F")
                fahr = true;

            bool dateadjust = true;

            // Dates are adjusted only when a non-UTC zone was picked and the sensor is not the
            // kind that hides the zone choice.
            if (timez.Contains("(UTC)"))
                dateadjust = false;

            if (globalclass.pcSensor)
                dateadjust = false;

            bool csensor = false;
            if (sensorid > 0)
            {
                csensor = true;
            }

            // Argument order: owner, folder, dateadjust, fahr, cloud flag, cloud id, reset choice.
            USBDownload2 downloader = new USBDownload2(m_parent, folder, dateadjust, fahr,csensor,sensorid,resetChk.Checked);
            
            downloader.BackgroundImage = screenShot.Image;
            // Offsets the dialog by the owner's position plus globalclass.bwidth and
            // globalclass.tbar, and by the capture origin plus 2 px, so it lands over the captured
            // area.
            downloader.Left = m_parent.Left+globalclass.bwidth+drawX+2;
            downloader.Top = m_parent.Top+globalclass.tbar+drawY+2;
            downloader.ShowDialog();
            // OK shows the owner's success page, with a flag for the cloud case; any other result
            // closes the wizard through the owner.
            if (downloader.DialogResult == DialogResult.OK)
            {
                downloader.Dispose();
                m_parent.showUSBSuccess(csensor);
            }
            else
            {
                downloader.Dispose();
                m_parent.closeit();
            }
        }

        /// <summary>
        /// The picture box toggles the hidden resetChk; its CheckedChanged handler then swaps the
        /// tick image.
        /// </summary>
        private void resetCheck_Click(object sender, EventArgs e)
        {
            if (resetChk.Checked)
                resetChk.Checked = false;
            else
                resetChk.Checked = true;
        }

        private void resetChk_CheckedChanged(object sender, EventArgs e)
        {
            if (resetChk.Checked)
            {
                resetCheck.Image = Config.getImg("tickbox_on");
            }
            else
            {
                resetCheck.Image = Config.getImg("tickbox_off");
            }
        }

        private void browseBtn_Click(object sender, EventArgs e)
        {
            browseBtn.BackgroundImage = WiFi_TH.Properties.Resources.browse_on;
            browseBtn.Refresh();
            Thread.Sleep(200);

            // The dialog opens at the current destination; only OK replaces it.
            FolderBrowserDialog fdlg = new FolderBrowserDialog();
            fdlg.SelectedPath = saveToFolder.Text;
            DialogResult result = fdlg.ShowDialog();
            if (result == DialogResult.OK)
                saveToFolder.Text = fdlg.SelectedPath;
            else
            {
                browseBtn.BackgroundImage = WiFi_TH.Properties.Resources.browse_off;
                return;
            }
            fdlg.Dispose();
            browseBtn.BackgroundImage = WiFi_TH.Properties.Resources.browse_off;

        }

    }
}
