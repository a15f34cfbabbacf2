/*
 * Event handlers for the sensor list form, which shows one panel per sensor inside innerPanel.
 * Each child control is named with a role prefix, an underscore and the sensor number, such as
 * sensor_3 or alarm_3. Handlers read that number back from the sender's name or from the context
 * menu's source control, then reach sibling controls through innerPanel.Controls["sensor_" + n].
 * Preview images are picked by building a resource name from the view size, the temperature unit
 * flag, the alarm or error state and the sensor type text. The delete flows store the archive
 * choice in archiveDelPath and archiveDelData before they act on the database or call
 * deletesensor.
 */
namespace WiFi_TH
{
    using System;
    using System.Data;
    using System.Data.OleDb;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using System.IO;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;
    using WiFi_TH.Properties;
    
    public partial class sensorlist : Form
    {
        /// <summary>
        /// Runs whenever a sensor's alarm label text changes and redraws that sensor to match. The
        /// text is compared with the translated On, Enabled and Disabled strings, so outside grid
        /// view any other text changes nothing. A checked insync box always wins and shows the sync
        /// image. Otherwise the alarm state, the error code and the unit flag choose the image.
        /// </summary>
        private void alarm_TextChanged(object sender, EventArgs e)
        {
            // The update is skipped only when sections 10 and 11 are both hidden; if either one is
            // shown, the handler goes on.
            if (!Config.hideSection(10) || !Config.hideSection(11))
            {
                Label label = (Label) sender;
                // Everything after the first underscore is the sensor number, so alarm_12 gives
                // 12; every sibling lookup below depends on this naming.
                string text = label.Name.Substring(label.Name.IndexOf("_") + 1);
                // A tempunit_ text of "1" selects the plain image names; any other value selects
                // the names that carry an extra f_ segment.
                Label label2 = (Label)this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text].Controls["tempunit_" + text];
                Panel panel = (Panel) this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text];
                Label label3 = (Label)this.innerPanel.Controls["sensor_" + text].Controls["sensortype_" + text];
                // An errorcode_ text of 0 or 4 keeps the normal image; any other code selects the
                // red_ variant further down.
                TextBox box = (TextBox)this.innerPanel.Controls["sensor_" + text].Controls["errorcode_" + text];
                CheckBox box2 = (CheckBox)this.innerPanel.Controls["sensor_" + text].Controls["insync_" + text];
                // Outside grid view the small images are used and the alarm label and icon are
                // toggled. Grid view uses the larger med images and never changes their
                // visibility.
                if (globalclass.sensorview != "grid")
                {
                    // When the alarm is on, the text label is hidden and the alarmon_ icon takes
                    // its place; batterytimer_Tick then makes that icon blink.
                    if (label.Text == Config.getTrans("moreinfo", "", "On"))
                    {
                        label.Visible = false;
                        this.innerPanel.Controls["sensor_" + text].Controls["alarmon_" + text].Visible = true;
                        // List view only swaps the label and icon visibility and leaves the
                        // preview background as it is.
                        if (globalclass.sensorview != "list")
                        {
                            if (box2.Checked)
                            {
                                panel.BackgroundImage = Resources.sensor_small_sync;
                            }
                            else if (label2.Text == "1")
                            {
                                // The image name is built from the type text: lowercased, the
                                // shared type prefix removed and every + turned into plus. With
                                // unit 1, a type ending in ab+ maps to sensor_small_alarm_abplus.
                                // ResourceManager.GetObject returns null for an unknown name,
                                // which clears the background.
                                panel.BackgroundImage = (Image) Resources.ResourceManager.GetObject("sensor_small_alarm_" + label3.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                            }
                            else
                            {
                                panel.BackgroundImage = (Image) Resources.ResourceManager.GetObject("sensor_small_f_alarm_" + label3.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                            }
                        }
                    }
                    else if (label.Text == Config.getTrans("moreinfo", "", "Enabled"))
                    {
                        // Enabled shows the label in the form's gr colour, and Disabled below
                        // shows it in white. Both hide the alarm icon and use the same image
                        // choice.
                        label.ForeColor = this.gr;
                        label.Visible = true;
                        this.innerPanel.Controls["sensor_" + text].Controls["alarmon_" + text].Visible = false;
                        if (globalclass.sensorview != "list")
                        {
                            if (box2.Checked)
                            {
                                panel.BackgroundImage = Resources.sensor_small_sync;
                            }
                            else if ((box.Text == "0") || (box.Text == "4"))
                            {
                                // An error code of 0 or 4 gives the normal small image, split
                                // again by the unit flag.
                                if (label2.Text == "1")
                                {
                                    panel.BackgroundImage = (Image) Resources.ResourceManager.GetObject("sensor_small_" + label3.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                                }
                                else
                                {
                                    panel.BackgroundImage = (Image) Resources.ResourceManager.GetObject("sensor_small_f_" + label3.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                                }
                            }
                            else if (label2.Text == "1")
                            {
                                // Any error code other than 0 or 4 uses the red_ image set, still
                                // split by the unit flag.
                                panel.BackgroundImage = (Image) Resources.ResourceManager.GetObject("sensor_small_red_" + label3.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                            }
                            else
                            {
                                panel.BackgroundImage = (Image) Resources.ResourceManager.GetObject("sensor_small_f_red_" + label3.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                            }
                        }
                    }
                    else if (label.Text == Config.getTrans("moreinfo", "", "Disabled"))
                    {
                        label.ForeColor = Color.White;
                        label.Visible = true;
                        this.innerPanel.Controls["sensor_" + text].Controls["alarmon_" + text].Visible = false;
                        if (globalclass.sensorview != "list")
                        {
                            if (box2.Checked)
                            {
                                panel.BackgroundImage = Resources.sensor_small_sync;
                            }
                            else if ((box.Text == "0") || (box.Text == "4"))
                            {
                                if (label2.Text == "1")
                                {
                                    panel.BackgroundImage = (Image) Resources.ResourceManager.GetObject("sensor_small_" + label3.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                                }
                                else
                                {
                                    panel.BackgroundImage = (Image) Resources.ResourceManager.GetObject("sensor_small_f_" + label3.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                                }
                            }
                            else if (label2.Text == "1")
                            {
                                panel.BackgroundImage = (Image) Resources.ResourceManager.GetObject("sensor_small_red_" + label3.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                            }
                            else
                            {
                                panel.BackgroundImage = (Image) Resources.ResourceManager.GetObject("sensor_small_f_red_" + label3.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                            }
                        }
                    }
                }
                else if (label.Text == Config.getTrans("moreinfo", "", "On"))
                {
                    // In grid view with the alarm on, sync still comes first and then the unit
                    // flag picks the med alarm image. The error code is not checked here.
                    if (box2.Checked)
                    {
                        panel.BackgroundImage = Resources.wifith_sync;
                    }
                    else if (label2.Text == "1")
                    {
                        panel.BackgroundImage = (Image)Resources.ResourceManager.GetObject("sensor_med_alarm_" + label3.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus").Replace("+", "plus"));
                    }
                    else
                    {
                        panel.BackgroundImage = (Image) Resources.ResourceManager.GetObject("sensor_med_f_alarm_" + label3.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus").Replace("+", "plus"));
                    }
                }
                else if (box2.Checked)
                {
                    // In grid view, any text other than On goes through the same sync, error code
                    // and unit checks as the other branches, using med images and wifith_sync for
                    // sync.
                    panel.BackgroundImage = Resources.wifith_sync;
                }
                else if ((box.Text == "0") || (box.Text == "4"))
                {
                    if (label2.Text == "1")
                    {
                        panel.BackgroundImage = (Image)Resources.ResourceManager.GetObject("sensor_med_" + label3.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus").Replace("+", "plus"));
                    }
                    else
                    {
                        panel.BackgroundImage = (Image) Resources.ResourceManager.GetObject("sensor_med_f_" + label3.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus").Replace("+", "plus"));
                    }
                }
                else if (label2.Text == "1")
                {
                    panel.BackgroundImage = (Image) Resources.ResourceManager.GetObject("sensor_med_red_" + label3.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus").Replace("+", "plus"));
                }
                else
                {
                    panel.BackgroundImage = (Image) Resources.ResourceManager.GetObject("sensor_med_f_red_" + label3.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus").Replace("+", "plus"));
                }
            }
        }

        /// <summary>
        /// Colours the next-reading countdown of a connected sensor. The label text must start with
        /// an integer followed by sec, for example -5 sec. If sec is missing, IndexOf gives -1 and
        /// Substring throws. If the part before sec is not a number, Convert.ToInt32 throws.
        /// </summary>
        private void nextread_TextChanged(object sender, EventArgs e)
        {
            Label label = (Label) sender;
            int seconds = Convert.ToInt32(label.Text.Substring(0, label.Text.IndexOf("sec")).Trim());
            string text = label.Name.Substring(label.Name.IndexOf("_") + 1);
            // Only sensors whose connect_ label shows the translated Connected text are
            // recoloured; all others keep their current colour.
            if (((Label)this.innerPanel.Controls["sensor_" + text].Controls["connect_" + text]).Text == Config.getTrans("sensorlist", "", "Connected"))
            {
                // Trace: -5 gives orange and -15 gives red. -10 fails the first two tests and
                // lands on the third, giving gr, as does any value of zero or more. Every value
                // that reaches the third test meets it.
                if ((seconds < 0) && (seconds > -10))
                {
                    label.ForeColor = Color.Orange;
                }
                else if (seconds < -10)
                {
                    label.ForeColor = Color.Red;
                }
                else if (seconds >= -20)
                {
                    label.ForeColor = this.gr;
                }
            }
        }

        /// <summary>
        /// Converts Celsius to Fahrenheit as 1.8 × c + 32, rounds to one decimal, then rounds to
        /// nodps places. Math.Round rounds midpoints to even by default, so c = 21.37 gives 70.466,
        /// then 70.5, then 70 when nodps is 0. A nodps above 1 cannot bring back precision lost in
        /// the first rounding. Math.Round throws for a nodps below 0 or above 15.
        /// </summary>
        public static double ctof(double c, int nodps)
        {
            return Math.Round(Math.Round((double) ((1.8 * c) + 32.0), 1), nodps);
        }

        /// <summary>
        /// Same as the two-argument form with nodps set to 1, so the second rounding leaves the
        /// value unchanged.
        /// </summary>
        public static double ctof(double c)
        {
            return Math.Round(Math.Round((double) ((1.8 * c) + 32.0), 1), 1);
        }

        /// <summary>
        /// Deletes, and can first archive, all stored readings of the sensor under the context
        /// menu.
        /// </summary>
        private void deleteReadingsaToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // SourceControl is the control the context menu was opened on. It may be the sensor
            // panel, one of its labels or a picture box.
            Control sourceControl = ((ContextMenuStrip) ((ToolStripMenuItem) sender).Owner).SourceControl;
            int sensorno = 0;
            try
            {
                // Each cast is tried in turn. A wrong type throws InvalidCastException and a name
                // without an underscore throws IndexOutOfRangeException; both are caught so the
                // next type is tried. If none works, the handler returns without asking anything.
                sensorno = Convert.ToInt32(((Panel) sourceControl).Name.Split(new char[] { '_' })[1]);
            }
            catch
            {
                try
                {
                    Label label = (Label)sourceControl;
                    string name = label.Name;
                    sensorno = Convert.ToInt32(label.Name.Split(new char[] { '_' })[1]);
                }
                catch
                {
                    try
                    {
                        sensorno = Convert.ToInt32(((PictureBox)sourceControl).Name.Split(new char[] { '_' })[1]);
                    }
                    catch
                    {
                        return;
                    }
                }
            }
            // Sensors of the alert type keep no readings, so only a notice is shown for them.
            if (this.innerPanel.Controls["sensor_" + sensorno].Controls["sensortype_" + sensorno].Text.ToLower() == "el-wifi-alert")
            {
                MessageBox.Show(Config.getTrans("msgbox", "", "The EL-WiFi-Alert does not store readings"), Config.getTrans("msgboxlabel", "", "No Readings"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                string[] confirmText = new string[] {Config.getTrans("msgbox", "", "Are you sure you want to delete all readings for this"), " ", Config.sensorname, "?"};
                // Answering No ends the handler here with nothing changed.
                if (MessageBox.Show(string.Concat(confirmText), Config.getTrans("msgboxlabel", "", "Are you sure?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }
                // The archive fields are reset first so a choice from an earlier deletion is never
                // reused.
                this.archiveDelPath = "";
                this.archiveDelData = false;
                string[] archiveText = new string[] {Config.getTrans("msgbox", "", "Would you like to archive"), " ", Config.sensorname, " ", Config.getTrans("msgbox", "", "data"), "?"};
                if (MessageBox.Show(string.Concat(archiveText), Config.getTrans("msgboxlabel", "", "Archive Data"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                {
                    FolderBrowserDialog dialog = new FolderBrowserDialog();
                    if (dialog.ShowDialog() == DialogResult.OK)
                    {
                        this.archiveDelPath = dialog.SelectedPath;
                    }
                    else
                    {
                        // Cancelling the folder dialog stops the whole deletion, not just the
                        // archive step.
                        this.archiveDelPath = "";
                        return;
                    }
                    this.archiveDelData = true;
                }
                // Maps the on-screen sensor number to its database sensorid. ExecuteScalar runs
                // once to test for DBNull and again to read the value.
                OleDbCommand command = new OleDbCommand(@"SELECT sensorid from sensors where sensorno = " + sensorno.ToString(), globalclass.dbconn);
                if (!Convert.IsDBNull(command.ExecuteScalar()))
                {
                    int id = Convert.ToInt32(command.ExecuteScalar());
                    // path2 is the software's folder under the user's personal documents folder,
                    // and it is passed as the first path to archiveToFolder.
                    string path2 = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), (string) Config.softwarename);
                    if (globalclass.useSQL)
                    {
                        // With SQL storage, replaceSQLdata must succeed before anything else runs.
                        // Then the data is archived to the chosen folder if the user asked for it;
                        // otherwise deleteAllData runs. A false result only shows an error
                        // message.
                        if (sqlBits.replaceSQLdata(id, true))
                        {
                            if (this.archiveDelData)
                            {
                                globalclass.archiveToFolder(path2, this.archiveDelPath, id);
                            }
                            else
                            {
                                sqlBits.deleteAllData(id);
                            }
                        }
                        else
                        {
                            MessageBox.Show(Config.getTrans("msgbox", "", "Error deleting readings, please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Deleting"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                    else
                    {
                        // Without SQL, archiving runs first if the user asked for it, then
                        // createCSV. A false result from createCSV is the only failure reported.
                        if (this.archiveDelData)
                        {
                            globalclass.archiveToFolder(path2, this.archiveDelPath, id);
                        }
                        if (!globalclass.createCSV(id, false, true, true, false))
                        {
                            MessageBox.Show(Config.getTrans("msgbox", "", "Error deleting readings, please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Deleting"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Animation tick for the battery and alarm icons, with its counters kept as label text.
        /// batch steps 1 to 5 and wraps, because 5 plus one gives 6, which is reset to 1. batfl
        /// alternates between 0 and 5 and drives the blinking.
        /// </summary>
        private void batterytimer_Tick(object sender, EventArgs e)
        {
            if (this.batch.Text == "")
            {
                this.batch.Text = "1";
            }
            else
            {
                this.batch.Text = (Convert.ToInt32(this.batch.Text) + 1).ToString();
                if (this.batch.Text == "6")
                {
                    this.batch.Text = "1";
                }
            }
            if (this.batfl.Text == "")
            {
                this.batfl.Text = "0";
            }
            else if (this.batfl.Text == "5")
            {
                this.batfl.Text = "0";
            }
            else
            {
                this.batfl.Text = "5";
            }
            // In grid view no battery or alarm icons are updated here.
            if (globalclass.sensorview != "grid")
            {
                // Column 4 of each row holds the sensor number used to build the control names.
                foreach (DataRow row in this.ds.Tables[0].Rows)
                {
                    // Any failure for one row, such as a missing control, is swallowed so the
                    // remaining sensors still update.
                    try
                    {
                        string str = this.innerPanel.Controls["sensor_" + row[4].ToString()].Controls["battery_" + row[4].ToString()].Text;
                        PictureBox box = (PictureBox) this.innerPanel.Controls["sensor_" + row[4].ToString()].Controls["batterylev_" + row[4].ToString()];
                        if ((str != null) && (str != ""))
                        {
                            // The battery text is compared without its percent sign. 130 shows the
                            // error image. 120 blinks between batt5 and batt0 with batfl. 110
                            // steps through batt1ch and batt2 to batt5 with batch. Any other value
                            // leaves the image unchanged.
                            str = str.Replace("%", "");
                            if (str == "130")
                            {
                                box.Image = Config.getImg("batterr");
                            }
                            else if (str == "120")
                            {
                                if (this.batfl.Text == "5")
                                {
                                    box.Image = Config.getImg("batt5");
                                }
                                else
                                {
                                    box.Image = Config.getImg("batt0");
                                }
                            }
                            else if (str == "110")
                            {
                                if (this.batch.Text == "5")
                                {
                                    box.Image = Config.getImg("batt5");
                                }
                                else if (this.batch.Text == "4")
                                {
                                    box.Image = Config.getImg("batt4");
                                }
                                else if (this.batch.Text == "3")
                                {
                                    box.Image = Config.getImg("batt3");
                                }
                                else if (this.batch.Text == "2")
                                {
                                    box.Image = Config.getImg("batt2");
                                }
                                else if (this.batch.Text == "1")
                                {
                                    box.Image = Config.getImg("batt1ch");
                                }
                            }
                        }
                        string text = this.innerPanel.Controls["sensor_" + row[4].ToString()].Controls["alarm_" + row[4].ToString()].Text;
                        PictureBox box2 = (PictureBox) this.innerPanel.Controls["sensor_" + row[4].ToString()].Controls["alarmon_" + row[4].ToString()];
                        // An alarm that is on blinks between the two alarm images in step with
                        // batfl; otherwise the icon is hidden.
                        if (text == Config.getTrans("moreinfo", "", "On"))
                        {
                            if (this.batfl.Text == "5")
                            {
                                box2.Image = Resources.alarm;
                            }
                            else
                            {
                                box2.Image = Resources.alarm2;
                            }
                        }
                        else
                        {
                            box2.Visible = false;
                        }
                    }
                    catch
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Marks the sensor's alarm for reset in the database and clears its alarmalready_ text.
        /// </summary>
        private void resetAlarmToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Control sourceControl = ((ContextMenuStrip) ((ToolStripMenuItem) sender).Owner).SourceControl;
            int sensorno = 0;
            try
            {
                // Uses the same three-cast lookup of the sensor number as the delete-readings
                // handler; if it fails, the handler returns before any update.
                sensorno = Convert.ToInt32(((Panel) sourceControl).Name.Split(new char[] { '_' })[1]);
            }
            catch
            {
                try
                {
                    sensorno = Convert.ToInt32(((Label)sourceControl).Name.Split(new char[] { '_'})[1]);
                }
                catch
                {
                    try
                    {
                        sensorno = Convert.ToInt32(((PictureBox)sourceControl).Name.Split(new char[] { '_' })[1]);
                    }
                    catch
                    {
                        return;
                    }
                }
            }
            try
            {
                // Database errors are ignored, and the alarmalready_ text is cleared whether or
                // not the update ran.
                new OleDbCommand(@"UPDATE sensors set resetalarm = 1 where sensorno = " + sensorno.ToString(), globalclass.dbconn).ExecuteNonQuery();
            }
            catch
            {
            }
            this.innerPanel.Controls["sensor_" + sensorno].Controls["alarmalready_" + sensorno].Text = "";
        }

        /// <summary>
        /// Sets ctrldown when a key is pressed with Control held. Only the release of the Control
        /// key itself clears it, in sensorlist_KeyUp.
        /// </summary>
        private void sensorlist_KeyDown(object sender, KeyEventArgs e)
        {
            if ((e.Modifiers & Keys.Control) == Keys.Control)
            {
                this.ctrldown = true;
            }
        }

        private void sensorlist_KeyUp(object sender, KeyEventArgs e)
        {
            // 0x11 is the key code of the Control key, Keys.ControlKey.
            if (e.KeyValue == 0x11)
            {
                this.ctrldown = false;
            }
        }

        /// <summary>
        /// Asks for confirmation, decides whether an archive is wanted, then hands off to
        /// deletesensor. Any answer other than No continues.
        /// </summary>
        private void deleteSensorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string[] confirmText = new string[] {Config.getTrans("msgbox", "", "Are you sure you want to delete the selected"), " ", Config.sensorname, "s?"};
            if (MessageBox.Show(string.Concat(confirmText), Config.getTrans("msgboxlabel", "", "Are you sure?"), MessageBoxButtons.YesNo, MessageBoxIcon.Exclamation) != DialogResult.No)
            {
                bool hasReadings = false;
                int index = 0;
                // selectsensor holds the selected sensor numbers, with 0 for empty slots. The loop
                // stops at the first selected sensor not of the alert type, because only such
                // sensors have readings to archive.
                while (index < selectsensor.Length)
                {
                    if ((selectsensor[index] == 0) || !(this.innerPanel.Controls["sensor_" + selectsensor[index]].Controls["sensortype_" + selectsensor[index]].Text.ToLower() != "el-wifi-alert"))
                    {
                        index++;
                        continue;
                    }
                    hasReadings = true;
                    break;
                }
                if (hasReadings)
                {
                    // This is the same archive prompt as for deleting readings; cancelling the
                    // folder dialog cancels the sensor deletion too.
                    this.archiveDelPath = "";
                    this.archiveDelData = false;
                    string[] archiveText = new string[] {Config.getTrans("msgbox", "", "Would you like to archive"), " ", Config.sensorname, " ", Config.getTrans("msgbox", "", "data"), "?"};
                    if (MessageBox.Show(string.Concat(archiveText), Config.getTrans("msgboxlabel", "", "Archive Data"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    {
                        FolderBrowserDialog dialog = new FolderBrowserDialog();
                        if (dialog.ShowDialog() == DialogResult.OK)
                        {
                            this.archiveDelPath = dialog.SelectedPath;
                        }
                        else
                        {
                            this.archiveDelPath = "";
                            return;
                        }
                        this.archiveDelData = true;
                    }
                }
                else
                {
                    // If only alert-type sensors are selected, no archive prompt appears and both
                    // archive fields are cleared.
                    this.archiveDelPath = "";
                    this.archiveDelData = false;
                }
                // deletesensor runs after archiveDelPath and archiveDelData have been set by one
                // of the branches above.
                this.deletesensor();
            }
        }

        /// <summary>
        /// Keeps the mute icon, label and tooltip in step with the mute checkbox; the text names
        /// the action the next click will take.
        /// </summary>
        private void mute_CheckedChanged(object sender, EventArgs e)
        {
            if (this.mute.Checked)
            {
                this.muteicon.Image = Config.getImg("muteon");
                this.mutelabel.Text = Config.getTrans("sensorlist", "", "Unmute Alarm");
                this.toolTip1.SetToolTip(this.muteicon, Config.getTrans("sensorlist", "", "Unmute Alarm"));
            }
            else
            {
                this.muteicon.Image = Config.getImg("muteoff");
                this.mutelabel.Text = Config.getTrans("sensorlist", "", "Mute Alarm");
                this.toolTip1.SetToolTip(this.muteicon, Config.getTrans("sensorlist", "", "Mute Alarm"));
            }
        }

        /// <summary>
        /// Flips the checkbox, which raises mute_CheckedChanged to update the icon and text.
        /// </summary>
        private void muteicon_Click(object sender, EventArgs e)
        {
            if (this.mute.Checked)
            {
                this.mute.Checked = false;
            }
            else
            {
                this.mute.Checked = true;
            }
        }

        /// <summary>
        /// A right-click toggles shownr; in grid view it is ignored.
        /// </summary>
        private void label3_MouseDown(object sender, MouseEventArgs e)
        {
            if ((globalclass.sensorview != "grid") && (e.Button == MouseButtons.Right))
            {
                if (this.shownr)
                {
                    this.shownr = false;
                }
                else
                {
                    this.shownr = true;
                }
            }
        }

        private void muteicon_MouseEnter(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Opens the properties dialog for one sensor. The number of non-zero selectsensor entries
        /// must be 0 or 1, and with none selected the sensor under the context menu is still used.
        /// </summary>
        private void moreInfoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            short selected = 0;
            int index = 0;
            while (index < selectsensor.Length)
            {
                if (selectsensor[index] != 0)
                {
                    selected = (short) (selected + 1);
                }
                index++;
            }
            if (selected <= 1)
            {
                // Uses the same three-cast lookup of the sensor number from the context menu's
                // source control; if every cast fails, nothing is shown.
                Control sourceControl = ((ContextMenuStrip) ((ToolStripMenuItem) sender).Owner).SourceControl;
                int sensorno = 0;
                try
                {
                    sensorno = Convert.ToInt32(((Panel) sourceControl).Name.Split(new char[] { '_' })[1]);
                }
                catch
                {
                    try
                    {
                        Label label = (Label)sourceControl;
                        string name = label.Name;
                        sensorno = Convert.ToInt32(label.Name.Split(new char[] { '_' })[1]);
                    }
                    catch
                    {
                        try
                        {
                            sensorno = Convert.ToInt32(((PictureBox)sourceControl).Name.Split(new char[] { '_' })[1]);
                        }
                        catch
                        {
                            return;
                        }
                    }
                }
                // The dialog gets the database sensorid, not the on-screen number. Nothing opens
                // if the query returns DBNull.
                OleDbCommand command = new OleDbCommand(@"SELECT sensorid from sensors where sensorno = " + sensorno.ToString(), globalclass.dbconn);
                if (!Convert.IsDBNull(command.ExecuteScalar()))
                {
                    int sensorid = Convert.ToInt32(command.ExecuteScalar());
                    command.Dispose();
                    moreinfo info = new moreinfo(sensorid);
                    // ShowDialog blocks until the dialog closes, and the dialog is disposed
                    // afterwards.
                    info.ShowDialog();
                    info.Dispose();
                }
            }
            else
            {
                // With two or more sensors selected, only a notice is shown.
                string[] noticeText = new string[] {Config.getTrans("msgbox", "", "To display"), " ", Config.sensorname, " ", Config.getTrans("msgbox", "", "properties please select a single"), " ", Config.sensorname};
                MessageBox.Show(string.Concat(noticeText), Config.getTrans("msgboxlabel", "", "Unable to show properties"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void noprobe_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Switches a sensor's preview between its syncing look and its normal readings when its
        /// insync_ box changes. The sensor number is the second underscore-separated part of the
        /// checkbox name.
        /// </summary>
        private void insync_CheckedChanged(object sender, EventArgs e)
        {
            CheckBox checkBox = (CheckBox) sender;
            string text = checkBox.Name.Split(new char[] { '_' })[1];
            if (checkBox.Checked)
            {
                // When checked, readings are hidden. Grid view shows wifith_sync. The remaining
                // view also shows the translated Data Arriving status and sensor_small_sync. List
                // view only hides temperature and humidity.
                if (globalclass.sensorview == "grid")
                {
                    this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text].Controls["sensortemp_" + text].Visible = false;
                    this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text].Controls["sensorhumid_" + text].Visible = false;
                    this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text].Controls["sensortempremain_" + text].Visible = false;
                    Panel panel = (Panel)this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text];
                    panel.BackgroundImage = Resources.wifith_sync;
                    // Refresh repaints at once so the sync image appears without waiting for the
                    // next paint.
                    panel.Refresh();
                }
                else if (globalclass.sensorview == "list")
                {
                    this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text].Controls["sensortemp_" + text].Visible = false;
                    this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text].Controls["sensorhumid_" + text].Visible = false;
                }
                else
                {
                    this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text].Controls["sensortemp_" + text].Visible = false;
                    this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text].Controls["sensorhumid_" + text].Visible = false;
                    this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text].Controls["sensortempremain_" + text].Visible = false;
                    this.innerPanel.Controls["sensor_" + text].Controls["connect_" + text].Text = Config.getTrans("sensorlist", "", "Data Arriving");
                    this.innerPanel.Controls["sensor_" + text].Controls["connect_" + text].ForeColor = this.gr;
                    Panel panel2 = (Panel)this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text];
                    panel2.BackgroundImage = Resources.sensor_small_sync;
                    panel2.Refresh();
                }
            }
            else
            {
                // When unchecked, the type label decides which readouts come back.
                Label label = (Label)this.innerPanel.Controls["sensor_" + text].Controls["sensortype_" + text];
                if (globalclass.sensorview == "grid")
                {
                    this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text].Controls["sensortemp_" + text].Visible = true;
                    // Types in this first group show humidity and the tempremain readout. dtc, or
                    // any type containing dtp, shows humidity only. Other types show temperature
                    // alone.
                    if ((((label.Text.ToString().ToLower() == "el-wifi-th") || (label.Text.ToString().ToLower() == "el-wifi-th+")) || (label.Text.ToString().ToLower() == "el-wifi-thp+")) || (label.Text.ToString().ToLower() == "el-wifi-thp"))
                    {
                        this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text].Controls["sensorhumid_" + text].Visible = true;
                        this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text].Controls["sensortempremain_" + text].Visible = true;
                    }
                    else if ((label.Text.ToString().ToLower() == "el-wifi-dtc") || label.Text.ToString().ToLower().Contains("dtp"))
                    {
                        this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text].Controls["sensorhumid_" + text].Visible = true;
                    }
                    Panel panel3 = (Panel)this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text];
                    // The unit flag chooses between the med and med_f images, as in
                    // alarm_TextChanged.
                    if (this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text].Controls["tempunit_" + text].Text == "1")
                    {
                        panel3.BackgroundImage = (Image) Resources.ResourceManager.GetObject("sensor_med_" + label.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus").Replace("+", "plus"));
                    }
                    else
                    {
                        panel3.BackgroundImage = (Image) Resources.ResourceManager.GetObject("sensor_med_f_" + label.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus").Replace("+", "plus"));
                    }
                    panel3.Refresh();
                }
                else if (globalclass.sensorview == "list")
                {
                    // In list view, temperature and humidity come back only for the listed types;
                    // any other type keeps both hidden.
                    if ((((label.Text.ToString().ToLower() == "el-wifi-th") || (label.Text.ToString().ToLower() == "el-wifi-th+")) || (label.Text.ToString().ToLower() == "el-wifi-thp+")) || (((label.Text.ToString().ToLower() == "el-wifi-thp") || (label.Text.ToString().ToLower() == "el-wifi-dtc")) || label.Text.ToString().ToLower().Contains("dtp")))
                    {
                        this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text].Controls["sensortemp_" + text].Visible = true;
                        this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text].Controls["sensorhumid_" + text].Visible = true;
                    }
                }
                else
                {
                    this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text].Controls["sensortemp_" + text].Visible = true;
                    if ((((label.Text.ToString().ToLower() == "el-wifi-th") || (label.Text.ToString().ToLower() == "el-wifi-th+")) || (label.Text.ToString().ToLower() == "el-wifi-thp+")) || (label.Text.ToString().ToLower() == "el-wifi-thp"))
                    {
                        this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text].Controls["sensorhumid_" + text].Visible = true;
                        this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text].Controls["sensortempremain_" + text].Visible = true;
                    }
                    else if ((label.Text.ToString().ToLower() == "el-wifi-dtc") || label.Text.ToString().ToLower().Contains("dtp"))
                    {
                        this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text].Controls["sensorhumid_" + text].Visible = true;
                    }
                    Panel panel4 = (Panel)this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text];
                    // Replaces the Data Arriving status set while syncing and restores the gr
                    // colour.
                    this.innerPanel.Controls["sensor_" + text].Controls["connect_" + text].Text = "Connected";
                    this.innerPanel.Controls["sensor_" + text].Controls["connect_" + text].ForeColor = this.gr;
                    if (this.innerPanel.Controls["sensor_" + text].Controls["sensorprev_" + text].Controls["tempunit_" + text].Text == "1")
                    {
                        panel4.BackgroundImage = (Image) Resources.ResourceManager.GetObject("sensor_small_" + label.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                    }
                    else
                    {
                        panel4.BackgroundImage = (Image) Resources.ResourceManager.GetObject("sensor_small_f_" + label.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                    }
                }
                // Runs the error-code handler on this sensor's errorcode_ box so its current code
                // is applied again after the normal image is restored.
                this.errorcode_TextChanged((TextBox) this.innerPanel.Controls["sensor_" + text].Controls["errorcode_" + text], null);
            }
        }

        /// <summary>
        /// One-shot job: the timer disables itself first so it stops ticking. For a positive
        /// delsensorid, deletion, recreation and archiving run in that order, each only if the step
        /// before it succeeded. delsensorid is reset to 0 in every case, so this timer does not
        /// retry a failed attempt.
        /// </summary>
        private void delreadtimer_Tick(object sender, EventArgs e)
        {
            this.delreadtimer.Enabled = false;
            if (((globalclass.delsensorid > 0) && globalclass.deleteData(globalclass.delsensorid)) && globalclass.createData(globalclass.delsensorid))
            {
                globalclass.archiveIt(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), (string) Config.softwarename), globalclass.delsensorid);
            }
            globalclass.delsensorid = 0;
        }

    }
}
