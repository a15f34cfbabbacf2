/*
 * Edits the temperature alarm settings of one sensor channel inside a wizard hosted by an outerwin
 * parent. The settings are the low and high alarm values with their on/off state, the probe type,
 * the alarm trigger delay, alarm hold, the audit check and, for two-channel sensors, a channel
 * name. The constructor stores the channel number and hides sections according to Config. The Load
 * handler translates the form, reads that channel's values from globalclass, sets the allowed
 * range LOWESTALARMVAL..HIGHESTALARMVAL from the unit, sensor type and probe, and builds the probe
 * list. Key, text-change and leave handlers keep both alarm texts numeric, inside the range and
 * ending in one decimal digit. Back and Next run saveglobs, which validates the page and writes it
 * into globalclass for channel 1 or 2, then ask the parent to change page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Threading;

namespace WiFi_TH
{
    public partial class sensorset_tc : Form
	{
		/// <summary>
		/// Builds the page for channel channelno. A value of 2 selects the second-channel globals
		/// in the Load handler, and any other value is treated as channel 1. Values are filled in
		/// later by startpage_Load, which reads channelon, so channelon must be stored before the
		/// form loads.
		/// </summary>
		public sensorset_tc( outerwin outr, int channelno )
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

            // UserPaint, AllPaintingInWmPaint and OptimizedDoubleBuffer paint the form in one
            // buffered pass, so the stretched background and the controls over it are drawn
            // together.
            SetStyle(ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer, true);

            m_parent = outr;

            // A new Bitmap is built from the resource image, so the form holds its own background
            // instance.
            BackgroundImage = new Bitmap(Properties.Resources.backgroundbig);
            BackgroundImageLayout = ImageLayout.Stretch;
			
			lowAlarmList = new List<string> ();
            highAlarmList = new List<string>();
			// Swaps the translated generic word "sensor" for the configured sensor name inside the
			// explanatory sentence.
			label13.Text = label13.Text.Replace (Config.getTrans ("misc", "", "sensor"), Config.sensorname);
        	label1.ForeColor = Config.getColour ();
        	probetypeDropDown.Image = Config.getImg ("dropDownShort1");
        	delayDropDown.Image = Config.getImg ("dropDownShort1");
        	chnumber.Image = Config.getImg ("channel1");
			// When Config hides section 10, the alarm captions, delay and hold controls, on/off
			// pictures and divider lines are hidden, and the title becomes the sensor title plus a
			// lowercase translated "Settings". The value boxes themselves are still shown or
			// hidden later by the Load handler.
			if ( Config.hideSection (10))
			{
				label13.Visible = false;
				label17.Visible = false;
				holdon.Visible = false;
				holdoff.Visible = false;

				label15.Visible = false;
				label14.Visible = false;
				label16.Visible = false;

				label9.Visible = false;
				label10.Visible = false;
				label11.Visible = false;
				label12.Visible = false;
				label2.Visible = false;
				label4.Visible = false;
				
				alarmlimittext.Visible = false;
				
				label1.Text = Config.sensortitlename + " " + Config.getTrans ("misc", "", "Settings").ToLower ();
				
				label5.Visible = false;
				label7.Visible = false;
				label8.Visible = false;
				label21.Visible = false;
				delayDropDown.Visible = false;
				delaytext.Visible = false;
				
				pictureBox3.Visible = false;
				pictureBox1.Visible = false;
				lowalarmon.Visible = false;
				lowalarmoff.Visible = false;
				highalarmon.Visible = false;
				highalarmoff.Visible = false;
			}
			
			channelon = channelno;
		}
		
		
		/// <summary>
		/// Replaces control texts with rows from the translation table on globalclass.lanconn. With
		/// no connection it returns and the designer texts stay. A failed query shows the raw error
		/// message and returns. Rows for this form and "misc" rows that have a label are applied in
		/// the order of their parent columns.
		/// </summary>
		private void popTrans()
		{
			if (globalclass.lanconn == null)
			{
				return;
			}
			// Each row names its target control in [label] and up to four container names in
			// [parent1]..[parent4], outermost first, starting from the form's own Controls
			// collection.
			string cmdSel = "select [label],[translation],[parent1],[parent2],[parent3],[parent4],[parent5] from [translation] where ([form] = 'sensorset_tc' or ([form] = 'misc' and label is not null)) order by [parent1],[parent2],[parent3],[parent4],[label]";
			OleDbCommand cmdSelect = new OleDbCommand (cmdSel, globalclass.lanconn);
			cmdSelect.CommandType = CommandType.Text;
			OleDbDataAdapter da = new OleDbDataAdapter ();
			DataSet ds = new DataSet ();
			DataTable dt = new DataTable ();

			da.SelectCommand = cmdSelect;
			try
			{
				da.Fill (ds);
			}
			catch (Exception ex)
			{
				MessageBox.Show (Config.getTrans ("msgbox", "", "An error occured translating the form, the raw error message follows:") + Environment.NewLine + Environment.NewLine + ex.Message, Config.getTrans ("msgboxlabel", "", "Error"));
				ds.Dispose ();
				dt.Dispose ();
				return;
			}
			
			da.Dispose ();
			cmdSelect.Dispose ();
			dt = ds.Tables [0];

			Control ctrl1 = null;
			Control ctrl2 = null;
			Control ctrl3 = null;
			Control ctrl4 = null;
			try
			{
				// Rows with a null translation are skipped. For each parent level present, the
				// next container is looked up by name. ControlCollection's string indexer returns
				// null for an unknown name, so a missing container shows up as a
				// NullReferenceException at the next level, and the catch then skips the row with
				// continue.
				foreach (DataRow dr in dt.Rows)
				{
					ctrl1 = null;
					ctrl2 = null;
					ctrl3 = null;
					ctrl4 = null;
					if (dr ["translation"] != DBNull.Value)
					{
						if (dr ["parent1"] != DBNull.Value)
						{
							try
							{
								ctrl1 = this.Controls [dr ["parent1"].ToString ()];
							}
							catch
							{
								continue;
							}
							if (dr ["parent2"] != DBNull.Value)
							{
								try
								{
									ctrl2 = ctrl1.Controls [dr ["parent2"].ToString ()];
								}
								catch
								{
									continue;
								}
								if (dr ["parent3"] != DBNull.Value)
								{
									try
									{
										ctrl3 = ctrl2.Controls [dr ["parent3"].ToString ()];
									}
									catch
									{
										continue;
									}
									if (dr ["parent4"] != DBNull.Value)
									{
										try
										{
											ctrl4 = ctrl3.Controls [dr ["parent4"].ToString ()];
										}
										catch
										{
											continue;
										}
										try
										{
											// This is the deepest case, with the label four
											// containers down. A failed assignment only logs to
											// the console and moves on to the next row.
											ctrl4.Controls [dr ["label"].ToString ()].Text = dr ["translation"].ToString ();
										}
										catch
										{
											Console.WriteLine ("Unable to set translation to " + dr ["translation"].ToString () + " for label " + dr ["label"].ToString ());
										}
									}
									else
									{
										try
										{
											ctrl3.Controls [dr ["label"].ToString ()].Text = dr ["translation"].ToString ();
										}
										catch
										{
											Console.WriteLine ("Unable to set translation to " + dr ["translation"].ToString () + " for label " + dr ["label"].ToString ());
										}
									}
								}
								else
								{
									try
									{
										ctrl2.Controls [dr ["label"].ToString ()].Text = dr ["translation"].ToString ();
									}
									catch
									{
										Console.WriteLine ("Unable to set translation to " + dr ["translation"].ToString () + " for label " + dr ["label"].ToString ());
									}
								}
							}
							else
							{
								try
								{
									ctrl1.Controls [dr ["label"].ToString ()].Text = dr ["translation"].ToString ();
								}
								catch
								{
									Console.WriteLine ("Unable to set translation to " + dr ["translation"].ToString () + " for label " + dr ["label"].ToString ());
								}
							}
						}
						else
						{
							try
							{
								// With no parent, the label is a direct child of the form, for
								// example label5.
								this.Controls [dr ["label"].ToString ()].Text = dr ["translation"].ToString ();
							}
							catch
							{
								Console.WriteLine ("Unable to set translation to " + dr ["translation"].ToString () + " for label " + dr ["label"].ToString ());
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// An error outside the per-row catches stops the remaining rows but does not stop
				// the form from loading.
				Console.WriteLine ("Overall translation catch error:" + ex.Message);
			}

			//french translation widths
			if (globalclass.isFrench)
			{
				// French captions are AutoSize and change width, so each caption is moved to end 5
				// px left of the control it labels. For example, lowalarmon at Left 469 with an 80
				// px caption gives Left 469 - 80 - 5 = 384.
				label2.Left = lowalarmon.Left - label2.Width - 5;
				label4.Left = highalarmon.Left - label4.Width - 5;
				label22.Left = probetypeDropDown.Left - label22.Width - 5;
				label21.Left = delayDropDown.Left - label21.Width - 5;
				label16.Left = holdon.Left - label16.Width - 5;
				label20.Left = auditon.Left - label20.Width - 5;
			}
		}
		
		/// <summary>
		/// Runs once before the form is first shown, and the order matters. Translation comes first
		/// so the delay texts and the limit sentence use translated words. Then come the default
		/// range by unit, the channel's stored values and the probe-specific range. The Leave
		/// handlers run last and clamp the loaded values into the final range.
		/// </summary>
		private void startpage_Load(object sender, EventArgs e)
		{
			popTrans ();
			// A tempunit of 0 selects Fahrenheit and any other value Celsius. These are default
			// limits, replaced below when the sensor type or probe has its own range.
			if (globalclass.tempunit == 0)
			{
				LOWESTALARMVAL = -4;
				HIGHESTALARMVAL = 158;
				tempUnit = "°F";
			}
			else
			{
				LOWESTALARMVAL = -20;
				HIGHESTALARMVAL = 70;
				tempUnit = "°C";
			}
			tempunit1.Text = tempUnit;
			tempunit2.Text = tempUnit;

			// Dual thermocouple types also offer Disabled in the designer probe list, so one
			// channel can be turned off.
			if (globalclass.sensortype.ToLower ().Contains ("dtc"))
			{
				probetype_dis.Visible = true;
			}

			// The fields were initialised from the channel 1 globals when the form was created.
			// For channel 2 they are replaced here with the second set, and the channel name comes
			// from the matching global.
			if (channelon == 2)
			{
				tminalarm = globalclass.tempminalarm2;
				tminalarmval = globalclass.tempmin2;
				tmaxalarm = globalclass.tempmaxalarm2;
				tmaxalarmval = globalclass.tempmax2;
				alarmdel = globalclass.alarmdelay2;
				probe = globalclass.probetype2;
				alhold = globalclass.tempalarmhold2;
				chname.Text = globalclass.channel2name;
			}
			else
			{
				chname.Text = globalclass.channel1name;
			}
			
			// A tminalarm of 1 means the low alarm is on, so the value box, its unit label and its
			// drop-down frame become visible. Both branches load the text, so a disabled alarm
			// still keeps its stored value for saving.
			if (tminalarm == 1)
			{
				lowalarmon.Image = Config.getImg ("checkon");
				lowalarmoff.Image = Config.getImg ("checkoff");
				lowalarmval.Enabled = true;
				lowalarmval.Visible = true;
				
				tempunit1.Visible = true;
				lowAlarmDropDown.Visible = true;
				// The value is rounded to one decimal and "," is replaced by ".", so the box holds
				// invariant text whatever the culture. For example, 3.14 becomes "3.1", and a
				// whole 5 gives "5", which gets ".0" appended below.
				lowalarmval.Text = Math.Round (tminalarmval, 1).ToString ().Replace (",", ".");
				
				// ignoreme makes lowalarmval_TextChanged skip its clamp while ".0" is appended to
				// a whole number.
				ignoreme = true;
				if (lowalarmval.Text.IndexOf ('.') < 0)
				{
					lowalarmval.Text = lowalarmval.Text + ".0";
				}
				ignoreme = false;
			}
			else
			{
				lowalarmoff.Image = Config.getImg ("checkon");
				lowalarmon.Image = Config.getImg ("checkoff");
				lowalarmval.Enabled = false;
				lowalarmval.Visible = false;
				tempunit1.Visible = false;
				lowAlarmDropDown.Visible = false;
				lowalarmval.Text = Math.Round (tminalarmval, 1).ToString ().Replace (",", ".");
				
				ignoreme = true;
				if (lowalarmval.Text.IndexOf ('.') < 0)
				{
					lowalarmval.Text = lowalarmval.Text + ".0";
				}
				ignoreme = false;
			}
			
			// Same pattern for the high alarm, using tempunit2 and highAlarmDropDown.
			if (tmaxalarm == 1)
			{
				highalarmon.Image = Config.getImg ("checkon");
				highalarmoff.Image = Config.getImg ("checkoff");
				highalarmval.Enabled = true;
				highalarmval.Visible = true;
				
				tempunit2.Visible = true;
				highAlarmDropDown.Visible = true;
				highalarmval.Text = Math.Round (tmaxalarmval, 1).ToString ().Replace (",", ".");
				
				ignoreme = true;
				if (highalarmval.Text.IndexOf ('.') < 0)
				{
					highalarmval.Text = highalarmval.Text + ".0";
				}
				ignoreme = false;
			}
			else
			{
				highalarmoff.Image = Config.getImg ("checkon");
				highalarmon.Image = Config.getImg ("checkoff");
				highalarmval.Enabled = false;
				highalarmval.Visible = false;
				tempunit2.Visible = false;
				highAlarmDropDown.Visible = false;
				highalarmval.Text = Math.Round (tmaxalarmval, 1).ToString ().Replace (",", ".");
				
				ignoreme = true;
				if (highalarmval.Text.IndexOf ('.') < 0)
				{
					highalarmval.Text = highalarmval.Text + ".0";
				}
				ignoreme = false;
			}
			
			// This case covers thermocouple types, where the sensor type contains upper-case "TC".
			// Probe codes 1 to 4 map to K, J, N and T, each with its own range in the current
			// unit. Any other code shows Disabled, turns both alarms off and locks their on/off
			// pictures.
			if (globalclass.sensortype.Contains ("TC"))
			{
				if (probe == 1)
				{
					probetype.Text = "K";
					if (globalclass.tempunit == 0)
					{
						LOWESTALARMVAL = -292;
						HIGHESTALARMVAL = 2372;
					}
					else
					{
						LOWESTALARMVAL = -180;
						HIGHESTALARMVAL = 1300;
					}
				}
				else if (probe == 2)
				{
					probetype.Text = "J";
					if (globalclass.tempunit == 0)
					{
						LOWESTALARMVAL = -292;
						HIGHESTALARMVAL = 1472;
					}
					else
					{
						LOWESTALARMVAL = -180;
						HIGHESTALARMVAL = 800;
					}
				}
				else if (probe == 3)
				{
					probetype.Text = "N";
					if (globalclass.tempunit == 0)
					{
						LOWESTALARMVAL = -454;
						HIGHESTALARMVAL = 2372;
					}
					else
					{
						LOWESTALARMVAL = -270;
						HIGHESTALARMVAL = 1300;
					}
				}
				else if (probe == 4)
				{
					probetype.Text = "T";
					if (globalclass.tempunit == 0)
					{
						LOWESTALARMVAL = -418;
						HIGHESTALARMVAL = 752;
					}
					else
					{
						LOWESTALARMVAL = -250;
						HIGHESTALARMVAL = 400;
					}
				}
				else
				{
					probetype.Text = "Disabled";
					if (globalclass.tempunit == 0)
					{
						LOWESTALARMVAL = -454;
						HIGHESTALARMVAL = 2372;
					}
					else
					{
						LOWESTALARMVAL = -270;
						HIGHESTALARMVAL = 1300;
					}
					// Null sender and args are passed to reuse the click handlers' hide logic,
					// since those handlers do not read their arguments. Disabling the pictures
					// afterwards stops the user from turning an alarm back on for a disabled
					// probe.
					lowalarmoff_Click (null, null);
					highalarmoff_Click (null, null);
					lowalarmoff.Enabled = false;
					highalarmoff.Enabled = false;
					lowalarmon.Enabled = false;
					highalarmon.Enabled = false;
					alarmlimittext.Visible = false;
				}
			}
			else
			{
				// For other types, probe codes index letters, so 1 shows "A" and 2 shows "B",
				// while code 0 gives the empty first entry. The code must lie within 0..26 for
				// this lookup.
				probetype.Text = letters [probe];
				if (globalclass.tempunit == 0)
				{
					// These probe sensors allow -40..125 in Celsius and -40..257 in Fahrenheit.
					LOWESTALARMVAL = -40;
					HIGHESTALARMVAL = 257;
				}
				else
				{
					LOWESTALARMVAL = -40;
					HIGHESTALARMVAL = 125;
				}
				
				// Builds one row per probe in tp_probeTypePanel, 20 px apart and named by index.
				// For example, noprobes 3 gives A at top 0, B at 20 and C at 40, and the Disabled
				// row goes at 60.
				int topPos = 0;
				for (int i = 1; i <= globalclass.noprobes; i++)
				{
					string value = letters [i];
					createPanelForAlarmItem (i, topPos, value, "tp_ProbeTypePnl_", "tp_ProbeTypeLabel_", tp_probeTypePanel);
					if (probe == i)
					{
						probetype.Text = value;
					}
					topPos = topPos + 20;
				}
				probetype.SelectionStart = 0;
				
				// The scroll bar range comes from the designer probeTypePanel's display height
				// minus 50. Its position comes from that panel's scroll offset, made positive
				// because AutoScrollPosition.Y is zero or negative.
				probeTypeScrollBar.Minimum = 0;
				probeTypeScrollBar.Maximum = probeTypePanel.DisplayRectangle.Height - 50;
				probeTypeScrollBar.Value = Math.Abs (probeTypePanel.AutoScrollPosition.Y);

				//Disabled
				createPanelForAlarmItem (-100, topPos, "Disabled", "tp_ProbeTypePnl_", "tp_ProbeTypeLabel_", tp_probeTypePanel);

				//Custom
				if (probe == 255)
				{
					// A Custom row with index 255 is added to probeTypePanel at the same top as
					// Disabled. probeTypeItem_Click maps 255 back to the text Custom.
					createPanelForAlarmItem (255, topPos, "Custom", "tp_ProbeTypePnl_", "tp_ProbeTypeLabel_", probeTypePanel);
					probetype.Text = "Custom";
				}
			}
			
			// Builds the limit sentence from the final range, for example "... between -40°C and
			// 125°C". probeTypeItem_Click rebuilds it when the probe changes.
			alarmlimittext.Text = Config.getTrans ("misc", "", "Alarm values must be between") + " " + LOWESTALARMVAL.ToString () + tempunit1.Text + " " + Config.getTrans ("misc", "", "and") + " " + HIGHESTALARMVAL.ToString () + tempunit1.Text;
			
			// Running the Leave handlers now fills empty or invalid boxes and clamps the loaded
			// values into the range just chosen. An empty low box becomes LOWESTALARMVAL and an
			// empty high box becomes HIGHESTALARMVAL.
			lowalarmval_Leave (null, null);
			highalarmval_Leave (null, null);


            // The audit setting is only shown and saved on the channel 1 page. Channel 2 hides its
            // controls, and saveglobs leaves globalclass.audit untouched there.
            if (channelon == 1)
            {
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
            }
            else
            {
                audit.Visible = false;
                auditdis.Visible = false;
                auditon.Visible = false;
                auditoff.Visible = false;
                label18.Visible = false;
                label19.Visible = false;
                label20.Visible = false;
                label3.Visible = false;
                label6.Visible = false;
            }
			
			// Maps the stored delay in seconds to its translated label. saveglobs compares
			// delaytext against the same getTrans keys to turn the text back into seconds, so both
			// lists must stay in step. An unlisted value leaves whatever text the box already
			// holds.
			if (alarmdel == 0)
			{
				delaytext.Text = Config.getTrans ("sensorset", "", "No Delay");
			}
			else if (alarmdel == 10)
			{
				delaytext.Text = Config.getTrans ("sensorset", "", "10 Seconds");
			}
			else if (alarmdel == 30)
			{
				delaytext.Text = Config.getTrans ("sensorset", "", "30 Seconds");
			}
			else if (alarmdel == 60)
			{
				delaytext.Text = Config.getTrans ("sensorset", "", "1 Minute");
			}
			else if (alarmdel == 300)
			{
				delaytext.Text = Config.getTrans ("sensorset", "", "5 Minutes");
			}
			else if (alarmdel == 1800)
			{
				delaytext.Text = Config.getTrans ("sensorset", "", "30 Minutes");
			}
			else if (alarmdel == 3600)
			{
				delaytext.Text = Config.getTrans ("sensorset", "", "1 Hour");
			}
			else if (alarmdel == 21600)
			{
				delaytext.Text = Config.getTrans ("sensorset", "", "6 Hours");
			}
			else if (alarmdel == 43200 || alarmdel == 42300)
			{
				delaytext.Text = Config.getTrans ("sensorset", "", "12 Hours");
			}
			
			if (dontupdate)
			{
				lowalarmval_Leave (null, null);
				dontupdate = true;
				highalarmval_Leave (null, null);
				dontupdate = false;
			}

            // When Config hides section 5, this channel's hold flag is forced to 0 in globalclass
            // before it is shown. The hidden hold checkbox mirrors the choice for saveglobs.
            if (channelon == 1)
            {
                if (Config.hideSection(5))
                {
                    globalclass.tempalarmhold = 0;
                }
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
            }
            else
            {
                if (Config.hideSection(5))
                {
                    globalclass.tempalarmhold2 = 0;
                }
                if (globalclass.tempalarmhold2 == 1)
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
            }
			// The channel header (number, name box and line) only appears for the two-channel
			// types tested here. chname.Visible then decides whether saveglobs validates and saves
			// a name.
			if (globalclass.sensortype != "EL-WiFi-DTC" && !globalclass.sensortype.Contains ("DTP"))
			{
				chlabel.Visible = false;
				chline.Visible = false;
				chnumber.Visible = false;
				chnamelab.Visible = false;
				chname.Visible = false;
				chnamebg.Visible = false;
			}
			else
			{
				if (channelon == 2)
					chnumber.Image = Config.getImg ("channel2");
			}
            // checkhold runs last, so the hold controls match the final visibility of both alarm
            // boxes.
            checkhold();
		}
		
		/// <summary>
		/// Builds a 91x22 dark row holding a white label and adds it to panel, naming the row
		/// panelName+i and the label labelName+i. Clicks go to delayItem_Click only when panelName
		/// is "delayPnl_". That handler reads the number after the first '_' of the sender's name,
		/// so i must be the delay in seconds for such rows.
		/// </summary>
		private void createPanelForItem (int i, int toppos, string itemText, string panelName, string labelName, Panel panel)
		{
			Panel templatePanel = new Panel ();
			templatePanel.Width = 91;
			templatePanel.Height = 22;
			templatePanel.BackColor = Color.FromArgb (35, 31, 32);
			templatePanel.Left = 2;
			templatePanel.Top = toppos;
			templatePanel.Name = panelName + i.ToString ();
			
			Label templateLabel = new Label ();
			templateLabel.Text = itemText;
			Font font = new System.Drawing.Font ("Franklin Gothic Medium", 10);
			templateLabel.Font = font;
			templateLabel.ForeColor = Color.White;
			templateLabel.AutoSize = true;
			templateLabel.Top = 5;
			templateLabel.Left = 2;
			templateLabel.Name = labelName + i.ToString ();
			if (panelName.Equals ("delayPnl_"))
			{
				templateLabel.Click += new EventHandler (delayItem_Click);
				templatePanel.Click += new EventHandler (delayItem_Click);
			}
			
			templatePanel.Controls.Add (templateLabel);
			panel.Controls.Add (templatePanel);
		}

		/// <summary>
		/// Builds a 60x20 row with a label for a drop-down list. Probe-type rows, with the prefix
		/// "tp_ProbeTypePnl_", are named by index i, so probeTypeItem_Click can read the number
		/// from the third '_' part. Other rows are named by valueText, so the alarm item handlers
		/// can parse the value from the second part, for example "lowAlarmPnl_-2.5".
		/// </summary>
		private void createPanelForAlarmItem (int i, int toppos, string valueText, string panelName, string labelName, Panel panel)
		{
			Panel templatePanel = new Panel ();
			templatePanel.Width = 60;
			templatePanel.Height = 20;
			templatePanel.BackColor = Color.FromArgb (35, 31, 32);
			templatePanel.Left = 0;
			templatePanel.Top = toppos;
			if (panelName.Equals ("tp_ProbeTypePnl_"))
			{
				templatePanel.Name = panelName + i.ToString ();
			}
			else
			{
				templatePanel.Name = panelName + valueText;
			}

			Label templateLabel = new Label ();
			templateLabel.Text = valueText;
			Font font = new System.Drawing.Font ("Franklin Gothic Medium", 10);
			templateLabel.Font = font;
			templateLabel.ForeColor = Color.White;
			templateLabel.AutoSize = true;
			templateLabel.Top = 5;
			templateLabel.Left = 2;
			if (panelName.Equals ("tp_ProbeTypePnl_"))
			{
				templateLabel.Name = labelName + i.ToString ();
			}
			else
			{
				templateLabel.Name = labelName + valueText;
			}
			// The prefix also chooses the click handler. The row and its label share the handler,
			// so a click anywhere on the row counts. A prefix not listed here gets no handler.
			if (panelName.Equals ("lowAlarmPnl_"))
			{
				templateLabel.Click += new EventHandler (lowAlarmItem_Click);
				templatePanel.Click += new EventHandler (lowAlarmItem_Click);
			}
			else if (panelName.Equals ("highAlarmPnl_"))
			{
				templateLabel.Click += new EventHandler (highAlarmItem_Click);
				templatePanel.Click += new EventHandler (highAlarmItem_Click);
			}
			else if (panelName.Equals ("tp_ProbeTypePnl_")|| panelName.Equals ("ProbeTypePnl_"))
			{
				templateLabel.Click += new EventHandler (probeTypeItem_Click);
				templatePanel.Click += new EventHandler (probeTypeItem_Click);
			}
			
			templatePanel.Controls.Add (templateLabel);
			panel.Controls.Add (templatePanel);
		}
		
		/// <summary>
		/// Puts the value encoded in the clicked row's name into lowalarmval. The sender is cast to
		/// Panel first, and for a Label sender that cast throws, so the catch retries as Label. '.'
		/// is swapped for globalclass.checknum before Convert.ToSingle, which parses with the
		/// current culture, and the result is written back in '.' form. If both attempts fail, the
		/// box gets "-20".
		/// </summary>
		private void lowAlarmItem_Click (object sender, EventArgs e)
		{
			float tmpVal = -20;
			try
			{
				tmpVal = Convert.ToSingle (((Panel)sender).Name.Split ('_')[1].Replace (".", globalclass.checknum));
			}
			catch
			{
				try
				{
					tmpVal = Convert.ToSingle (((Label)sender).Name.Split ('_')[1].Replace (".", globalclass.checknum));
				}
				catch
				{
				}
			}
			lowalarmval.Text = tmpVal.ToString ().Replace (",", ".");
		}
		
        /// <summary>
        /// Reads the delay in seconds from the clicked name, so delayLbl_300 gives 300, and copies
        /// the text of the label delayLbl_300 into delaytext, so translated texts carry over.
        /// delayLbl_0 gives 0, which passes the &gt; -20 test and shows No Delay. If neither cast
        /// nor parse works, tmpVal stays -20 and the translated 10-second text is used. The list is
        /// then closed.
        /// </summary>
        private void delayItem_Click(object sender, EventArgs e)
        {
            float tmpVal = -20;
			try
			{
				tmpVal = Convert.ToSingle (((Panel)sender).Name.Split ('_')[1].Replace (".", globalclass.checknum));
			}
			catch
			{
				try
				{
					tmpVal = Convert.ToSingle (((Label)sender).Name.Split ('_')[1].Replace (".", globalclass.checknum));
				}
				catch
				{
				}
			}
			if (tmpVal > -20)
			{
				delaytext.Text = delayPanel.Controls ["delayLbl_" + tmpVal.ToString ()].Text;
			}
			else
			{
				delaytext.Text = Config.getTrans ("sensorset_tc", "", "10 Seconds");
			}
			delayPanel.Visible = false;
        }
		
		/// <summary>
		/// Same decoding as lowAlarmItem_Click, writing to highalarmval.
		/// </summary>
		private void highAlarmItem_Click (object sender, EventArgs e)
		{
			float tmpVal = -20;
			try
			{
				tmpVal = Convert.ToSingle (((Panel)sender).Name.Split ('_')[1].Replace (".", globalclass.checknum));
			}
			catch
			{
				try
				{
					tmpVal = Convert.ToSingle (((Label)sender).Name.Split ('_')[1].Replace (".", globalclass.checknum));
				}
				catch
				{
				}
			}
			highalarmval.Text = tmpVal.ToString ().Replace (",", ".");
		}
		
		/// <summary>
		/// Handles a pick from either probe list and re-derives the alarm range, with three cases
		/// by sensor type. The first tested type copies the name part after the first '_' as the
		/// probe text. DTP types read an index from the third '_' part of names built by
		/// createPanelForAlarmItem. Every other type reads the designer label names
		/// probetype_1..probetype_4, probetype_0 and probetype_dis.
		/// </summary>
		private void probeTypeItem_Click (object sender, EventArgs e)
		{
			if (globalclass.sensortype.ToLower ().Equals ("el-wifi-tp+"))
			{
				string tmpVal = "";
                
				try
				{
					tmpVal = ((Panel)sender).Name.Split ('_')[1];
				}
				catch
				{
					try
					{
						tmpVal = ((Label)sender).Name.Split ('_')[1];
					}
					catch
					{
					}
				}

				probetype.Text = tmpVal;
			}
			else
			{
				if (globalclass.sensortype.ToLower ().Contains ("dtp"))
				{
					// The name tp_ProbeTypePnl_3 splits into tp, ProbeTypePnl and 3, so part [2]
					// is the index. The Disabled row uses -100 and falls to the else branch, 255
					// is Custom, and smaller positive values index letters.
					int tmpVal = -20;
					try
					{
						tmpVal = Convert.ToInt32 (((Panel)sender).Name.Split ('_')[2]);
					}
					catch
					{
						try
						{
							tmpVal = Convert.ToInt32 (((Label)sender).Name.Split ('_')[2]);
						}
						catch
						{
						}
					}

                    // All alarm toggles are re-enabled first, so switching away from Disabled
                    // unlocks them, and the Disabled branch locks them again.
                    lowalarmoff.Enabled = true;
                    highalarmoff.Enabled = true;
                    lowalarmon.Enabled = true;
                    highalarmon.Enabled = true;
                    alarmlimittext.Visible = true;

					if (tmpVal > 0 && tmpVal < 255)
					{
						probetype.Text = letters [tmpVal];
					}
                    else if (tmpVal == 255)
                    {
                        probetype.Text = "Custom";
                    }
					else
					{
						probetype.Text = "Disabled";
                        lowalarmoff_Click(null, null);
                        highalarmoff_Click(null, null);
                        lowalarmoff.Enabled = false;
                        highalarmoff.Enabled = false;
                        lowalarmon.Enabled = false;
                        highalarmon.Enabled = false;
                        alarmlimittext.Visible = false;
					}

					// DTP types keep the range set at load time, so only the sentence and the
					// Leave clamps are refreshed.
					alarmlimittext.Text = Config.getTrans ("misc", "", "Alarm values must be between") + " " + LOWESTALARMVAL.ToString () + tempunit1.Text + " " + Config.getTrans ("misc", "", "and") + " " + HIGHESTALARMVAL.ToString () + tempunit1.Text;
					
					highalarmval_Leave (null, null);
					lowalarmval_Leave (null, null);

					tp_probeTypePanel.Visible = false;

					return;
				}

				// In the thermocouple list, "probetype_dis" splits to "dis" and counts as code 0,
				// like probetype_0. The other names give their digit.
				int tmpVal1 = -20;
				try
				{
					string[] sNames = ((Panel)sender).Name.Split ('_');
					if (sNames [1] == "dis")
					{
						tmpVal1 = 0;
					}
					else
					{
						tmpVal1 = Convert.ToInt32 (sNames [1]);
					}
				}
				catch
				{
					try
					{
						string[] sNames = ((Label)sender).Name.Split ('_');
						if (sNames [1] == "dis")
						{
							tmpVal1 = 0;
						}
						else
						{
							tmpVal1 = Convert.ToInt32 (sNames [1]);
						}
					}
					catch
					{
					}
				}

                lowalarmoff.Enabled = true;
                highalarmoff.Enabled = true;
                lowalarmon.Enabled = true;
                highalarmon.Enabled = true;
                alarmlimittext.Visible = true;

                // These ranges match those set by startpage_Load for the same probe, so the limits
                // are the same whether a probe is loaded or picked.
                if (tmpVal1 == 1)
                {
                    probetype.Text = "K";
                    if (globalclass.tempunit == 0)
                    {
                        LOWESTALARMVAL = -292;
                        HIGHESTALARMVAL = 2372;
                    }
                    else
                    {
                        LOWESTALARMVAL = -180;
                        HIGHESTALARMVAL = 1300;
                    }
                }
				else if (tmpVal1 == 2)
                {
                    probetype.Text = "J";
                    if (globalclass.tempunit == 0)
                    {
                        LOWESTALARMVAL = -292;
                        HIGHESTALARMVAL = 1472;
                    }
                    else
                    {
                        LOWESTALARMVAL = -180;
                        HIGHESTALARMVAL = 800;
                    }
                }
				else if (tmpVal1 == 3)
                {
                    probetype.Text = "N";
                    if (globalclass.tempunit == 0)
                    {
						LOWESTALARMVAL = -454;
						HIGHESTALARMVAL = 2372;
                    }
                    else
                    {
                        LOWESTALARMVAL = -270;
                        HIGHESTALARMVAL = 1300;
                    }
                }
				else if (tmpVal1 == 4)
                {
                    probetype.Text = "T";
                    if (globalclass.tempunit == 0)
                    {
                        LOWESTALARMVAL = -418;
                        HIGHESTALARMVAL = 752;
                    }
                    else
                    {
                        LOWESTALARMVAL = -250;
                        HIGHESTALARMVAL = 400;
                    }
                }
                else
                {
					// Choosing Disabled sets the range to 0..0 and turns both alarms off.
					// saveglobs only checks visible boxes, so this range does not block saving.
					// The Leave calls below clamp both hidden texts to "0.0", and that is what
					// gets stored.
					probetype.Text = "Disabled";
                    if (globalclass.tempunit == 0)
                    {
						LOWESTALARMVAL = 0;
						HIGHESTALARMVAL = 0;
                    }
                    else
                    {
						LOWESTALARMVAL = 0;
						HIGHESTALARMVAL = 0;
                    }
                    lowalarmoff_Click(null, null);
                    highalarmoff_Click(null, null);
                    lowalarmoff.Enabled = false;
                    highalarmoff.Enabled = false;
                    lowalarmon.Enabled = false;
                    highalarmon.Enabled = false;
                    alarmlimittext.Visible = false;
                }
                alarmlimittext.Text = Config.getTrans("misc", "", "Alarm values must be between") + " " + LOWESTALARMVAL.ToString() + tempunit1.Text + " " + Config.getTrans("misc", "", "and") + " " + HIGHESTALARMVAL.ToString() + tempunit1.Text;
                // Both Leave handlers re-clamp the current texts to the new range. For example, a
                // high value of "1300.0" becomes "400.0" after switching from K to T in Celsius.
                highalarmval_Leave(null, null);
                lowalarmval_Leave(null, null);

                probeTypePanel.Visible = false;
			}
			// Hides the designer list on every path that reaches here; the DTP branch returned
			// earlier after hiding its own list.
			probeTypePanel.Visible = false;
		}
		
		/// <summary>
		/// Maps a list index to a half-degree step starting at -21 using i / 2 - 21. So 0 gives
		/// "-21", 1 gives "-20.5" and 43 gives "0.5". The float division keeps the half steps, and
		/// "," is replaced so the text stays invariant.
		/// </summary>
		private string convertItemNumToVal (int i)
		{
			return (((float)i / 2 - 21)).ToString ().Replace (",", ".");
		}

		/// <summary>
		/// Closes any open list, then saves through saveglobs, and invalid input keeps the user on
		/// the page after saveglobs' message. The pressed image is painted with Refresh and held
		/// for 200 ms on the UI thread. Then the parent hides this channel's page.
		/// </summary>
		private void backoff_Click(object sender, EventArgs e)
		{
			sensorset_Click(null, null);
			if (!saveglobs())
			{
				return;
			}
            
            backoff.BackgroundImage = Properties.Resources.new_back_on;
            this.Refresh();
            Thread.Sleep(200);

			if (channelon == 2)
			{
				m_parent.hidesensorset2 ();
			}
			else
			{
				m_parent.hidesensorset ();
			}
		}

		/// <summary>
		/// Cancel does not save. A FormFreezer is stored on the parent before cancelit is asked,
		/// and when cancelit returns false the normal button image is put back.
		/// </summary>
		private void canceloff_Click(object sender, EventArgs e)
		{
			sensorset_Click(null, null);
            
            canceloff.BackgroundImage = Properties.Resources.new_cancel_on;
            this.Refresh();
            Thread.Sleep(200);

			m_parent.ff = new FormFreezer (this, m_parent, true);
			if (!m_parent.cancelit())
			{
				canceloff.BackgroundImage = Properties.Resources.new_cancel;
			}
		}

		/// <summary>
		/// Saves first, then shows a wait cursor and the pressed image. This form's sensorset_Shown
		/// unfreezes and clears m_parent.ff and resets the parent cursor when the form appears. The
		/// two exact dual-channel type strings go from channel 1 to the channel 2 page and from
		/// channel 2 to the success page, and all other types go straight to success.
		/// </summary>
		private void nextoff_Click(object sender, EventArgs e)
		{
			sensorset_Click(null, null);
			if (!saveglobs())
			{
				return;
			}
			
			m_parent.Cursor = Cursors.WaitCursor;
            
            nextoff.BackgroundImage = Properties.Resources.new_next_on;
            this.Refresh();
            Thread.Sleep(200);

			m_parent.ff = new FormFreezer (this, m_parent, true);
			if (globalclass.sensortype == "EL-WiFi-DTC" || globalclass.sensortype == "EL-WiFi-DTP+")
			{
				if (channelon == 1)
				{
					m_parent.showsensorset2 ();
				}
				else
				{
					m_parent.showsuccess ();
				}
			}
			else
			{
				m_parent.showsuccess ();
			}
            nextoff.BackgroundImage = Properties.Resources.new_next;
		}

		/// <summary>
		/// Shows and enables the low value box with its unit and frame. saveglobs stores Enabled as
		/// tempminalarm, and Visible decides whether the box is validated. checkhold then
		/// re-enables the hold option if it was greyed.
		/// </summary>
		private void lowalarmon_Click(object sender, EventArgs e)
		{
			sensorset_Click(null, null);
			lowalarmon.Image = Config.getImg ("checkon");
			lowalarmoff.Image = Config.getImg ("checkoff");
			lowalarmval.Enabled = true;
			lowalarmval.Visible = true;
			lowAlarmDropDown.Visible = true;
			
			tempunit1.Visible = true;
            checkhold();
		}

		/// <summary>
		/// Hides and disables the low box. The text is kept and still saved as tempmin, with the
		/// alarm flag set to 0. This handler is also called with null arguments from load and from
		/// probe selection.
		/// </summary>
		private void lowalarmoff_Click(object sender, EventArgs e)
		{
			sensorset_Click(null, null);
			lowalarmoff.Image = Config.getImg ("checkon");
			lowalarmon.Image = Config.getImg ("checkoff");
			lowalarmval.Enabled = false;
			lowalarmval.Visible = false;
			lowAlarmDropDown.Visible = false;
			
			tempunit1.Visible = false;
            checkhold();
		}

		/// <summary>
		/// Mirror of lowalarmon_Click for the high alarm box, tempunit2 and highAlarmDropDown.
		/// </summary>
		private void highalarmon_Click(object sender, EventArgs e)
		{
			sensorset_Click(null, null);
			highalarmon.Image = Config.getImg ("checkon");
			highalarmoff.Image = Config.getImg ("checkoff");
			highalarmval.Enabled = true;
			highalarmval.Visible = true;
			highAlarmDropDown.Visible = true;
			
			tempunit2.Visible = true;
            checkhold();
		}

		/// <summary>
		/// Mirror of lowalarmoff_Click for the high alarm, so tmaxalarm becomes 0 on save while the
		/// text is kept.
		/// </summary>
		private void highalarmoff_Click(object sender, EventArgs e)
		{
			sensorset_Click(null, null);
			highalarmoff.Image = Config.getImg ("checkon");
			highalarmon.Image = Config.getImg ("checkoff");
			highalarmval.Enabled = false;
			highalarmval.Visible = false;
			highAlarmDropDown.Visible = false;
			
			tempunit2.Visible = false;
            checkhold();
		}

        /// <summary>
        /// Keeps the hold option consistent with the alarms. With both value boxes hidden, hold is
        /// forced off and drawn with greyed images, holddis marks that state, and the caption turns
        /// silver. Once a box is visible again and holddis was set, hold is drawn as off in white.
        /// hold itself stays unchecked, so the user must pick On again.
        /// </summary>
        private void checkhold()
        {
            if (!highalarmval.Visible && !lowalarmval.Visible)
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
		/// Clamps while typing, for sensor types without '+'. For example, with the range -20..70,
		/// typing 8 then 0 gives "80", which is replaced by "70". A lone "-" fails to parse and is
		/// left for the next key. Setting Text here raises TextChanged again, but the new text is
		/// inside the range, so it stops there.
		/// </summary>
		private void lowalarmval_TextChanged (object sender, EventArgs e)
		{
			if (globalclass.sensortype.Contains ("+"))
			{
				return;
			}
			// ignoreme is set while the Load and Leave handlers append ".0".
			if (!ignoreme)
			{
				if (lowalarmval.Text != null && lowalarmval.Text != "")
				{
					try
					{
						if (Convert.ToSingle (lowalarmval.Text.Replace (".", globalclass.checknum)) > HIGHESTALARMVAL)
						{
							lowalarmval.Text = HIGHESTALARMVAL.ToString ().Replace (",", ".");
						}
						else if (Convert.ToSingle (lowalarmval.Text.Replace (".", globalclass.checknum)) < LOWESTALARMVAL)
						{
							lowalarmval.Text = LOWESTALARMVAL.ToString ().Replace (",", ".");
						}
					}
					catch
					{
					}
				}
			}
		}

		/// <summary>
		/// Same clamp as the low handler, applied to highalarmval.
		/// </summary>
		private void highalarmval_TextChanged (object sender, EventArgs e)
		{
			if (globalclass.sensortype.Contains ("+"))
			{
				return;
			}
			if (!ignoreme)
			{
				if (highalarmval.Text != null && highalarmval.Text != "")
				{
					try
					{
						if (Convert.ToSingle (highalarmval.Text.Replace (".", globalclass.checknum)) > HIGHESTALARMVAL)
						{
							highalarmval.Text = HIGHESTALARMVAL.ToString ().Replace (",", ".");
						}
						else if (Convert.ToSingle (highalarmval.Text.Replace (".", globalclass.checknum)) < LOWESTALARMVAL)
						{
							highalarmval.Text = LOWESTALARMVAL.ToString ().Replace (",", ".");
						}
					}
					catch
					{
					}
				}
			}
		}
		
		/// <summary>
		/// Filters keys for both alarm boxes, allowing digits, one leading '-', one '.' and
		/// backspace (char 8). Setting e.Handled to true drops any other key. Only one digit is
		/// allowed after the point. With "12.3" and the caret at 4, '5' is dropped because the
		/// decimal part already has a digit and the caret is past the point, but a caret at 1 still
		/// takes a digit. A selection reaching the point lets the digit replace it.
		/// </summary>
		private void textBox_KeyPress (object sender, KeyPressEventArgs e)
		{
			string tb = System.Convert.ToString (((TextBox)sender).Text);
			TextBox txt = ((TextBox)sender);
			int pos = txt.SelectionStart;
			int len = txt.SelectionLength;
			if ((e.KeyChar >= '0') && (e.KeyChar <= '9'))
			{
				if (tb.IndexOf (".") > 0)
				{
					string[] split = tb.Split ('.');
					if (len > 0)
					{
						if (pos + len >= tb.IndexOf ("."))
						{
							e.Handled = false;
						}
						else if (split [1].Length >= 1 && (pos > tb.IndexOf (".")))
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
						if (split [1].Length >= 1 && (pos > tb.IndexOf (".")))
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
				// '-' is accepted only when none is present yet and the caret is at position 0.
				if (txt.Text.IndexOf ("-") > -1)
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
				if (txt.Text.IndexOf ('.') > -1)
				{
					e.Handled = true;
				}
				else
				{
					e.Handled = false;
				}
				
			}
			else if (e.KeyChar == (char)8)
			{
				e.Handled = false;
			}
			else
			{
				e.Handled = true;
			}
		}
		
		/// <summary>
		/// Acts only while at least one alarm value is visible; otherwise hold stays off as
		/// checkhold left it. saveglobs stores the hidden hold checkbox.
		/// </summary>
		private void holdon_Click (object sender, EventArgs e)
		{
			sensorset_Click (null, null);
			if (highalarmval.Visible || lowalarmval.Visible)
			{
				holdon.Image = Config.getImg ("checkon");
				holdoff.Image = Config.getImg ("checkoff");
				hold.Checked = true;
				holddis.Checked = false;
			}
		}

		/// <summary>
		/// Same visibility rule as holdon_Click. Selecting Off clears both hold and holddis.
		/// </summary>
		private void holdoff_Click (object sender, EventArgs e)
		{
			sensorset_Click (null, null);
			if (highalarmval.Visible || lowalarmval.Visible)
			{
				holdoff.Image = Config.getImg ("checkon");
				holdon.Image = Config.getImg ("checkoff");
				holddis.Checked = false;
				hold.Checked = false;
			}
		}
		
		/// <summary>
		/// The timer turns itself off on its first tick, so each start of fftimer gives a single
		/// tick.
		/// </summary>
		private void fftimer_Tick (object sender, EventArgs e)
        {
            fftimer.Enabled = false;
        }
		
		/// <summary>
		/// Runs when the form is first displayed. It releases the FormFreezer left in m_parent.ff,
		/// clears the reference so it is released only once, and resets the parent's wait cursor.
		/// </summary>
		private void sensorset_Shown (object sender, EventArgs e)
		{
			if (m_parent.ff != null)
			{
				m_parent.ff.Unfreeze (true);
				m_parent.ff = null;
			}
			m_parent.Cursor = Cursors.Default;
			
			// For one sensor type with a firmware version below 1.26, an information message
			// suggests a firmware update. sensorfv must parse as an invariant-culture number for
			// this check.
			if (globalclass.sensortype.ToLower ().Equals ("el-wifi-tp") && Convert.ToDouble (globalclass.sensorfv, System.Globalization.CultureInfo.InvariantCulture) < 1.26)
			{
				MessageBox.Show (Config.getTrans ("msgbox", "", "If updated, your TP sensor can support a wider range or alarm levels. To update, run the update program. (Start/Wifi Sensor Software/Wifi Sensor Firmware Updater)"), Config.getTrans ("msgboxlabel", "", "Sensor Update Notice"), MessageBoxButtons.OK, MessageBoxIcon.Information);
			}
		}
		
		/// <summary>
		/// Validates the page and writes it into globalclass. It returns false after showing a
		/// message and focusing the offending field, and returns true once saved. Checks run in
		/// this order: channel name (when visible), low value present and not below range, high
		/// value present and not above range, then low strictly below high. These checks return
		/// before any global is written. The channel 2 "cannot disable both" check returns false
		/// after its alarm values and hold are already written.
		/// </summary>
		private bool saveglobs ()
		{
			if (chname.Visible)
			{
				if (chname.Text == null || chname.Text.Trim () == "")
				{
					MessageBox.Show (Config.getTrans ("msgbox", "", "You have not entered a name for this channel"), Config.getTrans ("msgboxlabel", "", "Missing Name"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					chname.Focus ();
					return false;
				}
				else
				{
					if (!globalclass.checkValidCharacters (chname.Text))
					{
						MessageBox.Show (Config.getTrans ("msgbox", "", "You have not entered a valid channel name, it must be alphanumeric or the following symbols: -+*#_.()@&"), Config.getTrans ("msgboxlabel", "", "Invalid Channel Name"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
						chname.Focus ();
						return false;
					}
				}
			}
			// Only visible boxes are checked, the low value against the lower limit and the high
			// value against the upper limit.
			if (lowalarmval.Visible)
			{
				if (lowalarmval.Text == null || lowalarmval.Text.Trim () == "" || !isNumber (lowalarmval.Text))
				{
					MessageBox.Show (Config.getTrans ("msgbox", "", "You have not entered a low alarm value"), Config.getTrans ("msgboxlabel", "", "Missing Alarm Level"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					lowalarmval.Focus ();
					return false;
				}
				
				if (Convert.ToDouble (lowalarmval.Text, System.Globalization.CultureInfo.InvariantCulture) < LOWESTALARMVAL)
				{
					MessageBox.Show (Config.getTrans ("msgbox", "", "You cannot set a low alarm lower than") + " " + LOWESTALARMVAL.ToString () + " " + tempunit1.Text, Config.getTrans ("msgboxlabel", "", "Invalid Alarm Level"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					lowalarmval.Focus ();
					return false;
				}
			}

			if (highalarmval.Visible)
			{
                if (highalarmval.Text == null || highalarmval.Text.Trim() == "" || !isNumber(highalarmval.Text))
                {
                    MessageBox.Show(Config.getTrans("msgbox", "", "You have not entered a high alarm value"), Config.getTrans("msgboxlabel", "", "Missing Alarm Level"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    highalarmval.Focus();
                    return false;
                }

				if (Convert.ToDouble (highalarmval.Text, System.Globalization.CultureInfo.InvariantCulture) > HIGHESTALARMVAL)
				{
					MessageBox.Show (Config.getTrans ("msgbox", "", "You cannot set a high alarm higher than") + " " + HIGHESTALARMVAL.ToString () + " " + tempunit2.Text, Config.getTrans ("msgbox", "", "Invalid Alarm Level"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					highalarmval.Focus ();
					return false;
				}
			}

			// Equal values are rejected as well as a low above the high, so 5.0 and 5.0 gives the
			// same-value message.
			if (lowalarmval.Visible && highalarmval.Visible)
			{
				if (Convert.ToDouble (lowalarmval.Text, System.Globalization.CultureInfo.InvariantCulture) > Convert.ToDouble (highalarmval.Text, System.Globalization.CultureInfo.InvariantCulture))
				{
					MessageBox.Show (Config.getTrans ("msgbox", "", "You cannot set a low alarm higher than the high alarm"), Config.getTrans ("msgboxlabel", "", "Invalid Alarm Levels"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
				else if (Convert.ToDouble (lowalarmval.Text, System.Globalization.CultureInfo.InvariantCulture) == Convert.ToDouble (highalarmval.Text, System.Globalization.CultureInfo.InvariantCulture))
				{
					MessageBox.Show (Config.getTrans ("msgbox", "", "You cannot set a low alarm and high alarm to the same value"), Config.getTrans ("msgboxlabel", "", "Invalid Alarm Levels"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
					return false;
				}
			}

            // Both texts are stored even for a disabled alarm, and the Enabled state sets the 0/1
            // flag. Convert.ToSingle with the invariant culture matches the '.' form every handler
            // writes.
            if (channelon == 1)
            {
                globalclass.tempmin = Convert.ToSingle(lowalarmval.Text, System.Globalization.CultureInfo.InvariantCulture);
                if (lowalarmval.Enabled)
                {
                    globalclass.tempminalarm = 1;
                }
                else
                {
                    globalclass.tempminalarm = 0;
                }

                globalclass.tempmax = Convert.ToSingle(highalarmval.Text, System.Globalization.CultureInfo.InvariantCulture);
                if (highalarmval.Enabled)
                {
                    globalclass.tempmaxalarm = 1;
                }
                else
                {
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

				// Custom always maps to 255. For thermocouple types K, J, N and T map to 1..4 and
				// anything else maps to 0. For DTP types the letter's index in letters is stored,
				// with Disabled storing 0. If no letter matches, probetype keeps its previous
				// value.
				if (probetype.Text.ToLower () == "custom")
				{
					globalclass.probetype = (int)(255);
				}
				else if (globalclass.sensortype.ToLower ().Contains ("tc"))
				{
					if (probetype.Text.ToLower () == "k")
					{
						globalclass.probetype = 1;
					}
					else if (probetype.Text.ToLower () == "j")
					{
						globalclass.probetype = 2;
					}
					else if (probetype.Text.ToLower () == "n")
					{
						globalclass.probetype = 3;
					}
					else if (probetype.Text.ToLower () == "t")
					{
						globalclass.probetype = 4;
					}
					else
					{
						globalclass.probetype = 0;
					}
				}
				else if (globalclass.sensortype.ToLower ().Contains ("dtp"))
				{
					if (probetype.Text.ToLower () == "disabled")
					{
						globalclass.probetype = 0;
					}
					else
					{
						for (int i = 1; i < letters.Length; i++)
						{
							if (letters [i] == probetype.Text)
							{
								globalclass.probetype = i;
								break;
							}
						}
					}
				}
				if (chname.Visible)
				{
					globalclass.channel1name = chname.Text.Trim ();
				}
                // Reverses the load-time delay mapping by comparing against the same translated
                // texts. An unmatched text leaves alarmdelay unchanged.
                if (delaytext.Text == Config.getTrans("sensorset","","No Delay"))
                {
                    globalclass.alarmdelay = 0;
                }
                else if (delaytext.Text == Config.getTrans("sensorset","","10 Seconds"))
                {
                    globalclass.alarmdelay = 10;
                }
                else if (delaytext.Text == Config.getTrans("sensorset","","30 Seconds"))
                {
                    globalclass.alarmdelay = 30;
                }
                else if (delaytext.Text == Config.getTrans("sensorset","","1 Minute"))
                {
                    globalclass.alarmdelay = 60;
                }
                else if (delaytext.Text == Config.getTrans("sensorset","","5 Minutes"))
                {
                    globalclass.alarmdelay = 300;
                }
                else if (delaytext.Text == Config.getTrans("sensorset","","30 Minutes"))
                {
                    globalclass.alarmdelay = 1800;
                }
                else if (delaytext.Text == Config.getTrans("sensorset","","1 Hour"))
                {
                    globalclass.alarmdelay = 3600;
                }
                else if (delaytext.Text == Config.getTrans("sensorset","","6 Hours"))
                {
                    globalclass.alarmdelay = 21600;
                }
                else if (delaytext.Text == Config.getTrans("sensorset","","12 Hours"))
                {
                    globalclass.alarmdelay = 43200;
                }
                // Audit is only saved from the channel 1 page.
                if (audit.Checked)
                {
                    globalclass.audit = 1;
                }
                else
                {
                    globalclass.audit = 0;
                }
            }
            else
            {
                // The channel 2 branch mirrors channel 1 with the second set of globals and writes
                // no audit value.
                globalclass.tempmin2 = Convert.ToSingle(lowalarmval.Text, System.Globalization.CultureInfo.InvariantCulture);
                if (lowalarmval.Enabled)
                {
                    globalclass.tempminalarm2 = 1;
                }
                else
                {
                    globalclass.tempminalarm2 = 0;
                }

                globalclass.tempmax2 = Convert.ToSingle(highalarmval.Text, System.Globalization.CultureInfo.InvariantCulture);
                if (highalarmval.Enabled)
                {
                    globalclass.tempmaxalarm2 = 1;
                }
                else
                {
                    globalclass.tempmaxalarm2 = 0;
                }

                if (hold.Checked)
                {
                    globalclass.tempalarmhold2 = 1;
                }
                else
                {
                    globalclass.tempalarmhold2 = 0;
                }

				if (probetype.Text.ToLower () == "custom")
				{
					globalclass.probetype2 = (int)(255);
				}
				else if (globalclass.sensortype.ToLower ().Contains ("dtc"))
				{
					if (probetype.Text.ToLower () == "k")
					{
						globalclass.probetype2 = 1;
					}
					else if (probetype.Text.ToLower () == "j")
					{
						globalclass.probetype2 = 2;
					}
					else if (probetype.Text.ToLower () == "n")
					{
						globalclass.probetype2 = 3;
					}
					else if (probetype.Text.ToLower () == "t")
					{
						globalclass.probetype2 = 4;
					}
					else
					{
						// Channel 2 cannot be set to Disabled when channel 1 is already stored as
						// 0. Channel 1's Next handler saves before it calls showsensorset2, so
						// that value is current.
						if (globalclass.probetype == 0)
						{
							MessageBox.Show (Config.getTrans ("msgbox", "", "You cannot disable both channels"), Config.getTrans ("msgboxlabel", "", "Can't Disable"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return false;
						}
						globalclass.probetype2 = 0;
					}
				}
				else if (globalclass.sensortype.ToLower ().Contains ("dtp"))
				{
					if (probetype.Text.ToLower () == "disabled")
					{
						if (globalclass.probetype == 0)
						{
							MessageBox.Show (Config.getTrans ("msgbox", "", "You cannot disable both channels"), Config.getTrans ("msgboxlabel", "", "Can't Disable"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							return false;
						}
						globalclass.probetype2 = 0;
					}
					else
					{
						for (int i = 1; i < letters.Length; i++)
						{
							if (letters [i] == probetype.Text)
							{
								globalclass.probetype2 = i;
								break;
							}
						}
					}
				}
				if (chname.Visible)
				{
					globalclass.channel2name = chname.Text.Trim ();
				}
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

			return true;
		}
		
		/// <summary>
		/// Closes every pop-up list and the probe scroll bar. It is wired to the form and several
		/// captions so a click outside a list closes it, and most handlers call it first.
		/// </summary>
		private void sensorset_Click (object sender, EventArgs e)
		{
			delayPanel.Visible = false;
            probeTypePanel.Visible = false;
            tp_probeTypePanel.Visible = false;
			probeTypeScrollBar.Visible = false;
		}
		
		/// <summary>
		/// Toggles the probe list for the sensor type. DTP types use the generated
		/// tp_probeTypePanel and others use the designer probeTypePanel. Opening a list closes the
		/// delay list and brings the probe list to the front. The scroll bar appears for more than
		/// 4 probes, or for more than 3 when globalclass.probetype is 255.
		/// </summary>
		private void probetypeDropDown_Click (object sender, EventArgs e)
		{
			if (globalclass.sensortype.Contains ("DTP"))
			{
				if (tp_probeTypePanel.Visible)
				{
					tp_probeTypePanel.Visible = false;
					probeTypeScrollBar.Visible = false;
				}
				else
				{
					delayPanel.Visible = false;
					tp_probeTypePanel.Visible = true;
					tp_probeTypePanel.BringToFront ();
					if (globalclass.noprobes > 4 || (globalclass.noprobes > 3 && globalclass.probetype == 255))
					{
						probeTypeScrollBar.Visible = true;
						probeTypeScrollBar.BringToFront ();
					}
				}
			}
			else
			{
				if (probeTypePanel.Visible)
				{
					probeTypePanel.Visible = false;
				}
				else
				{
					delayPanel.Visible = false;
					probeTypePanel.Visible = true;
					probeTypePanel.BringToFront ();
				}
			}
		}
		
		/// <summary>
		/// Normalises the low box when focus leaves, and when called with nulls after load or a
		/// probe change. An empty or non-numeric text becomes the lowest limit, and a number is
		/// clamped to LOWESTALARMVAL..HIGHESTALARMVAL. A whole number then gets ".0", so "-25" with
		/// range -20..70 becomes "-20.0" and "12" becomes "12.0".
		/// </summary>
		private void lowalarmval_Leave (object sender, EventArgs e)
		{
			if (lowalarmval.Text == null || lowalarmval.Text.Trim () == "" || !isNumber (lowalarmval.Text))
			{
				lowalarmval.Text = LOWESTALARMVAL.ToString ().Replace (",", ".");
			}
			else
			{
				if (Convert.ToSingle (lowalarmval.Text, System.Globalization.CultureInfo.InvariantCulture) > HIGHESTALARMVAL)
				{
					lowalarmval.Text = HIGHESTALARMVAL.ToString ().Replace (",", ".");
				}
				else if (Convert.ToSingle (lowalarmval.Text, System.Globalization.CultureInfo.InvariantCulture) < LOWESTALARMVAL)
				{
					lowalarmval.Text = LOWESTALARMVAL.ToString ().Replace (",", ".");
				}
				if (lowalarmval.Text.IndexOf ('.') < 0)
				{
					ignoreme = true;
					lowalarmval.Text = lowalarmval.Text + ".0";
					ignoreme = false;
				}
			}
		}
		
		/// <summary>
		/// Same as lowalarmval_Leave, except that an empty or non-numeric text becomes the highest
		/// limit. For example, "" with range -40..125 becomes "125.0".
		/// </summary>
		private void highalarmval_Leave (object sender, EventArgs e)
		{
			if (highalarmval.Text == null || highalarmval.Text.Trim () == "" || !isNumber (highalarmval.Text))
			{
				highalarmval.Text = HIGHESTALARMVAL.ToString ().Replace (",", ".");
			}
			else
			{
				if (Convert.ToSingle (highalarmval.Text, System.Globalization.CultureInfo.InvariantCulture) > HIGHESTALARMVAL)
				{
					highalarmval.Text = HIGHESTALARMVAL.ToString ().Replace (",", ".");
				}
				else if (Convert.ToSingle (highalarmval.Text, System.Globalization.CultureInfo.InvariantCulture) < LOWESTALARMVAL)
				{
					highalarmval.Text = LOWESTALARMVAL.ToString ().Replace (",", ".");
				}
				if (highalarmval.Text.IndexOf ('.') < 0)
				{
					ignoreme = true;
					highalarmval.Text = highalarmval.Text + ".0";
					ignoreme = false;
				}
			}
		}
		
		/// <summary>
		/// Returns true when s parses as a float with the invariant culture, allowing a sign, '.',
		/// an exponent and thousands separators, so "1,000" passes.
		/// </summary>
		private static bool isNumber (string s)
		{
			float f;
			return float.TryParse (s, System.Globalization.NumberStyles.Float | System.Globalization.NumberStyles.AllowThousands, System.Globalization.CultureInfo.InvariantCulture, out f);
		}

		/// <summary>
		/// The hidden audit checkbox carries the choice to saveglobs, and auditdis holds the
		/// opposite state.
		/// </summary>
		private void auditon_Click (object sender, EventArgs e)
		{
			audit.Checked = true;
			auditdis.Checked = false;
			auditon.Image = Config.getImg ("checkon");
			auditoff.Image = Config.getImg ("checkoff");
		}

		private void auditoff_Click (object sender, EventArgs e)
		{
			audit.Checked = false;
			auditdis.Checked = true;
			auditoff.Image = Config.getImg ("checkon");
			auditon.Image = Config.getImg ("checkoff");
		}
	
        /// <summary>
        /// Toggles the delay list. Opening it hides the designer probe list and brings the delay
        /// list to the front.
        /// </summary>
        private void delayDropDown_Click(object sender, EventArgs e)
        {
            if (delayPanel.Visible)
            {
                delayPanel.Visible = false;
            }
            else
            {
                probeTypePanel.Visible = false;
                delayPanel.Visible = true;
                delayPanel.BringToFront();
            }
        }
    }
}
