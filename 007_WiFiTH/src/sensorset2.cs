/*
 * Builds and runs the humidity-alarm page of a sensor set-up wizard, where the user switches low
 * and high alarms on or off, picks each threshold from 0 to 100, sets an alarm hold and, on newer
 * firmware, a trigger delay. The constructor fills two scrollable pick lists, and Load translates
 * the page and copies the current settings from globalclass into the controls. Pick lists, sliders
 * and text boxes keep each other in step through their event handlers, and the hold option is
 * greyed out whenever both alarms are off. Next, Back and Cancel first close any open list. Next
 * and Back then write the controls back through saveglobs before handing control to the owning
 * window.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Globalization;

namespace WiFi_TH
{
    public class sensorset2 : Form
    {
        /// <summary>
        /// Owning wizard window: used to hide this page, run cancel or success steps, and hold the
        /// FormFreezer and cursor shared between pages.
        /// </summary>
        private outerwin m_parent;

        private int LOWESTALARMVAL;
        /// <summary>
        /// Top value of both pick lists; each list runs from this value down to 0.
        /// </summary>
        private int HIGHESTALARMVAL = 100;

        /// <summary>
        /// Text of each entry in the low pick list, in list order ("100" first, "0" last).
        /// </summary>
        private List<string> lowAlarmList;
        private List<string> highAlarmList;

        /// <summary>
        /// Value last picked from the low list, or -1 until a pick is made; -40 if the clicked
        /// item's name could not be parsed.
        /// </summary>
        int currentLowAlarmIndex = -1;
        int currentHighAlarmIndex = -1;

        /// <summary>
        /// When set, the slider ValueChanged handlers do not write their value back into the text
        /// boxes.
        /// </summary>
        bool dontupdate;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label5;
        /// <summary>
        /// Read-only box, at most 4 characters, holding the low threshold that saveglobs parses; it
        /// is filled from the pick list or slider, not by typing.
        /// </summary>
        private System.Windows.Forms.TextBox lowalarmval;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        /// <summary>
        /// Low threshold slider; its ValueChanged writes into lowalarmval, and lowalarmval's
        /// TextChanged writes back into it.
        /// </summary>
        private MB.Controls.ColorSlider colorSlider1;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.TextBox highalarmval;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel panel2;
        private MB.Controls.ColorSlider colorSlider2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.PictureBox lowalarmon;
        private System.Windows.Forms.PictureBox lowalarmoff;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.PictureBox highalarmoff;
        private System.Windows.Forms.PictureBox highalarmon;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label15;
        private System.Windows.Forms.PictureBox holdoff;
        private System.Windows.Forms.PictureBox holdon;
        private System.Windows.Forms.Label label16;
        /// <summary>
        /// One-shot timer (1500 ms) that switches itself off on its first tick.
        /// </summary>
        private System.Windows.Forms.Timer fftimer;
        /// <summary>
        /// Hidden check box that only stores whether alarm hold is on; the holdon/holdoff images
        /// show its state and saveglobs reads it.
        /// </summary>
        private System.Windows.Forms.CheckBox hold;
        /// <summary>
        /// Hidden check box that stores whether the hold option is currently greyed out because
        /// both alarms are off.
        /// </summary>
        private System.Windows.Forms.CheckBox holddis;
        private CustomControls.CustomScrollbarSmallThumb highAlarmScroll;
        private CustomControls.CustomScrollbarSmallThumb lowAlarmScroll;
        private System.Windows.Forms.Panel highAlarmPanel;
        private System.Windows.Forms.Panel lowAlarmPanel;
        private System.Windows.Forms.PictureBox highAlarmDropDown;
        private System.Windows.Forms.PictureBox lowAlarmDropDown;
        private System.Windows.Forms.Label label17;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.TextBox delaytext;
        private System.Windows.Forms.PictureBox delayDropDown;
        private System.Windows.Forms.Label label20;
        private System.Windows.Forms.Label label22;
        private System.Windows.Forms.Panel delayPanel;
        /// <summary>
        /// The number after the underscore in each delay label's name is the delay in seconds;
        /// delayItem_Click reads the chosen item from that name.
        /// </summary>
        private System.Windows.Forms.Label delayLbl_0;
        private System.Windows.Forms.Label delayLbl_43200;
        private System.Windows.Forms.Label delayLbl_21600;
        private System.Windows.Forms.Label delayLbl_3600;
        private System.Windows.Forms.Label delayLbl_30;
        private System.Windows.Forms.Label delayLbl_1800;
        private System.Windows.Forms.Label delayLbl_300;
        private System.Windows.Forms.Label delayLbl_60;
        private System.Windows.Forms.Label delayLbl_10;
        private System.Windows.Forms.Panel nextoff;
        private System.Windows.Forms.Label nextbutlab;
        private System.Windows.Forms.Panel canceloff;
        private System.Windows.Forms.Label cancelbutlab;
        private System.Windows.Forms.Panel backoff;
        private System.Windows.Forms.Label backbutlab;

        /// <summary>
        /// Needs the owning window; the pick lists are built here, before Load, so the drop-down
        /// panels already hold their items when Load runs.
        /// </summary>
        public sensorset2(outerwin outr)
        {
            InitializeComponent();
           
            // Double buffering with user paint, so the stretched background and the many
            // transparent controls repaint without flicker.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true); //sets double buffer to elimanate flicker

            m_parent = outr;

            BackgroundImage = new Bitmap(WiFi_TH.Properties.Resources.backgroundbig);
            BackgroundImageLayout = ImageLayout.Stretch;

            lowAlarmList = new List<string>();
            highAlarmList = new List<string>();
            // Both pick lists are filled once; calling these again would clear the panels but
            // append a second set of 101 strings to the lists.
            populateLowAlarmList();
            populateHighAlarmList();

            // Replace "sensor" in set alarms label per sensor type
            label13.Text = label13.Text.Replace("sensor", Config.sensorname);
            label17.Text = label17.Text.Replace("sensor", Config.sensorname);

            label1.ForeColor = Config.getColour();

            // Replaces the scrollbar and drop-down images set by the designer with images from
            // Config.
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
        /// Applies translations from the language database to this form's controls. Rows whose form
        /// is this page or 'misc' give a control name, an optional chain of up to four parent
        /// control names, and the new text. Returns at once when no language connection is open.
        /// </summary>
        private void popTrans()
        {
            if (globalclass.lanconn == null)
            {
                return;
            }
            OleDbCommand lancmd2 = new OleDbCommand();
            OleDbDataAdapter landa2 = new OleDbDataAdapter();
            DataSet lands2 = new DataSet();
            DataTable lanTable2 = new DataTable();

            lancmd2 = new OleDbCommand("select [label],[translation],[parent1],[parent2],[parent3],[parent4] from [translation] where ([form] = 'sensorset2' or ([form] = 'misc' and label is not null)) order by [parent1],[parent2],[parent3],[parent4],[label]", globalclass.lanconn);
            lancmd2.CommandType = CommandType.Text;
            landa2.SelectCommand = lancmd2;
            try
            {
                // If the query fails, the user sees the raw error and the form keeps its designer
                // text.
                landa2.Fill(lands2);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Config.getTrans("msgbox", "", "An error occured translating the form, the raw error message follows:")+Environment.NewLine+Environment.NewLine+ex.Message, Config.getTrans("msgboxlabel", "", "Error"));
                lands2.Dispose();
                lanTable2.Dispose();
                return;
            }
            landa2.Dispose();
            lancmd2.Dispose();

            // Fill put the query result into the first table of the data set.
            lanTable2 = lands2.Tables[0];
            Control cont = null, contp = null, contpp = null, contppp = null;
            try
            {
                foreach (DataRow dr in lanTable2.Rows)
                {
                    // Each row walks down from the form through parent1..parent4. Controls[name]
                    // returns null for an unknown name, so the next step down throws; the catch
                    // then skips that row.
                    cont = null; contp = null; contpp = null; contppp = null;
                    // Rows with a null translation are ignored; rows with no parent1 name a
                    // control placed straight on the form.
                    if (dr["translation"] != DBNull.Value)
                    {
                        if (dr["parent1"] != DBNull.Value)
                        {
                            try
                            {
                                cont = this.Controls[dr["parent1"].ToString()];
                            }
                            catch { continue; }
                            if (dr["parent2"] != DBNull.Value)
                            {
                                try
                                {
                                    contp = cont.Controls[dr["parent2"].ToString()];
                                }
                                catch { continue; }
                                if (dr["parent3"] != DBNull.Value)
                                {
                                    try
                                    {
                                        contpp = contp.Controls[dr["parent3"].ToString()];
                                    }
                                    catch { continue; }
                                    if (dr["parent4"] != DBNull.Value)
                                    {
                                        try
                                        {
                                            contppp = contpp.Controls[dr["parent4"].ToString()];
                                        }
                                        catch { continue; }
                                        try
                                        {
                                            // Deepest case: label found inside parent4 inside
                                            // parent3 inside parent2 inside parent1.
                                            contppp.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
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
                                            contpp.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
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
                                        contp.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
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
                                    cont.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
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
                                // A missing label here makes Text throw on null; the failure is
                                // only written to the console.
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
            catch (Exception ex)
            {
                Console.WriteLine("Overall translation catch error:" + ex.Message);
            }

            // Translated text changes the width of these AutoSize labels, so each one is placed so
            // that its right edge sits 5 px left of its control. For example, label2 with width 65
            // next to lowalarmon at Left 467 gets Left 467 - 65 - 5 = 397.
            if (globalclass.isFrench)
            {
                label2.Left = lowalarmon.Left - label2.Width - 5; //low alarm on
                label4.Left = highalarmon.Left - label4.Width - 5; //high alarm on
                label16.Left = holdon.Left - label16.Width - 5; //Hold
                label21.Left = delayDropDown.Left - label21.Width - 5; // Delay
            }
        }

        /// <summary>
        /// Load handler: translates first, then fills the controls from globalclass, so that values
        /// set here are not overwritten by translated designer text.
        /// </summary>
        private void startpage_Load(object sender, EventArgs e)
        {
            popTrans();

            GraphicsPath myPath = new GraphicsPath();
            // Triangle 20 px wide, from y 35 up to y 55, used as the thumb; the one path object is
            // shared by both sliders.
            myPath.AddPolygon(new Point[] { new Point(0, 55), new Point(10, 35), new Point(20, 55) });

            colorSlider1.ThumbCustomShape = myPath;
            colorSlider2.ThumbCustomShape = myPath;

            // A flag of 1 means the alarm is on: the on image is checked and the value box,
            // drop-down and slider are shown. Any other value shows the alarm as off and hides
            // them.
            if (globalclass.humidminalarm == 1)
            {
                lowalarmon.Image = Config.getImg("checkon");
                lowalarmoff.Image = Config.getImg("checkoff");
                lowalarmval.Enabled = true;
                lowalarmval.Visible = true;
                lowAlarmDropDown.Visible = true;
                colorSlider1.Visible = true;
                // The value is copied even when the alarm is off, so saveglobs still finds a
                // number. Rounding to one place and turning a comma into a point makes the text
                // parseable with the invariant culture, e.g. 45.5 in a decimal-comma culture
                // becomes "45.5" rather than "45,5".
                lowalarmval.Text = Math.Round((double)globalclass.humidmin, 1).ToString().Replace(",", ".");
            }
            else
            {
                lowalarmoff.Image = Config.getImg("checkon");
                lowalarmon.Image = Config.getImg("checkoff");
                lowalarmval.Enabled = false;
                lowalarmval.Visible = false;
                lowAlarmDropDown.Visible = false;
                colorSlider1.Visible = false;
                lowalarmval.Text = Math.Round((double)globalclass.humidmin, 1).ToString().Replace(",", ".");
            }

            if (globalclass.humidmaxalarm == 1)
            {
                highalarmon.Image = Config.getImg("checkon");
                highalarmoff.Image = Config.getImg("checkoff");
                highalarmval.Enabled = true;
                highalarmval.Visible = true;
                highAlarmDropDown.Visible = true;
                colorSlider2.Visible = true;
                highalarmval.Text = Math.Round((double)globalclass.humidmax, 1).ToString().Replace(",", ".");
            }
            else
            {
                highalarmoff.Image = Config.getImg("checkon");
                highalarmon.Image = Config.getImg("checkoff");
                highalarmval.Enabled = false;
                highalarmval.Visible = false;
                highAlarmDropDown.Visible = false;
                colorSlider2.Visible = false;
                highalarmval.Text = Math.Round((double)globalclass.humidmax, 1).ToString().Replace(",", ".");
            }

            // When Config hides section 7, hold is forced off in globalclass before the UI reads
            // it, so the page starts with hold off.
            if (Config.hideSection(7))
            {
                globalclass.humidalarmhold = 0;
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

            // Called after both alarm states are set, so that hold is greyed out if both alarms
            // are off.
            checkhold();

            lowAlarmPanel.Visible = false;
            lowAlarmScroll.Visible = false;

            highAlarmPanel.Visible = false;
            highAlarmScroll.Visible = false;


            // Firmware version is parsed with the invariant culture, e.g. "2.5" gives 2.5, so the
            // delay controls are hidden; from 3 upward they are shown.
            if (Convert.ToDouble(globalclass.sensorfv, CultureInfo.InvariantCulture) < 3)
            {
                label20.Visible = false;
                label21.Visible = false;  //hide delay
                label22.Visible = false;
                delaytext.Visible = false;
                delayDropDown.Visible = false;
            }
            else
            {
                // Maps the stored delay in seconds to its translated label. A value not in the
                // list leaves the designer text "No Delay" in the box.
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
                else if (globalclass.alarmdelay2 == 43200)
                {
                    delaytext.Text = Config.getTrans("sensorset2", "", "12 Hours");
                }
            }
        }

        /// <summary>
        /// Fills the low pick panel with 101 rows, values 100 down to 0, each 20 px tall and
        /// stacked from the top. Row i sits at Top 20 * (100 - i), so value 37 is at 1260 and value
        /// 0 at 2000. The scrollbar range is the panel's scrollable height minus 75.
        /// </summary>
        private void populateLowAlarmList()
        {
            int tp = 0;
            lowAlarmPanel.Controls.Clear();
            for (int i = HIGHESTALARMVAL; i >= 0; i--)
            {
                string value = i.ToString();
                lowAlarmList.Add(value);

                createPanelForAlarmItem(i, tp, value, "lowAlarmPnl_", "lowAlarmLbl_", lowAlarmPanel);
                tp += 20;
            }
            lowAlarmScroll.Minimum = 0;
            lowAlarmScroll.Maximum = lowAlarmPanel.DisplayRectangle.Height - 75;
            // AutoScrollPosition.Y is zero or negative, so its absolute value is the scrollbar
            // position.
            lowAlarmScroll.Value = Math.Abs(lowAlarmPanel.AutoScrollPosition.Y);
        }

        /// <summary>
        /// Same as populateLowAlarmList for the high pick panel, with its own name prefixes and
        /// click handler.
        /// </summary>
        private void populateHighAlarmList()
        {
            int tp = 0;
            highAlarmPanel.Controls.Clear();
            for (int i = HIGHESTALARMVAL; i >= 0; i--)
            {
                string value = i.ToString();
                highAlarmList.Add(value);

                createPanelForAlarmItem(i, tp, value, "highAlarmPnl_", "highAlarmLbl_", highAlarmPanel);
                tp += 20;
            }
            highAlarmScroll.Minimum = 0;
            highAlarmScroll.Maximum = highAlarmPanel.DisplayRectangle.Height - 75;
            highAlarmScroll.Value = Math.Abs(highAlarmPanel.AutoScrollPosition.Y);
        }

        /// <summary>
        /// Builds one 40x20 row with a white label for the value. The row and label names end in
        /// "_" plus the value, which the click handlers parse back into a number.
        /// </summary>
        private void createPanelForAlarmItem(int i, int toppos, String valueText, String panelName, String labelName, Panel panel)
        {
            Panel panelAlarmItem = new Panel();
            panelAlarmItem.Width = 40;
            panelAlarmItem.Height = 20;
            panelAlarmItem.BackColor = System.Drawing.Color.FromArgb(35, 31, 32);
            panelAlarmItem.Left = 0;
            panelAlarmItem.Top = toppos;
            panelAlarmItem.Name = panelName + (i);

            Label labelAlarmItem = new Label();
            labelAlarmItem.Text = valueText.ToString();
            // A new Font object is made for each row, so each pick list creates 101 of them.
            Font font = new Font("Franklin Gothic Medium", 10);
            labelAlarmItem.Font = font;
            labelAlarmItem.ForeColor = Color.White;
            labelAlarmItem.AutoSize = true;
            labelAlarmItem.Top = 5;
            labelAlarmItem.Left = 2;
            labelAlarmItem.Name = labelName + (i);

            // The click handler is picked by the panel name prefix; any other prefix gives a row
            // that reacts to no click.
            if (panelName.Equals("lowAlarmPnl_"))
            {
                labelAlarmItem.Click += new System.EventHandler(lowAlarmItem_Click);
                panelAlarmItem.Click += new System.EventHandler(lowAlarmItem_Click);
            }
            else if (panelName.Equals("highAlarmPnl_"))
            {
                labelAlarmItem.Click += new System.EventHandler(highAlarmItem_Click);
                panelAlarmItem.Click += new System.EventHandler(highAlarmItem_Click);
            }

            panelAlarmItem.Controls.Add(labelAlarmItem);
            panel.Controls.Add(panelAlarmItem);
        }

        /// <summary>
        /// Gets the picked value from the sender's name, e.g. "lowAlarmPnl_37" splits on '_' to
        /// "37". A click on the inner label fails the Panel cast and is parsed as a Label. If both
        /// fail, -40 is written into the box.
        /// </summary>
        private void lowAlarmItem_Click(object sender, EventArgs e)
        {
            int position = -40;
            try
            {
                position = Convert.ToInt16(((Panel)sender).Name.Split('_')[1]);
            }
            catch
            {
                try
                {
                    position = Convert.ToInt16(((Label)sender).Name.Split('_')[1]);
                }
                catch { }
            }
            currentLowAlarmIndex = position;
            // Setting the text runs lowalarmval_TextChanged, which moves the slider to the same
            // value.
            lowalarmval.Text = position.ToString();
            lowAlarmPanel.Visible = false;
            lowAlarmScroll.Visible = false;
        }

        private void highAlarmItem_Click(object sender, EventArgs e)
        {
            int position = -40;
            try
            {
                position = Convert.ToInt16(((Panel)sender).Name.Split('_')[1]);
            }
            catch
            {
                try
                {
                    position = Convert.ToInt16(((Label)sender).Name.Split('_')[1]);
                }
                catch { }
            }
            currentHighAlarmIndex = position;
            highalarmval.Text = position.ToString();
            highAlarmPanel.Visible = false;
            highAlarmScroll.Visible = false;
        }

        /// <summary>
        /// Moves the panel contents to the scrollbar position. DoEvents lets pending paint messages
        /// run so the list redraws while the thumb is dragged.
        /// </summary>
        private void lowAlarm_Scroll(object sender, EventArgs e)
        {
            lowAlarmPanel.AutoScrollPosition = new Point(0, lowAlarmScroll.Value);
            lowAlarmScroll.Invalidate();
            Application.DoEvents();
        }

        private void highAlarm_Scroll(object sender, EventArgs e)
        {
            highAlarmPanel.AutoScrollPosition = new Point(0, highAlarmScroll.Value);
            highAlarmScroll.Invalidate();
            Application.DoEvents();
        }

        /// <summary>
        /// Toggles the low pick list. Nothing happens while the low alarm is off. When opening, the
        /// row whose value equals the current text is scrolled into view, and the scrollbar is then
        /// set from the panel's new scroll offset. The high list is always closed afterwards, so
        /// only one list is open at a time.
        /// </summary>
        private void lowAlarmDropDown_Click(object sender, EventArgs e)
        {
            if (!lowalarmval.Enabled)
            {
                return;
            }
            if (lowAlarmPanel.Visible)
            {
                lowAlarmPanel.Visible = false;
                lowAlarmScroll.Visible = false;
            }
            else
            {
                if (lowalarmval.Text != null && lowalarmval.Text != "")
                {
                    foreach (Control panel in lowAlarmPanel.Controls)
                    {
                        try
                        {
                            Panel pnl = (Panel)panel;
                            string i = pnl.Name.Replace("lowAlarmPnl_", "");
                            Label lbl = (Label)pnl.Controls["lowAlarmLbl_" + i];
                            // Values are compared as numbers, so "45" and "45.0" match; rows whose
                            // text or cast fails are skipped by the empty catch.
                            if (Convert.ToSingle(lbl.Text, CultureInfo.InvariantCulture) == Convert.ToSingle(lowalarmval.Text, CultureInfo.InvariantCulture))
                            {
                                lowAlarmPanel.ScrollControlIntoView(lbl);
                                break;
                            }
                        }
                        catch { }
                    }
                }
                lowAlarmPanel.Visible = true;
                lowAlarmScroll.Visible = true;
                lowAlarmScroll.Value = Math.Abs(lowAlarmPanel.AutoScrollPosition.Y);
                lowAlarmPanel.AutoScrollPosition = new Point(0, lowAlarmScroll.Value);
                lowAlarmScroll.Invalidate();
            }

            highAlarmPanel.Visible = false;
            highAlarmScroll.Visible = false;
        }

        /// <summary>
        /// Mirror of lowAlarmDropDown_Click for the high list; it closes the low list.
        /// </summary>
        private void highAlarmDropDown_Click(object sender, EventArgs e)
        {
            if (!highalarmval.Enabled)
            {
                return;
            }
            if (highAlarmPanel.Visible)
            {
                highAlarmPanel.Visible = false;
                highAlarmScroll.Visible = false;
            }
            else
            {
                if (highalarmval.Text != null && highalarmval.Text != "")
                {
                    foreach (Control panel in highAlarmPanel.Controls)
                    {
                        try
                        {
                            Panel pnl = (Panel)panel;
                            string i = pnl.Name.Replace("highAlarmPnl_", "");
                            Label lbl = (Label)pnl.Controls["highAlarmLbl_" + i];
                            if (Convert.ToSingle(lbl.Text, CultureInfo.InvariantCulture) == Convert.ToSingle(highalarmval.Text, CultureInfo.InvariantCulture))
                            {
                                highAlarmPanel.ScrollControlIntoView(lbl);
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

        /// <summary>
        /// Back: closes popups and saves the page into globalclass without the low/high check that
        /// Next applies. Refresh paints the pressed image before the 200 ms pause, then the parent
        /// hides this page.
        /// </summary>
        private void backoff_Click(object sender, EventArgs e)
        {
            sensorset2_Click(null, null);
            saveglobs();
            backoff.BackgroundImage = WiFi_TH.Properties.Resources.new_back_on;
            Refresh();
            Thread.Sleep(200);
            m_parent.hidesensorset2();
        }

        /// <summary>
        /// Cancel: does not save. A FormFreezer is stored on the parent before cancelit runs. When
        /// cancelit returns false, the page stays and the normal button image comes back.
        /// </summary>
        private void canceloff_Click(object sender, EventArgs e)
        {
            sensorset2_Click(null, null);
            canceloff.BackgroundImage = WiFi_TH.Properties.Resources.new_cancel_on;
            Refresh();
            Thread.Sleep(200);

            m_parent.ff = new FormFreezer(this, m_parent, true);

            if (!m_parent.cancelit())
            {
                canceloff.BackgroundImage = WiFi_TH.Properties.Resources.new_cancel;
            }
        }

        /// <summary>
        /// Next: when both value boxes are visible, meaning both alarms are on, the low value must
        /// be below the high one. For example, low 60 with high 40, or both 50, shows a warning and
        /// returns before anything is saved. With one alarm off, its value is not checked.
        /// </summary>
        private void nextoff_Click(object sender, EventArgs e)
        {
            sensorset2_Click(null, null);
            if (lowalarmval.Visible && highalarmval.Visible)
            {
                if (Convert.ToDouble(lowalarmval.Text, CultureInfo.InvariantCulture) > Convert.ToDouble(highalarmval.Text, CultureInfo.InvariantCulture))
                {
                    MessageBox.Show(Config.getTrans("msgbox", "", "You cannot set a low alarm higher than the high alarm"), Config.getTrans("msgboxlabel", "", "Invalid Alarm Levels"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (Convert.ToDouble(lowalarmval.Text, CultureInfo.InvariantCulture) == Convert.ToDouble(highalarmval.Text, CultureInfo.InvariantCulture))
                {
                    MessageBox.Show(Config.getTrans("msgbox", "", "You cannot set a low alarm and high alarm to the same value"), Config.getTrans("msgboxlabel", "", "Invalid Alarm Levels"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            // The wait cursor is set back to Default in sensorset2_Shown.
            m_parent.Cursor = Cursors.WaitCursor;

            saveglobs();

            nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next_on;
            Refresh();
            Thread.Sleep(200);

            //disable controls behind us
            m_parent.ff = new FormFreezer(this, m_parent, true);

            m_parent.showsuccess();
            nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;
        }

        /// <summary>
        /// Switches the low alarm on: shows its value box, drop-down and slider, then lets
        /// checkhold re-enable hold if it was greyed out.
        /// </summary>
        private void lowalarmon_Click(object sender, EventArgs e)
        {
            sensorset2_Click(null, null);
            lowalarmon.Image = Config.getImg("checkon");
            lowalarmoff.Image = Config.getImg("checkoff");
            lowalarmval.Enabled = true;
            lowalarmval.Visible = true;
            lowAlarmDropDown.Visible = true;
            colorSlider1.Visible = true;
            checkhold();
        }

        /// <summary>
        /// Switches the low alarm off and hides its controls. Disabling lowalarmval is what
        /// saveglobs later reads as "alarm off", and checkhold greys hold out if the high alarm is
        /// off too.
        /// </summary>
        private void lowalarmoff_Click(object sender, EventArgs e)
        {
            sensorset2_Click(null, null);
            lowalarmoff.Image = Config.getImg("checkon");
            lowalarmon.Image = Config.getImg("checkoff");
            lowalarmval.Enabled = false;
            lowalarmval.Visible = false;
            lowAlarmDropDown.Visible = false;
            colorSlider1.Visible = false;
            checkhold();
            lowAlarmPanel.Visible = false;
            lowAlarmScroll.Visible = false;
        }

        private void highalarmon_Click(object sender, EventArgs e)
        {
            sensorset2_Click(null, null);
            highalarmon.Image = Config.getImg("checkon");
            highalarmoff.Image = Config.getImg("checkoff");
            highalarmval.Enabled = true;
            highalarmval.Visible = true;
            highAlarmDropDown.Visible = true;
            colorSlider2.Visible = true;
            checkhold();
        }

        private void highalarmoff_Click(object sender, EventArgs e)
        {
            sensorset2_Click(null, null);
            highalarmoff.Image = Config.getImg("checkon");
            highalarmon.Image = Config.getImg("checkoff");
            highalarmval.Enabled = false;
            highalarmval.Visible = false;
            highAlarmDropDown.Visible = false;
            colorSlider2.Visible = false;
            checkhold();
            highAlarmPanel.Visible = false;
            highAlarmScroll.Visible = false;
        }

        /// <summary>
        /// Keeps hold consistent with the alarms. With both alarms off, hold is forced unchecked
        /// and shown with the disabled images and silver label, and holddis is set. When at least
        /// one alarm is on again and holddis was set, hold is shown as off in normal colours. An
        /// enabled hold keeps its current state.
        /// </summary>
        private void checkhold()
        {
            if (!highalarmval.Enabled && !lowalarmval.Enabled)
            {
                holdoff.Image = Config.getImg("checkondis");
                holdon.Image = Config.getImg("checkoffdis");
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

        /// <summary>
        /// Keeps the slider in step with the typed or picked value, clamping the text to 0..100.
        /// Convert.ToInt16 only accepts whole numbers, so text such as "45.5" throws and is left
        /// unchanged while the slider stays where it was. Changing Text here runs this handler
        /// again with the clamped value.
        /// </summary>
        private void lowalarmval_TextChanged(object sender, EventArgs e)
        {
            if (lowalarmval.Text != null && lowalarmval.Text != "")
            {
                try
                {
                    if (Convert.ToInt16(lowalarmval.Text) > 100)
                    {
                        lowalarmval.Text = "100";
                    }
                    else if (Convert.ToInt16(lowalarmval.Text) < 0)
                    {
                        lowalarmval.Text = "0";
                    }
                    colorSlider1.Value = Convert.ToInt16(lowalarmval.Text);
                }
                catch { }
            }
        }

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
                    colorSlider2.Value = Convert.ToInt16(highalarmval.Text);
                }
                catch { }
            }
        }

        /// <summary>
        /// Copies the slider position into the high value box, which in turn runs
        /// highalarmval_TextChanged with the same value.
        /// </summary>
        private void colorSlider2_ValueChanged(object sender, EventArgs e)
        {
            if (dontupdate) return;

            int val = (sender as MB.Controls.ColorSlider).Value;
            highalarmval.Text = val.ToString();
        }

        private void colorSlider1_ValueChanged(object sender, EventArgs e)
        {
            if (dontupdate) return;

            int val = (sender as MB.Controls.ColorSlider).Value;
            lowalarmval.Text = val.ToString();
        }

        /// <summary>
        /// Filters keys typed into the value boxes. Unless the sensor type is one of the two named
        /// here, only digits and backspace pass. For those two types one decimal point and one
        /// digit after it are also allowed.
        /// </summary>
        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            string val = Convert.ToString((sender as TextBox).Text);
            TextBox txtbox = (TextBox)sender;
            int selstart = txtbox.SelectionStart;
            int selln = txtbox.SelectionLength;
            if (globalclass.sensortype != "EL-WiFi-TH+" && globalclass.sensortype != "EL-WiFi-THP+")
            {
                if ((e.KeyChar >= '0' && e.KeyChar <= '9'))
                {
                    e.Handled = false; //it is a valid number
                }
                else if (e.KeyChar == (char)Keys.Back)
                {
                    e.Handled = false; //backspace allowed
                }
                else
                {
                    e.Handled = true; //not valid number
                }
            }
            else
            {
                if (e.KeyChar >= '0' && e.KeyChar <= '9') //it is a number
                {
                    // IndexOf > 0 means a point after the first character; a point typed as the
                    // first character is not counted here.
                    if (val.IndexOf(".") > 0) //it has a decimal point
                    {
                        string[] areas = val.Split('.'); //split on the decimal point
                        if (selln > 0) //If highlighted!
                        {
                            // A selection that reaches the point replaces it, so the digit is
                            // allowed. For example, in "45.5" a selection from 1 of length 2
                            // covers index 2.
                            if ((selstart + selln) >= (val.IndexOf("."))) //highlighted selection includes decimal point! Therefore valid
                            {
                                e.Handled = false;
                            }
                            else if (areas[1].Length >= (1) && selstart > val.IndexOf(".")) //its already has a decimal place and 1 DP is allowed, invalid if selected after the decimal point!
                            {
                                e.Handled = true;
                            }
                            else
                            {
                                e.Handled = false;
                            }
                        }
                        else if (areas[1].Length >= (1) && selstart > val.IndexOf(".")) //its already has a decimal place and 1 DP is allowed, invalid if selected after the decimal point!
                        {
                            e.Handled = true;
                        }
                        else
                        {
                            e.Handled = false;
                        }
                    }
                    else
                    {
                        e.Handled = false;
                    }
                }
                else if (e.KeyChar == (char)Keys.Back) //backspace allowed
                {
                    e.Handled = false; //backspace allowed
                }
                else if (e.KeyChar == '.') //it is a decimal point
                {
                    // A second point is rejected: "45" accepts '.', while "45.5" does not.
                    if (val.IndexOf(".") > 0) //it already has a decimal point
                    {
                        e.Handled = true;
                    }
                    else
                    {
                        e.Handled = false;
                    }
                }
                else //It isnt a number, backspace or a decimal point, so cancel the alteration
                {
                    e.Handled = true;
                }

            }
        }

        /// <summary>
        /// Hold can only be switched on while at least one alarm is on; otherwise the click is
        /// ignored.
        /// </summary>
        private void holdon_Click(object sender, EventArgs e)
        {
            sensorset2_Click(null, null);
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
            sensorset2_Click(null, null);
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
            fftimer.Enabled = false;
        }

        /// <summary>
        /// Shown handler: releases any FormFreezer left on the parent by the previous step and
        /// restores the parent's normal cursor.
        /// </summary>
        private void sensorset2_Shown(object sender, EventArgs e)
        {
            if (m_parent.ff != null)
            {
                m_parent.ff.Unfreeze(true);
                m_parent.ff = null;
            }
            m_parent.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Writes the page back into globalclass. Thresholds are parsed with the invariant culture,
        /// e.g. "45.5" gives 45.5, and are stored even when their alarm is off. The Enabled state
        /// of each value box becomes its alarm flag (1 on, 0 off), and the hidden hold box becomes
        /// the hold flag.
        /// </summary>
        private void saveglobs()
        {
            globalclass.humidmin = Convert.ToSingle(lowalarmval.Text, CultureInfo.InvariantCulture);
            if (lowalarmval.Enabled)
            {
                globalclass.humidminalarm = 1;
            }
            else
            {
                globalclass.humidminalarm = 0;
            }

            globalclass.humidmax = Convert.ToSingle(highalarmval.Text, CultureInfo.InvariantCulture);
            if (highalarmval.Enabled)
            {
                globalclass.humidmaxalarm = 1;
            }
            else
            {
                globalclass.humidmaxalarm = 0;
            }

            if (hold.Checked)
            {
                globalclass.humidalarmhold = 1;
            }
            else
            {
                globalclass.humidalarmhold = 0;
            }

            // The delay is only written for firmware 3 or above. The box text is matched against
            // translated labels and turned back into seconds; text that matches none leaves
            // alarmdelay2 as it was.
            if (Convert.ToDouble(globalclass.sensorfv, CultureInfo.InvariantCulture) >= 3)
            {
                if (delaytext.Text == Config.getTrans("sensorset", "", "No Delay"))
                {
                    globalclass.alarmdelay2 = 0;
                }
                else if (delaytext.Text == Config.getTrans("sensorset", "", "10 Seconds"))
                {
                    globalclass.alarmdelay2 = 10;
                }
                else if (delaytext.Text == Config.getTrans("sensorset", "", "30 Seconds"))
                {
                    globalclass.alarmdelay2 = 30;
                }
                else if (delaytext.Text == Config.getTrans("sensorset", "", "1 Minute"))
                {
                    globalclass.alarmdelay2 = 60;
                }
                else if (delaytext.Text == Config.getTrans("sensorset", "", "5 Minutes"))
                {
                    globalclass.alarmdelay2 = 300;
                }
                else if (delaytext.Text == Config.getTrans("sensorset", "", "30 Minutes"))
                {
                    globalclass.alarmdelay2 = 1800;
                }
                else if (delaytext.Text == Config.getTrans("sensorset", "", "1 Hour"))
                {
                    globalclass.alarmdelay2 = 3600;
                }
                else if (delaytext.Text == Config.getTrans("sensorset", "", "6 Hours"))
                {
                    globalclass.alarmdelay2 = 21600;
                }
                else if (delaytext.Text == Config.getTrans("sensorset", "", "12 Hours"))
                {
                    globalclass.alarmdelay2 = 43200;
                }
            }
        }

        /// <summary>
        /// Closes every pop-up list. It is wired to clicks on the form and many labels, and each
        /// button handler calls it first, so clicking elsewhere dismisses an open list.
        /// </summary>
        private void sensorset2_Click(object sender, EventArgs e)
        {
            highAlarmPanel.Visible = false;
            highAlarmScroll.Visible = false;
            lowAlarmPanel.Visible = false;
            lowAlarmScroll.Visible = false;
            delayPanel.Visible = false;
        }

        private void lowalarmval_Leave(object sender, EventArgs e)
        {
        }

        private void highalarmval_Leave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Toggles the delay list. The panel spans y 183 to 366 and opens upward, ending just above
        /// the drop-down at y 367; BringToFront puts it above the controls it overlaps.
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
                delayPanel.BringToFront();
            }
        }

        /// <summary>
        /// Gets the chosen delay in seconds from the sender's name, e.g. "delayLbl_1800" gives
        /// 1800. Any '.' is replaced with globalclass.checknum before the culture-dependent parse.
        /// The label is then found again by rebuilding its name from that number, and its text is
        /// copied into delaytext.
        /// </summary>
        private void delayItem_Click(object sender, EventArgs e)
        {
            float position = -20;
            try
            {
                position = Convert.ToSingle(((Panel)sender).Name.Split('_')[1].Replace(".", globalclass.checknum));
            }
            catch
            {
                try
                {
                    position = Convert.ToSingle(((Label)sender).Name.Split('_')[1].Replace(".", globalclass.checknum));
                }
                catch { }
            }
            // When parsing failed, position keeps -20 and the translated "10 Seconds" text is
            // used.
            if (position > -20)
            {
                delaytext.Text = delayPanel.Controls["delayLbl_" + position].Text;
            }
            else //default value
            {
                delaytext.Text = Config.getTrans("sensorset2", "", "10 Seconds");
            }
            delayPanel.Visible = false;
        }

        /// <summary>
        /// Disposes the designer's component container, which holds the timer, before the base form
        /// cleans up.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout of the page: 800x489, borderless, placed by the caller. Its starting
        /// values (low "0", high "20", sliders at 0 and 60, hold images) are all replaced in Load
        /// from globalclass.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(sensorset2));
            this.label1 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.lowalarmval = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.highalarmval = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label11 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label14 = new System.Windows.Forms.Label();
            this.label15 = new System.Windows.Forms.Label();
            this.label16 = new System.Windows.Forms.Label();
            this.fftimer = new System.Windows.Forms.Timer(this.components);
            this.hold = new System.Windows.Forms.CheckBox();
            this.holddis = new System.Windows.Forms.CheckBox();
            this.highAlarmPanel = new System.Windows.Forms.Panel();
            this.lowAlarmPanel = new System.Windows.Forms.Panel();
            this.lowAlarmScroll = new CustomControls.CustomScrollbarSmallThumb();
            this.highAlarmScroll = new CustomControls.CustomScrollbarSmallThumb();
            this.highAlarmDropDown = new System.Windows.Forms.PictureBox();
            this.lowAlarmDropDown = new System.Windows.Forms.PictureBox();
            this.holdoff = new System.Windows.Forms.PictureBox();
            this.holdon = new System.Windows.Forms.PictureBox();
            this.highalarmoff = new System.Windows.Forms.PictureBox();
            this.highalarmon = new System.Windows.Forms.PictureBox();
            this.lowalarmoff = new System.Windows.Forms.PictureBox();
            this.lowalarmon = new System.Windows.Forms.PictureBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.colorSlider2 = new MB.Controls.ColorSlider();
            this.panel1 = new System.Windows.Forms.Panel();
            this.colorSlider1 = new MB.Controls.ColorSlider();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.label17 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label21 = new System.Windows.Forms.Label();
            this.delaytext = new System.Windows.Forms.TextBox();
            this.delayDropDown = new System.Windows.Forms.PictureBox();
            this.label20 = new System.Windows.Forms.Label();
            this.label22 = new System.Windows.Forms.Label();
            this.delayPanel = new System.Windows.Forms.Panel();
            this.delayLbl_0 = new System.Windows.Forms.Label();
            this.delayLbl_43200 = new System.Windows.Forms.Label();
            this.delayLbl_21600 = new System.Windows.Forms.Label();
            this.delayLbl_3600 = new System.Windows.Forms.Label();
            this.delayLbl_30 = new System.Windows.Forms.Label();
            this.delayLbl_1800 = new System.Windows.Forms.Label();
            this.delayLbl_300 = new System.Windows.Forms.Label();
            this.delayLbl_60 = new System.Windows.Forms.Label();
            this.delayLbl_10 = new System.Windows.Forms.Label();
            this.nextoff = new System.Windows.Forms.Panel();
            this.nextbutlab = new System.Windows.Forms.Label();
            this.canceloff = new System.Windows.Forms.Panel();
            this.cancelbutlab = new System.Windows.Forms.Label();
            this.backoff = new System.Windows.Forms.Panel();
            this.backbutlab = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.highAlarmDropDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowAlarmDropDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.holdoff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.holdon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.highalarmoff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.highalarmon)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowalarmoff)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowalarmon)).BeginInit();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.delayDropDown)).BeginInit();
            this.delayPanel.SuspendLayout();
            this.nextoff.SuspendLayout();
            this.canceloff.SuspendLayout();
            this.backoff.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(137)))), ((int)(((byte)(17)))));
            this.label1.Location = new System.Drawing.Point(62, 52);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(180, 24);
            this.label1.TabIndex = 33;
            this.label1.Text = "HUMIDITY ALARMS";
            this.label1.Click += new System.EventHandler(this.sensorset2_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(75, 219);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(156, 17);
            this.label5.TabIndex = 43;
            this.label5.Text = "Select high and low alarms";
            this.label5.Click += new System.EventHandler(this.sensorset2_Click);
            // 
            // lowalarmval
            // 
            this.lowalarmval.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
            this.lowalarmval.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.lowalarmval.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lowalarmval.ForeColor = System.Drawing.Color.White;
            this.lowalarmval.Location = new System.Drawing.Point(303, 98);
            this.lowalarmval.MaxLength = 4;
            this.lowalarmval.Name = "lowalarmval";
            this.lowalarmval.ReadOnly = true;
            this.lowalarmval.Size = new System.Drawing.Size(35, 15);
            this.lowalarmval.TabIndex = 58;
            this.lowalarmval.Text = "0";
            this.lowalarmval.TextChanged += new System.EventHandler(this.lowalarmval_TextChanged);
            this.lowalarmval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            this.lowalarmval.Leave += new System.EventHandler(this.lowalarmval_Leave);
            // 
            // label8
            // 
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(743, 124);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(50, 26);
            this.label8.TabIndex = 56;
            this.label8.Text = "100 %RH";
            this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(396, 83);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(65, 17);
            this.label2.TabIndex = 54;
            this.label2.Text = "Low alarm";
            this.label2.Click += new System.EventHandler(this.sensorset2_Click);
            // 
            // label7
            // 
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(375, 124);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(37, 26);
            this.label7.TabIndex = 55;
            this.label7.Text = "0 %RH";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // highalarmval
            // 
            this.highalarmval.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
            this.highalarmval.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.highalarmval.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.highalarmval.ForeColor = System.Drawing.Color.White;
            this.highalarmval.Location = new System.Drawing.Point(303, 188);
            this.highalarmval.MaxLength = 4;
            this.highalarmval.Name = "highalarmval";
            this.highalarmval.ReadOnly = true;
            this.highalarmval.Size = new System.Drawing.Size(35, 15);
            this.highalarmval.TabIndex = 58;
            this.highalarmval.Text = "20";
            this.highalarmval.TextChanged += new System.EventHandler(this.highalarmval_TextChanged);
            this.highalarmval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
            this.highalarmval.Leave += new System.EventHandler(this.highalarmval_Leave);
            // 
            // label3
            // 
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(743, 220);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(50, 26);
            this.label3.TabIndex = 56;
            this.label3.Text = "100 %RH";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(396, 179);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(68, 17);
            this.label4.TabIndex = 54;
            this.label4.Text = "High alarm";
            this.label4.Click += new System.EventHandler(this.sensorset2_Click);
            // 
            // label6
            // 
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(375, 220);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(37, 26);
            this.label6.TabIndex = 55;
            this.label6.Text = "0 %RH";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.Location = new System.Drawing.Point(467, 68);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(17, 12);
            this.label9.TabIndex = 61;
            this.label9.Text = "On";
            this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label9.Click += new System.EventHandler(this.sensorset2_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.White;
            this.label10.Location = new System.Drawing.Point(507, 68);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(18, 12);
            this.label10.TabIndex = 62;
            this.label10.Text = "Off";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label10.Click += new System.EventHandler(this.sensorset2_Click);
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = System.Drawing.Color.Transparent;
            this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = System.Drawing.Color.White;
            this.label11.Location = new System.Drawing.Point(507, 163);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(18, 12);
            this.label11.TabIndex = 66;
            this.label11.Text = "Off";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label11.Click += new System.EventHandler(this.sensorset2_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = System.Drawing.Color.White;
            this.label12.Location = new System.Drawing.Point(467, 163);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(17, 12);
            this.label12.TabIndex = 65;
            this.label12.Text = "On";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label12.Click += new System.EventHandler(this.sensorset2_Click);
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.BackColor = System.Drawing.Color.Transparent;
            this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label14.ForeColor = System.Drawing.Color.White;
            this.label14.Location = new System.Drawing.Point(711, 302);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(18, 12);
            this.label14.TabIndex = 72;
            this.label14.Text = "Off";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label14.Click += new System.EventHandler(this.sensorset2_Click);
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.BackColor = System.Drawing.Color.Transparent;
            this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label15.ForeColor = System.Drawing.Color.White;
            this.label15.Location = new System.Drawing.Point(671, 302);
            this.label15.Name = "label15";
            this.label15.Size = new System.Drawing.Size(17, 12);
            this.label15.TabIndex = 71;
            this.label15.Text = "On";
            this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.label15.Click += new System.EventHandler(this.sensorset2_Click);
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.BackColor = System.Drawing.Color.Transparent;
            this.label16.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label16.ForeColor = System.Drawing.Color.White;
            this.label16.Location = new System.Drawing.Point(597, 318);
            this.label16.Name = "label16";
            this.label16.Size = new System.Drawing.Size(68, 17);
            this.label16.TabIndex = 68;
            this.label16.Text = "Alarm hold";
            this.label16.Click += new System.EventHandler(this.sensorset2_Click);
            // 
            // fftimer
            // 
            this.fftimer.Interval = 1500;
            this.fftimer.Tick += new System.EventHandler(this.fftimer_Tick);
            // 
            // hold
            // 
            this.hold.AutoSize = true;
            this.hold.Location = new System.Drawing.Point(509, 320);
            this.hold.Name = "hold";
            this.hold.Size = new System.Drawing.Size(15, 14);
            this.hold.TabIndex = 75;
            this.hold.UseVisualStyleBackColor = true;
            this.hold.Visible = false;
            // 
            // holddis
            // 
            this.holddis.AutoSize = true;
            this.holddis.Location = new System.Drawing.Point(542, 320);
            this.holddis.Name = "holddis";
            this.holddis.Size = new System.Drawing.Size(15, 14);
            this.holddis.TabIndex = 76;
            this.holddis.UseVisualStyleBackColor = true;
            this.holddis.Visible = false;
            // 
            // highAlarmPanel
            // 
            this.highAlarmPanel.AutoScroll = true;
            this.highAlarmPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
            this.highAlarmPanel.Location = new System.Drawing.Point(299, 208);
            this.highAlarmPanel.Name = "highAlarmPanel";
            this.highAlarmPanel.Size = new System.Drawing.Size(65, 126);
            this.highAlarmPanel.TabIndex = 87;
            // 
            // lowAlarmPanel
            // 
            this.lowAlarmPanel.AutoScroll = true;
            this.lowAlarmPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
            this.lowAlarmPanel.Location = new System.Drawing.Point(299, 118);
            this.lowAlarmPanel.Name = "lowAlarmPanel";
            this.lowAlarmPanel.Size = new System.Drawing.Size(65, 126);
            this.lowAlarmPanel.TabIndex = 86;
            // 
            // lowAlarmScroll
            // 
            this.lowAlarmScroll.ChannelColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
            this.lowAlarmScroll.DownArrowImage = ((System.Drawing.Image)(resources.GetObject("lowAlarmScroll.DownArrowImage")));
            this.lowAlarmScroll.FineAdjust = 0;
            this.lowAlarmScroll.LargeChange = 10;
            this.lowAlarmScroll.Location = new System.Drawing.Point(346, 118);
            this.lowAlarmScroll.Maximum = 100;
            this.lowAlarmScroll.Minimum = 0;
            this.lowAlarmScroll.MinimumSize = new System.Drawing.Size(19, 66);
            this.lowAlarmScroll.Name = "lowAlarmScroll";
            this.lowAlarmScroll.Size = new System.Drawing.Size(19, 126);
            this.lowAlarmScroll.SmallChange = 1;
            this.lowAlarmScroll.TabIndex = 88;
            this.lowAlarmScroll.ThumbBottomImage = ((System.Drawing.Image)(resources.GetObject("lowAlarmScroll.ThumbBottomImage")));
            this.lowAlarmScroll.ThumbBottomSpanImage = ((System.Drawing.Image)(resources.GetObject("lowAlarmScroll.ThumbBottomSpanImage")));
            this.lowAlarmScroll.ThumbMiddleImage = ((System.Drawing.Image)(resources.GetObject("lowAlarmScroll.ThumbMiddleImage")));
            this.lowAlarmScroll.ThumbTopImage = ((System.Drawing.Image)(resources.GetObject("lowAlarmScroll.ThumbTopImage")));
            this.lowAlarmScroll.ThumbTopSpanImage = ((System.Drawing.Image)(resources.GetObject("lowAlarmScroll.ThumbTopSpanImage")));
            this.lowAlarmScroll.UpArrowImage = ((System.Drawing.Image)(resources.GetObject("lowAlarmScroll.UpArrowImage")));
            this.lowAlarmScroll.Value = 0;
            this.lowAlarmScroll.Scroll += new System.EventHandler(this.lowAlarm_Scroll);
            // 
            // highAlarmScroll
            // 
            this.highAlarmScroll.ChannelColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
            this.highAlarmScroll.DownArrowImage = ((System.Drawing.Image)(resources.GetObject("highAlarmScroll.DownArrowImage")));
            this.highAlarmScroll.FineAdjust = 0;
            this.highAlarmScroll.LargeChange = 10;
            this.highAlarmScroll.Location = new System.Drawing.Point(346, 208);
            this.highAlarmScroll.Maximum = 100;
            this.highAlarmScroll.Minimum = 0;
            this.highAlarmScroll.MinimumSize = new System.Drawing.Size(19, 66);
            this.highAlarmScroll.Name = "highAlarmScroll";
            this.highAlarmScroll.Size = new System.Drawing.Size(19, 126);
            this.highAlarmScroll.SmallChange = 1;
            this.highAlarmScroll.TabIndex = 89;
            this.highAlarmScroll.ThumbBottomImage = ((System.Drawing.Image)(resources.GetObject("highAlarmScroll.ThumbBottomImage")));
            this.highAlarmScroll.ThumbBottomSpanImage = ((System.Drawing.Image)(resources.GetObject("highAlarmScroll.ThumbBottomSpanImage")));
            this.highAlarmScroll.ThumbMiddleImage = ((System.Drawing.Image)(resources.GetObject("highAlarmScroll.ThumbMiddleImage")));
            this.highAlarmScroll.ThumbTopImage = ((System.Drawing.Image)(resources.GetObject("highAlarmScroll.ThumbTopImage")));
            this.highAlarmScroll.ThumbTopSpanImage = ((System.Drawing.Image)(resources.GetObject("highAlarmScroll.ThumbTopSpanImage")));
            this.highAlarmScroll.UpArrowImage = ((System.Drawing.Image)(resources.GetObject("highAlarmScroll.UpArrowImage")));
            this.highAlarmScroll.Value = 0;
            this.highAlarmScroll.Scroll += new System.EventHandler(this.highAlarm_Scroll);
            // 
            // highAlarmDropDown
            // 
            this.highAlarmDropDown.BackColor = System.Drawing.Color.Transparent;
            this.highAlarmDropDown.Image = ((System.Drawing.Image)(resources.GetObject("highAlarmDropDown.Image")));
            this.highAlarmDropDown.Location = new System.Drawing.Point(299, 187);
            this.highAlarmDropDown.Name = "highAlarmDropDown";
            this.highAlarmDropDown.Size = new System.Drawing.Size(65, 19);
            this.highAlarmDropDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.highAlarmDropDown.TabIndex = 85;
            this.highAlarmDropDown.TabStop = false;
            this.highAlarmDropDown.Click += new System.EventHandler(this.highAlarmDropDown_Click);
            // 
            // lowAlarmDropDown
            // 
            this.lowAlarmDropDown.BackColor = System.Drawing.Color.Transparent;
            this.lowAlarmDropDown.Image = ((System.Drawing.Image)(resources.GetObject("lowAlarmDropDown.Image")));
            this.lowAlarmDropDown.Location = new System.Drawing.Point(299, 97);
            this.lowAlarmDropDown.Name = "lowAlarmDropDown";
            this.lowAlarmDropDown.Size = new System.Drawing.Size(65, 19);
            this.lowAlarmDropDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.lowAlarmDropDown.TabIndex = 84;
            this.lowAlarmDropDown.TabStop = false;
            this.lowAlarmDropDown.Click += new System.EventHandler(this.lowAlarmDropDown_Click);
            // 
            // holdoff
            // 
            this.holdoff.BackColor = System.Drawing.Color.Transparent;
            this.holdoff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.holdoff.Image = WiFi_TH.Properties.Resources.checkoff;
            this.holdoff.Location = new System.Drawing.Point(710, 317);
            this.holdoff.Name = "holdoff";
            this.holdoff.Size = new System.Drawing.Size(18, 18);
            this.holdoff.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.holdoff.TabIndex = 70;
            this.holdoff.TabStop = false;
            this.holdoff.Click += new System.EventHandler(this.holdoff_Click);
            // 
            // holdon
            // 
            this.holdon.BackColor = System.Drawing.Color.Transparent;
            this.holdon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.holdon.Image = WiFi_TH.Properties.Resources.checkon;
            this.holdon.Location = new System.Drawing.Point(671, 317);
            this.holdon.Name = "holdon";
            this.holdon.Size = new System.Drawing.Size(18, 18);
            this.holdon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.holdon.TabIndex = 69;
            this.holdon.TabStop = false;
            this.holdon.Click += new System.EventHandler(this.holdon_Click);
            // 
            // highalarmoff
            // 
            this.highalarmoff.BackColor = System.Drawing.Color.Transparent;
            this.highalarmoff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.highalarmoff.Image = WiFi_TH.Properties.Resources.checkoff;
            this.highalarmoff.Location = new System.Drawing.Point(506, 178);
            this.highalarmoff.Name = "highalarmoff";
            this.highalarmoff.Size = new System.Drawing.Size(18, 18);
            this.highalarmoff.TabIndex = 64;
            this.highalarmoff.TabStop = false;
            this.highalarmoff.Click += new System.EventHandler(this.highalarmoff_Click);
            // 
            // highalarmon
            // 
            this.highalarmon.BackColor = System.Drawing.Color.Transparent;
            this.highalarmon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.highalarmon.Image = WiFi_TH.Properties.Resources.checkon;
            this.highalarmon.Location = new System.Drawing.Point(467, 178);
            this.highalarmon.Name = "highalarmon";
            this.highalarmon.Size = new System.Drawing.Size(18, 18);
            this.highalarmon.TabIndex = 63;
            this.highalarmon.TabStop = false;
            this.highalarmon.Click += new System.EventHandler(this.highalarmon_Click);
            // 
            // lowalarmoff
            // 
            this.lowalarmoff.BackColor = System.Drawing.Color.Transparent;
            this.lowalarmoff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lowalarmoff.Image = WiFi_TH.Properties.Resources.checkoff;
            this.lowalarmoff.Location = new System.Drawing.Point(506, 83);
            this.lowalarmoff.Name = "lowalarmoff";
            this.lowalarmoff.Size = new System.Drawing.Size(18, 18);
            this.lowalarmoff.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.lowalarmoff.TabIndex = 60;
            this.lowalarmoff.TabStop = false;
            this.lowalarmoff.Click += new System.EventHandler(this.lowalarmoff_Click);
            // 
            // lowalarmon
            // 
            this.lowalarmon.BackColor = System.Drawing.Color.Transparent;
            this.lowalarmon.Cursor = System.Windows.Forms.Cursors.Hand;
            this.lowalarmon.Image = WiFi_TH.Properties.Resources.checkon;
            this.lowalarmon.Location = new System.Drawing.Point(467, 83);
            this.lowalarmon.Name = "lowalarmon";
            this.lowalarmon.Size = new System.Drawing.Size(18, 18);
            this.lowalarmon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.lowalarmon.TabIndex = 59;
            this.lowalarmon.TabStop = false;
            this.lowalarmon.Click += new System.EventHandler(this.lowalarmon_Click);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel2.Controls.Add(this.colorSlider2);
            this.panel2.Location = new System.Drawing.Point(407, 194);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(340, 55);
            this.panel2.TabIndex = 53;
            this.panel2.Click += new System.EventHandler(this.sensorset2_Click);
            // 
            // colorSlider2
            // 
            this.colorSlider2.BackColor = System.Drawing.Color.Transparent;
            this.colorSlider2.BarInnerColor = System.Drawing.Color.Transparent;
            this.colorSlider2.BarOuterColor = System.Drawing.Color.Transparent;
            this.colorSlider2.BarPenColor = System.Drawing.Color.Transparent;
            this.colorSlider2.BorderRoundRectSize = new System.Drawing.Size(8, 8);
            this.colorSlider2.DrawFocusRectangle = false;
            this.colorSlider2.ElapsedInnerColor = System.Drawing.Color.Transparent;
            this.colorSlider2.ElapsedOuterColor = System.Drawing.Color.Transparent;
            this.colorSlider2.LargeChange = ((uint)(5u));
            this.colorSlider2.Location = new System.Drawing.Point(7, 34);
            this.colorSlider2.MouseEffects = false;
            this.colorSlider2.Name = "colorSlider2";
            this.colorSlider2.Size = new System.Drawing.Size(327, 17);
            this.colorSlider2.SmallChange = ((uint)(1u));
            this.colorSlider2.TabIndex = 39;
            this.colorSlider2.Text = "colorSlider2";
            this.colorSlider2.ThumbInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(145)))), ((int)(((byte)(0)))));
            this.colorSlider2.ThumbOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(145)))), ((int)(((byte)(0)))));
            this.colorSlider2.ThumbPenColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(145)))), ((int)(((byte)(0)))));
            this.colorSlider2.ThumbRoundRectSize = new System.Drawing.Size(1, 1);
            this.colorSlider2.ThumbSize = 2;
            this.colorSlider2.Value = 60;
            this.colorSlider2.ValueChanged += new System.EventHandler(this.colorSlider2_ValueChanged);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.colorSlider1);
            this.panel1.Location = new System.Drawing.Point(407, 98);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(340, 55);
            this.panel1.TabIndex = 53;
            this.panel1.Click += new System.EventHandler(this.sensorset2_Click);
            // 
            // colorSlider1
            // 
            this.colorSlider1.BackColor = System.Drawing.Color.Transparent;
            this.colorSlider1.BarInnerColor = System.Drawing.Color.Transparent;
            this.colorSlider1.BarOuterColor = System.Drawing.Color.Transparent;
            this.colorSlider1.BarPenColor = System.Drawing.Color.Transparent;
            this.colorSlider1.BorderRoundRectSize = new System.Drawing.Size(8, 8);
            this.colorSlider1.DrawFocusRectangle = false;
            this.colorSlider1.ElapsedInnerColor = System.Drawing.Color.Transparent;
            this.colorSlider1.ElapsedOuterColor = System.Drawing.Color.Transparent;
            this.colorSlider1.LargeChange = ((uint)(5u));
            this.colorSlider1.Location = new System.Drawing.Point(7, 34);
            this.colorSlider1.MouseEffects = false;
            this.colorSlider1.Name = "colorSlider1";
            this.colorSlider1.Size = new System.Drawing.Size(327, 17);
            this.colorSlider1.SmallChange = ((uint)(1u));
            this.colorSlider1.TabIndex = 39;
            this.colorSlider1.Text = "colorSlider1";
            this.colorSlider1.ThumbInnerColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(107)))), ((int)(((byte)(147)))));
            this.colorSlider1.ThumbOuterColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(107)))), ((int)(((byte)(147)))));
            this.colorSlider1.ThumbPenColor = System.Drawing.Color.FromArgb(((int)(((byte)(28)))), ((int)(((byte)(107)))), ((int)(((byte)(147)))));
            this.colorSlider1.ThumbRoundRectSize = new System.Drawing.Size(1, 1);
            this.colorSlider1.ThumbSize = 2;
            this.colorSlider1.Value = 0;
            this.colorSlider1.ValueChanged += new System.EventHandler(this.colorSlider1_ValueChanged);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(66, 84);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(177, 130);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 35;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new System.EventHandler(this.sensorset2_Click);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(61, 253);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(678, 2);
            this.pictureBox1.TabIndex = 34;
            this.pictureBox1.TabStop = false;
            // 
            // label17
            // 
            this.label17.BackColor = System.Drawing.Color.Transparent;
            this.label17.Font = new System.Drawing.Font("Franklin Gothic Medium", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label17.ForeColor = System.Drawing.Color.White;
            this.label17.Location = new System.Drawing.Point(54, 297);
            this.label17.Name = "label17";
            this.label17.Size = new System.Drawing.Size(395, 42);
            this.label17.TabIndex = 91;
            this.label17.Text = "NOTE: If the hold option is selected the alarm icon will remain on the sensor screen until alarm history is cleared manually or via software";
            this.label17.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.ForeColor = System.Drawing.Color.White;
            this.label13.Location = new System.Drawing.Point(62, 275);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(384, 17);
            this.label13.TabIndex = 90;
            this.label13.Text = "The alarm icon will appear on the sensor when the alarm is triggered";
            // 
            // label21
            // 
            this.label21.AutoSize = true;
            this.label21.BackColor = System.Drawing.Color.Transparent;
            this.label21.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label21.ForeColor = System.Drawing.Color.White;
            this.label21.Location = new System.Drawing.Point(492, 368);
            this.label21.Name = "label21";
            this.label21.Size = new System.Drawing.Size(128, 17);
            this.label21.TabIndex = 135;
            this.label21.Text = "Delay alarm trigger by";
            // 
            // delaytext
            // 
            this.delaytext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
            this.delaytext.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.delaytext.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.delaytext.ForeColor = System.Drawing.Color.White;
            this.delaytext.Location = new System.Drawing.Point(629, 368);
            this.delaytext.MaxLength = 2;
            this.delaytext.Name = "delaytext";
            this.delaytext.ReadOnly = true;
            this.delaytext.Size = new System.Drawing.Size(77, 15);
            this.delaytext.TabIndex = 133;
            this.delaytext.Text = "No Delay";
            // 
            // delayDropDown
            // 
            this.delayDropDown.BackColor = System.Drawing.Color.Transparent;
            this.delayDropDown.Image = WiFi_TH.Properties.Resources.dropDownShort1;
            this.delayDropDown.Location = new System.Drawing.Point(626, 367);
            this.delayDropDown.Name = "delayDropDown";
            this.delayDropDown.Size = new System.Drawing.Size(109, 19);
            this.delayDropDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.delayDropDown.TabIndex = 132;
            this.delayDropDown.TabStop = false;
            this.delayDropDown.Click += new System.EventHandler(this.delayDropDown_Click);
            // 
            // label20
            // 
            this.label20.AutoSize = true;
            this.label20.BackColor = System.Drawing.Color.Transparent;
            this.label20.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label20.ForeColor = System.Drawing.Color.White;
            this.label20.Location = new System.Drawing.Point(63, 365);
            this.label20.Name = "label20";
            this.label20.Size = new System.Drawing.Size(159, 17);
            this.label20.TabIndex = 130;
            this.label20.Text = "Filter Out Unwanted Alarms";
            // 
            // label22
            // 
            this.label22.BackColor = System.Drawing.Color.Transparent;
            this.label22.Font = new System.Drawing.Font("Franklin Gothic Medium", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label22.ForeColor = System.Drawing.Color.White;
            this.label22.Location = new System.Drawing.Point(63, 382);
            this.label22.Name = "label22";
            this.label22.Size = new System.Drawing.Size(312, 42);
            this.label22.TabIndex = 131;
            this.label22.Text = "For example, briefly opening the door of a chiller should not cause an alarm, but leaving the door open will!";
            // 
            // delayPanel
            // 
            this.delayPanel.AutoScroll = true;
            this.delayPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
            this.delayPanel.Controls.Add(this.delayLbl_0);
            this.delayPanel.Controls.Add(this.delayLbl_43200);
            this.delayPanel.Controls.Add(this.delayLbl_21600);
            this.delayPanel.Controls.Add(this.delayLbl_3600);
            this.delayPanel.Controls.Add(this.delayLbl_30);
            this.delayPanel.Controls.Add(this.delayLbl_1800);
            this.delayPanel.Controls.Add(this.delayLbl_300);
            this.delayPanel.Controls.Add(this.delayLbl_60);
            this.delayPanel.Controls.Add(this.delayLbl_10);
            this.delayPanel.Location = new System.Drawing.Point(626, 183);
            this.delayPanel.Name = "delayPanel";
            this.delayPanel.Size = new System.Drawing.Size(107, 183);
            this.delayPanel.TabIndex = 134;
            this.delayPanel.Visible = false;
            // 
            // delayLbl_0
            // 
            this.delayLbl_0.Cursor = System.Windows.Forms.Cursors.Hand;
            this.delayLbl_0.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
            this.delayLbl_0.ForeColor = System.Drawing.Color.White;
            this.delayLbl_0.Location = new System.Drawing.Point(3, 3);
            this.delayLbl_0.Name = "delayLbl_0";
            this.delayLbl_0.Size = new System.Drawing.Size(98, 17);
            this.delayLbl_0.TabIndex = 13;
            this.delayLbl_0.Text = "No Delay";
            this.delayLbl_0.Click += new System.EventHandler(this.delayItem_Click);
            // 
            // delayLbl_43200
            // 
            this.delayLbl_43200.Cursor = System.Windows.Forms.Cursors.Hand;
            this.delayLbl_43200.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
            this.delayLbl_43200.ForeColor = System.Drawing.Color.White;
            this.delayLbl_43200.Location = new System.Drawing.Point(2, 162);
            this.delayLbl_43200.Name = "delayLbl_43200";
            this.delayLbl_43200.Size = new System.Drawing.Size(100, 17);
            this.delayLbl_43200.TabIndex = 12;
            this.delayLbl_43200.Text = "12 Hours";
            this.delayLbl_43200.Click += new System.EventHandler(this.delayItem_Click);
            // 
            // delayLbl_21600
            // 
            this.delayLbl_21600.Cursor = System.Windows.Forms.Cursors.Hand;
            this.delayLbl_21600.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
            this.delayLbl_21600.ForeColor = System.Drawing.Color.White;
            this.delayLbl_21600.Location = new System.Drawing.Point(3, 142);
            this.delayLbl_21600.Name = "delayLbl_21600";
            this.delayLbl_21600.Size = new System.Drawing.Size(98, 17);
            this.delayLbl_21600.TabIndex = 11;
            this.delayLbl_21600.Text = "6 Hours";
            this.delayLbl_21600.Click += new System.EventHandler(this.delayItem_Click);
            // 
            // delayLbl_3600
            // 
            this.delayLbl_3600.Cursor = System.Windows.Forms.Cursors.Hand;
            this.delayLbl_3600.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
            this.delayLbl_3600.ForeColor = System.Drawing.Color.White;
            this.delayLbl_3600.Location = new System.Drawing.Point(3, 122);
            this.delayLbl_3600.Name = "delayLbl_3600";
            this.delayLbl_3600.Size = new System.Drawing.Size(98, 17);
            this.delayLbl_3600.TabIndex = 10;
            this.delayLbl_3600.Text = "1 Hour";
            this.delayLbl_3600.Click += new System.EventHandler(this.delayItem_Click);
            // 
            // delayLbl_30
            // 
            this.delayLbl_30.Cursor = System.Windows.Forms.Cursors.Hand;
            this.delayLbl_30.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
            this.delayLbl_30.ForeColor = System.Drawing.Color.White;
            this.delayLbl_30.Location = new System.Drawing.Point(3, 42);
            this.delayLbl_30.Name = "delayLbl_30";
            this.delayLbl_30.Size = new System.Drawing.Size(98, 17);
            this.delayLbl_30.TabIndex = 9;
            this.delayLbl_30.Text = "30 Seconds";
            this.delayLbl_30.Click += new System.EventHandler(this.delayItem_Click);
            // 
            // delayLbl_1800
            // 
            this.delayLbl_1800.Cursor = System.Windows.Forms.Cursors.Hand;
            this.delayLbl_1800.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
            this.delayLbl_1800.ForeColor = System.Drawing.Color.White;
            this.delayLbl_1800.Location = new System.Drawing.Point(2, 102);
            this.delayLbl_1800.Name = "delayLbl_1800";
            this.delayLbl_1800.Size = new System.Drawing.Size(100, 17);
            this.delayLbl_1800.TabIndex = 8;
            this.delayLbl_1800.Text = "30 Minutes";
            this.delayLbl_1800.Click += new System.EventHandler(this.delayItem_Click);
            // 
            // delayLbl_300
            // 
            this.delayLbl_300.Cursor = System.Windows.Forms.Cursors.Hand;
            this.delayLbl_300.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
            this.delayLbl_300.ForeColor = System.Drawing.Color.White;
            this.delayLbl_300.Location = new System.Drawing.Point(3, 82);
            this.delayLbl_300.Name = "delayLbl_300";
            this.delayLbl_300.Size = new System.Drawing.Size(98, 17);
            this.delayLbl_300.TabIndex = 7;
            this.delayLbl_300.Text = "5 Minutes";
            this.delayLbl_300.Click += new System.EventHandler(this.delayItem_Click);
            // 
            // delayLbl_60
            // 
            this.delayLbl_60.Cursor = System.Windows.Forms.Cursors.Hand;
            this.delayLbl_60.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
            this.delayLbl_60.ForeColor = System.Drawing.Color.White;
            this.delayLbl_60.Location = new System.Drawing.Point(3, 62);
            this.delayLbl_60.Name = "delayLbl_60";
            this.delayLbl_60.Size = new System.Drawing.Size(98, 17);
            this.delayLbl_60.TabIndex = 6;
            this.delayLbl_60.Text = "1 Minute";
            this.delayLbl_60.Click += new System.EventHandler(this.delayItem_Click);
            // 
            // delayLbl_10
            // 
            this.delayLbl_10.Cursor = System.Windows.Forms.Cursors.Hand;
            this.delayLbl_10.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
            this.delayLbl_10.ForeColor = System.Drawing.Color.White;
            this.delayLbl_10.Location = new System.Drawing.Point(3, 22);
            this.delayLbl_10.Name = "delayLbl_10";
            this.delayLbl_10.Size = new System.Drawing.Size(98, 17);
            this.delayLbl_10.TabIndex = 5;
            this.delayLbl_10.Text = "10 Seconds";
            this.delayLbl_10.Click += new System.EventHandler(this.delayItem_Click);
            // 
            // nextoff
            // 
            this.nextoff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.nextoff.BackColor = System.Drawing.Color.Transparent;
            this.nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;
            this.nextoff.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.nextoff.Controls.Add(this.nextbutlab);
            this.nextoff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.nextoff.Location = new System.Drawing.Point(692, 443);
            this.nextoff.Name = "nextoff";
            this.nextoff.Size = new System.Drawing.Size(91, 29);
            this.nextoff.TabIndex = 139;
            this.nextoff.Click += new System.EventHandler(this.nextoff_Click);
            // 
            // nextbutlab
            // 
            this.nextbutlab.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.nextbutlab.Cursor = System.Windows.Forms.Cursors.Hand;
            this.nextbutlab.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.25F);
            this.nextbutlab.ForeColor = System.Drawing.Color.White;
            this.nextbutlab.Location = new System.Drawing.Point(0, 0);
            this.nextbutlab.Name = "nextbutlab";
            this.nextbutlab.Size = new System.Drawing.Size(91, 29);
            this.nextbutlab.TabIndex = 0;
            this.nextbutlab.Text = "Next";
            this.nextbutlab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.nextbutlab.Click += new System.EventHandler(this.nextoff_Click);
            // 
            // canceloff
            // 
            this.canceloff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.canceloff.BackColor = System.Drawing.Color.Transparent;
            this.canceloff.BackgroundImage = WiFi_TH.Properties.Resources.new_cancel;
            this.canceloff.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.canceloff.Controls.Add(this.cancelbutlab);
            this.canceloff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.canceloff.Location = new System.Drawing.Point(509, 443);
            this.canceloff.Name = "canceloff";
            this.canceloff.Size = new System.Drawing.Size(91, 29);
            this.canceloff.TabIndex = 137;
            this.canceloff.Click += new System.EventHandler(this.canceloff_Click);
            // 
            // cancelbutlab
            // 
            this.cancelbutlab.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelbutlab.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cancelbutlab.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.25F);
            this.cancelbutlab.ForeColor = System.Drawing.Color.White;
            this.cancelbutlab.Location = new System.Drawing.Point(0, 0);
            this.cancelbutlab.Name = "cancelbutlab";
            this.cancelbutlab.Size = new System.Drawing.Size(91, 29);
            this.cancelbutlab.TabIndex = 0;
            this.cancelbutlab.Text = "Cancel";
            this.cancelbutlab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cancelbutlab.Click += new System.EventHandler(this.canceloff_Click);
            // 
            // backoff
            // 
            this.backoff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.backoff.BackColor = System.Drawing.Color.Transparent;
            this.backoff.BackgroundImage = WiFi_TH.Properties.Resources.new_back;
            this.backoff.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.backoff.Controls.Add(this.backbutlab);
            this.backoff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.backoff.Location = new System.Drawing.Point(601, 443);
            this.backoff.Name = "backoff";
            this.backoff.Size = new System.Drawing.Size(90, 29);
            this.backoff.TabIndex = 138;
            this.backoff.Click += new System.EventHandler(this.backoff_Click);
            // 
            // backbutlab
            // 
            this.backbutlab.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.backbutlab.Cursor = System.Windows.Forms.Cursors.Hand;
            this.backbutlab.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.25F);
            this.backbutlab.ForeColor = System.Drawing.Color.White;
            this.backbutlab.Location = new System.Drawing.Point(0, 0);
            this.backbutlab.Name = "backbutlab";
            this.backbutlab.Size = new System.Drawing.Size(90, 29);
            this.backbutlab.TabIndex = 0;
            this.backbutlab.Text = "Back";
            this.backbutlab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.backbutlab.Click += new System.EventHandler(this.backoff_Click);
            // 
            // sensorset2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(800, 489);
            this.ControlBox = false;
            this.Controls.Add(this.nextoff);
            this.Controls.Add(this.canceloff);
            this.Controls.Add(this.backoff);
            this.Controls.Add(this.delayPanel);
            this.Controls.Add(this.label21);
            this.Controls.Add(this.delaytext);
            this.Controls.Add(this.delayDropDown);
            this.Controls.Add(this.label20);
            this.Controls.Add(this.label22);
            this.Controls.Add(this.lowAlarmScroll);
            this.Controls.Add(this.lowAlarmPanel);
            this.Controls.Add(this.highalarmval);
            this.Controls.Add(this.lowalarmval);
            this.Controls.Add(this.highAlarmScroll);
            this.Controls.Add(this.highAlarmPanel);
            this.Controls.Add(this.highAlarmDropDown);
            this.Controls.Add(this.lowAlarmDropDown);
            this.Controls.Add(this.holddis);
            this.Controls.Add(this.hold);
            this.Controls.Add(this.label14);
            this.Controls.Add(this.label15);
            this.Controls.Add(this.holdoff);
            this.Controls.Add(this.holdon);
            this.Controls.Add(this.label16);
            this.Controls.Add(this.label11);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.highalarmoff);
            this.Controls.Add(this.highalarmon);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.lowalarmoff);
            this.Controls.Add(this.lowalarmon);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label17);
            this.Controls.Add(this.label13);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "sensorset2";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "sensorset2";
            this.Load += new System.EventHandler(this.startpage_Load);
            this.Shown += new System.EventHandler(this.sensorset2_Shown);
            this.Click += new System.EventHandler(this.sensorset2_Click);
            ((System.ComponentModel.ISupportInitialize)(this.highAlarmDropDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowAlarmDropDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.holdoff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.holdon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.highalarmoff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.highalarmon)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowalarmoff)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lowalarmon)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.delayDropDown)).EndInit();
            this.delayPanel.ResumeLayout(false);
            this.nextoff.ResumeLayout(false);
            this.canceloff.ResumeLayout(false);
            this.backoff.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
