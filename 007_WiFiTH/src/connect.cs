/*
 * Waits for a supported USB serial device and then hands it to a test dialog, which decides where
 * the setup wizard goes next. On load it applies database translations to its controls and starts
 * two timers: contimer polls WMI once a second for a matching serial port, and timer1 shows a
 * warning after 20 seconds without one. When a port matches, the screen is captured as the
 * backdrop for a modal plugintest dialog. That dialog's result then decides the next step:
 * archiving or deleting a sensor set up earlier and moving on to network setup, going to USB
 * download, giving up, or polling again. The owner window (outerwin) is told to show the next
 * screen or hide this one, and a FormFreezer kept in its ff field is released by connect_Shown.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.IO.Ports;
using System.Management;
using System.Windows.Forms;
using System.Drawing.Imaging;
using Microsoft.Win32;
using System.IO;
using System.Net.NetworkInformation;
using System.Threading;
using WiFi_TH.Properties;

namespace WiFi_TH
{
    public partial class connect : Form
    {
        public delegate void myDelegate();
        /// <summary>
        /// Result code written by checktimer_Tick: 1 after "#AK:OK", 2 after "#AK:ERROR" or a
        /// timeout, 3 after "#CS:OK", and 4 after "#CS:ERROR" or a timeout. connect_FormClosing
        /// also sets it to 2.
        /// </summary>
        private int checkit;
        /// <summary>
        /// Counts checktimer ticks, one per second at the designer interval, and checktimer_Tick
        /// measures its 2 and 5 tick time limits against it.
        /// </summary>
        private int retrycnt;
        private int concnt;
        /// <summary>
        /// Decides the route after a successful test. "" leads to the sensor-record check and
        /// network setup, and any other value leads to USB download. "usb" also picks the
        /// alternative panel image in the constructor.
        /// </summary>
        private String whereTo = "";
        /// <summary>
        /// The owner window, used to place the test dialog, to hold the FormFreezer in its ff
        /// field, and to move to the next screen or hide this one.
        /// </summary>
        private outerwin m_parent;
        /// <summary>
        /// When true, a matched port is found but no test dialog is opened, and polling simply
        /// carries on. It is only read here, so it keeps its default of false unless set elsewhere.
        /// </summary>
        private Boolean dontshow;
        /// <summary>
        /// Not used by this form itself, only passed on to each plugintest dialog it creates.
        /// </summary>
        private serialportform sportfrm;


        public connect(outerwin outr,serialportform sport,String whereto)
        {
            InitializeComponent();
            // Turns on user painting and double buffering so the stretched background images draw
            // without flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            m_parent = outr;
            sportfrm = sport;
            whereTo = whereto;
            BackgroundImage = new System.Drawing.Bitmap(Resources.backgroundbig);
            this.BackgroundImageLayout = ImageLayout.Stretch;
            // A whereto of "usb" gets the "connectscreencl" panel image; every other value,
            // including "", gets "connectscreen".
            if (whereto == "usb")
            {
                panel1.BackgroundImage = Config.getImg("connectscreencl");
            }
            else
            {
                panel1.BackgroundImage = Config.getImg("connectscreen");
            }
            panel1.BackgroundImageLayout = ImageLayout.Stretch;
            // Whatever Config.getTrans returns for the misc/sensor key is replaced by
            // Config.sensorname in the designer text. If that text is not present in the label, it
            // stays unchanged.
            label1.Text = label1.Text.Replace(Config.getTrans("misc", "", "sensor"), Config.sensorname);
            warnlab.Text = warnlab.Text.Replace(Config.getTrans("misc", "", "sensor"), Config.sensorname);
        }



        /// <summary>
        /// Reads translation rows for this form, plus misc rows that have a label, and writes each
        /// translation into the Text of the control it names. A row can name up to four nested
        /// container controls (parent1 to parent4), which are looked up by name one level at a time
        /// before the labelled control is found in the innermost one. A failed lookup skips the row
        /// or writes a console line, so one bad row never stops the rest.
        /// </summary>
        private void popTrans()
        {
            // With no language connection the designer texts are left as they are.
            if (globalclass.lanconn == null)
            {
                return;
            }
            OleDbCommand transcmd = new OleDbCommand();
            OleDbDataAdapter transadapter = new OleDbDataAdapter();
            DataSet transds = new DataSet();
            DataTable transdt = new DataTable();
            // The rows are sorted by their parents and then by label, so if two rows target the
            // same control, the one that comes later wins.
            transcmd = new OleDbCommand("select [label],[translation],[parent1],[parent2],[parent3],[parent4] from [translation] where ([form] = 'connect' or ([form] = 'misc' and label is not null)) order by [parent1],[parent2],[parent3],[parent4],[label]", globalclass.lanconn);
            transcmd.CommandType = System.Data.CommandType.Text;
            transadapter.SelectCommand = transcmd;
            try
            {
                // If the query fails, a message box shows the raw error and the form keeps its
                // untranslated text.
                transadapter.Fill(transds);
            }
            catch (Exception e)
            {
                MessageBox.Show(Config.getTrans("msgbox", "", "An error occured translating the form, the raw error message follows:") + System.Environment.NewLine + System.Environment.NewLine + e.Message, Config.getTrans("msgboxlabel", "", "Error"));
                transds.Dispose();
                transdt.Dispose();
                return;
            }
            transadapter.Dispose();
            transcmd.Dispose();
            // Fill puts the single SELECT result into the first table of the DataSet.
            transdt = transds.Tables[0];
            Control par;
            Control par2;
            Control par3;
            Control par4;
            par = null;
            par2 = null;
            par3 = null;
            par4 = null;
            try
            {
                foreach (DataRow row in transdt.Rows)
                {
                    // The parents are reset for every row so that a shorter path cannot reuse
                    // containers found for the row before it.
                    par = null;
                    par2 = null;
                    par3 = null;
                    par4 = null;
                    // Rows whose translation is NULL are skipped entirely.
                    if (row["translation"] != System.DBNull.Value)
                    {
                        if (row["parent1"] != System.DBNull.Value)
                        {
                            try
                            {
                                // ControlCollection's string indexer returns null when no control
                                // has that name. The failure then shows up as an exception at the
                                // next lookup or Text assignment, where the matching catch skips
                                // the row or logs it.
                                par = this.Controls[row["parent1"].ToString()];
                            }
                            catch
                            {
                                continue;
                            }
                            if (row["parent2"] != System.DBNull.Value)
                            {
                                try
                                {
                                    par2 = par.Controls[row["parent2"].ToString()];
                                }
                                catch
                                {
                                    continue;
                                }
                                if (row["parent3"] != System.DBNull.Value)
                                {
                                    try
                                    {
                                        par3 = par2.Controls[row["parent3"].ToString()];
                                    }
                                    catch
                                    {
                                        continue;
                                    }
                                    if (row["parent4"] != System.DBNull.Value)
                                    {
                                        try
                                        {
                                            par4 = par3.Controls[row["parent4"].ToString()];
                                        }
                                        catch
                                        {
                                            continue;
                                        }
                                        try
                                        {
                                            // Four levels deep: for example, parent1 "panel1" with
                                            // parent2 "x" means the lookup is
                                            // this.Controls["panel1"].Controls["x"] and so on,
                                            // down to the labelled control.
                                            par4.Controls[row["label"].ToString()].Text = row["translation"].ToString();
                                        }
                                        catch
                                        {
                                            System.Console.WriteLine("Unable to set translation to " + row["translation"].ToString() + " for label " + row["label"].ToString());
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            par3.Controls[row["label"].ToString()].Text = row["translation"].ToString();
                                        }
                                        catch
                                        {
                                            System.Console.WriteLine("Unable to set translation to " + row["translation"].ToString() + " for label " + row["label"].ToString());
                                        }
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        par2.Controls[row["label"].ToString()].Text = row["translation"].ToString();
                                    }
                                    catch
                                    {
                                        System.Console.WriteLine("Unable to set translation to " + row["translation"].ToString() + " for label " + row["label"].ToString());
                                    }
                                }
                            }
                            else
                            {
                                try
                                {
                                    par.Controls[row["label"].ToString()].Text = row["translation"].ToString();
                                }
                                catch
                                {
                                    System.Console.WriteLine("Unable to set translation to " + row["translation"].ToString() + " for label " + row["label"].ToString());
                                }
                            }


                        }
                        else
                        {
                            try
                            {
                                // With no parent1 the label must be a direct child of the form,
                                // such as label1 or warnlab.
                                this.Controls[row["label"].ToString()].Text = row["translation"].ToString();
                            }
                            catch
                            {
                                System.Console.WriteLine("Unable to set translation to " + row["translation"].ToString() + " for label " + row["label"].ToString());
                            }
                        }
                    }
                }
            }
            catch(Exception e)
            {
                // Catches errors outside the per-lookup handlers, for example a result without one
                // of the expected columns.
                System.Console.WriteLine("Overall translation catch error:" + e.Message);
            }
        }


        /// <summary>
        /// Translation runs first so that the texts are final before the timers can show warnlab.
        /// contimer starts polling for the port, and timer1 starts its 20 second countdown to the
        /// warning.
        /// </summary>
        private void connect_Load(object sender, EventArgs e)
        {

            popTrans();
            timer1.Enabled = true;
            contimer.Enabled = true;
        }


        /// <summary>
        /// Appends every serial port name the system reports to the comport list. It does not clear
        /// the list first, so a second call adds the same names again, and it returns true whatever
        /// it finds.
        /// </summary>
        private Boolean getcoms()
        {
            String[] comList;
            int i;

            comList = SerialPort.GetPortNames();

            for (i = 0; i < comList.Length; i++)
            {
                comport.Items.Add(comList[i]);
            }

            return true;

        }

        private void nextoff_Click(object sender, EventArgs e)
        {


        }

        /// <summary>
        /// Turns itself off on its first tick, 500 ms after being enabled, and does nothing else.
        /// </summary>
        private void fftimer_Tick(object sender, EventArgs e)
        {

            fftimer.Enabled = false;
        }

        /// <summary>
        /// Releases the FormFreezer that the previous screen left on the owner and clears the
        /// reference, so the owner is unfrozen only once. The owner's cursor is then reset.
        /// </summary>
        private void connect_Shown(object sender, EventArgs e)
        {
            if (m_parent.ff != null)
            {
                m_parent.ff.Unfreeze(true);
                m_parent.ff = null;
            }
            m_parent.Cursor = Cursors.Default;
        }




        /// <summary>
        /// contimer is turned off at the start so that ticks cannot pile up while the WMI query
        /// runs or the modal dialog is open. Every path that keeps polling turns it back on, and
        /// the paths that navigate away or stop with an error leave it off.
        /// </summary>
        private void contimer_Tick(object sender, EventArgs e)
        {
            contimer.Enabled = false;

            // Queries WMI for the machine's Win32_SerialPort objects, and the loop below reads
            // each one's Name.
            ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_SerialPort");

            // The search runs only while globalclass.commport is empty, and restartCon clears it
            // to start a new search. When a port is already set, the tick only turns the timer
            // back on.
            if (globalclass.commport == null || globalclass.commport == "")
            {

                string portname = "";

                foreach (var port in searcher.Get())
                {
                    try
                    {
                        // Reading Name can throw, for example when the property is missing, so the
                        // object's own string form is used as a fallback name.
                        portname = port["Name"].ToString();
                    }
                    catch
                    {
                        portname = port.ToString();
                    }
                    // Two name fragments are accepted, and the second is compared in lower case so
                    // that its capitalisation does not matter. The first port that matches is the
                    // one used.
                    if (portname.Contains("STMicroelectronics") || portname.ToLower().Contains("ixralor usb to serial"))
                    {
                        // A device was found, so the 20 second warning is cancelled and any
                        // warning already showing is hidden.
                        timer1.Enabled = false;
                        warnlab.Visible = false;

                        string portall = portname;
                        // Takes the port from the text in brackets: "USB Serial (COM5)" gives
                        // "COM5)" after the "(", and then "COM5" once the ")" is removed and the
                        // text is trimmed. With no "(", IndexOf returns -1, so Substring(0) keeps
                        // the whole name.
                        string port2 = portall.Substring(portall.IndexOf("(") + 1);
                        string port3 = port2.Replace(")", "");
                        port3 = port3.Trim();

                        // Repaints first so that the screen capture below shows the form's current
                        // pixels.
                        this.Refresh();
                        int x;
                        int y;
                        Graphics g = this.CreateGraphics();
                        // Centres a 463 by 281 rectangle on the form. At the designer's borderless
                        // 800 by 489 size this gives x = 400 - 231 = 169 and y = 244 - 140 = 104.
                        x = (this.Width / 2) - 231;
                        y = (this.Height / 2) - 140;
                        Rectangle r = new Rectangle(x, y, 463, 281);
                        PictureBox pb = new PictureBox();
                        pb.Image = new Bitmap(r.Width, r.Height, g);
                        Graphics g2 = Graphics.FromImage(pb.Image);
                        // Copies that screen area into a bitmap. The test dialog uses it as its
                        // background, so it looks as if it is drawn on top of this form.
                        g2.CopyFromScreen(this.PointToScreen(new Point(x, y)), new Point(0, 0), new Size(463, 281));
                        g2.Dispose();
                        try
                        {
                            // Any failure to create the temporary folder is ignored here.
                            System.IO.Directory.CreateDirectory(globalclass.temppath);
                        }
                        catch
                        {

                        }
                        Random generator = new Random();
                        int an = generator.Next(10, 999);

                        if (!dontshow)
                        {
                            // The dialog gets the cleaned port name and the route in whereTo,
                            // which lets it test the device and report the result through
                            // DialogResult.
                            plugintest petest = new plugintest(m_parent, this, port3, sportfrm, whereTo);
                            petest.BackgroundImage = pb.Image;
                            // Places the dialog over the captured rectangle: the owner's position,
                            // plus globalclass.bwidth and globalclass.tbar, plus x and y, plus 2
                            // pixels.
                            petest.Left = m_parent.Left + globalclass.bwidth + x + 2;
                            petest.Top = m_parent.Top + globalclass.tbar + y + 2;
                            petest.ShowDialog();
                            // OK means the device passed. Abort and all other results are handled
                            // in the branches further down.
                            if (petest.DialogResult == DialogResult.OK)
                            {
                                if (whereTo == "")
                                {
                                    int thissn = 0;
                                    bool Archive = false;
                                    bool ToFolder = false;
                                    string NewFolderPath = "";
                                    // Looks for an existing sensor record with the MAC address
                                    // held in globalclass.sensormac.
                                    OleDbCommand cmd2 = new OleDbCommand("SELECT sensorid from sensors where macaddress = ?", globalclass.dbconn);
                                    cmd2.Parameters.AddWithValue("@macaddress", globalclass.sensormac.ToString());
                                    // With no matching row, ExecuteScalar returns null rather than
                                    // DBNull. The test then passes and Convert.ToInt32(null) gives
                                    // 0, so thissn stays 0 and the new-device branch runs.
                                    if (cmd2.ExecuteScalar() != DBNull.Value)
                                    {
                                        thissn = Convert.ToInt32(cmd2.ExecuteScalar());
                                    }
                                    cmd2.Dispose();
                                    if (thissn > 0)
                                    {
                                        // The three-way box maps to the choices that follow:
                                        // Cancel goes back, Retry archives and exports to a folder
                                        // the user picks, and any other result only archives.
                                        errorBox box = new errorBox(Config.getTrans("msgbox", "", "This device has previously been set-up on this PC." + Environment.NewLine + Environment.NewLine + "What would you like to do with the existing data?"), "Question", "", "", "", 400, 150, 2);
                                        box.ShowDialog();
                                        if (box.DialogResult == DialogResult.Cancel)
                                        {
                                            searcher.Dispose();
                                            petest.Dispose();
                                            backbut_Click(null, null);
                                            return;
                                        }
                                        else if (box.DialogResult == DialogResult.Retry)
                                        {
                                            System.Windows.Forms.FolderBrowserDialog fbd = new System.Windows.Forms.FolderBrowserDialog();
                                            // If the folder picker is cancelled, the whole action
                                            // is abandoned and the user is sent back, the same as
                                            // choosing Cancel.
                                            if (fbd.ShowDialog() == DialogResult.OK)
                                            {
                                                ToFolder = true;
                                                Archive = true;
                                                NewFolderPath = fbd.SelectedPath;
                                            }
                                            else
                                            {
                                                searcher.Dispose();
                                                petest.Dispose();
                                                backbut_Click(null, null);
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            Archive = true;
                                        }
                                        box.Dispose();
                                        if (Archive)
                                        {
                                            // Archiving goes into a folder named after
                                            // Config.softwarename under the user's Documents
                                            // folder. If deleteData returns false, no rows are
                                            // removed here and the flow goes straight on to
                                            // network setup.
                                            if (globalclass.deleteData(thissn))
                                            {
                                                String archiveFolder = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), Config.softwarename);
                                                if (!globalclass.archiveIt(archiveFolder, thissn))
                                                {
                                                    // Stops with a warning. Polling is not turned back
                                                    // on, so the user has to go back or restart.
                                                    MessageBox.Show(Config.getTrans("msgbox", "", "Error archiving data, please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Archiving"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                    return;
                                                }
                                                if (ToFolder)
                                                {
                                                    if (!globalclass.archiveToFolder(archiveFolder, NewFolderPath, thissn))
                                                    {
                                                        MessageBox.Show(Config.getTrans("msgbox", "", "Error archiving data, please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Archiving"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                        return;
                                                    }
                                                    // The sensor's "so" value is read before its row is
                                                    // deleted, because it is needed afterwards to close
                                                    // the gap in the ordering.
                                                    int thisso = 0;
                                                    cmd2 = new OleDbCommand("SELECT so from sensors where sensorid = " + thissn.ToString(), globalclass.dbconn);
                                                    if (cmd2.ExecuteScalar() != DBNull.Value)
                                                    {
                                                        thisso = Convert.ToInt32(cmd2.ExecuteScalar());
                                                    }

                                                    // The sensor is deleted from sensors, sensorsup and
                                                    // oldsensors in turn. If any delete fails, a warning
                                                    // is shown and the method returns, leaving the
                                                    // deletes that already ran in place.
                                                    cmd2 = new OleDbCommand("DELETE from sensors where sensorid = " + thissn.ToString(), globalclass.dbconn);
                                                    try
                                                    {
                                                        cmd2.ExecuteNonQuery();
                                                    }
                                                    catch
                                                    {
                                                        MessageBox.Show(Config.getTrans("msgbox", "", "Error deleting") + " " + Config.sensorname + ", " + Config.getTrans("msgbox", "", "please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Deleting"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                        return;
                                                    }
                                                    cmd2 = new OleDbCommand("DELETE from sensorsup where sensorid = " + thissn.ToString(), globalclass.dbconn);
                                                    try
                                                    {
                                                        cmd2.ExecuteNonQuery();
                                                    }
                                                    catch
                                                    {
                                                        MessageBox.Show(Config.getTrans("msgbox", "", "Error deleting") + " " + Config.sensorname + ", " + Config.getTrans("msgbox", "", "please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Deleting"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                        return;
                                                    }
                                                    cmd2 = new OleDbCommand("DELETE from oldsensors where sensorid = " + thissn.ToString(), globalclass.dbconn);
                                                    try
                                                    {
                                                        cmd2.ExecuteNonQuery();
                                                    }
                                                    catch
                                                    {
                                                        MessageBox.Show(Config.getTrans("msgbox", "", "Error deleting") + " " + Config.sensorname + ", " + Config.getTrans("msgbox", "", "please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Deleting"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                        return;
                                                    }
                                                    // Sets globalclass.recreateData after the three
                                                    // deletes.
                                                    globalclass.recreateData = true;
                                                    // Moves every later sensor down by one: if the
                                                    // deleted sensor had so = 3, sensors with 4 and 5
                                                    // become 3 and 4.
                                                    cmd2 = new OleDbCommand("UPDATE sensors set so = so - 1 where so > " + thisso.ToString(), globalclass.dbconn);
                                                    cmd2.ExecuteNonQuery();
                                                    cmd2.Dispose();
                                                }
                                                else
                                                {
                                                    // Does the same cleanup as the export branch,
                                                    // without copying anything to a user folder.
                                                    int thisso = 0;
                                                    cmd2 = new OleDbCommand("SELECT so from sensors where sensorid = " + thissn.ToString(), globalclass.dbconn);
                                                    if (cmd2.ExecuteScalar() != DBNull.Value)
                                                    {
                                                        thisso = Convert.ToInt32(cmd2.ExecuteScalar());
                                                    }

                                                    cmd2 = new OleDbCommand("DELETE from sensors where sensorid = " + thissn.ToString(), globalclass.dbconn);
                                                    try
                                                    {
                                                        cmd2.ExecuteNonQuery();
                                                    }
                                                    catch
                                                    {
                                                        MessageBox.Show(Config.getTrans("msgbox", "", "Error deleting") + " " + Config.sensorname + ", " + Config.getTrans("msgbox", "", "please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Deleting"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                        return;
                                                    }
                                                    cmd2 = new OleDbCommand("DELETE from sensorsup where sensorid = " + thissn.ToString(), globalclass.dbconn);
                                                    try
                                                    {
                                                        cmd2.ExecuteNonQuery();
                                                    }
                                                    catch
                                                    {
                                                        MessageBox.Show(Config.getTrans("msgbox", "", "Error deleting") + " " + Config.sensorname + ", " + Config.getTrans("msgbox", "", "please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Deleting"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                        return;
                                                    }
                                                    cmd2 = new OleDbCommand("DELETE from oldsensors where sensorid = " + thissn.ToString(), globalclass.dbconn);
                                                    try
                                                    {
                                                        cmd2.ExecuteNonQuery();
                                                    }
                                                    catch
                                                    {
                                                        MessageBox.Show(Config.getTrans("msgbox", "", "Error deleting") + " " + Config.sensorname + ", " + Config.getTrans("msgbox", "", "please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Deleting"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                        return;

                                                    }
                                                    globalclass.recreateData = true;
                                                    cmd2 = new OleDbCommand("UPDATE sensors set so = so - 1 where so > " + thisso.ToString(), globalclass.dbconn);
                                                    cmd2.ExecuteNonQuery();
                                                    cmd2.Dispose();
                                                }
                                            }
                                        }
                                        warnlab.Visible = false;
                                        // Freezes this form over the owner until the next screen's
                                        // Shown handler releases it, as connect_Shown does for
                                        // this one.
                                        m_parent.ff = new FormFreezer(this, m_parent, true);
                                        globalclass.doingCloud = false;


                                        // The device is set up as a new sensor, so the owner moves
                                        // to network selection.
                                        m_parent.shownetworks();
                                        searcher.Dispose();
                                        petest.Dispose();
                                        return;
                                    }
                                    else
                                    {

                                        warnlab.Visible = false;
                                        m_parent.ff = new FormFreezer(this, m_parent, true);
                                        globalclass.doingCloud = false;

                                        m_parent.shownetworks();
                                        searcher.Dispose();
                                        petest.Dispose();
                                        return;
                                    }
                                }
                                else
                                {
                                    // Any non-empty whereTo skips the sensor-record check and goes
                                    // straight to the USB download screen.
                                    warnlab.Visible = false;
                                    m_parent.ff = new FormFreezer(this, m_parent, true);
                                    globalclass.doingCloud = false;

                                    m_parent.showUSBDownload1();

                                    searcher.Dispose();
                                    petest.Dispose();
                                    return;
                                }
                            }
                            else if (petest.DialogResult == DialogResult.Abort)
                            {
                                // Abort from the test dialog closes this step by asking the owner
                                // to hide the connect screen.
                                petest.Dispose();

                                m_parent.hideconnect();
                                return;
                            }
                            else
                            {
                                // For any other result, an unsupported sensor type ends the step
                                // with a message. Otherwise polling and the 20 second warning
                                // countdown both start again.
                                if (globalclass.sensortype == "Unknown")
                                {
                                    petest.Dispose();

                                    searcher.Dispose();
                                    MessageBox.Show(Config.getTrans("msgbox", "", "The connected sensor is not supported by this software version. Please check with your supplier for the latest software, compatible with this device"), Config.getTrans("msgboxlabel", "", "Sorry - Not Supported"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    m_parent.hideconnect();
                                    return;
                                }
                                timer1.Enabled = true;
                                contimer.Enabled = true;

                                searcher.Dispose();
                                petest.Dispose();
                                return;
                            }
                        }

                    }
                }

                // No port matched this time. contimer is turned back on below so the search
                // repeats after another second.
                searcher.Dispose();
            }

            contimer.Enabled = true;



        }

        /// <summary>
        /// Checks readingval once a second for replies, in two stages. While checkit is 0, only the
        /// first tick looks for "#AK"; by the second tick a missing reply becomes 2. After that,
        /// ticks before the fifth look for "#CS", and a missing reply becomes 4. The box is cleared
        /// after each decision so the same reply is not matched twice. For example, "#AK:OK" on
        /// tick 1 gives 1, and "#CS:OK" on tick 3 gives 3.
        /// </summary>
        private void checktimer_Tick(object sender, EventArgs e)
        {
            retrycnt++;
            if (checkit < 1)
            {                /////Initial check - need OK
                if (retrycnt < 2)
                {                  //////Initial check - need OK within 2 seconds
                    if (readingval.Text.Contains("#AK:OK"))
                    {                ///// we have what we want
                        checkit = 1;
                        readingval.Text = null;
                    }
                    else if (readingval.Text.Contains("#AK:ERROR"))
                    {                ///// we have an error
                        checkit = 2;				 ///// set 2
                        readingval.Text = null;
                    }
                }
                else
                {
                    checkit = 2;
                    readingval.Text = null;
                }
            }
            else
            {
                // This stage also runs when checkit is 2 after an "#AK" error or timeout, because
                // only a value below 1 counts as the first stage.
                if (retrycnt < 5)
                {
                    if (readingval.Text.Contains("#CS:OK"))
                    {                ///// we have full comms
                        checkit = 3;
                        readingval.Text = null;
                    }

                    else if (readingval.Text.Contains("#CS:ERROR"))                    ///// we have an comms error
                    {
                        checkit = 4;				 ///// set it to 4
                        readingval.Text = null;
                    }
                }
                else
                {
                    checkit = 4;				 ///// >=5 seconds, set it to 4 - ERROR
                    readingval.Text = null;
                }
            }

        }


        /// <summary>
        /// Scans HKLM\SYSTEM\CurrentControlSet\Enum\USB for device keys whose name contains
        /// VID_04D8. It collects the PortName of each instance into a fixed array of 100 slots.
        /// Names are stored from slot 0 onward and unused slots stay null, so callers must stop at
        /// the first null.
        /// </summary>
        public static string[] getpossibles()
        {
            string[] possibles;

            string portname;
            possibles = new string[100];
            int env;
            env = -1;

            RegistryKey rk1 = Registry.LocalMachine;
            rk1 = rk1.OpenSubKey("SYSTEM\\CurrentControlSet\\Enum\\USB", false);
            string[] sk1 = rk1.GetSubKeyNames();
            // Guards only on the first subkey name. If it is null or empty, a message is shown and
            // null is returned.
            if (sk1[0] != null && sk1[0] != "")
            {
                for (int i = 0; i < sk1.Length; i++)
                {

                    if (sk1[i].Contains("VID_04D8"))
                    {
                        RegistryKey rk2 = Registry.LocalMachine;
                        rk2 = rk2.OpenSubKey("SYSTEM\\CurrentControlSet\\Enum\\USB\\" + sk1[i], false);
                        string[] sk2 = rk2.GetSubKeyNames();
                        if (sk2[0] != null && sk2[0] != "")
                        {
                            for (int j = 0; j < sk2.Length; j++)
                            {
                                RegistryKey rk3 = Registry.LocalMachine;
                                try
                                {
                                    // An instance without Device Parameters or PortName makes
                                    // OpenSubKey or GetValue give null. The call that follows then
                                    // throws and is caught, so that instance is skipped. A 101st
                                    // name overflows the array and is dropped the same way.
                                    rk3 = rk3.OpenSubKey("SYSTEM\\CurrentControlSet\\Enum\\USB\\" + sk1[i] + "\\" + sk2[j] + "\\Device Parameters", false);
                                    portname = rk3.GetValue("PortName").ToString();
                                    env++;
                                    possibles[env] = portname;
                                }
                                catch
                                {
                                }
                            }
                        }
                    }
                }
                // An empty slot 0 means no port names were found, and callers get null instead of
                // an array of nulls.
                if (possibles[0] != null)
                {
                    return possibles;
                }
                else
                {
                    return null;
                }
            }
            else
            {
                MessageBox.Show("No USB registry keys found");
                return null;

            }
        }



        private void connect_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Puts checkit at 2, the same value an "#AK" error or timeout gives.
            checkit = 2;
        }

        /// <summary>
        /// Starts a new search: with commport cleared, the next contimer tick scans WMI again, and
        /// the warning is hidden while its 20 second countdown restarts.
        /// </summary>
        public void restartCon()
        {
            timer1.Enabled = true;
            warnlab.Visible = false;

            globalclass.commport = null;

            contimer.Enabled = true;
        }


        /// <summary>
        /// Shows the pressed button image and forces a repaint, then holds the UI thread for 200 ms
        /// so the press can be seen before the owner hides this screen. contimer_Tick also calls it
        /// with null arguments when the user backs out of the existing-data question.
        /// </summary>
        private void backbut_Click(object sender, EventArgs e)
        {
            backbutsgl.BackgroundImage = WiFi_TH.Properties.Resources.new_back2_on;
            Refresh();
            Thread.Sleep(200);
            m_parent.hideconnect();
        }

        /// <summary>
        /// Fires every 20 seconds while enabled and keeps warnlab visible until a device match
        /// turns the timer off and hides the label.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            warnlab.Visible = true;
        }
    }
}
