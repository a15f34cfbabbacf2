/*
 * Drives a settings page where the user names a sensor, picks a temperature scale, a sample period
 * and a transmission interval, and then stores the choices in globalclass before handing control
 * back to the owning outerwin. On load it applies translations from the translation table, builds
 * the sample-period drop-down and calls the serialportform to read the sensor, then fills the
 * controls from globalclass. Drop-down items are panels whose names end in their value in seconds,
 * so the click handlers recover the chosen value by splitting the name, and the sample period
 * chosen limits which transmission intervals are offered. The interval is held in seconds in accun
 * and saved as a sample count, accun divided by the period. Back, Cancel and Next call outerwin
 * methods, and Next first checks the name and a minimum one-minute interval.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using MB.Controls;
using CustomControls;
using System.Data.OleDb;
using System.Data;
using System.IO.Ports;
using System.Drawing.Drawing2D;
using System.Management;
using System.Globalization;

namespace WiFi_TH
{
    public partial class settings : Form
    {
        /// <summary>
        /// Builds the form and restyles it from Config: label colours, themed images for the name
        /// picture, the scale buttons and the scrollbar, and the sensor wording in three labels.
        /// The outerwin and serialportform are kept for later calls: getsettings uses sportfrm and
        /// every button handler uses m_parent.
        /// </summary>
        public settings(outerwin outr, serialportform sport)
        {
            // InitializeComponent must run first, because every following line writes to controls
            // it creates.
            InitializeComponent();

            // UserPaint with AllPaintingInWmPaint and OptimizedDoubleBuffer paints the form in one
            // buffered pass, alongside the DoubleBuffered flag set by the designer.
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
    
            this.m_parent = outr;
            sportfrm = sport;
            BackgroundImage = new Bitmap(WiFi_TH.Properties.Resources.backgroundbig);
            BackgroundImageLayout = ImageLayout.Stretch;
            label1.ForeColor = Config.getColour();
            label8.ForeColor = Config.getColour();
            label9.ForeColor = Config.getColour();
            label10.ForeColor = Config.getColour();
            label12.ForeColor = Config.getColour();
            this.pictureBox7.Image = Config.getImg("sensorname");
            // Replace changes the label only if its text contains the word returned by
            // Config.getTrans exactly, case included; label2 looks for the capitalised form,
            // label6 and label13 for the lower-case one.
            this.label2.Text = this.label2.Text.Replace(Config.getTrans("misc", "", "Sensor"), Config.sensortitlename);
            this.label6.Text = this.label6.Text.Replace(Config.getTrans("misc", "", "sensor"), Config.sensorname);
            this.label13.Text = this.label13.Text.Replace(Config.getTrans("misc", "", "sensor"), Config.sensorname);
            this.tempc_off.Image = Config.getImg("temp1off");
            this.tempc_on.Image = Config.getImg("temp1on");
            this.tempf_off.Image = Config.getImg("temp2off");
            this.tempf_on.Image = Config.getImg("temp2on");

            sampleListScroll.DownArrowImage = Config.getImg("scdownarrow");
            sampleListScroll.UpArrowImage = Config.getImg("scuparrow");
            sampleListScroll.ThumbBottomImage = Config.getImg("scThumbBottom");
            sampleListScroll.ThumbTopImage = Config.getImg("scThumbTop");
            sampleListScroll.ThumbBottomSpanImage = Config.getImg("scThumbSpanBottom");
            sampleListScroll.ThumbTopSpanImage = Config.getImg("scThumbSpanTop");
            sampleListScroll.ThumbMiddleImage = Config.getImg("scThumbMiddle");

            // Hiding sections 2 and 3 removes the sample-rate and transmission controls;
            // newGetSample and newGetAccSample then return Config.sampleperiod and
            // Config.nosamples instead of values picked on the form.
            if (Config.hideSection(2))
            {
                pictureBox3.Visible = false;
                label5.Visible = false;
                label6.Visible = false;
                label10.Visible = false;
                sampleunit.Visible = false;
                timelistbox.Visible = false;
                pictureBox4.Visible = false;
            }
            if (Config.hideSection(3))
            {
                batlevel.Visible = false;
                label7.Visible = false;
                label12.Visible = false;
                label13.Visible = false;
                accunit.Visible = false;
                accListBox.Visible = false;
            }
        }
        /// <summary>
        /// Each translation row names a target control (label) and up to four containers (parent1
        /// to parent4), resolved by name from this form's Controls downward, before the target's
        /// Text is set to the translation. Rows whose translation is null are ignored.
        /// </summary>
        private void popTrans()
        {
            // With no language connection the form keeps its designer text.
            if (globalclass.lanconn == null)
            {
                return;
            }
            OleDbCommand cmd = new OleDbCommand();
            OleDbDataAdapter adp = new OleDbDataAdapter();
            DataSet dses = new DataSet();
            DataTable dstbl = new DataTable();
            // Rows for this form and the shared 'misc' rows with a label come back ordered by
            // their parent columns, so rows for the same container chain arrive together.
            cmd = new OleDbCommand("select [label],[translation],[parent1],[parent2],[parent3],[parent4] from [translation] where ([form] = 'settings' or ([form] = 'misc' and label is not null)) order by [parent1],[parent2],[parent3],[parent4],[label]", globalclass.lanconn);
            cmd.CommandType = CommandType.Text;
            adp.SelectCommand = cmd;
            try
            {
                adp.Fill(dses);
            }
            catch (Exception ex)
            {
                // A query failure is shown to the user and ends the method; the form stays usable
                // with its untranslated text.
                MessageBox.Show(Config.getTrans("msgbox", "", "An error occured translating the form, the raw error message follows:") + Environment.NewLine + Environment.NewLine + ex.Message, Config.getTrans("msgboxlabel", "", "Error"));
                dses.Dispose();
                dstbl.Dispose();
                return;
            }
            adp.Dispose();
            cmd.Dispose();
            dstbl = dses.Tables[0];
            Control ctrl, parent1, parent2, parent3, parent4;
            ctrl = null;
            parent1 = null;
            parent2 = null;
            parent3 = null;
            parent4 = null;

            //For each DB Row
            try
            {
                foreach (DataRow row in dstbl.Rows)
                {
                    // Reset for every row so that a container resolved for an earlier row is never
                    // reused.
                    ctrl = null;
                    parent1 = null;
                    parent2 = null;
                    parent3 = null;
                    parent4 = null;

                    if (row["translation"] != DBNull.Value)
                    {
                        if (row["parent1"] != DBNull.Value)
                        {
                            // A failure at any parent level, such as a container that cannot be
                            // found being used at the next level, skips the row with continue
                            // instead of ending the loop.
                            try { parent1 = this.Controls[row["parent1"].ToString()]; }
                            catch { continue; }
                            if (row["parent2"] != DBNull.Value)
                            {
                                try { parent2 = parent1.Controls[row["parent2"].ToString()]; }
                                catch { continue; }
                                if (row["parent3"] != DBNull.Value)
                                {
                                    try { parent3 = parent2.Controls[row["parent3"].ToString()]; }
                                    catch { continue; }
                                    if (row["parent4"] != DBNull.Value)
                                    {
                                        try { parent4 = parent3.Controls[row["parent4"].ToString()]; }
                                        catch { continue; }

                                        // A target that cannot be found or set is reported on the
                                        // console, and the loop goes on with the next row.
                                        try { parent4.Controls[row["label"].ToString()].Text = row["translation"].ToString(); }
                                        catch { Console.WriteLine("Unable to set translation to " + row["translation"].ToString() + " for label " + row["label"].ToString()); }

                                        continue;
                                    }
                                    else
                                    {
                                        try { parent3.Controls[row["label"].ToString()].Text = row["translation"].ToString(); }
                                        catch { Console.WriteLine("Unable to set translation to " + row["translation"].ToString() + " for label " + row["label"].ToString()); }

                                        continue;
                                    }
                                }
                                else
                                {
                                    try { parent2.Controls[row["label"].ToString()].Text = row["translation"].ToString(); }
                                    catch { Console.WriteLine("Unable to set translation to " + row["translation"].ToString() + " for label " + row["label"].ToString()); }

                                    continue;
                                }
                            }
                            else
                            {
                                try { parent1.Controls[row["label"].ToString()].Text = row["translation"].ToString(); }
                                catch { Console.WriteLine("Unable to set translation to " + row["translation"].ToString() + " for label " + row["label"].ToString()); }

                                continue;
                            }
                        }
                        else
                        {
                            // Rows with no parent1 address a direct child of the form.
                            try { this.Controls[row["label"].ToString()].Text = row["translation"].ToString(); }
                            catch { Console.WriteLine("Unable to set translation to " + row["translation"].ToString() + " for label " + row["label"].ToString()); }


                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception outside the per-row tries stops the remaining rows, but
                // translations already applied stay.
                Console.WriteLine("Overall translation catch error:" + ex.Message);
            }

        }
        /// <summary>
        /// Load order matters. Both lists must exist before getsettings runs, because its
        /// populateAccStrings call appends to accRateStrings. popSampleRates builds the items the
        /// sample drop-down shows. Both drop-down panels and the scrollbar start hidden and open
        /// only through timelistbox_Click and acclistbox_Click.
        /// </summary>
        private void startpage_Load(object sender, System.EventArgs e)
        {
            this.sampleRateStrings = new List<string>();
            this.accRateStrings = new List<string>();
            popTrans();
            popSampleRates();

            getsettings();

            GraphicsPath p = new GraphicsPath();
            Point[] downpoints = new Point[3]{
                            new Point(0, 55),
                            new Point(10, 35),
                            new Point(20, 55),
                    };
            p.AddPolygon(downpoints);
            ((CustomScrollbar)sampleListScroll).Visible = false;
            accListPanel.Visible = false;
            sampleListPanel.Visible = false;
        }

        /// <summary>
        /// Scrolls the list panel to the scrollbar value. AutoScrollPosition is set with a positive
        /// offset even though reading it returns a negative Y. DoEvents lets the repaint happen
        /// while the thumb is dragged.
        /// </summary>
        private void sampleListScroll_Scroll(object sender, EventArgs e)
        {
            sampleListPanel.AutoScrollPosition = new Point(0, (((CustomScrollbar)sampleListScroll).Value));
            ((CustomScrollbar)sampleListScroll).Invalidate();
            Application.DoEvents();
        }

        /// <summary>
        /// Fills the sample-period drop-down with 16 fixed choices from 10 seconds to 12 hours. The
        /// number passed to createPanelForItem is the period in seconds, so it becomes the suffix
        /// of the item names, such as sampleRatePnl_300 for "5 Minutes", and is what
        /// sampleRateItem_Click reads back. Rows are 22 pixels high and placed 20 apart, so the
        /// last one ends at 322 pixels inside a 237-pixel panel, and the panel has to scroll.
        /// </summary>
        private void popSampleRates()
        {
            int topPos = 0;
            // Clearing first means a second call rebuilds the list instead of appending a second
            // copy.
            sampleListPanel.Controls.Clear();
            // sample rate strings
            this.createPanelForItem(10, topPos, Config.getTrans("itemlist", "", "10 Seconds"), "sampleRatePnl_", "sampleRateLbl_", sampleListPanel); topPos += 20;
            this.createPanelForItem(15, topPos, Config.getTrans("itemlist", "", "15 Seconds"), "sampleRatePnl_", "sampleRateLbl_", sampleListPanel); topPos += 20;
            this.createPanelForItem(20, topPos, Config.getTrans("itemlist", "", "20 Seconds"), "sampleRatePnl_", "sampleRateLbl_", sampleListPanel); topPos += 20;
            this.createPanelForItem(30, topPos, Config.getTrans("itemlist", "", "30 Seconds"), "sampleRatePnl_", "sampleRateLbl_", sampleListPanel); topPos += 20;
            this.createPanelForItem(60, topPos, Config.getTrans("itemlist", "", "1 Minute"), "sampleRatePnl_", "sampleRateLbl_", sampleListPanel); topPos += 20;
            this.createPanelForItem(120, topPos, Config.getTrans("itemlist", "", "2 Minutes"), "sampleRatePnl_", "sampleRateLbl_", sampleListPanel); topPos += 20;
            this.createPanelForItem(300, topPos, Config.getTrans("itemlist", "", "5 Minutes"), "sampleRatePnl_", "sampleRateLbl_", sampleListPanel); topPos += 20;
            this.createPanelForItem(600, topPos, Config.getTrans("itemlist", "", "10 Minutes"), "sampleRatePnl_", "sampleRateLbl_", sampleListPanel); topPos += 20;
            this.createPanelForItem(900, topPos, Config.getTrans("itemlist", "", "15 Minutes"), "sampleRatePnl_", "sampleRateLbl_", sampleListPanel); topPos += 20;
            this.createPanelForItem(1200, topPos, Config.getTrans("itemlist", "", "20 Minutes"), "sampleRatePnl_", "sampleRateLbl_", sampleListPanel); topPos += 20;
            this.createPanelForItem(1800, topPos, Config.getTrans("itemlist", "", "30 Minutes"), "sampleRatePnl_", "sampleRateLbl_", sampleListPanel); topPos += 20;
            this.createPanelForItem(3600, topPos, Config.getTrans("itemlist", "", "1 Hour"), "sampleRatePnl_", "sampleRateLbl_", sampleListPanel); topPos += 20;
            this.createPanelForItem(7200, topPos, Config.getTrans("itemlist", "", "2 Hours"), "sampleRatePnl_", "sampleRateLbl_", sampleListPanel); topPos += 20;
            this.createPanelForItem(14400, topPos, Config.getTrans("itemlist", "", "4 Hours"), "sampleRatePnl_", "sampleRateLbl_", sampleListPanel); topPos += 20;
            this.createPanelForItem(21600, topPos, Config.getTrans("itemlist", "", "6 Hours"), "sampleRatePnl_", "sampleRateLbl_", sampleListPanel); topPos += 20;
            this.createPanelForItem(43200, topPos, Config.getTrans("itemlist", "", "12 Hours"), "sampleRatePnl_", "sampleRateLbl_", sampleListPanel); topPos += 20;

            // set min and max of scroller
            Point point = new Point(sampleListPanel.AutoScrollPosition.X, sampleListPanel.AutoScrollPosition.Y);
            sampleListScroll.Minimum = 0;
            sampleListScroll.Maximum = sampleListPanel.DisplayRectangle.Height - 50;
            sampleListScroll.Value = Math.Abs(point.Y);
        }

        /// <summary>
        /// Creates one clickable row: a 91 by 22 panel at the given top, holding a label, with both
        /// named by the given prefix followed by i. Clicks are wired only for the prefixes
        /// "sampleRatePnl_" and "accRatePnl_"; a row with any other prefix does nothing when
        /// clicked.
        /// </summary>
        private void createPanelForItem(int i, int toppos, string itemText, string panelName, string labelName, Panel panel)
        {
            Panel pnl = new Panel();
            pnl.Width = 91;
            pnl.Height = 22;
            pnl.BackColor = Color.FromArgb(35, 31, 32);
            pnl.Left = 2;
            pnl.Top = toppos;
            // The click handlers split the name at '_' and take the second part. The prefix must
            // therefore hold exactly one underscore, at its end, and i must be the value to
            // return: "accRatePnl_1800" yields 1800.
            pnl.Name = panelName + i;
            Label lbl = new Label();
            lbl.Text = itemText;
            Font newfnt = new Font("Franklin Gothic Medium", 10F);
            lbl.Font = newfnt;
            lbl.ForeColor = Color.White;
            lbl.AutoSize = true;
            lbl.Top = 5;
            lbl.Left = 2;
            lbl.Name = labelName + i;
            if (panelName.Equals("sampleRatePnl_"))
            {
                lbl.Click += new EventHandler(sampleRateItem_Click);
                pnl.Click += new EventHandler(sampleRateItem_Click);
            }
            else if (panelName.Equals("accRatePnl_"))
            {
                lbl.Click += new EventHandler(accRateItem_Click);
                pnl.Click += new EventHandler(accRateItem_Click);
            }
            pnl.Controls.Add(lbl);
            panel.Controls.Add(pnl);
        }

        /// <summary>
        /// Builds a list numbered by position, where i is a position rather than seconds: positions
        /// 0 to 49 read 10 to 59 seconds, 50 to 108 read 1 to 59 minutes, and 110 to 120 read 2 to
        /// 12 hours. Each text is also appended to sampleRateStrings.
        /// </summary>
        private void populateSampleRateStrings()
        {

            int topPos = 0;
            sampleListPanel.Controls.Clear();

            // sample rate strings

            string itemText = "";
            for (int i = 0; i < 50; i++)
            {
                itemText = (i + 10) + " " + Config.getTrans("itemlist", "", "seconds");
                this.sampleRateStrings.Add(itemText);
                this.createPanelForItem(i, topPos, itemText, "sampleRatePnl_", "sampleRateLbl_", sampleListPanel);
                topPos += 20;
            }
            for (int i = 50; i < 109; i++)
            {
                // For example, i = 50 gives 50 + 10 - 59 = 1 minute, and i = 108 gives 59 minutes.
                itemText = (i + 10 - 59) + " " + Config.getTrans("itemlist", "", "minutes");
                this.sampleRateStrings.Add(itemText);
                this.createPanelForItem(i, topPos, itemText, "sampleRatePnl_", "sampleRateLbl_", sampleListPanel);
                topPos += 20;
            }
            for (int i = 110; i < 121; i++)
            {
                // For example, i = 110 gives 110 + 10 - 59 - 59 = 2 hours, and i = 120 gives 12
                // hours.
                itemText = (i + 10 - 59 - 59) + " " + Config.getTrans("itemlist", "", "hours");
                this.sampleRateStrings.Add(itemText);
                this.createPanelForItem(i, topPos, itemText, "sampleRatePnl_", "sampleRateLbl_", sampleListPanel);
                topPos += 20;
            }
        }

        /// <summary>
        /// Handles a click on either the row panel or its label. The Panel cast throws for a label,
        /// so the catch tries again with a Label. The parsed seconds become both
        /// currentSampleRateIndex and globalclass.sampleperiod, and the row's text is copied into
        /// sampleunit.
        /// </summary>
        private void sampleRateItem_Click(object sender, EventArgs e)
        {
            int toSelect = -1;
            try { toSelect = Convert.ToInt32(((Panel)sender).Name.Split('_')[1]); }
            catch
            {
                try { toSelect = Convert.ToInt32(((Label)sender).Name.Split('_')[1]); }
                catch { }

            }

            this.currentSampleRateIndex = toSelect;
            // globalclass.sampleperiod changes at the click itself, not only when saveglobs runs
            // on Next.
            globalclass.sampleperiod = this.currentSampleRateIndex;
            // Assumes the clicked row was created by popSampleRates with the same number, so that
            // both names resolve.
            sampleunit.Text = ((Label)sampleListPanel.Controls["sampleRatePnl_" + toSelect].Controls["sampleRateLbl_" + toSelect]).Text;

           

            // adjust accumulation rate
            populateAccStrings();
            // populateAccStrings has just rebuilt the interval list for the new period. If the
            // current interval is now shorter than the period, it is raised to the first preset at
            // or above it. For example, picking 2 Hours (7200) while accun is 3600 passes over
            // 3600 and 5400 and stops at 7200, giving accun 7200 and the text "2 Hours". The
            // largest period, 43200, is below the last preset, 86400, so a match is always found.
            if (accun < currentSampleRateIndex)
            {
                int[] values = new int[] { 60, 120, 300, 600, 900, 1800, 3600, 3600 + 60 * 30, 7200, 7200 + 60 * 60, 14400, 14400 + 60 * 60, 21600, 43200, 86400 };
                foreach (int i in values)
                {
                    if (i >= currentSampleRateIndex)
                    {
                        // accun is assigned before accunit.Text changes, because
                        // accunit_TextChanged reads accun to choose the battery image.
                        accun = i;
                        if (accun == 60)
                            accunit.Text = (accun / 60).ToString() + " " + Config.getTrans("itemlist", "", "Minute");
                        else if (accun < 3600)
                            accunit.Text = (accun / 60).ToString() + " " + Config.getTrans("itemlist", "", "Minutes");
                        else if (accun == 3600)
                            accunit.Text = (accun / 60 / 60).ToString() + " " + Config.getTrans("itemlist", "", "Hour");
                        else
                            accunit.Text = (accun / 60 / 60).ToString() + " " + Config.getTrans("itemlist", "", "Hours");
                        break;
                    }
                }
            }
            sampleListPanel.Visible = false;
           ((CustomScrollbar)sampleListScroll).Visible = false;
        }

        /// <summary>
        /// Returns the sample period in seconds that saveglobs stores: the Config value when the
        /// sample section is hidden, otherwise the period chosen or loaded on this form.
        /// </summary>
        private int newGetSample()
        {
            if (Config.hideSection(2))
            {
                return Config.sampleperiod;
            }
            return currentSampleRateIndex;
        }

        /// <summary>
        /// Maps a list position to seconds. Position 5 gives 15 seconds, 52 gives (52 - 49) × 60 =
        /// 180 seconds, and 115 gives (115 - 108) × 3600 = 25200 seconds. Position 109 falls in the
        /// hour range and gives 3600. Negative values and values of 121 or more are returned
        /// unchanged.
        /// </summary>
        private int convertSampleIndexToSampleriod(int i)
        {

            if (i >= 0 && i < 50)
                i += 10;
            else if (i >= 0 && i < 109)
                i = (i + 10 - 59) * 60;
            else if (i >= 0 && i < 121)
                i = (i + 10 - 59 - 59) * 60 * 60;
                       
            return i;
        }

        /// <summary>
        /// Maps a period in seconds toward a list position. Periods of 10 to 59 seconds return i -
        /// 10. From 60 to 3599, both the return value and currentSampleRateIndex become a list
        /// position. From 3600 to 215999, only currentSampleRateIndex is set and the seconds are
        /// returned unchanged. Anything else returns -1 and leaves the field alone.
        /// </summary>
        private int convertSampleriodToSampleIndex(int i)
        {
            /* 
             * 10 sec = 0 
             * <=50 seconds = 10 - 50 seconds i + 10
             * 51 seconds - 3600 minutes   (i/60) (0-10 seconds rounded to nearest multiple of 6) + 51   - 109
             * 3600 minutes - 216000 hours (i/60) (0-40 minutes rounded 0-0.67 to 0.67) + 110 (119)
             * */
            if (i >= 10 && i < 60)
                i = i - 10;
            else if (i >= 10 && i < 60 * 60)
            {
                // work out currentSampleRateIndex

                /*
                 * given i is in minutes  numOfMins = i 
                 * minutes.seconds = numOfMins
                 * then minutes = floor(numOfMins)
                 * and seconds = 60 *( numOfMins - floor(numOfMins))
                 * round(60 *(numOfMins -floor(numOfMins))
                */
                double numOfMins = i / 60;
                // i / 60 is integer division, seconds is i % 60, and roundSec is 60 times that.
                // For 180 seconds, numOfMins is 3 and seconds is 0, so the field and the return
                // value both become 3 + 59 - 10 = 52, which convertSampleIndexToSampleriod maps
                // back to 180.
                double seconds = i % 60;
                int roundSec = (int)Math.Round(60.00 * seconds);
                int toPass = (int)Math.Floor(numOfMins) + roundSec - 10 + 59;
                currentSampleRateIndex = toPass;

                i = (int)Math.Floor(numOfMins) + 59 - 10;
            }
            else if (i > 10 && i < 216000)
            {
                // work out currentSampleRateIndex


                double numOfHours = i / 60;
                // numOfHours holds whole minutes here. For 7200 seconds it is 120 and mins is 0,
                // so every rounded term is 0 and toPass is 0 - 10 + 59 + 59 + 2 = 110, the
                // position convertSampleIndexToSampleriod maps to 2 hours.
                double mins = i % 60;
                int roundMins = (int)Math.Round(60.00 * mins);
                double justMins = roundMins / 60;
                double justSec = roundMins % 60;
                int roundSec = (int)Math.Round(60.00 * justSec);
                int toPass = (int)Math.Floor(justMins) + roundSec - 10 + 59 + 59 + (int)Math.Floor(numOfHours / 60);
                currentSampleRateIndex = toPass;

            }
            else
                return -1;

            return i;
        }


        // get corresponding string for integer value of sample rate selected
        //e.g. 10 = "10 Seconds"
        private string convertSampleIndexToCorrespondingString(int i)
        {
            // Takes a period in seconds and returns the translated label of the matching preset
            // from popSampleRates.
            string ret = "";
            if (i == 10)
                ret = Config.getTrans("itemlist", "", "10 Seconds");
            else if (i == 15)
                ret = Config.getTrans("itemlist", "", "15 Seconds");
            else if (i == 20)
                ret = Config.getTrans("itemlist", "", "20 Seconds");
            else if (i == 30)
                ret = Config.getTrans("itemlist", "", "30 Seconds");
            else if (i == 60)
                ret = Config.getTrans("itemlist", "", "1 Minute");
            else if (i == 120)
                ret = Config.getTrans("itemlist", "", "2 Minutes");
            else if (i == 300)
                ret = Config.getTrans("itemlist", "", "5 Minutes");
            else if (i == 600)
                ret = Config.getTrans("itemlist", "", "10 Minutes");
            else if (i == 900)
                ret = Config.getTrans("itemlist", "", "15 Minutes");
            else if (i == 1200)
                ret = Config.getTrans("itemlist", "", "20 Minutes");
            else if (i == 1800)
                ret = Config.getTrans("itemlist", "", "30 Minutes");
            else if (i == 3600)
                ret = Config.getTrans("itemlist", "", "1 Hour");
            else if (i == 7200)
                ret = Config.getTrans("itemlist", "", "2 Hours");
            else if (i == 14400)
                ret = Config.getTrans("itemlist", "", "4 Hours");
            else if (i == 21600)
                ret = Config.getTrans("itemlist", "", "6 Hours");
            else if (i == 43200)
                ret = Config.getTrans("itemlist", "", "12 Hours");
            else
            {
                // An unmatched period writes "10" into sampleunit and returns the 10-second label.
                // getsettings then replaces sampleunit.Text with that return value, so the box
                // shows the 10-second label while currentSampleRateIndex keeps the unmatched
                // value.
                sampleunit.Text = "10";
                ret = Config.getTrans("itemlist", "", "10 Seconds");
            }
            return ret;
        }


        /// <summary>
        /// Rebuilds the transmission-interval drop-down with only the presets at or above the
        /// current sample period, so the count later saved as accun divided by the period is never
        /// below 1. Each row's name suffix is the interval in seconds.
        /// </summary>
        private void populateAccStrings()
        {
            int topPos = 0;
            accListPanel.Controls.Clear();

            // populate accumulation list
            string itemText = "";
            int numOfItems = 0;
            // The presets run from 1 minute to 24 hours and include the non-hour-multiple 5400
            // seconds, which is 1.5 hours.
            int[] values = new int[] { 60, 120, 300, 600, 900, 1800, 3600, 3600 + 60 * 30, 7200, 7200 + 60*60, 14400,14400+60*60, 21600, 43200, 86400 };
            foreach (int i in values)
            {
                if (i >= currentSampleRateIndex)
                {
                    numOfItems++;
                    // Values above an hour are divided as doubles, so 5400 reads "1.5 Hours" where
                    // integer division would give 1.
                    if (i == 60)
                        itemText = (i / 60).ToString() + " " + Config.getTrans("itemlist", "", "Minute");
                    else if (i < 3600)
                        itemText = (i / 60).ToString() + " " + Config.getTrans("itemlist", "", "Minutes");
                    else if (i == 3600)
                        itemText = (i / 60 / 60).ToString() + " " + Config.getTrans("itemlist", "", "Hour");
                    else
                        itemText = Convert.ToDouble(Convert.ToDouble(i, CultureInfo.InvariantCulture) / 60 / 60, CultureInfo.InvariantCulture) + " " + Config.getTrans("itemlist", "", "Hours");
                    accRateStrings.Add(itemText);
                    this.createPanelForItem(i, topPos, itemText, "accRatePnl_", "accRateLbl_", accListPanel);
                    topPos += 20;
                }
            }
            // The list is sized to its rows and placed so its bottom edge meets the top of
            // accListBox, making it open upwards. With a 900-second period, 11 presets qualify
            // (900 through 86400), so the height is 11 × 20 + 5 = 225, and with accListBox at 360
            // the top is 135.
            accListPanel.Height = numOfItems * 20 + 5;

            accListPanel.Top = accListBox.Top - accListPanel.Height;
        }

        /// <summary>
        /// Handles a click on an interval row or its label, reading the seconds from the name in
        /// the same way as sampleRateItem_Click.
        /// </summary>
        private void accRateItem_Click(object sender, EventArgs e)
        {
            int toSelect = -1;
            try { toSelect = Convert.ToInt32(((Panel)sender).Name.Split('_')[1]); }
            catch
            {
                try { toSelect = Convert.ToInt32(((Label)sender).Name.Split('_')[1]); }
                catch { }

            }

            this.accun = toSelect;

            // globalclass.nosamples is updated at the click. It is the interval divided by the
            // sample period using integer division, so any remainder is dropped: 1800 / 30 gives
            // 60, and 5400 / 3600 gives 1.
            globalclass.nosamples = accun / currentSampleRateIndex;

            // now set accunit string text
            if (accun == 60)
                accunit.Text = (accun / 60).ToString() + " " + Config.getTrans("itemlist", "", "Minute");
            else if (accun < 3600)
                accunit.Text = (accun / 60).ToString() + " " + Config.getTrans("itemlist", "", "Minutes");
            else if (accun == 3600)
                accunit.Text = (accun / 60 / 60).ToString() + " " + Config.getTrans("itemlist", "", "Hour");
            else
                accunit.Text = Convert.ToDouble(Convert.ToDouble(accun, CultureInfo.InvariantCulture) / 60 / 60, CultureInfo.InvariantCulture) + " " + Config.getTrans("itemlist", "", "Hours");

            accListPanel.Visible = false;
        }
        /// <summary>
        /// Returns the samples per transmission that saveglobs stores: Config.nosamples when the
        /// transmission section is hidden, otherwise accun divided by the period with integer
        /// division. When section 2 is hidden, getsettings has already set currentSampleRateIndex
        /// from Config.sampleperiod.
        /// </summary>
        private int newGetAccSample()
        {
            if (Config.hideSection(3))
            {
                return Config.nosamples;
            }
            return ((accun / currentSampleRateIndex));
        }
        private void accScrollBar_Scroll(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Expects sampleListPanel to hold, for every position up to the count of
        /// sampleRateStrings, a panel named "connection_" plus the number with a child "nettick_"
        /// plus the same number. It hides every tick, then shows only the one for sensorin.
        /// </summary>
        public void selectnetwork(int sensorin)
        {
           
            for (int i = 0; i < sampleRateStrings.Count; i++)
            {
                ((Panel)sampleListPanel.Controls["connection_" + i]).Controls["nettick_" + i].Visible = false;
            }
            ((Panel)sampleListPanel.Controls["connection_" + sensorin]).Controls["nettick_" + sensorin].Visible = true;

        }

        /// <summary>
        /// Calls sportfrm.getSensorSettings. When it returns true, the controls are filled from
        /// globalclass. When it returns false, an error is shown and any pending FormFreezer on the
        /// parent is released.
        /// </summary>
        public void getsettings()
        {
            if (sportfrm.getSensorSettings())
            {
                if (globalclass.sensorname != null)
                {
                    wifithname.Text = globalclass.sensorname;
                }
                // tempunit 1 is Celsius. Each scale has an "on" image lying under a clickable
                // "off" image at the same spot, so hiding tempc_off reveals the Celsius "on" image
                // and leaves the Fahrenheit button clickable.
                if (globalclass.tempunit == 1)
                {
                    tempc_off.Visible = false;
                    tempf_off.Visible = true;
                    selectedtemp.Text = "°C";
                }
                else
                {
                    tempc_off.Visible = true;
                    tempf_off.Visible = false;
                    selectedtemp.Text = "°F";
                }
                wifithname.Focus();
                wifithname.SelectionStart = 0;

                
                // The period must be set before populateAccStrings, which filters the presets by
                // it.
                if (Config.hideSection(2))
                {
                    currentSampleRateIndex = Config.sampleperiod;
                }
                else
                {
                    currentSampleRateIndex = globalclass.sampleperiod;
                }
                
                sampleunit.Text = this.convertSampleIndexToCorrespondingString(currentSampleRateIndex);
               
                this.populateAccStrings();

                // accun is rebuilt as period times samples. For example, 30 seconds × 60 samples =
                // 1800, which is shown as "30 Minutes" and, through accunit_TextChanged, gives the
                // medium battery image.
                if (Config.hideSection(3))
                {
                    accun = currentSampleRateIndex * Config.nosamples;
                }
                else
                {
                    accun = currentSampleRateIndex * globalclass.nosamples;
                }

                if (accun == 60)
                    accunit.Text = (accun / 60).ToString() + " " + Config.getTrans("itemlist", "", "Minute");
                else if (accun < 3600)
                    accunit.Text = (accun / 60).ToString() + " " + Config.getTrans("itemlist", "", "Minutes");
                else if (accun == 3600)
                    accunit.Text = (accun / 60 / 60).ToString() + " " + Config.getTrans("itemlist", "", "Hour");
                else
                    accunit.Text = Convert.ToDouble(Convert.ToDouble(accun, CultureInfo.InvariantCulture) / 60 / 60, CultureInfo.InvariantCulture) + " " + Config.getTrans("itemlist", "", "Hours");

                // set default channel names
                switch (globalclass.sensortype)
                {
                    // Channel names follow the sensor type string. Single-temperature types set
                    // only channel1name and leave channel2name as it was. Humidity types get
                    // temperature and humidity names, dual-probe types get two temperature names,
                    // and any other type clears both.
                    case "EL-WiFi-TP":
                    case "EL-WiFi-TP+":
                    case "EL-WiFi-TC":
                    case "EL-WiFi-T":
                    case "EL-WiFi-T+":
                        globalclass.channel1name = Config.getTrans("misc", "", "Temperature");
                        break;
                    case "EL-WiFi-TH":
                    case "EL-WiFi-TH+":
                    case "EL-WiFi-THP":
                    case "EL-WiFi-THP+":
                        globalclass.channel1name = Config.getTrans("misc", "", "Temperature");
                        globalclass.channel2name = Config.getTrans("misc", "", "Humidity");
                        break;
                    case "EL-WiFi-DTC":
                    case "EL-WiFi-DTP+":
                        globalclass.channel1name = Config.getTrans("misc", "", "Ch1 Temperature");
                        globalclass.channel2name = Config.getTrans("misc", "", "Ch2 Temperature");
                        break;
                    default:
                        globalclass.channel1name = "";
                        globalclass.channel2name = "";
                        break;

                }

            }
            else
            {
                MessageBox.Show(Config.getTrans("msgbox", "", "Failed to read data from sensor, please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Reading Data From Sensor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Only the freezer is released; the form keeps its designer or translated values.
                if (m_parent.ff != null) m_parent.ff.Unfreeze(true);
            }
        }

        /// <summary>
        /// Each button handler first closes any open drop-down and shows the pressed image. It then
        /// forces an immediate repaint with Refresh and blocks the UI thread for 200 ms, so the
        /// pressed state is seen before the parent acts.
        /// </summary>
        private void backoff_Click(object sender, System.EventArgs e)
        {       
            settings_Click(null, null);
            backoff.BackgroundImage = global::WiFi_TH.Properties.Resources.new_back_on;
            this.Refresh();
            System.Threading.Thread.Sleep(200);
            m_parent.hidesettings();
        }

        private void canceloff_Click(object sender, System.EventArgs e)
        {
            settings_Click(null,null);
            canceloff.BackgroundImage = global::WiFi_TH.Properties.Resources.new_cancel_on;
            this.Refresh();
            System.Threading.Thread.Sleep(200);
            // The FormFreezer is stored on the parent before cancelit is called. When cancelit
            // returns false, the button returns to its normal image. In this code the freezer is
            // released in settings_Shown or on the failure path of getsettings.
            m_parent.ff = new FormFreezer(this, m_parent, true);
            if(!m_parent.cancelit())
            {
                canceloff.BackgroundImage = global::WiFi_TH.Properties.Resources.new_cancel;
            }
        }

        /// <summary>
        /// Checks, in this order, for a non-empty name, for characters accepted by
        /// globalclass.checkValidCharacters, and for a transmission interval (samples × period) of
        /// at least 60 seconds. Each failure warns, restores the normal Next image and returns
        /// without saving.
        /// </summary>
        private void nextoff_Click(object sender, System.EventArgs e)
        {
            settings_Click(null, null);
            nextoff.BackgroundImage = global::WiFi_TH.Properties.Resources.new_next_on;
            this.Refresh();
            System.Threading.Thread.Sleep(200);
            if (wifithname.Text == null || wifithname.Text == "")
            {
                MessageBox.Show(Config.getTrans("msgbox", "", "You have not entered a name for the sensor"), Config.getTrans("msgboxlabel", "", "Missing Name"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                wifithname.Focus();
                nextoff.BackgroundImage = global::WiFi_TH.Properties.Resources.new_next;
                return;
            }
            if (!globalclass.checkValidCharacters(wifithname.Text))
            {
                MessageBox.Show(Config.getTrans("msgbox", "", "You have not entered a valid sensor name, it must be alphanumeric or the following symbols: -+*#_.()@&"), Config.getTrans("msgboxlabel", "", "Invalid Sensor Name"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                wifithname.Focus();
                nextoff.BackgroundImage = global::WiFi_TH.Properties.Resources.new_next;
                return;
            }
            int noSamples = newGetAccSample();
            int sampperiod = newGetSample();
            // For example, a 10-second period with 5 samples gives 50 and is refused, while 6
            // samples gives 60 and passes.
            if (noSamples * sampperiod < 60)
            {
                MessageBox.Show(Config.getTrans("msgbox", "", "Please increase the number of transmission readings, the lowest transmission rate is 1 minute."), Config.getTrans("msgboxlabel", "", "Invalid Transmission Readings"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                nextoff.BackgroundImage = global::WiFi_TH.Properties.Resources.new_next;
                return;
            }

            
            m_parent.Cursor = Cursors.WaitCursor;
            // saveglobs runs before showsensorset, so globalclass already holds the new name,
            // period, sample count and scale when the parent moves on.
            saveglobs();
            m_parent.ff = new FormFreezer(this, m_parent, true);
            m_parent.showsensorset();
            nextoff.BackgroundImage = global::WiFi_TH.Properties.Resources.new_next;
        }

        /// <summary>
        /// Switches the display to Celsius. selectedtemp must change before convTemps runs, because
        /// convTemps decides from that text whether to convert.
        /// </summary>
        private void tempc_off_Click(object sender, System.EventArgs e)
        {
            settings_Click(null, null);
            tempf_off.Visible = true;
            tempc_off.Visible = false;
            selectedtemp.Text = "°C";
            this.convTemps();
        }

        /// <summary>
        /// Fahrenheit counterpart of tempc_off_Click: the "°F" text is what makes convTemps convert
        /// the limits to Fahrenheit.
        /// </summary>
        private void tempf_off_Click(object sender, System.EventArgs e)
        {
            settings_Click(null,null);
            tempc_off.Visible = true;
            tempf_off.Visible = false;
            selectedtemp.Text = "°F";
            this.convTemps();
        }

        private void colorSlider2_ValueChanged(object sender, System.EventArgs e)
        {
            int k = ((ColorSlider)sender).Value;
        }

        public void convTemps()
        {
            // The limits are converted only when the scale shown differs from globalclass.tempunit
            // (1 = °C, 0 = °F), which then follows the scale clicked, so the limits stay in it. The
            // second pair of limits sits in its own try, so a failure there leaves the first pair
            // converted.
            if (selectedtemp.Text == "°C")
            {
                // For example, a tempmax of 212 °F becomes ftoc(212) = 100.0 °C. Clicking the
                // scale already in effect converts nothing, because tempunit already matches it.
                if (globalclass.tempunit == 0)
                {
                    // previously F
                    globalclass.tempmax = settings.ftoc(globalclass.tempmax);
                    globalclass.tempmin = settings.ftoc(globalclass.tempmin);
                    try
                    {
                        globalclass.tempmax2 = settings.ftoc(globalclass.tempmax2);
                        globalclass.tempmin2 = settings.ftoc(globalclass.tempmin2);
                    }
                    catch { }
                    globalclass.tempunit = 1;
                }
            }
            else if (globalclass.tempunit == 1)
            {
                // For example, a tempmax of 21.3 °C becomes 70.5 °F after ctof rounds it to the
                // nearest half degree.
                globalclass.tempmax = (float)Convert.ToSingle(settings.ctof(globalclass.tempmax),CultureInfo.InvariantCulture);
                globalclass.tempmin = (float)Convert.ToSingle(settings.ctof(globalclass.tempmin), CultureInfo.InvariantCulture);
                try
                {
                    globalclass.tempmax2 = (float)Convert.ToSingle(settings.ctof(globalclass.tempmax2), CultureInfo.InvariantCulture);
                    globalclass.tempmin2 = (float)Convert.ToSingle(settings.ctof(globalclass.tempmin2), CultureInfo.InvariantCulture);
                }
                catch { }
                globalclass.tempunit = 0;
            }
        }

        /// <summary>
        /// Converts Celsius to Fahrenheit, rounding first to one decimal and then to the nearest
        /// half degree, with midpoints going away from zero. For 21.3: 1.8 × 21.3 + 32 = 70.34,
        /// rounded to 70.3, doubled to 140.6, rounded to 141, halved to 70.5.
        /// </summary>
        public static double ctof(double c)
        {
            return Math.Round(Math.Round(Math.Round((1.8 * c) + 32, 1) * 2, MidpointRounding.AwayFromZero) / 2, 1);
        }

        /// <summary>
        /// Converts Fahrenheit to Celsius in half-degree steps, with midpoints going away from
        /// zero. 70 gives 38 / 1.8 = 21.11, doubled 42.22, rounded 42, so 21.0. 71 gives 21.67,
        /// doubled 43.33, rounded 43, so 21.5. Any exception returns -300.
        /// </summary>
        public static float ftoc(double f)
        {
            try
            {
                return Convert.ToSingle(Math.Round(Math.Round(((f - 32D) / 1.8D) * 2D, MidpointRounding.AwayFromZero) / 2D,1),CultureInfo.InvariantCulture);
            }
            catch{return (float)-300.00;}
        }

        private void accsample_TextChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Lets through only the digits 0 to 9 and Backspace; setting Handled blocks every other
        /// key.
        /// </summary>
        private void textBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            string sss = Convert.ToString((((TextBox)sender)).Text);
            TextBox t1 = (TextBox)sender;
            int l = t1.SelectionStart;
            int m = t1.SelectionLength;
           
            if (e.KeyChar >= 0x30 && e.KeyChar <= 0x39)
                e.Handled = false;
            else if (e.KeyChar == (char)Keys.Back)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }

        }

        /// <summary>
        /// The first tick disables the timer, so each time it is enabled it fires once, after 1500
        /// ms.
        /// </summary>
        private void fftimer_Tick(object sender, System.EventArgs e)
        {
            fftimer.Enabled = false;
        }

        /// <summary>
        /// Runs when the form is displayed. It releases and clears the parent's FormFreezer if one
        /// is pending, then restores the parent's default cursor.
        /// </summary>
        private void settings_Shown(object sender, EventArgs e)
        {
            if (m_parent.ff != null)
            {
                m_parent.ff.Unfreeze(true);
                m_parent.ff = null;
            }
            m_parent.Cursor = Cursors.Default;
        }

        private void colorSlider1_ValueChanged(object sender, System.EventArgs e)
        {
            if (!ignoreme)
            {
                int k = ((ColorSlider)sender).Value;
                ignoreme = true;
                ignoreme = false;
            }
        }

        private void samplerate_TextChanged(object sender, System.EventArgs e)
        {
        }

        /// <summary>
        /// Copies the form's choices into globalclass. A visible tempc_off means Fahrenheit is
        /// selected, which is stored as tempunit 0, the same coding convTemps uses.
        /// </summary>
        private void saveglobs()
        {
            globalclass.sensorname = wifithname.Text;
            globalclass.nosamples = newGetAccSample();
            globalclass.sampleperiod = newGetSample();
            if (tempc_off.Visible)
                globalclass.tempunit = 0;
            else
                globalclass.tempunit = 1;
        }

        /// <summary>
        /// Converts a rate to seconds using an English unit word compared exactly: 2 with "Hours"
        /// gives 7200, 5 with "Minutes" gives 300, and any other unit leaves the number as seconds.
        /// </summary>
        private int getsample(int ratein, string unitin)
        {
            if (unitin == "Hours")
                return ratein * 60 * 60;
            else if (unitin == "Minutes")
                return ratein * 60;
            else
                return ratein;
        }
  
        /// <summary>
        /// Like fftimer_Tick, a single tick disables the timer, here after 1200 ms.
        /// </summary>
        private void droptimer_Tick(object sender, EventArgs e)
        {
            droptimer.Enabled = false;
           
        }

        /// <summary>
        /// Toggles the sample list and its scrollbar together, bringing both to the front when
        /// opening. It always closes the interval list, so at most one drop-down is open.
        /// </summary>
        private void timelistbox_Click(object sender, EventArgs e)
        {
            if (sampleListPanel.Visible)
            {
                sampleListPanel.Visible = false;
                ((CustomScrollbar)sampleListScroll).Visible = false;
            }
            else
            {
                this.sampleListPanel.Visible = true;
                this.sampleListPanel.BringToFront();
                ((CustomScrollbar)sampleListScroll).Visible = true;
                ((CustomScrollbar)sampleListScroll).BringToFront();
            }
            this.accListPanel.Visible = false;
            
        }

        /// <summary>
        /// Mirror of timelistbox_Click for the interval list; the sample list and its scrollbar are
        /// always closed.
        /// </summary>
        private void acclistbox_Click(object sender, EventArgs e)
        {
            if (accListPanel.Visible)
                accListPanel.Visible = false;
            else
            {
                this.accListPanel.Visible = true;
                this.accListPanel.BringToFront();
            }
            this.sampleListPanel.Visible = false;
            ((CustomScrollbar)sampleListScroll).Visible = false;
        }

        private void timelistbox_MouseEnter(object sender, EventArgs e)
        {
        }

        private void acclistbox_MouseEnter(object sender, EventArgs e)
        {
        }

        private void settings_MouseEnter(object sender, EventArgs e)
        {
        }

        private void timelistopt1_Click(object sender, EventArgs e)
        {
            try { Label lbl = (Label)sender; }
            catch { TextBox tb = (TextBox)sender; }


        }

        /// <summary>
        /// Closes both drop-downs. It is wired to clicks on the form background and most labels and
        /// pictures, and the button, scale and text handlers call it first, so a click elsewhere
        /// dismisses an open list.
        /// </summary>
        private void settings_Click(object sender, EventArgs e)
        {          
            sampleListPanel.Visible = false;
            ((CustomScrollbar)sampleListScroll).Visible = false;
            accListPanel.Visible = false;
        }

        /// <summary>
        /// Typing in the name box also closes any open drop-down.
        /// </summary>
        private void wifithname_TextChanged(object sender, EventArgs e)
        {
            settings_Click(null, null);
        }

        /// <summary>
        /// Accepts digits, '@', A to Z, a to z, '(' and ')', '+', '-', '_', '#', '&amp;', Backspace
        /// and Space, and blocks every other key. Together with MaxLength 12 this shapes the name
        /// before nextoff_Click checks it again with checkValidCharacters.
        /// </summary>
        private void wifithname_KeyPress(object sender, KeyPressEventArgs e)
        {
            string sss = Convert.ToString((((TextBox)sender)).Text);
            TextBox t1 = (TextBox)sender;
            if ((e.KeyChar >= 0x30 && e.KeyChar <= 0x39)
                || (e.KeyChar >= 0x40 && e.KeyChar <= 0x5A)
                || (e.KeyChar >= 0x61 && e.KeyChar <= 0x7A)
                || (e.KeyChar >= 0x28 && e.KeyChar <= 0x29)
                || (e.KeyChar == 0x2B)
                || (e.KeyChar == 0x2D || e.KeyChar == 0x5F || e.KeyChar == 0x23 || e.KeyChar == 0x26)
                || (e.KeyChar >= 0x30 && e.KeyChar <= 0x39)
                )
                e.Handled = false;
            else if (e.KeyChar == (char)Keys.Back)
            {
                e.Handled = false;
            }
            else if(e.KeyChar == (char)Keys.Space)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Picks the battery picture from the interval in seconds: 600 or less is low, up to 7200
        /// is medium, and above that is full. So 10 minutes shows low, 1 hour medium and 4 hours
        /// full. Because it reads accun, accun must be updated before accunit.Text changes.
        /// </summary>
        private void accunit_TextChanged(object sender, EventArgs e)
        {
            if(accun <= 600)
            batlevel.Image = global::WiFi_TH.Properties.Resources.batterylow;
            else
              if (accun <= 7200)
            batlevel.Image = global::WiFi_TH.Properties.Resources.batterymed;
            else
            batlevel.Image = global::WiFi_TH.Properties.Resources.batteryfull;
        }
    }
 }
