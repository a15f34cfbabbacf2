/*
 * Handles the sensor list form's reorder and sort menu commands, and reacts to changes in sensor
 * status text. The four move handlers read the sensor number from the right-clicked control's name
 * and find its current position `so` in the form's cached table `ds`. They rewrite `so` values in
 * the `sensors` table through `globalclass.dbconn`, then call `populatesensors(0)`. On success
 * they resize `customScrollbar1`, clear `gotdata` and re-enable `readtimer`; the two sort handlers
 * renumber `so` and refresh the same way. The TextChanged handlers recolour labels and swap
 * signal, battery and preview images for the sensor named by the sender, with the choice depending
 * on `globalclass.sensorview`.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using System.Data.OleDb;
using System.Net.Sockets;
using System.Xml.Serialization;

using System.Security.Cryptography.X509Certificates;
using System.Net.Security;
using System.Management;

namespace WiFi_TH
{
    public partial class sensorlist : Form
    {
        /// <summary>
        /// Moves the right-clicked sensor one place up by swapping its `so` value with the sensor
        /// directly above it.
        /// </summary>
        private void moveUpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The menu item's owner is the context menu, and its `SourceControl` is whatever was
            // right-clicked: the sensor's panel, or a label or picture box inside it.
            Control thecontrol = ((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;
            int sensorno = 0;

            // Each cast is tried in turn. A failed cast, or a name with no numeric part after the
            // first underscore, falls to the next attempt, and if all three fail the click is
            // ignored. For example, a control named "sensor_7" gives 7.
            try
            {
                sensorno = Convert.ToInt32(((Panel)thecontrol).Name.Split('_')[1]);
            }
            catch
            {
                try
                {
                    Label bva = (Label)thecontrol;
                    string g = bva.Name;

                    sensorno = Convert.ToInt32(bva.Name.Split('_')[1]);
                }
                catch
                {
                    try
                    {
                        sensorno = Convert.ToInt32(((PictureBox)thecontrol).Name.Split('_')[1]);
                    }
                    catch
                    {
                        return;
                    }
                }
            }

            int origso = 0;

            // Column 4 of the cached table is compared with the sensor number and column 5 is read
            // as its position. If no row matches, `origso` stays 0.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (Convert.ToInt32(dr[4]) == sensorno)
                {
                    origso = Convert.ToInt32(dr[5]);
                    break;
                }
            }

            // A sensor already at position 1 is left alone. So is an unmatched sensor, whose
            // `origso` is 0.
            if (origso > 1)
            {
                // The order of the two updates matters. The neighbour at `origso - 1` is pushed
                // down first. If this sensor were decremented first, two rows would share `origso
                // - 1` and the first update would then move both. Example: with `origso` 3, the
                // neighbour goes from 2 to 3, then this sensor goes from 3 to 2.
                OleDbCommand cmd1 = new OleDbCommand("UPDATE sensors set so = so + 1 where so = ?", globalclass.dbconn);
                cmd1.Parameters.AddWithValue("@so", origso - 1);
                cmd1.ExecuteNonQuery();

                OleDbCommand cmd2 = new OleDbCommand("UPDATE sensors set so = so - 1 where sensorno = ?", globalclass.dbconn);
                cmd2.Parameters.AddWithValue("@sensorno", sensorno);
                cmd2.ExecuteNonQuery();

                // `populatesensors(0)` rebuilds the list. The scrollbar and timer are reset only
                // when it reports success.
                bool ret = populatesensors(0);

                if (ret)
                {
                    Point origpos = new Point(innerPanel.AutoScrollPosition.X, innerPanel.AutoScrollPosition.Y);

                    customScrollbar1.Minimum = 0;
                    // The maximum follows the full scrollable height of `innerPanel`, not just its
                    // visible height.
                    customScrollbar1.Maximum = innerPanel.DisplayRectangle.Height;
                    // Integer division applies here. With a `Maximum` of 1200 and a scrollbar
                    // `Height` of 400 the quotient is 3, and adding an `innerPanel` height of 400
                    // gives a `LargeChange` of 403.
                    customScrollbar1.LargeChange = customScrollbar1.Maximum / customScrollbar1.Height + innerPanel.Height;
                    customScrollbar1.SmallChange = 15;
                    // `AutoScrollPosition.Y` is zero or negative once the panel is scrolled, so
                    // its absolute value is the scrollbar offset.
                    customScrollbar1.Value = Math.Abs(innerPanel.AutoScrollPosition.Y);

                    // `gotdata` is cleared and `norows` is set to the rebuilt table's row count
                    // before `readtimer` is enabled again.
                    gotdata = false;
                    norows = ds.Tables[0].Rows.Count;
                    readtimer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Moves the right-clicked sensor one place down by swapping its `so` value with the sensor
        /// directly below it.
        /// </summary>
        private void moveDownToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Uses the same control-to-sensor-number lookup as the move up handler.
            Control thecontrol = ((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;
            int sensorno = 0;

            try
            {
                sensorno = Convert.ToInt32(((Panel)thecontrol).Name.Split('_')[1]);
            }
            catch
            {
                try
                {
                    Label bva = (Label)thecontrol;
                    string g = bva.Name;

                    sensorno = Convert.ToInt32(bva.Name.Split('_')[1]);
                }
                catch
                {
                    try
                    {
                        sensorno = Convert.ToInt32(((PictureBox)thecontrol).Name.Split('_')[1]);
                    }
                    catch
                    {
                        return;
                    }
                }
            }

            int origso = 0;

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (Convert.ToInt32(dr[4]) == sensorno)
                {
                    origso = Convert.ToInt32(dr[5]);
                    break;
                }
            }

            // `maxso` is used as the last position, so a sensor already there does not move.
            if (origso < maxso)
            {
                // The neighbour at `origso + 1` is pulled up before this sensor is incremented.
                // The reverse order would leave two rows at `origso + 1`. Example: with `origso` 2
                // and `maxso` 5, the neighbour goes from 3 to 2, then this sensor goes from 2 to
                // 3.
                OleDbCommand cmd1 = new OleDbCommand("UPDATE sensors set so = so - 1 where so = ?", globalclass.dbconn);
                cmd1.Parameters.AddWithValue("@so", origso + 1);
                cmd1.ExecuteNonQuery();

                OleDbCommand cmd2 = new OleDbCommand("UPDATE sensors set so = so + 1 where sensorno = ?", globalclass.dbconn);
                cmd2.Parameters.AddWithValue("@sensorno", sensorno);
                cmd2.ExecuteNonQuery();

                // Refreshes the list, scrollbar and read timer in the same way as the move up
                // handler.
                bool ret = populatesensors(0);

                if (ret)
                {
                    Point origpos = new Point(innerPanel.AutoScrollPosition.X, innerPanel.AutoScrollPosition.Y);

                    customScrollbar1.Minimum = 0;
                    customScrollbar1.Maximum = innerPanel.DisplayRectangle.Height;
                    customScrollbar1.LargeChange = customScrollbar1.Maximum / customScrollbar1.Height + innerPanel.Height;
                    customScrollbar1.SmallChange = 15;
                    customScrollbar1.Value = Math.Abs(innerPanel.AutoScrollPosition.Y);

                    gotdata = false;
                    norows = ds.Tables[0].Rows.Count;
                    readtimer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Moves the right-clicked sensor to position 1 and shifts every sensor that was above it
        /// down one place.
        /// </summary>
        private void moveTopToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Control thecontrol = ((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;
            int sensorno = 0;

            try
            {
                sensorno = Convert.ToInt32(((Panel)thecontrol).Name.Split('_')[1]);
            }
            catch
            {
                try
                {
                    Label bva = (Label)thecontrol;
                    string g = bva.Name;

                    sensorno = Convert.ToInt32(bva.Name.Split('_')[1]);
                }
                catch
                {
                    try
                    {
                        sensorno = Convert.ToInt32(((PictureBox)thecontrol).Name.Split('_')[1]);
                    }
                    catch
                    {
                        return;
                    }
                }
            }

            int origso = 0;

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (Convert.ToInt32(dr[4]) == sensorno)
                {
                    origso = Convert.ToInt32(dr[5]);
                    break;
                }
            }

            // Nothing is done when the sensor is already first or when `maxso` is at most 1.
            if (origso > 1 && maxso > 1)
            {
                // The strict less-than leaves this sensor out of the shift. Example: with `origso`
                // 4, positions 1, 2 and 3 become 2, 3 and 4, then this sensor is set to 1, so
                // positions stay unique.
                OleDbCommand cmd1 = new OleDbCommand("UPDATE sensors set so = so + 1 where so < ?", globalclass.dbconn);
                cmd1.Parameters.AddWithValue("@so", origso);
                cmd1.ExecuteNonQuery();

                OleDbCommand cmd2 = new OleDbCommand("UPDATE sensors set so = 1 where sensorno = ?", globalclass.dbconn);
                cmd2.Parameters.AddWithValue("@sensorno", sensorno);
                cmd2.ExecuteNonQuery();

                // Refreshes the list, scrollbar and read timer in the same way as the other move
                // handlers.
                bool ret = populatesensors(0);

                if (ret)
                {
                    Point origpos = new Point(innerPanel.AutoScrollPosition.X, innerPanel.AutoScrollPosition.Y);

                    customScrollbar1.Minimum = 0;
                    customScrollbar1.Maximum = innerPanel.DisplayRectangle.Height;
                    customScrollbar1.LargeChange = customScrollbar1.Maximum / customScrollbar1.Height + innerPanel.Height;
                    customScrollbar1.SmallChange = 15;
                    customScrollbar1.Value = Math.Abs(innerPanel.AutoScrollPosition.Y);

                    gotdata = false;
                    norows = ds.Tables[0].Rows.Count;
                    readtimer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Moves the right-clicked sensor to position `maxso` and shifts every sensor that was
        /// below it up one place.
        /// </summary>
        private void moveBottomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Control thecontrol = ((ContextMenuStrip)((ToolStripMenuItem)sender).Owner).SourceControl;
            int sensorno = 0;

            try
            {
                sensorno = Convert.ToInt32(((Panel)thecontrol).Name.Split('_')[1]);
            }
            catch
            {
                try
                {
                    Label bva = (Label)thecontrol;
                    string g = bva.Name;

                    sensorno = Convert.ToInt32(bva.Name.Split('_')[1]);
                }
                catch
                {
                    try
                    {
                        sensorno = Convert.ToInt32(((PictureBox)thecontrol).Name.Split('_')[1]);
                    }
                    catch
                    {
                        return;
                    }
                }
            }

            int origso = 0;

            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                if (Convert.ToInt32(dr[4]) == sensorno)
                {
                    origso = Convert.ToInt32(dr[5]);
                    break;
                }
            }

            if (origso < maxso)
            {
                // Example: with `origso` 2 and `maxso` 5, positions 3, 4 and 5 become 2, 3 and 4,
                // then this sensor is set to 5.
                OleDbCommand cmd1 = new OleDbCommand("UPDATE sensors set so = so - 1 where so > ?", globalclass.dbconn);
                cmd1.Parameters.AddWithValue("@so", origso);
                cmd1.ExecuteNonQuery();

                // OleDb placeholders are positional, so `@so` must be added before `@sensorno` to
                // match the order of the question marks.
                OleDbCommand cmd2 = new OleDbCommand("UPDATE sensors set so = ? where sensorno = ?", globalclass.dbconn);
                cmd2.Parameters.AddWithValue("@so", maxso);
                cmd2.Parameters.AddWithValue("@sensorno", sensorno);
                cmd2.ExecuteNonQuery();

                // Refreshes the list, scrollbar and read timer in the same way as the other move
                // handlers.
                bool ret = populatesensors(0);

                if (ret)
                {
                    Point origpos = new Point(innerPanel.AutoScrollPosition.X, innerPanel.AutoScrollPosition.Y);

                    customScrollbar1.Minimum = 0;
                    customScrollbar1.Maximum = innerPanel.DisplayRectangle.Height;
                    customScrollbar1.LargeChange = customScrollbar1.Maximum / customScrollbar1.Height + innerPanel.Height;
                    customScrollbar1.SmallChange = 15;
                    customScrollbar1.Value = Math.Abs(innerPanel.AutoScrollPosition.Y);

                    gotdata = false;
                    norows = ds.Tables[0].Rows.Count;
                    readtimer.Enabled = true;
                }
            }
        }

        /// <summary>
        /// Renumbers every sensor's `so` from 1 upward in order of sensor name, overwriting any
        /// manual ordering.
        /// </summary>
        private void sortByNameToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int ti = 0;

            // This local `ds` hides the form's `ds` field. It holds only the sorted query result,
            // and the field is reached later through `this.ds`.
            DataSet ds = new DataSet();

            OleDbDataAdapter da = new OleDbDataAdapter("SELECT sensors.sensorid, sensors.macaddress, sensors.sensorname, sensors.ipaddress, sensors.sensorno, sensors.so from sensors order by sensorname",
                            globalclass.dbconn);

            da.Fill(ds);
            da.Dispose();

            // `ti` is incremented before use, so rows get 1, 2, 3 and so on in sorted order.
            // Example: sensors named B, A and C receive 2, 1 and 3. Each update targets the
            // `sensorid` in column 0.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ti++;
                OleDbCommand cmd1 = new OleDbCommand("UPDATE sensors set so = ? where sensorid = ?", globalclass.dbconn);
                cmd1.Parameters.AddWithValue("@so", ti);
                cmd1.Parameters.AddWithValue("@sensorid", dr[0]);
                cmd1.ExecuteNonQuery();
            }

            bool ret = populatesensors(0);

            if (ret)
            {
                Point origpos = new Point(innerPanel.AutoScrollPosition.X, innerPanel.AutoScrollPosition.Y);

                customScrollbar1.Minimum = 0;
                customScrollbar1.Maximum = innerPanel.DisplayRectangle.Height;
                customScrollbar1.LargeChange = customScrollbar1.Maximum / customScrollbar1.Height + innerPanel.Height;
                customScrollbar1.SmallChange = 15;
                customScrollbar1.Value = Math.Abs(innerPanel.AutoScrollPosition.Y);

                gotdata = false;
                // `this.ds` is the form's table after `populatesensors`, not the local sorted
                // copy.
                norows = this.ds.Tables[0].Rows.Count;
                readtimer.Enabled = true;
            }
        }

        /// <summary>
        /// Renumbers every sensor's `so` from 1 upward in order of MAC address, in the same way as
        /// the sort by name.
        /// </summary>
        private void sortByMACAddressToolStripMenuItem_Click(object sender, EventArgs e)
        {
            int ti = 0;

            DataSet ds = new DataSet();

            OleDbDataAdapter da = new OleDbDataAdapter("SELECT sensors.sensorid, sensors.macaddress, sensors.sensorname, sensors.ipaddress, sensors.sensorno, sensors.so from sensors order by macaddress",
                            globalclass.dbconn);

            da.Fill(ds);
            da.Dispose();

            // Each row's `sensorid` gets the next position in MAC address order.
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                ti++;
                OleDbCommand cmd1 = new OleDbCommand("UPDATE sensors set so = ? where sensorid = ?", globalclass.dbconn);
                cmd1.Parameters.AddWithValue("@so", ti);
                cmd1.Parameters.AddWithValue("@sensorid", dr[0]);
                cmd1.ExecuteNonQuery();
            }

            bool ret = populatesensors(0);

            if (ret)
            {
                Point origpos = new Point(innerPanel.AutoScrollPosition.X, innerPanel.AutoScrollPosition.Y);

                customScrollbar1.Minimum = 0;
                customScrollbar1.Maximum = innerPanel.DisplayRectangle.Height;
                customScrollbar1.LargeChange = customScrollbar1.Maximum / customScrollbar1.Height + innerPanel.Height;
                customScrollbar1.SmallChange = 15;
                customScrollbar1.Value = Math.Abs(innerPanel.AutoScrollPosition.Y);

                gotdata = false;
                // The row count comes from the form's table through `this.ds`, not the local copy.
                norows = this.ds.Tables[0].Rows.Count;
                readtimer.Enabled = true;
            }
        }
        /// <summary>
        /// Shared by signal and battery labels. The text with "%" removed is parsed, and text that
        /// is not a whole number makes `Convert.ToInt32` throw. Below 30 is red, below 60 orange,
        /// otherwise `gr`. For example, "45%" gives 45 and orange.
        /// </summary>
        private void battery_TextChanged(object sender, EventArgs e)
        {
            Label lab = (Label)sender;

            int per = Convert.ToInt32(lab.Text.Replace("%", ""));

            if (per < 30)
            {
                lab.ForeColor = Color.Red;
            }
            else if (per < 60)
            {
                lab.ForeColor = Color.Orange;
            }
            else
            {
                lab.ForeColor = gr;
            }

            // Pictures change only outside grid view; in grid view only the colour changes. The
            // sensor number is the text after the first underscore, so "signal_12" gives 12.
            if (lab.Name.Contains("signal") && globalclass.sensorview != "grid")
            {
                int sensorno = Convert.ToInt32(lab.Name.Substring(lab.Name.IndexOf("_") + 1));
                // The picture box is found by name inside that sensor's panel within `innerPanel`.
                PictureBox pic = (PictureBox)innerPanel.Controls["sensor_" + sensorno.ToString()].Controls["signalstr_" + sensorno.ToString()];

                // Integer division reduces the value to tens. 65 becomes 6 and shows signal3, 29
                // becomes 2 and shows signal1, and 90 to 100 show signal5.
                per = per / 10;

                if (per < 3)
                {
                    pic.Image = (Image)Config.getImg("signal1");
                }
                else if (per < 5)
                {
                    pic.Image = (Image)Config.getImg("signal2");
                }
                else if (per < 7)
                {
                    pic.Image = (Image)Config.getImg("signal3");
                }
                else if (per < 9)
                {
                    pic.Image = (Image)Config.getImg("signal4");
                }
                else
                {
                    pic.Image = (Image)Config.getImg("signal5");
                }
            }
            else if (lab.Name.Contains("battery") && globalclass.sensorview != "grid")
            {
                int sensorno = Convert.ToInt32(lab.Name.Substring(lab.Name.IndexOf("_") + 1));
                PictureBox pic = (PictureBox)innerPanel.Controls["sensor_" + sensorno.ToString()].Controls["batterylev_" + sensorno.ToString()];

                // The values 130, 120 and 110 are not treated as percentages. They set `batterych`
                // to "0", "0" and "1" only when it is empty and then return. In every case for
                // these values the battery picture is left as it was. Their colour has already
                // been set to `gr`, since they are at least 60.
                if (per == 130)
                {
                    if (innerPanel.Controls["sensor_" + sensorno.ToString()].Controls["batterych_" + sensorno.ToString()].Text == "")
                    {
                        innerPanel.Controls["sensor_" + sensorno.ToString()].Controls["batterych_" + sensorno.ToString()].Text = "0";
                        return;
                    }
                }
                else if (per == 120)
                {
                    if (innerPanel.Controls["sensor_" + sensorno.ToString()].Controls["batterych_" + sensorno.ToString()].Text == "")
                    {
                        innerPanel.Controls["sensor_" + sensorno.ToString()].Controls["batterych_" + sensorno.ToString()].Text = "0";
                        return;
                    }
                }
                else if (per == 110)
                {
                    if (innerPanel.Controls["sensor_" + sensorno.ToString()].Controls["batterych_" + sensorno.ToString()].Text == "")
                    {
                        innerPanel.Controls["sensor_" + sensorno.ToString()].Controls["batterych_" + sensorno.ToString()].Text = "1";
                        return;
                    }
                }
                else
                {
                    // For an ordinary percentage, `batterych` is cleared before the picture is
                    // chosen.
                    innerPanel.Controls["sensor_" + sensorno.ToString()].Controls["batterych_" + sensorno.ToString()].Text = "";
                    // The picture steps up at 20, 40, 60 and 80. 81 to 100 shows batt5, and values
                    // over 100 other than the special ones keep the previous picture.
                    if (per <= 20)
                    {
                        pic.Image = (Image)Config.getImg("batt1");
                    }
                    else if (per <= 40)
                    {
                        pic.Image = (Image)Config.getImg("batt2");
                    }
                    else if (per <= 60)
                    {
                        pic.Image = (Image)Config.getImg("batt3");
                    }
                    else if (per <= 80)
                    {
                        pic.Image = (Image)Config.getImg("batt4");
                    }
                    else if (per <= 100)
                    {
                        pic.Image = (Image)Config.getImg("batt5");
                    }
                }
            }
        }

        /// <summary>
        /// Shows red when the label reads the translated "Not Connected" text, so the check follows
        /// the current language, and `gr` otherwise.
        /// </summary>
        private void connect_TextChanged(object sender, EventArgs e)
        {
            Label lab = (Label)sender;

            if (lab.Text == Config.getTrans("sensorlist", "", "Not Connected"))
            {
                lab.ForeColor = Color.Red;
            }
            else
            {
                lab.ForeColor = gr;
            }
        }

        /// <summary>
        /// Redraws a sensor's preview when its error code text changes. Code "0" uses the plain or
        /// alarm images, and other codes use error variants or a message. The sensor number is kept
        /// as the raw name suffix.
        /// </summary>
        private void errorcode_TextChanged(object sender, EventArgs e)
        {
            TextBox txtb = (TextBox)sender;
            string sensno = txtb.Name.Substring(txtb.Name.IndexOf("_") + 1);

            // All controls are looked up under the sensor's panel, and `tempunit` and `errormess`
            // are looked up inside `sensorprev`. A missing name leaves a null reference.
            CheckBox cb = (CheckBox)innerPanel.Controls["sensor_" + sensno].Controls["insync_" + sensno];
            Panel pb = (Panel)innerPanel.Controls["sensor_" + sensno].Controls["sensorprev_" + sensno];

            Label typ = (Label)innerPanel.Controls["sensor_" + sensno].Controls["sensortype_" + sensno];
            Label temp = (Label)innerPanel.Controls["sensor_" + sensno].Controls["sensorprev_" + sensno].Controls["tempunit_" + sensno];

            Label emess = (Label)innerPanel.Controls["sensor_" + sensno].Controls["sensorprev_" + sensno].Controls["errormess_" + sensno];

            Label alval = (Label)innerPanel.Controls["sensor_" + sensno].Controls["alarm_" + sensno];

            // Branch for any non-zero error code.
            if (txtb.Text != "0")
            {
                // Grid view uses medium images, list view writes a message into `errormess`, and
                // any other view uses small images.
                if (globalclass.sensorview != "grid")
                {
                    if (globalclass.sensorview != "list")
                    {
                        // A checked in-sync box overrides every error image with the sync image.
                        if (cb.Checked)
                        {
                            pb.BackgroundImage = WiFi_TH.Properties.Resources.sensor_small_sync;
                        }
                        else
                        {
                            // The resource name is a prefix plus the sensor type in lower case,
                            // with "el-wifi-" removed and "+" turned into "plus". For example,
                            // "EL-WiFi-TH+" gives "sensor_small_np_thplus". A `tempunit` of "1"
                            // picks names without "_f_". A name with no resource yields null and
                            // clears the image.
                            if (txtb.Text == "3")
                            {
                                if (temp.Text == "1")
                                    pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_small_np_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                                else
                                    pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_small_f_np_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                            }
                            else if (txtb.Text == "4")
                            {
                                // Code 4 shows the alarm variant when the alarm label reads "On",
                                // and the normal image otherwise.
                                if (alval.Text == "On")
                                {
                                    if (temp.Text == "1")
                                        pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_small_alarm_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                                    else
                                        pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_small_f_alarm_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                                }
                                else
                                {
                                    if (temp.Text == "1")
                                        pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_small_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                                    else
                                        pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_small_f_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                                }
                            }
                            else
                            {
                                // Any other non-zero code shows the red variant.
                                if (temp.Text == "1")
                                    pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_small_red_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                                else
                                    pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_small_f_red_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                            }
                        }
                    }
                    else
                    {
                        // In list view, codes 2, 3 and 4 map to translated messages and any other
                        // non-zero code shows "----".
                        if (txtb.Text == "2")
                        {
                            emess.Text = Config.getTrans("sensorlist", "", "Reading out of range");
                        }
                        else if (txtb.Text == "3")
                        {
                            emess.Text = Config.getTrans("sensorlist", "", "Connect Probe");
                        }
                        else if (txtb.Text == "4")
                        {
                            emess.Text = Config.getTrans("sensorlist", "", "Awaiting Reading");
                        }
                        else
                        {
                            emess.Text = "----";
                        }

                        // The message is hidden while the sensor is in sync and shown otherwise.
                        if (cb.Checked)
                        {
                            emess.Visible = false;
                        }
                        else
                        {
                            emess.Visible = true;
                        }
                    }
                }
                else
                {
                    // Grid view picks medium images by the same rules, but the sync case still
                    // uses the small sync image.
                    if (cb.Checked)
                    {
                        pb.BackgroundImage = WiFi_TH.Properties.Resources.sensor_small_sync;
                    }
                    else
                    {
                        if (txtb.Text == "3")
                        {
                            if (temp.Text == "1")
                                pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_med_np_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                            else
                                pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_med_f_np_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                        }
                        else if (txtb.Text == "4")
                        {
                            // In this branch the alarm label is compared with the translated "On".
                            if (alval.Text == Config.getTrans("moreinfo", "", "On"))
                            {
                                if (temp.Text == "1")
                                    pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_med_alarm_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                                else
                                    pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_med_f_alarm_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                            }
                            else
                            {
                                if (temp.Text == "1")
                                    pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_med_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                                else
                                    pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_med_f_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                            }
                        }
                        else
                        {
                            if (temp.Text == "1")
                                pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_med_red_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                            else
                                pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_med_f_red_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                        }
                    }
                }
            }
            else
            {
                // Code "0" has no error variant, so only the sync state and alarm label decide the
                // image.
                if (globalclass.sensorview != "grid")
                {
                    if (globalclass.sensorview != "list")
                    {
                        if (cb.Checked)
                        {
                            pb.BackgroundImage = WiFi_TH.Properties.Resources.sensor_small_sync;
                        }
                        else
                        {
                            if (alval.Text == Config.getTrans("moreinfo", "", "On"))
                            {
                                if (temp.Text == "1")
                                    pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_small_alarm_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                                else
                                    pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_small_f_alarm_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                            }
                            else
                            {
                                if (temp.Text == "1")
                                    pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_small_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                                else
                                    pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_small_f_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                            }
                        }
                    }
                    else
                    {
                        // In list view a zero code simply hides the error message.
                        emess.Visible = false;
                    }
                }
                else
                {
                    // Grid view with code "0" uses medium plain or alarm images, or the small sync
                    // image while in sync.
                    if (cb.Checked)
                    {
                        pb.BackgroundImage = WiFi_TH.Properties.Resources.sensor_small_sync;
                    }
                    else
                    {
                        if (alval.Text == Config.getTrans("moreinfo", "", "On"))
                        {
                            if (temp.Text == "1")
                                pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_med_alarm_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                            else
                                pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_med_f_alarm_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                        }
                        else
                        {
                            if (temp.Text == "1")
                                pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_med_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                            else
                                pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_med_f_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Swaps a sensor's preview between the images with and without "_f_" when its `tempunit`
        /// label changes. The sensor number is the suffix after the first underscore.
        /// </summary>
        private void tempunit_TextChanged(object sender, EventArgs e)
        {
            Label lab = (Label)sender;
            string sensno = lab.Name.Substring(lab.Name.IndexOf("_") + 1);

            Panel pb = (Panel)innerPanel.Controls["sensor_" + sensno].Controls["sensorprev_" + sensno];
            Label typ = (Label)innerPanel.Controls["sensor_" + sensno].Controls["sensortype_" + sensno];
            CheckBox cb = (CheckBox)innerPanel.Controls["sensor_" + sensno].Controls["insync_" + sensno];

            // Applies in every view except list, grid included, and always uses small images. The
            // choice does not consider the error code or the alarm label.
            if (globalclass.sensorview != "list")
            {
                if (cb.Checked)
                {
                    pb.BackgroundImage = WiFi_TH.Properties.Resources.sensor_small_sync;
                }
                else
                {
                    if (lab.Text == "1")
                        pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_small_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                    else
                        pb.BackgroundImage = (Image)global::WiFi_TH.Properties.Resources.ResourceManager.GetObject("sensor_small_f_" + typ.Text.ToString().ToLower().Replace("el-wifi-", "").Replace("+", "plus"));
                }
            }
        }
    }
}
