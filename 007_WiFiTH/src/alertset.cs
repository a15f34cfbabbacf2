/*
 * Runs a settings page for the alert module: a volume slider from 1 to 10, a drop-down of nine
 * alarm tones, a TEST button and Back, Cancel and Next buttons whose navigation is handled by the
 * owning outerwin. On load, popTrans rewrites control texts from a database table. The slider and
 * tone box are then filled from globalclass.alertvol and globalclass.alertsound, and saveglobs
 * writes them back when Next is pressed. The hidden volume text box and the slider mirror each
 * other, with ignoreme breaking the loop. settings_Shown releases any FormFreezer left in
 * m_parent.ff once this form is on screen.
 */
using System;
using System.Drawing.Text;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.IO.Ports;
using System.Drawing.Drawing2D;

namespace WiFi_TH
{
    public partial class alertset : Form
    {
        outerwin m_parent;
        serialportform sp;

        /// <summary>
        /// Index 0 is a placeholder, so indexes 1 to 9 match the labels audio1 to audio9 and the
        /// "Audio N" strings kept in globalclass.alertsound; for example "Audio 3" maps to the
        /// translated "Attack Alarm".
        /// </summary>
        private string[] alarmTones = { "", Config.getTrans("alertset", "", "Alarm Clock"), Config.getTrans("alertset", "", "Fire Alarm"), Config.getTrans("alertset", "", "Attack Alarm"), Config.getTrans("alertset", "", "Beeper"), Config.getTrans("alertset", "", "Blip"), Config.getTrans("alertset", "", "Two Step Tones"), Config.getTrans("alertset", "", "Old Phone"), Config.getTrans("alertset", "", "Continuous Tone"), Config.getTrans("alertset", "", "Three Step Tones") };

        /// <summary>
        /// Set only while colorSlider2_ValueChanged writes volume.Text, so volume_TextChanged does
        /// not push the same value back into the slider.
        /// </summary>
        bool ignoreme;

        public alertset(outerwin outr, serialportform sfrm)
        {
            InitializeComponent();


            // Paints the whole form in WM_PAINT into an off-screen buffer, which reduces flicker
            // over the stretched background image.
            SetStyle(ControlStyles.UserPaint |
            ControlStyles.AllPaintingInWmPaint |
            ControlStyles.OptimizedDoubleBuffer, true);

            m_parent = outr;
            sp = sfrm;
            BackgroundImage = new Bitmap(WiFi_TH.Properties.Resources.backgroundbig);
            BackgroundImageLayout = ImageLayout.Stretch;

            // Theme colour and images come from Config at run time and replace the fixed green set
            // in the designer.
            label10.ForeColor = Config.getColour();
            label12.ForeColor = Config.getColour();

            soundListBox.Image = Config.getImg("dropDown");

            colorSlider2.ThumbInnerColor = Config.getColour();
            colorSlider2.ThumbOuterColor = Config.getColour();
            colorSlider2.ThumbPenColor = Config.getColour();

            testbut.BackgroundImage = Config.getImg("new_ok_green");
        }

        private void popTrans()
        {
            // if for some reason no connection dont try and translate anything
            if (globalclass.lanconn == null)

            {
                return;
            }

            System.Data.OleDb.OleDbCommand transcomm = new System.Data.OleDb.OleDbCommand();
            System.Data.OleDb.OleDbDataAdapter ada = new System.Data.OleDb.OleDbDataAdapter();
            System.Data.DataSet ds = new System.Data.DataSet();
            System.Data.DataTable dt = new System.Data.DataTable();

            // Picks rows for this form plus "misc" rows that name a label; parent1 to parent4 give
            // a path of control names from the form down to the control whose Text is replaced.
            transcomm = new System.Data.OleDb.OleDbCommand("select [label],[translation],[parent1],[parent2],[parent3],[parent4] from [translation] where ([form] = 'alertset' or ([form] = 'misc' and label is not null)) order by [parent1],[parent2],[parent3],[parent4],[label]", globalclass.lanconn);
            transcomm.CommandType = System.Data.CommandType.Text;
            ada.SelectCommand = transcomm;

            try
            {
                ada.Fill(ds);
            }
            catch (Exception ex)
            {
                // On a failed query the form keeps its designer texts and the rest of the method
                // is skipped.
                MessageBox.Show(Config.getTrans("msgbox", "", "An error occured translating the form, the raw error message follows:") + Environment.NewLine + Environment.NewLine + ex.Message, Config.getTrans("msgboxlabel", "", "Error"));
                ds.Dispose();
                dt.Dispose();
                return;
            }
            ada.Dispose();
            transcomm.Dispose();

            dt = ds.Tables[0];
            Control GrandParent = null;
            Control Parent = null;
            Control Parent2 = null;
            Control Parent3 = null;

            try
            {
                // Each row resolves its parent chain one level at a time and sets Text on the
                // deepest level found; a lookup that throws skips the row, and a failed text
                // assignment is only logged to the console.
                foreach (DataRow dr in dt.Rows)
                {
                    GrandParent = null;
                    Parent = null;
                    Parent2 = null;
                    Parent3 = null;
                    // Rows with no translation are ignored, so the designer text stays.
                    if (dr["translation"] != System.DBNull.Value)
                    {
                        if (dr["parent1"] != System.DBNull.Value)
                        {
                            try
                            {
                                GrandParent = this.Controls[dr["parent1"].ToString()];
                            }
                            catch
                            {
                                continue;
                            }

                            if (dr["parent2"] != System.DBNull.Value)
                            {
                                try
                                {
                                    Parent = GrandParent.Controls[dr["parent2"].ToString()];
                                }
                                catch
                                {
                                    continue;
                                }
                                if (dr["parent3"] != System.DBNull.Value)
                                {
                                    try
                                    {
                                        Parent2 = Parent.Controls[dr["parent3"].ToString()];
                                    }
                                    catch
                                    {
                                        continue;
                                    }
                                    if (dr["parent4"] != System.DBNull.Value)
                                    {
                                        try
                                        {
                                            Parent3 = Parent2.Controls[dr["parent4"].ToString()];
                                        }
                                        catch
                                        {
                                            continue;
                                        }

                                        try
                                        {
                                            Parent3.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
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
                                            Parent2.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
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
                                        Parent.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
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
                                    GrandParent.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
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
        }

        private void startpage_Load(object sender, EventArgs e)
        {

            // Translation runs before the values are filled, so the sound text set below is not
            // overwritten by a translated label.
            popTrans();
            GraphicsPath gp = new GraphicsPath();
            // Triangle thumb: apex at (10,35) and a base 20 pixels wide at y = 60.
            gp.AddPolygon(new Point[] { new Point(0, 10 * 6), new Point(10, 35), new Point(10 * 2, 10 * 6) });
            colorSlider2.ThumbCustomShape = gp;

            // A stored volume of 0 counts as unset and falls back to 5; setting volume.Text also
            // moves the slider through volume_TextChanged.
            if (globalclass.alertvol != 0)
            {
                volume.Text = globalclass.alertvol.ToString();
            }
            else
            {
                volume.Text = "5";
            }

            if (globalclass.alertsound != "" && globalclass.alertsound != null)
            {
                // "Audio 7" becomes " 7" after Replace and then "7" after Trim, so index 7 shows
                // "Old Phone"; the text must hold a number that is a valid index.
                int index = Convert.ToInt32(globalclass.alertsound.Replace("Audio", "").Trim());
                sound.Text = alarmTones[index];
            }
            else
            {
                sound.Text = Config.getTrans("alertset", "", "Alarm Clock");
            }
        }

        private void backoff_Click(object sender, EventArgs e)
        {
            // Each button handler first closes the tone drop-down, then hides itself and repaints,
            // and the 200 ms pause keeps that pressed look on screen before the slower call runs.
            settings_Click(null, null);

            backoff.Visible = false;
            this.Refresh();
            Thread.Sleep(200);

            m_parent.hidesensorset();
        }

        private void canceloff_Click(object sender, EventArgs e)
        {
            settings_Click(null, null);

            canceloff.Visible = false;
            this.Refresh();
            Thread.Sleep(200);

            // The freezer is stored on the parent so that the next form's Shown handler can
            // unfreeze it.
            m_parent.ff = new FormFreezer(this, m_parent, true);
            // cancelit returns false when it fails, so show button again to allow retry
            if (!m_parent.cancelit())
            {
                canceloff.Visible = true;
            }

        }

        private void nextoff_Click(object sender, EventArgs e)
        {
            settings_Click(null, null);

            nextoff.Visible = false;
            this.Refresh();
            Thread.Sleep(200);
            m_parent.Cursor = Cursors.WaitCursor;
            // Values are written to globalclass before showsuccess, so the next page sees the new
            // volume and tone.
            saveglobs();
            m_parent.ff = new FormFreezer(this, m_parent, true);
            m_parent.showsuccess();


            // Restored after showsuccess returns, so the button is visible again if this form is
            // shown later.
            nextoff.Visible = true;
        }

        private void fftimer_Tick(object sender, EventArgs e)
        {
            // Stops itself on the first tick, so each enabling gives one tick 1500 ms later.
            fftimer.Enabled = false;
        }

        private void settings_Shown(object sender, EventArgs e)
        {
            // Releases the freezer that the page navigated from created, and clears it so it is
            // not unfrozen twice.
            if (m_parent.ff != null)
            {
                m_parent.ff.Unfreeze(true);
                m_parent.ff = null;
            }
            m_parent.Cursor = Cursors.Default;
        }

        private void saveglobs()
        {
            // Empty volume text falls back to 5; otherwise the text must be numeric.
            if (volume.Text != "" && volume.Text != null)
            {
                globalclass.alertvol = Convert.ToInt32(volume.Text);
            }
            else
            {
                globalclass.alertvol = 5;
            }

            // Finds the tone by exact text match against alarmTones, so sound.Text must equal the
            // Config.getTrans result; "Fire Alarm" gives i = 2 and "Audio 2". With no match,
            // alertsound keeps its old value, and empty text stores "Audio 1".
            if (sound.Text != "" && sound.Text != null)
            {
                for (int i = 1; i < alarmTones.Length; i++)
                {
                    if (alarmTones[i] == sound.Text)
                    {
                        globalclass.alertsound = "Audio " + i;
                        break;
                    }
                }
            }
            else
            {
                globalclass.alertsound = "Audio 1";
            }
        }

        /// <summary>
        /// Wired to the form and most static controls, so a click anywhere outside the list closes
        /// it; it ignores its arguments, which lets the buttons call it with nulls.
        /// </summary>
        private void settings_Click(object sender, EventArgs e)
        {
            soundPanel.Visible = false;
        }

        private void testbut_Click(object sender, EventArgs e)
        {
            settings_Click(null, null);

            // Shows the pressed image while the test runs and restores the normal one at the end,
            // whether or not the test succeeds.
            testbut.BackgroundImage = Config.getImg("new_ok_green_on");
            testbut.Refresh();
            Thread.Sleep(200);

            // Same lookup as saveglobs, but kept local and defaulting to "Audio 1" when no name
            // matches, so testing never changes the saved settings.
            string alertsound = "Audio 1";
            if (sound.Text != "" && sound.Text != null)
            {
                for (int i = 1; i < alarmTones.Length; i++)
                {
                    if (alarmTones[i] == sound.Text)
                    {
                        alertsound = "Audio " + i;
                        break;
                    }
                }
            }
            // Passes only the tone number, such as "2", and the current volume text to the serial
            // port form; false means playback failed.
            if (!sp.runAudioTest(alertsound.Replace("Audio", "").Trim(), volume.Text))
            {
                MessageBox.Show(Config.getTrans("msgbox", "", "Error playing alert sound, please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Testing Alert"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

            testbut.BackgroundImage = Config.getImg("new_ok_green");
        }

        private void soundListBox_Click(object sender, EventArgs e)
        {
            if (soundPanel.Visible)
            {
                soundPanel.Visible = false;
            }
            else
            {
                // BringToFront is needed because the panel overlaps the TEST button and other
                // controls placed after it.
                soundPanel.Visible = true;
                soundPanel.BringToFront();
            }
        }

        private void audio_Click(object sender, EventArgs e)
        {
            // Only the nine audio labels are wired here, so the cast holds; the label's current
            // text, which may be translated, becomes the selection.
            Label lbl = (Label)sender;

            sound.Text = lbl.Text;
            soundPanel.Visible = false;
        }

        private void colorSlider2_ValueChanged(object sender, EventArgs e)
        {
            // The designer limits the slider to the range 1 to 10, so volume.Text always gets a
            // value in that range from here.
            int iVal = (sender as MB.Controls.ColorSlider).Value;

            ignoreme = true;
            volume.Text = (iVal).ToString();
            ignoreme = false;
        }

        private void volume_TextChanged(object sender, EventArgs e)
        {
            if (ignoreme) return;
            // Reached when Load sets volume.Text; the text must parse as an integer for the slider
            // to take it.
            colorSlider2.Value = Convert.ToInt32(volume.Text);
        }
    }
}
