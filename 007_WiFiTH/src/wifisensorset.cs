/*
 * Lets the user set a sensor's low and high temperature alarms and alarm hold, plus alarm delay,
 * audit check and probe type when the firmware is 3.00 or later, and writes the choices into
 * globalclass fields. startpage_Load reads those same globalclass fields to pick the allowed range
 * and unit, builds the half-degree dropdown lists and shows the saved state, after popTrans has
 * laid translated text over the designer text. Each alarm value lives in a text box kept in step
 * with a slider that holds twice the value, and the ignoreme and dontupdate flags stop the two
 * handlers from rewriting each other. Back and Next both run saveglobs and stay on the page if a
 * check fails, while Cancel changes nothing before asking outerwin to cancel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;

namespace WiFi_TH
{
    public partial class wifisensorset : Form
    {
        /// <summary>
        /// Wizard host used to change pages (hidewifisensorset, showwifisuccess,
        /// showwifisensorset2), to cancel through cancelit1, and to pass a FormFreezer between
        /// pages through its ff field.
        /// </summary>
        outerwin m_parent;
        /// <summary>
        /// Raised only around code that appends ".0" to an alarm text box, so
        /// lowalarmval_TextChanged and highalarmval_TextChanged skip clamping and slider moves for
        /// that one change and do not loop back into the slider handlers.
        /// </summary>
        Boolean ignoreme = false;
        int currentLowAlarmIndex = -40;
        int currentHighAlarmIndex = -40;
        /// <summary>
        /// Each list gets one string per dropdown row, in the order populateLowAlarmList and
        /// populateHighAlarmList add them, which is highest value first.
        /// </summary>
        private List<String> lowAlarmList;
        private List<String> highAlarmList;
        /// <summary>
        /// Besides the load case, this flag also blocks both slider ValueChanged handlers, so any
        /// code that sets colorSlider1 or colorSlider2 Value while it is true leaves the text boxes
        /// as they are.
        /// </summary>
        private Boolean dontupdate = false; //This flag is solely for the temp sensors. When we load the page it will let us know not to 
        //update the values since we are in the process of doing so already
        int LOWESTALARMVAL = -20;
        /// <summary>
        /// Together with LOWESTALARMVAL, the inclusive range for both alarms in the current unit;
        /// startpage_Load replaces both before the lists and sliders are built, because row counts,
        /// slider limits, range labels, clamping and saveglobs checks all read these two values.
        /// </summary>
        int HIGHESTALARMVAL = 70;
        /// <summary>
        /// Appended to the range labels next to the sliders and to the range warnings shown by
        /// saveglobs.
        /// </summary>
        String tempUnit = "°C";
        /// <summary>
        /// The index equals the probe number for el-wifi-tp+ sensors, so probe 1 is "A" and probe 3
        /// is "C"; index 0 is never used as a probe name, and saveglobs searches from index 1 to
        /// turn a letter back into a number.
        /// </summary>
        private string[] letters = {"", "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };

        public wifisensorset(outerwin outr)
        {
            InitializeComponent();
            // UserPaint with painting in WM_PAINT and optimized double buffering makes the form
            // draw itself off-screen, which cuts flicker from the stretched background and the
            // many transparent labels and picture boxes.
            this.SetStyle(ControlStyles.UserPaint |
              ControlStyles.AllPaintingInWmPaint |
              ControlStyles.OptimizedDoubleBuffer, true);
            m_parent = outr;
            // The resource image is copied into a new Bitmap owned by this form and stretched over
            // the whole client area.
            this.BackgroundImage = new Bitmap(WiFi_TH.Properties.Resources.backgroundbig);
            this.BackgroundImageLayout = ImageLayout.Stretch;
            lowAlarmList = new List<string>();
            highAlarmList = new List<string>();

            // String.Replace is case-sensitive, so only the lowercase word "sensor" in these three
            // notes is swapped for Config.sensorname; the title in label1 is handled separately
            // below with an upper-cased name.
            label13.Text = label13.Text.Replace("sensor", Config.sensorname); //Adding dynamic sensor names
            label17.Text = label17.Text.Replace("sensor", Config.sensorname);
            label27.Text = label27.Text.Replace("sensor", Config.sensorname);

            label1.ForeColor = Config.getColour();
            // Arrow, thumb and dropdown images come from Config.getImg at run time and replace the
            // images the designer loaded from resources, so all three scroll bars and four
            // dropdowns share the same look.
            lowAlarmScroll.UpArrowImage = Config.getImg("scuparrow");
            lowAlarmScroll.DownArrowImage = Config.getImg("scdownarrow");
            lowAlarmScroll.ThumbMiddleImage = Config.getImg("scthumbbutsmall");

            highAlarmScroll.UpArrowImage = Config.getImg("scuparrow");
            highAlarmScroll.DownArrowImage = Config.getImg("scdownarrow");
            highAlarmScroll.ThumbMiddleImage = Config.getImg("scthumbbutsmall");
            lowAlarmDropDown.Image = Config.getImg("dropDownShort1");
            highAlarmDropDown.Image = Config.getImg("dropDownShort1");
            delayDropDown.Image = Config.getImg("dropDownShort1");
            probetypeDropDown.Image = Config.getImg("dropDownShort1");

            probeTypeScrollBar.UpArrowImage = Config.getImg("scuparrow");
            probeTypeScrollBar.DownArrowImage = Config.getImg("scdownarrow");
            probeTypeScrollBar.ThumbMiddleImage = Config.getImg("scthumbbutsmall");

            // When Config.hideSection(10) is true, the title becomes a translated settings heading
            // with "SENSOR" replaced by the upper-cased sensor name, and the alarm, hold and delay
            // labels, switches and sliders are hidden. The value boxes and dropdown arrows are
            // left to startpage_Load, and saveglobs skips the alarm and delay values in this case.
            if (Config.hideSection(10))
            {
                label1.Text = Config.getTrans("misc", "", "SENSOR SETTINGS");
                label1.Text = label1.Text.Replace(Config.getTrans("misc", "", "SENSOR"), Config.sensorname.ToUpper()); //Adding dynamic sensor names
                label5.Visible = false;
                label2.Visible = false;
                label9.Visible = false;
                label10.Visible = false;
                label7.Visible = false;
                label8.Visible = false;
                lowalarmon.Visible = false;
                lowalarmoff.Visible = false;
                panel1.Visible = false;
                label4.Visible = false;
                label12.Visible = false;
                label11.Visible = false;
                label6.Visible = false;
                label3.Visible = false;
                highalarmon.Visible = false;
                highalarmoff.Visible = false;
                panel2.Visible = false;
                label13.Visible = false;
                label17.Visible = false;
                label16.Visible = false;
                label15.Visible = false;
                label14.Visible = false;
                holdoff.Visible = false;
                holdon.Visible = false;
                pictureBox1.Visible = false;
                label20.Visible = false;
                label22.Visible = false;
                label21.Visible = false;
                delayDropDown.Visible = false;
                delaytext.Visible = false;
            }
        }
        
        private void popTrans()
        {
            // With no database connection the designer text and the sensor-name replacements from
            // the constructor stay as they are.
            if (globalclass.lanconn == null) return;
            OleDbCommand dbCommand = new OleDbCommand();
            OleDbDataAdapter adapter = new OleDbDataAdapter();
            DataSet ds = new DataSet();
            DataTable table = new DataTable();

            // Loads rows for this form, for the shared sensorset form, and for misc rows with a
            // label, ordered by parent path and then label. Each row names the target control in
            // [label] and, through parent1 to parent4, up to four nested containers to walk down
            // from the form before looking that label up.
            dbCommand = new OleDbCommand("select [label],[translation],[parent1],[parent2],[parent3],[parent4] from [translation] where ([form] = 'sensorset' or [form] = 'wifisensorset' or ([form] = 'misc' and label is not null)) order by [parent1],[parent2],[parent3],[parent4],[label]", globalclass.lanconn);
            dbCommand.CommandType = CommandType.Text;
            adapter.SelectCommand = dbCommand;
            try
            {
                // If filling fails, the error is shown and the method returns before any control
                // text has changed.
                adapter.Fill(ds);

            }
            catch (Exception e)
            {
                //error getting translation from DB
                MessageBox.Show(Config.getTrans("msgbox", "", "An error occured translating the form, the raw error message follows:") + Environment.NewLine + Environment.NewLine + e.Message, Config.getTrans("msgboxlabel", "", "Error"));
                ds.Dispose();
                table.Dispose();
                return;
            }
            adapter.Dispose();
            dbCommand.Dispose();

            // Only the first result table is read; rows with a null translation are skipped below.
            table = ds.Tables[0];
            Control control, control2, control3, control4;
            control = control2 = control3 = control4 = null;
            try
            {
                // ControlCollection's string indexer returns null for an unknown name rather than
                // throwing, so a missing parent surfaces as a NullReferenceException on the next
                // level's lookup, whose catch skips the row with continue; a missing final label
                // is only written to the console and the loop carries on.
                foreach (DataRow row in table.Rows)
                {
                    // Cleared for every row so a row without deeper parents never reuses controls
                    // found for an earlier row.
                    control = control2 = control3 = control4 = null;
                    if (row["translation"] != DBNull.Value)
                    {
                        if (row["parent1"] != DBNull.Value)
                        {
                            try
                            {
                                control = this.Controls[row["parent1"].ToString()];
                            }
                            catch { continue; }
                            // Example: parent1 "v3_panel", parent2 "tp_panel" and label "label19"
                            // resolve to
                            // this.Controls["v3_panel"].Controls["tp_panel"].Controls["label19"],
                            // the probe type prompt.
                            if (row["parent2"] != DBNull.Value)
                            {
                                try
                                {
                                    control2 = control.Controls[row["parent2"].ToString()];
                                }
                                catch { continue; }
                                if (row["parent3"] != DBNull.Value)
                                {
                                    try
                                    {
                                        control3 = control2.Controls[row["parent3"].ToString()];
                                    }
                                    catch { continue; }
                                    if (row["parent4"] != DBNull.Value)
                                    {
                                        try
                                        {
                                            control4 = control3.Controls[row["parent4"].ToString()];
                                        }
                                        catch { continue; }
                                        try
                                        {
                                            control4.Controls[row["label"].ToString()].Text = row["translation"].ToString();
                                        }
                                        catch { Console.WriteLine("Unable to set translation to " + row["translation"].ToString() + " for label " + row["label"].ToString()); }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            control3.Controls[row["label"].ToString()].Text = row["translation"].ToString();
                                        }
                                        catch { Console.WriteLine("Unable to set translation to " + row["translation"].ToString() + " for label " + row["label"].ToString()); }
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        control2.Controls[row["label"].ToString()].Text = row["translation"].ToString();
                                    }
                                    catch { Console.WriteLine("Unable to set translation to " + row["translation"].ToString() + " for label " + row["label"].ToString()); }
                                }
                            }
                            else
                            {
                                try
                                {
                                    control.Controls[row["label"].ToString()].Text = row["translation"].ToString();
                                }
                                catch { Console.WriteLine("Unable to set translation to " + row["translation"].ToString() + " for label " + row["label"].ToString()); }
                            }
                        }
                        else
                        {
                            try
                            {
                                this.Controls[row["label"].ToString()].Text = row["translation"].ToString();
                            }
                            catch { Console.WriteLine("Unable to set translation to " + row["translation"].ToString() + " for label " + row["label"].ToString()); }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("Overall translation catch error:" + e.Message);
            }
            // Under French, these auto-sized labels are right-aligned 2 pixels left of the switch
            // or dropdown they describe, because the translated text changes their width; a
            // 90-pixel label2 beside lowalarmon at x 475 moves to 475 - 90 - 2 = 383. label4 is
            // aligned to lowalarmon too, which shares its x with highalarmon.
            if (globalclass.isFrench)
            {
                label2.Left = lowalarmon.Left - label2.Width - 2;
                label4.Left = lowalarmon.Left - label4.Width - 2;
                label16.Left = holdon.Left - label16.Width - 2;
                label21.Left = delayDropDown.Left - label21.Width - 2;
            }
        }

        private void startpage_Load(object sender, EventArgs e)
        {
            popTrans();
            lowalarmval.ReadOnly = true;
            highalarmval.ReadOnly = true;
            // The range and unit depend on sensor type, firmware and globalclass.tempunit, where 0
            // selects °F. Each °F limit is the °C limit converted: -20 °C is -4 °F, 60 °C is 140
            // °F, 125 °C is 257 °F and -40 is the same in both. minsensorfv is parsed with the
            // invariant culture, so "1.26" means 1.26 whatever the system separator.
            if (globalclass.sensortype.ToLower() == "el-wifi-tp" &&
                Convert.ToDouble(globalclass.minsensorfv, CultureInfo.InvariantCulture) >= 1.26d)
            {
                if (globalclass.tempunit == 0)
                {
                    LOWESTALARMVAL = -40;
                    HIGHESTALARMVAL = 257;
                    tempUnit = "°F";
                }
                else
                {
                    LOWESTALARMVAL = -40;
                    HIGHESTALARMVAL = 125;
                    tempUnit = "°C";
                }
            }
            else if (globalclass.sensortype.ToLower() == "el-wifi-th+" ||
                     globalclass.sensortype.ToLower() == "el-wifi-t+" ||
                     globalclass.sensortype.ToLower() == "el-wifi-thp+")
            {
                // Types ending in "+" take typed values: the boxes become editable, the dropdown
                // arrow is swapped for a plain box (their dropdown handlers return early), and
                // dontupdate stays true until both values are loaded and clamped further down, so
                // slider events cannot overwrite the text meanwhile.
                dontupdate = true;
                lowAlarmDropDown.Image = WiFi_TH.Properties.Resources.alarmbox;
                highAlarmDropDown.Image = WiFi_TH.Properties.Resources.alarmbox;
                lowalarmval.ReadOnly = false;
                highalarmval.ReadOnly = false;
                if (globalclass.tempunit == 0)
                {
                    LOWESTALARMVAL = -4;
                    HIGHESTALARMVAL = 140;
                    tempUnit = "°F";
                }
                else
                {
                    LOWESTALARMVAL = -20;
                    HIGHESTALARMVAL = 60;
                    tempUnit = "°C";
                }
            }
            else if (globalclass.sensortype.ToLower() == "el-wifi-tp+")
            {
                dontupdate = true;
                lowAlarmDropDown.Image = WiFi_TH.Properties.Resources.alarmbox;
                highAlarmDropDown.Image = WiFi_TH.Properties.Resources.alarmbox;
                lowalarmval.ReadOnly = false;
                highalarmval.ReadOnly = false;
                if (globalclass.tempunit == 0)
                {
                    LOWESTALARMVAL = -40;
                    HIGHESTALARMVAL = 257;
                    tempUnit = "°F";
                }
                else
                {
                    LOWESTALARMVAL = -40;
                    HIGHESTALARMVAL = 125;
                    tempUnit = "°C";
                }
            }
            else if (globalclass.sensortype.ToLower() == "el-wifi-t")
            {
                lowalarmval.ReadOnly = true;
                highalarmval.ReadOnly = true;
                if (globalclass.tempunit == 0)
                {
                    LOWESTALARMVAL = -4;
                    HIGHESTALARMVAL = 140;
                    tempUnit = "°F";
                }
                else
                {
                    LOWESTALARMVAL = -20;
                    HIGHESTALARMVAL = 60;
                    tempUnit = "°C";
                }
            }


            else
            {
                // Every other type, including el-wifi-tp below firmware 1.26, uses -20 to 60 °C or
                // -4 to 140 °F; sensorset_Shown then tells those TP owners that an update widens
                // the range.
                if (globalclass.tempunit == 0)
                {
                    LOWESTALARMVAL = -4;
                    HIGHESTALARMVAL = 140;
                    tempUnit = "°F";
                }
                else
                {
                    LOWESTALARMVAL = -20;
                    HIGHESTALARMVAL = 60;
                    tempUnit = "°C";
                }
            }
            // Shown beside the editable boxes of "+" types when their alarm is on; both labels
            // start hidden in the designer.
            tempunit1.Text = tempUnit;
            tempunit2.Text = tempUnit;
            // Both lists and both slider limits are derived from LOWESTALARMVAL and
            // HIGHESTALARMVAL, so they have to be built after the range has been chosen above.
            populateLowAlarmList();
            populateHighAlarmList();

            // Both sliders share one triangular thumb, 20 units wide at its base on y 55 with its
            // tip at (10, 35).
            GraphicsPath slPath = new GraphicsPath();
            slPath.AddPolygon(new Point[] {new Point(0, 55), 
                        new Point(10, 35), new Point(20, 55)});
            colorSlider1.ThumbCustomShape = slPath;
            colorSlider2.ThumbCustomShape = slPath;

            // With the low alarm on, its box, dropdown and slider are shown and enabled; with it
            // off they are hidden and the box disabled. The stored minimum is loaded into the text
            // in both cases, because saveglobs writes tempmin from this text either way.
            if (globalclass.tempminalarm == 1)
            {
                if (globalclass.sensortype.Contains("+"))
                {
                    tempunit1.Visible = true;
                }
                lowalarmon.Image = Config.getImg("checkon");
                lowalarmoff.Image = Config.getImg("checkoff");
                lowalarmval.Enabled = true;
                lowalarmval.Visible = true;
                lowAlarmDropDown.Visible = true;
                colorSlider1.Visible = true;
                // Rounds to one decimal and forces '.' as separator; this first write runs
                // lowalarmval_TextChanged without ignoreme, which for types without "+" clamps the
                // value and moves the slider. A value of 12 becomes "12" and then "12.0" below,
                // while 12.5 stays "12.5".
                lowalarmval.Text = Math.Round(globalclass.tempmin,1).ToString().Replace(",", ".");
                ignoreme = true;
                if (lowalarmval.Text.IndexOf('.') < 0) { lowalarmval.Text = lowalarmval.Text + ".0"; }
                ignoreme = false;

            }
            else
            {
                if (globalclass.sensortype.Contains("+"))
                {
                    tempunit1.Visible = false;
                }
                lowalarmoff.Image = Config.getImg("checkon");
                lowalarmon.Image = Config.getImg("checkoff");
                lowalarmval.Enabled = false;
                lowalarmval.Visible = false;
                lowAlarmDropDown.Visible = false;
                colorSlider1.Visible = false;
                lowalarmval.Text = Math.Round(globalclass.tempmin,1).ToString().Replace(",", ".");
                ignoreme = true;
                if (lowalarmval.Text.IndexOf('.') < 0) { lowalarmval.Text = lowalarmval.Text + ".0"; }
                ignoreme = false;
            }

            // Mirrors the low alarm block for the high alarm, using tempmaxalarm, tempmax,
            // tempunit2, highAlarmDropDown and colorSlider2.
            if (globalclass.tempmaxalarm == 1)
            {
                if (globalclass.sensortype.Contains("+"))
                {
                    tempunit2.Visible = true;
                }
                highalarmon.Image = Config.getImg("checkon");
                highalarmoff.Image = Config.getImg("checkoff");
                highalarmval.Enabled = true;
                highalarmval.Visible = true;
                highAlarmDropDown.Visible = true;
                colorSlider2.Visible = true;
                highalarmval.Text = Math.Round(globalclass.tempmax,1).ToString().Replace(",", ".");
                ignoreme = true;
                if (highalarmval.Text.IndexOf('.') < 0) { highalarmval.Text = highalarmval.Text + ".0"; }
                ignoreme = false;
                
            }
            else
            {
                if (globalclass.sensortype.Contains("+"))
                {
                    tempunit2.Visible = false;
                }
                highalarmoff.Image = Config.getImg("checkon");
                highalarmon.Image = Config.getImg("checkoff");
                highalarmval.Enabled = false;
                highalarmval.Visible = false;
                highAlarmDropDown.Visible = false;
                colorSlider2.Visible = false;
                highalarmval.Text = Math.Round(globalclass.tempmax,1).ToString().Replace(",", ".");
                ignoreme = true;
                if (highalarmval.Text.IndexOf('.') < 0) { highalarmval.Text = highalarmval.Text + ".0"; }
                ignoreme = false;
                
            }

            // Only "+" types reach here with dontupdate true; running both Leave handlers clamps
            // the loaded texts into the range chosen above and positions the sliders, and
            // dontupdate ends false so later slider drags update the text again.
            if (dontupdate)
            {
                lowalarmval_Leave(null, null); //just setting the range
                dontupdate = true;
                highalarmval_Leave(null, null); //just setting the range
                dontupdate = false;
            }

            // The hold choice is kept both in the switch images and in the hidden hold checkbox,
            // and saveglobs reads only the checkbox.
            if (globalclass.tempalarmhold == 1)
            {
                holdon.Image = Config.getImg("checkon");
                holdoff.Image = Config.getImg("checkoff");
                hold.Checked = true;
            }
            else
            {
                holdoff.Image = Config.getImg("checkon");
                holdon.Image = Config.getImg("checkoff");
                hold.Checked = false;
            }
            // Firmware 3.00 or later shows v3_panel with delay and audit settings; the probe type
            // row inside it appears only for el-wifi-tp and el-wifi-tp+ when noprobes is not -1.
            if (Convert.ToDouble(globalclass.minsensorfv, CultureInfo.InvariantCulture) >= 3.00)
            {
                v3_panel.Visible = true;
                if ((globalclass.sensortype.ToLower() == "el-wifi-tp" && globalclass.noprobes != -1) || (globalclass.sensortype.ToLower() == "el-wifi-tp+" && globalclass.noprobes != -1))
                {
                    tp_panel.Visible = true;
                    populateProbeTypeList();
                }

                if (globalclass.audit == 1)
                {
                    audit.Checked = true;
                    auditdis.Checked = false;
                    auditon.Image = Config.getImg("checkon");
                    auditoff.Image = Config.getImg("checkoff");
                }
                else
                {
                    audit.Checked = false;
                    auditdis.Checked = true;
                    auditon.Image = Config.getImg("checkoff");
                    auditoff.Image = Config.getImg("checkon");
                }

                // Turns the stored seconds into the translated delay text; 42300 is shown as 12
                // Hours as well, so saving afterwards writes 43200. Any value not listed,
                // including 0, shows No Delay.
                if (globalclass.alarmdelay == 10)
                {
                    delaytext.Text = Config.getTrans("sensorset", "", "10 Seconds");
                }
                else if (globalclass.alarmdelay == 30)
                {
                    delaytext.Text = Config.getTrans("sensorset", "", "30 Seconds");
                }
                else if (globalclass.alarmdelay == 60)
                {
                    delaytext.Text = Config.getTrans("sensorset", "", "1 Minute");
                }
                else if (globalclass.alarmdelay == 300)
                {
                    delaytext.Text = Config.getTrans("sensorset", "", "5 Minutes");
                }
                else if (globalclass.alarmdelay == 1800)
                {
                    delaytext.Text = Config.getTrans("sensorset", "", "30 Minutes");
                }
                else if (globalclass.alarmdelay == 3600)
                {
                    delaytext.Text = Config.getTrans("sensorset", "", "1 Hour");
                }
                else if (globalclass.alarmdelay == 21600)
                {
                    delaytext.Text = Config.getTrans("sensorset", "", "6 Hours");
                }
                else if (globalclass.alarmdelay == 43200 || globalclass.alarmdelay == 42300)
                {
                    delaytext.Text = Config.getTrans("sensorset", "", "12 Hours");
                }
                else
                {
                    delaytext.Text = Config.getTrans("sensorset", "", "No Delay");
                }
            }
            else
            {
                // Without v3_panel the whole alarm and hold block moves 50 pixels down; Load runs
                // once per form instance, so the shift is applied only once.
                lowAlarmDropDown.Top += 50;
                lowalarmval.Top += 50;
                tempunit1.Top += 50;
                lowAlarmScroll.Top += 50;
                lowAlarmPanel.Top += 50;
                highAlarmDropDown.Top += 50;
                highalarmval.Top += 50;
                tempunit2.Top += 50;
                highAlarmScroll.Top += 50;
                highAlarmPanel.Top += 50;
                label2.Top += 50;
                label9.Top += 50;
                label10.Top += 50;
                label7.Top += 50;
                label8.Top += 50;
                panel1.Top += 50;
                lowalarmon.Top += 50;
                lowalarmoff.Top += 50;
                label4.Top += 50;
                label12.Top += 50;
                label11.Top += 50;
                label3.Top += 50;
                label6.Top += 50;
                panel2.Top += 50;
                highalarmon.Top += 50;
                highalarmoff.Top += 50;
                pictureBox1.Top += 50;
                label13.Top += 50;
                label17.Top += 50;
                label16.Top += 50;
                label15.Top += 50;
                label14.Top += 50;
                holdon.Top += 50;
                holdoff.Top += 50;
            }
            // Greys out the hold switch and clears hold if both alarms were loaded as off.
            checkhold();

            // All dropdown lists start closed whatever the steps above left visible.
            lowAlarmPanel.Visible = false;
            lowAlarmScroll.Visible = false;
            highAlarmPanel.Visible = false;
            highAlarmScroll.Visible = false;
        }

        private void populateProbeTypeList()
        {
            int top = 0;
            probeTypePanel.Controls.Clear();

            // el-wifi-tp+ probes are listed as letters taken from letters by probe number, and the
            // box shows the letter whose index equals globalclass.probetype. Other sensors list
            // two-digit numbers, e.g. probe 7 as "07". A Custom row exists only when the stored
            // type is already 255; otherwise probetype keeps its earlier text if no row matches.
            if (globalclass.sensortype.ToString().ToLower() == "el-wifi-tp+")
            {
                for (int i = 1; i <= globalclass.noprobes; i++)
                {
                    String j = letters[i];
                    createPanelForAlarmItem(i, top, j, "probeTypePnl_", "probeTypeLbl_", probeTypePanel);
                    if (globalclass.probetype == i)
                    {
                        probetype.Text = j;
                    }
                    top += 20;
                }

                if (globalclass.probetype == 255)
                {
                    createPanelForAlarmItem(255, top, "Custom", "probeTypePnl_", "probeTypeLbl_", probeTypePanel);
                    probetype.Text = "Custom";
                }
            }
            else
            {
                for (int i = 1; i <= globalclass.noprobes; i++)
                {
                    String j = "";
                    if (i < 10) { j = "0" + i.ToString(); }
                    else { j = i.ToString(); }

                    createPanelForAlarmItem(i, top, j, "probeTypePnl_", "probeTypeLbl_", probeTypePanel);
                    top += 20;
                }

                if (globalclass.probetype == 255)
                {
                    createPanelForAlarmItem(255, top, "Custom", "probeTypePnl_", "probeTypeLbl_", probeTypePanel);
                    probetype.Text = "Custom";
                }
                else
                {
                    if (globalclass.probetype < 10)
                    {
                        probetype.Text = "0" + globalclass.probetype.ToString();
                    }
                    else { probetype.Text = globalclass.probetype.ToString(); }
                }
            }
            

            // The scroll range is the list's content height minus 50, and the bar starts at the
            // panel's current offset; AutoScrollPosition reports its Y as a negative number, hence
            // Math.Abs.
            probetype.SelectionStart = 0;
            Point p = new Point(probeTypePanel.AutoScrollPosition.X, probeTypePanel.AutoScrollPosition.Y);
            probeTypeScrollBar.Minimum = 0;
            probeTypeScrollBar.Maximum = probeTypePanel.DisplayRectangle.Height - 50;
            probeTypeScrollBar.Value = Math.Abs(probeTypePanel.AutoScrollPosition.Y);
        }

        private void populateLowAlarmList()
        {
            int top = 0;
            lowAlarmPanel.Controls.Clear();
            int i = 0;
            // One row per half degree from the highest value down, so the list runs from warm at
            // the top to cold at the bottom; for -20 to 60 that is (60 + 20) × 2 + 1 = 161 rows,
            // 3220 pixels tall. Steps of 0.5 are exact in binary, so the loop lands on
            // LOWESTALARMVAL itself.
            for (double lowAlarm = HIGHESTALARMVAL; lowAlarm >= LOWESTALARMVAL; lowAlarm -= 0.5)
            {
                i++;
                // The row text always uses '.', e.g. "-19.5", because globalclass.checknum is
                // swapped out here; the item click handlers swap it back before parsing. Whole
                // values appear without decimals, such as "60".
                String valueText = lowAlarm.ToString().Replace(globalclass.checknum, ".");
                lowAlarmList.Add(valueText);
                createPanelForAlarmItem(i, top, valueText, "lowAlarmPnl_", "lowAlarmLbl_", lowAlarmPanel);
                top += 20;
            }
            Point p = new Point(lowAlarmPanel.AutoScrollPosition.X, lowAlarmPanel.AutoScrollPosition.Y);
            lowAlarmScroll.Minimum = 0;
            lowAlarmScroll.Maximum = lowAlarmPanel.DisplayRectangle.Height - 50;
            lowAlarmScroll.Value = Math.Abs(lowAlarmPanel.AutoScrollPosition.Y);
            // Sliders count half degrees, so the limits are doubled: -20 to 60 gives -40 to 120,
            // matching the designer defaults.
            colorSlider1.Minimum = LOWESTALARMVAL * 2;
            colorSlider1.Maximum = HIGHESTALARMVAL * 2;
            // Range labels read like "-20°C" and "60°C".
            label7.Text = LOWESTALARMVAL.ToString() + tempUnit;
            label8.Text = HIGHESTALARMVAL.ToString() + tempUnit;
        }

        private void populateHighAlarmList()
        {
            int top = 0;
            highAlarmPanel.Controls.Clear();
            int i = 0;
            // Mirrors populateLowAlarmList for the high alarm, filling highAlarmPanel and setting
            // colorSlider2, label6 and label3 from the same limits.
            for (double highAlarm = HIGHESTALARMVAL; highAlarm >= LOWESTALARMVAL; highAlarm -= 0.5)
            {
                i++;
                String valueText = highAlarm.ToString().Replace(globalclass.checknum, ".");
                highAlarmList.Add(valueText);
                createPanelForAlarmItem(i, top, valueText, "highAlarmPnl_", "highAlarmLbl_", highAlarmPanel);
                top += 20;
            }
            Point p = new Point(highAlarmPanel.AutoScrollPosition.X, highAlarmPanel.AutoScrollPosition.Y);
            highAlarmScroll.Minimum = 0;
            highAlarmScroll.Maximum = highAlarmPanel.DisplayRectangle.Height - 50;
            highAlarmScroll.Value = Math.Abs(highAlarmPanel.AutoScrollPosition.Y);
            colorSlider2.Minimum = LOWESTALARMVAL * 2;
            colorSlider2.Maximum = HIGHESTALARMVAL * 2;
            label6.Text = LOWESTALARMVAL.ToString() + tempUnit;
            label3.Text = HIGHESTALARMVAL.ToString() + tempUnit;
        }

        private void createPanelForAlarmItem(int i, int toppos, String valueText, String panelName, String labelName, Panel panel)
        {
            // Each item is a 60 by 20 panel at toppos holding an auto-sized label. Both names end
            // with "_" plus valueText, and the click handlers read the value only from the part
            // after the first '_', so valueText must not contain another '_'.
            Panel valuePanel = new Panel();
            valuePanel.Width = 60;
            valuePanel.Height = 20;
            valuePanel.BackColor = Color.FromArgb(35, 31, 32);
            valuePanel.Left = 0;
            valuePanel.Top = toppos;
            valuePanel.Name = panelName + valueText;

            Label valueLabel = new Label();
            valueLabel.Text = valueText;
            Font font = new Font("Franklin Gothic Medium", 10);
            valueLabel.Font = font;
            valueLabel.ForeColor = Color.White;
            valueLabel.AutoSize = true;
            valueLabel.Top = 5;
            valueLabel.Left = 2;

            valueLabel.Name = labelName + valueText;
            // The click handler is chosen from panelName, so rows created with any other prefix
            // get no click handler.
            if (panelName.Equals("lowAlarmPnl_"))
            {
                valueLabel.Click += new EventHandler(lowAlarmItem_Click);
                valuePanel.Click += new EventHandler(lowAlarmItem_Click);
            }
            else if (panelName.Equals("highAlarmPnl_"))
            {
                valueLabel.Click += new EventHandler(highAlarmItem_Click);
                valuePanel.Click += new EventHandler(highAlarmItem_Click);
            }
            else if (panelName.Equals("probeTypePnl_"))
            {
                valueLabel.Click += new EventHandler(probeTypeItem_Click);
                valuePanel.Click += new EventHandler(probeTypeItem_Click);
            }
            valuePanel.Controls.Add(valueLabel);
            panel.Controls.Add(valuePanel);
        }

        private void probetypeDropDown_Click(object sender, EventArgs e)
        {
            if (probeTypePanel.Visible)
            {
                probeTypePanel.Visible = false;
                probeTypeScrollBar.Visible = false;
            }
            else
            {
                probeTypePanel.Visible = true;
                probeTypePanel.BringToFront();
                // The 88-pixel list fits four 20-pixel rows, so the scroll bar appears once there
                // are five or more, counting the Custom row added when probetype is 255.
                if (globalclass.noprobes > 4 || (globalclass.noprobes > 3 && globalclass.probetype == 255)) { probeTypeScrollBar.Visible = true; }
            }
        }

        private void probeTypeItem_Click(object sender, EventArgs e)
        {
            // The sender is either the row panel or its label; casting a label to Panel throws,
            // which falls through to the Label cast. The text after '_' is the value, so
            // "probeTypePnl_C" gives "C".
            if (globalclass.sensortype.ToLower() == "el-wifi-tp+")
            {
                String probe = "";
                try
                {
                    probe = ((Panel)sender).Name.Split(new char[] { '_' })[1];
                }
                catch
                {
                    try
                    {
                        probe = ((Label)sender).Name.Split(new char[] { '_' })[1];
                    }
                    catch { }
                }
                probetype.Text = probe;
            }
            else
            {
                // Numbered probes are parsed and padded again, so "probeTypePnl_07" gives 7 and
                // the box shows "07".
                Int32 val = -20;
                try
                {
                    val = Convert.ToInt32(((Panel)sender).Name.Split(new char[] { '_' })[1]);
                }
                catch
                {
                    try
                    {
                        val = Convert.ToInt32(((Label)sender).Name.Split(new char[] { '_' })[1]);
                    }
                    catch { }
                }
                if (val < 10) { probetype.Text = "0" + val.ToString(); }
                else if (val == 255) { probetype.Text = "Custom"; }
                else { probetype.Text = val.ToString(); }
            }
            probeTypePanel.Visible = false;
            probeTypeScrollBar.Visible = false;
        }

        private void lowAlarmItem_Click(object sender, EventArgs e)
        {
            // -20 stays only if neither the Panel nor the Label route yields a number.
            float val = -20;
            try
            {
                // "lowAlarmPnl_-19.5" splits to "-19.5", and '.' is replaced by
                // globalclass.checknum before Convert.ToSingle, which parses with the current
                // culture.
                val = Convert.ToSingle(((Panel)sender).Name.Split(new char[] { '_' })[1].Replace(".", globalclass.checknum));
            }
            catch
            {
                try
                {
                    val = Convert.ToSingle(((Label)sender).Name.Split(new char[] { '_' })[1].Replace(".", globalclass.checknum));
                }
                catch { }
            }
            // Writing the text runs lowalarmval_TextChanged, which clamps it and moves
            // colorSlider1; the list is only reachable for types without "+".
            lowalarmval.Text = val.ToString().Replace(",", ".");
            lowAlarmPanel.Visible = false;
            lowAlarmScroll.Visible = false;
        }

        private void highAlarmItem_Click(object sender, EventArgs e)
        {
            // Same parsing as lowAlarmItem_Click, writing to highalarmval, whose TextChanged
            // handler moves colorSlider2.
            float val = -20;
            try
            {
                val = Convert.ToSingle(((Panel)sender).Name.Split(new char[] { '_' })[1].Replace(".", globalclass.checknum));
            }
            catch
            {
                try
                {
                    val = Convert.ToSingle(((Label)sender).Name.Split(new char[] { '_' })[1].Replace(".", globalclass.checknum));
                }
                catch { }
            }
            highalarmval.Text = val.ToString().Replace(",", ".");
            highAlarmPanel.Visible = false;
            highAlarmScroll.Visible = false;
        }

        private String convertItemNumToVal(int i)
        {
            // Maps an item number to a value in half steps starting at -21, e.g. 2 gives "-20" and
            // 83 gives "20.5".
            return ((i / 2.0f) - 21).ToString();
        }

        private void lowAlarm_Scroll(object sender, EventArgs e)
        {
            // The AutoScrollPosition setter takes a positive offset, so the bar's Value is used
            // directly; DoEvents processes pending messages, including repaints, so the list
            // redraws while the thumb is still moving.
            lowAlarmPanel.AutoScrollPosition = new Point(0, lowAlarmScroll.Value);
            lowAlarmScroll.Invalidate();
            Application.DoEvents();
        }

        private void highAlarm_Scroll(object sender, EventArgs e)
        {
            // Same as lowAlarm_Scroll for the high alarm list.
            highAlarmPanel.AutoScrollPosition = new Point(0, highAlarmScroll.Value);
            highAlarmScroll.Invalidate();
            Application.DoEvents();
        }

        private void lowAlarmDropDown_Click(object sender, EventArgs e)
        {
            // "+" types type their values, so their dropdowns never open; nothing happens either
            // while the low alarm is off.
            if (globalclass.sensortype.Contains("+")) { return; }
            if (lowalarmval.Enabled)
            {
                if (lowAlarmPanel.Visible)
                {
                    lowAlarmPanel.Visible = false;
                    lowAlarmScroll.Visible = false;
                }
                else
                {
                    // Before opening, scrolls to the row whose label equals the current value as a
                    // number, so "12.0" finds the row "12"; rows that fail the cast or the parse
                    // are skipped by the empty catch.
                    if (lowalarmval.Text != null && lowalarmval.Text != "")
                    {
                        foreach (Control cont in lowAlarmPanel.Controls)
                        {
                            try
                            {
                                Panel p = (Panel)cont;
                                String val = p.Name.Replace("lowAlarmPnl_", "");
                                Control c = p.Controls["lowAlarmLbl_" + val];
                                Label l = (Label)c;

                                if (Convert.ToSingle(l.Text,CultureInfo.InvariantCulture) == Convert.ToSingle(lowalarmval.Text,CultureInfo.InvariantCulture))
                                {
                                    lowAlarmPanel.ScrollControlIntoView(c);
                                    break;
                                }
                            }
                            catch { }
                        }
                    }
                    lowAlarmPanel.Visible = true;
                    lowAlarmScroll.Visible = true;
                    // Syncs the bar to the offset the panel scrolled to, then applies it back so
                    // both agree.
                    lowAlarmScroll.Value = Math.Abs(lowAlarmPanel.AutoScrollPosition.Y);
                    lowAlarmPanel.AutoScrollPosition = new Point(0, lowAlarmScroll.Value);
                    lowAlarmScroll.Invalidate();
                }
                // Opening or closing this list always closes the high alarm list, so at most one
                // alarm list is open.
                highAlarmPanel.Visible = false;
                highAlarmScroll.Visible = false;
            }
        }

        private void highAlarmDropDown_Click(object sender, EventArgs e)
        {
            // Mirrors lowAlarmDropDown_Click for the high alarm and closes the low alarm list.
            if (globalclass.sensortype.Contains("+")) { return; }
            if (highalarmval.Enabled)
            {
                if (highAlarmPanel.Visible)
                {
                    highAlarmPanel.Visible = false;
                    highAlarmScroll.Visible = false;
                }
                else
                {
                    if (highalarmval.Text != null && highalarmval.Text != "")
                    {
                        foreach (Control cont in highAlarmPanel.Controls)
                        {
                            try
                            {
                                Panel p = (Panel)cont;
                                String val = p.Name.Replace("highAlarmPnl_", "");
                                Control c = p.Controls["highAlarmLbl_" + val];
                                Label l = (Label)c;

                                if (Convert.ToSingle(l.Text, CultureInfo.InvariantCulture) == Convert.ToSingle(highalarmval.Text, CultureInfo.InvariantCulture))
                                {
                                    highAlarmPanel.ScrollControlIntoView(c);
                                    break;
                                }
                            }
                            catch { }
                        }
                    }
                    highAlarmPanel.Visible = true;
                    highAlarmScroll.Visible = true;
                    highAlarmScroll.Value = Math.Abs(highAlarmPanel.AutoScrollPosition.Y);
                    highAlarmPanel.AutoScrollPosition = new Point(0, highAlarmScroll.Value);
                    highAlarmScroll.Invalidate();
                }
                lowAlarmPanel.Visible = false;
                lowAlarmScroll.Visible = false;
            }
        }

        private void backoff_Click(object sender, EventArgs e)
        {
            // Closes any open list, then validates and saves; on failure the page stays and the
            // button keeps its normal image.
            wifisensorset_Click(null, null);
            if (!saveglobs()) return;
            backoff.BackgroundImage = WiFi_TH.Properties.Resources.new_back_on;
            // Refresh paints the pressed image at once, and the 200 ms sleep keeps it on screen
            // before the page changes.
            this.Refresh();
            Thread.Sleep(200);
            m_parent.hidewifisensorset();
        }

        private void canceloff_Click(object sender, EventArgs e)
        {
            // Cancel does not call saveglobs; when m_parent.cancelit1 returns false the page stays
            // and the button goes back to its normal image.
            wifisensorset_Click(null, null);
            canceloff.BackgroundImage = WiFi_TH.Properties.Resources.new_cancel_on;
            this.Refresh();
            Thread.Sleep(200);
            if (!m_parent.cancelit1())
            {
                canceloff.BackgroundImage = WiFi_TH.Properties.Resources.new_cancel;
            }
        }

        private void nextoff_Click(object sender, EventArgs e)
        {
            wifisensorset_Click(null, null);
            if (!saveglobs()) return;
            nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next_on;
            this.Refresh();
            Thread.Sleep(200);
            m_parent.Cursor = Cursors.WaitCursor;
            // The freezer goes into m_parent.ff, the same field sensorset_Shown releases and
            // clears, and the parent shows a wait cursor until then.
            m_parent.ff = new FormFreezer(this, m_parent, true);
            // el-wifi-tp, el-wifi-t, el-wifi-tp+ and el-wifi-t+ go to showwifisuccess; every other
            // type, such as el-wifi-th+ or el-wifi-thp+, goes to showwifisensorset2.
            if (globalclass.sensortype.ToLower() == "el-wifi-tp" || globalclass.sensortype.ToLower() == "el-wifi-t" || globalclass.sensortype.ToLower() == "el-wifi-tp+" || globalclass.sensortype.ToLower() == "el-wifi-t+")
            {
                m_parent.showwifisuccess();
            }
            else
            {
                m_parent.showwifisensorset2();
            }
            nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;
        }

        private void lowalarmon_Click(object sender, EventArgs e)
        {
            wifisensorset_Click(null, null);
            lowalarmon.Image = Config.getImg("checkon");
            lowalarmoff.Image = Config.getImg("checkoff");
            // Enabled is what saveglobs reads to switch the alarm on, and Visible decides whether
            // the value is validated, so both are set together.
            lowalarmval.Enabled = true;
            lowalarmval.Visible = true;
            lowAlarmDropDown.Visible = true;
            colorSlider1.Visible = true;
            if (globalclass.sensortype.Contains("+"))
            {
                tempunit1.Visible = true;
            }
            // If the hold switch was greyed out because both alarms were off, this redraws it with
            // Off selected.
            checkhold();
        }

        private void lowalarmoff_Click(object sender, EventArgs e)
        {
            wifisensorset_Click(null, null);
            lowalarmoff.Image = Config.getImg("checkon");
            lowalarmon.Image = Config.getImg("checkoff");
            // Disabling keeps the text, so saveglobs still stores it as tempmin while setting
            // tempminalarm to 0.
            lowalarmval.Enabled = false;
            lowalarmval.Visible = false;
            lowAlarmDropDown.Visible = false;
            colorSlider1.Visible = false;
            // tempunit1 is hidden here for every type, while lowalarmon_Click shows it again only
            // for "+" types.
            tempunit1.Visible = false;
            checkhold();
            lowAlarmPanel.Visible = false;
            lowAlarmScroll.Visible = false;
        }

        private void highalarmon_Click(object sender, EventArgs e)
        {
            // Mirrors lowalarmon_Click for the high alarm.
            wifisensorset_Click(null, null);
            highalarmon.Image = Config.getImg("checkon");
            highalarmoff.Image = Config.getImg("checkoff");
            highalarmval.Enabled = true;
            highalarmval.Visible = true;
            highAlarmDropDown.Visible = true;
            if (globalclass.sensortype.Contains("+"))
            {
                tempunit2.Visible = true;
            }
            colorSlider2.Visible = true;
            checkhold();
        }

        private void highalarmoff_Click(object sender, EventArgs e)
        {
            // Mirrors lowalarmoff_Click for the high alarm, also closing the high alarm list.
            wifisensorset_Click(null, null);
            highalarmoff.Image = Config.getImg("checkon");
            highalarmon.Image = Config.getImg("checkoff");
            highalarmval.Enabled = false;
            highalarmval.Visible = false;
            highAlarmDropDown.Visible = false;
            colorSlider2.Visible = false;
            tempunit2.Visible = false;
            checkhold();
            highAlarmPanel.Visible = false;
            highAlarmScroll.Visible = false;
        }

        private void checkhold()
        {
            // With both alarms off, hold is forced off, drawn with the greyed images and a silver
            // label, and holddis records that greyed state. When an alarm comes back and holddis
            // is set, the switch is redrawn with Off selected; if holddis is clear, the user's
            // choice is left alone.
            if (!highalarmval.Enabled && !lowalarmval.Enabled)
            {
                holdoff.Image = new Bitmap(WiFi_TH.Properties.Resources.checkondis); ;
                holdon.Image = new Bitmap(WiFi_TH.Properties.Resources.checkoffdis); ;
                hold.Checked = false;
                label16.ForeColor = Color.Silver;
                holddis.Checked = true;
            }
            else
            {
                if (holddis.Checked)
                {
                    holdoff.Image = Config.getImg("checkon");
                    holdon.Image = Config.getImg("checkoff");
                    label16.ForeColor = Color.White;
                    holddis.Checked = false;
                }
            }
        }

        private void lowalarmval_TextChanged(object sender, EventArgs e)
        {
            // "+" types clamp in lowalarmval_Leave instead, so nothing is corrected while they
            // type.
            if (globalclass.sensortype.Contains("+")) { return; }
            if (!ignoreme && lowalarmval.Text != null && lowalarmval.Text != "")
            {
                try
                {
                    // Values outside the range become the nearest limit, e.g. "75" becomes "60"
                    // for -20 to 60; that new text enters this handler again before the slider is
                    // set.
                    if (Convert.ToSingle(lowalarmval.Text.Replace(".", globalclass.checknum)) > HIGHESTALARMVAL)
                    {
                        lowalarmval.Text = HIGHESTALARMVAL.ToString().Replace(",", ".");
                    }
                    else if (Convert.ToSingle(lowalarmval.Text.Replace(".", globalclass.checknum)) < LOWESTALARMVAL)
                    {
                        lowalarmval.Text = LOWESTALARMVAL.ToString().Replace(",", ".");
                    }
                    // The slider holds twice the value, so "23.5" sets 47; text that cannot be
                    // parsed is ignored by the catch.
                    colorSlider1.Value = Convert.ToInt16(Convert.ToSingle(lowalarmval.Text.Replace(".", globalclass.checknum)) * 2);
                }
                catch { }
            }
        }

        private void highalarmval_TextChanged(object sender, EventArgs e)
        {
            // Mirrors lowalarmval_TextChanged for the high alarm and colorSlider2.
            if (globalclass.sensortype.Contains("+")) { return; }
            if (!ignoreme && highalarmval.Text != null && highalarmval.Text != "")
            {
                try
                {
                    if (Convert.ToSingle(highalarmval.Text.Replace(".", globalclass.checknum)) > HIGHESTALARMVAL)
                    {
                        highalarmval.Text = HIGHESTALARMVAL.ToString().Replace(",", ".");
                    }
                    else if (Convert.ToSingle(highalarmval.Text.Replace(".", globalclass.checknum)) < LOWESTALARMVAL)
                    {
                        highalarmval.Text = LOWESTALARMVAL.ToString().Replace(",", ".");
                    }
                    colorSlider2.Value = Convert.ToInt16(Convert.ToSingle(highalarmval.Text.Replace(".", globalclass.checknum)) * 2);
                }
                catch { }
            }
        }

        private void colorSlider2_ValueChanged(object sender, EventArgs e)
        {
            // While dontupdate is set, code is placing the slider itself and the text already
            // holds the right value.
            if (dontupdate) { return; }
            // Halves the slider value: 47 gives "23.5"; 46 gives "23", which becomes "23.0" under
            // ignoreme so the TextChanged handler skips that write.
            float num = Convert.ToSingle(((MB.Controls.ColorSlider)sender).Value,CultureInfo.InvariantCulture) / 2;
            highalarmval.Text = num.ToString().Replace(",", ".");
            ignoreme = true;
            if (highalarmval.Text.IndexOf('.') < 0) { highalarmval.Text = highalarmval.Text + ".0"; }
            ignoreme = false;
        }

        private void colorSlider1_ValueChanged(object sender, EventArgs e)
        {
            // Mirrors colorSlider2_ValueChanged for the low alarm box.
            if (dontupdate) { return; }
            float num = Convert.ToSingle(((MB.Controls.ColorSlider)sender).Value,CultureInfo.InvariantCulture) / 2;
            lowalarmval.Text = num.ToString().Replace(",", ".");
            ignoreme = true;
            if (lowalarmval.Text.IndexOf('.') < 0) { lowalarmval.Text = lowalarmval.Text + ".0"; }
            ignoreme = false;
        }

        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            String checkme = Convert.ToString(((TextBox)sender).Text);
            TextBox mytext = (TextBox)sender;
            int pos = mytext.SelectionStart;
            int poslength = mytext.SelectionLength;
            // For "+" types a digit is refused only when it would add a second digit after the
            // decimal point; a '.' at index 0 counts as no point, since the check needs IndexOf
            // greater than 0.
            if (globalclass.sensortype.ToLower() == "el-wifi-th+" || globalclass.sensortype.ToLower() == "el-wifi-tp+" || globalclass.sensortype.ToLower() == "el-wifi-t+" || globalclass.sensortype.ToLower() == "el-wifi-thp+")
            {
                if ((e.KeyChar >= '0' && e.KeyChar <= '9'))
                {
                    if (checkme.IndexOf(".") > 0)
                    {
                        String[] arr;
                        // arr[1] is the part after the point: for "12.5" a digit with the caret at
                        // 4 is refused, while with the caret at 1 it gives "172.5".
                        arr = checkme.Split(new Char[] { '.' });
                        if (poslength > 0)
                        {
                            //a selection reaching the decimal point will be replaced, so let the digit through
                            if (pos + poslength >= checkme.IndexOf("."))
                            {
                                e.Handled = false;
                            }
                            else
                            { //if the key pressed occors after the decimal point and the length of the 
                                //after decimal is at least 1 don't let the number be addedd. Otherwise just continue
                                if (arr[1].Length >= 1 && pos > checkme.IndexOf("."))
                                {
                                    e.Handled = true;
                                }
                                else
                                {
                                    e.Handled = false;
                                }
                            }
                        }
                        else
                        {
                            //if the key pressed occors after the decimal point and the length of the 
                            //after decimal is at least 1 don't let the number be addedd. Otherwise just continue
                            if (arr[1].Length >= 1 && pos > checkme.IndexOf("."))
                            {
                                e.Handled = true;
                            }
                            else
                            {
                                e.Handled = false;
                            }
                        }
                    }
                    else
                    {
                        e.Handled = false;
                    }
                }
                else if (e.KeyChar == '-')
                {
                    // '-' is accepted only once and only with the caret at the start, so "5" with
                    // the caret at 0 becomes "-5".
                    if (mytext.Text.IndexOf("-") > -1)
                    {
                        e.Handled = true;
                    }
                    else if (pos > 0)
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        e.Handled = false;
                    }
                }
                else if (e.KeyChar == '.')
                {
                    if (mytext.Text.IndexOf('.') > -1)
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        e.Handled = false;
                    }
                }
                else if (e.KeyChar == 8) // backspace key
                {
                    e.Handled = false;
                }
                else
                {
                    // Every other key, including letters and ',', is dropped.
                    e.Handled = true;
                }
            }
            else
            {
                // Other types accept any number of digits; the rules for '-', '.' and backspace
                // are the same.
                if ((e.KeyChar >= '0' && e.KeyChar <= '9'))
                {
                    e.Handled = false;
                }
                else if (e.KeyChar == '-')
                {
                    if (mytext.Text.IndexOf("-") > -1)
                    {
                        e.Handled = true;
                    }
                    else if (pos > 0)
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        e.Handled = false;
                    }
                }
                else if (e.KeyChar == '.')
                {
                    if (mytext.Text.IndexOf('.') > -1)
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        e.Handled = false;
                    }
                }
                else if (e.KeyChar == 8) // backspace key
                {
                    e.Handled = false;
                }
                else
                {
                    e.Handled = true;
                }
            }
        }

        private void holdon_Click(object sender, EventArgs e)
        {
            wifisensorset_Click(null, null);
            // Ignored while both alarms are off, so the greyed hold switch cannot be set.
            if (highalarmval.Enabled || lowalarmval.Enabled)
            {
                holdon.Image = Config.getImg("checkon");
                holdoff.Image = Config.getImg("checkoff");
                hold.Checked = true;
                holddis.Checked = false;
            }
        }

        private void holdoff_Click(object sender, EventArgs e)
        {
            wifisensorset_Click(null, null);
            // Also ignored while both alarms are off; otherwise it selects Off and clears the
            // hidden hold flag.
            if (highalarmval.Enabled || lowalarmval.Enabled)
            {
                holdoff.Image = Config.getImg("checkon");
                holdon.Image = Config.getImg("checkoff");
                holddis.Checked = false;
                hold.Checked = false;
            }
        }

        private void fftimer_Tick(object sender, EventArgs e)
        {
            // Stops the timer on its first tick.
            fftimer.Enabled = false;
        }

        private void sensorset_Shown(object sender, EventArgs e)
        {

            // Releases and clears any FormFreezer held in m_parent.ff, the field nextoff_Click
            // fills, then restores the parent's cursor.
            if (m_parent.ff != null)
            {
                m_parent.ff.Unfreeze(true);
                m_parent.ff = null;
            }
            m_parent.Cursor = Cursors.Default;
            // Only el-wifi-tp below firmware 1.26 gets this notice; startpage_Load limited those
            // sensors to the default range.
            if (globalclass.sensortype.ToLower() == "el-wifi-tp" &&
                Convert.ToDouble(globalclass.minsensorfv, CultureInfo.InvariantCulture) < 1.26d)
            {
                MessageBox.Show(Config.getTrans("msgbox", "", "If updated, your TP sensor can support a wider range or alarm levels. To update, run the update program. (Start/Wifi Sensor Software/Wifi Sensor Firmware Updater)"), Config.getTrans("msgboxlabel", "", "Sensor Update Notice"), MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        private Boolean saveglobs()
        {
            
            // Skipped when Config.hideSection(10) hides the alarm controls, which leaves the alarm
            // and hold globals as they were.
            if (!Config.hideSection(10))
            {
                // Only boxes for alarms that are on are checked, because the on and off handlers
                // set Visible together with Enabled.
                if (lowalarmval.Visible)
                {
                    if (lowalarmval.Text == null || lowalarmval.Text.Trim() == "")
                    {
                        MessageBox.Show(Config.getTrans("msgbox", "", "You have not entered a low alarm value"), Config.getTrans("msgboxlabel", "", "Missing Alarm Level"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        lowalarmval.Focus();
                        return false;
                    }
                    // Parsed with the invariant culture because every writer to these boxes uses
                    // '.'.
                    if (Convert.ToDouble(lowalarmval.Text, CultureInfo.InvariantCulture) < LOWESTALARMVAL)
                    {
                        MessageBox.Show(Config.getTrans("msgbox", "", "You cannot set a low alarm lower than") + " " + LOWESTALARMVAL.ToString() + " " + tempUnit, Config.getTrans("msgboxlabel", "", "Invalid Alarm Level"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        lowalarmval.Focus();
                        return false;
                    }
                    if (Convert.ToDouble(lowalarmval.Text, CultureInfo.InvariantCulture) > HIGHESTALARMVAL)
                    {
                        MessageBox.Show(Config.getTrans("msgbox", "", "You cannot set a low alarm higher than") + " " + HIGHESTALARMVAL.ToString() + " " + tempUnit, Config.getTrans("msgboxlabel", "", "Invalid Alarm Level"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        lowalarmval.Focus();
                        return false;
                    }
                }
                if (highalarmval.Visible)
                {
                    if (highalarmval.Text == null || highalarmval.Text.Trim() == "")
                    {
                        MessageBox.Show(Config.getTrans("msgbox", "", "You have not entered a high alarm value"), Config.getTrans("msgboxlabel", "", "Missing Alarm Level"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        highalarmval.Focus();
                        return false;
                    }
                    if (Convert.ToDouble(highalarmval.Text, CultureInfo.InvariantCulture) > HIGHESTALARMVAL)
                    {
                        MessageBox.Show(Config.getTrans("msgbox", "", "You cannot set a high alarm higher than") + " " + HIGHESTALARMVAL.ToString() + " " + tempUnit, Config.getTrans("msgboxlabel", "", "Invalid Alarm Level"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        highalarmval.Focus();
                        return false;
                    }
                    if (Convert.ToDouble(highalarmval.Text, CultureInfo.InvariantCulture) < LOWESTALARMVAL)
                    {
                        MessageBox.Show(Config.getTrans("msgbox", "", "You cannot set a high alarm lower than") + " " + LOWESTALARMVAL.ToString() + " " + tempUnit, Config.getTrans("msgboxlabel", "", "Invalid Alarm Level"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        highalarmval.Focus();
                        return false;
                    }
                }

                // With both alarms on, low must be strictly below high: 10.0 with 10.0 fails, and
                // so does 12.0 with 10.0.
                if (lowalarmval.Visible && highalarmval.Visible)
                {
                    if (Convert.ToDouble(lowalarmval.Text, CultureInfo.InvariantCulture) > Convert.ToDouble(highalarmval.Text, CultureInfo.InvariantCulture))
                    {
                        MessageBox.Show(Config.getTrans("msgbox", "", "You cannot set a low alarm higher than the high alarm"), Config.getTrans("msgboxlabel", "", "Invalid Alarm Levels"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                    if (Convert.ToDouble(lowalarmval.Text, CultureInfo.InvariantCulture) == Convert.ToDouble(highalarmval.Text, CultureInfo.InvariantCulture))
                    {
                        MessageBox.Show(Config.getTrans("msgbox", "", "You cannot set a low alarm and high alarm to the same value"), Config.getTrans("msgboxlabel", "", "Invalid Alarm Levels"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        return false;
                    }
                }


                // tempmin is stored from the text even when the low alarm is off; a changed value
                // or a changed on/off state sets globalclass.newsession.
                if (Convert.ToSingle(lowalarmval.Text,CultureInfo.InvariantCulture) != globalclass.tempmin) { globalclass.newsession = true; }
                globalclass.tempmin = Convert.ToSingle(lowalarmval.Text, CultureInfo.InvariantCulture);
                if (lowalarmval.Enabled)
                {
                    if (globalclass.tempminalarm != 1)
                    {
                        globalclass.newsession = true;
                    }
                    globalclass.tempminalarm = 1;
                }
                else
                {
                    if (globalclass.tempminalarm != 0)
                    {
                        globalclass.newsession = true;
                    }
                    globalclass.tempminalarm = 0;
                }

                // Same rule for tempmax and tempmaxalarm.
                if (Convert.ToSingle(highalarmval.Text,CultureInfo.InvariantCulture) != globalclass.tempmax) { globalclass.newsession = true; }
                globalclass.tempmax = Convert.ToSingle(highalarmval.Text,CultureInfo.InvariantCulture);
                if (highalarmval.Enabled)
                {
                    if (globalclass.tempmaxalarm != 1)
                    {
                        globalclass.newsession = true;
                    }
                    globalclass.tempmaxalarm = 1;
                }
                else
                {
                    if (globalclass.tempmaxalarm != 0)
                    {
                        globalclass.newsession = true;
                    }
                    globalclass.tempmaxalarm = 0;
                }
                if (hold.Checked)
                {
                    globalclass.tempalarmhold = 1;
                }
                else
                {
                    globalclass.tempalarmhold = 0;
                }
            }
            // Delay, audit and probe values are saved only while v3_panel shows, meaning firmware
            // 3.00 or later.
            if (v3_panel.Visible)
            {
                if (!Config.hideSection(10))
                {
                    // delaytext is compared with the same Config.getTrans strings startpage_Load
                    // uses; text matching none leaves alarmdelay unchanged, so the delayLbl texts
                    // must equal these translations.
                    if (delaytext.Text == Config.getTrans("sensorset", "", "No Delay"))
                    {
                        globalclass.alarmdelay = 0;
                    }
                    else if (delaytext.Text == Config.getTrans("sensorset", "", "10 Seconds"))
                    {
                        globalclass.alarmdelay = 10;
                    }
                    else if (delaytext.Text == Config.getTrans("sensorset", "", "30 Seconds"))
                    {
                        globalclass.alarmdelay = 30;
                    }
                    else if (delaytext.Text == Config.getTrans("sensorset", "", "1 Minute"))
                    {
                        globalclass.alarmdelay = 60;
                    }
                    else if (delaytext.Text == Config.getTrans("sensorset", "", "5 Minutes"))
                    {
                        globalclass.alarmdelay = 300;
                    }
                    else if (delaytext.Text == Config.getTrans("sensorset", "", "30 Minutes"))
                    {
                        globalclass.alarmdelay = 1800;
                    }
                    else if (delaytext.Text == Config.getTrans("sensorset", "", "1 Hour"))
                    {
                        globalclass.alarmdelay = 3600;
                    }
                    else if (delaytext.Text == Config.getTrans("sensorset", "", "6 Hours"))
                    {
                        globalclass.alarmdelay = 21600;
                    }
                    else if (delaytext.Text == Config.getTrans("sensorset", "", "12 Hours"))
                    {
                        globalclass.alarmdelay = 43200;
                    }
                }

                if (audit.Checked) { globalclass.audit = 1; }
                else { globalclass.audit = 0; }

                // el-wifi-tp stores the number, so "07" becomes 7, and "Custom" becomes 255;
                // el-wifi-tp+ stores the letter's index in letters, so "C" becomes 3, and no match
                // leaves probetype unchanged.
                if (globalclass.sensortype.ToLower() == "el-wifi-tp")
                {
                    if (probetype.Text.ToLower() == "custom")
                    {
                        globalclass.probetype = 255;
                    }
                    else
                    {
                        globalclass.probetype = Convert.ToInt32(probetype.Text);
                    }
                }
                else if (globalclass.sensortype.ToLower() == "el-wifi-tp+")
                {
                    if (probetype.Text.ToLower() == "custom")
                    {
                        globalclass.probetype = 255;
                    }
                    else
                    {
                        for (int i = 1; i < letters.Length; i++)
                        {
                            if (letters[i] == probetype.Text)
                            {
                                globalclass.probetype = i;
                                break;
                            }
                        }
                    }
                }
            }
            return true;
        }

        private void wifisensorset_Click(object sender, EventArgs e)
        {
            // Closes every dropdown list; it is wired to the form and most labels so a click
            // elsewhere dismisses them, and called first by the buttons and switches.
            lowAlarmPanel.Visible = false;
            lowAlarmScroll.Visible = false;
            highAlarmPanel.Visible = false;
            highAlarmScroll.Visible = false;
            delayPanel.Visible = false;
            probeTypePanel.Visible = false;
            probeTypeScrollBar.Visible = false;
        }

        private void lowalarmval_Leave(object sender, EventArgs e)
        {
            // "+" types clamp and tidy the value here: "150" becomes "60" and then "60.0" for -20
            // to 60, while empty or unparsable text such as "-" becomes the lowest limit, "-20",
            // without a ".0" suffix.
            if (globalclass.sensortype.Contains("+"))
            {
                float parsedLow;
                if (lowalarmval.Text != null && lowalarmval.Text != "" && Single.TryParse(lowalarmval.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parsedLow))
                {
                    if (Convert.ToSingle(lowalarmval.Text,CultureInfo.InvariantCulture) > HIGHESTALARMVAL)
                    {
                        lowalarmval.Text = HIGHESTALARMVAL.ToString().Replace(",", ".");
                    }
                    else if (Convert.ToSingle(lowalarmval.Text,CultureInfo.InvariantCulture) < LOWESTALARMVAL)
                    {
                        lowalarmval.Text = LOWESTALARMVAL.ToString().Replace(",", ".");
                    }
                    if (lowalarmval.Text.IndexOf('.') < 0)
                    {
                        ignoreme = true;
                        lowalarmval.Text = lowalarmval.Text + ".0";
                        ignoreme = false;
                    }
                }
                else
                {
                    lowalarmval.Text = LOWESTALARMVAL.ToString().Replace(",", ".");
                }
                // Setting the slider under dontupdate keeps colorSlider1_ValueChanged from
                // rewriting the text just tidied.
                dontupdate = true;
                colorSlider1.Value = Convert.ToInt16(Convert.ToSingle(lowalarmval.Text,CultureInfo.InvariantCulture) * 2);
                dontupdate = false;
            }
            else
            {
                // Other types only add the suffix, so "12" becomes "12.0".
                if (lowalarmval.Text.IndexOf('.') < 0)
                {
                    ignoreme = true;
                    lowalarmval.Text = lowalarmval.Text + ".0";
                    ignoreme = false;
                }
            }
        }

        private void highalarmval_Leave(object sender, EventArgs e)
        {
            // Same as lowalarmval_Leave, except that empty or unparsable text falls back to the
            // highest limit, e.g. "60".
            if (globalclass.sensortype.Contains("+"))
            {
                float parsedHigh;
                if (highalarmval.Text != null && highalarmval.Text != "" && Single.TryParse(highalarmval.Text, NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out parsedHigh))
                {
                    if (Convert.ToSingle(highalarmval.Text, CultureInfo.InvariantCulture) > HIGHESTALARMVAL)
                    {
                        highalarmval.Text = HIGHESTALARMVAL.ToString().Replace(",", ".");
                    }
                    else if (Convert.ToSingle(highalarmval.Text, CultureInfo.InvariantCulture) < LOWESTALARMVAL)
                    {
                        highalarmval.Text = LOWESTALARMVAL.ToString().Replace(",", ".");
                    }
                    if (highalarmval.Text.IndexOf('.') < 0)
                    {
                        ignoreme = true;
                        highalarmval.Text = highalarmval.Text + ".0";
                        ignoreme = false;
                    }
                }
                else
                {
                    highalarmval.Text = HIGHESTALARMVAL.ToString().Replace(",", ".");
                }
                dontupdate = true;
                colorSlider2.Value = Convert.ToInt16(Convert.ToSingle(highalarmval.Text, CultureInfo.InvariantCulture) * 2);
                dontupdate = false;
            }
            else
            {
                if (highalarmval.Text.IndexOf('.') < 0)
                {
                    ignoreme = true;
                    highalarmval.Text = highalarmval.Text + ".0";
                    ignoreme = false;
                }
            }
        }

        private void delayDropDown_Click(object sender, EventArgs e)
        {
            // BringToFront puts the delay list above controls it overlaps, such as v3_panel.
            if (delayPanel.Visible)
            {
                delayPanel.Visible = false;
            }
            else
            {
                delayPanel.Visible = true;
                delayPanel.BringToFront();
            }
        }

        private void delayItem_Click(object sender, EventArgs e)
        {
            float val = -20;
            try
            {
                // Label names carry the delay in seconds, e.g. "delayLbl_1800" gives 1800, which
                // is then used to fetch that same label's current, possibly translated, text.
                val = Convert.ToSingle(((Panel)sender).Name.Split(new char[] { '_' })[1].Replace(".", globalclass.checknum));
            }
            catch
            {
                try
                {
                    val = Convert.ToSingle(((Label)sender).Name.Split(new char[] { '_' })[1].Replace(".", globalclass.checknum));
                }
                catch { }
            }

            // -20 remains only if parsing failed, and that case falls back to the 10 Seconds text.
            if (val > -20)
            {
                delaytext.Text = delayPanel.Controls["delayLbl_" + val.ToString()].Text;
            }
            else
            {
                delaytext.Text = Config.getTrans("sensorset", "", "10 Seconds");
            }
            delayPanel.Visible = false;
        }

        private void auditon_Click(object sender, EventArgs e)
        {
            // The hidden audit and auditdis checkboxes hold the state saveglobs reads; the images
            // only show it.
            audit.Checked = true;
            auditdis.Checked = false;
            auditon.Image = Config.getImg("checkon");
            auditoff.Image = Config.getImg("checkoff");
        }

        private void auditoff_Click(object sender, EventArgs e)
        {
            // Mirrors auditon_Click, clearing audit so saveglobs stores 0.
            audit.Checked = false;
            auditdis.Checked = true;
            auditoff.Image = Config.getImg("checkon");
            auditon.Image = Config.getImg("checkoff");
        }
    }
}
