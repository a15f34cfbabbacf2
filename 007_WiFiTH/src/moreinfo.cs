/*
 * Shows one sensor's properties in a fixed-size dialog. The constructor only builds the scrolling
 * panel and the OK button, and the Load handler does all the database work. It reads the sensor's
 * row by id and replaces the name with any pending sensorsup name. It then adds one translated
 * caption and one white value per property. Alert-type sensors skip the sampling, unit and
 * alarm-limit lines, and when no row matches, a single "Sensor" line with an error message is
 * shown instead.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace WiFi_TH
{
    /// <summary>
    /// The properties of one sensor (sensorlist "More Info" and the properties button), read from its
    /// sensors row and shown as name / value lines; a name waiting in sensorsup is shown as the name.
    /// </summary>
    public class moreinfo : Form
    {
        private int m_sensorid;
        private Panel lines;
        private Button okbut;

        public moreinfo(int sensorid)
        {
            m_sensorid = sensorid;
            this.Text = Config.getTrans("moreinfo", "", "Properties");
            this.Name = "moreinfo";
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.BackColor = Color.FromArgb(61, 59, 60);
            this.ClientSize = new Size(420, 500);
            lines = new Panel();
            lines.Name = "lines";
            lines.SetBounds(10, 10, 400, 445);
            lines.AutoScroll = true;
            this.Controls.Add(lines);
            okbut = new Button();
            okbut.Name = "okbut";
            okbut.Text = Config.getTrans("moreinfo", "", "OK");
            okbut.ForeColor = Color.White;
            okbut.FlatStyle = FlatStyle.Flat;
            okbut.DialogResult = DialogResult.OK;
            okbut.SetBounds(330, 462, 80, 28);
            this.Controls.Add(okbut);
            this.AcceptButton = okbut;
            this.Load += new EventHandler(moreinfo_Load);
        }

        private void addline(string name, string value)
        {
            // Each call adds two labels, so Controls.Count / 2 is the number of lines already
            // present and sets both the row and the name suffix. For example, after three lines
            // Count is 6, so the fourth line sits at top 66 with names name_3 and value_3.
            int top = lines.Controls.Count / 2 * 22;
            Label n = new Label();
            n.Name = "name_" + lines.Controls.Count / 2;
            n.Text = Config.getTrans("moreinfo", "", name);
            n.ForeColor = Config.getColour();
            n.SetBounds(0, top, 150, 20);
            Label v = new Label();
            v.Name = "value_" + lines.Controls.Count / 2;
            v.Text = value;
            // Shows an '&' in a value, such as a network name, as written instead of treating it
            // as a mnemonic prefix.
            v.UseMnemonic = false;
            v.ForeColor = Color.White;
            v.SetBounds(155, top, 225, 20);
            lines.Controls.Add(n);
            lines.Controls.Add(v);
        }

        /// <summary>Limits are stored in °C; a °F sensor shows them in °F (unit " °F").</summary>
        private string alarmtext(DataRow r, string flag, string limit, string unit)
        {
            // A limit shows only when its enable column is the string "1" and the limit is not
            // null; otherwise it shows the translated "Disabled".
            if (r[flag].ToString() != "1" || r[limit] == DBNull.Value) return Config.getTrans("moreinfo", "", "Disabled");
            double v = Convert.ToDouble(r[limit]);
            // For example, tempmin 20 with unit " °C" shows "20 °C", while a " °F" sensor first
            // converts 20 through sensorlist.ctof. Humidity calls pass "", so the number has no
            // unit suffix.
            if (unit == " °F") v = sensorlist.ctof(v);
            // The invariant culture keeps a '.' decimal point whatever the PC's regional settings.
            return v.ToString(CultureInfo.InvariantCulture) + unit;
        }

        private void moreinfo_Load(object sender, EventArgs e)
        {
            DataTable t = new DataTable();
            // OleDb matches '?' placeholders by position, so the parameter name has no effect.
            OleDbCommand cmd = new OleDbCommand("SELECT * from sensors where sensorid = ?", globalclass.dbconn);
            cmd.Parameters.AddWithValue("@sensorid", m_sensorid);
            OleDbDataAdapter ad = new OleDbDataAdapter(cmd);
            ad.Fill(t);
            ad.Dispose();
            if (t.Rows.Count == 0)
            {
                addline("Sensor", Config.getTrans("msgbox", "", "Unable to locate selected sensor"));
                return;
            }
            DataRow r = t.Rows[0];
            string name = r["sensorname"].ToString();
            cmd = new OleDbCommand("SELECT sensorname from sensorsup where sensorid = ?", globalclass.dbconn);
            cmd.Parameters.AddWithValue("@sensorid", m_sensorid);
            object up = cmd.ExecuteScalar();
            cmd.Dispose();
            // ExecuteScalar gives null when sensorsup has no row and DBNull when the column is
            // empty; either way the sensors name stays.
            if (up != null && up != DBNull.Value) name = up.ToString();
            // A tempunit of "1" means °C; any other value, including null, is treated as °F.
            string unit = r["tempunit"].ToString() == "1" ? " °C" : " °F";
            // Any type name containing "alert" in any letter case counts as an alert module.
            bool alert = r["sensortype"].ToString().ToLower().Contains("alert");

            addline("Name", name);
            addline("Type", r["sensortype"].ToString());
            addline("MAC Address", r["macaddress"].ToString());
            addline("IP Address", r["ipaddress"].ToString());
            addline("Network", r["ssid"].ToString());
            // Prefers fullsensorfv when it is present and non-empty, otherwise falls back to
            // firmwareversion.
            addline("Firmware", r["fullsensorfv"] != DBNull.Value && r["fullsensorfv"].ToString() != "" ? r["fullsensorfv"].ToString() : r["firmwareversion"].ToString());
            addline("Date Added", r["dateadded"].ToString());
            addline("Signal", r["rssi"].ToString() + "%");
            addline("Battery", r["battery"].ToString() + "%");
            addline("Alarm", Convert.ToBoolean(r["alarmon"]) ? Config.getTrans("moreinfo", "", "On") : Config.getTrans("moreinfo", "", "Off"));
            if (!alert)
            {
                addline("Sample Period", r["sampleperiod"].ToString() + " " + Config.getTrans("moreinfo", "", "seconds"));
                addline("Samples Per Transmit", r["nosamples"].ToString());
                addline("Unit", unit.Trim());
                addline("Low Alarm", alarmtext(r, "tempminalarm", "tempmin", unit));
                addline("High Alarm", alarmtext(r, "tempmaxalarm", "tempmax", unit));
                addline("Low Alarm 2", alarmtext(r, "humidminalarm", "humidmin", ""));
                addline("High Alarm 2", alarmtext(r, "humidmaxalarm", "humidmax", ""));
                addline("Last Reading", r["maxrecdate"].ToString());
            }
            // An updated value of "1" means settings are stored but not yet taken by the sensor.
            addline("Settings", r["updated"].ToString() == "1" ? Config.getTrans("sensorlist", "", "Setup Pending") : Config.getTrans("moreinfo", "", "Up to date"));
        }
    }
}
