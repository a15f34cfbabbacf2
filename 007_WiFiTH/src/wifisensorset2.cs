/*
 * Drives one page of a multi-step sensor setup for humidity alarms: a low and a high alarm, each
 * switched on or off and set to a whole percentage from 0 to 100; an alarm-hold option; and, for
 * some sensors, a delay before an alarm triggers. The constructor builds two scrollable pick lists
 * of 101 values. The Load handler translates captions and copies the current settings from
 * globalclass into the controls. Picking a list row, moving a slider or changing a value box keeps
 * the other two in step, and hidden check boxes record the hold state. Back and Next write
 * everything back to globalclass through saveglobs, setting globalclass.newsession whenever a
 * value differs from what was stored, and then ask the outerwin parent to change page.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;

namespace WiFi_TH
{
    public partial class wifisensorset2 : Form
    {
        /// <summary>
        /// Owning window, used for page navigation (hidewifisensorset2, showwifisuccess, cancelit1)
        /// and for the shared FormFreezer and cursor.
        /// </summary>
        private outerwin m_parent;

        //variables to track which alarm item is in focus
        private int currentLowAlarmIndex = -1;
        /// <summary>
        /// Both indexes start at -1 and are set to the number picked in the matching list. Despite
        /// the name they hold the value itself, not a position in the list.
        /// </summary>
        private int currentHighAlarmIndex = -1;

        //control the lowest values allowed in alarm levels
        private int LOWESTALARMVAL = 0;
        //control the highest values allowed in alarm levels
        private int HIGHESTALARMVAL = 100;

        //lists to hold alarm levels
        List<String> lowAlarmList;
        /// <summary>
        /// Filled with the same strings as the generated rows, highest first ("100" down to "0").
        /// The LOWESTALARMVAL and HIGHESTALARMVAL bounds above only shape these lists; the
        /// TextChanged handlers clamp with literal 0 and 100 of their own.
        /// </summary>
        List<String> highAlarmList;

        /// <summary>
        /// Builds the page for the given parent. The pick lists are filled here, before Load runs,
        /// so the rows already exist when Load and the drop-down handlers scroll and search them.
        /// </summary>
        public wifisensorset2(outerwin outr)
        {
            InitializeComponent();
            // Adds WinForms double buffering and user painting on top of the designer's
            // DoubleBuffered setting, which cuts flicker behind the stretched background bitmap.
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint, true);

            m_parent = outr;
            this.BackgroundImage = new Bitmap(WiFi_TH.Properties.Resources.backgroundbig);
            this.BackgroundImageLayout = ImageLayout.Stretch;

            lowAlarmList = new List<string>();
            highAlarmList = new List<string>();

            // Each call clears its panel and then adds 101 rows, so it is only meant to run once.
            // The string list is appended to, not cleared.
            this.populateLowAlarmList();
            this.populateHighAlarmList();

            // Puts the configured sensor name into the two help texts wherever the word "sensor"
            // appears in them.
            label13.Text = label13.Text.Replace("sensor", Config.sensorname);
            label17.Text = label17.Text.Replace("sensor", Config.sensorname);

            label1.ForeColor = Config.getColour();

            // Swaps the scrollbar and drop-down artwork for the images Config supplies, replacing
            // the images stored in the designer resources.
            lowAlarmScroll.UpArrowImage = Config.getImg("scuparrow");
            lowAlarmScroll.DownArrowImage = Config.getImg("scdownarrow");
            lowAlarmScroll.ThumbMiddleImage = Config.getImg("scthumbbutsmall");

            highAlarmScroll.UpArrowImage = Config.getImg("scuparrow");
            highAlarmScroll.DownArrowImage = Config.getImg("scdownarrow");
            highAlarmScroll.ThumbMiddleImage = Config.getImg("scthumbbutsmall");

            lowAlarmDropDown.Image = Config.getImg("dropDownShort1");
            highAlarmDropDown.Image = Config.getImg("dropDownShort1");

            delayDropDown.Image = Config.getImg("dropDownShort1");
        }

        
        /// <summary>
        /// Overwrites control captions with rows from the translation table in the database
        /// connection held by globalclass.lanconn. It returns at once when there is no connection,
        /// so the English designer text stays.
        /// </summary>
        private void popTrans()
        {
            if (globalclass.lanconn == null)
            {
                return;
            }

            OleDbCommand SQLcom = new OleDbCommand();
            OleDbDataAdapter adapter = new OleDbDataAdapter();
            DataSet ds = new DataSet();
            DataTable table = new DataTable();


            // Takes rows for this form plus the labelled 'misc' rows. parent1 to parent4 name a
            // chain of nested containers, and label names the control inside the last container
            // given.
            SQLcom = new OleDbCommand("select [label],[translation],[parent1],[parent2],[parent3],[parent4] from [translation] where ([form] = 'sensorset2' or ([form] = 'misc' and label is not null)) order by [parent1],[parent2],[parent3],[parent4],[label]", globalclass.lanconn);
            SQLcom.CommandType = CommandType.Text;
            adapter.SelectCommand = SQLcom;

            try
            {
                // A failed query shows the raw error in a translated message box and leaves every
                // caption untranslated.
                adapter.Fill(ds);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Config.getTrans("msgbox", "", "An error occured translating the form, the raw error message follows:") + Environment.NewLine + Environment.NewLine + ex.Message, Config.getTrans("msgboxlabel", "", "Error"));
                ds.Dispose();
                table.Dispose();
                return;
            }
            adapter.Dispose();
            SQLcom.Dispose();

            // Only the first result table is used; the query returns a single table.
            table = ds.Tables[0];
            Control obj;
            Control level1;
            Control level2;
            Control level3;

            obj = null;
            level1 = null;
            level2 = null;
            level3 = null;

            try
            {
                // Each row is handled on its own and the four lookup slots are reset at the top of
                // each pass. A row that cannot be placed is skipped, so one bad row never stops
                // the rest.
                foreach (DataRow row in table.Rows)
                {
                    obj = null;
                    level1 = null;
                    level2 = null;
                    level3 = null;

                    // Rows with a null translation are ignored, and the designer text stays.
                    if (row["translation"] != DBNull.Value)
                    {
                        if (row["parent1"] != DBNull.Value)
                        {
                            try
                            {
                                // The string indexer of a ControlCollection returns null for an
                                // unknown name. A wrong parent name therefore fails at the next
                                // .Controls lookup, and that lookup's try/catch skips the row or
                                // logs it to the console.
                                obj = this.Controls[row["parent1"].ToString()];
                            }
                            catch
                            {
                                continue;
                            }
                            if (row["parent2"] != DBNull.Value)
                            {
                                try
                                {
                                    level1 = obj.Controls[row["parent2"].ToString()];
                                }
                                catch
                                {
                                    continue;
                                }
                                if (row["parent3"] != DBNull.Value)
                                {
                                    try
                                    {
                                        level2 = level1.Controls[row["parent3"].ToString()];
                                    }
                                    catch
                                    {
                                        continue;
                                    }
                                    if (row["parent4"] != DBNull.Value)
                                    {
                                        try
                                        {
                                            level3 = level2.Controls[row["parent4"].ToString()];
                                        }
                                        catch
                                        {
                                            continue;
                                        }
                                        try
                                        {
                                            // Example: parent1 = "delayPanel", with no parent2 and
                                            // label = "delayLbl_60", follows the one-parent branch
                                            // and sets delayPanel.Controls["delayLbl_60"].Text.
                                            level3.Controls[row["label"].ToString()].Text = row["translation"].ToString();
                                            continue;
                                        }
                                        catch
                                        {
                                            Console.WriteLine("Unable to set translation to " + row["translation"].ToString() + " for label " + row["label"].ToString());
                                            continue;
                                        }
                                    }
                                    else
                                    {
                                        try
                                        {
                                            level2.Controls[row["label"].ToString()].Text = row["translation"].ToString();
                                            continue;
                                        }
                                        catch
                                        {
                                            Console.WriteLine("Unable to set translation to " + row["translation"].ToString() + " for label " + row["label"].ToString());
                                            continue;
                                        }
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        level1.Controls[row["label"].ToString()].Text = row["translation"].ToString();
                                        continue;
                                    }
                                    catch
                                    {
                                        Console.WriteLine("Unable to set translation to " + row["translation"].ToString() + " for label " + row["label"].ToString());
                                        continue;
                                    }
                                }
                            }
                            else
                            {
                                try
                                {
                                    obj.Controls[row["label"].ToString()].Text = row["translation"].ToString();
                                    continue;
                                }
                                catch
                                {
                                    Console.WriteLine("Unable to set translation to " + row["translation"].ToString() + " for label " + row["label"].ToString());
                                    continue;
                                }
                            }
                        }
                        else
                        {
                            try
                            {
                                // A row with no parent names a control that sits directly on the
                                // form, such as label1 or label20.
                                this.Controls[row["label"].ToString()].Text = row["translation"].ToString();
                            }
                            catch
                            {
                                Console.WriteLine("Unable to set translation to " + row["translation"].ToString() + " for label " + row["label"].ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Last-resort guard for anything the per-row catches miss, such as a missing
                // column. The remaining rows are then abandoned and only a console line records
                // it.
                Console.WriteLine("Overall translation catch error:" + ex.Message);
            }
        }

        /// <summary>
        /// Runs once before the page first appears. It translates the captions first, then shapes
        /// the sliders, and then mirrors the stored alarm settings into the controls.
        /// </summary>
        private void startpage_Load(object sender, EventArgs e)
        {
            // Translation has to come first: the delay mapping below compares against
            // Config.getTrans strings, and the captions it sets must not overwrite values loaded
            // afterwards.
            popTrans();

            System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath();
            // A 20-pixel-wide upward triangle, with its apex at (10,35) and its base along y = 55,
            // used as the thumb shape. Both sliders share this one GraphicsPath.
            gp.AddPolygon(new Point[]{new Point(0, 55),
                                        new Point(10, 35),
                                        new Point(20, 55)});
            colorSlider1.ThumbCustomShape = gp;
            colorSlider2.ThumbCustomShape = gp;
            
            ///sets the form based on existing values
            if (globalclass.humidminalarm == 1)
            {
                // The on and off check images are set as a pair, so exactly one shows "checkon".
                // Enabled on the value box is the flag that checkhold, the hold handlers and
                // saveglobs read to tell whether this alarm is active.
                lowalarmon.Image = Config.getImg("checkon");
                lowalarmoff.Image = Config.getImg("checkoff");
                lowalarmval.Enabled = true;
                lowalarmval.Visible = true;
                lowAlarmDropDown.Visible = true;
                colorSlider1.Visible = true;
                // The stored value is written in both branches so that saveglobs always has a
                // number to parse, even for a disabled alarm. Writing Text fires
                // lowalarmval_TextChanged, which clamps the value and moves colorSlider1.
                lowalarmval.Text = globalclass.humidmin.ToString();
            }
            else
            {
                lowalarmoff.Image = Config.getImg("checkon");
                lowalarmon.Image = Config.getImg("checkoff");
                lowalarmval.Enabled = false;
                lowalarmval.Visible = false;
                lowAlarmDropDown.Visible = false;
                colorSlider1.Visible = false;
                lowalarmval.Text = globalclass.humidmin.ToString(); 
            }

            if (globalclass.humidmaxalarm == 1)
            {
                highalarmoff.Image = Config.getImg("checkoff");
                highalarmon.Image = Config.getImg("checkon");
                highalarmval.Enabled = true;
                highalarmval.Visible = true;
                highAlarmDropDown.Visible = true;
                colorSlider2.Visible = true;
                highalarmval.Text = globalclass.humidmax.ToString();
            }
            else
            {
                highalarmon.Image = Config.getImg("checkoff");
                highalarmoff.Image = Config.getImg("checkon");
                highalarmval.Enabled = false;
                highalarmval.Visible = false;
                highAlarmDropDown.Visible = false;
                colorSlider2.Visible = false;
                highalarmval.Text = globalclass.humidmax.ToString();
            }
            if (globalclass.humidalarmhold == 1)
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
            // Runs after the hold images are set so that, when both alarms are off, the greyed
            // disabled look overrides them and hold is cleared.
            checkhold();

            // The delay controls apply only when globalclass.minsensorfv, parsed with the
            // invariant culture, is 3 or more. saveglobs repeats the same test before it reads
            // delaytext.
            if (System.Convert.ToDouble(globalclass.minsensorfv, System.Globalization.CultureInfo.InvariantCulture) >= 3)
            {
                // Maps stored seconds to a translated caption. saveglobs holds the reverse
                // mapping, so the two lists must keep the same values. A value matching none of
                // these branches leaves the designer text "No Delay".
                if (globalclass.alarmdelay2 == 0)
                {
                    delaytext.Text = Config.getTrans("sensorset2", "", "No Delay");
                }
                else if (globalclass.alarmdelay2 == 10)
                {
                    delaytext.Text = Config.getTrans("sensorset2", "", "10 Seconds");
                }
                else if (globalclass.alarmdelay2 == 30)
                {
                    delaytext.Text = Config.getTrans("sensorset2", "", "30 Seconds");
                }
                else if (globalclass.alarmdelay2 == 60)
                {
                    delaytext.Text = Config.getTrans("sensorset2", "", "1 Minute");
                }
                else if (globalclass.alarmdelay2 == 300)
                {
                    delaytext.Text = Config.getTrans("sensorset2", "", "5 Minutes");
                }
                else if (globalclass.alarmdelay2 == 1800)
                {
                    delaytext.Text = Config.getTrans("sensorset2", "", "30 Minutes");
                }
                else if (globalclass.alarmdelay2 == 3600)
                {
                    delaytext.Text = Config.getTrans("sensorset2", "", "1 Hour");
                }
                else if (globalclass.alarmdelay2 == 21600)
                {
                    delaytext.Text = Config.getTrans("sensorset2", "", "6 Hours");
                }
                else if (globalclass.alarmdelay2 == 42300)
                {
                    delaytext.Text = Config.getTrans("sensorset2", "", "12 Hours");
                }
            }
            else
            {//T & RH sensors
                label20.Visible = false;
                label21.Visible = false;
                label22.Visible = false;
                delaytext.Visible = false;
                delayDropDown.Visible = false;
            }

            // Both pick lists start closed. They open only through their drop-down images.
            lowAlarmPanel.Visible = false;
            lowAlarmScroll.Visible = false;
            highAlarmPanel.Visible = false;
            highAlarmScroll.Visible = false;

        }


        /// <summary>
        /// Fills lowAlarmPanel with one 20-pixel row per value from HIGHESTALARMVAL down to
        /// LOWESTALARMVAL, so 100 is at the top. It then sizes the custom scrollbar to the panel's
        /// scrollable height.
        /// </summary>
        private void populateLowAlarmList()
        {
            int topPos = 0;

            lowAlarmPanel.Controls.Clear();  //clear and continue
            // With the bounds 100 and 0 this runs 101 times. Rows stack at top = 0, 20, … 2000, so
            // the content is 2020 pixels tall inside a 126-pixel panel.
            for (var i = HIGHESTALARMVAL; i >= LOWESTALARMVAL; i--)
            {
                String valueText = i.ToString();
                lowAlarmList.Add(valueText);
                createPanelForAlarmItem(i, topPos, valueText, "lowAlarmPnl_", "lowAlarmLbl_", lowAlarmPanel);

                // Row height and step must stay equal to the 20-pixel panel height in
                // createPanelForAlarmItem, or rows overlap or leave gaps.
                topPos = topPos + 20;
            }
            var lowAlarmScrollPos = new System.Drawing.Point(lowAlarmPanel.AutoScrollPosition.X, lowAlarmPanel.AutoScrollPosition.Y);
            lowAlarmScroll.Minimum = 0;
            // The scrollbar range is the panel's display height less 75. Its values are used
            // directly as pixel offsets in lowAlarm_Scroll.
            lowAlarmScroll.Maximum = lowAlarmPanel.DisplayRectangle.Height - 75;
            // AutoScrollPosition reports a scrolled offset as a negative Y, so Math.Abs turns it
            // into the positive scrollbar value.
            lowAlarmScroll.Value = Math.Abs(lowAlarmPanel.AutoScrollPosition.Y);
        }

        private void populateHighAlarmList()
        {
            int topPos = 0;

            highAlarmPanel.Controls.Clear();  //clear and continue
            for (var i = HIGHESTALARMVAL; i >= LOWESTALARMVAL; i--)
            {
                String valueText = i.ToString();
                highAlarmList.Add(valueText);
                createPanelForAlarmItem(i, topPos, valueText, "highAlarmPnl_", "highAlarmLbl_", highAlarmPanel);

                topPos = topPos + 20;
            }
            var highAlarmScrollPos = new System.Drawing.Point(highAlarmPanel.AutoScrollPosition.X, highAlarmPanel.AutoScrollPosition.Y);
            highAlarmScroll.Minimum = 0;
            highAlarmScroll.Maximum = highAlarmPanel.DisplayRectangle.Height - 75;
            highAlarmScroll.Value = Math.Abs(highAlarmPanel.AutoScrollPosition.Y);
        }
        
        /// <summary>
        /// Adds one selectable row (a 40×20 panel holding a white label) to the given list. The
        /// value is encoded in both control names, so the click handlers can recover it from
        /// whichever control was hit.
        /// </summary>
        private void createPanelForAlarmItem(int i, int toppos, String valueText, String panelName, String labelName, Panel panel)
        {
            var pnl = new Panel();
            pnl.Width = 40;
            pnl.Height = 20;
            pnl.BackColor = System.Drawing.Color.FromArgb(35, 31, 32);
            pnl.Left = 0;
            pnl.Top = toppos;
            // Example: prefix "lowAlarmPnl_" and value "57" give "lowAlarmPnl_57", and the label
            // becomes "lowAlarmLbl_57". The click handlers split on '_', so the prefixes must
            // contain exactly one underscore, at the end.
            pnl.Name = panelName + valueText;

            var label = new Label();
            label.Text = valueText;
            var arialFont = new Font("Franklin Gothic Medium", 10f);
            label.Font = arialFont;
            label.ForeColor = System.Drawing.Color.White;
            label.AutoSize = true;
            label.Top = 5;
            label.Left = 2;
            label.Name = labelName + valueText;
            
            //assign a click event for item selected
            if (panelName.Equals("lowAlarmPnl_"))
            {
                // Both the row panel and its label get the handler, so a click on the text or on
                // the padding around it picks the value. Any other prefix leaves the row
                // unclickable.
                label.Click += new System.EventHandler(this.lowAlarmItem_Click);
                pnl.Click += new System.EventHandler(this.lowAlarmItem_Click);
            }
            else if (panelName.Equals("highAlarmPnl_"))
            {
                label.Click += new System.EventHandler(this.highAlarmItem_Click);
                pnl.Click += new System.EventHandler(this.highAlarmItem_Click);
            }
            
            
            //add the label to the panel
            pnl.Controls.Add(label);
            panel.Controls.Add(pnl);
        }

        /// <summary>
        /// Handles a click on a low-list row. It recovers the value from the clicked control's
        /// name, shows it in lowalarmval and closes the list.
        /// </summary>
        private void lowAlarmItem_Click(object sender, EventArgs e)
        {
            var intSelected = -40;
            try
            {
                // Casting a Label to Panel throws, which sends a label click into the catch below.
                // Either way "lowAlarmPnl_57".Split('_')[1] gives 57.
                intSelected = Convert.ToInt16(((Panel)sender).Name.Split('_')[1]);
            }
            catch
            {
                //check if the label was clicked
                try
                {
                    // If neither cast works, the -40 default is written. lowalarmval_TextChanged
                    // then clamps it to "0".
                    intSelected = Convert.ToInt16(((Label)sender).Name.Split('_')[1]);
                }
                catch
                {
                    //nothing
                }
            }
            currentLowAlarmIndex = intSelected;
            // Setting the text fires lowalarmval_TextChanged, which moves colorSlider1 to the same
            // value.
            lowalarmval.Text = intSelected.ToString();
            lowAlarmPanel.Visible = false;
            lowAlarmScroll.Visible = false; 
        }

        /// <summary>
        /// Mirror of lowAlarmItem_Click for the high list, feeding highalarmval and, through its
        /// TextChanged, colorSlider2.
        /// </summary>
        private void highAlarmItem_Click(object sender, EventArgs e)
        {
            var intSelected = -40;
            try
            {
                intSelected = Convert.ToInt16(((Panel)sender).Name.Split('_')[1]);
            }
            catch
            {
                //check if the label was clicked
                try
                {
                    intSelected = Convert.ToInt16(((Label)sender).Name.Split('_')[1]);
                }
                catch
                {
                    //nothing
                }
            }
            currentHighAlarmIndex = intSelected;
            highalarmval.Text = intSelected.ToString();
            highAlarmPanel.Visible = false;
            highAlarmScroll.Visible = false;
        }

        private void lowAlarm_Scroll(object sender, EventArgs e)
        {
            // The setter takes a positive offset and WinForms scrolls the content up by it, so
            // scrollbar value 200 shows the row whose top is at 200, which is value 90.
            lowAlarmPanel.AutoScrollPosition = new System.Drawing.Point(0, lowAlarmScroll.Value);
            lowAlarmScroll.Invalidate();

            // Processes pending paint messages so the list redraws while the thumb is still being
            // dragged.
            System.Windows.Forms.Application.DoEvents();
        }

        private void highAlarm_Scroll(object sender, EventArgs e)
        {
            highAlarmPanel.AutoScrollPosition = new System.Drawing.Point(0, highAlarmScroll.Value);
            highAlarmScroll.Invalidate();

            System.Windows.Forms.Application.DoEvents();
        }

        /// <summary>
        /// Opens or closes the low pick list. It does nothing while the low alarm is switched off.
        /// </summary>
        private void lowAlarmDropDown_Click(object sender, EventArgs e)
        {
            // Enabled is false whenever the low alarm is off, so the list cannot open then.
            if (lowalarmval.Enabled)
            {
                if (lowAlarmPanel.Visible)
                {
                    lowAlarmPanel.Visible = false;
                    lowAlarmScroll.Visible = false;
                }
                else
                {
                    //reset the entire panel to the top and search for the correct item by label
                    if (lowalarmval.Text != null && lowalarmval.Text != "")
                    {
                        // Before opening, finds the row that matches the current value so the list
                        // opens positioned on it, not at the top.
                        foreach (Control control in lowAlarmPanel.Controls)
                        {
                            try
                            {
                                // Any control that is not a row panel, or whose label is missing
                                // or does not parse, throws here and is skipped by the empty
                                // catch.
                                Panel pnl = (Panel)control;
                                var valueFromName = pnl.Name.Replace("lowAlarmPnl_", "");
                                Label label = (Label)pnl.Controls["lowAlarmLbl_" + valueFromName];
                                // Compared as numbers (invariant culture), not as text, so "07"
                                // would still match row "7".
                                if (Convert.ToSingle(label.Text, System.Globalization.CultureInfo.InvariantCulture) == 
                                    Convert.ToSingle(lowalarmval.Text, System.Globalization.CultureInfo.InvariantCulture))
                                {
                                    // This scrolls only enough to bring the row into view, so the
                                    // matching row may sit at the top or bottom edge of the list.
                                    lowAlarmPanel.ScrollControlIntoView(label);
                                    break;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    lowAlarmPanel.Visible = true;
                    lowAlarmScroll.Visible = true;

                    // Copies the panel's new scroll offset into the custom scrollbar so its thumb
                    // matches where ScrollControlIntoView left the list.
                    lowAlarmScroll.Value = Math.Abs(lowAlarmPanel.AutoScrollPosition.Y);
                    lowAlarmPanel.AutoScrollPosition = new System.Drawing.Point(0, lowAlarmScroll.Value);
                    lowAlarmScroll.Invalidate();
                }
                // Only one pick list is open at a time, so opening or closing this one always
                // closes the high list.
                highAlarmPanel.Visible = false;
                highAlarmScroll.Visible = false;
            }
        }

        /// <summary>
        /// Mirror of lowAlarmDropDown_Click for the high list. It closes the low list at the end.
        /// </summary>
        private void highAlarmDropDown_Click(object sender, EventArgs e)
        {
            if (highalarmval.Enabled)
            {
                if (highAlarmPanel.Visible)
                {
                    highAlarmPanel.Visible = false;
                    highAlarmScroll.Visible = false;
                }
                else
                {
                    //reset the entire panel to the top and search for the correct item by label
                    if (highalarmval.Text != null && highalarmval.Text != "")
                    {
                        foreach (Control control in highAlarmPanel.Controls)
                        {
                            try
                            {
                                Panel pnl = (Panel)control;
                                var valueFromName = pnl.Name.Replace("highAlarmPnl_", "");
                                Label label = (Label)pnl.Controls["highAlarmLbl_" + valueFromName];
                                if (Convert.ToSingle(label.Text, System.Globalization.CultureInfo.InvariantCulture) == Convert.ToSingle(highalarmval.Text, System.Globalization.CultureInfo.InvariantCulture))
                                {
                                    highAlarmPanel.ScrollControlIntoView(label);
                                    break;
                                }
                            }
                            catch
                            {
                            }
                        }
                    }
                    highAlarmPanel.Visible = true;
                    highAlarmScroll.Visible = true;

                    highAlarmScroll.Value = Math.Abs(highAlarmPanel.AutoScrollPosition.Y);
                    highAlarmPanel.AutoScrollPosition = new System.Drawing.Point(0, highAlarmScroll.Value);
                    highAlarmScroll.Invalidate();
                }
                lowAlarmPanel.Visible = false;
                lowAlarmScroll.Visible = false;
            }
        }

        /// <summary>
        /// Saves the page without the low/high checks that Next applies, shows the pressed image
        /// briefly, and then asks the parent to hide this page.
        /// </summary>
        private void backoff_Click(object sender, EventArgs e)
        {
            wifisensorset2_Click(null, null);

            // Saving before hiding means that going back and forward again keeps the user's edits
            // through globalclass.
            saveglobs();

            this.backoff.BackgroundImage = WiFi_TH.Properties.Resources.new_back_on;
            // Refresh paints the pressed image right away. Without it, the 200 ms sleep would
            // block the UI thread before the new image is drawn.
            this.Refresh();
            System.Threading.Thread.Sleep(200);
       
            m_parent.hidewifisensorset2();
        }

        /// <summary>
        /// Shows the pressed Cancel image and passes the decision to the parent. Nothing on the
        /// page is saved.
        /// </summary>
        private void canceloff_Click(object sender, EventArgs e)
        {
            wifisensorset2_Click(null, null);
            this.canceloff.BackgroundImage = WiFi_TH.Properties.Resources.new_cancel_on;
            System.Threading.Thread.Sleep(200);

            // When cancelit1 returns false the page stays open, so the normal image is restored.
            // Otherwise the image is left for the page being closed.
            if (m_parent.cancelit1() == false)
            {
                this.canceloff.BackgroundImage = WiFi_TH.Properties.Resources.new_cancel;
            }
        }

        /// <summary>
        /// Checks the alarm levels, saves them to globalclass, freezes the page under a FormFreezer
        /// and asks the parent to show the next page.
        /// </summary>
        private void nextoff_Click(object sender, EventArgs e)
        {
            wifisensorset2_Click(null, null);
            // The ordering check runs only when both alarms are on. Example: low 60 and high 40
            // gives the first warning; 50 and 50 gives the second; either way nothing is saved.
            if (lowalarmval.Visible && highalarmval.Visible)
            {
                if (Convert.ToDouble(lowalarmval.Text, System.Globalization.CultureInfo.InvariantCulture) > Convert.ToDouble(highalarmval.Text, System.Globalization.CultureInfo.InvariantCulture))
                {
                    MessageBox.Show(Config.getTrans("msgbox", "", "You cannot set a low alarm higher than the high alarm"), Config.getTrans("msgboxlabel", "", "Invalid Alarm Levels"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (Convert.ToDouble(lowalarmval.Text, System.Globalization.CultureInfo.InvariantCulture) == Convert.ToDouble(highalarmval.Text, System.Globalization.CultureInfo.InvariantCulture))
                {
                    MessageBox.Show(Config.getTrans("msgbox", "", "You cannot set a low alarm and high alarm to the same value"), Config.getTrans("msgboxlabel", "", "Invalid Alarm Levels"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            // Reached only after a successful check, so globalclass never receives an inverted or
            // equal pair from this path.
            this.saveglobs();

            nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next_on;
            this.Refresh();
            System.Threading.Thread.Sleep(200);
            m_parent.Cursor = System.Windows.Forms.Cursors.WaitCursor;
            // The freezer is stored on the parent. The Shown handler of the page that is displayed
            // next is expected to unfreeze it, as sensorset2_Shown does for this page.
            m_parent.ff = new FormFreezer(this, m_parent, true);

            m_parent.showwifisuccess();

            // Restores the normal image after the next page has been shown, ready for the next
            // time this page appears.
            nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;
        }

        /// <summary>
        /// Turns the low alarm on: it swaps the check images, shows the value box, drop-down and
        /// slider, and re-enables the hold option if it was greyed out.
        /// </summary>
        private void lowalarmon_Click(object sender, EventArgs e)
        {
            wifisensorset2_Click(null, null);
            lowalarmon.Image = Config.getImg("checkon");
            lowalarmoff.Image = Config.getImg("checkoff");
            lowalarmval.Enabled = true;
            lowalarmval.Visible = true;
            lowAlarmDropDown.Visible = true;
            colorSlider1.Visible = true;

            // Needed because turning one alarm on takes the hold option out of its disabled state.
            this.checkhold();
        }

        /// <summary>
        /// Turns the low alarm off. It hides the value box, drop-down, slider and the open list. If
        /// the high alarm is already off, checkhold disables hold.
        /// </summary>
        private void lowalarmoff_Click(object sender, EventArgs e)
        {
            wifisensorset2_Click(null, null);
            lowalarmoff.Image = Config.getImg("checkon");
            lowalarmon.Image = Config.getImg("checkoff");
            lowalarmval.Enabled = false;
            lowalarmval.Visible = false;
            lowAlarmDropDown.Visible = false;
            colorSlider1.Visible = false;
            this.checkhold();
            lowAlarmPanel.Visible = false;
            lowAlarmScroll.Visible = false;

        }

        /// <summary>
        /// Mirror of lowalarmon_Click for the high alarm.
        /// </summary>
        private void highalarmon_Click(object sender, EventArgs e)
        {
            wifisensorset2_Click(null, null);
            highalarmon.Image = Config.getImg("checkon");
            highalarmoff.Image = Config.getImg("checkoff");
            highalarmval.Enabled = true;
            highalarmval.Visible = true;
            highAlarmDropDown.Visible = true;
            colorSlider2.Visible = true;
            this.checkhold();
        }

        /// <summary>
        /// Mirror of lowalarmoff_Click for the high alarm.
        /// </summary>
        private void highalarmoff_Click(object sender, EventArgs e)
        {
            wifisensorset2_Click(null, null);
            highalarmoff.Image = Config.getImg("checkon");
            highalarmon.Image = Config.getImg("checkoff");
            highalarmval.Enabled = false;
            highalarmval.Visible = false;
            highAlarmDropDown.Visible = false;
            colorSlider2.Visible = false;
            this.checkhold();
            highAlarmPanel.Visible = false;
            highAlarmScroll.Visible = false;
        }


        /// <summary>
        /// Keeps the hold option consistent with the alarms. With both alarms off it is greyed out
        /// and forced off. When an alarm comes back on it is reset to an active "off".
        /// </summary>
        private void checkhold()
        {
            // Enabled on the value boxes is the on/off flag for each alarm. The hidden holddis box
            // records that hold is in the disabled state.
            if ((highalarmval.Enabled == false) && (lowalarmval.Enabled == false))
            {
               holdoff.Image = new Bitmap(WiFi_TH.Properties.Resources.checkondis);
               holdon.Image = new Bitmap(WiFi_TH.Properties.Resources.checkoffdis);
               hold.Checked = false;
               label16.ForeColor = Color.Silver;
               holddis.Checked = true;
            }
            else
            {
                // Runs only when leaving the disabled state, so a hold choice made while an alarm
                // was on is not reset by toggling the other alarm. hold.Checked stays false,
                // matching the "off" image shown.
                if (holddis.Checked == true)
                {
                    holdoff.Image = Config.getImg("checkon");
                    holdon.Image = Config.getImg("checkoff");
                    label16.ForeColor = Color.White;
                    holddis.Checked = false;
                }
            }
        }

        /// <summary>
        /// Clamps the low value to 0–100 and moves colorSlider1 to match. Empty text is left alone.
        /// </summary>
        private void lowalarmval_TextChanged(object sender, EventArgs e)
        {
            if (lowalarmval.Text != null && lowalarmval.Text != "")
            {
                try
                {
                    // Convert.ToInt16 throws on non-digits or on values outside the Int16 range,
                    // and the catch then leaves both the text and the slider unchanged.
                    if (Convert.ToInt16(lowalarmval.Text) > 100)
                    {
                        lowalarmval.Text = "100";
                    }
                    else if (Convert.ToInt16(lowalarmval.Text) < 0)
                    {
                        lowalarmval.Text = "0";
                    }

                    // Example: text "120" is rewritten to "100". That re-enters this handler,
                    // which passes the range check and sets the slider to 100.
                    colorSlider1.Value = (int)Convert.ToInt16(lowalarmval.Text);

                }
                catch { }
            }
        }

        /// <summary>
        /// Mirror of lowalarmval_TextChanged for the high value and colorSlider2.
        /// </summary>
        private void highalarmval_TextChanged(object sender, EventArgs e)
        {
            if (highalarmval.Text != null && highalarmval.Text != "")
            {
                try
                {
                    if (Convert.ToInt16(highalarmval.Text) > 100)
                    {
                        highalarmval.Text = "100";
                    }
                    else if (Convert.ToInt16(highalarmval.Text) < 0)
                    {
                        highalarmval.Text = "0";
                    }

                    colorSlider2.Value = (int)Convert.ToInt16(highalarmval.Text);

                }
                catch { }
            }
        }

        /// <summary>
        /// Copies the slider position into the high value box. This slider, that box's TextChanged
        /// and the list clicks together keep the three views of the value in step.
        /// </summary>
        private void colorSlider2_ValueChanged(object sender, EventArgs e)
        {
            MB.Controls.ColorSlider c = sender as MB.Controls.ColorSlider;
            int value = c.Value;

            highalarmval.Text = value.ToString();
        }

        private void colorSlider1_ValueChanged(object sender, EventArgs e)
        {
            MB.Controls.ColorSlider c = sender as MB.Controls.ColorSlider;
            int value = c.Value;

            lowalarmval.Text = value.ToString();
        }

        /// <summary>
        /// Restricts typing in the value boxes to the digits 0–9 and backspace. Any other key is
        /// marked handled so the box discards it.
        /// </summary>
        private void textBox_KeyPress(System.Object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            String intStr;
            intStr = Convert.ToString(((TextBox)sender).Text);

            TextBox textBox = (TextBox)sender;
            int intCursorSelectionStart = textBox.SelectionStart;
            int intCursorSelectionLength = textBox.SelectionLength;

            // 0x8 is the backspace character, which is let through so digits can be deleted.
            if ((e.KeyChar >= '0') && (e.KeyChar <= '9'))
            {
                e.Handled = false;
            }
            else if (e.KeyChar == 0x8)
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            } 

        }

        /// <summary>
        /// Selects hold. The click is ignored while both alarms are off, which keeps the disabled
        /// state that checkhold set.
        /// </summary>
        private void holdon_Click(object sender, EventArgs e)
        {
            wifisensorset2_Click(null, null);
            // hold.Checked is the only hold state that saveglobs reads. The images are just its
            // display.
            if (highalarmval.Enabled || lowalarmval.Enabled)
            {
                holdon.Image = Config.getImg("checkon");
                holdoff.Image = Config.getImg("checkoff");
                hold.Checked = true;
                holddis.Checked = false;
            }
        }

        /// <summary>
        /// Clears hold with the same guard as holdon_Click.
        /// </summary>
        private void holdoff_Click(object sender, EventArgs e)
        {
            wifisensorset2_Click(null, null);
            if (highalarmval.Enabled || lowalarmval.Enabled)
            {
                holdoff.Image = Config.getImg("checkon");
                holdon.Image = Config.getImg("checkoff");
                holddis.Checked = false;
                hold.Checked = false;
            }
        }

        /// <summary>
        /// One-shot tick: the first tick stops the timer (1500 ms interval from the designer).
        /// </summary>
        private void fftimer_Tick(object sender, EventArgs e)
        {
            fftimer.Enabled = false;
        }

        /// <summary>
        /// Once this page is on screen, releases any FormFreezer left on the parent and restores
        /// the normal cursor. The freezer is cleared so it is unfrozen only once.
        /// </summary>
        private void sensorset2_Shown(object sender, EventArgs e)
        {
            if (m_parent.ff != null)
            {
                m_parent.ff.Unfreeze(true);
                m_parent.ff = null;
            }
            m_parent.Cursor = System.Windows.Forms.Cursors.Default;
        }

        /// <summary>
        /// Writes the page back to globalclass. It sets newsession when any value or on/off flag
        /// differs from the stored one and never clears newsession itself.
        /// </summary>
        private void saveglobs()
        {
            // The value is compared and stored even while this alarm is off, so a disabled alarm
            // still keeps the number shown in its box.
            if (System.Convert.ToSingle(lowalarmval.Text, System.Globalization.CultureInfo.InvariantCulture) != globalclass.humidmin)
            {
                globalclass.newsession = true;
            }
            // Parsed with the invariant culture, matching how the value text is produced from
            // integers in this page.
            globalclass.humidmin = System.Convert.ToSingle(lowalarmval.Text, System.Globalization.CultureInfo.InvariantCulture);
            if (lowalarmval.Enabled == true)
            {
                if (globalclass.humidminalarm != 1)
                {
                    globalclass.newsession = true;
                }
                globalclass.humidminalarm = 1;
            }
            else
            {
                if (globalclass.humidminalarm != 0)
                {
                    globalclass.newsession = true;
                }
                globalclass.humidminalarm = 0;
            }

            if (System.Convert.ToSingle(highalarmval.Text, System.Globalization.CultureInfo.InvariantCulture) != globalclass.humidmax)
            {
                globalclass.newsession = true;
            }
            globalclass.humidmax = System.Convert.ToSingle(highalarmval.Text, System.Globalization.CultureInfo.InvariantCulture);
            if (highalarmval.Enabled == true)
            {
                if (globalclass.humidmaxalarm != 1)
                {
                    globalclass.newsession = true;
                }
                globalclass.humidmaxalarm = 1;
            }
            else
            {
                if (globalclass.humidmaxalarm != 0)
                {
                    globalclass.newsession = true;
                }
                globalclass.humidmaxalarm = 0;
            }
            // Hold is stored from the hidden check box and does not set newsession.
            if (hold.Checked == true)
            {
                globalclass.humidalarmhold = 1;
            }
            else
            {
                globalclass.humidalarmhold = 0;
            }
            //ensures that these options don't show up for the other sensor types
            if (System.Convert.ToDouble(globalclass.minsensorfv, System.Globalization.CultureInfo.InvariantCulture) >= 3)
            {
                // Reverse of the mapping in startpage_Load: the shown caption is matched against
                // the same translated strings. Text that matches none of them leaves alarmdelay2
                // as it was.
                if (delaytext.Text == Config.getTrans("sensorset2", "", "No Delay"))
                {
                    globalclass.alarmdelay2 = 0;
                }
                else if (delaytext.Text == Config.getTrans("sensorset2", "", "10 Seconds"))
                {
                    globalclass.alarmdelay2 = 10;
                }
                else if (delaytext.Text == Config.getTrans("sensorset2", "", "30 Seconds"))
                {
                    globalclass.alarmdelay2 = 30;
                }
                else if (delaytext.Text == Config.getTrans("sensorset2", "", "1 Minute"))
                {
                    globalclass.alarmdelay2 = 60;
                }
                else if (delaytext.Text == Config.getTrans("sensorset2", "", "5 Minutes"))
                {
                    globalclass.alarmdelay2 = 300;
                }
                else if (delaytext.Text == Config.getTrans("sensorset2", "", "30 Minutes"))
                {
                    globalclass.alarmdelay2 = 1800;
                }
                else if (delaytext.Text == Config.getTrans("sensorset2", "", "1 Hour"))
                {
                    globalclass.alarmdelay2 = 3600;
                }
                else if (delaytext.Text == Config.getTrans("sensorset2", "", "6 Hours"))
                {
                    globalclass.alarmdelay2 = 21600;
                }
                else if (delaytext.Text == Config.getTrans("sensorset2", "", "12 Hours"))
                {
                    globalclass.alarmdelay2 = 42300;
                }
            }
        }
        /// <summary>
        /// Closes every pop-up list (low, high and delay). Wired to the form and its labels, and
        /// called first by most buttons, so a click elsewhere dismisses an open list.
        /// </summary>
        private void wifisensorset2_Click(object sender, EventArgs e)
        {
            lowAlarmPanel.Visible = false;
            lowAlarmScroll.Visible = false;
            highAlarmPanel.Visible = false;
            highAlarmScroll.Visible = false;
            delayPanel.Visible = false;
        }

        /// <summary>
        /// Opens or closes the delay list. It does not close the alarm lists.
        /// </summary>
        private void delayDropDown_Click(object sender, EventArgs e)
        {
            if (delayPanel.Visible)
            {
                delayPanel.Visible = false;
            }
            else
            {
                delayPanel.Visible = true;
                // The delay panel sits just above the drop-down (y 183 to 366, with the drop-down
                // at 367) and overlaps other controls. It is brought to the front so it draws over
                // them.
                delayPanel.BringToFront();
            }
        }

        /// <summary>
        /// Copies the caption of the clicked delay label into delaytext and closes the list.
        /// saveglobs later turns that caption back into seconds.
        /// </summary>
        private void delayItem_Click(object sender, EventArgs e)
        {
            var vSelected = -20f;
            try
            {
                // The seconds are encoded in the control name. For "delayLbl_300" the split gives
                // "300", which parses to 300. The designer wires only labels here, so the Panel
                // cast throws and the label path below is taken.
                vSelected = Convert.ToSingle(((Panel)sender).Name.Split('_')[1].Replace(".", globalclass.checknum));
            }
            catch
            {
                //check if the label was clicked
                try
                {
                    vSelected = Convert.ToSingle(((Label)sender).Name.Split('_')[1].Replace(".", globalclass.checknum));

                }
                catch
                {

                    //nothing
                }
            }
            // -20 marks a name that could not be parsed. Otherwise vSelected.ToString() rebuilds
            // the suffix (300 gives "300") to look the label up again.
            if (vSelected > -20)
            {
                delaytext.Text = delayPanel.Controls["delayLbl_" + vSelected.ToString()].Text;
            }
            else
            {
                // If the name could not be parsed, the caption falls back to the translated "10
                // Seconds".
                delaytext.Text = Config.getTrans("sensorset2", "", "10 Seconds");
            }
            delayPanel.Visible = false;
        }
    }
}
