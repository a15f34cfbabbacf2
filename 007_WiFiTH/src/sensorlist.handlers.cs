/*
 * Event handlers for the sensor list form: selecting sensor rows, opening a detail window for one
 * sensor, scrolling, and the close, graph, configure and delete actions. The shared selection
 * state is the integer array selectsensor, where 0 marks a free slot and any other value is a
 * selected sensor number. Each row is a Panel named "sensor_N" inside innerPanel, and its child
 * controls are found by names ending in "_N". A row shows as selected when its "selected_N"
 * picture holds the radio_on image and its background is set to 45,45,45; it shows as unselected
 * with radio_off and 61,59,60. The graph, configure and delete handlers read selectsensor, check
 * the database and stored files, and then hand off to methods on m_parent or to timers.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Management;

using System.Threading;
using System.Linq;
using System.Runtime.InteropServices;

namespace WiFi_TH
{
    public partial class sensorlist : Form
    {
        /// <summary>
        /// Handles the right button only. The sensor number is the text after the first underscore
        /// in the sender's Name, so "sensor_12" gives 12. The sender is cast to Panel, then Label,
        /// then PictureBox. A failed cast, a name with no underscore or a non-numeric part throws,
        /// and the next cast is tried. If all three fail, the handler returns and nothing changes.
        /// </summary>
        private void sensorrow_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // With select-all ticked, ctrldown is forced on, so the right-clicked sensor is
                // added to the current selection instead of replacing it.
                if (all.Checked) ctrldown = true;
                Int32 sensorno = 0;
                try
                {
                    // Index 1 of the split is taken, so "sensortemp_7" gives 7. A name with no
                    // underscore throws IndexOutOfRangeException, which the catch handles the same
                    // way as a bad cast.
                    sensorno = Convert.ToInt32(((Panel)sender).Name.Split(new char[] { '_' })[1]);
                    
                }
                catch
                {
                    try
                    {
                        sensorno = Convert.ToInt32(((Label)sender).Name.Split(new char[] { '_' })[1]);
                    }
                    catch
                    {
                        try
                        {
                            sensorno = Convert.ToInt32(((PictureBox)sender).Name.Split(new char[] { '_' })[1]);
                            
                        }
                        catch
                        {
                            return;
                        }
                    }
                }
                PictureBox sel;
                if (ctrldown)
                {
                    // Adds the sensor to the first free (zero) slot. If every slot is taken, the
                    // number is not stored, but the row below is still drawn as selected.
                    for (int i = 0; i < selectsensor.Length; i++)
                    {
                        if (selectsensor[i] == 0)
                        {
                            selectsensor[i] = sensorno;
                            break;
                        }
                    }
                    // The radio picture is a child of the row panel, so it is looked up through
                    // the panel's Controls by the same number suffix.
                    sel = (PictureBox)innerPanel.Controls["sensor_" + sensorno.ToString()].Controls["selected_" + sensorno.ToString()];
                    Panel newp = (Panel)innerPanel.Controls["sensor_" + sensorno.ToString()];
                    sel.Image = (Image)Config.getImg("radio_on");
                    newp.BackColor = Color.FromArgb(45, 45, 45);
                }
                else
                {
                    // Replace mode: select-all is cleared first because the result will be at most
                    // one selected sensor.
                    all.Checked = false;
                    selall.Image = (Image)Config.getImg("radio_off");
                    bool clicked = false;
                    // Every occupied slot is drawn unselected and zeroed, which leaves the array
                    // empty before the new sensor is stored.
                    for (int i = 0; i < selectsensor.Length; i++)
                    {
                        if (selectsensor[i] != 0)
                        {
                            sel = (PictureBox)innerPanel.Controls["sensor_" + selectsensor[i].ToString()].Controls["selected_" + selectsensor[i].ToString()];
                            Panel newp = (Panel)innerPanel.Controls["sensor_" + selectsensor[i].ToString()];
                            sel.Image = (Image)Config.getImg("radio_off");
                            newp.BackColor = Color.FromArgb(61, 59, 60);
                            selectsensor[i] = 0;
                            
                        }
                    }

                    if (!clicked)
                    {
                        // After the clear, slot 0 receives the clicked sensor, which becomes the
                        // only selection.
                        selectsensor[0] = sensorno;
                        sel = (PictureBox)innerPanel.Controls["sensor_" + sensorno.ToString()].Controls["selected_" + sensorno.ToString()];
                        Panel newp = (Panel)innerPanel.Controls["sensor_" + sensorno.ToString()];
                        sel.Image = (Image)Config.getImg("radio_on");
                        newp.BackColor = Color.FromArgb(45, 45, 45);
                    }
                }
                // Reset after every right click, so the next click starts in replace mode unless
                // something sets ctrldown again.
                ctrldown = false;

            }
        }

        /// <summary>
        /// Left-click selection. In ctrldown mode, clicking a selected sensor removes it and
        /// clicking an unselected one adds it. Without ctrldown, all selections are cleared; the
        /// clicked sensor then becomes the only selection, unless it was already selected, in which
        /// case it stays cleared. Example without ctrldown: selectsensor {3,5,0} and a click on 5
        /// clears both slots and leaves nothing selected, while a click on 4 gives {4,0,0}.
        /// </summary>
        private void sensorrow_click(object sender, EventArgs e)
        {
            // Mono raises Click for the right button too; on Windows the context menu takes it.
            if (e is MouseEventArgs me && me.Button != MouseButtons.Left) return;
            // The number is parsed from the sender's Name in the same Panel, Label, PictureBox
            // order as the right-click handler, and an unparsable sender returns with no change.
            Int32 sensorno = 0;
            try
            {
                sensorno = Convert.ToInt32(((Panel)sender).Name.Split(new char[] { '_' })[1]);
            }
            catch
            {
                try
                {
                    sensorno = Convert.ToInt32(((Label)sender).Name.Split(new char[] { '_' })[1]);
                }
                catch
                {
                    try
                    {
                        sensorno = Convert.ToInt32(((PictureBox)sender).Name.Split(new char[] { '_' })[1]);

                    }
                    catch
                    {
                        return;
                    }
                }
            }
            PictureBox sel;
            if (ctrldown)
            {
                bool clicked = false;
                // Only the first slot holding this number is cleared, because the loop breaks on
                // the first match.
                for (int i = 0; i < selectsensor.Length; i++)
                {
                    if (selectsensor[i] == System.Convert.ToInt32(sensorno))
                    {
                        clicked = true;
                        selectsensor[i] = 0;
                        break;
                    }
                }
                if (clicked)
                {
                    sel = (PictureBox)innerPanel.Controls["sensor_" + sensorno.ToString()].Controls["selected_" + sensorno.ToString()];
                    Panel newp = (Panel)innerPanel.Controls["sensor_" + sensorno.ToString()];
                    sel.Image = (Image)Config.getImg("radio_off");
                    newp.BackColor = Color.FromArgb(61, 59, 60);

                    // Removing any one sensor means not all sensors are selected, so the
                    // select-all box and its image are reset.
                    all.Checked = false;
                    selall.Image = (Image)Config.getImg("radio_off");
                    return;
                }

                // Not selected yet: the sensor is stored in the first free slot and drawn
                // selected.
                for (int i = 0; i < selectsensor.Length; i++)
                {
                    if (selectsensor[i] == 0)
                    {
                        selectsensor[i] = sensorno;
                        break;
                    }
                }
                sel = (PictureBox)innerPanel.Controls["sensor_" + sensorno.ToString()].Controls["selected_" + sensorno.ToString()];
                Panel newp2 = (Panel)innerPanel.Controls["sensor_" + sensorno.ToString()];
                sel.Image = (Image)Config.getImg("radio_on");
                newp2.BackColor = Color.FromArgb(45, 45, 45);
                
            }
            else
            {
                all.Checked = false;
                selall.Image = (Image)Config.getImg("radio_off");
                bool clicked = false;
                for (int i = 0; i < selectsensor.Length; i++)
                {
                    if (selectsensor[i] != 0)
                    {
                        // clicked records whether the target was among the old selection. In that
                        // case the clear below is the whole effect, and the sensor toggles off.
                        if (selectsensor[i] == sensorno) clicked = true;
                        sel = (PictureBox)innerPanel.Controls["sensor_" + selectsensor[i].ToString()].Controls["selected_" + selectsensor[i].ToString()];
                        Panel newp = (Panel)innerPanel.Controls["sensor_" + selectsensor[i].ToString()];
                        sel.Image = (Image)Config.getImg("radio_off");
                        newp.BackColor = Color.FromArgb(61, 59, 60);
                        selectsensor[i] = 0;
                        
                    }
                }

                // Only a sensor that was not selected before becomes the single selection in slot
                // 0.
                if (!clicked)
                {
                    selectsensor[0] = sensorno;
                    sel = (PictureBox)innerPanel.Controls["sensor_" + sensorno.ToString()].Controls["selected_" + sensorno.ToString()];
                    Panel newp3 = (Panel)innerPanel.Controls["sensor_" + sensorno.ToString()];
                    sel.Image = (Image)Config.getImg("radio_on");
                    newp3.BackColor = Color.FromArgb(45, 45, 45);
                }
                
            }

        }

        /// <summary>
        /// Opens the detail window for one sensor. In grid view the click first goes through the
        /// row selection logic. The handler then takes the sensor number, returns if the row's
        /// "insync_N" box is ticked, and hides the value labels on every row. It captures the
        /// form's screen area to a bitmap file and restores the labels by sensor type. Last, it
        /// shows a sensor form that uses the capture as its background and copies in the row's
        /// values.
        /// </summary>
        private void sensor_Click(object sender, EventArgs e)
        {
            if (e is MouseEventArgs me && me.Button != MouseButtons.Left) return;
          
            // Grid view calls the selection handler too, so a left click there both selects the
            // row and opens the detail window.
            if (globalclass.sensorview == "grid") sensorrow_click(sender, e);
            // sensorno stays -1 when the sender is none of the three control types.
            int sensorno = -1;
            try
            {
                sensorno = Convert.ToInt32(((Panel)sender).Name.Split(new char[] { '_' })[1]);
            }
            catch
            {
                try
                {
                    sensorno = Convert.ToInt32(((PictureBox)sender).Name.Split(new char[] { '_' })[1]);
                }
                catch
                {
                    try
                    {
                        sensorno = Convert.ToInt32(((Label)sender).Name.Split(new char[] { '_' })[1]);
                    }
                    catch
                    {
                    }
                }

            }
            // The row's "insync_N" checkbox controls whether the detail window can open: when it
            // is ticked, the click does nothing more.
            CheckBox nosync = (CheckBox)innerPanel.Controls["sensor_" + sensorno.ToString()].Controls["insync_" + sensorno.ToString()];
            if (nosync.Checked == true)
            {
                return;
            }
            if (sensorno > -1)
            {
                // Column 4 of each row in ds.Tables[0] is the sensor number used in control names.
                // The temperature, remaining-temperature and humidity labels of every row are
                // hidden so the capture taken below is made without them.
                foreach (DataRow readrow in ds.Tables[0].Rows)
                {
                    innerPanel.Controls["sensor_" + readrow[4].ToString()].Controls["sensorprev_" + readrow[4].ToString()].Controls["sensortemp_" + readrow[4].ToString()].Visible = false;
                    innerPanel.Controls["sensor_" + readrow[4].ToString()].Controls["sensorprev_" + readrow[4].ToString()].Controls["sensortempremain_" + readrow[4].ToString()].Visible = false;
                    innerPanel.Controls["sensor_" + readrow[4].ToString()].Controls["sensorprev_" + readrow[4].ToString()].Controls["sensorhumid_" + readrow[4].ToString()].Visible = false;

                }
                // Refresh repaints at once, so the hidden labels are gone from the screen before
                // the capture.
                this.Refresh();
                
                // The modal form is placed over this form, using the parent's border width and
                // title bar height as offsets and 2 pixels larger each way. The 100 ms sleep gives
                // it time to paint before the screen is copied.
                modal f1 = new modal();
                f1.Left = m_parent.Left + globalclass.bwidth;
                f1.Top = m_parent.Top + globalclass.tbar;
                f1.Width = this.Width + 2;
                f1.Height = this.Height + 2;
                f1.Show();
                f1.Refresh();
                Thread.Sleep(100);
                // The freezer is kept on m_parent.ff. sensorlist_Shown unfreezes it and clears the
                // field.
                m_parent.ff = new FormFreezer(this, m_parent, true); 
                Graphics g = this.CreateGraphics();
                Rectangle screenGrab = new Rectangle(0, 0, this.Width, this.Height);
                PictureBox pictureBox1 = new PictureBox();
                // The Bitmap constructor that takes a Graphics uses its resolution. The pixels are
                // then filled by CopyFromScreen starting at the client origin in screen
                // coordinates. Because this copies whatever is on screen, the overlay lying over
                // the form is part of the image.
                pictureBox1.Image = new Bitmap(screenGrab.Width, screenGrab.Height, g);
                Graphics ga = Graphics.FromImage(pictureBox1.Image);
                ga.CopyFromScreen(this.PointToScreen(new Point(0, 0)), new Point(0, 0), new System.Drawing.Size(this.Width, this.Height));
                ga.Dispose();
                try
                {
                    // CreateDirectory has no effect if the folder already exists. Any error is
                    // ignored here and would show up as a failed Save below.
                    Directory.CreateDirectory(globalclass.temppath);
                }
                catch { }
                int attempts = 0;
                int rand = 0;
                // The bitmap is saved under a random name "sens" plus a number from 10 to 998,
                // since Next excludes its upper bound. Each failed save tries a new number. On the
                // 20th failure the user is warned and Application.Restart is called.
                while (true)
                {
                    rand = new Random().Next(10, 999);
                    try
                    {
                        pictureBox1.Image.Save(globalclass.temppath + "\\sens" + rand.ToString() + ".bmp", System.Drawing.Imaging.ImageFormat.Bmp);
                    }
                    catch
                    {
                        attempts++;
                        if (attempts < 20) continue;
                        MessageBox.Show(Config.getTrans("msgbox", "", "Error saving meter information, the software will now restart"), Config.getTrans("msgbox", "", "Error Saving"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        Application.Restart();
                    }
                    // Reached after a successful save, or after the restart request on the 20th
                    // failure. rand keeps the number the file was saved under, which is reused
                    // below to load it.
                    break;
                }
                f1.Close();
                // mytemp takes column 8 of the row whose sensor number matches, and is later shown
                // as the text of the detail form's "tempunit" control.
                int mytemp = 0;
                string sensortype = ""; ;
                foreach (DataRow readrow in ds.Tables[0].Rows)
                {
                    CheckBox nosync2 = (CheckBox)innerPanel.Controls["sensor_" + readrow[4].ToString()].Controls["insync_" + readrow[4].ToString()];
                    if (Convert.ToInt32(readrow[4]) == sensorno)
                    {
                        mytemp = Convert.ToInt32(readrow[8]);
                    }
                    // Labels come back only on rows whose "insync_N" box is clear, and which
                    // labels depends on the row's type text from its "sensortype_N" label. The
                    // first group gets all three labels. The second group (an exact match, or any
                    // type containing "dtp") gets temperature and humidity. The third group gets
                    // temperature unless its "noprobe_N" box is ticked. The fourth group gets
                    // temperature. Any other type keeps all three labels hidden.
                    sensortype = innerPanel.Controls["sensor_" + readrow[4].ToString()].Controls["sensortype_" + readrow[4].ToString()].Text;
                    if (nosync2.Checked == false)
                    {
                        if (sensortype.ToLower() == "el-wifi-th" || sensortype.ToLower() == "el-wifi-th+" || sensortype.ToLower() == "el-wifi-thp" || sensortype.ToLower() == "el-wifi-thp+")
                        {
                            innerPanel.Controls["sensor_" + readrow[4].ToString()].Controls["sensorprev_" + readrow[4].ToString()].Controls["sensortemp_" + readrow[4].ToString()].Visible = true;
                            innerPanel.Controls["sensor_" + readrow[4].ToString()].Controls["sensorprev_" + readrow[4].ToString()].Controls["sensortempremain_" + readrow[4].ToString()].Visible = true;
                            innerPanel.Controls["sensor_" + readrow[4].ToString()].Controls["sensorprev_" + readrow[4].ToString()].Controls["sensorhumid_" + readrow[4].ToString()].Visible = true;

                        }
                        else if (sensortype.ToLower() == "el-wifi-dtc" || sensortype.ToLower().Contains("dtp"))
                        {
                            innerPanel.Controls["sensor_" + readrow[4].ToString()].Controls["sensorprev_" + readrow[4].ToString()].Controls["sensortemp_" + readrow[4].ToString()].Visible = true;
                            innerPanel.Controls["sensor_" + readrow[4].ToString()].Controls["sensorprev_" + readrow[4].ToString()].Controls["sensorhumid_" + readrow[4].ToString()].Visible = true;
                        }
                        else if (sensortype.ToLower() == "el-wifi-tp" || sensortype.ToLower() == "el-wifi-tp+" || sensortype.ToLower() == "el-wifi-tc")
                        {
                            // For the probe group, a ticked "noprobe_N" box keeps the temperature
                            // label hidden.
                            CheckBox noprobe = (CheckBox)innerPanel.Controls["sensor_" + readrow[4].ToString()].Controls["noprobe_" + readrow[4].ToString()];
                            if (noprobe.Checked != true)
                            {
                                innerPanel.Controls["sensor_" + readrow[4].ToString()].Controls["sensorprev_" + readrow[4].ToString()].Controls["sensortemp_" + readrow[4].ToString()].Visible = true;
                            }
                            else
                            {
                                innerPanel.Controls["sensor_" + readrow[4].ToString()].Controls["sensorprev_" + readrow[4].ToString()].Controls["sensortemp_" + readrow[4].ToString()].Visible = false;
                            }
                        }
                        else if (sensortype.ToLower() == "el-wifi-t" || sensortype.ToLower() == "el-wifi-t+")
                        {
                            innerPanel.Controls["sensor_" + readrow[4].ToString()].Controls["sensorprev_" + readrow[4].ToString()].Controls["sensortemp_" + readrow[4].ToString()].Visible = true;
                        }
                    }

                }

                // The detail form gets this list, the sensor number and the parent, and uses the
                // saved capture as its background. Its size is the parent's inner area: width is
                // the parent width minus two border widths minus 4, and height is the parent
                // height minus one border width, the title bar and 4. For example, a parent of
                // 1000 by 700 with border 8 and title bar 30 gives 980 by 658.
                sensor newpaned = new sensor(this,sensorno,m_parent);
                newpaned.BackgroundImage = new Bitmap(globalclass.temppath + "\\sens" + rand.ToString() + ".bmp");
                newpaned.Left = 0;
                newpaned.Top = 0;
                newpaned.Width = m_parent.Width - globalclass.bwidth * 2 - 4;
                newpaned.Height = m_parent.Height - globalclass.bwidth - globalclass.tbar - 4;
                // Values are copied as text from the chosen row's preview labels into the detail
                // form's controls named temp, tempremain, humid and sensorname.
                newpaned.Controls["temp"].Text = innerPanel.Controls["sensor_" + sensorno.ToString()].Controls["sensorprev_" + sensorno.ToString()].Controls["sensortemp_" + sensorno.ToString()].Text;
                newpaned.Controls["tempremain"].Text = innerPanel.Controls["sensor_" + sensorno.ToString()].Controls["sensorprev_" + sensorno.ToString()].Controls["sensortempremain_" + sensorno.ToString()].Text;
                newpaned.Controls["humid"].Text = innerPanel.Controls["sensor_" + sensorno.ToString()].Controls["sensorprev_" + sensorno.ToString()].Controls["sensorhumid_" + sensorno.ToString()].Text;
                newpaned.Controls["sensorname"].Text = innerPanel.Controls["sensor_" + sensorno.ToString()].Controls["sensorname_" + sensorno.ToString()].Text;
                newpaned.Controls["tempunit"].Text = mytemp.ToString();
                
                // Setting MdiParent makes the detail form a child window inside m_parent.
                newpaned.MdiParent = m_parent;
                newpaned.Show();
            }
        }

        /// <summary>
        /// The scrollbar value is assigned as a positive offset, which is what the
        /// AutoScrollPosition setter takes even though its getter returns negative values. DoEvents
        /// processes pending paint messages so the panel redraws while the scrollbar is dragged.
        /// </summary>
        private void customScrollbar1_Scroll(object sender, EventArgs e)
        {
            innerPanel.AutoScrollPosition = new Point(0, this.customScrollbar1.Value);
            this.customScrollbar1.Invalidate();
            Application.DoEvents();
           
        }
        /// <summary>
        /// Shows the pressed image on the nextoff control and holds it for 200 ms so it is visible
        /// before the parent hides the form.
        /// </summary>
        private void closeoff_Click(object sender, EventArgs e)
        {
            this.nextoff.BackgroundImage = global::WiFi_TH.Properties.Resources.new_back2_on;
            this.Refresh();
            Thread.Sleep(200);
            m_parent.hideexisting();
        }

        /// <summary>
        /// Releases the freeze set up before this form was shown, for example by sensor_Click.
        /// Clearing the field keeps a second Shown event from unfreezing again.
        /// </summary>
        private void sensorlist_Shown(object sender, EventArgs e)
        {
            if (m_parent.ff != null) {
            m_parent.ff.Unfreeze(true);
            m_parent.ff = null;}
           
        }

        /// <summary>
        /// Each timer tick refreshes the rows through updatesensors.
        /// </summary>
        private void readtimer_Tick(object sender, EventArgs e)
        {
            updatesensors();
        }

        /// <summary>
        /// On closing, the battery timer is stopped and both the stopped and gotdata flags are set
        /// to true.
        /// </summary>
        private void sensorlist_FormClosing(object sender, FormClosingEventArgs e)
        {
            batterytimer.Enabled = false;
            stopped = true;
            gotdata = true;
        }

        /// <summary>
        /// Graph action; it needs exactly one selected sensor. The count stops at 2, meaning more
        /// than one. For example, {0,6,0,9} sets sensorno to 6 and then meets 9, so the count
        /// becomes 2 and a warning is shown.
        /// </summary>
        private void label10_Click(object sender, EventArgs e)
        {
            int sensors = 0;
            int sensorno = -1;
            for (int i = 0; i < selectsensor.Length; i++)
            {
                if (selectsensor[i] != 0) {
                    if (sensors == 1) {
                        sensors = 2;
                        break;
                    }
                    sensors = 1;
                    sensorno = selectsensor[i];
                }
            }
            if (sensors == 2)
            {
                MessageBox.Show(Config.getTrans("msgbox", "", "You can not graph multiple sensors, please select a single sensor and try again"), Config.getTrans("msgboxlabel", "", "Unable to produce graph"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;

            }
            if (sensors == 0)
            {
                MessageBox.Show(Config.getTrans("msgbox", "", "You have not selected a sensor to produce a graph for"), Config.getTrans("msgboxlabel", "", "Unable to produce graph"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;

            }
           
            // -200 is the marker for an unread temperature. It stays only if the temperature query
            // throws, and then "Unable to locate selected sensor" is shown.
            int sensid = 0;
            string macaddress = "";
            float tempmem = -200f;
            try 
            {
                

                    // Three separate scalar queries by sensor number read the id, MAC address and
                    // type. If no row is found, the ToString calls on the null result throw, and
                    // the outer catch shows the read error. Dots in the address become dashes
                    // because the value is used in file names.
                    OleDbCommand cmd = new OleDbCommand("SELECT sensorid from sensors where sensorno = " + sensorno.ToString(), globalclass.dbconn);
                    sensid = Convert.ToInt32(cmd.ExecuteScalar());
                    cmd.Dispose();

                    cmd = new OleDbCommand("SELECT macaddress from sensors where sensorno = " + sensorno.ToString(), globalclass.dbconn);
                    macaddress = cmd.ExecuteScalar().ToString().Replace('.', '-');
                    cmd.Dispose();
                    
                    cmd = new OleDbCommand("SELECT sensortype from sensors where sensorno = " + sensorno.ToString(), globalclass.dbconn);
                    string sensortype =cmd.ExecuteScalar().ToString();
                    cmd.Dispose();

                    // Alert modules are refused before the temperature is read.
                    if (sensortype.ToLower().Contains("alert"))
                    {
                        MessageBox.Show(Config.getTrans("msgbox", "", "You cannot view a graph for an alert module"), Config.getTrans("msgboxlabel", "", "Unable to view graph"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    cmd = new OleDbCommand("SELECT temperature from sensors where sensorno = " + sensorno.ToString(), globalclass.dbconn);
                try
                {
                    tempmem = Convert.ToSingle(cmd.ExecuteScalar());
                }
                catch { }
                    cmd.Dispose();
                

               
            }
            catch { MessageBox.Show(Config.getTrans("msgbox", "", "An error has occurred reading the data, please restart the software and try again"), Config.getTrans("msgboxlabel", "", "Error Reading Data"), MessageBoxButtons.OK, MessageBoxIcon.Warning); return; }
            // A temperature was read, so stored readings are looked up. The SQL branch works with
            // .sdf files named by MAC address, and the text branch works with .txt files named by
            // sensor id.
            if (tempmem != -200f)
            {
                try
                {
                    // SQL mode: in the Personal folder under the software name, the first .sdf
                    // file whose lowercase path has "sensor"+mac, not "oldsensor"+mac, and
                    // contains "current" is deleted. That name pattern matches the snapshot copy
                    // made below.
                    if (globalclass.useSQL)
                    {
                        string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Config.softwarename);
                        string[] csvFiles = Directory.GetFiles(path, "*.sdf",
                                         SearchOption.TopDirectoryOnly);
                        foreach (string s in csvFiles)
                        {
                            if (s.ToLower().Contains("sensor" + macaddress.ToLower()) && !s.ToLower().Contains("oldsensor" + macaddress.ToLower()) && s.ToLower().Contains("current"))
                            {
                                File.Delete(s);
                                break;
                            }
                        }
                        // If the live database in the startup folder holds readings, it is copied
                        // to the Personal folder under a name that records its first and last
                        // reading times. The fields are day, month, year, hour, minute and second,
                        // without padding, followed by "_current.sdf".
                        if (sqlBits.countReadings(Application.StartupPath + "\\Sensor_" + macaddress + ".sdf") > 0)
                        {
                            

                            DateTime start = sqlBits.getDate("SELECT min(readingdate) from readings", Application.StartupPath + "\\Sensor_" + macaddress + ".sdf");
                            DateTime end = sqlBits.getDate("SELECT max(readingdate) from readings", Application.StartupPath + "\\Sensor_" + macaddress + ".sdf");
                            try
                            {
                                // A failed copy is only logged to the console; the date range
                                // screen is still opened.
                                File.Copy(Application.StartupPath + "\\Sensor_" + macaddress + ".sdf", path + "\\Sensor" + macaddress + "_" + start.Day.ToString() + "_" +
                                  start.Month.ToString() + "_" +
                                  start.Year.ToString() + "_" + start.Hour.ToString() + "_" + start.Minute.ToString() + "_" +
                                  start.Second.ToString() + "_" +
                                  end.Day.ToString() + "_" +
                                  end.Month.ToString() + "_" +
                                  end.Year.ToString() + "_" + end.Hour.ToString() + "_" + end.Minute.ToString() + "_" +
                                  end.Second.ToString() + "_current.sdf");
                            }
                            catch (Exception ex2)
                            {
                                Console.WriteLine("Error copying SQL data " + ex2.Message);
                            }
                            m_parent.showdaterange(sensid);
                        }
                        else
                        {
                            // No readings in the live file: the graph is still allowed if any
                            // stored .sdf file for this MAC address exists that is not an
                            // "oldsensor" file.
                            bool canshow = false;
                            foreach (string s in csvFiles)
                            {
                                if (s.ToLower().Contains("sensor" + macaddress.ToLower()) && !s.ToLower().Contains("oldsensor" + macaddress.ToLower()))
                                {
                                    canshow = true;
                                    break;
                                }
                            }
                            if (canshow == false)
                            {
                                MessageBox.Show(Config.getTrans("msgbox", "", "No readings available for the selected sensor"), Config.getTrans("msgboxlabel", "", "No Readings"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            else
                            {
                                m_parent.showdaterange(sensid);
                            }
                        }
                    }
                    else
                    {
                        //old text based processing
                        string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Config.softwarename);
                        // Text mode: the first "current" .txt file for "sensor<id>_" is deleted,
                        // and createCSV then regenerates the data.
                        string[] csvFiles = Directory.GetFiles(path, "*.txt",
                                         SearchOption.TopDirectoryOnly);
                        foreach (string s in csvFiles)
                        {
                            if (s.ToLower().Contains("sensor" + sensid.ToString() + "_") && !s.ToLower().Contains("oldsensor" + sensid.ToString() + "_") && s.ToLower().Contains("current"))
                            {
                                File.Delete(s);
                                break;
                            }
                        }

                        // After a successful createCSV, the folder is listed again, so files it
                        // created are seen by the check below.
                        if (globalclass.createCSV(sensid, true, false, false, false) == true)
                        {
                            bool canshow = false;
                            foreach (string s in Directory.GetFiles(path, "*.txt", SearchOption.TopDirectoryOnly))
                            {
                                if (s.ToLower().Contains("sensor" + sensid.ToString() + "_") && !s.ToLower().Contains("oldsensor" + sensid.ToString() + "_"))
                                {
                                    canshow = true;
                                    break;
                                }
                            }
                            if (canshow == false)
                            {
                                MessageBox.Show(Config.getTrans("msgbox", "", "No readings available for the selected sensor"), Config.getTrans("msgboxlabel", "", "No Readings"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            else
                            {
                                m_parent.showdaterange(sensid);
                            }
                        }
                        else
                        {
                            // globalclass.sensorDebug is appended to the error text so the user
                            // sees the reason createCSV failed.
                            MessageBox.Show(Config.getTrans("msgbox", "", "Error creating data stream for the selected sensor") + globalclass.sensorDebug, Config.getTrans("msgboxlabel", "", "No Readings"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            return;
                        }
                    }
                }
                catch
                {
                    // Any exception in the branch above lands here. The same stale snapshot is
                    // deleted and the date range is opened if a stored file for the sensor exists,
                    // without copying or regenerating data. The .sdf match here uses "sensor_"
                    // plus the MAC address as read, not lower-cased.
                    if (globalclass.useSQL)
                    {
                        string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Config.softwarename);
                        string[] csvFiles = Directory.GetFiles(path, "*.sdf",
                                         SearchOption.TopDirectoryOnly);
                        foreach (string s in csvFiles)
                        {
                            if (s.ToLower().Contains("sensor_" + macaddress.ToString()) && !s.ToLower().Contains("oldsensor_" + macaddress.ToString()) && s.ToLower().Contains("current"))
                            {
                                File.Delete(s);
                                break;
                            }
                        }
                        {
                            bool canshow = false;
                            foreach (string s in csvFiles)
                            {
                                if (s.ToLower().Contains("sensor_" + macaddress.ToString()) && !s.ToLower().Contains("oldsensor_" + macaddress.ToString()))
                                {
                                    canshow = true;
                                    break;
                                }
                            }
                            if (canshow == false)
                            {
                                MessageBox.Show(Config.getTrans("msgbox", "", "No readings available for the selected sensor"), Config.getTrans("msgboxlabel", "", "No Readings"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            else
                            {
                                m_parent.showdaterange(sensid);
                            }
                        }
                    }
                    else
                    {
                        string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Config.softwarename);
                        string[] csvFiles = Directory.GetFiles(path, "*.txt",
                                        SearchOption.TopDirectoryOnly);
                        foreach (string s in csvFiles)
                        {
                            if (s.ToLower().Contains("sensor" + sensid.ToString() + "_") && !s.ToLower().Contains("oldsensor" + sensid.ToString() + "_") && s.ToLower().Contains("current"))
                            {
                                File.Delete(s);
                                break;
                            }
                        }
                        {
                            bool canshow = false;
                            foreach (string s in csvFiles)
                            {
                                if (s.ToLower().Contains("sensor" + sensid.ToString() + "_") && !s.ToLower().Contains("oldsensor" + sensid.ToString() + "_"))
                                {
                                    canshow = true;
                                    break;
                                }
                            }
                            if (canshow == false)
                            {
                                MessageBox.Show(Config.getTrans("msgbox", "", "No readings available for the selected sensor"), Config.getTrans("msgboxlabel", "", "No Readings"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                return;
                            }
                            else
                            {
                                m_parent.showdaterange(sensid);
                            }
                        }
                    }
                   
                }
            }
            else
            {
                // The temperature marker was never replaced, so no graph is attempted.
                MessageBox.Show(Config.getTrans("msgbox", "", "Unable to locate selected sensor"), Config.getTrans("msgboxlabel", "", "No Sensor Info"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            
        }

        /// <summary>
        /// Configure action. Selected numbers are joined in slot order, so {4,0,9} gives "4,9".
        /// Every selected sensor must have the same type text, compared without case, and the first
        /// selected row sets the type that the rest must match.
        /// </summary>
        private void label2_Click(object sender, EventArgs e)
        {
            string sensors = "";
            string sensorsNotMac = "";
            string sensorType = "";

            for (int i = 0; i < selectsensor.Length; i++)
            {
                if (selectsensor[i] != 0) 
                {
                    
                    if (sensorType == "")
                    {
                        sensorType = innerPanel.Controls["sensor_" + selectsensor[i].ToString()].Controls["sensortype_" + selectsensor[i].ToString()].Text;
                    }
                    else if (sensorType.ToLower() != innerPanel.Controls["sensor_" + selectsensor[i].ToString()].Controls["sensortype_" + selectsensor[i].ToString()].Text.ToLower())
                    {
                        MessageBox.Show(Config.getTrans("msgbox", "", "You cannot select a mixture of sensor types, please modify your selection"), Config.getTrans("msgboxlabel", "", "Invalid Selection"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return;
                    }

                    if (sensors == "") {sensors = selectsensor[i].ToString();}
                    else {sensors = sensors + "," + selectsensor[i].ToString();} 
                }
            }

            // Both lists empty means no sensor is selected.
            if (sensors == "" && sensorsNotMac == "")
            {
                MessageBox.Show(Config.getTrans("msgbox", "", "You have not selected any sensors to configure"), Config.getTrans("msgboxlabel", "", "No Sensors"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;

            }
            if (sensors == "" && sensorsNotMac != "")
            {
                MessageBox.Show(Config.getTrans("msgbox", "", "You have not selected any sensors to configure, to re-configure these sensors please connect them via USB"), Config.getTrans("msgboxlabel", "", "No Sensors"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;

            }
            if (sensorsNotMac != "")
            {
                if (MessageBox.Show(Config.getTrans("msgbox", "", "The following sensors cannot be re-configured as they are not currently connected:") + " " + Environment.NewLine + Environment.NewLine + sensorsNotMac + Environment.NewLine + Environment.NewLine +
                    Config.getTrans("msgbox","","Do you want to continue configuring the other selected sensors?"),Config.getTrans("msgboxlabel","","Ok to continue?"),MessageBoxButtons.YesNo, MessageBoxIcon.Question)  == DialogResult.No)
                {
                    return;

                }
            }
            // The comma list is stored on globalclass before either settings screen opens.
            globalclass.sensorlistvals = sensors;

            // Because all selected types are equal, the first one decides whether the alert
            // settings or the normal settings screen opens.
            if (sensorType.ToLower().Contains("alert"))
            {
                m_parent.showwifialertsettings();
            }
            else
            {
                m_parent.showwifisettings();
            }
        }
        /// <summary>
        /// Queues deletion of one sensor: only the first occupied slot is used. Its database id is
        /// stored in globalclass.delsensorid, delsensortimer is enabled, and the slot is zeroed.
        /// With nothing selected, resetTimer is enabled and the archive delete fields are cleared.
        /// It returns true on every path.
        /// </summary>
        private bool deletesensor()
        {

            bool okToDelete = false;
            this.Cursor = Cursors.WaitCursor;
            for (int i = 0; i < selectsensor.Length; i++)
            {
                if (selectsensor[i] != 0)
                {
                    Int32 sensorid = 0;
                    OleDbCommand cmd = new OleDbCommand("SELECT sensorid from sensors where sensorno = " + selectsensor[i].ToString(), globalclass.dbconn);

                    // The query runs twice, once to test for DBNull and once to read. A DBNull
                    // result leaves the id at 0, and a missing row gives null, which
                    // Convert.ToInt32 also turns into 0.
                    if (cmd.ExecuteScalar() != DBNull.Value)
                    {
                        sensorid = Convert.ToInt32(cmd.ExecuteScalar());
                    }
                    globalclass.delsensorid = sensorid;
                    okToDelete = true;
                   
                    // The deletion itself happens when delsensortimer ticks; this method only
                    // supplies the id through globalclass.
                    delsensortimer.Enabled = true;
                   
                    
                    // Zeroing the slot before the break means another call would move on to the
                    // next selected sensor.
                    selectsensor[i] = 0;
                    break;
                }
            }
            if (!okToDelete)
            {
                resetTimer.Enabled = true;
                this.archiveDelPath = "";
                this.archiveDelData = false;
            }
            this.Cursor = Cursors.Default;

            return true;

        }
    }
}
