/*
 * Rebuilds the sensor display inside innerPanel from the database. It reloads every sensors row
 * into the shared DataSet ds, takes names from sensorsup where a matching sensorid exists, and
 * turns each stored reading into whole, fraction and humidity text. It then builds one set of
 * controls per sensor: a horizontal row in the normal and list views, or a square tile in any
 * other view such as grid. Every control name ends with the row's sensorno, which is how the
 * selection pass after the loop finds a sensor's panel and radio. The work runs between freezing
 * the parent form and unfreezing it, with the next-read timer off, and ends by restoring the
 * selection and calling updatesensors.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.Data;
using System.Globalization;
using System.Management;
using CustomControls;
using System.Data.OleDb;

namespace WiFi_TH
{
    public partial class sensorlist : Form
    {
        /// <summary>
        /// Discards and recreates every control in innerPanel on each call, so references to
        /// controls from an earlier call point to removed controls afterwards. Every path that
        /// reaches the end returns true. The grid layout places tiles from the Left and top
        /// counters, while the row layouts stack panels using top alone.
        /// </summary>
        private bool populatesensors(int orderby)
        {
            // The freezer is created before any control is removed and is released only by the
            // Unfreeze call at the very end, so the whole clear-and-rebuild runs while the parent
            // form is frozen. It is stored in m_parent.ff, replacing whatever freezer that field
            // held before.
            m_parent.ff = new FormFreezer(this, m_parent, true);
            // The next-read timer stays off for the whole rebuild. It is switched back on only
            // after every row exists and the selection has been restored.
            nextreadtimer.Enabled = false;
            // All positions and sizes below are written for a panel 754 units wide and multiplied
            // by this ratio. With innerPanel 1131 pixels wide, ratio is 1.5, so a 734-unit row
            // becomes 1101 pixels wide. Convert.ToInt32 rounds halves to the even neighbour, so 55
            // * 1.5 = 82.5 becomes 82, not 83.
            double ratio = Convert.ToDouble(innerPanel.Width, CultureInfo.InvariantCulture) / Convert.ToDouble(754, CultureInfo.InvariantCulture);
            // top is the running vertical offset of the next row or tile. The row layouts add
            // heights that are already scaled by ratio, while the grid layout adds unscaled tile
            // heights and multiplies top by ratio only when it places a tile, so the two modes
            // keep top in different units.
            int top = 0;
            // Left is read only by the grid layout, as the unscaled x offset of the next tile. The
            // 175-unit steps below move it across the line.
            int Left = 15;
            // whole, part and humid hold the display text of the current row's reading. They are
            // reset at the start of each row so that a sensor without a reading never shows the
            // previous sensor's values.
            string whole = "";
            string part = "";
            string humid = "";
            // Only the grid view starts its first line of tiles 15 units down; both row views
            // start flush at 0.
            if (globalclass.sensorview == "grid")
            {
                top = top + 15;
            }
            // Removes every row or tile built by a previous call, so names such as sensor_12 are
            // unique again when the loop recreates them.
            innerPanel.Controls.Clear();
            // When ds already holds a table from a previous load, readtimer is switched off and
            // stopped is raised before the old rows are cleared. stopped goes back to false only
            // near the end of the method, and readtimer is not switched back on anywhere in this
            // method.
            if (ds.Tables.Count > 0)
            {
                readtimer.Enabled = false;
                stopped = true;
                ds.Clear();
                ds.Dispose();
            }
            // tempds holds only sensorid and sensorname from sensorsup. The loop uses it solely to
            // replace the name column of matching sensors rows.
            DataSet tempds = new DataSet();
            OleDbDataAdapter aAdapter = new OleDbDataAdapter("SELECT sensorsup.sensorid, sensorsup.sensorname from sensorsup", globalclass.dbconn);
            aAdapter.Fill(tempds);
            aAdapter.Dispose();
            // The loop below reads this result mostly by column position, so the order of this
            // list matters: 1 is macaddress, 2 sensorname, 4 sensorno, 5 so, 8 tempunit, 18
            // updated and 26 sensortype. alarmon appears twice, the second time as padit at
            // position 16. Rows come back sorted by so.
            OleDbDataAdapter sensorlist = new OleDbDataAdapter("SELECT sensors.sensorid, sensors.macaddress, sensors.sensorname, sensors.ipaddress, sensors.sensorno, sensors.so, sensors.sampleperiod, sensors.dateadded, sensors.tempunit, sensors.tempmaxalarm, sensors.tempminalarm, sensors.humidmaxalarm, sensors.humidminalarm, sensors.rssi, sensors.battery, sensors.alarmon, sensors.alarmon as padit, sensors.nosamples, sensors.updated, sensors.tempmax, sensors.tempmin, sensors.humidmax, sensors.humidmin, sensors.humidalarmhold, sensors.tempalarmhold, sensors.insync, sensors.sensortype, sensors.noprobe, sensors.temperature, sensors.humidity, sensors.maxreaddate, sensors.maxrecdate, sensors.maxsamplestart, sensors.errorcode, sensors.resetalarm from sensors order by so", globalclass.dbconn);
            // Fill loads into ds.Tables[0], the table every later step reads. With no sensors the
            // table is empty, the loop does nothing, and the method goes straight to the selection
            // step.
            sensorlist.Fill(ds);
            int sensorno = 0;
            // These fonts are shared by every row. The LCD family is requested by name. Inside the
            // grid branch f2 and font6 are replaced by sizes 14 and 8.
            Font f1 = new Font("Franklin Gothic Medium", 10);
            Font font5 = new Font("Franklin Gothic Medium", 8);
            Font f2 = new Font("WIFI-TH-LCD", 12);
            Font f3 = new Font("WIFI-TH-LCD", 10);
            Font f4 = new Font("WIFI-TH-LCD", 11);
            Font font6 = new Font("WIFI-TH-LCD", 7);
            Font f6 = new Font("WIFI-TH-LCD", 9);
            // One slot per sensor, all zero at first. The selection pass at the end skips zero
            // slots.
            selectsensor = new int[ds.Tables[0].Rows.Count];
            // alarmfloat is a hidden 100 by 100 gray panel named alarmfloat. It is added to the
            // form itself rather than to innerPanel, so the innerPanel.Controls.Clear call above
            // does not remove it.
            Panel alarmfloat = new Panel();
            alarmfloat.Width = 100;
            alarmfloat.Height = 100;
            alarmfloat.BackColor = Color.Gray;
            alarmfloat.Name = "alarmfloat";
            this.Controls.Add(alarmfloat);
            alarmfloat.Visible = false;
            bool havedate = false;
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Each row overwrites maxso, so after the loop it holds the so of the last row.
                // Because rows are sorted by so in ascending order, that is the largest so.
                maxso = System.Convert.ToInt32(dr[5]);
                // Linear search of sensorsup for the same sensorid. The first match replaces the
                // name in the in-memory row, so every name label built below shows the sensorsup
                // name. Nothing in this method writes that change back to the database.
                foreach (DataRow drup in tempds.Tables[0].Rows)
                {
                    if (System.Convert.ToInt32(drup[0]) == System.Convert.ToInt32(dr[0]))
                    {
                        dr.BeginEdit();
                        dr[2] = drup[1];
                        dr.EndEdit();
                        break;
                    }
                }
                whole = "";
                part = "";
                humid = "";
                havedate = false;
                // Defaults for a row without a reading: an empty date, and -100 for both
                // temperature and humidity. The formatting step treats any temperature at or below
                // -100 as absent.
                DateTime lastreaddate = new DateTime();
                float temperature = -100;
                int humidity = -100;
                bool readfailed = false;
                // A null temperature skips the read and leaves the display blank. Otherwise all
                // three values must convert. The (DateTime) and (float) casts unbox, so each
                // succeeds only when the stored value has exactly that type, and Convert.ToInt32
                // throws on a null humidity. Any of these failures sets readfailed and blanks the
                // whole reading.
                if (dr["temperature"] != System.DBNull.Value)
                {
                    try
                    {
                        lastreaddate = (DateTime)dr["maxrecdate"];
                        temperature = (float)dr["temperature"];
                        humidity = System.Convert.ToInt32(dr["humidity"]);
                        // havedate becomes true only after all three values have converted. It
                        // alone decides whether the hidden lastread_ box gets a date, so a date
                        // that was read just before a failed temperature cast is not shown.
                        havedate = true;
                    }
                    catch
                    {
                        readfailed = true;
                    }
                }
                DataSet setting = new DataSet();
                try
                {
                    // A reading is shown only when the read succeeded and the value is above the
                    // -100 default. A comma decimal separator is rewritten to a dot so the split
                    // works in any culture: "21,5" from a comma culture splits exactly like 21.5,
                    // into whole 21 and part 5.
                    if (!readfailed && temperature > (float)-100)
                    {
                        if (temperature.ToString().Replace(",", ".").Contains("."))
                        {
                            // tempunit 1 keeps the stored value, and the labels later add °C. Any
                            // other unit sends the value through ctof first, and the labels add
                            // °F. The split after conversion works the same way as for the stored
                            // value.
                            if (System.Convert.ToInt32(dr[8]) == 1)
                            {
                                whole = temperature.ToString().Replace(",", ".").Substring(0, temperature.ToString().Replace(",", ".").IndexOf('.'));
                                part = temperature.ToString().Replace(",", ".").Substring(temperature.ToString().Replace(",", ".").IndexOf('.') + 1);
                            }
                            else
                            {
                                double ftemp = ctof(Convert.ToDouble(temperature, CultureInfo.InvariantCulture));
                                if (ftemp.ToString().Replace(",", ".").Contains("."))
                                {
                                    whole = ftemp.ToString().Replace(",", ".").Substring(0, ftemp.ToString().Replace(",", ".").IndexOf('.'));
                                    part = ftemp.ToString().Replace(",", ".").Substring(ftemp.ToString().Replace(",", ".").IndexOf('.') + 1);
                                }
                                else
                                {
                                    whole = ftemp.ToString();
                                    part = "";
                                }
                            }
                        }
                        else
                        {
                            // Text without a dot is a whole number, so 21 gives whole 21 and an
                            // empty part, and the rounding block below is skipped.
                            if (System.Convert.ToInt32(dr[8]) == 1)
                            {
                                whole = temperature.ToString();
                                part = "";
                            }
                            else
                            {
                                double ftemp = ctof(Convert.ToDouble(temperature, CultureInfo.InvariantCulture));
                                if (ftemp.ToString().Replace(",", ".").Contains("."))
                                {
                                    whole = ftemp.ToString().Replace(",", ".").Substring(0, ftemp.ToString().Replace(",", ".").IndexOf('.'));
                                    part = ftemp.ToString().Replace(",", ".").Substring(ftemp.ToString().Replace(",", ".").IndexOf('.') + 1);
                                }
                                else
                                {
                                    whole = ftemp.ToString();
                                    part = "";
                                }
                            }
                        }
                        // humid is the integer humidity as plain text. Each layout adds its own
                        // unit, or none, when it builds the label.
                        humid = humidity.ToString();
                    }
                }
                catch
                {
                    // Any failure while formatting blanks all three strings, so the row shows no
                    // reading rather than a half-built one.
                    whole = "";
                    part = "";
                    humid = "";
                }

                // The fraction is rounded per type family from its leading digits, and a round-up
                // moves the whole part away from zero. For the first two types the first digit is
                // read as tenths: 21.6 shows 21.5, 21.8 becomes 22 with no fraction, and 21.2
                // becomes 21. This block runs outside the try above, so whole and the leading
                // fraction digits must parse as Int16 here.
                if (part != "")
                {
                    // Type names are compared in lower case, so EL-WiFi-TH also matches. Only the
                    // first fraction digit is read, so part 56 is judged by its 5 and shows 5.
                    if (dr[26].ToString().ToLower() == "el-wifi-th" || dr[26].ToString().ToLower() == "el-wifi-thp")
                    {
                        if (System.Convert.ToInt16(part.Substring(0, 1)) >= 3 && System.Convert.ToInt16(part.Substring(0, 1)) <= 7)
                        {
                            part = "5";
                        }
                        else if (System.Convert.ToInt16(part.Substring(0, 1)) >= 8)
                        {
                            part = "";
                            // On a round-up the sign comes from the text, not from the number.
                            // -0.8 gives whole "-0", which Int16 reads as 0; the leading minus
                            // then picks -1, so the result is -1 rather than 1. Likewise -3.9
                            // becomes -4 and 21.9 becomes 22.
                            whole = (System.Convert.ToInt16(whole) + (whole.StartsWith("-") ? -1 : 1)).ToString();
                        }
                        else
                        {
                            part = "";
                        }
                    }
                    else if (dr[26].ToString().ToLower() == "el-wifi-th+" || dr[26].ToString().ToLower() == "el-wifi-thp+")
                    {
                        // The plus types are rounded only outside the list view. In the list view
                        // their full fraction is kept, so 21.56 stays 21.56 there.
                        if (globalclass.sensorview != "list")
                        {
                            // Two fraction digits are compared, with a single digit padded by a 0.
                            // Part 3 reads as 30 and shows 5, part 25 is dropped, part 72 rounds
                            // the whole part up, and part 705 reads as 70 and shows 5. So 30
                            // through 70 show .5 and 71 or more round up.
                            if (System.Convert.ToInt16((part + "0").Substring(0, 2)) >= 30 && System.Convert.ToInt16((part + "0").Substring(0, 2)) <= 70)
                            {
                                part = "5";
                            }
                            else if (System.Convert.ToInt16((part + "0").Substring(0, 2)) >= 71)
                            {
                                part = "";
                                whole = (System.Convert.ToInt16(whole) + (whole.StartsWith("-") ? -1 : 1)).ToString();
                            }
                            else
                            {
                                part = "";
                            }
                        }
                    }
                }
                // Alert types never show a reading, whatever is stored. This runs after rounding,
                // so the Int16 parsing above still applies to their stored values.
                if (dr[26].ToString().ToLower() == "el-wifi-alert")
                {
                    whole = "";
                    part = "";
                    humid = "";
                }

                // Row layout for the normal and list views. Every other value of sensorview, grid
                // included, falls through to the tile layout in the else branch.
                if ((globalclass.sensorview == "normal" || globalclass.sensorview == "list")) 
                {
                    sensorno = sensorno + 1;
                    Panel sensorpanel = new Panel();
                    // Rows span 734 of the 754 design units. List rows are 55 units tall and
                    // normal rows 100; the same two heights advance top once the row is built.
                    sensorpanel.Width = Convert.ToInt32(734 * ratio);
                    if (globalclass.sensorview == "list")
                    {
                        sensorpanel.Height = Convert.ToInt32(55 * ratio);
                    }
                    else
                    {
                        sensorpanel.Height = Convert.ToInt32(100 * ratio);
                    }
                    // The unselected row colour. The selection pass later repaints selected rows
                    // with a darker gray.
                    sensorpanel.BackColor = Color.FromArgb(61, 59, 60);
                    sensorpanel.Left = 0;
                    sensorpanel.Top = top;
                    // The panel name is sensor_ plus the sensorno column. The selection pass uses
                    // this key with innerPanel.Controls, and a key lookup returns the first
                    // control with that name.
                    sensorpanel.Name = "sensor_" + dr[4];
                    sensorpanel.Click += new EventHandler(sensorrow_click);
                    sensorpanel.MouseDown += new MouseEventHandler(sensorrow_MouseDown);
                    sensorpanel.Cursor = Cursors.Hand;
                    // Types whose name contains "alert" get contextMenuStrip2 and all others get
                    // contextMenuStrip1. The same test is repeated for each clickable child, so a
                    // right-click anywhere on the row opens the same menu.
                    if (dr[26].ToString().ToLower().Contains("alert"))
                    {
                        sensorpanel.ContextMenuStrip = contextMenuStrip2;
                    }
                    else
                    {
                        sensorpanel.ContextMenuStrip = contextMenuStrip1;
                    }
                    PictureBox radioon = new PictureBox();
                    // The radio starts off for every row. The pass after the loop switches it to
                    // radio_on for selected sensors.
                    radioon.Image = (Image)Config.getImg("radio_off");
                    radioon.SizeMode = PictureBoxSizeMode.StretchImage;
                    radioon.Width = Convert.ToInt32(13 * ratio);
                    radioon.Height = Convert.ToInt32(13 * ratio);
                    radioon.Left = Convert.ToInt32(18 * ratio);
                    if (globalclass.sensorview == "list")
                    {
                        radioon.Top = Convert.ToInt32(23 * ratio);
                    }
                    else
                    {
                        radioon.Top = Convert.ToInt32(43 * ratio);
                    }
                    // selected_ plus sensorno is the child name the selection pass looks for
                    // inside the row panel.
                    radioon.Name = "selected_" + dr[4];
                    radioon.Click += new EventHandler(sensorrow_click);
                    radioon.MouseDown += new MouseEventHandler(sensorrow_MouseDown);
                    radioon.Cursor = Cursors.Hand;
                    if (dr[26].ToString().ToLower().Contains("alert"))
                    {
                        radioon.ContextMenuStrip = contextMenuStrip2;
                    }
                    else
                    {
                        radioon.ContextMenuStrip = contextMenuStrip1;
                    }
                    sensorpanel.Controls.Add(radioon);
                    // A hidden one-unit-wide label keeps the raw type text on the row under the
                    // sensortype_ name. Unlike most controls here, its position is not scaled.
                    Label lbltype = new Label();
                    lbltype.Text = dr[26].ToString();
                    lbltype.UseMnemonic = false;
                    lbltype.Font = f1;
                    lbltype.ForeColor = gr;
                    lbltype.BackColor = System.Drawing.Color.Transparent;
                    lbltype.AutoSize = false;
                    if (globalclass.sensorview == "list")
                    {
                        lbltype.Top = 10;
                    }
                    else
                    {
                        lbltype.Top = 30;
                    }
                    lbltype.Left = 1;
                    lbltype.Width = 1;
                    lbltype.Name = "sensortype_" + dr[4];
                    lbltype.Visible = false;
                    sensorpanel.Controls.Add(lbltype);
                    radioon = new PictureBox();
                    radioon.Width = Convert.ToInt32(31 * ratio);
                    radioon.Height = Convert.ToInt32(33 * ratio);
                    radioon.Left = Convert.ToInt32(35 * ratio);
                    if (globalclass.sensorview == "list")
                    {
                        radioon.Top = Convert.ToInt32(13 * ratio);
                    }
                    else
                    {
                        radioon.Top = Convert.ToInt32(33 * ratio);
                    }
                    // Builds the roundel resource name by removing the el-wifi- prefix and turning
                    // + into plus, so EL-WiFi-THP+ looks up round_thpplus.
                    // ResourceManager.GetObject returns null for a name it lacks, which leaves the
                    // box empty instead of throwing.
                    radioon.Image = (Image)Properties.Resources.ResourceManager.GetObject("round_" + dr[26].ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus").Replace("+", "plus"));
                    radioon.SizeMode = PictureBoxSizeMode.StretchImage;
                    radioon.Name = "styperoundel_" + dr[4];
                    radioon.Click += new EventHandler(sensorrow_click);
                    radioon.MouseDown += new MouseEventHandler(sensorrow_MouseDown);
                    // Under the "Wireless Setup" software name the roundel is built but hidden, so
                    // the row keeps the same set of named controls.
                    if (Config.softwarename == "Wireless Setup")
                    {
                        radioon.Visible = false;
                    }
                    sensorpanel.Controls.Add(radioon);
                    lbltype = new Label();
                    lbltype.Text = dr[2].ToString();
                    // Mnemonics are off, so an ampersand in a sensor name is shown as typed
                    // instead of underlining the next letter.
                    lbltype.UseMnemonic = false;
                    lbltype.Font = f1;
                    lbltype.ForeColor = gr;
                    lbltype.BackColor = System.Drawing.Color.Transparent;
                    lbltype.AutoSize = false;
                    if (globalclass.sensorview == "list")
                    {
                        lbltype.Top = Convert.ToInt32(10 * ratio);
                    }
                    else
                    {
                        lbltype.Top = Convert.ToInt32(30 * ratio);
                    }
                    lbltype.Left = Convert.ToInt32(70 * ratio);
                    lbltype.Width = Convert.ToInt32(125 * ratio);
                    lbltype.Name = "sensorname_" + dr[4];
                    lbltype.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                    lbltype.Click += new EventHandler(sensorrow_click);
                    lbltype.MouseDown += new MouseEventHandler(sensorrow_MouseDown);
                    lbltype.Cursor = Cursors.Hand;
                    if (dr[26].ToString().ToLower().Contains("alert"))
                    {
                        lbltype.ContextMenuStrip = contextMenuStrip2;
                    }
                    else
                    {
                        lbltype.ContextMenuStrip = contextMenuStrip1;
                    }
                    sensorpanel.Controls.Add(lbltype);
                    // Keeps the name label so it can be brought to the front after the rest of the
                    // row is built, above later controls that overlap its area.
                    Label sensorname = lbltype;

                    lbltype = new Label();
                    // The second line under the name shows the mac address in the smaller font.
                    lbltype.Text = dr[1].ToString();
                    lbltype.Font = font5;
                    lbltype.ForeColor = gr;
                    lbltype.BackColor = System.Drawing.Color.Transparent;
                    lbltype.AutoSize = false;
                    if (globalclass.sensorview == "list")
                    {
                        lbltype.Top = Convert.ToInt32(25 * ratio);
                    }
                    else
                    {
                        lbltype.Top = Convert.ToInt32(45 * ratio);
                    }
                    lbltype.Left = Convert.ToInt32(70 * ratio);
                    lbltype.Width = Convert.ToInt32(105 * ratio);
                    lbltype.Name = "sensormac_" + dr[4];
                    lbltype.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                    lbltype.Click += new EventHandler(sensorrow_click);
                    lbltype.MouseDown += new MouseEventHandler(sensorrow_MouseDown);
                    lbltype.Cursor = Cursors.Hand;
                    if (dr[26].ToString().ToLower().Contains("alert"))
                    {
                        lbltype.ContextMenuStrip = contextMenuStrip2;
                    }
                    else
                    {
                        lbltype.ContextMenuStrip = contextMenuStrip1;
                    }
                    sensorpanel.Controls.Add(lbltype);
                    radioon = new PictureBox();
                    // The signal picture gets no image here, only its name, size, position and
                    // tooltip. Tooltip texts go through Config.getTrans, with the English text as
                    // the last argument.
                    radioon.Name = "signalstr_" + dr[4];
                    radioon.SizeMode = PictureBoxSizeMode.StretchImage;
                    radioon.Click += new EventHandler(sensorrow_click);
                    radioon.MouseDown += new MouseEventHandler(sensorrow_MouseDown);
                    radioon.Width = Convert.ToInt32(34 * ratio);
                    radioon.Height = Convert.ToInt32(27 * ratio);
                    radioon.Left = Convert.ToInt32(198 * ratio);
                    if (globalclass.sensorview == "list")
                    {
                        radioon.Top = Convert.ToInt32(15 * ratio);
                    }
                    else
                    {
                        radioon.Top = Convert.ToInt32(35 * ratio);
                    }
                    toolTip1.SetToolTip(radioon, Config.getTrans("sensorlist", "", "Signal Strength, 1 bar = low, 5 bars = full"));
                    sensorpanel.Controls.Add(radioon);

                    // The battery_ label is hidden and has no text here, so battery_TextChanged
                    // does not run during the build. Its position is in unscaled units.
                    lbltype = new Label();
                    lbltype.Font = f1;
                    lbltype.ForeColor = gr;
                    lbltype.BackColor = System.Drawing.Color.Transparent;
                    lbltype.TextChanged += new EventHandler(battery_TextChanged);
                    int rand = GetRandomInt(1, 100);
                    lbltype.Name = "battery_" + dr[4];
                    lbltype.AutoSize = false;
                    lbltype.Top = 10;
                    lbltype.Left = 250;
                    lbltype.Width = 50;
                    lbltype.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    lbltype.Click += new EventHandler(sensorrow_click);
                    lbltype.MouseDown += new MouseEventHandler(sensorrow_MouseDown);
                    lbltype.Cursor = Cursors.Hand;
                    if (dr[26].ToString().ToLower().Contains("alert"))
                    {
                        lbltype.ContextMenuStrip = contextMenuStrip2;
                    }
                    else
                    {
                        lbltype.ContextMenuStrip = contextMenuStrip1;
                    }
                    lbltype.Visible = false;
                    sensorpanel.Controls.Add(lbltype);
                    // Hidden text boxes and check boxes hold per-sensor state under prefix plus
                    // sensorno. batterych_ starts empty, and resetalarm_ copies the stored
                    // resetalarm value as text, which is empty for a null.
                    TextBox batcn = new TextBox();
                    batcn.Name = "batterych_" + dr[4];
                    batcn.Left = 250;
                    batcn.Width = 5;
                    batcn.Top = 10;
                    batcn.Text = "";
                    batcn.Visible = false;
                    sensorpanel.Controls.Add(batcn);
                    batcn = new TextBox();
                    batcn.Name = "resetalarm_" + dr[4];
                    batcn.Left = 250;
                    batcn.Width = 5;
                    batcn.Top = 10;
                    batcn.Text = dr["resetalarm"].ToString();
                    batcn.Visible = false;
                    sensorpanel.Controls.Add(batcn);
                    batcn = new TextBox();
                    batcn.Name = "lastread_" + dr[4];
                    batcn.Left = 250;
                    batcn.Width = 5;
                    batcn.Top = 10;
                    if (havedate)
                    {
                        // Uses the current culture's date format, so the text depends on the
                        // machine's regional settings.
                        batcn.Text = lastreaddate.ToString();
                    }
                    else
                    {
                        batcn.Text = "";
                    }
                    batcn.Visible = false;
                    sensorpanel.Controls.Add(batcn);
                    // The handler is wired before Checked is set to false, but a new CheckBox is
                    // already unchecked. The value does not change, so insync_CheckedChanged does
                    // not run during the build.
                    CheckBox syncc = new CheckBox();
                    syncc.Name = "insync_" + dr[4];
                    syncc.Left = 250;
                    syncc.Top = 10;
                    syncc.CheckedChanged += insync_CheckedChanged;
                    syncc.Visible = false;
                    sensorpanel.Controls.Add(syncc);
                    syncc.Checked = false;
                    syncc = new CheckBox();
                    syncc.Name = "noprobe_" + dr[4];
                    syncc.Left = 250;
                    syncc.Top = 10;
                    syncc.CheckedChanged += new EventHandler(noprobe_CheckedChanged);
                    syncc.Visible = false;
                    sensorpanel.Controls.Add(syncc);
                    batcn = new TextBox();
                    // The errorcode_ box stays empty here, so errorcode_TextChanged runs only when
                    // its text later changes.
                    batcn.Name = "errorcode_" + dr[4];
                    batcn.Left = 250;
                    batcn.Top = 10;
                    batcn.Width = 20;
                    batcn.Height = 10;
                    batcn.TextChanged += new EventHandler(errorcode_TextChanged);
                    batcn.Visible = false;
                    sensorpanel.Controls.Add(batcn);

                    radioon = new PictureBox();
                    // Like the signal picture, the battery picture gets no image here. Only its
                    // name, size, position and tooltip are set.
                    radioon.Name = "batterylev_" + dr[4];
                    radioon.SizeMode = PictureBoxSizeMode.StretchImage;
                    radioon.Click += new EventHandler(sensorrow_click);
                    radioon.MouseDown += new MouseEventHandler(sensorrow_MouseDown);
                    radioon.Width = Convert.ToInt32(43 * ratio);
                    radioon.Height = Convert.ToInt32(21 * ratio);
                    radioon.Left = Convert.ToInt32(287 * ratio);
                    if (globalclass.sensorview == "list")
                    {
                        radioon.Top = Convert.ToInt32(17 * ratio);
                    }
                    else
                    {
                        radioon.Top = Convert.ToInt32(38 * ratio);
                    }
                    toolTip1.SetToolTip(radioon, Config.getTrans("sensorlist", "", "Battery Strength, 1 bar = low, 5 bars = full, flashing = charging"));
                    sensorpanel.Controls.Add(radioon);

                    lbltype = new Label();
                    lbltype.Font = f1;
                    lbltype.ForeColor = gr;
                    lbltype.BackColor = System.Drawing.Color.Transparent;
                    lbltype.Name = "signal_" + dr[4];
                    // The hidden signal_ label shares battery_TextChanged with the battery_ label.
                    lbltype.TextChanged += new EventHandler(battery_TextChanged);
                    lbltype.AutoSize = false;
                    lbltype.Top = 10;
                    lbltype.Left = 175;
                    lbltype.Width = 50;
                    lbltype.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    lbltype.Click += new EventHandler(sensorrow_click);
                    lbltype.MouseDown += new MouseEventHandler(sensorrow_MouseDown);
                    lbltype.Cursor = Cursors.Hand;
                    if (dr[26].ToString().ToLower().Contains("alert"))
                    {
                        lbltype.ContextMenuStrip = contextMenuStrip2;
                    }
                    else
                    {
                        lbltype.ContextMenuStrip = contextMenuStrip1;
                    }
                    lbltype.Visible = false;
                    sensorpanel.Controls.Add(lbltype);
                    lbltype = new Label();
                    lbltype.Font = f1;
                    lbltype.ForeColor = gr;
                    lbltype.BackColor = System.Drawing.Color.Transparent;
                    // The hidden nextread_ label is wired to nextread_TextChanged and placed in
                    // unscaled units.
                    lbltype.TextChanged += new EventHandler(nextread_TextChanged);
                    lbltype.Name = "nextread_" + dr[4];
                    lbltype.AutoSize = false;
                    lbltype.Top = 10;
                    lbltype.Left = 309;
                    lbltype.Width = 104;
                    lbltype.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    lbltype.Click += new EventHandler(sensorrow_click);
                    lbltype.MouseDown += new MouseEventHandler(sensorrow_MouseDown);
                    lbltype.Cursor = Cursors.Hand;
                    if (dr[26].ToString().ToLower().Contains("alert"))
                    {
                        lbltype.ContextMenuStrip = contextMenuStrip2;
                    }
                    else
                    {
                        lbltype.ContextMenuStrip = contextMenuStrip1;
                    }
                    lbltype.Visible = false;
                    sensorpanel.Controls.Add(lbltype);
                    // The next-read indicator is a frame at 650 design units. It holds three bars,
                    // green, orange and red, all at the same spot and all hidden at first.
                    Panel progressframe = new Panel();
                    progressframe.BackgroundImage = (Image)Config.getImg("greenprogressframe");
                    progressframe.BackgroundImageLayout = ImageLayout.Stretch;
                    progressframe.Width = Convert.ToInt32(54 * ratio);
                    progressframe.Height = Convert.ToInt32(13 * ratio);
                    progressframe.Left = Convert.ToInt32(650 * ratio);
                    if (globalclass.sensorview == "list")
                    {
                        progressframe.Top = Convert.ToInt32(20 * ratio);
                    }
                    else
                    {
                        progressframe.Top = Convert.ToInt32(42 * ratio);
                    }
                    progressframe.Name = "nextreadbar_" + dr[4];
                    progressframe.Click += new EventHandler(sensorrow_click);
                    progressframe.MouseDown += new MouseEventHandler(sensorrow_MouseDown);
                    progressframe.Cursor = Cursors.Hand;
                    if (dr[26].ToString().ToLower().Contains("alert"))
                    {
                        progressframe.ContextMenuStrip = contextMenuStrip2;
                    }
                    else
                    {
                        progressframe.ContextMenuStrip = contextMenuStrip1;
                    }
                    // The tooltip's colour legend depends on Config.softwarename: the three-colour
                    // text for every name except "Wireless Setup", which gets the two-colour text.
                    if (Config.softwarename != "Wireless Setup")
                    {
                        toolTip1.SetToolTip(progressframe, Config.getTrans("sensorlist", "", "Next reading due, green = due soon, amber = slightly overdue, red = very overdue"));
                    }
                    else
                    {
                        toolTip1.SetToolTip(progressframe, Config.getTrans("sensorlist", "", "Next reading due, amber = due soon, red = very overdue"));
                    }
                    PictureBox progressvar = new PictureBox();
                    progressvar.SizeMode = PictureBoxSizeMode.StretchImage;
                    progressvar.Width = Convert.ToInt32(5 * ratio);
                    progressvar.Top = Convert.ToInt32(2 * ratio);
                    progressvar.Left = Convert.ToInt32(2 * ratio);
                    progressvar.Height = Convert.ToInt32(9 * ratio);
                    progressvar.Name = "nextreadvalgr_" + dr[4];
                    progressvar.Image = (Image)Config.getImg("greenprogress");                    
                    progressvar.Visible = false;
                    progressvar.BringToFront();
                    progressframe.Controls.Add(progressvar);
                    progressvar = new PictureBox();
                    progressvar.SizeMode = PictureBoxSizeMode.StretchImage;
                    progressvar.Width = Convert.ToInt32(5 * ratio);
                    progressvar.Top = Convert.ToInt32(2 * ratio);
                    progressvar.Left = Convert.ToInt32(2 * ratio);
                    progressvar.Height = Convert.ToInt32(9 * ratio);
                    progressvar.Name = "nextreadvalor_" + dr[4];
                    progressvar.Image = (Image)Config.getImg("orangeprogress");
                    progressvar.Visible = false;
                    progressvar.BringToFront();
                    progressframe.Controls.Add(progressvar);
                    progressvar = new PictureBox();
                    progressvar.SizeMode = PictureBoxSizeMode.StretchImage;
                    progressvar.Width = Convert.ToInt32(5 * ratio);
                    progressvar.Top = Convert.ToInt32(2 * ratio);
                    progressvar.Left = Convert.ToInt32(2 * ratio);
                    progressvar.Height = Convert.ToInt32(9 * ratio);
                    progressvar.Name = "nextreadvalrd_" + dr[4];
                    progressvar.Image = (Image)Config.getImg("redprogress");
                    progressvar.Visible = false;
                    progressvar.BringToFront();
                    progressframe.Controls.Add(progressvar);
                    sensorpanel.Controls.Add(progressframe);

                    lbltype = new Label();
                    // connect_TextChanged is wired before Text is assigned, so the handler already
                    // runs during the build whenever a cons entry matches this sensor.
                    lbltype.TextChanged += new EventHandler(connect_TextChanged);
                    // cons entries are strings of the form sensorno,text. The number before the
                    // first comma is compared with this row's sensorno, and the rest becomes the
                    // label text: "12,Online" on sensor 12 shows Online. Only the first match is
                    // used.
                    for (int j = 0; j < cons.Count; j++)
                    {
                        if (Convert.ToInt32(cons[j].ToString().Substring(0, cons[j].ToString().IndexOf(","))) == Convert.ToInt32(dr[4]))
                        {
                            lbltype.Text = cons[j].ToString().Substring(cons[j].ToString().IndexOf(",") + 1).ToString();
                            // In this layout only, an updated value of "1" adds a second line,
                            // Setup Pending, translated through Config.getTrans. A null updated
                            // adds nothing.
                            if (dr[18] != System.DBNull.Value)
                            {
                                if (dr[18].ToString() == "1")
                                {
                                    lbltype.Text = lbltype.Text + System.Environment.NewLine + Config.getTrans("sensorlist", "", "Setup Pending");
                                }
                            }
                            break;
                        }
                    }
                    lbltype.Name = "connect_" + dr[4];
                    lbltype.Font = f1;
                    lbltype.BackColor = System.Drawing.Color.Transparent;
                    lbltype.AutoSize = false;
                    if (globalclass.sensorview == "list")
                    {
                        lbltype.Top = Convert.ToInt32(8 * ratio);
                        lbltype.Height = Convert.ToInt32(35 * ratio);
                    }
                    else
                    {
                        lbltype.Top = Convert.ToInt32(12 * ratio);
                        lbltype.Height = Convert.ToInt32(74 * ratio);
                    }
                    lbltype.Left = Convert.ToInt32(439 * ratio);
                    lbltype.Width = Convert.ToInt32(100 * ratio);
                    lbltype.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    lbltype.Click += new EventHandler(sensorrow_click);
                    lbltype.MouseDown += new MouseEventHandler(sensorrow_MouseDown);
                    lbltype.Cursor = Cursors.Hand;
                    if (dr[26].ToString().ToLower().Contains("alert"))
                    {
                        lbltype.ContextMenuStrip = contextMenuStrip2;
                    }
                    else
                    {
                        lbltype.ContextMenuStrip = contextMenuStrip1;
                    }
                    // The connection label is shown only in the normal view; list rows keep it
                    // hidden.
                    if (globalclass.sensorview == "normal")
                    {
                        lbltype.Visible = true;
                    }
                    else
                    {
                        lbltype.Visible = false;
                    }
                    sensorpanel.Controls.Add(lbltype);


                    // The alarm_ label is hidden only when Config.hideSection reports both
                    // sections 10 and 11 hidden. Its text is not set here, so alarm_TextChanged
                    // does not run during the build.
                    lbltype = new Label();
                    lbltype.Name = "alarm_" + dr[4];
                    lbltype.TextChanged += new EventHandler(alarm_TextChanged);
                    lbltype.Font = f1;
                    lbltype.BackColor = System.Drawing.Color.Transparent;
                    lbltype.AutoSize = false;
                    if (globalclass.sensorview == "list")
                    {
                        lbltype.Top = Convert.ToInt32(14 * ratio);
                    }
                    else
                    {
                        lbltype.Top = Convert.ToInt32(38 * ratio);
                    }
                    lbltype.Left = Convert.ToInt32(347 * ratio);
                    lbltype.Width = Convert.ToInt32(100 * ratio);
                    lbltype.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    lbltype.Click += new EventHandler(sensorrow_click);
                    lbltype.MouseDown += new MouseEventHandler(sensorrow_MouseDown);
                    if ((Config.hideSection(10) && Config.hideSection(11)))
                    {
                        lbltype.Visible = false;
                    }
                    string note3 = "";
                    lbltype.Cursor = Cursors.Hand;
                    if (dr[26].ToString().ToLower().Contains("alert"))
                    {
                        lbltype.ContextMenuStrip = contextMenuStrip2;
                    }
                    else
                    {
                        lbltype.ContextMenuStrip = contextMenuStrip1;
                    }
                    sensorpanel.Controls.Add(lbltype);
                    batcn = new TextBox();
                    batcn.Name = "alarmreset_" + dr[4];
                    batcn.Left = Convert.ToInt32(368 * ratio);
                    batcn.Top = Convert.ToInt32(14 * ratio);
                    batcn.Width = Convert.ToInt32(10 * ratio);
                    batcn.Visible = false;
                    sensorpanel.Controls.Add(batcn);
                    // alarmalready_ holds "1" when the stored alarmon is "1", and stays empty
                    // otherwise.
                    batcn = new TextBox();
                    batcn.Name = "alarmalready_" + dr[4];
                    batcn.Left = Convert.ToInt32(468 * ratio);
                    batcn.Top = Convert.ToInt32(14 * ratio);
                    batcn.Width = Convert.ToInt32(10 * ratio);
                    batcn.Visible = false;
                    if (dr["alarmon"].ToString() == "1")
                    {
                        batcn.Text = "1";
                    }
                    sensorpanel.Controls.Add(batcn);
                    // The alarm icon starts hidden on every row.
                    radioon = new PictureBox();
                    radioon.Name = "alarmon_" + dr[4];
                    radioon.Image = Properties.Resources.alarm;
                    radioon.SizeMode = PictureBoxSizeMode.StretchImage;
                    radioon.Click += new EventHandler(sensorrow_click);
                    radioon.MouseDown += new MouseEventHandler(sensorrow_MouseDown);
                    radioon.Width = Convert.ToInt32(37 * ratio);
                    radioon.Height = Convert.ToInt32(26 * ratio);
                    radioon.Left = Convert.ToInt32(377 * ratio);
                    if (globalclass.sensorview == "list")
                    {
                        radioon.Top = Convert.ToInt32(15 * ratio);
                    }
                    else
                    {
                        radioon.Top = Convert.ToInt32(36 * ratio);
                    }
                    radioon.Visible = false;
                    // note3 stays empty, so the tooltip is the translated alarm text followed by a
                    // newline.
                    toolTip1.SetToolTip(radioon, Config.getTrans("sensorlist", "", "Alarm triggered, right click to reset alarm") + "\n" + note3);
                    sensorpanel.Controls.Add(radioon);
                    sensorname.BringToFront();

                    if (globalclass.sensorview == "list")
                    {
                        // The list view uses a plain text preview at 440 design units in place of
                        // the device picture used by the normal view.
                        Panel previewPanel = new Panel();
                        previewPanel.Width = Convert.ToInt32(156 * ratio);
                        previewPanel.Height = Convert.ToInt32(40 * ratio);
                        previewPanel.BackColor = System.Drawing.Color.Transparent;
                        previewPanel.Left = Convert.ToInt32(440 * ratio);
                        previewPanel.Top = Convert.ToInt32(3 * ratio);
                        previewPanel.Cursor = Cursors.Hand;
                        previewPanel.Name = "sensorprev_" + dr[4];
                        previewPanel.Click += new EventHandler(sensorrow_click);
                        previewPanel.BringToFront();

                        // Two red messages, Connect Probe and Reading out of range, sit on the
                        // same spot as the temperature text and start hidden.
                        lbltype = new Label();
                        lbltype.Font = f1;
                        lbltype.BackColor = System.Drawing.Color.Transparent;
                        lbltype.ForeColor = rd;
                        lbltype.Left = Convert.ToInt32(4 * ratio);
                        lbltype.Top = Convert.ToInt32(11 * ratio);
                        lbltype.Width = Convert.ToInt32(154 * ratio);
                        lbltype.AutoSize = false;
                        lbltype.Click += new EventHandler(sensorrow_click);
                        lbltype.Name = "noprobemess_" + dr[4];
                        lbltype.Text = Config.getTrans("sensorlist", "", "Connect Probe");
                        lbltype.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                        lbltype.Visible = false;
                        previewPanel.Controls.Add(lbltype);

                        lbltype = new Label();
                        lbltype.Font = f1;
                        lbltype.BackColor = System.Drawing.Color.Transparent;
                        lbltype.ForeColor = rd;
                        lbltype.Left = Convert.ToInt32(4 * ratio);
                        lbltype.Top = Convert.ToInt32(11 * ratio);
                        lbltype.Width = Convert.ToInt32(154 * ratio);
                        lbltype.AutoSize = false;
                        lbltype.Click += new EventHandler(sensorrow_click);
                        lbltype.Name = "errormess_" + dr[4];
                        lbltype.Text = Config.getTrans("sensorlist", "", "Reading out of range");
                        lbltype.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                        lbltype.Visible = false;
                        previewPanel.Controls.Add(lbltype);

                        lbltype = new Label();
                        lbltype.Font = f1;
                        lbltype.BackColor = System.Drawing.Color.Transparent;
                        lbltype.ForeColor = gr;
                        lbltype.Left = Convert.ToInt32(2 * ratio);
                        lbltype.Top = Convert.ToInt32(11 * ratio);
                        lbltype.Width = Convert.ToInt32(68 * ratio);
                        lbltype.AutoSize = false;
                        lbltype.Click += new EventHandler(sensorrow_click);
                        lbltype.Name = "sensortemp_" + dr[4];
                        // The fraction is appended only when one remains. The unit
                        // suffix is added only to non-empty text, so a blank reading stays blank.
                        if (part != "")
                        {
                            lbltype.Text = whole + "." + part;
                        }
                        else
                        {
                            lbltype.Text = whole;
                        }
                        if (lbltype.Text != null && lbltype.Text != "")
                        {
                            // tempunit 1 gives °C and any other value °F, the same test that chose
                            // ctof earlier.
                            if (System.Convert.ToInt32(dr[8]) == 1)
                            {
                                lbltype.Text = lbltype.Text + "°C";
                            }
                            else
                            {
                                lbltype.Text = lbltype.Text + "°F";
                            }
                        }
                        lbltype.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                        lbltype.BringToFront();
                        previewPanel.Controls.Add(lbltype);

                        lbltype = new Label();
                        lbltype.Font = f1;
                        lbltype.BackColor = System.Drawing.Color.Transparent;
                        lbltype.ForeColor = gr;
                        lbltype.Left = Convert.ToInt32(2 * ratio);
                        lbltype.Top = Convert.ToInt32(11 * ratio);
                        lbltype.Width = Convert.ToInt32(10 * ratio);
                        lbltype.AutoSize = false;
                        lbltype.Click += new EventHandler(sensorrow_click);
                        lbltype.Name = "sensortempremain_" + dr[4];
                        // The fraction is also stored on its own in a hidden label, so a
                        // sensortempremain_ control exists in every layout.
                        lbltype.Text = part;
                        lbltype.Visible = false;
                        previewPanel.Controls.Add(lbltype);

                        lbltype = new Label();
                        lbltype.Font = f1;
                        lbltype.BackColor = System.Drawing.Color.Transparent;
                        lbltype.ForeColor = gr;
                        lbltype.Left = Convert.ToInt32(90 * ratio);
                        lbltype.Top = Convert.ToInt32(11 * ratio);
                        lbltype.Width = Convert.ToInt32(68 * ratio);
                        lbltype.AutoSize = false;
                        lbltype.Click += new EventHandler(sensorrow_click);
                        lbltype.Name = "sensorhumid_" + dr[4];
                        // For el-wifi-dtc and any type containing "dtp", the humidity slot holds a
                        // second temperature and gets °C or °F by the same tempunit test. All
                        // other types get " %RH".
                        if (dr[26].ToString().ToLower() == "el-wifi-dtc" || dr[26].ToString().ToLower().Contains("dtp"))
                        {
                            if (System.Convert.ToInt32(dr[8]) == 1)
                            {
                                lbltype.Text = humid + "°C";
                            }
                            else
                            {
                                lbltype.Text = humid + "°F";
                            }
                        }
                        else
                        {
                            lbltype.Text = humid + " %RH";
                        }
                        lbltype.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                        // The five temperature-only types, tp, t, tp+, t+ and tc, hide the
                        // humidity label.
                        if (dr[26].ToString().ToLower() == "el-wifi-tp" || dr[26].ToString().ToLower() == "el-wifi-t" || dr[26].ToString().ToLower() == "el-wifi-tp+" || dr[26].ToString().ToLower() == "el-wifi-t+" || dr[26].ToString().ToLower() == "el-wifi-tc")
                        {
                            lbltype.Visible = false;
                        }
                        previewPanel.Controls.Add(lbltype);
                        lbltype = new Label();
                        lbltype.Visible = false;
                        lbltype.Left = 0;
                        lbltype.Top = 0;
                        // tempunit_ holds the stored unit code as text. Its Text is set before
                        // tempunit_TextChanged is wired, so the handler does not run for this
                        // first value.
                        lbltype.Text = dr[8].ToString();
                        lbltype.Name = "tempunit_" + dr[4];
                        lbltype.TextChanged += new EventHandler(tempunit_TextChanged);
                        previewPanel.Controls.Add(lbltype);

                        sensorpanel.Controls.Add(previewPanel);
                    }
                    else
                    {
                        Panel previewPanel = new Panel();                        
                        previewPanel.Width = Convert.ToInt32(74 * ratio);
                        previewPanel.Height = Convert.ToInt32(85 * ratio);
                        // Convert.ToBoolean throws on a null insync. When insync is true, the sync
                        // picture replaces the device picture.
                        if (Convert.ToBoolean(dr["insync"]))
                        {
                            previewPanel.BackgroundImage = (Image)Properties.Resources.sensor_small_sync;
                        }
                        else
                        {
                            if (System.Convert.ToInt32(dr[8]) == 1)
                            {
                                // Otherwise the picture is sensor_small_ plus the type key for
                                // unit 1, and sensor_small_f_ plus the key for other units. A
                                // missing resource gives a null image and an empty background.
                                previewPanel.BackgroundImage = (Image)Properties.Resources.ResourceManager.GetObject("sensor_small_" + dr[26].ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus").Replace("+", "plus"));
                            }
                            else
                            {
                                previewPanel.BackgroundImage = (Image)Properties.Resources.ResourceManager.GetObject("sensor_small_f_" + dr[26].ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                            }
                        }
                        previewPanel.BackgroundImageLayout = ImageLayout.Stretch;
                        previewPanel.BackColor = System.Drawing.Color.Transparent;
                        previewPanel.Left = Convert.ToInt32(546 * ratio);
                        previewPanel.Top = Convert.ToInt32(3 * ratio);
                        previewPanel.Name = "sensorprev_" + dr[4];
                        // Alert types get no click-to-enlarge handler, tooltip or hand cursor on
                        // the preview.
                        if (!dr[26].ToString().ToLower().Contains("alert"))
                        {
                            previewPanel.Click += new EventHandler(sensor_Click);
                            toolTip1.SetToolTip(previewPanel, Config.getTrans("sensorlist", "", "Click to enlarge sensor view"));
                            previewPanel.Cursor = Cursors.Hand;
                        }
                        if (globalclass.sensorview == "list")
                        {
                            previewPanel.Visible = false;
                        }
                        lbltype = new Label();
                        // The LCD font size follows the type: 10 for tc, tp+ and t+; 9 for dtc and
                        // the dtp types; 12 for the rest. The dual-probe types also get 7 more
                        // units of width below.
                        if (dr[26].ToString().ToLower() == "el-wifi-tc" || dr[26].ToString().ToLower() == "el-wifi-tp+" || dr[26].ToString().ToLower() == "el-wifi-t+")
                        {
                            lbltype.Font = f3;
                            lbltype.Top = Convert.ToInt32(18 * ratio);
                            lbltype.Left = Convert.ToInt32(3 * ratio);
                        }
                        else if (dr[26].ToString().ToLower() == "el-wifi-dtc" || dr[26].ToString().ToLower().Contains("dtp"))
                        {
                            lbltype.Font = f6;
                            lbltype.Top = Convert.ToInt32(16 * ratio);
                            lbltype.Left = Convert.ToInt32(2 * ratio);
                        }
                        else
                        {
                            lbltype.Font = f2;
                            lbltype.Top = Convert.ToInt32(16 * ratio);
                            lbltype.Left = Convert.ToInt32(2 * ratio);
                        }
                        lbltype.ForeColor = System.Drawing.Color.Black;
                        lbltype.BackColor = System.Drawing.Color.Transparent;
                        lbltype.Width = Convert.ToInt32(48 * ratio);
                        lbltype.Height = Convert.ToInt32(30 * ratio);
                        lbltype.AutoSize = false;
                        lbltype.Padding = new Padding(0, 0, 0, 0);
                        lbltype.Margin = new Padding(0, 0, 0, 0);
                        lbltype.Name = "sensortemp_" + dr[4];
                        lbltype.Text = whole;
                        if (!dr[26].ToString().ToLower().Contains("alert"))
                        {
                            lbltype.Click += new EventHandler(sensor_Click);
                        }
                        if (dr[26].ToString().ToLower() == "el-wifi-dtc" || dr[26].ToString().ToLower().Contains("dtp"))
                        {
                            lbltype.Width = lbltype.Width + Convert.ToInt32(7 * ratio);
                        }
                        lbltype.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                        // For the five temperature-only types the fraction is joined into the main
                        // label, 21 and 5 giving 21.5, and the separate fraction label is hidden.
                        if (dr[26].ToString().ToLower() == "el-wifi-tp" || dr[26].ToString().ToLower() == "el-wifi-t" || dr[26].ToString().ToLower() == "el-wifi-tp+" || dr[26].ToString().ToLower() == "el-wifi-t+" || dr[26].ToString().ToLower() == "el-wifi-tc")
                        {
                            lbltype.Width = lbltype.Width + 10;
                            if (part != ".")
                            {
                                lbltype.Text = whole + "." + part;
                            }
                        }
                        previewPanel.Controls.Add(lbltype);
                        lbltype = new Label();
                        lbltype.Font = font6;
                        lbltype.ForeColor = System.Drawing.Color.Black;
                        lbltype.BackColor = System.Drawing.Color.Transparent;
                        lbltype.Left = Convert.ToInt32(44 * ratio);
                        lbltype.Top = Convert.ToInt32(20 * ratio);
                        lbltype.Width = Convert.ToInt32(15 * ratio);
                        lbltype.Height = Convert.ToInt32(20 * ratio);
                        lbltype.AutoSize = false;
                        lbltype.Padding = new Padding(0, 0, 0, 0);
                        lbltype.Margin = new Padding(0, 0, 0, 0);
                        lbltype.Name = "sensortempremain_" + dr[4];
                        // The remaining types show the fraction as a smaller digit beside the main
                        // number. TextAlign is set twice, and the later BottomRight is the one
                        // that holds.
                        lbltype.Text = part;
                        lbltype.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
                        if (!dr[26].ToString().ToLower().Contains("alert"))
                        {
                            lbltype.Click += new EventHandler(sensor_Click);
                        }
                        lbltype.TextAlign = System.Drawing.ContentAlignment.BottomRight;
                        if (dr[26].ToString().ToLower() == "el-wifi-tp" || dr[26].ToString().ToLower() == "el-wifi-t" || dr[26].ToString().ToLower() == "el-wifi-tp+" || dr[26].ToString().ToLower() == "el-wifi-t+" || dr[26].ToString().ToLower() == "el-wifi-tc")
                        {
                            lbltype.Visible = false;
                        }
                        lbltype.BringToFront();
                        previewPanel.Controls.Add(lbltype);
                        lbltype = new Label();
                        if (dr[26].ToString().ToLower() == "el-wifi-dtc" || dr[26].ToString().ToLower().Contains("dtp"))
                        {
                            lbltype.Font = f6;
                        }
                        else
                        {
                            lbltype.Font = f2;
                        }
                        lbltype.ForeColor = System.Drawing.Color.Black;
                        lbltype.BackColor = System.Drawing.Color.Transparent;
                        lbltype.Left = Convert.ToInt32(2 * ratio);
                        lbltype.Top = Convert.ToInt32(40 * ratio);
                        lbltype.Width = Convert.ToInt32(48 * ratio);
                        lbltype.Height = Convert.ToInt32(30 * ratio);
                        lbltype.AutoSize = false;
                        lbltype.Padding = new Padding(0, 0, 0, 0);
                        lbltype.Margin = new Padding(0, 0, 0, 0);
                        lbltype.Name = "sensorhumid_" + dr[4];
                        lbltype.Text = humid;
                        if (dr[26].ToString().ToLower() == "el-wifi-dtc" || dr[26].ToString().ToLower().Contains("dtp"))
                        {
                            lbltype.Width = lbltype.Width + Convert.ToInt32(7 * ratio);
                        }
                        if (!dr[26].ToString().ToLower().Contains("alert"))
                        {
                            lbltype.Click += new EventHandler(sensor_Click);
                        }
                        lbltype.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                        if (dr[26].ToString().ToLower() == "el-wifi-tp" || dr[26].ToString().ToLower() == "el-wifi-t" || dr[26].ToString().ToLower() == "el-wifi-tp+" || dr[26].ToString().ToLower() == "el-wifi-t+" || dr[26].ToString().ToLower() == "el-wifi-tc")
                        {
                            lbltype.Visible = false;
                        }
                        previewPanel.Controls.Add(lbltype);
                        lbltype.BringToFront();
                        lbltype = new Label();
                        lbltype.Visible = false;
                        lbltype.Left = 0;
                        lbltype.Top = 0;
                        lbltype.Text = dr[8].ToString();
                        lbltype.Name = "tempunit_" + dr[4];
                        lbltype.TextChanged += new EventHandler(tempunit_TextChanged);
                        previewPanel.Controls.Add(lbltype);
                        sensorpanel.Controls.Add(previewPanel);
                    }
                    // The divider sits on the row's last two units, and top moves down by the row
                    // height. With ratio 1.5, a list row moves top by 82 and a normal row by 150.
                    radioon = new PictureBox();
                    radioon.Image = (Image)Properties.Resources.divideline2;
                    radioon.SizeMode = PictureBoxSizeMode.StretchImage;
                    radioon.Width = Convert.ToInt32(734 * ratio);
                    radioon.Height = Convert.ToInt32(2 * ratio);
                    radioon.Left = 0;
                    if (globalclass.sensorview == "list")
                    {
                        radioon.Top = Convert.ToInt32(53 * ratio);
                        top = top + Convert.ToInt32(55 * ratio);
                    }
                    else
                    {
                        radioon.Top = Convert.ToInt32(98 * ratio);
                        top = top + Convert.ToInt32(100 * ratio);
                    }
                    sensorpanel.Controls.Add(radioon);
                    innerPanel.Controls.Add(sensorpanel);
                }
                else
                {
                    // New fonts are assigned to f2 and font6 for every tile. Only the tile layout
                    // reads them, because the view is the same for all rows in one call.
                    f2 = new Font("WIFI-TH-LCD", 14);
                    font6 = new Font("WIFI-TH-LCD", 8);
                    sensorno = sensorno + 1;
                    Panel sensorpanel = new Panel();
                    sensorpanel.Width = Convert.ToInt32(160 * ratio);
                    sensorpanel.Height = Convert.ToInt32(160 * ratio);
                    sensorpanel.BackColor = Color.Transparent;
                    // Left and top are multiplied by ratio only here. With ratio 1 the first tile
                    // sits at 15,15 and the fifth at 15,175.
                    sensorpanel.Left = Convert.ToInt32(Left * ratio);
                    sensorpanel.Top = Convert.ToInt32(top * ratio);
                    sensorpanel.Name = "sensor_" + dr[4];
                    if (!dr[26].ToString().ToLower().Contains("alert"))
                    {
                        sensorpanel.Click += new EventHandler(sensor_Click);
                    }
                    sensorpanel.MouseDown += new MouseEventHandler(sensorrow_MouseDown);
                    sensorpanel.Cursor = Cursors.Hand;
                    // The tile panel always uses contextMenuStrip1, while its children switch to
                    // contextMenuStrip2 for alert types.
                    sensorpanel.ContextMenuStrip = contextMenuStrip1;

                    PictureBox radioon = new PictureBox();
                    radioon.Image = (Image)Config.getImg("radio_off");
                    radioon.SizeMode = PictureBoxSizeMode.StretchImage;
                    radioon.Width = Convert.ToInt32(13 * ratio);
                    radioon.Height = Convert.ToInt32(13 * ratio);
                    radioon.Left = Convert.ToInt32(8 * ratio);
                    radioon.Top = Convert.ToInt32(13 * ratio);
                    radioon.Name = "selected_" + dr[4];
                    radioon.Click += new EventHandler(sensorrow_click);
                    radioon.MouseDown += new MouseEventHandler(sensorrow_MouseDown);
                    radioon.Cursor = Cursors.Hand;
                    if (dr[26].ToString().ToLower().Contains("alert"))
                    {
                        radioon.ContextMenuStrip = contextMenuStrip2;
                    }
                    else
                    {
                        radioon.ContextMenuStrip = contextMenuStrip1;
                    }
                    sensorpanel.Controls.Add(radioon);
                    Label lbltype = new Label();
                    lbltype.Text = dr[26].ToString();
                    lbltype.UseMnemonic = false;
                    lbltype.Font = f1;
                    lbltype.ForeColor = gr;
                    lbltype.BackColor = System.Drawing.Color.Transparent;
                    lbltype.AutoSize = false;
                    if (globalclass.sensorview == "list")
                    {
                        lbltype.Top = Convert.ToInt32(10 * ratio);
                    }
                    else
                    {
                        lbltype.Top = Convert.ToInt32(30 * ratio);
                    }
                    lbltype.Left = Convert.ToInt32(1 * ratio);
                    lbltype.Width = Convert.ToInt32(1 * ratio);
                    lbltype.Name = "sensortype_" + dr[4];
                    lbltype.Visible = false;
                    sensorpanel.Controls.Add(lbltype);
                    lbltype = new Label();
                    lbltype.Text = dr[2].ToString();
                    lbltype.UseMnemonic = false;
                    lbltype.Font = f1;
                    lbltype.ForeColor = gr;
                    lbltype.BackColor = System.Drawing.Color.Transparent;
                    lbltype.AutoSize = false;
                    lbltype.Top = Convert.ToInt32(7 * ratio);
                    lbltype.Left = Convert.ToInt32(0 * ratio);
                    lbltype.Width = Convert.ToInt32(160 * ratio);
                    lbltype.Name = "sensorname_" + dr[4];
                    lbltype.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    lbltype.Click += new EventHandler(sensorrow_click);
                    lbltype.MouseDown += new MouseEventHandler(sensorrow_MouseDown);
                    lbltype.Cursor = Cursors.Hand;
                    if (dr[26].ToString().ToLower().Contains("alert"))
                    {
                        lbltype.ContextMenuStrip = contextMenuStrip2;
                    }
                    else
                    {
                        lbltype.ContextMenuStrip = contextMenuStrip1;
                    }
                    sensorpanel.Controls.Add(lbltype);
                    // The connection text is looked up as in the row layout, but with no Setup
                    // Pending line and no TextChanged handler, and the label stays hidden.
                    lbltype = new Label();
                    for (int j = 0; j < cons.Count; j++)
                    {
                        if (Convert.ToInt32(cons[j].ToString().Substring(0, cons[j].ToString().IndexOf(","))) == Convert.ToInt32(dr[4]))
                        {
                            lbltype.Text = cons[j].ToString().Substring(cons[j].ToString().IndexOf(",") + 1).ToString();
                            break;
                        }
                    }
                    lbltype.Name = "connect_" + dr[4];
                    lbltype.Font = f1;
                    lbltype.AutoSize = false;
                    lbltype.Top = Convert.ToInt32(10 * ratio);
                    lbltype.Left = Convert.ToInt32(0 * ratio);
                    lbltype.Width = Convert.ToInt32(5 * ratio);
                    lbltype.Visible = false;
                    sensorpanel.Controls.Add(lbltype);
                    Panel previewPanel = new Panel();
                    previewPanel.Width = Convert.ToInt32(110 * ratio);
                    previewPanel.Height = Convert.ToInt32(123 * ratio);
                    // The tile picture follows the same rule as the small preview: wifith_sync
                    // when insync is true, otherwise sensor_med_ or sensor_med_f_ plus the type
                    // key, chosen by tempunit.
                    if (Convert.ToBoolean(dr["insync"]))
                    {
                        previewPanel.BackgroundImage = (Image)Properties.Resources.wifith_sync;
                    }
                    else
                    {
                        if (System.Convert.ToInt32(dr[8]) == 1)
                        {
                            previewPanel.BackgroundImage = (Image)Properties.Resources.ResourceManager.GetObject("sensor_med_" + dr[26].ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus").Replace("+", "plus"));
                        }
                        else
                        {
                            previewPanel.BackgroundImage = (Image)Properties.Resources.ResourceManager.GetObject("sensor_med_f_" + dr[26].ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus").Replace("+", "plus"));
                        }
                    }
                    previewPanel.BackgroundImageLayout = ImageLayout.Stretch;
                    previewPanel.BackColor = System.Drawing.Color.Transparent;
                    previewPanel.Left = Convert.ToInt32(27 * ratio);
                    previewPanel.Top = Convert.ToInt32(30 * ratio);
                    previewPanel.Cursor = Cursors.Hand;
                    previewPanel.Name = "sensorprev_" + dr[4];
                    previewPanel.MouseDown += new MouseEventHandler(sensorrow_MouseDown);
                    if (!dr[26].ToString().ToLower().Contains("alert"))
                    {
                        previewPanel.Click += new EventHandler(sensor_Click);
                    }
                    previewPanel.ContextMenuStrip = contextMenuStrip1;
                    // As in the row layouts, the unit code is written before tempunit_TextChanged
                    // is attached, so the handler does not run on this first value.
                    lbltype = new Label();
                    lbltype.Visible = false;
                    lbltype.Left = 0;
                    lbltype.Top = 0;
                    lbltype.Text = dr[8].ToString();
                    lbltype.Name = "tempunit_" + dr[4];
                    lbltype.TextChanged += new EventHandler(tempunit_TextChanged);
                    previewPanel.Controls.Add(lbltype);
                    lbltype = new Label();
                    lbltype.Font = f2;
                    lbltype.ForeColor = System.Drawing.Color.Black;
                    lbltype.BackColor = System.Drawing.Color.Transparent;
                    lbltype.Left = Convert.ToInt32(1 * ratio);
                    lbltype.Top = Convert.ToInt32(35 * ratio);
                    lbltype.Width = Convert.ToInt32(66 * ratio);
                    lbltype.Height = Convert.ToInt32(30 * ratio);
                    lbltype.AutoSize = false;
                    lbltype.Padding = new Padding(0, 0, 0, 0);
                    lbltype.Margin = new Padding(0, 0, 0, 0);
                    lbltype.Name = "sensortemp_" + dr[4];
                    lbltype.Text = whole;
                    lbltype.MouseDown += new MouseEventHandler(sensorrow_MouseDown);
                    if (!dr[26].ToString().ToLower().Contains("alert"))
                    {
                        lbltype.Click += new EventHandler(sensor_Click);
                    }
                    lbltype.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                    // The temperature-only types join the fraction into the main label with the f4
                    // font. Unlike the row layout, dtc and dtp types also do this on tiles.
                    if (dr[26].ToString().ToLower() == "el-wifi-tp" || dr[26].ToString().ToLower() == "el-wifi-t" || dr[26].ToString().ToLower() == "el-wifi-tp+" || dr[26].ToString().ToLower() == "el-wifi-t+" || dr[26].ToString().ToLower() == "el-wifi-tc")
                    {
                        lbltype.Font = f4;
                        lbltype.Width = lbltype.Width + Convert.ToInt32(8 * ratio);
                        if (part != ".")
                        {
                            lbltype.Text = whole + "." + part;
                        }
                    }
                    else if (dr[26].ToString().ToLower() == "el-wifi-dtc" || dr[26].ToString().ToLower().Contains("dtp"))
                    {
                        lbltype.Font = f4;
                        if (part != ".")
                        {
                            lbltype.Text = whole + "." + part;
                        }
                        lbltype.Width = lbltype.Width + Convert.ToInt32(8 * ratio);
                    }
                    if (dr[26].ToString().ToLower().Contains("alert"))
                    {
                        lbltype.ContextMenuStrip = contextMenuStrip2;
                    }
                    else
                    {
                        lbltype.ContextMenuStrip = contextMenuStrip1;
                    }
                    previewPanel.Controls.Add(lbltype);
                    lbltype = new Label();
                    lbltype.Font = font6;
                    lbltype.ForeColor = System.Drawing.Color.Black;
                    lbltype.BackColor = System.Drawing.Color.Transparent;
                    lbltype.Left = Convert.ToInt32(63 * ratio);
                    lbltype.Top = Convert.ToInt32(46 * ratio);
                    lbltype.Width = Convert.ToInt32(12 * ratio);
                    lbltype.Height = Convert.ToInt32(15 * ratio);
                    lbltype.AutoSize = false;
                    lbltype.Padding = new Padding(0, 0, 0, 0);
                    lbltype.Margin = new Padding(0, 0, 0, 0);
                    lbltype.Name = "sensortempremain_" + dr[4];
                    lbltype.Text = part;
                    lbltype.MouseDown += new MouseEventHandler(sensorrow_MouseDown);
                    if (!dr[26].ToString().ToLower().Contains("alert"))
                    {
                        lbltype.Click += new EventHandler(sensor_Click);
                    }
                    lbltype.TextAlign = System.Drawing.ContentAlignment.BottomRight;
                    // Only types outside these two groups, such as the TH family, show the
                    // fraction as a separate small digit on a tile.
                    if (dr[26].ToString().ToLower() == "el-wifi-tp" || dr[26].ToString().ToLower() == "el-wifi-t" || dr[26].ToString().ToLower() == "el-wifi-tp+" || dr[26].ToString().ToLower() == "el-wifi-t+" || dr[26].ToString().ToLower() == "el-wifi-tc" || dr[26].ToString().ToLower() == "el-wifi-dtc" || dr[26].ToString().ToLower().Contains("dtp"))
                    {
                        lbltype.Visible = false;
                    }
                    lbltype.BringToFront();
                    if (dr[26].ToString().ToLower().Contains("alert"))
                    {
                        lbltype.ContextMenuStrip = contextMenuStrip2;
                    }
                    else
                    {
                        lbltype.ContextMenuStrip = contextMenuStrip1;
                    }
                    previewPanel.Controls.Add(lbltype);
                    lbltype.BringToFront();
                    lbltype = new Label();
                    // On tiles the alarm label is a hidden blue box at the tile's corner, placed
                    // directly on the tile panel.
                    lbltype.Name = "alarm_" + dr[4];
                    lbltype.TextChanged += new EventHandler(alarm_TextChanged);
                    lbltype.ForeColor = System.Drawing.Color.White;
                    lbltype.BackColor = System.Drawing.Color.Blue;
                    lbltype.Top = 0;
                    lbltype.Left = 0;
                    lbltype.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    lbltype.Visible = false;
                    sensorpanel.Controls.Add(lbltype);
                    TextBox batcn = new TextBox();
                    batcn.Name = "alarmalready_" + dr[4];
                    batcn.Left = 64;
                    batcn.Top = 42;
                    batcn.Width = 10;
                    batcn.Visible = false;
                    if (dr["alarmon"].ToString() == "1")
                    {
                        batcn.Text = "1";                        
                    }
                    if (dr[26].ToString().ToLower().Contains("alert"))
                    {
                        batcn.ContextMenuStrip = contextMenuStrip2;
                    }
                    else
                    {
                        batcn.ContextMenuStrip = contextMenuStrip1;
                    }
                    sensorpanel.Controls.Add(batcn);
                    batcn = new TextBox();
                    batcn.Name = "resetalarm_" + dr[4];
                    batcn.Left = 250;
                    batcn.Width = 5;
                    batcn.Top = 10;
                    batcn.Text = dr["resetalarm"].ToString();
                    batcn.Visible = false;
                    sensorpanel.Controls.Add(batcn);
                    batcn = new TextBox();
                    batcn.Name = "lastread_" + dr[4];
                    batcn.Left = 5;
                    batcn.Width = 5;
                    batcn.Top = 10;
                    if (havedate)
                    {
                        batcn.Text = lastreaddate.ToString(); 
                    }
                    else
                    {
                        batcn.Text = "";
                    }
                    batcn.Visible = false;
                    sensorpanel.Controls.Add(batcn);
                    // Here Checked is set before the handler is attached, so insync_CheckedChanged
                    // cannot run during the build.
                    CheckBox syncc = new CheckBox();
                    syncc.Name = "insync_" + dr[4];
                    syncc.Left = 250;
                    syncc.Top = 10;
                    syncc.Checked = false;
                    syncc.CheckedChanged += insync_CheckedChanged;
                    syncc.Visible = false;
                    sensorpanel.Controls.Add(syncc);                    
                    syncc = new CheckBox();
                    syncc.Name = "noprobe_" + dr[4];
                    syncc.Left = 250;
                    syncc.Top = 10;
                    syncc.CheckedChanged += new EventHandler(noprobe_CheckedChanged);
                    syncc.Visible = false;
                    sensorpanel.Controls.Add(syncc);
                    batcn = new TextBox();
                    batcn.Name = "errorcode_" + dr[4];
                    batcn.Left = 250;
                    batcn.Top = 10;
                    batcn.Width = 1;
                    batcn.Height = 1;
                    batcn.TextChanged += new EventHandler(errorcode_TextChanged);
                    batcn.Visible = false;
                    sensorpanel.Controls.Add(batcn); 
                    // lbltype still refers to the alarm label here, so it is the alarm label that
                    // moves to the front of the tile.
                    lbltype.BringToFront();
                    lbltype = new Label();
                    lbltype.ForeColor = System.Drawing.Color.Black;
                    lbltype.BackColor = System.Drawing.Color.Transparent;
                    lbltype.Left = Convert.ToInt32(1 * ratio);
                    lbltype.Top = Convert.ToInt32(64 * ratio);
                    lbltype.Width = Convert.ToInt32(66 * ratio);
                    lbltype.Height = Convert.ToInt32(30 * ratio);
                    lbltype.AutoSize = false;
                    lbltype.Padding = new Padding(0, 0, 0, 0);
                    lbltype.Margin = new Padding(0, 0, 0, 0);
                    lbltype.Name = "sensorhumid_" + dr[4];
                    lbltype.Text = humid;
                    // dtc and dtp types show their second temperature in the smaller f4 font with
                    // 8 more units of width; all other types use the grid's f2.
                    if (dr[26].ToString().ToLower() == "el-wifi-dtc" || dr[26].ToString().ToLower().Contains("dtp"))
                    {
                        lbltype.Font = f4;
                        lbltype.Width = lbltype.Width + Convert.ToInt32(8 * ratio);
                    }
                    else
                    {
                        lbltype.Font = f2;
                    }
                    lbltype.MouseDown += new MouseEventHandler(sensorrow_MouseDown);
                    lbltype.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
                    if (dr[26].ToString().ToLower() == "el-wifi-tp" || dr[26].ToString().ToLower() == "el-wifi-t" || dr[26].ToString().ToLower() == "el-wifi-tp+" || dr[26].ToString().ToLower() == "el-wifi-t+" || dr[26].ToString().ToLower() == "el-wifi-tc")
                    {
                        lbltype.Visible = false;
                    }
                    if (dr[26].ToString().ToLower().Contains("alert"))
                    {
                        lbltype.ContextMenuStrip = contextMenuStrip2;
                    }
                    else
                    {
                        lbltype.ContextMenuStrip = contextMenuStrip1;
                    }
                    previewPanel.Controls.Add(lbltype);
                    lbltype.BringToFront();
                    sensorpanel.Controls.Add(previewPanel);
                    previewPanel.BringToFront();
                    // The tile is added to innerPanel before Left and top advance, so it keeps the
                    // position computed at its creation.
                    innerPanel.Controls.Add(sensorpanel);
                    // Tiles advance 175 units and wrap once Left reaches 700. Columns therefore
                    // start at 15, 190, 365 and 540, giving four tiles per line; then top grows by
                    // the unscaled tile height.
                    Left = Left + 175;
                    if (Left >= 700)
                    {
                        Left = 15;
                        top = top + 160;
                    }
                    // Non-alert tiles get an enlarge icon at the lower right that opens the same
                    // sensor_Click view as the picture. It is added last, after the picture was
                    // brought to the front.
                    if (!dr[26].ToString().ToLower().Contains("alert"))
                    {
                        PictureBox expandte = new PictureBox();
                        expandte.SizeMode = PictureBoxSizeMode.StretchImage;
                        expandte.Width = Convert.ToInt32(18 * ratio);
                        expandte.Top = Convert.ToInt32(126 * ratio);
                        expandte.Left = Convert.ToInt32(138 * ratio);
                        expandte.Height = Convert.ToInt32(20 * ratio);
                        expandte.Name = "enlarge_" + dr[4];
                        expandte.Image = (Image)Config.getImg("enlargeIcon");
                        expandte.Visible = true;
                        expandte.BringToFront();
                        expandte.MouseDown += new MouseEventHandler(sensorrow_MouseDown);
                        sensorpanel.Controls.Add(expandte);
                        expandte.Click += new EventHandler(sensor_Click);
                    }
                }
            }
            // With exactly one sensor, it is selected directly through a fresh one-slot array
            // holding its sensorno. Any other count, zero included, ticks the all box and calls
            // selall_Click directly, with null for both sender and arguments.
            if (ds.Tables[0].Rows.Count == 1)
            {
                DataRow dr = ds.Tables[0].Rows[0];
                selectsensor = new int[ds.Tables[0].Rows.Count];
                selectsensor[0] = System.Convert.ToInt32(dr[4]);
            }
            else
            {
                all.Checked = true;
                selall_Click(null, null);
            }
            // Each nonzero entry is looked up by name. A missing panel makes the key lookup return
            // null, and the exception that follows is swallowed, so that entry gets no highlight.
            // A sensorno of 0 is never highlighted, because 0 marks an empty slot.
            for (int i = 0; i < selectsensor.Length; i++)
            {
                if (selectsensor[i] != 0)
                {
                    try
                    {
                        PictureBox radioon = (PictureBox)innerPanel.Controls["sensor_" + selectsensor[i]].Controls["selected_" + selectsensor[i]];
                        System.Windows.Forms.Panel panel = (System.Windows.Forms.Panel)innerPanel.Controls["sensor_" + selectsensor[i]];
                        radioon.Image = (Image)Config.getImg("radio_on");
                        // Selected panels get a darker gray than the unselected row colour. In the
                        // grid view this also replaces the tiles' transparent background.
                        panel.BackColor = System.Drawing.Color.FromArgb(45, 45, 45);
                    }
                    catch { }
                }
            }
            // stopped is lowered and the next-read timer restarted before updatesensors runs, so
            // the first refresh after a rebuild starts with the timer running.
            stopped = false;
            nextreadtimer.Enabled = true;
            updatesensors();
            // The form is unfrozen only after updatesensors returns, so that first refresh of the
            // new controls also runs while the form is frozen.
            m_parent.ff.Unfreeze(true);
            return true;
        }
    }
}
