/*
 * Builds the sensor settings page in code. On Load, loadsensor copies into globalclass the first
 * selected sensor's row, any name waiting for it in sensorsup, and the lowest firmware version
 * across the selection. The page then fills its controls from globalclass, snapping the stored
 * sample period and transmit interval to the nearest listed entry. Next checks the names and that
 * the interval is a whole number of periods. It writes the choices back, converts the temperature
 * limits if the unit changed, and asks the parent to show wifisensorset.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace WiFi_TH
{
    /// <summary>
    /// First page of changing sensors' settings over WiFi (sensor list, Configure): the name (and,
    /// for two-channel types, the channel names) of one sensor, or the common values of several,
    /// plus sample period, transmit interval and unit. It loads the first selected sensor's stored
    /// settings into globalclass (limits in the sensor's unit), which the alarm pages after it
    /// (wifisensorset, wifisensorset2) and wifisuccess read; minsensorfv is the lowest firmware of
    /// the selection. Next saves the page into globalclass and goes on to wifisensorset.
    /// </summary>
    public class wifisettings : setuppage
    {
        /// <summary>
        /// Sensor numbers from the comma-separated globalclass.sensorlistvals. Their count decides
        /// between single and several, and every one is queried for its firmware version.
        /// </summary>
        private string[] sensornos;
        private TextBox wifithname, ch1name, ch2name;
        private Label ch1lab, ch2lab;
        private ComboBox samplelist, translist;
        private RadioButton tempc, tempf;

        // Sample periods and transmit intervals offered, in seconds.
        private static readonly int[] periods = { 10, 15, 20, 30, 60, 120, 300, 600, 900, 1200, 1800, 3600, 7200, 14400, 21600, 43200 };
        /// <summary>
        /// Intervals run from 60 seconds to 12 hours. Next stores the choice as a sample count
        /// (interval / period) rather than in seconds.
        /// </summary>
        private static readonly int[] intervals = { 60, 120, 300, 600, 900, 1200, 1800, 3600, 7200, 14400, 21600, 43200 };

        /// <summary>
        /// The channel labels and boxes are always created and are hidden on Load when not needed.
        /// The label font loop covers every label made before it, including ch1lab and ch2lab.
        /// </summary>
        public wifisettings(outerwin outr) : base(outr, "wifisettings", "SENSOR SETTINGS")
        {
            sensornos = globalclass.sensorlistvals.Split(',');
            this.BackColor = Color.FromArgb(65, 65, 65);
            label(Config.getTrans("wifisettings", "", "Name"), 60, 90, 180, 25);
            wifithname = addbox("wifithname", 250, 90);
            wifithname.MaxLength = 12;
            ch1lab = label(Config.getTrans("wifisettings", "", "Channel 1 Name"), 60, 125, 180, 25);
            ch1name = addbox("ch1name", 250, 125);
            ch2lab = label(Config.getTrans("wifisettings", "", "Channel 2 Name"), 60, 160, 180, 25);
            ch2name = addbox("ch2name", 250, 160);
            label(Config.getTrans("wifisettings", "", "Sample Period"), 60, 210, 180, 25);
            samplelist = addlist("samplelist", periods, 250, 210);
            label(Config.getTrans("wifisettings", "", "Transmit Interval"), 60, 250, 180, 25);
            translist = addlist("translist", intervals, 250, 250);
            label(Config.getTrans("wifisettings", "", "Temperature Unit"), 60, 290, 180, 25);
            foreach (Control c in this.Controls) if (c is Label) c.Font = new Font("Franklin Gothic Medium", 11.25F);
            title.Name = "label1";
            title.Font = new Font("Franklin Gothic Medium", 18F);
            title.ForeColor = Config.getColour();
            title.SetBounds(40, 25, 500, 35);
            tempc = new RadioButton();
            tempc.Name = "tempc";
            // tempc and tempf share the page as their container, so checking one clears the other.
            // Next reads only tempc.
            tempc.Text = "°C";
            tempc.ForeColor = Color.White;
            tempc.BackColor = Color.Transparent;
            tempc.SetBounds(250, 290, 60, 25);
            this.Controls.Add(tempc);
            tempf = new RadioButton();
            tempf.Name = "tempf";
            tempf.Text = "°F";
            tempf.ForeColor = Color.White;
            tempf.BackColor = Color.Transparent;
            tempf.SetBounds(320, 290, 60, 25);
            this.Controls.Add(tempf);

            button("canceloff", Properties.Resources.new_cancel, Properties.Resources.new_cancel_on, "Cancel", 509, canceloff_Click);
            button("backoff", Properties.Resources.new_back, Properties.Resources.new_back_on, "Back", 601, backoff_Click);
            button("nextoff", Properties.Resources.new_next, Properties.Resources.new_next_on, "Next", 692, nextoff_Click);
            foreach (Control c in this.Controls) if (c is Panel) c.Controls[0].Font = new Font("Franklin Gothic Medium", 9.25F);

            this.Load += new EventHandler(wifisettings_Load);
        }

        /// <summary>
        /// Creates a 200 by 25 text box at the given point in the page's label font, adds it to the
        /// page and returns it.
        /// </summary>
        private TextBox addbox(string name, int x, int y)
        {
            TextBox t = new TextBox();
            t.Name = name;
            t.Font = new Font("Franklin Gothic Medium", 11.25F);
            t.SetBounds(x, y, 200, 25);
            this.Controls.Add(t);
            return t;
        }

        /// <summary>
        /// Items follow the order of secs, so SelectedIndex i stands for secs[i]; select and Next
        /// both rely on this.
        /// </summary>
        private ComboBox addlist(string name, int[] secs, int x, int y)
        {
            ComboBox c = new ComboBox();
            c.Name = name;
            c.DropDownStyle = ComboBoxStyle.DropDownList;
            foreach (int s in secs) c.Items.Add(sectext(s));
            c.SetBounds(x, y, 200, 25);
            this.Controls.Add(c);
            return c;
        }

        /// <summary>
        /// Turns seconds into list text: 15 gives "15 Seconds", 60 gives "1 Minute", 300 gives "5
        /// Minutes", 3600 gives "1 Hour" and 43200 gives "12 Hours".
        /// </summary>
        private static string sectext(int s)
        {
            if (s < 60) return s + " " + Config.getTrans("itemlist", "", "Seconds");
            if (s == 60) return "1 " + Config.getTrans("itemlist", "", "Minute");
            if (s < 3600) return s / 60 + " " + Config.getTrans("itemlist", "", "Minutes");
            if (s == 3600) return "1 " + Config.getTrans("itemlist", "", "Hour");
            return s / 3600 + " " + Config.getTrans("itemlist", "", "Hours");
        }

        /// <summary>
        /// Selects the entry nearest to value, and the strict &lt; keeps the earlier entry on a
        /// tie. For intervals and 1000, 900 is 100 away and 1200 is 200 away, so 15 Minutes is
        /// chosen. A value of 0 or below picks the first entry.
        /// </summary>
        private static void select(ComboBox c, int[] secs, int value)
        {
            int best = 0;
            for (int i = 0; i < secs.Length; i++)
                if (Math.Abs(secs[i] - value) < Math.Abs(secs[best] - value)) best = i;
            c.SelectedIndex = best;
        }

        /// <summary>
        /// Reads an integer column, giving def when it is null.
        /// </summary>
        private static int num(DataRow r, string col, int def)
        {
            return r[col] == DBNull.Value ? def : Convert.ToInt32(r[col]);
        }

        /// <summary>
        /// Reads a double column, giving 0 when it is null.
        /// </summary>
        private static double dbl(DataRow r, string col)
        {
            return r[col] == DBNull.Value ? 0 : Convert.ToDouble(r[col]);
        }

        /// <summary>
        /// The first selected sensor's row (and a name waiting in sensorsup) into globalclass.
        /// Limits are stored in °C; a °F sensor's pages show and edit them in °F, as after a USB read.
        /// </summary>
        private void loadsensor()
        {
            // Rows[0] expects the first selected sensor's row to exist.
            DataTable t = new DataTable();
            OleDbCommand cmd = new OleDbCommand("SELECT * from sensors where sensorno = ?", globalclass.dbconn);
            cmd.Parameters.AddWithValue("@sensorno", Convert.ToInt32(sensornos[0]));
            OleDbDataAdapter ad = new OleDbDataAdapter(cmd);
            ad.Fill(t);
            ad.Dispose();
            DataRow r = t.Rows[0];
            // ExecuteScalar gives null when sensorsup has no row for this sensorid, and DBNull
            // when its name is null. In both cases the name falls back to the sensors row.
            cmd = new OleDbCommand("SELECT sensorname from sensorsup where sensorid = ?", globalclass.dbconn);
            cmd.Parameters.AddWithValue("@sensorid", r["sensorid"]);
            object upname = cmd.ExecuteScalar();
            cmd.Dispose();

            globalclass.sensortype = r["sensortype"].ToString();
            globalclass.macaddress = r["macaddress"].ToString();
            globalclass.sensorname = upname != null && upname != DBNull.Value ? upname.ToString() : r["sensorname"].ToString();
            // A null unit reads as 1 (°C); 0 is °F, matching the radio buttons checked on Load.
            globalclass.tempunit = num(r, "tempunit", 1);
            globalclass.sampleperiod = num(r, "sampleperiod", Config.sampleperiod);
            globalclass.nosamples = num(r, "nosamples", Config.nosamples);
            globalclass.tempminalarm = num(r, "tempminalarm", 0);
            globalclass.tempmaxalarm = num(r, "tempmaxalarm", 0);
            globalclass.humidminalarm = num(r, "humidminalarm", 0);
            globalclass.humidmaxalarm = num(r, "humidmaxalarm", 0);
            globalclass.tempalarmhold = num(r, "tempalarmhold", 0);
            globalclass.humidalarmhold = num(r, "humidalarmhold", 0);
            globalclass.probetype = num(r, "probetype", 0);
            globalclass.probetype2 = num(r, "probetype2", 0);
            // A null maxnoprobes reads as -1 rather than 0.
            globalclass.noprobes = num(r, "maxnoprobes", -1);
            globalclass.alarmdelay = num(r, "alarmdelay", 0);
            globalclass.alarmdelay2 = num(r, "channel2alarmdelay", 0);
            globalclass.audit = num(r, "audit", 0);
            globalclass.tempmin = dbl(r, "tempmin");
            globalclass.tempmax = dbl(r, "tempmax");
            globalclass.humidmin = (float)dbl(r, "humidmin");
            globalclass.humidmax = (float)dbl(r, "humidmax");
            // Two-channel types keep channel 2 (a temperature) in the humidity columns.
            globalclass.tempmin2 = dbl(r, "humidmin");
            globalclass.tempmax2 = dbl(r, "humidmax");
            // Channel 2's alarm flags and hold are copies of the humidity values read above.
            globalclass.tempminalarm2 = globalclass.humidminalarm;
            globalclass.tempmaxalarm2 = globalclass.humidmaxalarm;
            globalclass.tempalarmhold2 = globalclass.humidalarmhold;
            // Only the four temperature limits are converted here. Humidity limits, alarm flags
            // and holds stay as read.
            if (globalclass.tempunit == 0)
            {
                globalclass.tempmin = wifisuccess.ctof(globalclass.tempmin);
                globalclass.tempmax = wifisuccess.ctof(globalclass.tempmax);
                globalclass.tempmin2 = wifisuccess.ctof(globalclass.tempmin2);
                globalclass.tempmax2 = wifisuccess.ctof(globalclass.tempmax2);
            }
            // Null channel names fall back to translated defaults. The orig copies keep the loaded
            // names apart from channel1name and channel2name, which Next may overwrite.
            globalclass.origchannel1name = r["ch1name"] == DBNull.Value ? Config.getTrans("misc", "", "Ch1 Temperature") : r["ch1name"].ToString();
            globalclass.origchannel2name = r["ch2name"] == DBNull.Value ? Config.getTrans("misc", "", "Ch2 Temperature") : r["ch2name"].ToString();
            globalclass.channel1name = globalclass.origchannel1name;
            globalclass.channel2name = globalclass.origchannel2name;
            globalclass.newsession = false;

            // The pages after this one offer only what every selected sensor's firmware has.
            double minfv = double.MaxValue;
            // Each selected sensor is queried, including the first again. A missing or unparsable
            // version counts as 0 and pulls the minimum down to 0. For example, "1.2" and "1.05"
            // give 1.05, and the invariant culture reads the dot whatever the system locale.
            foreach (string no in sensornos)
            {
                cmd = new OleDbCommand("SELECT firmwareversion from sensors where sensorno = ?", globalclass.dbconn);
                cmd.Parameters.AddWithValue("@sensorno", Convert.ToInt32(no));
                object fv = cmd.ExecuteScalar();
                cmd.Dispose();
                double v;
                if (fv == null || !double.TryParse(fv.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out v)) v = 0;
                minfv = Math.Min(minfv, v);
            }
            // Written with the invariant culture, so 1.05 is stored as "1.05".
            globalclass.minsensorfv = minfv.ToString(CultureInfo.InvariantCulture);
        }

        private void wifisettings_Load(object sender, EventArgs e)
        {
            // loadsensor must run first, because every line after it reads globalclass.
            loadsensor();
            bool several = sensornos.Length > 1;
            // The sensor counts as two-channel when its lower-cased type is el-wifi-dtc or
            // contains dtp.
            bool twochannel = globalclass.sensortype.ToLower() == "el-wifi-dtc" || globalclass.sensortype.ToLower().Contains("dtp");
            // Several sensors keep their own names; only the common values change.
            wifithname.Text = several ? sensornos.Length + " " + Config.sensorname + "s" : globalclass.sensorname;
            wifithname.Enabled = !several;
            ch1name.Text = globalclass.channel1name;
            ch2name.Text = globalclass.channel2name;
            // Channel names are shown only for a single two-channel sensor. Hidden boxes are
            // skipped by checkname and are not saved on Next.
            ch1lab.Visible = ch1name.Visible = ch2lab.Visible = ch2name.Visible = twochannel && !several;
            select(samplelist, periods, globalclass.sampleperiod);
            // The interval is stored as a count of samples, so its length in seconds is period
            // times count; for example, 60 × 5 = 300 selects 5 Minutes.
            select(translist, intervals, globalclass.sampleperiod * globalclass.nosamples);
            tempc.Checked = globalclass.tempunit == 1;
            tempf.Checked = globalclass.tempunit == 0;
            // When Config.hideSection is true for section 2 or 3, that list is disabled, but its
            // selection is still saved on Next.
            if (Config.hideSection(2)) samplelist.Enabled = false;
            if (Config.hideSection(3)) translist.Enabled = false;
        }

        /// <summary>
        /// Returns true at once for a hidden or disabled box, so the same three calls suit one
        /// sensor or several. Otherwise it rejects an empty or invalid name, shows a message and
        /// focuses the box.
        /// </summary>
        private bool checkname(TextBox box, string what)
        {
            if (!box.Visible || !box.Enabled) return true;
            if (box.Text.Trim() == "")
            {
                MessageBox.Show(Config.getTrans("msgbox", "", "You have not entered a name for the") + " " + what, Config.getTrans("msgboxlabel", "", "Missing Name"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                box.Focus();
                return false;
            }
            if (!globalclass.checkValidCharacters(box.Text))
            {
                MessageBox.Show(Config.getTrans("msgbox", "", "You have not entered a valid sensor name, it must be alphanumeric or the following symbols: -+*#_.()@&"), Config.getTrans("msgboxlabel", "", "Invalid Sensor Name"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                box.Focus();
                return false;
            }
            return true;
        }

        private void nextoff_Click(object sender, EventArgs e)
        {
            // || stops at the first failing box, so only one message appears.
            if (!checkname(wifithname, Config.sensorname) || !checkname(ch1name, Config.getTrans("wifisettings", "", "channel")) || !checkname(ch2name, Config.getTrans("wifisettings", "", "channel")))
                return;
            int period = periods[samplelist.SelectedIndex];
            int interval = intervals[translist.SelectedIndex];
            // The sensor transmits after a whole number of readings, at least one a minute.
            if (interval < period || interval % period != 0)
            {
                MessageBox.Show(Config.getTrans("msgbox", "", "The transmit interval must be a whole number of sample periods"), Config.getTrans("msgboxlabel", "", "Invalid Transmission Readings"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (wifithname.Enabled) globalclass.sensorname = wifithname.Text.Trim();
            // ch1name.Visible stands for both channel boxes, which Load shows and hides together.
            if (ch1name.Visible)
            {
                globalclass.channel1name = ch1name.Text.Trim();
                globalclass.channel2name = ch2name.Text.Trim();
            }
            globalclass.sampleperiod = period;
            // This division is exact, since the check above made interval a multiple of period.
            globalclass.nosamples = interval / period;
            int unit = tempc.Checked ? 1 : 0;
            // globalclass.tempunit is set to the new unit below, so a second Next with the same
            // choice does not convert the limits again.
            if (unit != globalclass.tempunit)
            {
                // The alarm pages edit the limits in the unit chosen here.
                if (unit == 1)
                {
                    globalclass.tempmin = wifisuccess.ftoc(globalclass.tempmin);
                    globalclass.tempmax = wifisuccess.ftoc(globalclass.tempmax);
                    globalclass.tempmin2 = wifisuccess.ftoc(globalclass.tempmin2);
                    globalclass.tempmax2 = wifisuccess.ftoc(globalclass.tempmax2);
                }
                else
                {
                    globalclass.tempmin = wifisuccess.ctof(globalclass.tempmin);
                    globalclass.tempmax = wifisuccess.ctof(globalclass.tempmax);
                    globalclass.tempmin2 = wifisuccess.ctof(globalclass.tempmin2);
                    globalclass.tempmax2 = wifisuccess.ctof(globalclass.tempmax2);
                }
                globalclass.tempunit = unit;
            }
            m_parent.Cursor = Cursors.WaitCursor;
            m_parent.ff = new FormFreezer(this, m_parent, true);
            // Sets the wait cursor and a FormFreezer on the parent, then asks it to show
            // wifisensorset.
            m_parent.showwifisensorset();
        }

        private void backoff_Click(object sender, EventArgs e)
        {
            // Leaves without copying this page's controls into globalclass; the values loadsensor
            // set stay.
            m_parent.hidewifisettings();
        }

        private void canceloff_Click(object sender, EventArgs e)
        {
            // Hands cancelling to the parent; nothing on this page is saved.
            m_parent.cancelit1();
        }
    }
}
