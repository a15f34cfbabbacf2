/*
 * Refreshes the sensor tiles already placed on this form with the latest readings stored in the
 * database. updatesensors reloads the shared ds DataSet from the sensors table and overlays names
 * and units from sensorsup. It then walks each row in so order and finds that sensor's tile
 * controls under innerPanel by names built from the sensorno value. For each tile it sets the sync
 * flag, writing insync = 0 back for stale readings, along with the alarm labels and sound and the
 * temperature and humidity text, formatted by sensor type, unit and view mode. The tiles must
 * exist before this runs, and any exception silently ends the pass for the remaining sensors.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.IO.Ports;
using System.Windows.Forms;
using System.Xml.XPath;
using System.Linq;
using System.Globalization;
using System.Media;

namespace WiFi_TH
{
    public partial class sensorlist : Form
    {
        /// <summary>
        /// Rebuilds every tile's text from the database. Sensor type comes from ss[26], the unit
        /// from ss[8] (1 means Celsius) and the tile suffix from ss[4]. Readings are split into an
        /// integer part (temp), a fraction string (remain) and a humidity or second-probe string
        /// (humid), which the later steps round and place.
        /// </summary>
        private void updatesensors()
        {
            // Clear empties the rows but keeps the existing table and its columns, so the Fill
            // below adds fresh rows into the same layout instead of appending duplicates to old
            // ones.
            if (ds.Tables.Count > 0)
            {
                ds.Clear();
                ds.Dispose();
            }

            string temp = "";
            string remain = "";
            string humid = "";

            try
            {
                // Fill matches columns by name into the table populatesensors built, so the
                // indexes 0, 2, 4, 8 and 26 read that select's order (26 is sensortype). The
                // order by so sets the order in which tiles are refreshed.
                OleDbDataAdapter ad = new OleDbDataAdapter("SELECT sensors.sensorid, sensors.macaddress, sensors.sensorname, sensors.ipaddress, sensors.sensorno, sensors.so, sensors.sampleperiod, sensors.dateadded, sensors.tempunit, sensors.tempmaxalarm, sensors.tempminalarm, sensors.humidmaxalarm, sensors.humidminalarm, sensors.rssi, sensors.battery, sensors.alarmon, sensors.alarmon as padit, sensors.nosamples, sensors.updated, sensors.insync, sensors.sensortype, sensors.noprobe, sensors.temperature, sensors.humidity, sensors.maxreaddate, sensors.maxrecdate, sensors.maxsamplestart, sensors.errorcode, sensors.resetalarm, sensors.firmwareversion from sensors order by so", globalclass.dbconn);
                // Only rows are added here, since the adapter fills the table that ds already
                // holds. Each refresh therefore starts from the database values, and the template
                // changes made below exist only in memory.
                ad.Fill(ds);
                ad.Dispose();

                // update sensor name & temp unit from template
                DataSet templateds = new DataSet();
                // sensorsup supplies the display name and temperature unit that replace the values
                // read from sensors, matched by sensorid.
                OleDbDataAdapter templatead = new OleDbDataAdapter("SELECT sensorsup.sensorid, sensorsup.sensorname, sensorsup.tempunit from sensorsup", globalclass.dbconn);
                templatead.Fill(templateds);
                templatead.Dispose();
                // One pass per sensor row does everything: it applies the template, checks sync,
                // sets the alarm labels, formats the reading and writes the tile.
                foreach (DataRow ss in ds.Tables[0].Rows)
                {
                    foreach (DataRow tt in templateds.Tables[0].Rows)
                    {
                        // Linear search of the template rows. The first row whose sensorid matches
                        // wins, because of the break below, and a sensor with no template row
                        // keeps its own name and unit.
                        if (Convert.ToInt32(tt[0]) == Convert.ToInt32(ss[0]))
                        {
                            ss.BeginEdit();
                            ss[2] = tt[1];
                            // The name is always taken from the template, but the unit is only
                            // taken for firmware 3.0 or later. Older units keep the tempunit
                            // stored in sensors. Firmware is parsed with the invariant culture, so
                            // the value must use '.' as its decimal point.
                            if (Convert.ToDouble(ss["firmwareversion"],CultureInfo.InvariantCulture) >= 3.0)
                            {
                                ss[8] = tt[2];
                            }
                            ss.EndEdit();
                            break;
                        }

                    }
                    
                    // Tiles are looked up by sensorno, as in sensor_5 holding insync_5. If a tile
                    // is missing the lookup yields null, the exception lands in the outer catch,
                    // and no later sensor is updated in this pass.
                    CheckBox x = (CheckBox)innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["insync_" + ss[4].ToString()];
                    
                    // if in sync, check time of maxrecdate against current time
                    if (Convert.ToBoolean(ss["insync"]))
                    {
                        // A reading counts as in sync only if the database says so and maxrecdate
                        // is no more than 30 seconds old. For example, a maxrecdate 45 seconds ago
                        // clears the flag here and in the table.
                        bool insync = true;
                        // A null or non-date maxrecdate makes the cast throw. The empty catch then
                        // leaves insync true, so the box stays ticked.
                        try
                        {
                            DateTime jl = (DateTime)ss["maxrecdate"];
                            TimeSpan ts = DateTime.Now.Subtract(jl);
                            if (ts.TotalSeconds > 30)
                            {
                                insync = false;
                                // update db
                                OleDbCommand cmd1 = new OleDbCommand("UPDATE sensors set insync = 0 where sensorid = ?", globalclass.dbconn);
                                // The positional ? parameter is bound by order, not by the
                                // @sensorid name. The update goes straight to the database, so
                                // later refreshes also read insync as false until something else
                                // sets it again.
                                cmd1.Parameters.AddWithValue("@sensorid", ss[0]);
                                cmd1.ExecuteNonQuery();
                                cmd1.Dispose();
                            }
                        }
                        catch
                        {
                        }
                        x.Checked = insync;
                    }                        
                    else
                    {
                        x.Checked = false;
                    } 

                    // The reset-alarm value and the unit are copied onto the tile in both view
                    // modes, before the view-specific fields.
                    innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["resetalarm_" + ss[4].ToString()].Text = ss["resetalarm"].ToString();
                    innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["sensorprev_" + ss[4].ToString()].Controls["tempunit_" + ss[4].ToString()].Text = ss[8].ToString();

                    // Any view other than grid also shows signal and battery percentages. The grid
                    // tiles only get the name and the alarm state, in the else branch below.
                    if (globalclass.sensorview != "grid")
                    {
                        innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["sensorname_" + ss[4].ToString()].Text = ss["sensorname"].ToString();
                        innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["signal_" + ss[4].ToString()].Text = ss["rssi"].ToString() + "%";
                        innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["battery_" + ss[4].ToString()].Text = ss["battery"].ToString() + "%";
                        // The cast needs alarmon to be a non-null boolean; a null value throws
                        // into the outer catch. While the alarm is on, alarmalready_ is set to "1"
                        // and the sound plays again on every refresh unless mute is ticked.
                        if ((bool)ss["alarmon"])
                        {
                            if (innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["alarmalready_" + ss[4].ToString()].Text !="1")
                            { 
                                innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["alarmalready_" + ss[4].ToString()].Text = "1";
                            }
                            // Play is called once for each alarming sensor in the pass, and
                            // failures to play are ignored so that the tile still gets updated.
                            if (!mute.Checked) 
                            {
                                try
                                {
                                    simpleSound.Play(); 
                                }
                                catch { }
                            }                                                       
                            // The label text comes from the translation lookup, with "On",
                            // "Enabled" and "Disabled" as the keys.
                            innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["alarm_" + ss[4].ToString()].Text = Config.getTrans("moreinfo", "", "On");
                        }
                        else
                        {
                            // "Enabled" means at least one of the four threshold flags reads as
                            // the text "1", even though no alarm is currently active. Otherwise
                            // the tile shows "Disabled".
                            if (ss["tempmaxalarm"].ToString() == "1" || ss["tempminalarm"].ToString() == "1" || ss["humidmaxalarm"].ToString() == "1" || ss["humidminalarm"].ToString() == "1")
                            {
                                innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["alarm_" + ss[4].ToString()].Text = Config.getTrans("moreinfo", "", "Enabled");
                            }
                            else
                            {
                                innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["alarm_" + ss[4].ToString()].Text = Config.getTrans("moreinfo", "", "Disabled");
                            }
                        }
                    }
                    else
                    {
                        // The grid branch repeats the same alarm logic as above without touching
                        // the signal and battery labels.
                        innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["sensorname_" + ss[4].ToString()].Text = ss["sensorname"].ToString();
                        if ((bool)ss["alarmon"])
                        {
                            if (innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["alarmalready_" + ss[4].ToString()].Text != "1")
                            {
                                innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["alarmalready_" + ss[4].ToString()].Text = "1";
                            }
                            if (!mute.Checked)
                            {
                                try
                                {
                                    simpleSound.Play();
                                }
                                catch { }
                            }
                            innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["alarm_" + ss[4].ToString()].Text = Config.getTrans("moreinfo", "", "On");
                        }
                        else
                        {
                            if (ss["tempmaxalarm"].ToString() == "1" || ss["tempminalarm"].ToString() == "1" || ss["humidmaxalarm"].ToString() == "1" || ss["humidminalarm"].ToString() == "1")
                            {
                                innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["alarm_" + ss[4].ToString()].Text = Config.getTrans("moreinfo", "", "Enabled");
                            }
                            else
                            {
                                innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["alarm_" + ss[4].ToString()].Text = Config.getTrans("moreinfo", "", "Disabled");
                            }
                        }
                    }

                    // error code display overrides current reading display
                    innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["errorcode_" + ss[4].ToString()].Text = ss["errorcode"].ToString();

                    // These values are reset for every row so that a sensor with no reading does
                    // not show the previous sensor's values.
                    temp = "";
                    remain = "";
                    humid = "";

                    // The value -100 marks a reading that was not read. lastread stays at
                    // DateTime's default unless a temperature exists.
                    DateTime lastread = new DateTime();
                    float readtemp = -100;
                    float readhmdt = -100;
                    // A null temperature skips all formatting, which leaves temp, remain and humid
                    // empty. Humidity is read only when temperature exists.
                    if (ss["temperature"] != System.DBNull.Value)
                    {
                        // The casts need the columns to hold exactly a DateTime and floats. Any
                        // mismatch jumps to invalid with empty strings and leaves the lastread
                        // label unchanged.
                        try
                        {
                            lastread = (DateTime)ss["maxrecdate"];
                            readtemp = (float)ss["temperature"];
                            if (ss["humidity"] != System.DBNull.Value)
                            {
                                readhmdt = (float)ss["humidity"];
                            }
                        }
                        catch
                        {
                            goto invalid;
                        }

                        // lastread is shown in the current culture's default date format.
                        innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["lastread_" + ss[4].ToString()].Text = lastread.ToString();

                        try
                        {
                            // The dtc and dtp types carry a second temperature in the humidity
                            // column. Both values are shown whole, with remain left empty, and
                            // both are converted to Fahrenheit when the unit is not 1.
                            if (ss[26].ToString().ToLower() == "el-wifi-dtc" || ss[26].ToString().ToLower().Contains("dtp") )
                            {
                                // Values of -30000 and below are codes rather than readings. Only
                                // -32750 is shown, as "P ERR", and any other code leaves the field
                                // blank.
                                if (readtemp > -30000)
                                {
                                    if (Convert.ToInt32(ss[8]) == 1) // celsius
                                    {
                                        // The culture decimal comma is turned into '.', so 21,5
                                        // shows as 21.5 on comma-decimal systems.
                                        temp = readtemp.ToString().Replace(',', '.'); 
                                        remain = "";
                                    }
                                    else //fahrenheit
                                    {
                                        double celsius = 0;
                                        celsius = ctof(Convert.ToDouble(readtemp, CultureInfo.InvariantCulture));
                                        temp = celsius.ToString().Replace(',', '.');
                                        remain = "";
                                    }
                                }
                                else if (readtemp == -32750)
                                {
                                    temp = "P ERR";
                                }

                                if (readhmdt > -30000)
                                {
                                    if (Convert.ToInt32(ss[8]) == 1) // celsius
                                    {
                                        humid = readhmdt.ToString().Replace(',', '.');
                                    }
                                    else //fahrenheit
                                    {
                                        double humidity = 0;
                                        // The second probe is converted through the two-argument
                                        // form of ctof, with 1 passed as the extra value.
                                        humidity = ctof(Convert.ToDouble(readhmdt, CultureInfo.InvariantCulture),1);
                                        humid = humidity.ToString().Replace(',', '.');
                                    }
                                }
                                else if (readhmdt == -32750)
                                {
                                    humid = "P ERR";
                                }

                            }
                            else
                            {
                                // Single-temperature and humidity types. The reading is split at
                                // the decimal point into temp and remain, so that the rounding
                                // rules after the invalid label can work on the fraction digits.
                                if (readtemp > -30000)
                                {
                                    // The check is made after replacing ',' with '.', so the split
                                    // works under both decimal conventions.
                                    if (readtemp.ToString().Replace(",", ".").Contains("."))
                                    {
                                        if (Convert.ToInt32(ss[8]) == 1)// celsius
                                        {
                                            // In Celsius, 23.6 gives temp "23" and remain "6". A
                                            // whole reading such as 23 takes the else branch and
                                            // leaves remain empty.
                                            temp = readtemp.ToString().Replace(",", ".").Substring(0, readtemp.ToString().Replace(",", ".").IndexOf('.'));
                                            remain = readtemp.ToString().Replace(",", ".").Substring(readtemp.ToString().Replace(",", ".").IndexOf('.') + 1);
                                        }                                            
                                        else //fahrenheit
                                        {
                                            // The Fahrenheit value is split the same way. If the
                                            // converted value has no fraction, it is shown whole
                                            // with remain empty, although that path keeps the
                                            // culture's own formatting.
                                            double celsius = ctof(Convert.ToDouble(readtemp, CultureInfo.InvariantCulture));
                                            if (celsius.ToString().Replace(",", ".").Contains("."))
                                            {
                                                temp = celsius.ToString().Replace(",", ".").Substring(0, celsius.ToString().Replace(",", ".").IndexOf('.'));
                                                remain = celsius.ToString().Replace(",", ".").Substring(celsius.ToString().Replace(",", ".").IndexOf('.') + 1);
                                            }
                                            else
                                            {
                                                temp = celsius.ToString();
                                                remain = "";
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (Convert.ToInt32(ss[8]) == 1) // celsius
                                        {
                                            temp = readtemp.ToString();
                                            remain = "";
                                        }
                                        else //fahrenheit
                                        {
                                            double celsius = 0;
                                            // For whole Celsius readings, any type containing "+"
                                            // is converted with the two-argument ctof, passing 2.
                                            // The fractional branch above always uses the
                                            // one-argument form.
                                            if (ss[26].ToString().Contains("+")) // grain silo and compost need 0.1 precision for F
                                            {
                                                celsius = ctof(Convert.ToDouble(readtemp, CultureInfo.InvariantCulture), 2);
                                            }
                                            else
                                            {
                                                celsius = ctof(Convert.ToDouble(readtemp, CultureInfo.InvariantCulture));
                                            }
                                            if (celsius.ToString().Replace(",", ".").Contains("."))
                                            {
                                                temp = celsius.ToString().Replace(",", ".").Substring(0, celsius.ToString().Replace(",", ".").IndexOf('.'));
                                                remain = celsius.ToString().Replace(",", ".").Substring(celsius.ToString().Replace(",", ".").IndexOf('.') + 1);
                                            }
                                            else
                                            {
                                                temp = celsius.ToString();
                                                remain = "";
                                            }
                                        }                                          
                                    }
                                    // Only th+ and thp+ in list view show humidity with a decimal,
                                    // with ".0" added when it is whole, so 55 becomes 55.0. Every
                                    // other case is rounded to an integer.
                                    if (ss[26].ToString().ToLower() == "el-wifi-th+" || ss[26].ToString().ToLower() == "el-wifi-thp+") // grainsilo and compost need humidity 0.1 precision
                                    {
                                        if (globalclass.sensorview == "list")
                                        {
                                            humid = readhmdt.ToString();
                                            if (!humid.Contains("."))
                                            {
                                                humid += ".0";
                                            }
                                        }
                                        else
                                        {
                                            // Convert.ToInt32 on a float rounds halves to the
                                            // nearest even number, so 44.5 gives 44 and 45.5 gives
                                            // 46.
                                            humid = Convert.ToInt32(readhmdt).ToString();
                                        }
                                    }
                                    else
                                    {
                                        humid = Convert.ToInt32(readhmdt).ToString();
                                    }
                                }
                            }
                        }
                        catch
                        {
                            // Any failure while formatting blanks all three values, and the tile
                            // then shows empty fields rather than a partial reading.
                            temp = "";
                            remain = "";
                            humid = "";
                        }
                    }
                    // This label is reached both directly and from the goto above. remain holds
                    // the fraction digits as text, and each sensor type gets its own display
                    // precision from them.
                    invalid:
                    // el conversion rules (wifi grainsilo plus and compost plus are pulled to 1 dp)
                    if (remain != "")
                    {
                        // el-wifi-th and thp are shown to the nearest half degree. remain is
                        // compared as a whole number: a fraction digit of 3 to 7 becomes ".5", 8
                        // or above carries into the integer, and 0 to 2 is dropped.
                        if (ss[26].ToString().ToLower() == "el-wifi-th"|| ss[26].ToString().ToLower() == "el-wifi-thp")
                        {
                            if (Convert.ToInt16(remain) >= 3 && Convert.ToInt16(remain) <= 7)
                            {
                                remain = "5";
                            }
                            else if (Convert.ToInt16(remain) >= 8)
                            {
                                remain = "";
                                // The carry moves away from zero, so "23" with remain 8 becomes
                                // "24" and "-5" with remain 8 becomes "-6". "-0" also counts as
                                // negative and becomes "-1".
                                temp = (temp.StartsWith("-") ? Convert.ToInt16(temp) - 1 : Convert.ToInt16(temp) + 1).ToString();
                            }
                            else
                            {
                                remain = "";
                            }
                        }
                        else
                        {
                            // th+ and thp+ keep the full fraction in list view. In other views
                            // they are rounded to the nearest half degree using the first two
                            // fraction digits.
                            if ((ss[26].ToString().ToLower() == "el-wifi-th+") || (ss[26].ToString().ToLower() == "el-wifi-thp+"))
                            {
                                if (globalclass.sensorview != "list")
                                {
                                    // Appending "0" before taking two characters turns a single
                                    // digit into tenths, so remain "4" is read as 40 and becomes
                                    // ".5", while "75" carries into the integer.
                                    if (Convert.ToInt16((remain + "0").Substring(0, 2)) >= 30 && Convert.ToInt16((remain + "0").Substring(0, 2)) <= 70)
                                    {
                                        remain = "5";
                                    }
                                    else if (Convert.ToInt16((remain + "0").Substring(0, 2)) >= 71)
                                    {
                                        remain = "";
                                        temp = (temp.StartsWith("-") ? Convert.ToInt16(temp) - 1 : Convert.ToInt16(temp) + 1).ToString();
                                    }
                                    else
                                    {
                                        remain = "";
                                    }
                                }                                    
                            }
                            else if (ss[26].ToString().Contains("+") && ss[26].ToString().ToLower() != "el-wifi-th+" && ss[26].ToString().ToLower() != "el-wifi-thp+")
                            { // add leading zeros for grain silo & compost sensor
                                // Other "+" types are padded to two fraction digits, so 12.4 is
                                // shown as 12.40.
                                if (remain.Length < 1)
                                {
                                    remain = "00";
                                }
                                else if (remain.Length < 2)
                                {
                                    remain = remain + "0";
                                }
                            }
                            else if (ss[26].ToString().ToLower() == "el-wifi-tc")
                            { // CAB hotspot needs 1 decimal place on F
                                if (remain.Length < 1)
                                {
                                    remain = "0";
                                }
                            }
                        }
                    }

                    // Alert sensors never show a reading, whatever the database holds.
                    if (ss[26].ToString().ToLower() == "el-wifi-alert")
                    {
                        temp = "";
                        remain = "";
                        humid = "";
                    }
                    
                    // full view or compact view?
                    if (globalclass.sensorview == "list")
                    {
                        // List view writes temp and remain into one label. When temp is empty,
                        // that label is left as it was.
                        if (temp != "")
                        {
                            Label ker = (Label)innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["sensorprev_" + ss[4].ToString()].Controls["sensortemp_" + ss[4].ToString()];
                            if (remain != "")
                            {
                                ker.Text = temp + "." + remain;
                            }
                            else
                            {
                                ker.Text = temp;
                            }
                            // Any text containing "P" is a code such as "P ERR", so no unit suffix
                            // is added to it.
                            if ((ker.Text != null) && (ker.Text != "") && (!ker.Text.Contains("P")))
                            {
                                if (Convert.ToInt32(ss[8]) == 1)
                                {// celsius
                                    ker.Text = ker.Text + "°C";
                                }
                                else
                                {
                                    ker.Text = ker.Text + "°F";
                                }
                            }
                        }
                        if (humid != "")
                        {
                            // For the dual-probe types humid is a temperature, so it gets a degree
                            // unit instead of %RH unless it is an error code.
                            if (ss[26].ToString().ToLower() == "el-wifi-dtc"|| ss[26].ToString().ToLower().Contains("dtp"))
                            {
                                if (humid.ToString().Contains("P"))
                                {
                                    innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["sensorprev_" + ss[4].ToString()].Controls["sensorhumid_" + ss[4].ToString()].Text = humid;
                                }
                                else
                                {
                                    if (Convert.ToInt32(ss[8]) == 1)// celsius
                                    {
                                        innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["sensorprev_" + ss[4].ToString()].Controls["sensorhumid_" + ss[4].ToString()].Text = humid + " °C";
                                    }
                                    else
                                    {
                                        innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["sensorprev_" + ss[4].ToString()].Controls["sensorhumid_" + ss[4].ToString()].Text = humid + " °F";
                                    }
                                }
                            }
                            else
                            {
                                innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["sensorprev_" + ss[4].ToString()].Controls["sensorhumid_" + ss[4].ToString()].Text = humid + " %RH";
                            }                            
                        }
                        else
                        {
                            // An empty humid clears the label, so a reading that has gone away
                            // does not linger.
                            innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["sensorprev_" + ss[4].ToString()].Controls["sensorhumid_" + ss[4].ToString()].Text = humid;
                        }
                    }
                    else
                    {
                        // Temperature-only types in the grid view. The error code takes precedence
                        // over the reading, and a whole reading such as 23 is shown as 23.0. When
                        // temp is empty the label is left as it was.
                        if ((ss[26].ToString().ToLower() == "el-wifi-tp") || (ss[26].ToString().ToLower() == "el-wifi-t")
                            || (ss[26].ToString().ToLower() == "el-wifi-tp+") || (ss[26].ToString().ToLower() == "el-wifi-t+")
                            || (ss[26].ToString().ToLower() == "el-wifi-tc"))
                        {
                            if (temp != "")
                            {
                                // error code display
                                if (Convert.ToByte(ss["errorcode"]) > 0)
                                {
                                    innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["sensorprev_" + ss[4].ToString()].Controls["sensortemp_" + ss[4].ToString()].Text = "----";
                                }
                                else if (remain != "")
                                {
                                    innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["sensorprev_" + ss[4].ToString()].Controls["sensortemp_" + ss[4].ToString()].Text = temp + "." + remain;
                                }
                                else
                                {
                                    innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["sensorprev_" + ss[4].ToString()].Controls["sensortemp_" + ss[4].ToString()].Text = temp + ".0";
                                }
                                CheckBox fg = (CheckBox)innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["noprobe_" + ss[4].ToString()];
                            }
                            else
                            {
                                CheckBox fg = (CheckBox)innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["noprobe_" + ss[4].ToString()];
                            }
                        }
                        else
                        {
                            // Other types in the grid view show temp and humid as separate labels,
                            // with the fraction going to its own label below. An error code blanks
                            // humidity and shows "----".
                            if (Convert.ToByte(ss["errorcode"]) > 0)
                            {
                                innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["sensorprev_" + ss[4].ToString()].Controls["sensortemp_" + ss[4].ToString()].Text = "----";
                                innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["sensorprev_" + ss[4].ToString()].Controls["sensorhumid_" + ss[4].ToString()].Text = "";
                            }
                            else
                            {
                                innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["sensorprev_" + ss[4].ToString()].Controls["sensortemp_" + ss[4].ToString()].Text = temp;
                                innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["sensorprev_" + ss[4].ToString()].Controls["sensorhumid_" + ss[4].ToString()].Text = humid;
                            }    
                        }
                    }
                    // error code display
                    if (Convert.ToByte(ss["errorcode"]) > 0)
                    {
                        // The errorcode must convert to a byte; a null value throws into the outer
                        // catch. Any error code hides the fraction, and otherwise remain goes to
                        // its own label in every view.
                        innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["sensorprev_" + ss[4].ToString()].Controls["sensortempremain_" + ss[4].ToString()].Text = "";
                    }
                    else
                    { 
                        innerPanel.Controls["sensor_" + ss[4].ToString()].Controls["sensorprev_" + ss[4].ToString()].Controls["sensortempremain_" + ss[4].ToString()].Text = remain;
                    }
                }
            }
            catch
            {
            }

            
            return;
        }
    }
}
