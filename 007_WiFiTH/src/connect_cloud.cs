/*
 * Drives the screen that waits for a sensor to be plugged in before it is moved to the Cloud. On
 * load the form applies translations from the language database and starts two timers. contimer
 * polls the WMI serial-port list until a port name matches. It then opens a plugintestcloud dialog
 * over a screenshot of the form's centre. After an OK result, any earlier local record of the same
 * sensor (matched by MAC address) is removed, optionally archived first, and the parent outerwin
 * switches to the network screen. Navigation, the shared FormFreezer and cross-screen flags are
 * held by m_parent and globalclass.
 */
namespace WiFi_TH
{    
    using System;
    using System.CodeDom.Compiler;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.IO.Ports;
    using System.Management;
    using System.Threading;
    using System.Windows.Forms;
    using System.Windows.Forms.Design;
    using WiFi_TH.Properties;
    using System.Data.OleDb;
    using Microsoft.Win32;

    public partial class connect_cloud : Form
    {
        /// <summary>
        /// Result code written by checktimer_Tick: 0 while undecided, 1 after #AK:OK, 2 after
        /// #AK:ERROR or a first-phase timeout, 3 after #CS:OK, 4 after #CS:ERROR or a second-phase
        /// timeout. FormClosing also forces 2.
        /// </summary>
        private int checkit;
        /// <summary>
        /// Counts checktimer ticks. checktimer_Tick compares it against 2 in the first phase and 5
        /// in the second, so it sets how many ticks each phase waits.
        /// </summary>
        private int retrycnt;
        private int concnt;
        /// <summary>
        /// Owning outer window, used for navigation (hideconnectcloud, cancelit, shownetworks), for
        /// the shared FormFreezer in ff, and as the screen origin when placing the plug-in dialog.
        /// </summary>
        private outerwin m_parent;
        /// <summary>
        /// Set when the user backs out or cancels, so a detection tick already under way does not
        /// open the plug-in dialog. canceloff_Click clears it again if the cancel is refused.
        /// </summary>
        private bool dontshow;
        /// <summary>
        /// Not used by this form itself. It is passed on unchanged to each plugintestcloud dialog.
        /// </summary>
        private serialportform sportfrm;

        /// <summary>
        /// Keeps the parent and serial-port form references and sets up painting and backgrounds.
        /// It also puts the configured sensor name into two labels.
        /// </summary>
        public connect_cloud(outerwin outr, serialportform sport)
        {
            this.InitializeComponent();
            // User painting with optimized double buffering keeps the stretched full-size
            // background from flickering when the form repaints.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.m_parent = outr;
            this.sportfrm = sport;
            this.BackgroundImage = new Bitmap(Resources.backgroundbig);
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.panel1.BackgroundImage = Config.getImg("connectscreen");
            this.panel1.BackgroundImageLayout = ImageLayout.Stretch;
            // Swaps the translated generic word for the sensor in the designer text for
            // Config.sensorname. If the translation is "sensor" and the name is "TH1", then "Plug
            // in your sensor" becomes "Plug in your TH1". This runs before popTrans, which can
            // replace the whole label text later.
            label1.Text = label1.Text.Replace(Config.getTrans("misc", "", "sensor"), Config.sensorname);
            warnlab.Text = warnlab.Text.Replace(Config.getTrans("misc", "", "sensor"), Config.sensorname);
        }
        
        /// <summary>
        /// Applies translated text to controls. It reads rows for this form and for misc rows that
        /// have a label, then finds each target control by walking down from the form through up to
        /// four named parent containers. It returns at once, leaving the designer text, when no
        /// language connection is open. A row whose control cannot be reached is skipped or logged
        /// to the console, and the remaining rows still run.
        /// </summary>
        private void popTrans()
        {
            if (globalclass.lanconn == null)
            {
                return;
            }
            OleDbCommand selectCommand = new OleDbCommand();
            OleDbDataAdapter adap = new OleDbDataAdapter();
            DataSet mydata = new DataSet();
            DataTable dt = new DataTable();
            // Sorting by the parent columns and then the label groups rows that share a container
            // path. The misc rows add shared labels that can also exist on this form.
            selectCommand = new OleDbCommand("select [label],[translation],[parent1],[parent2],[parent3],[parent4] from [translation] where ([form] = 'connect' or ([form] = 'misc' and label is not null)) order by [parent1],[parent2],[parent3],[parent4],[label]", globalclass.lanconn);
            selectCommand.CommandType = CommandType.Text;
            adap.SelectCommand = selectCommand;
            try
            {
                // If the query fails, the user sees the raw error and the method stops. Every
                // control keeps its designer text.
                adap.Fill(mydata);
            }
            catch (Exception e)
            {
                MessageBox.Show(Config.getTrans("msgbox", "", "An error occured translating the form, the raw error message follows:") + Environment.NewLine + Environment.NewLine + e.Message, Config.getTrans("msgboxlabel", "", "Error"));

                mydata.Dispose();
                dt.Dispose();
                return;
            }

            adap.Dispose();
            selectCommand.Dispose();
            // Only the first result table is used, because the single select fills just one table.
            dt = mydata.Tables[0];

            Control thecontrol;
            Control p1control;
            Control p2control;
            Control p3control;

            thecontrol = null;
            p1control = null;
            p2control = null;
            p3control = null;

            try
            {
                foreach (DataRow dr in dt.Rows)
                {
                    // Cleared for every row, so a control found for an earlier row is never reused
                    // when this row's path is shorter.
                    thecontrol = null;
                    p1control = null;
                    p2control = null;
                    p3control = null;
                    // Rows with a null translation are ignored. A null parent1 sends the row to
                    // the top-level branch at the end.
                    if (dr["translation"] != DBNull.Value)
                    {
                        if (dr["parent1"] != DBNull.Value)
                        {
                            try
                            {
                                // The string indexer of a control collection returns null for an
                                // unknown name rather than throwing. A wrong parent name therefore
                                // usually fails at the next lookup, whose catch skips or logs the
                                // row.
                                thecontrol = this.Controls[dr["parent1"].ToString()];
                            }
                            catch
                            {
                                continue;
                            }
                            // Each extra non-null parent column goes one level deeper. For
                            // example, parent1 "panel1" with parent2 null sets
                            // panel1.Controls[label].Text.
                            if (dr["parent2"] != DBNull.Value)
                            {
                                try
                                {
                                    p1control = thecontrol.Controls[dr["parent2"].ToString()];
                                }
                                catch
                                {
                                    continue;
                                }
                                if (dr["parent3"] != DBNull.Value)
                                {

                                    try
                                    {
                                        p2control = p1control.Controls[dr["parent3"].ToString()];
                                    }
                                    catch
                                    {
                                        continue;
                                    }

                                    if (dr["parent4"] != DBNull.Value)
                                    {
                                        try
                                        {
                                            // Deepest supported path: form, parent1, parent2,
                                            // parent3, parent4, label. Any parent columns beyond
                                            // these four are not read.
                                            p3control = p2control.Controls[dr["parent4"].ToString()];
                                        }
                                        catch
                                        {
                                            continue;
                                        }

                                        try
                                        {
                                            p3control.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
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
                                            p2control.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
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
                                        p1control.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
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
                                    thecontrol.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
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
                                // No parent given, so the label is looked up directly among the
                                // form's own controls.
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
            catch (Exception e)
            {
                // Catches anything thrown outside the per-row handlers. Rows already applied keep
                // their translated text.
                Console.WriteLine("Overall translation catch error:" + e.Message);
            }

        }

        /// <summary>
        /// Translates first so the warning and other labels already hold translated text when the
        /// timers start. timer1 later reveals the warning, and contimer starts the port polling.
        /// </summary>
        private void connect_Load(object sender, EventArgs e)
        {

            this.popTrans();
            timer1.Enabled = true;
            contimer.Enabled = true;
        }

        /// <summary>
        /// Adds every serial port name the system reports to the comport list. Nothing is added
        /// when none exist, and the method returns true in every case.
        /// </summary>
        private bool getcoms()
        {
            string[] portlist = System.IO.Ports.SerialPort.GetPortNames();
            for (int i = 0; i < portlist.Length; i++)
            {
                comport.Items.Add(portlist[i]);
            }
            return true;
        }

        /// <summary>
        /// Sets dontshow before anything else so a detection tick cannot open the plug-in dialog
        /// after the user has left. The button is hidden and repainted, and the 200 ms pause lets
        /// the change show before the parent hides this screen. contimer_Tick also calls this
        /// handler with null arguments to leave the screen.
        /// </summary>
        private void backoff_Click(object sender, EventArgs e)
        {
            this.dontshow = true;
            this.backoff.Visible = false;
            this.Refresh();
            Thread.Sleep(200);
            this.m_parent.hideconnectcloud();
        }

        /// <summary>
        /// Hides the button and freezes the parent through a FormFreezer kept in m_parent.ff, then
        /// asks the parent to cancel. If cancelit returns false, the button and dontshow are
        /// restored so detection can go on showing the dialog.
        /// </summary>
        private void canceloff_Click(object sender, EventArgs e)
        {
            this.dontshow = true;
            this.canceloff.Visible = false;
            this.Refresh();
            Thread.Sleep(200);
            this.m_parent.ff = new FormFreezer(this, this.m_parent, true);
            if (!this.m_parent.cancelit())
            {
                this.dontshow = false;
                this.canceloff.Visible = true;
            }
        }

        private void nextoff_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Only switches itself off when it fires, so it acts as a one-shot timer.
        /// </summary>
        private void fftimer_Tick(object sender, EventArgs e)
        {
            this.fftimer.Enabled = false;
        }

        /// <summary>
        /// Releases a freezer that an earlier screen left in m_parent.ff and clears the field so it
        /// is unfrozen only once. It then restores the parent's normal cursor.
        /// </summary>
        private void connect_Shown(object sender, EventArgs e)
        {
            if (this.m_parent.ff != null)
            {
                this.m_parent.ff.Unfreeze(true);
                this.m_parent.ff = null;
            }
            this.m_parent.Cursor = Cursors.Default;
        }

        /// <summary>
        /// One polling step. The timer is switched off for the whole step so a slow WMI query or a
        /// modal dialog cannot re-enter it. Paths that leave the screen, switch to networks or
        /// abort return early without re-enabling it. Any other path ends by re-arming it for the
        /// next poll. Auto-detection runs only while globalclass.commport is empty, and restartCon
        /// empties it.
        /// </summary>
        private void contimer_Tick(object sender, EventArgs e)
        {
            contimer.Enabled = false;

            ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_SerialPort");
            string com = "";

            if (globalclass.commport == null || globalclass.commport == "")
            {//try to auto-detect sensor


                foreach (ManagementObject queryObj in searcher.Get())
                {
                    try
                    {
                        // WMI port names usually end in the port in brackets, for example "USB
                        // Serial Device (COM7)". If Name cannot be read, the object's own string
                        // is matched instead.
                        com = queryObj["Name"].ToString();
                    }
                    catch
                    {
                        com = queryObj.ToString();
                    }

                    // Only ports whose name contains one of these two fixed strings are taken as
                    // the sensor. The second test ignores case.
                    if (com.Contains("STMicroelectronics") || com.ToLower().Contains("martel usb to serial"))
                    {
                        timer1.Enabled = false;
                        warnlab.Visible = false;
                        // Keeps the text after the first "(" and drops ")". "USB Serial Device
                        // (COM7)" becomes "COM7". With no "(", IndexOf gives -1, so the substring
                        // starts at 0 and the whole name is kept.
                        com = com.Substring(com.IndexOf("(") + 1).Replace(")", "").Trim();
                        // Repainting after hiding the warning keeps the label out of the
                        // screenshot taken next.
                        this.Refresh();
                        // Centres a 463 by 281 area on the form. For a 1000 by 700 form, Left is
                        // 500 - 231 = 269 and Top is 350 - 140 = 210.
                        int Left = (this.Width / 2) - 231;
                        int Top = (this.Height / 2) - 140;
                        Graphics gfxScreenshot = this.CreateGraphics();

                        Rectangle bounds = new Rectangle(Left, Top, 463, 281);
                        PictureBox picbox = new PictureBox();
                        picbox.Image = new Bitmap(bounds.Width, bounds.Height, gfxScreenshot);
                        Graphics MemoryGraphics = Graphics.FromImage(picbox.Image);
                        // Copies the on-screen pixels of that central area into the bitmap. The
                        // dialog uses it as its background and is placed over the same spot, so
                        // its background matches what is under it.
                        MemoryGraphics.CopyFromScreen(this.PointToScreen(new Point(Left, Top)), new Point(0, 0), new Size(463, 281));
                        MemoryGraphics.Dispose();

                        try
                        {
                            // Makes sure the temp folder exists. Any failure here is ignored and
                            // detection goes on.
                            DirectoryInfo tDir = Directory.CreateDirectory(globalclass.temppath);
                        }
                        catch
                        {
                        }

                        if (!this.dontshow )
                        {
                            // Cleared before the dialog runs, so a non-empty value afterwards can
                            // only have come from this detection.
                            globalclass.sensorfv = "";
                            plugintestcloud pt = new plugintestcloud(this.m_parent, this,com,this.sportfrm);
                        pt.BackgroundImage = picbox.Image;
                        // Turns the form-relative area into screen coordinates: parent position
                        // plus globalclass.bwidth or globalclass.tbar, plus the area offset, plus
                        // 2.
                        pt.Left = this.m_parent.Left + globalclass.bwidth + Left+2;
                        pt.Top = this.m_parent.Top + globalclass.tbar + Top+2;
                        pt.ShowDialog();

                        // On OK, the dialog has filled globalclass with the sensor it read,
                        // including sensormac. That value is used below to check whether this PC
                        // already knows the device.
                        if (pt.DialogResult == DialogResult.OK)
                        {
                            int osensorid = 0;
                            bool doit = false;
                            bool doarch = false;
                            string sarch = "";
                                    //ok we have the results, the browsed sensor is in globalclass. See if it is on this system already
                             OleDbCommand cmd2 = new OleDbCommand("SELECT sensorid from sensors where macaddress = ?", globalclass.dbconn);
                            cmd2.Parameters.AddWithValue("macaddress", globalclass.sensormac.ToString());
                            // ExecuteScalar returns null when no row matches. Null differs from
                            // DBNull, so Convert.ToInt32(null) runs and gives 0. osensorid
                            // therefore stays 0 for a new device and is positive for a known one.
                            if (cmd2.ExecuteScalar() != DBNull.Value)
                            {
                                osensorid = Convert.ToInt32(cmd2.ExecuteScalar());
                            }
                            cmd2.Dispose();
                            if (osensorid > 0)
                            {//OK it's here, get rid of the old data

                                 // Asks what to do with the existing local data. Cancel leaves the
                                 // screen, Retry adds an archive copy to a folder the user picks,
                                 // and any other result deletes without that extra copy.
                                 errorBox box = new errorBox(Config.getTrans("msgbox", "", "This device has previously been set-up on this PC." + Environment.NewLine + Environment.NewLine + "REMEMBER: Once you have connected a sensor to the Cloud it will no longer appear on the PC software and any existing data will be removed." + Environment.NewLine + Environment.NewLine + "What would you like to do with the existing data?"), "Question", "", "", "", 450, 220, 2);
                                    box.ShowDialog();
                                    if (box.DialogResult == DialogResult.Cancel)
                                    {
                                        searcher.Dispose();
                                        pt.Dispose();
                                        this.backoff_Click(null, null);
                                        return;
                                    }
                                    else if (box.DialogResult == DialogResult.Retry)
                                    {
                                        FolderBrowserDialog folderBrowserDialog1 = new FolderBrowserDialog();
                                        // Cancelling the folder picker returns straight away.
                                        // contimer stays off and no data is touched.
                                        if (folderBrowserDialog1.ShowDialog() == DialogResult.OK)
                                        {
                                            doarch = true;
                                            doit = true;
                                            sarch = folderBrowserDialog1.SelectedPath;
                                        }
                                        else
                                        {
                                            return;
                                        }
                                    }
                                    else
                                    {
                                        doit = true;
                                    }
                                    box.Dispose();
                                    if (doit)
                                    {
                                        // deleteData is called first. Only when it succeeds does
                                        // archiving run, followed by removal of the sensor's rows.
                                        if (globalclass.deleteData(osensorid))
                                        {
                                            // Archive location under the user's Documents folder,
                                            // in a subfolder named after Config.softwarename.
                                            string pdf = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Config.softwarename);
                                            if (!globalclass.archiveIt(pdf, osensorid))
                                            {
                                                MessageBox.Show(Config.getTrans("msgbox", "", "Error archiving data, please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Archiving"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                                return;
                                            }
                                            else if (doarch)
                                            {
                                                // With the folder option, the archive is also
                                                // written to the chosen folder. The sensor rows are
                                                // removed only if that copy succeeds.
                                                if (globalclass.archiveToFolder(pdf, sarch, osensorid))
                                                {
                                                    // The sensor's display position "so" is read before
                                                    // its row is deleted so the positions after it can
                                                    // be shifted down.
                                                    int opos = 0;
                                                    cmd2 = new OleDbCommand("SELECT so from sensors where sensorid = " + osensorid.ToString(), globalclass.dbconn);
                                                    if (cmd2.ExecuteScalar() != DBNull.Value)
                                                    {
                                                        opos = Convert.ToInt32(cmd2.ExecuteScalar());
                                                    }
                                                    // Rows are deleted from sensors, sensorsup and
                                                    // oldsensors in that order. A failure shows a
                                                    // message and returns, leaving the later tables as
                                                    // they were.
                                                    cmd2 = new OleDbCommand("DELETE from sensors where sensorid = " + osensorid.ToString(), globalclass.dbconn);
                                                    try
                                                    {
                                                        cmd2.ExecuteNonQuery();
                                                    }
                                                    catch
                                                    {
                                                        MessageBox.Show(Config.getTrans("msgbox", "", "Error deleting") + " " + Config.sensorname + ", " + Config.getTrans("msgbox", "", "please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Deleting"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                                        return;
                                                    }
                                                    cmd2 = new OleDbCommand("DELETE from sensorsup where sensorid = " + osensorid.ToString(), globalclass.dbconn);
                                                    try
                                                    {
                                                        cmd2.ExecuteNonQuery();
                                                    }
                                                    catch
                                                    {
                                                        MessageBox.Show(Config.getTrans("msgbox", "", "Error deleting") + " " + Config.sensorname + ", " + Config.getTrans("msgbox", "", "please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Deleting"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                                        return;
                                                    }
                                                    cmd2 = new OleDbCommand("DELETE from oldsensors where sensorid = " + osensorid.ToString(), globalclass.dbconn);
                                                    try
                                                    {
                                                        cmd2.ExecuteNonQuery();
                                                    }
                                                    catch
                                                    {
                                                        MessageBox.Show(Config.getTrans("msgbox", "", "Error deleting") + " " + Config.sensorname + ", " + Config.getTrans("msgbox", "", "please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Deleting"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                                        return;
                                                    }
                                                    // Signals elsewhere that the data views need
                                                    // rebuilding now that a sensor has been removed.
                                                    globalclass.recreateData = true;
                                                    // Closes the gap in the ordering. With positions 1,
                                                    // 2, 3, 4 and sensor 2 removed, positions 3 and 4
                                                    // become 2 and 3.
                                                    cmd2 = new OleDbCommand("UPDATE sensors set so = so - 1 where so > " + opos.ToString(), globalclass.dbconn);
                                                    cmd2.ExecuteNonQuery();
                                                    cmd2.Dispose();
                                                }
                                                else
                                                {
                                                    MessageBox.Show(Config.getTrans("msgbox", "", "Error archiving data, please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Archiving"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                                    return;
                                                }
                                            }
                                            else
                                            {// just recreate data and carry on!
                                                // Same removal and renumbering as the folder branch,
                                                // without a copy to a chosen folder. It runs when
                                                // the user picked the plain delete option.
                                                int opos = 0;
                                                cmd2 = new OleDbCommand("SELECT so from sensors where sensorid = " + osensorid.ToString(), globalclass.dbconn);
                                                if (cmd2.ExecuteScalar() != DBNull.Value)
                                                {
                                                    opos = Convert.ToInt32(cmd2.ExecuteScalar());
                                                }
                                                cmd2 = new OleDbCommand("DELETE from sensors where sensorid = " + osensorid.ToString(), globalclass.dbconn);
                                                try
                                                {
                                                    cmd2.ExecuteNonQuery();
                                                }
                                                catch
                                                {
                                                    MessageBox.Show(Config.getTrans("msgbox", "", "Error deleting") + " " + Config.sensorname + ", " + Config.getTrans("msgbox", "", "please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Deleting"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                                    return;
                                                }
                                                cmd2 = new OleDbCommand("DELETE from sensorsup where sensorid = " + osensorid.ToString(), globalclass.dbconn);
                                                try
                                                {
                                                    cmd2.ExecuteNonQuery();
                                                }
                                                catch
                                                {
                                                    MessageBox.Show(Config.getTrans("msgbox", "", "Error deleting") + " " + Config.sensorname + ", " + Config.getTrans("msgbox", "", "please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Deleting"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                                    return;
                                                }
                                                cmd2 = new OleDbCommand("DELETE from oldsensors where sensorid = " + osensorid.ToString(), globalclass.dbconn);
                                                try
                                                {
                                                    cmd2.ExecuteNonQuery();
                                                }
                                                catch
                                                {
                                                    MessageBox.Show(Config.getTrans("msgbox", "", "Error deleting") + " " + Config.sensorname + ", " + Config.getTrans("msgbox", "", "please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Deleting"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                                                    return;
                                                }
                                                globalclass.recreateData = true;
                                                cmd2 = new OleDbCommand("UPDATE sensors set so = so - 1 where so > " + opos.ToString(), globalclass.dbconn);
                                                cmd2.ExecuteNonQuery();
                                                cmd2.Dispose();
                                            }
                                        }
                                    }
                            }
                            // Marks the Cloud set-up as under way and freezes this form before the
                            // parent moves to the network screen. The freezer is left in
                            // m_parent.ff for the next screen's Shown handler to release.
                            globalclass.doingCloud = true;                            
                            
                            this.warnlab.Visible = false;
                            this.m_parent.ff = new FormFreezer(this, this.m_parent, true);

                            this.m_parent.shownetworks();
                            searcher.Dispose();
                            pt.Dispose();
                            return;
                        }
                        // A non-OK result reaches here. The tests below decide between a clear
                        // refusal and silently trying again.
                        searcher.Dispose();
                        pt.Dispose();
                        // globalclass.sensortype was set by the dialog. "Unknown" means the device
                        // type is not supported, so the user is told and the screen is closed.
                        if (globalclass.sensortype == "Unknown")
                        {
                            pt.Dispose();
                            searcher.Dispose();
                            MessageBox.Show(Config.getTrans("msgbox", "", "The connected sensor is not supported by this software version. Please check with your supplier for the latest software, compatible with this device"), Config.getTrans("msgboxlabel", "", "Sorry - Not Supported"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            this.backoff_Click(null, null);
                            return;
                        }
                        // A firmware value left by the dialog marks the device as not usable with
                        // the Cloud.
                        if (globalclass.sensorfv != "")
                        {
                            //Incompatible firmware, invite user to upgrade
                            MessageBox.Show(Config.getTrans("msgbox", "", "The device firmware is incompatible with the Cloud, you need to update it." + Environment.NewLine + "Run the WiFi Sensor Firmware Updater software and follow the on-screen instructions"), Config.getTrans("msgboxlabel", "", "Update Firmware"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                            this.backoff_Click(null, null);
                            return;


                        }
                        }
                    
                    }
                }

            // Runs only on the auto-detect path. When a port is already set, the searcher is
            // created but never queried.
            searcher.Dispose ();
            }

            // Re-arms polling, so a missing sensor or a declined dialog is tried again on the next
            // tick.
            this.contimer.Enabled = true;

        }


        /// <summary>
        /// Two-phase reply check on readingval. While checkit is 0, it looks for "#AK:OK" (giving
        /// 1) or "#AK:ERROR" (giving 2) only on the first tick, and gives 2 once retrycnt reaches
        /// 2. When checkit is any non-zero value, ticks with retrycnt below 5 look for "#CS:OK" (3)
        /// or "#CS:ERROR" (4), and the fifth tick gives 4. Starting from retrycnt 0 with "#AK:OK"
        /// on tick 1, ticks 2 to 4 wait for the CS reply. Every decision clears readingval so the
        /// same text is not matched twice.
        /// </summary>
        private void checktimer_Tick(object sender, EventArgs e)
        {
            this.retrycnt++;
            if (this.checkit < 1)
            {
                if (this.retrycnt < 2)
                {
                    if (this.readingval.Text.Contains("#AK:OK"))
                    {
                        this.checkit = 1;
                        this.readingval.Text = null;
                        return;
                    }
                    if (this.readingval.Text.Contains("#AK:ERROR"))
                    {
                        this.checkit = 2;
                        this.readingval.Text = null;
                        return;
                    }
                }
                else
                {
                    this.checkit = 2;
                    this.readingval.Text = null;
                    return;
                }
            }
            else if (this.retrycnt < 5)
            {
                if (this.readingval.Text.Contains("#CS:OK"))
                {
                    this.checkit = 3;
                    this.readingval.Text = null;
                    return;
                }
                if (this.readingval.Text.Contains("#CS:ERROR"))
                {
                    this.checkit = 4;
                    this.readingval.Text = null;
                    return;
                }
            }
            else
            {
                this.checkit = 4;
                this.readingval.Text = null;
                return;
            }
        }

 /// <summary>
 /// Lists serial port names for USB devices by reading the registry. Under
 /// HKLM\SYSTEM\CurrentControlSet\Enum\USB it keeps device keys whose name contains "VID_04D8",
 /// then reads PortName from each instance's Device Parameters key. Names fill a 100-slot array
 /// from index 0, and unused slots stay null, so callers should stop at the first null. It returns
 /// null when nothing was found.
 /// </summary>
 public static string[] getpossibles()
        {
            string[] coms = new string[100];
            int catcher = -1;		    
            RegistryKey rk = Registry.LocalMachine;		     
            RegistryKey rk2 = rk.OpenSubKey("SYSTEM\\CurrentControlSet\\Enum\\USB", false);		    
            string[] names = rk2.GetSubKeyNames();   
	        // Only checks the first subkey name. When that name is empty, a message box reports
	        // that no USB keys were found.
	        if (names[0] != null && names[0] != "")
                {
		        for (int j=0;j<names.Length;j++)
                    {
                    if (names[j].Contains("VID_04D8"))
                        {
                        string[] names2 = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Enum\\USB\\" + names[j], false).GetSubKeyNames();
                        if (names2[0] != null && names2[0] != "")
                            {

                            for (int k = 0; k < names2.Length; k++)
                                {
                                try
                                    {
                                    // Instances with no Device Parameters key or no PortName value
                                    // throw here. The catch skips them, so only instances that
                                    // have a port name are counted.
                                    string portname = Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Enum\\USB\\" + names[j] + "\\" + names2[k] + "\\Device Parameters", false).GetValue("PortName").ToString();
                                    catcher++;
                                    coms[catcher] = portname;
                                    
                                    }
                                catch
                                    {//no sencor attached
                                    }//end of try/catch
                                }//next k
                            }//end of if

                        }//end of if

                    }//next j
                    // A value in slot 0 means at least one port was found, because names are
                    // stored contiguously from the start.
                    if (coms[0] != null)
                    {
                        return coms;
                    }
                    else
                    {
                    return null;
                    }
		        
		        }//end of if
                else
                {
                MessageBox.Show("No USB registry keys found");
                return null;
                }
    }//end of function

        /// <summary>
        /// Forces checkit to 2, the same value checktimer_Tick gives for an AK error or a
        /// first-phase timeout.
        /// </summary>
        private void connect_FormClosing(object sender, FormClosingEventArgs e)
        {
            this.checkit = 2;
        }

        /// <summary>
        /// Starts detection again from scratch. Clearing globalclass.commport makes contimer_Tick
        /// take the auto-detect branch again, and timer1 is restarted so the warning returns if no
        /// sensor turns up.
        /// </summary>
        public void restartCon()
        {
            this.timer1.Enabled = true;
            this.warnlab.Visible = false;

            globalclass.commport = null;

            this.contimer.Enabled = true;
        }

        /// <summary>
        /// Shows the pressed image on backbutold, repaints and pauses 200 ms so it can be seen,
        /// then hides this screen. Unlike backoff_Click, it leaves dontshow unchanged.
        /// </summary>
        private void backbut_Click(object sender, EventArgs e)
        {
            backbutold.Image = Resources.backon2;
            this.Refresh();
            Thread.Sleep(200);
            this.m_parent.hideconnectcloud();
        }

        /// <summary>
        /// Shows the warning label. A matching port found by contimer_Tick switches timer1 off and
        /// hides the label, so the warning appears only while no sensor has been detected.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            this.warnlab.Visible = true;
        }
    }
}
