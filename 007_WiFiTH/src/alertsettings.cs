/*
 * Drives one page of a setup wizard where the user names the alert module, turns the visual and
 * audio alarms on or off and picks an auto-mute time. On load, popTrans applies translated text to
 * the controls from the language database, then getsettings asks serialportform to read the module
 * and copies the values from globalclass into the controls. Each alarm's state lives in a pair of
 * hidden checkboxes kept opposite by their CheckedChanged handlers, and clickable images act as
 * the radio buttons. The mute drop-down is a panel of labels whose names end in a number, which
 * saveglobs parses back into globalclass.alertmute. Next validates the input, saves to globalclass
 * and hands control back to the parent window, passing a FormFreezer through the parent's ff field
 * that the next shown page releases.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace WiFi_TH
{
    /// <summary>
    /// Wizard page for alert settings, hosted and navigated by an outerwin.
    /// </summary>
    public class alertsettings : Form
    {
        /// <summary>
        /// Owning wizard window, used for navigation (hidesettings, cancelit, showsuccess,
        /// showsensorset) and for its shared ff FormFreezer slot.
        /// </summary>
        private outerwin m_parent;
        /// <summary>
        /// Used here only to read the sensor's settings in getsettings.
        /// </summary>
        private serialportform sportfrm;


        private System.ComponentModel.IContainer components;
        private Label label1;
        private Label label2;
        private PictureBox pictureBox1;
        private TextBox wifithname;
        private Label label3;
        /// <summary>
        /// Interval 1500 ms; its Tick handler only switches it off again.
        /// </summary>
        private System.Windows.Forms.Timer fftimer;
        private PictureBox pictureBox6;
        private PictureBox batlevel;
        private PictureBox pictureBox4;
        private PictureBox pictureBox7;
        private Label label13;
        private Label label7;
        private Label label8;
        /// <summary>
        /// visualon/visualoff and audioon/audiooff are images acting as radio buttons; their
        /// pictures mirror the hidden checkboxes.
        /// </summary>
        private PictureBox visualoff;
        private PictureBox visualon;
        private Label label9;
        /// <summary>
        /// These four checkboxes are invisible and hold the real on/off state; each pair is kept
        /// opposite.
        /// </summary>
        private CheckBox novisalarm;
        private CheckBox visalarm;
        private CheckBox noaudio;
        private CheckBox audio;
        private Label label11;
        private Label label4;
        private PictureBox audiooff;
        private PictureBox audioon;
        private Label label5;
        private Label label6;
        private PictureBox pictureBox2;
        private Label label10;
        private Label label12;
        private Label label14;
        /// <summary>
        /// Hidden list of labels named "mute" plus a number, shown as a drop-down under the mute
        /// box.
        /// </summary>
        private Panel mutePanel;
        private Label mute3600;
        private Label mute2700;
        private Label mute1800;
        private Label mute900;
        private Label mute600;
        private Label mute300;
        private Label mute60;
        private Label mute30;
        private Label mute0;
        /// <summary>
        /// Read-only box showing the chosen mute label's text; saveglobs matches this text against
        /// the panel labels.
        /// </summary>
        private TextBox mute;
        private PictureBox muteListBox;
        private Label label15;
        private Label label16;
        private PictureBox pictureBox3;
        private Label label17;
        private Label label18;
        /// <summary>
        /// nextoff, backoff and canceloff are panels acting as buttons; their background image is
        /// swapped to a pressed look on click.
        /// </summary>
        private Panel nextoff;
        private Label nextbutlab;
        private Panel backoff;
        private Label backbutlab;
        private Panel canceloff;
        private Label cancelbutlab;

        public alertsettings(outerwin outr, serialportform sport)
        {
            this.InitializeComponent();
            // Owner-drawn, double-buffered painting to reduce flicker over the stretched
            // background bitmap.
            this.SetStyle( ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true );
            this.m_parent = outr;
            this.sportfrm = sport;
            this.BackgroundImage = new Bitmap( WiFi_TH.Properties.Resources.backgroundbig );
            this.BackgroundImageLayout = ImageLayout.Stretch;


            // Config colours and images replace the designer values, so the designer's green and
            // resource images only apply until this point.
            label1.ForeColor = Config.getColour();
            label10.ForeColor = Config.getColour();
            label12.ForeColor = Config.getColour();
            label14.ForeColor = Config.getColour();
            label16.ForeColor = Config.getColour();

            this.muteListBox.Image = Config.getImg("dropDown");
            this.visualon.Image = Config.getImg("radio_on");
            this.visualoff.Image = Config.getImg("radio_off");
            this.audioon.Image = Config.getImg("radio_on");
            this.audiooff.Image = Config.getImg("radio_off");
        }

        /// <summary>
        /// Sets control text from the translation table. Each row names a control by label,
        /// optionally nested inside up to four containers named parent1..parent4. For example,
        /// parent1 "mutePanel" with label "mute0" sets mutePanel.Controls["mute0"].Text. The string
        /// indexer returns null for an unknown name, so a missing container surfaces as a
        /// NullReferenceException at the next lookup, which is caught and skips the row.
        /// </summary>
        private void popTrans()
        {
            // With no language connection the designer's English text stays unchanged.
            if (globalclass.lanconn == null)
            {
                return;
            }
            OleDbCommand mycomm = new OleDbCommand();
            OleDbDataAdapter myda = new OleDbDataAdapter();
            DataSet myds = new DataSet();
            DataTable mytbl = new DataTable();
            // Picks rows for this form plus shared 'misc' rows that have a label.
            mycomm = new OleDbCommand("select [label],[translation],[parent1],[parent2],[parent3],[parent4] from [translation] where ([form] = 'alertsettings' or ([form] = 'misc' and label is not null)) order by [parent1],[parent2],[parent3],[parent4],[label]", globalclass.lanconn);
            mycomm.CommandType = CommandType.Text;
            myda.SelectCommand = mycomm;

            // If the query fails, the user is told and the form keeps its untranslated text.
            try { myda.Fill(myds); }
            catch (Exception err) { MessageBox.Show(Config.getTrans("msgbox", "",  "An error occured translating the form, the raw error message follows:") + Environment.NewLine + Environment.NewLine + err.Message, Config.getTrans("msgboxlabel", "", "Error")); myds.Dispose(); mytbl.Dispose(); return; }
            myda.Dispose();
            mycomm.Dispose();
            // The single result set of the select.
            mytbl = myds.Tables[0];
            Control p1 = null;
            Control p2 = null;
            Control p3 = null;
            Control p4 = null;
            try
            {
                foreach (DataRow row in mytbl.Rows)
                {
                    // Reset per row so a previous row's containers are never reused.
                    p1 = null; p2 = null; p3 = null; p4 = null;
                    // Rows with no translation are ignored.
                    if (row["translation"] != System.DBNull.Value)
                    {
                        if (row["parent1"] != System.DBNull.Value)
                        {
                            try
                            { p1 = this.Controls[row["parent1"].ToString()]; }
                            catch
                            {
                                continue;
                            }
                            if (row["parent2"] != System.DBNull.Value)
                            {
                                try
                                {
                                    p2 = p1.Controls[row["parent2"].ToString()];
                                }
                                catch
                                {
                                    continue;
                                }
                                if (row["parent3"] != System.DBNull.Value)
                                {
                                    try
                                    {
                                        p3 = p2.Controls[row["parent3"].ToString()];
                                    }
                                    catch
                                    {
                                        continue;
                                    }
                                    if (row["parent4"] != System.DBNull.Value)
                                    {
                                        try
                                        {
                                            p4 = p3.Controls[row["parent4"].ToString()];
                                        }
                                        catch
                                        {
                                            continue;
                                        }
                                        try
                                        {
                                            // A bad final lookup is only logged, so one broken row
                                            // does not stop the rest.
                                            p4.Controls[row["label"].ToString()].Text = row["translation"].ToString();
                                        }
                                        catch
                                        {
                                            Console.WriteLine("Unable to set translation to " + row["translation"].ToString() + " for label " + row["label"].ToString());
                                        }
                                        continue;
                                    }
                                    else
                                    {
                                        try
                                        {
                                            p3.Controls[row["label"].ToString()].Text = row["translation"].ToString();
                                        }
                                        catch
                                        {
                                            Console.WriteLine("Unable to set translation to " + row["translation"].ToString() + " for label " + row["label"].ToString());
                                        }
                                        continue;
                                    }
                                }
                                else
                                {
                                    try
                                    {
                                        p2.Controls[row["label"].ToString()].Text = row["translation"].ToString();
                                    }
                                    catch
                                    {
                                        Console.WriteLine("Unable to set translation to " + row["translation"].ToString() + " for label " + row["label"].ToString());
                                    }
                                    continue;
                                }
                            }
                            else
                            {
                                try
                                {
                                    p1.Controls[row["label"].ToString()].Text = row["translation"].ToString();
                                }
                                catch
                                {
                                    Console.WriteLine("Unable to set translation to " + row["translation"].ToString() + " for label " + row["label"].ToString());
                                }
                                continue;
                            }
                        }
                        else
                        {
                            try
                            {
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
            catch (Exception err)
            { Console.WriteLine("Overall translation catch error:" + err.Message); }

        }
        
        /// <summary>
        /// Translation must run before getsettings: mute.Text is copied from a translated label,
        /// and saveglobs later finds the label by that same text.
        /// </summary>
        private void startpage_Load(object sender, EventArgs e)
        {
            popTrans();
            this.getsettings();
        }


        /// <summary>
        /// Reads the module through sportfrm and, on success, copies globalclass values into the
        /// controls; on failure it leaves the designer defaults.
        /// </summary>
        public void getsettings()
        {
            globalclass.attachedsensors = "";
            if (sportfrm.getSensorSettings())
            {
                if (globalclass.sensorname != null)
                {
                    wifithname.Text = globalclass.sensorname;
                }
                // Puts the caret at the start of the name box.
                wifithname.Focus();
                wifithname.SelectionStart = 0;

                // Setting Checked raises CheckedChanged, which updates the partner checkbox and
                // the radio images.
                audio.Checked = globalclass.audioalert;
                visalarm.Checked = globalclass.visualalert;

                // Both branches look up the label named "mute" plus the stored value, e.g. 300
                // gives mute300 ("5 Minutes"). A value with no such label makes the indexer return
                // null and reading .Text throws.
                if (globalclass.alertmute > 0)
                {
                    mute.Text = mutePanel.Controls["mute" + globalclass.alertmute.ToString()].Text;
                }
                else
                {
                    mute.Text = mutePanel.Controls["mute" + globalclass.alertmute.ToString()].Text;
                }
            }
            else
            {
                // On a read failure the parent's freezer is released so the wizard is usable
                // again; ff itself is not cleared here.
                MessageBox.Show(Config.getTrans("msgbox", "",  "Failed to read data from alert module, please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Reading Data From Sensor"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                if (m_parent.ff != null)
                {
                    m_parent.ff.Unfreeze(true);
                }
            }

        }
        

        /// <summary>
        /// Refresh forces the pressed image to paint before Sleep blocks the UI thread for 200 ms.
        /// </summary>
        private void backoff_Click(object sender, EventArgs e)
        {
            backoff.BackgroundImage = WiFi_TH.Properties.Resources.new_back_on;
            this.Refresh();
            Thread.Sleep(200);
            m_parent.hidesettings();
        }

        /// <summary>
        /// Shows the pressed image, freezes the parent, then asks it to cancel; if cancelit returns
        /// false the button image is restored.
        /// </summary>
        private void canceloff_Click(object sender, EventArgs e)
        {
            canceloff.BackgroundImage = WiFi_TH.Properties.Resources.new_cancel_on;
            canceloff.Refresh();
            Thread.Sleep(200);
          
            m_parent.ff = new FormFreezer(this, m_parent, true);
            if (!m_parent.cancelit())
            {
                canceloff.BackgroundImage = WiFi_TH.Properties.Resources.new_cancel;
            }
        }

        /// <summary>
        /// Runs the checks in order; every failed check restores the button image and returns with
        /// nothing saved.
        /// </summary>
        private void nextoff_Click(object sender, EventArgs e)
        {
            nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next_on;
            nextoff.Refresh();
            Thread.Sleep(200);
            // Empty names are rejected; MaxLength caps the name at 12 characters.
            if (wifithname.Text == null || wifithname.Text == "")
            {
                MessageBox.Show(Config.getTrans("msgbox", "",  "You have not entered a name for the sensor"), Config.getTrans("msgboxlabel", "", "Missing Name"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                wifithname.Focus();
                nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;

                return;
            }
            // KeyPress filtering does not see pasted text, so the name is checked again here.
            if (!globalclass.checkValidCharacters(wifithname.Text))
            {
                MessageBox.Show(Config.getTrans("msgbox", "",  "You have not entered a valid sensor name, it must be alphanumeric or the following symbols: -+*#_.()@&"), Config.getTrans("msgboxlabel", "", "Invalid Sensor Name"), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                wifithname.Focus();
                nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;
                return;
            }
            // Turning both alarms off needs explicit confirmation.
            if (novisalarm.Checked && noaudio.Checked)
            {
                if (MessageBox.Show(Config.getTrans("msgbox", "",  "You have disabled both the visual and audio alert, are you sure you want to continue with these settings?"), Config.getTrans("msgboxlabel", "", "Are you sure?"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;
                    return;
                }
            }
            
            // The wait cursor is reset by a page's Shown handler, as settings_Shown does here.
            m_parent.Cursor = Cursors.WaitCursor;
            // Values are saved to globalclass before navigating so the next page sees them.
            this.saveglobs();
            // The new freezer is stored in the parent; the page shown next is expected to release
            // it, as settings_Shown does here.
            m_parent.ff = new FormFreezer(this, m_parent, true);
            // With audio off the wizard skips straight to the success page.
            if (noaudio.Checked)
            {
                m_parent.showsuccess();
            }
            else
            {
                m_parent.showsensorset();
            }
            nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;
        }


        /// <summary>
        /// Lets through digits and backspace (char 8); every other key is marked handled, so the
        /// TextBox ignores it.
        /// </summary>
        private void textBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            string s = Convert.ToString(((TextBox)sender).Text);

            TextBox t = (TextBox)sender;
            int x = t.SelectionStart;
            int y = t.SelectionLength;
            if (e.KeyChar >= '0' && e.KeyChar <= '9')
            {
                e.Handled = false;
                return;
            }
            if (e.KeyChar == (char)8)
            {
                e.Handled = false;
                return;
            }
            e.Handled = true;
            return;
        }

        private void fftimer_Tick(object sender, EventArgs e)
        {
            // Stops after the first tick, so the timer fires at most once per start.
            this.fftimer.Enabled = false;
        }

        /// <summary>
        /// Releases and clears the parent's shared freezer, then restores the default cursor.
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

        /// <summary>
        /// Copies the controls into globalclass. The mute value comes from the panel label whose
        /// Text equals mute.Text: "30 Seconds" matches mute30, which becomes 30 once "mute" is
        /// removed from the name.
        /// </summary>
        private void saveglobs()
        {
            globalclass.sensorname = wifithname.Text;
            globalclass.visualalert = visalarm.Checked;
            globalclass.audioalert = audio.Checked;
            // An empty box, or text matching no label, leaves alertmute unchanged.
            if (mute.Text != null && mute.Text != "")
            {
                for (int i = 0; i < mutePanel.Controls.Count; i++)
                {
                    if (mutePanel.Controls[i].Text == mute.Text)
                    {
                        globalclass.alertmute = Convert.ToInt32(mutePanel.Controls[i].Name.Replace("mute", ""));
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// When audio changes, noaudio is set to the opposite value. noaudio's handler then sets
        /// audio to the value it already has, and because CheckBox only raises CheckedChanged on a
        /// real change, the back-and-forth stops after one round.
        /// </summary>
        private void audio_CheckedChanged(object sender, EventArgs e)
        {
            if (audio.Checked)
            {
                this.audioon.Image = Config.getImg("radio_on");
                this.audiooff.Image = Config.getImg("radio_off");
                noaudio.Checked = false;
            }
            else
            {
                this.audioon.Image = Config.getImg("radio_off");
                this.audiooff.Image = Config.getImg("radio_on");
                noaudio.Checked = true;
            }
        }

        /// <summary>
        /// Mirror of audio_CheckedChanged; a change from either checkbox ends with both images and
        /// both boxes consistent.
        /// </summary>
        private void noaudio_CheckedChanged(object sender, EventArgs e)
        {
            if (noaudio.Checked)
            {
                this.audioon.Image = Config.getImg("radio_off");
                this.audiooff.Image = Config.getImg("radio_on");
                audio.Checked = false;
            }
            else
            {
                this.audioon.Image = Config.getImg("radio_on");
                this.audiooff.Image = Config.getImg("radio_off");
                audio.Checked = true;
            }
        }

        /// <summary>
        /// Closes the mute drop-down, then toggles rather than sets, so clicking On while audio is
        /// on turns it off.
        /// </summary>
        private void audioon_Click(object sender, EventArgs e)
        {
            this.alertsettings_Click(null, null);
            if (audio.Checked)
            {
                audio.Checked = false;
            }
            else
            {
                audio.Checked = true;
            }
        }

        /// <summary>
        /// Toggles noaudio; its handler then flips audio and the images.
        /// </summary>
        private void audiooff_Click(object sender, EventArgs e)
        {
            this.alertsettings_Click(null, null);
            if (noaudio.Checked)
            {
                noaudio.Checked = false;
            }
            else
            {
                noaudio.Checked = true;
            }
        }

        /// <summary>
        /// Allows digits, '@' and A-Z, a-z, '(' and ')', + # &amp; - _, space and backspace; other
        /// keys are swallowed.
        /// </summary>
        private void wifithname_KeyPress(object sender, KeyPressEventArgs e)
        {
            string s = Convert.ToString(((TextBox)sender).Text);

            TextBox tb = (TextBox)sender;
            if (e.KeyChar >= '0' && e.KeyChar <= '9' |
                (e.KeyChar >= '@' && e.KeyChar <= 'Z') |
                (e.KeyChar >= 'a' && e.KeyChar <= 'z') |
                (e.KeyChar >= '(' && e.KeyChar <= ')') |
                e.KeyChar == '+' || e.KeyChar == '#' || e.KeyChar == '&' || e.KeyChar == '-' || e.KeyChar == '_' || !(e.KeyChar < '0' || e.KeyChar > '9'))
            {
                e.Handled = false;
                return;
            }
            if (e.KeyChar == (char)8 || e.KeyChar == ' ')
            {
                e.Handled = false;
                return;
            }
            e.Handled = true;
            return;
        }

        /// <summary>
        /// Same pairing as audio_CheckedChanged, for the visual alarm.
        /// </summary>
        private void visalarm_CheckedChanged(object sender, EventArgs e)
        {
            if (visalarm.Checked)
            {
                this.visualon.Image = Config.getImg("radio_on");
                this.visualoff.Image = Config.getImg("radio_off");
                novisalarm.Checked = false;
            }
            else
            {
                this.visualon.Image = Config.getImg("radio_off");
                this.visualoff.Image = Config.getImg("radio_on");
                novisalarm.Checked = true;
            }
        }

        /// <summary>
        /// Mirror of visalarm_CheckedChanged.
        /// </summary>
        private void novisalarm_CheckedChanged(object sender, EventArgs e)
        {
            if (novisalarm.Checked)
            {
                this.visualon.Image = Config.getImg("radio_off");
                this.visualoff.Image = Config.getImg("radio_on");
                visalarm.Checked = false;
            }
            else
            {
                this.visualon.Image = Config.getImg("radio_on");
                this.visualoff.Image = Config.getImg("radio_off");
                visalarm.Checked = true;
            }
        }

        /// <summary>
        /// Closes the drop-down, then toggles the visual alarm.
        /// </summary>
        private void visualon_Click(object sender, EventArgs e)
        {
            this.alertsettings_Click(null, null);
            if (visalarm.Checked)
            {
                visalarm.Checked = false;
            }
            else
            {
                visalarm.Checked = true;
            }
        }

        /// <summary>
        /// Toggles novisalarm; its handler keeps visalarm and the images in step.
        /// </summary>
        private void visualoff_Click(object sender, EventArgs e)
        {
            this.alertsettings_Click(null, null);
            if (novisalarm.Checked)
            {
                novisalarm.Checked = false;
            }
            else
            {
                novisalarm.Checked = true;
            }
        }

        private void testbut_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Both the mute box and the arrow image open or close the list. BringToFront draws the
        /// panel above the controls it overlaps.
        /// </summary>
        private void muteListBox_Click(object sender, EventArgs e)
        {
            if (this.mutePanel.Visible)
            {
                this.mutePanel.Visible = false;
            }
            else
            {
                this.mutePanel.Visible = true;
                this.mutePanel.BringToFront();
            }
        }

        /// <summary>
        /// Shows the clicked label's text in the mute box and closes the list; the number is only
        /// decoded later by saveglobs.
        /// </summary>
        private void mute_Click(object sender, EventArgs e)
        {
            Label idk = (Label)sender;
            string value = idk.Name.ToLower().Replace("mute", "");
            mute.Text = idk.Text;
            this.mutePanel.Visible = false;
        }

        /// <summary>
        /// Wired to the form and most labels and images, so clicking anywhere else closes the mute
        /// drop-down.
        /// </summary>
        private void alertsettings_Click(object sender, EventArgs e)
        {
            this.mutePanel.Visible = false;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components owns fftimer, so disposing it also disposes the timer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager( typeof( alertsettings ) );
            this.label1 = new Label();
            this.label2 = new Label();
            this.wifithname = new TextBox();
            this.label3 = new Label();
            this.fftimer = new System.Windows.Forms.Timer( this.components );
            this.label13 = new Label();
            this.label7 = new Label();
            this.label8 = new Label();
            this.label9 = new Label();
            this.novisalarm = new CheckBox();
            this.visalarm = new CheckBox();
            this.visualoff = new PictureBox();
            this.visualon = new PictureBox();
            this.pictureBox1 = new PictureBox();
            this.pictureBox7 = new PictureBox();
            this.pictureBox4 = new PictureBox();
            this.batlevel = new PictureBox();
            this.pictureBox6 = new PictureBox();
            this.noaudio = new CheckBox();
            this.audio = new CheckBox();
            this.label11 = new Label();
            this.label4 = new Label();
            this.audiooff = new PictureBox();
            this.audioon = new PictureBox();
            this.label5 = new Label();
            this.label6 = new Label();
            this.pictureBox2 = new PictureBox();
            this.label10 = new Label();
            this.label12 = new Label();
            this.label14 = new Label();
            this.mutePanel = new Panel();
            this.mute3600 = new Label();
            this.mute2700 = new Label();
            this.mute1800 = new Label();
            this.mute900 = new Label();
            this.mute600 = new Label();
            this.mute300 = new Label();
            this.mute60 = new Label();
            this.mute30 = new Label();
            this.mute0 = new Label();
            this.mute = new TextBox();
            this.muteListBox = new PictureBox();
            this.label15 = new Label();
            this.label16 = new Label();
            this.pictureBox3 = new PictureBox();
            this.label17 = new Label();
            this.label18 = new Label();
            this.nextoff = new Panel();
            this.nextbutlab = new Label();
            this.backoff = new Panel();
            this.backbutlab = new Label();
            this.canceloff = new Panel();
            this.cancelbutlab = new Label();
            ((ISupportInitialize)(this.visualoff)).BeginInit();
            ((ISupportInitialize)(this.visualon)).BeginInit();
            ((ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((ISupportInitialize)(this.pictureBox7)).BeginInit();
            ((ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((ISupportInitialize)(this.batlevel)).BeginInit();
            ((ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((ISupportInitialize)(this.audiooff)).BeginInit();
            ((ISupportInitialize)(this.audioon)).BeginInit();
            ((ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.mutePanel.SuspendLayout();
            ((ISupportInitialize)(this.muteListBox)).BeginInit();
            ((ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.nextoff.SuspendLayout();
            this.backoff.SuspendLayout();
            this.canceloff.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = Color.Transparent;
            this.label1.Font = new Font("Microsoft Sans Serif", 14.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = Color.FromArgb( ((int)(((byte)(35)))), ((int)(((byte)(137)))), ((int)(((byte)(17)))) );
            this.label1.Location = new Point(57, 9);
            this.label1.Name = "label1";
            this.label1.Size = new Size(198, 24);
            this.label1.TabIndex = 27;
            this.label1.Text = "GENERAL SETTINGS";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = Color.Transparent;
            this.label2.Font = new Font("Franklin Gothic Medium", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = Color.White;
            this.label2.Location = new Point(341, 69);
            this.label2.Name = "label2";
            this.label2.Size = new Size(280, 17);
            this.label2.TabIndex = 28;
            this.label2.Text = "Name the Alert module to give it a unique identity";
            // 
            // wifithname
            // 
            this.wifithname.BackColor = Color.FromArgb( ((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))) );
            this.wifithname.BorderStyle = BorderStyle.None;
            this.wifithname.ForeColor = Color.White;
            this.wifithname.Location = new Point(326, 98);
            this.wifithname.MaxLength = 12;
            this.wifithname.Name = "wifithname";
            this.wifithname.Size = new Size(264, 13);
            this.wifithname.TabIndex = 30;
            this.wifithname.Click += new EventHandler( this.alertsettings_Click );
            this.wifithname.KeyPress += new KeyPressEventHandler( this.wifithname_KeyPress );
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = Color.Transparent;
            this.label3.Font = new Font("Franklin Gothic Medium", 9F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = Color.White;
            this.label3.Location = new Point(517, 120);
            this.label3.Name = "label3";
            this.label3.Size = new Size(81, 16);
            this.label3.TabIndex = 31;
            this.label3.Text = "(max 12 char.)";
            // 
            // fftimer
            // 
            this.fftimer.Interval = 1500;
            this.fftimer.Tick += new EventHandler( this.fftimer_Tick );
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = Color.Transparent;
            this.label13.Font = new Font("Franklin Gothic Medium", 9.75F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.label13.ForeColor = Color.White;
            this.label13.Location = new Point(191, 238);
            this.label13.Name = "label13";
            this.label13.Size = new Size(156, 34);
            this.label13.TabIndex = 84;
            this.label13.Text = "The alert module will flash \r\nwhen an alarm is reached";
            this.label13.Click += new EventHandler( this.alertsettings_Click );
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = Color.Transparent;
            this.label7.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = Color.White;
            this.label7.Location = new Point(326, 197);
            this.label7.Name = "label7";
            this.label7.Size = new Size(18, 12);
            this.label7.TabIndex = 98;
            this.label7.Text = "Off";
            this.label7.TextAlign = ContentAlignment.MiddleCenter;
            this.label7.Click += new EventHandler( this.alertsettings_Click );
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = Color.Transparent;
            this.label8.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = Color.White;
            this.label8.Location = new Point(286, 197);
            this.label8.Name = "label8";
            this.label8.Size = new Size(17, 12);
            this.label8.TabIndex = 97;
            this.label8.Text = "On";
            this.label8.TextAlign = ContentAlignment.MiddleCenter;
            this.label8.Click += new EventHandler( this.alertsettings_Click );
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = Color.Transparent;
            this.label9.Font = new Font("Franklin Gothic Medium", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = Color.White;
            this.label9.Location = new Point(189, 212);
            this.label9.Name = "label9";
            this.label9.Size = new Size(77, 17);
            this.label9.TabIndex = 94;
            this.label9.Text = "Visual Alarm";
            this.label9.Click += new EventHandler( this.alertsettings_Click );
            // 
            // novisalarm
            // 
            this.novisalarm.AutoSize = true;
            this.novisalarm.Location = new Point(215, 195);
            this.novisalarm.Name = "novisalarm";
            this.novisalarm.Size = new Size(15, 14);
            this.novisalarm.TabIndex = 103;
            this.novisalarm.UseVisualStyleBackColor = true;
            this.novisalarm.Visible = false;
            this.novisalarm.CheckedChanged += new EventHandler( this.novisalarm_CheckedChanged );
            // 
            // visalarm
            // 
            this.visalarm.AutoSize = true;
            this.visalarm.Checked = true;
            this.visalarm.CheckState = CheckState.Checked;
            this.visalarm.Location = new Point(192, 195);
            this.visalarm.Name = "visalarm";
            this.visalarm.Size = new Size(15, 14);
            this.visalarm.TabIndex = 102;
            this.visalarm.UseVisualStyleBackColor = true;
            this.visalarm.Visible = false;
            this.visalarm.CheckedChanged += new EventHandler( this.visalarm_CheckedChanged );
            // 
            // visualoff
            // 
            this.visualoff.BackColor = Color.Transparent;
            this.visualoff.Cursor = Cursors.Hand;
            this.visualoff.Image = global::WiFi_TH.Properties.Resources.checkoff;
            this.visualoff.Location = new Point(325, 212);
            this.visualoff.Name = "visualoff";
            this.visualoff.Size = new Size(18, 18);
            this.visualoff.SizeMode = PictureBoxSizeMode.StretchImage;
            this.visualoff.TabIndex = 96;
            this.visualoff.TabStop = false;
            this.visualoff.Click += new EventHandler( this.visualoff_Click );
            // 
            // visualon
            // 
            this.visualon.BackColor = Color.Transparent;
            this.visualon.Cursor = Cursors.Hand;
            this.visualon.Image = global::WiFi_TH.Properties.Resources.checkon;
            this.visualon.Location = new Point(286, 212);
            this.visualon.Name = "visualon";
            this.visualon.Size = new Size(18, 18);
            this.visualon.SizeMode = PictureBoxSizeMode.StretchImage;
            this.visualon.TabIndex = 95;
            this.visualon.TabStop = false;
            this.visualon.Click += new EventHandler( this.visualon_Click );
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = Color.Transparent;
            this.pictureBox1.Image = (( Image )(resources.GetObject( "pictureBox1.Image" )));
            this.pictureBox1.Location = new Point(321, 92);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(276, 25);
            this.pictureBox1.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 29;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox7
            // 
            this.pictureBox7.BackColor = Color.Transparent;
            this.pictureBox7.Image = global::WiFi_TH.Properties.Resources.sensorname;
            this.pictureBox7.Location = new Point(130, 67);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new Size(126, 88);
            this.pictureBox7.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox7.TabIndex = 79;
            this.pictureBox7.TabStop = false;
            this.pictureBox7.Click += new EventHandler( this.alertsettings_Click );
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = (( Image )(resources.GetObject( "pictureBox4.Image" )));
            this.pictureBox4.Location = new Point(61, 317);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new Size(678, 2);
            this.pictureBox4.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox4.TabIndex = 69;
            this.pictureBox4.TabStop = false;
            // 
            // batlevel
            // 
            this.batlevel.BackColor = Color.Transparent;
            this.batlevel.Image = global::WiFi_TH.Properties.Resources.visualalarm;
            this.batlevel.Location = new Point(88, 195);
            this.batlevel.Name = "batlevel";
            this.batlevel.Size = new Size(62, 92);
            this.batlevel.SizeMode = PictureBoxSizeMode.StretchImage;
            this.batlevel.TabIndex = 64;
            this.batlevel.TabStop = false;
            this.batlevel.Click += new EventHandler( this.alertsettings_Click );
            // 
            // pictureBox6
            // 
            this.pictureBox6.Image = (( Image )(resources.GetObject( "pictureBox6.Image" )));
            this.pictureBox6.Location = new Point(61, 169);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new Size(678, 2);
            this.pictureBox6.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox6.TabIndex = 56;
            this.pictureBox6.TabStop = false;
            // 
            // noaudio
            // 
            this.noaudio.AutoSize = true;
            this.noaudio.Location = new Point(699, 180);
            this.noaudio.Name = "noaudio";
            this.noaudio.Size = new Size(15, 14);
            this.noaudio.TabIndex = 117;
            this.noaudio.UseVisualStyleBackColor = true;
            this.noaudio.Visible = false;
            this.noaudio.CheckedChanged += new EventHandler( this.noaudio_CheckedChanged );
            // 
            // audio
            // 
            this.audio.AutoSize = true;
            this.audio.Checked = true;
            this.audio.CheckState = CheckState.Checked;
            this.audio.Location = new Point(676, 180);
            this.audio.Name = "audio";
            this.audio.Size = new Size(15, 14);
            this.audio.TabIndex = 116;
            this.audio.UseVisualStyleBackColor = true;
            this.audio.Visible = false;
            this.audio.CheckedChanged += new EventHandler( this.audio_CheckedChanged );
            // 
            // label11
            // 
            this.label11.AutoSize = true;
            this.label11.BackColor = Color.Transparent;
            this.label11.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label11.ForeColor = Color.White;
            this.label11.Location = new Point(716, 197);
            this.label11.Name = "label11";
            this.label11.Size = new Size(18, 12);
            this.label11.TabIndex = 115;
            this.label11.Text = "Off";
            this.label11.TextAlign = ContentAlignment.MiddleCenter;
            this.label11.Click += new EventHandler( this.alertsettings_Click );
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = Color.Transparent;
            this.label4.Font = new Font("Microsoft Sans Serif", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = Color.White;
            this.label4.Location = new Point(676, 197);
            this.label4.Name = "label4";
            this.label4.Size = new Size(17, 12);
            this.label4.TabIndex = 114;
            this.label4.Text = "On";
            this.label4.TextAlign = ContentAlignment.MiddleCenter;
            this.label4.Click += new EventHandler( this.alertsettings_Click );
            // 
            // audiooff
            // 
            this.audiooff.BackColor = Color.Transparent;
            this.audiooff.Cursor = Cursors.Hand;
            this.audiooff.Image = global::WiFi_TH.Properties.Resources.checkoff;
            this.audiooff.Location = new Point(714, 212);
            this.audiooff.Name = "audiooff";
            this.audiooff.Size = new Size(18, 18);
            this.audiooff.SizeMode = PictureBoxSizeMode.StretchImage;
            this.audiooff.TabIndex = 113;
            this.audiooff.TabStop = false;
            this.audiooff.Click += new EventHandler( this.audiooff_Click );
            // 
            // audioon
            // 
            this.audioon.BackColor = Color.Transparent;
            this.audioon.Cursor = Cursors.Hand;
            this.audioon.Image = global::WiFi_TH.Properties.Resources.checkon;
            this.audioon.Location = new Point(675, 212);
            this.audioon.Name = "audioon";
            this.audioon.Size = new Size(18, 18);
            this.audioon.SizeMode = PictureBoxSizeMode.StretchImage;
            this.audioon.TabIndex = 112;
            this.audioon.TabStop = false;
            this.audioon.Click += new EventHandler( this.audioon_Click );
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = Color.Transparent;
            this.label5.Font = new Font("Franklin Gothic Medium", 9.75F, FontStyle.Italic, GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = Color.White;
            this.label5.Location = new Point(578, 240);
            this.label5.Name = "label5";
            this.label5.Size = new Size(163, 34);
            this.label5.TabIndex = 111;
            this.label5.Text = "The alert module will sound \r\nwhen an alarm is reached";
            this.label5.Click += new EventHandler( this.alertsettings_Click );
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = Color.Transparent;
            this.label6.Font = new Font("Franklin Gothic Medium", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = Color.White;
            this.label6.Location = new Point(580, 213);
            this.label6.Name = "label6";
            this.label6.Size = new Size(76, 17);
            this.label6.TabIndex = 108;
            this.label6.Text = "Audio Alarm";
            this.label6.Click += new EventHandler( this.alertsettings_Click );
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = Color.Transparent;
            this.pictureBox2.Image = global::WiFi_TH.Properties.Resources.alarmaudio;
            this.pictureBox2.Location = new Point(379, 200);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new Size(159, 94);
            this.pictureBox2.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 109;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new EventHandler( this.alertsettings_Click );
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = Color.Transparent;
            this.label10.Font = new Font("Franklin Gothic Medium", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = Color.FromArgb( ((int)(((byte)(35)))), ((int)(((byte)(137)))), ((int)(((byte)(17)))) );
            this.label10.Location = new Point(319, 66);
            this.label10.Name = "label10";
            this.label10.Size = new Size(26, 21);
            this.label10.TabIndex = 118;
            this.label10.Text = "1)";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = Color.Transparent;
            this.label12.Font = new Font("Franklin Gothic Medium", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = Color.FromArgb( ((int)(((byte)(35)))), ((int)(((byte)(137)))), ((int)(((byte)(17)))) );
            this.label12.Location = new Point(166, 209);
            this.label12.Name = "label12";
            this.label12.Size = new Size(26, 21);
            this.label12.TabIndex = 119;
            this.label12.Text = "2)";
            this.label12.Click += new EventHandler( this.alertsettings_Click );
            // 
            // label14
            // 
            this.label14.AutoSize = true;
            this.label14.BackColor = Color.Transparent;
            this.label14.Font = new Font("Franklin Gothic Medium", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this.label14.ForeColor = Color.FromArgb( ((int)(((byte)(35)))), ((int)(((byte)(137)))), ((int)(((byte)(17)))) );
            this.label14.Location = new Point(557, 210);
            this.label14.Name = "label14";
            this.label14.Size = new Size(26, 21);
            this.label14.TabIndex = 120;
            this.label14.Text = "3)";
            this.label14.Click += new EventHandler( this.alertsettings_Click );
            // 
            // mutePanel
            // 
            this.mutePanel.AutoScroll = true;
            this.mutePanel.BackColor = Color.FromArgb( ((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))) );
            this.mutePanel.Controls.Add( this.mute3600 );
            this.mutePanel.Controls.Add( this.mute2700 );
            this.mutePanel.Controls.Add( this.mute1800 );
            this.mutePanel.Controls.Add( this.mute900 );
            this.mutePanel.Controls.Add( this.mute600 );
            this.mutePanel.Controls.Add( this.mute300 );
            this.mutePanel.Controls.Add( this.mute60 );
            this.mutePanel.Controls.Add( this.mute30 );
            this.mutePanel.Controls.Add( this.mute0 );
            this.mutePanel.Location = new Point( 556, 180 );
            this.mutePanel.Name = "mutePanel";
            this.mutePanel.Size = new Size( 116, 196 );
            this.mutePanel.TabIndex = 132;
            this.mutePanel.Visible = false;
            // 
            // mute3600
            // 
            this.mute3600.Cursor = Cursors.Hand;
            this.mute3600.Font = new Font( "Franklin Gothic Medium", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)) );
            this.mute3600.ForeColor = Color.White;
            this.mute3600.Location = new Point( 6, 174 );
            this.mute3600.Name = "mute3600";
            this.mute3600.Size = new Size( 105, 17 );
            this.mute3600.TabIndex = 8;
            this.mute3600.Text = "1 Hour";
            this.mute3600.Click += new EventHandler( this.mute_Click );
            // 
            // mute2700
            // 
            this.mute2700.Cursor = Cursors.Hand;
            this.mute2700.Font = new Font( "Franklin Gothic Medium", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)) );
            this.mute2700.ForeColor = Color.White;
            this.mute2700.Location = new Point( 6, 153 );
            this.mute2700.Name = "mute2700";
            this.mute2700.Size = new Size( 105, 17 );
            this.mute2700.TabIndex = 7;
            this.mute2700.Text = "45 Minutes";
            this.mute2700.Click += new EventHandler( this.mute_Click );
            // 
            // mute1800
            // 
            this.mute1800.Cursor = Cursors.Hand;
            this.mute1800.Font = new Font( "Franklin Gothic Medium", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)) );
            this.mute1800.ForeColor = Color.White;
            this.mute1800.Location = new Point( 6, 132 );
            this.mute1800.Name = "mute1800";
            this.mute1800.Size = new Size( 105, 17 );
            this.mute1800.TabIndex = 6;
            this.mute1800.Text = "30 Minutes";
            this.mute1800.Click += new EventHandler( this.mute_Click );
            // 
            // mute900
            // 
            this.mute900.Cursor = Cursors.Hand;
            this.mute900.Font = new Font( "Franklin Gothic Medium", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)) );
            this.mute900.ForeColor = Color.White;
            this.mute900.Location = new Point( 6, 111 );
            this.mute900.Name = "mute900";
            this.mute900.Size = new Size( 105, 17 );
            this.mute900.TabIndex = 5;
            this.mute900.Text = "15 Minutes";
            this.mute900.Click += new EventHandler( this.mute_Click );
            // 
            // mute600
            // 
            this.mute600.Cursor = Cursors.Hand;
            this.mute600.Font = new Font( "Franklin Gothic Medium", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)) );
            this.mute600.ForeColor = Color.White;
            this.mute600.Location = new Point( 6, 90 );
            this.mute600.Name = "mute600";
            this.mute600.Size = new Size( 105, 17 );
            this.mute600.TabIndex = 4;
            this.mute600.Text = "10 Minutes";
            this.mute600.Click += new EventHandler( this.mute_Click );
            // 
            // mute300
            // 
            this.mute300.Cursor = Cursors.Hand;
            this.mute300.Font = new Font( "Franklin Gothic Medium", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)) );
            this.mute300.ForeColor = Color.White;
            this.mute300.Location = new Point( 6, 69 );
            this.mute300.Name = "mute300";
            this.mute300.Size = new Size( 105, 17 );
            this.mute300.TabIndex = 3;
            this.mute300.Text = "5 Minutes";
            this.mute300.Click += new EventHandler( this.mute_Click );
            // 
            // mute60
            // 
            this.mute60.Cursor = Cursors.Hand;
            this.mute60.Font = new Font( "Franklin Gothic Medium", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)) );
            this.mute60.ForeColor = Color.White;
            this.mute60.Location = new Point( 6, 48 );
            this.mute60.Name = "mute60";
            this.mute60.Size = new Size( 105, 17 );
            this.mute60.TabIndex = 2;
            this.mute60.Text = "1 Minute";
            this.mute60.Click += new EventHandler( this.mute_Click );
            // 
            // mute30
            // 
            this.mute30.Cursor = Cursors.Hand;
            this.mute30.Font = new Font( "Franklin Gothic Medium", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)) );
            this.mute30.ForeColor = Color.White;
            this.mute30.Location = new Point( 6, 27 );
            this.mute30.Name = "mute30";
            this.mute30.Size = new Size( 105, 17 );
            this.mute30.TabIndex = 1;
            this.mute30.Text = "30 Seconds";
            this.mute30.Click += new EventHandler( this.mute_Click );
            // 
            // mute0
            // 
            this.mute0.Cursor = Cursors.Hand;
            this.mute0.Font = new Font( "Franklin Gothic Medium", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)) );
            this.mute0.ForeColor = Color.White;
            this.mute0.Location = new Point( 6, 6 );
            this.mute0.Name = "mute0";
            this.mute0.Size = new Size( 105, 17 );
            this.mute0.TabIndex = 0;
            this.mute0.Text = "None";
            this.mute0.Click += new EventHandler( this.mute_Click );
            // 
            // mute
            // 
            this.mute.BackColor = Color.FromArgb( ((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))) );
            this.mute.BorderStyle = BorderStyle.None;
            this.mute.Cursor = Cursors.Hand;
            this.mute.Font = new Font( "Franklin Gothic Medium", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)) );
            this.mute.ForeColor = Color.White;
            this.mute.Location = new Point( 560, 378 );
            this.mute.Name = "mute";
            this.mute.ReadOnly = true;
            this.mute.Size = new Size( 87, 15 );
            this.mute.TabIndex = 126;
            this.mute.TabStop = false;
            this.mute.Click += new EventHandler( this.muteListBox_Click );
            // 
            // muteListBox
            // 
            this.muteListBox.BackColor = Color.Transparent;
            this.muteListBox.Image = global::WiFi_TH.Properties.Resources.dropDown;
            this.muteListBox.Location = new Point( 556, 377 );
            this.muteListBox.Name = "muteListBox";
            this.muteListBox.Size = new Size( 115, 19 );
            this.muteListBox.SizeMode = PictureBoxSizeMode.StretchImage;
            this.muteListBox.TabIndex = 131;
            this.muteListBox.TabStop = false;
            this.muteListBox.Click += new EventHandler( this.muteListBox_Click );
            // 
            // label15
            // 
            this.label15.AutoSize = true;
            this.label15.BackColor = Color.Transparent;
            this.label15.Font = new Font( "Franklin Gothic Medium", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)) );
            this.label15.ForeColor = Color.White;
            this.label15.Location = new Point( 246, 348 );
            this.label15.Name = "label15";
            this.label15.Size = new Size( 94, 17 );
            this.label15.TabIndex = 127;
            this.label15.Text = "Alert Auto Mute";
            this.label15.Click += new EventHandler( this.alertsettings_Click );
            // 
            // label16
            // 
            this.label16.AutoSize = true;
            this.label16.BackColor = Color.Transparent;
            this.label16.Font = new Font( "Franklin Gothic Medium", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)) );
            this.label16.ForeColor = Color.FromArgb( ((int)(((byte)(35)))), ((int)(((byte)(137)))), ((int)(((byte)(17)))) );
            this.label16.Location = new Point( 223, 346 );
            this.label16.Name = "label16";
            this.label16.Size = new Size( 26, 21 );
            this.label16.TabIndex = 129;
            this.label16.Text = "4)";
            this.label16.Click += new EventHandler( this.alertsettings_Click );
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = Color.Transparent;
            this.pictureBox3.Image = global::WiFi_TH.Properties.Resources.alarmmute;
            this.pictureBox3.Location = new Point( 71, 336 );
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new Size( 103, 94 );
            this.pictureBox3.SizeMode = PictureBoxSizeMode.StretchImage;
            this.pictureBox3.TabIndex = 128;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Click += new EventHandler( this.alertsettings_Click );
            // 
            // label17
            // 
            this.label17.AutoSize = true;
            this.label17.BackColor = Color.Transparent;
            this.label17.Font = new Font( "Franklin Gothic Medium", 9.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)) );
            this.label17.ForeColor = Color.White;
            this.label17.Location = new Point( 246, 370 );
            this.label17.Name = "label17";
            this.label17.Size = new Size( 229, 34 );
            this.label17.TabIndex = 130;
            this.label17.Text = "Automatically mute the audio alarm and\r\nstop the visual alarm after a set time.";
            this.label17.Click += new EventHandler( this.alertsettings_Click );
            // 
            // label18
            // 
            this.label18.AutoSize = true;
            this.label18.BackColor = Color.Transparent;
            this.label18.Font = new Font( "Franklin Gothic Medium", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)) );
            this.label18.ForeColor = Color.White;
            this.label18.Location = new Point( 246, 404 );
            this.label18.Name = "label18";
            this.label18.Size = new Size( 247, 30 );
            this.label18.TabIndex = 133;
            this.label18.Text = "Note: when muted, the Visual and Audio alarms\r\n(if enabled), will activate briefly every 30 seconds.";
            this.label18.Click += new EventHandler( this.alertsettings_Click );
            // 
            // nextoff
            // 
            this.nextoff.Anchor = ( (AnchorStyles)( ( AnchorStyles.Bottom | AnchorStyles.Right ) ) );
            this.nextoff.BackColor = Color.Transparent;
            this.nextoff.BackgroundImage = global::WiFi_TH.Properties.Resources.new_next;
            this.nextoff.BackgroundImageLayout = ImageLayout.Stretch;
            this.nextoff.Controls.Add( this.nextbutlab );
            this.nextoff.Cursor = Cursors.Hand;
            this.nextoff.Location = new Point( 692, 443 );
            this.nextoff.Name = "nextoff";
            this.nextoff.Size = new Size( 91, 29 );
            this.nextoff.TabIndex = 136;
            this.nextoff.Click += new EventHandler( this.nextoff_Click );
            // 
            // nextbutlab
            // 
            this.nextbutlab.Anchor = ( (AnchorStyles)( ( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
                        | AnchorStyles.Left )
                        | AnchorStyles.Right ) ) );
            this.nextbutlab.Cursor = Cursors.Hand;
            this.nextbutlab.Font = new Font( "Franklin Gothic Medium", 9.25F );
            this.nextbutlab.ForeColor = Color.White;
            this.nextbutlab.Location = new Point( 0, 0 );
            this.nextbutlab.Name = "nextbutlab";
            this.nextbutlab.Size = new Size( 91, 29 );
            this.nextbutlab.TabIndex = 0;
            this.nextbutlab.Text = "Next";
            this.nextbutlab.TextAlign = ContentAlignment.MiddleCenter;
            this.nextbutlab.Click += new EventHandler( this.nextoff_Click );
            // 
            // backoff
            // 
            this.backoff.Anchor = ( (AnchorStyles)( ( AnchorStyles.Bottom | AnchorStyles.Right ) ) );
            this.backoff.BackColor = Color.Transparent;
            this.backoff.BackgroundImage = global::WiFi_TH.Properties.Resources.new_back;
            this.backoff.BackgroundImageLayout = ImageLayout.Stretch;
            this.backoff.Controls.Add( this.backbutlab );
            this.backoff.Cursor = Cursors.Hand;
            this.backoff.Location = new Point( 601, 443 );
            this.backoff.Name = "backoff";
            this.backoff.Size = new Size( 90, 29 );
            this.backoff.TabIndex = 135;
            this.backoff.Click += new EventHandler( this.backoff_Click );
            // 
            // backbutlab
            // 
            this.backbutlab.Anchor = ( (AnchorStyles)( ( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
                        | AnchorStyles.Left )
                        | AnchorStyles.Right ) ) );
            this.backbutlab.Cursor = Cursors.Hand;
            this.backbutlab.Font = new Font( "Franklin Gothic Medium", 9.25F );
            this.backbutlab.ForeColor = Color.White;
            this.backbutlab.Location = new Point( 0, 0 );
            this.backbutlab.Name = "backbutlab";
            this.backbutlab.Size = new Size( 90, 29 );
            this.backbutlab.TabIndex = 0;
            this.backbutlab.Text = "Back";
            this.backbutlab.TextAlign = ContentAlignment.MiddleCenter;
            this.backbutlab.Click += new EventHandler( this.backoff_Click );
            // 
            // canceloff
            // 
            this.canceloff.Anchor = ( (AnchorStyles)( ( AnchorStyles.Bottom | AnchorStyles.Right ) ) );
            this.canceloff.BackColor = Color.Transparent;
            this.canceloff.BackgroundImage = global::WiFi_TH.Properties.Resources.new_cancel;
            this.canceloff.BackgroundImageLayout = ImageLayout.Stretch;
            this.canceloff.Controls.Add( this.cancelbutlab );
            this.canceloff.Cursor = Cursors.Hand;
            this.canceloff.Location = new Point( 509, 443 );
            this.canceloff.Name = "canceloff";
            this.canceloff.Size = new Size( 91, 29 );
            this.canceloff.TabIndex = 134;
            this.canceloff.Click += new EventHandler( this.canceloff_Click );
            // 
            // cancelbutlab
            // 
            this.cancelbutlab.Anchor = ( (AnchorStyles)( ( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
                        | AnchorStyles.Left )
                        | AnchorStyles.Right ) ) );
            this.cancelbutlab.Cursor = Cursors.Hand;
            this.cancelbutlab.Font = new Font( "Franklin Gothic Medium", 9.25F );
            this.cancelbutlab.ForeColor = Color.White;
            this.cancelbutlab.Location = new Point( 0, 0 );
            this.cancelbutlab.Name = "cancelbutlab";
            this.cancelbutlab.Size = new Size( 91, 29 );
            this.cancelbutlab.TabIndex = 0;
            this.cancelbutlab.Text = "Cancel";
            this.cancelbutlab.TextAlign = ContentAlignment.MiddleCenter;
            this.cancelbutlab.Click += new EventHandler( this.canceloff_Click );
            // 
            // alertsettings
            // 
            this.AutoScaleDimensions = new SizeF( 6F, 13F );
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.FromArgb( ((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))) );
            this.BackgroundImageLayout = ImageLayout.Stretch;
            this.ClientSize = new Size( 800, 489 );
            this.ControlBox = false;
            this.Controls.Add( this.nextoff );
            this.Controls.Add( this.backoff );
            this.Controls.Add( this.canceloff );
            this.Controls.Add( this.mutePanel );
            this.Controls.Add( this.label18 );
            this.Controls.Add( this.mute );
            this.Controls.Add( this.muteListBox );
            this.Controls.Add( this.label15 );
            this.Controls.Add( this.label16 );
            this.Controls.Add( this.pictureBox3 );
            this.Controls.Add( this.label17 );
            this.Controls.Add( this.label6 );
            this.Controls.Add( this.label14 );
            this.Controls.Add( this.label9 );
            this.Controls.Add( this.label12 );
            this.Controls.Add( this.label10 );
            this.Controls.Add( this.noaudio );
            this.Controls.Add( this.audio );
            this.Controls.Add( this.label11 );
            this.Controls.Add( this.label4 );
            this.Controls.Add( this.audiooff );
            this.Controls.Add( this.audioon );
            this.Controls.Add( this.label5 );
            this.Controls.Add( this.pictureBox2 );
            this.Controls.Add( this.novisalarm );
            this.Controls.Add( this.visalarm );
            this.Controls.Add( this.label7 );
            this.Controls.Add( this.label8 );
            this.Controls.Add( this.visualoff );
            this.Controls.Add( this.visualon );
            this.Controls.Add( this.label13 );
            this.Controls.Add( this.label3 );
            this.Controls.Add( this.wifithname );
            this.Controls.Add( this.pictureBox1 );
            this.Controls.Add( this.label2 );
            this.Controls.Add( this.pictureBox7 );
            this.Controls.Add( this.pictureBox4 );
            this.Controls.Add( this.batlevel );
            this.Controls.Add( this.pictureBox6 );
            this.Controls.Add( this.label1 );
            this.DoubleBuffered = true;
            this.FormBorderStyle = FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "alertsettings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.Text = "alertsettings";
            this.Load += new EventHandler( this.startpage_Load );
            this.Shown += new EventHandler( this.settings_Shown );
            this.Click += new EventHandler( this.alertsettings_Click );
            ((ISupportInitialize)(this.visualoff)).EndInit();
            ((ISupportInitialize)(this.visualon)).EndInit();
            ((ISupportInitialize)(this.pictureBox1)).EndInit();
            ((ISupportInitialize)(this.pictureBox7)).EndInit();
            ((ISupportInitialize)(this.pictureBox4)).EndInit();
            ((ISupportInitialize)(this.batlevel)).EndInit();
            ((ISupportInitialize)(this.pictureBox6)).EndInit();
            ((ISupportInitialize)(this.audiooff)).EndInit();
            ((ISupportInitialize)(this.audioon)).EndInit();
            ((ISupportInitialize)(this.pictureBox2)).EndInit();
            this.mutePanel.ResumeLayout( false );
            ((ISupportInitialize)(this.muteListBox)).EndInit();
            ((ISupportInitialize)(this.pictureBox3)).EndInit();
            this.nextoff.ResumeLayout( false );
            this.backoff.ResumeLayout( false );
            this.canceloff.ResumeLayout( false );
            this.ResumeLayout( false );
            this.PerformLayout();
        }
        #endregion
    }
}
