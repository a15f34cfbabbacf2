/*
 * Builds the alert-module settings page in code. On Load it reads the sensors row for the first
 * number in globalclass.sensorlistvals into globalclass, then fills the controls from globalclass.
 * Next validates the name, but only when a single module is selected. It then copies the controls
 * back into globalclass and asks the parent window to show wifisuccess. The module list is split
 * once in the constructor.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;

namespace WiFi_TH
{
    /// <summary>
    /// Changing alert modules' settings over WiFi (sensor list, Configure on alert modules): the
    /// name of one module, and for one or several the audio alarm (tone, volume), the visual alarm
    /// and the auto-mute time. It loads the first selected module's stored settings; Next saves the
    /// page into globalclass (sensorname, audioalert, alertsound "Audio N", alertvol, visualalert,
    /// alertmute) and goes on to wifisuccess, which writes the sensorsup rows.
    /// </summary>
    public class wifialertsettings : setuppage
    {
        /// <summary>
        /// Module numbers from the comma-separated globalclass.sensorlistvals. Only the first is
        /// read from the database; the count decides whether the name can be edited.
        /// </summary>
        private string[] sensornos;
        private TextBox wifithname;
        private CheckBox audio, visalarm;
        private ComboBox tonelist, mutelist;
        private NumericUpDown volume;

        // Auto-mute times offered, in seconds (as the USB alert settings page).
        private static readonly int[] mutes = { 0, 30, 60, 300, 600, 900, 1800, 2700, 3600 };

        /// <summary>
        /// Controls sit at fixed pixel positions. The label font loop reaches only labels added
        /// before it. The Panel font loop runs after the three button calls, so it includes any
        /// Panel those calls add.
        /// </summary>
        public wifialertsettings(outerwin outr) : base(outr, "wifialertsettings", "GENERAL SETTINGS")
        {
            sensornos = globalclass.sensorlistvals.Split(',');
            this.BackColor = Color.FromArgb(65, 65, 65);
            label(Config.getTrans("alertsettings", "", "Name"), 60, 90, 180, 25);
            wifithname = new TextBox();
            wifithname.Name = "wifithname";
            wifithname.MaxLength = 12;
            wifithname.SetBounds(250, 90, 200, 25);
            this.Controls.Add(wifithname);
            audio = addcheck("audio", Config.getTrans("alertsettings", "", "Audio Alarm"), 60, 140);
            label(Config.getTrans("alertset", "", "Tone"), 80, 175, 160, 25);
            tonelist = new ComboBox();
            tonelist.Name = "tonelist";
            tonelist.DropDownStyle = ComboBoxStyle.DropDownList;
            // Item i-1 is tone i, so the N in "Audio N" maps straight to an index on Load, and
            // tonelist.Text can be stored unchanged on Next.
            for (int i = 1; i <= 9; i++) tonelist.Items.Add("Audio " + i);
            tonelist.SetBounds(250, 175, 200, 25);
            this.Controls.Add(tonelist);
            label(Config.getTrans("alertset", "", "Volume"), 80, 210, 160, 25);
            volume = new NumericUpDown();
            volume.Name = "volume";
            // Load clamps the volume into this 1 to 10 range before assigning it, because
            // NumericUpDown throws on a Value outside Minimum and Maximum.
            volume.Minimum = 1;
            volume.Maximum = 10;
            volume.SetBounds(250, 210, 80, 25);
            this.Controls.Add(volume);
            visalarm = addcheck("visalarm", Config.getTrans("alertsettings", "", "Visual Alarm"), 60, 255);
            label(Config.getTrans("alertsettings", "", "Alert Auto Mute"), 60, 300, 180, 25);
            foreach (Control c in this.Controls) if (c is Label) c.Font = new Font("Franklin Gothic Medium", 11.25F);
            title.Name = "label1";
            title.Text = Config.getTrans("alertsettings", "", "GENERAL SETTINGS");
            title.Font = new Font("Franklin Gothic Medium", 18F);
            title.ForeColor = Config.getColour();
            title.SetBounds(40, 25, 500, 35);
            mutelist = new ComboBox();
            mutelist.Name = "mutelist";
            mutelist.DropDownStyle = ComboBoxStyle.DropDownList;
            // Items follow the order of mutes, so SelectedIndex i means mutes[i] on Next. For
            // example, 0 shows None, 30 shows 30 Seconds, 2700 shows 45 Minutes (2700 / 60) and
            // 3600 shows 1 Hour.
            foreach (int m in mutes)
                mutelist.Items.Add(m == 0 ? Config.getTrans("alertsettings", "", "None") : m < 60 ? m + " " + Config.getTrans("itemlist", "", "Seconds") : m == 60 ? "1 " + Config.getTrans("itemlist", "", "Minute") : m < 3600 ? m / 60 + " " + Config.getTrans("itemlist", "", "Minutes") : "1 " + Config.getTrans("itemlist", "", "Hour"));
            mutelist.SetBounds(250, 300, 200, 25);
            this.Controls.Add(mutelist);

            button("canceloff", Properties.Resources.new_cancel, Properties.Resources.new_cancel_on, "Cancel", 509, canceloff_Click);
            button("backoff", Properties.Resources.new_back, Properties.Resources.new_back_on, "Back", 601, backoff_Click);
            button("nextoff", Properties.Resources.new_next, Properties.Resources.new_next_on, "Next", 692, nextoff_Click);
            foreach (Control c in this.Controls) if (c is Panel) c.Controls[0].Font = this.Font;

            this.Load += new EventHandler(wifialertsettings_Load);
        }

        /// <summary>
        /// Creates a white, transparent-backed 250 by 25 check box at the given point, adds it to
        /// the page and returns it so the caller can keep it in a field.
        /// </summary>
        private CheckBox addcheck(string name, string text, int x, int y)
        {
            CheckBox c = new CheckBox();
            c.Name = name;
            c.Text = text;
            c.BackColor = Color.Transparent;
            c.ForeColor = Color.White;
            c.Font = new Font("Franklin Gothic Medium", 11.25F);
            c.SetBounds(x, y, 250, 25);
            this.Controls.Add(c);
            return c;
        }

        /// <summary>
        /// Fills globalclass from the first selected module's row, then fills the controls from
        /// globalclass. Rows[0] expects that row to exist. The name is read from sensors alone.
        /// </summary>
        private void wifialertsettings_Load(object sender, EventArgs e)
        {
            DataTable t = new DataTable();
            OleDbCommand cmd = new OleDbCommand("SELECT * from sensors where sensorno = ?", globalclass.dbconn);
            cmd.Parameters.AddWithValue("@sensorno", Convert.ToInt32(sensornos[0]));
            OleDbDataAdapter ad = new OleDbDataAdapter(cmd);
            ad.Fill(t);
            ad.Dispose();
            DataRow r = t.Rows[0];
            globalclass.sensortype = r["sensortype"].ToString();
            globalclass.sensorname = r["sensorname"].ToString();
            globalclass.minsensorfv = r["firmwareversion"].ToString();
            // A null volume reads as 0, and audio counts as on only for a volume above 0.
            globalclass.alertvol = r["alertvol"] == DBNull.Value ? 0 : Convert.ToInt32(r["alertvol"]);
            globalclass.audioalert = globalclass.alertvol > 0;
            // Null or any tone below 1 gives "Audio 1"; for example, 0 gives "Audio 1" and 4 gives
            // "Audio 4".
            globalclass.alertsound = "Audio " + (r["alerttone"] == DBNull.Value ? 1 : Math.Max(1, Convert.ToInt32(r["alerttone"])));
            globalclass.visualalert = r["visualalert"] != DBNull.Value && Convert.ToBoolean(r["visualalert"]);
            globalclass.alertmute = r["alertmute"] == DBNull.Value ? 0 : Convert.ToInt32(r["alertmute"]);

            bool several = sensornos.Length > 1;
            // With several modules the box shows their count, e.g. "3 alert modules", and is
            // disabled, so each module keeps its own name.
            wifithname.Text = several ? sensornos.Length + " " + Config.getTrans("alertsettings", "", "alert modules") : globalclass.sensorname;
            wifithname.Enabled = !several;
            audio.Checked = globalclass.audioalert;
            // Strips "Audio", caps N at 9 and subtracts 1: "Audio 4" gives index 3 and "Audio 12"
            // gives 8. The tone is kept at 1 or more when read, so the index is never negative.
            tonelist.SelectedIndex = Math.Min(9, Convert.ToInt32(globalclass.alertsound.Replace("Audio", "").Trim())) - 1;
            // A volume of 0 (audio off) shows 5 as a starting value. Other values are clamped, so
            // 15 shows 10.
            volume.Value = Math.Max(1, Math.Min(10, globalclass.alertvol == 0 ? 5 : globalclass.alertvol));
            visalarm.Checked = globalclass.visualalert;
            // A stored mute not in mutes, e.g. 120, gives IndexOf -1, which Max turns into index 0
            // (None).
            mutelist.SelectedIndex = Math.Max(0, Array.IndexOf(mutes, globalclass.alertmute));
        }

        private void nextoff_Click(object sender, EventArgs e)
        {
            // With several modules, sensorname keeps the value Load read.
            if (wifithname.Enabled)
            {
                if (wifithname.Text.Trim() == "")
                {
                    MessageBox.Show(Config.getTrans("msgbox", "", "You have not entered a name for the alert module"), Config.getTrans("msgboxlabel", "", "Missing Name"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                if (!globalclass.checkValidCharacters(wifithname.Text))
                {
                    MessageBox.Show(Config.getTrans("msgbox", "", "You have not entered a valid sensor name, it must be alphanumeric or the following symbols: -+*#_.()@&"), Config.getTrans("msgboxlabel", "", "Invalid Sensor Name"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
                globalclass.sensorname = wifithname.Text.Trim();
            }
            globalclass.audioalert = audio.Checked;
            globalclass.alertsound = tonelist.Text;
            // The volume is kept even with audio unchecked; audioalert alone carries on or off.
            globalclass.alertvol = Convert.ToInt32(volume.Value);
            globalclass.visualalert = visalarm.Checked;
            // Relies on mutelist holding one item per mutes entry, in the same order.
            globalclass.alertmute = mutes[mutelist.SelectedIndex];
            m_parent.Cursor = Cursors.WaitCursor;
            m_parent.ff = new FormFreezer(this, m_parent, true);
            // Sets the wait cursor and a FormFreezer on the parent, then asks it to show
            // wifisuccess.
            m_parent.showwifisuccess();
        }

        private void backoff_Click(object sender, EventArgs e)
        {
            // Leaves without copying this page's controls into globalclass.
            m_parent.hidewifisettings();
        }

        private void canceloff_Click(object sender, EventArgs e)
        {
            m_parent.cancelit1();
        }
    }
}
