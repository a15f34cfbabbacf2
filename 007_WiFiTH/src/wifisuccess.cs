/*
 * Shows the result of saving WiFi sensor settings, and does the saving itself. Load sets
 * translated text and starts fftimer, whose single tick runs all database work on the UI thread.
 * The tick reads its inputs from static globalclass fields, converts temperature limits and fills
 * defaults. Then, for each sensor number in globalclass.sensorlistvals, it clears the pending
 * sensorsup row, rebuilds the oldsensors row, inserts a fresh sensorsup row and flags
 * sensors.updated. Success reveals an icon and a note. Failure paints red text, and closetimer
 * hands control back through the parent's closewifi after two seconds.
 */
using System;
using System.ComponentModel;
using System.Data.OleDb;
using System.Drawing;
using System.IO.Ports;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;
using System.Management;
using System.Web.Services;

namespace WiFi_TH
{
    /// <summary>
    /// Borderless form owned by an outerwin parent. Apart from its controls it keeps no state, so
    /// every value it writes to the database comes from globalclass fields read at tick time.
    /// </summary>
    public class wifisuccess : Form
    {
        delegate void SetTextCallback(string text);
        delegate void SetTextCallback2(string text);

        /// <summary>
        /// Parent passed to the constructor. It is used to close this step through closewifi, to
        /// reset the parent's cursor, and to hold a FormFreezer in its ff field between forms.
        /// </summary>
        outerwin m_parent;

        /// <summary>
        /// Container that owns the two timers, so Dispose releases them together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.PictureBox pictureBox1;
        /// <summary>
        /// Heading showing the saving, success or failure text. Its current text also serves as the
        /// completion flag checked by nextoff_Click.
        /// </summary>
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label4;
        /// <summary>
        /// Ticks once, 500 ms after Load, so the save runs only after the form has had a chance to
        /// paint its saving heading.
        /// </summary>
        private System.Windows.Forms.Timer fftimer;
        /// <summary>
        /// Started only on failure. After 2000 ms it freezes this form and closes the WiFi step
        /// through the parent.
        /// </summary>
        private System.Windows.Forms.Timer closetimer;
        /// <summary>
        /// Clickable panel acting as the Next button; its child label forwards clicks to the same
        /// handler.
        /// </summary>
        private System.Windows.Forms.Panel nextoff;
        private System.Windows.Forms.Label nextbutlab;

        /// <summary>
        /// Takes the parent that owns the WiFi step. Later handlers call it without null checks, so
        /// a non-null parent is required.
        /// </summary>
        public wifisuccess(outerwin outr)
        {
            InitializeComponent();
            // User paint, painting only in WM_PAINT and an off-screen buffer together keep the
            // stretched background image from flickering on repaint.
            SetStyle(ControlStyles.UserPaint |
                        ControlStyles.AllPaintingInWmPaint |
                        ControlStyles.OptimizedDoubleBuffer, true);
            m_parent = outr;
            // Builds a new Bitmap from the resource image, giving the form its own image object to
            // stretch over the client area.
            this.BackgroundImage = new Bitmap(Properties.Resources.backgroundbig);
            this.BackgroundImageLayout = ImageLayout.Stretch;
            // Puts Config.sensorname in place of the word device. startpage_Load later assigns
            // label4 a new translated text, which replaces this result.
            label4.Text = label4.Text.Replace("device", Config.sensorname);
        }

        /// <summary>
        /// Runs before the form is first shown. It sets both labels through Config.getTrans and
        /// only starts fftimer, so the save begins after Load has returned.
        /// </summary>
        private void startpage_Load(object sender, EventArgs e)
        {
            // This exact translated string is the one nextoff_Click compares against; while label1
            // still shows it, Next does nothing.
            label1.Text = Config.getTrans("wifisuccess", "", "SAVING SETTINGS");
            label4.Text = Config.getTrans("wifisuccess", "", "Your device will be updated when it next transmits data to the PC");    
            // The save is deferred to the timer tick rather than done here, so the form can appear
            // with the saving text before the blocking database calls run.
            fftimer.Enabled = true;
        }

        private void nextoff_Click(object sender, EventArgs e)
        {
            // fftimer_Tick ends by replacing label1 with a success or failure message. Only after
            // that does this comparison let clicks through.
            if (label1.Text != Config.getTrans("wifisuccess", "", "SAVING SETTINGS"))
            {
                // Swaps to the pressed image and forces an immediate repaint, then blocks 200 ms
                // so the pressed state is visible before the parent closes this step.
                nextoff.BackgroundImage = Properties.Resources.new_back2_on;
                Refresh();
                Thread.Sleep(200);
                m_parent.closewifi();
                nextoff.Visible = true;
            }
        }

        /// <summary>
        /// Celsius to Fahrenheit, rounded to the nearest half degree. The raw value is rounded to
        /// one decimal, doubled, rounded to a whole number with halves away from zero, then halved.
        /// Example: c = 21.3 gives 70.34, then 70.3, 140.6, 141 and finally 70.5.
        /// </summary>
        public static double ctof(double c)
        {
            return Math.Round((Math.Round((Math.Round(1.8*c + 32.00, 1)*2), MidpointRounding.AwayFromZero))/2.00, 1);
        }

        /// <summary>
        /// Fahrenheit to Celsius on the same half-degree grid, returned as float. Multiples of 0.5
        /// are exact in binary, so widening the result back to double in fftimer_Tick keeps the
        /// value unchanged.
        /// </summary>
        public static float ftoc(double f)
        {
            try
            {
                // Example: f = 70.3 gives 38.3 / 1.8 = 21.277…, doubled to 42.555…, rounded to 43,
                // halved to 21.5. Unlike ctof there is no one-decimal rounding before doubling.
                // Halves round away from zero, so a raw -0.25 becomes -0.5.
                return Convert.ToSingle(Math.Round((Math.Round(((f - 32) / 1.8) * 2, MidpointRounding.AwayFromZero)) / 2, 1), CultureInfo.InvariantCulture);
            }
            catch
            {
                // Returned if the conversion throws; -300 lies below absolute zero in Celsius.
                return -300;
            }
        }

        /// <summary>
        /// Performs the whole save once, in this order: snapshot the limits into the _label fields,
        /// convert to Celsius if needed, fill defaults, write database rows by sensor type and list
        /// shape, then show the outcome. error starts false, and each failed required statement
        /// sets it.
        /// </summary>
        private void fftimer_Tick(object sender, EventArgs e)
        {
            // Disabled first so the 500 ms timer cannot tick again while, or after, the
            // synchronous database work below runs.
            fftimer.Enabled = false;
            // Paints the saving state before the UI thread blocks in the database calls.
            Refresh();
            bool error = false;
            // The _label copies keep the limits in the unit the user entered, before any
            // conversion below. They are written to the *_label columns alongside the converted
            // values.
            globalclass.tempmax_label = globalclass.tempmax;
            globalclass.tempmin_label = globalclass.tempmin;
            globalclass.tempmax2_label = globalclass.tempmax2;
            globalclass.tempmin2_label = globalclass.tempmin2;

            // With tempunit 0, the four limits are treated as Fahrenheit and replaced by Celsius
            // on the half-degree grid; for example, 70.3 becomes 21.5. Any other tempunit leaves
            // them as entered.
            if (globalclass.tempunit == 0)
            {
                globalclass.tempmax = Convert.ToDouble(ftoc(globalclass.tempmax), CultureInfo.InvariantCulture);
                globalclass.tempmin = Convert.ToDouble(ftoc(globalclass.tempmin), CultureInfo.InvariantCulture);
                //channel 2
                globalclass.tempmax2 = Convert.ToDouble(ftoc(globalclass.tempmax2), CultureInfo.InvariantCulture);
                globalclass.tempmin2 = Convert.ToDouble(ftoc(globalclass.tempmin2), CultureInfo.InvariantCulture);
            }

            //Defaults for configuration that is not present on the sensor.
            if ((globalclass.sensortype.ToLower() != "el-wifi-tc") && (Convert.ToDouble(globalclass.minsensorfv, CultureInfo.InvariantCulture) < 3))
            {
                // Applies to every type except the tc type when minsensorfv, parsed with the
                // invariant culture, is below 3. Audit, both probe types and both alarm delays are
                // then forced to 0.
                globalclass.audit = 0;
                globalclass.probetype = 0;
                globalclass.probetype2 = 0;
                globalclass.alarmdelay = 0;
                globalclass.alarmdelay2 = 0;
                // For the four TH type strings, the second channel's display limits come from the
                // humidity limits. Every other type in this branch gets 0 for them.
                if ((globalclass.sensortype.ToLower() == "el-wifi-th") || (globalclass.sensortype.ToLower() == "el-wifi-th+") || (globalclass.sensortype.ToLower() == "el-wifi-thp+") || (globalclass.sensortype.ToLower() == "el-wifi-thp"))
                {  
                    //same limits
                    globalclass.tempmax2_label = globalclass.humidmax;
                    globalclass.tempmin2_label = globalclass.humidmin;
                }
                else
                {
                    globalclass.tempmax2_label = 0;
                    globalclass.tempmin2_label = 0;
                }
            }
            else if ((globalclass.sensortype.ToLower() == "el-wifi-th") || (globalclass.sensortype.ToLower() == "el-wifi-th+") || (globalclass.sensortype.ToLower() == "el-wifi-thp+") || (globalclass.sensortype.ToLower() == "el-wifi-thp")) 
            {
                //same limits
                globalclass.tempmax2_label = globalclass.humidmax;
                // Reached when the defaults branch did not apply. TH types still take their
                // channel 2 labels from humidity, but audit, probe types and delays keep their
                // configured values.
                globalclass.tempmin2_label = globalclass.humidmin;
            }
            else if ((globalclass.sensortype.ToLower() != "el-wifi-dtc") && !globalclass.sensortype.ToLower().Contains("dtp"))
            {
                // Remaining types get zero channel 2 labels, except dtc and anything containing
                // dtp. Those keep the pre-conversion tempmin2/tempmax2 copies taken above.
                globalclass.tempmax2_label = 0;
                globalclass.tempmin2_label = 0;
            }

            // Alert-type sensors receive only alert settings (volume, tone, visual alert, mute),
            // so this branch writes far fewer columns than the logger branches and ignores
            // newsession.
            if (globalclass.sensortype.ToLower().Contains("alert"))
            {
                // IndexOf greater than 0 means a comma appears after the first character, as in
                // "12,15". A single number, or a list starting with a comma, takes the
                // single-sensor path.
                if (globalclass.sensorlistvals.IndexOf(",") > 0)
                {
                    OleDbCommand command1;

                    // Each element is pasted into the SQL text unchanged. Split keeps empty
                    // entries, so "12," yields an empty second element; its lookup statement then
                    // fails, setting error and ending the loop.
                    string[] sensorarr = globalclass.sensorlistvals.Split(',');
                    for(int i=0;i< sensorarr.Length;i++)
                    {
                        // Removes any pending row for this sensor before a new one is inserted. A
                        // failure here is swallowed without setting error, so the loop carries on.
                        command1 = new OleDbCommand("DELETE from sensorsup where sensorno = " + sensorarr[i], globalclass.dbconn);
                        try
                        {
                            command1.ExecuteNonQuery();
                        }
                        catch
                        {
                        }

                        string sensorid1 = "";
                        try
                        {
                            // Looks up the sensor's id to clear its oldsensors row. If no sensors
                            // row matches, ExecuteScalar returns null and Convert.ToInt32 gives 0,
                            // so the delete targets sensorid 0 instead of failing.
                            command1 = new OleDbCommand("SELECT sensorid from sensors where sensorno = " + sensorarr[i], globalclass.dbconn);
                            sensorid1 = Convert.ToInt32((command1.ExecuteScalar())).ToString();
                            command1 = new OleDbCommand("DELETE from oldsensors where sensorid = " + sensorid1, globalclass.dbconn);
                            command1.ExecuteNonQuery();
                        }
                        catch
                        {
                            // A failure from here on stops the whole loop. Sensors already
                            // processed keep their written rows and later ones are left untouched,
                            // since the statements run without a transaction.
                            error = true;
                            break;
                        }

                        // Re-creates the oldsensors entry from the current sensors row, carrying
                        // its id and name as they are now.
                        command1 = new OleDbCommand("INSERT INTO oldsensors(sensorid,sensorname) SELECT sensorid, sensorname from sensors where sensorno = " + sensorarr[i], globalclass.dbconn);
                        try
                        {
                            command1.ExecuteNonQuery();
                        }
                        catch
                        {
                            error = true;
                            break;
                        }

                        // With audio alerts off, the volume is forced to 0. This also changes
                        // globalclass.alertvol for the rest of the program.
                        if (globalclass.audioalert != true)
                        {
                            globalclass.alertvol = 0;
                        }

                        // Only the sensor number is concatenated; the alert values travel as
                        // parameters. In this list path the name comes from sensors.sensorname,
                        // whereas the single-sensor path writes globalclass.sensorname.
                        command1 = new OleDbCommand("INSERT INTO sensorsup(sensorid,sensorname,sensorno,macaddress,alertVol,alerttone,visualalert,alertmute) SELECT sensors.sensorid,sensors.sensorname,sensors.sensorno,sensors.macaddress,@alertVol,@alerttone,@visualalert,@alertmute from sensors where sensors.sensorno = " + sensorarr[i].ToString(), globalclass.dbconn);
                        // OleDb binds parameters by position, not by name, so these AddWithValue
                        // calls must stay in the same order as the placeholders in the statement.
                        command1.Parameters.AddWithValue("@alertVol", globalclass.alertvol);
                        // The tone number is the text of alertsound with "Audio" removed and
                        // trimmed; for example, "Audio 3" becomes 3.
                        command1.Parameters.AddWithValue("@alerttone", Convert.ToInt32(globalclass.alertsound.Replace("Audio", "").Trim()));
                        command1.Parameters.AddWithValue("@visualalert", globalclass.visualalert);
                        command1.Parameters.AddWithValue("@alertmute", globalclass.alertmute);
                        try
                        {
                            command1.ExecuteNonQuery();
                        }
                        catch
                        {
                            error = true;
                            break;
                        }

                        // Setting updated = 1 is the last step per sensor, reached only if every
                        // required statement before it succeeded.
                        command1 = new OleDbCommand("UPDATE sensors set updated = 1 where sensorno = " + sensorarr[i].ToString(), globalclass.dbconn);
                        try
                        {
                            command1.ExecuteNonQuery();
                        }
                        catch
                        {
                            error = true;
                            break;
                        }
                    }
                }
                else
                {
                    // Single alert sensor: the same steps as the list loop, each gated on the
                    // previous one leaving error false. Unlike the loop, a failed pending-row
                    // delete here stops the sequence.
                    OleDbCommand command1 = new OleDbCommand("DELETE from sensorsup where sensorno = " + globalclass.sensorlistvals.ToString(), globalclass.dbconn);
                    try
                    {
                        command1.ExecuteNonQuery();
                        error = false;
                    }
                    catch
                    {
                        error = true;
                    }

                    if (!error)
                    {
                        string sensorid1 = "";
                        try
                        {
                            command1 = new OleDbCommand("SELECT sensorid from sensors where sensorno = " + globalclass.sensorlistvals.ToString(), globalclass.dbconn);
                            // As in the loop, a sensor number with no sensors row resolves to
                            // sensorid 0 here.
                            sensorid1 = Convert.ToInt32((command1.ExecuteScalar())).ToString();
                            command1 = new OleDbCommand("DELETE from oldsensors where sensorid = " + sensorid1, globalclass.dbconn);
                            command1.ExecuteNonQuery();
                        }
                        catch
                        {
                            error = true;
                        }

                        if (!error)
                        {
                            command1 = new OleDbCommand("INSERT INTO oldsensors(sensorid,sensorname) SELECT sensorid, sensorname from sensors where sensorno = " + globalclass.sensorlistvals.ToString(), globalclass.dbconn);
                            try
                            {
                                command1.ExecuteNonQuery();
                            }
                            catch
                            {
                                error = true;
                            }

                            if (!error)
                            {
                                if (globalclass.audioalert != true)
                                {
                                    globalclass.alertvol = 0;
                                }

                                // Here the name comes from globalclass.sensorname as a parameter,
                                // so the name held in memory is stored with the alert settings.
                                command1 = new OleDbCommand("INSERT INTO sensorsup(sensorid,sensorname,sensorno,macaddress,alertVol,alerttone,visualalert,alertmute) SELECT sensors.sensorid,@sensorname,sensors.sensorno,sensors.macaddress,@alertVol,@alerttone,@visualalert,@alertmute from sensors where sensors.sensorno = " + globalclass.sensorlistvals.ToString(), globalclass.dbconn);
                                // Parameter order must match the placeholders, with @sensorname
                                // first and @alertmute last.
                                command1.Parameters.AddWithValue("@sensorname", globalclass.sensorname);
                                command1.Parameters.AddWithValue("@alertVol", globalclass.alertvol);
                                command1.Parameters.AddWithValue("@alerttone", Convert.ToInt32(globalclass.alertsound.Replace("Audio", "").Trim()));
                                command1.Parameters.AddWithValue("@visualalert", globalclass.visualalert);
                                command1.Parameters.AddWithValue("@alertmute", globalclass.alertmute);
                                try
                                {
                                    command1.ExecuteNonQuery();
                                }
                                catch
                                {
                                    error = true;
                                }

                                if (!error)
                                {
                                    command1 = new OleDbCommand("UPDATE sensors set updated = 1 where sensorno = " + globalclass.sensorlistvals.ToString(), globalclass.dbconn);
                                    try
                                    {
                                        command1.ExecuteNonQuery();
                                        error = false;
                                    }
                                    catch
                                    {
                                        error = true;
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else if (globalclass.sensorlistvals.IndexOf(",") > 0)
            {
                // Logger types with several sensor numbers: the same shared settings are written
                // for every sensor in the list.
                OleDbCommand command1;

                string[] sensorarr = globalclass.sensorlistvals.Split(',');
                for (int i = 0; i < sensorarr.Length; i++)
                {
                    // As in the alert loop, a failed delete of the pending row is ignored.
                    command1 = new OleDbCommand("DELETE from sensorsup where sensorno = " + sensorarr[i], globalclass.dbconn);
                    try
                    {
                        command1.ExecuteNonQuery();
                    }
                    catch
                    {
                    }

                    string sensorid1 = "";
                    try
                    {
                        command1 = new OleDbCommand("SELECT sensorid from sensors where sensorno = " + sensorarr[i], globalclass.dbconn);
                        // A sensor number with no sensors row resolves to sensorid 0 here too.
                        sensorid1 = Convert.ToInt32((command1.ExecuteScalar())).ToString();
                        command1 = new OleDbCommand("DELETE from oldsensors where sensorid = " + sensorid1, globalclass.dbconn);
                        command1.ExecuteNonQuery();
                    }
                    catch
                    {
                        error = true;
                        break;
                    }
                    // When newsession is true, the oldsensors row deleted above is re-created.
                    // When false, it is only deleted and nothing replaces it. The two cases also
                    // update different columns of sensors.
                    if (globalclass.newsession) 
                    { 
                        command1 = new OleDbCommand("INSERT INTO oldsensors(sensorid,sensorname) SELECT sensorid, sensorname from sensors where sensorno = " + sensorarr[i], globalclass.dbconn);
                        try
                        {
                            command1.ExecuteNonQuery();
                        }
                        catch
                        {
                            error = true;
                            break;
                        }

                        // dtc and dtp types write their second temperature channel into the
                        // humidity columns. humidminalarm, humidmin, humidmaxalarm and humidmax
                        // take the channel 2 alarm flags and limits, and humidalarmhold takes
                        // tempalarmhold2. probetype2 is added only for these types.
                        if ((globalclass.sensortype.ToLower() == "el-wifi-dtc") || (globalclass.sensortype.ToLower().Contains("el-wifi-dtp")))
                        { 
                        // Values are built into the SQL text. Doubles pass through
                        // ToString().Replace(",", ".") so that, under a culture with a comma
                        // decimal separator, "21,5" still becomes the SQL literal 21.5. The four
                        // *_label values fill tempmin_label, tempmax_label, humidmin_label and
                        // humidmax_label in that order.
                        command1 = new OleDbCommand("INSERT INTO sensorsup(sensorid,sensorname,sensorno,macaddress,tempunit,sampleperiod,nosamples,tempminalarm,tempmin,tempmaxalarm,tempmax,humidminalarm,humidmin,humidmaxalarm,humidmax,tempalarmhold,humidalarmhold,probetype,probetype2,audit,alarmdelay,channel2alarmdelay,tempmin_label,tempmax_label,humidmin_label,humidmax_label) SELECT sensors.sensorid,sensors.sensorname,sensors.sensorno,sensors.macaddress," + globalclass.tempunit.ToString() + "," + globalclass.sampleperiod.ToString() + "," + globalclass.nosamples.ToString() + "," + globalclass.tempminalarm.ToString() + "," + globalclass.tempmin.ToString().Replace(",", ".") + "," + globalclass.tempmaxalarm.ToString() + "," + globalclass.tempmax.ToString().Replace(",", ".") + "," + globalclass.tempminalarm2.ToString() + "," + globalclass.tempmin2.ToString().Replace(",", ".") + "," + globalclass.tempmaxalarm2.ToString() + "," + globalclass.tempmax2.ToString().Replace(",", ".") + "," + globalclass.tempalarmhold.ToString() + "," + globalclass.tempalarmhold2.ToString() + "," + globalclass.probetype.ToString() + "," + globalclass.probetype2.ToString() + "," + globalclass.audit.ToString() + "," + globalclass.alarmdelay.ToString() + "," + globalclass.alarmdelay2.ToString() + "," + globalclass.tempmin_label.ToString().Replace(",", ".") + "," + globalclass.tempmax_label.ToString().Replace(",", ".") + "," + globalclass.tempmin2_label.ToString().Replace(",", ".") + "," + globalclass.tempmax2_label.ToString().Replace(",", ".") + " from sensors where sensors.sensorno = " + sensorarr[i].ToString(), globalclass.dbconn);
                        }
                        else
                        {
                        // Same column order without probetype2. channel2alarmdelay still receives
                        // alarmdelay2, which the defaults block may have set to 0.
                        command1 = new OleDbCommand("INSERT INTO sensorsup(sensorid,sensorname,sensorno,macaddress,tempunit,sampleperiod,nosamples,tempminalarm,tempmin,tempmaxalarm,tempmax,humidminalarm,humidmin,humidmaxalarm,humidmax,tempalarmhold,humidalarmhold,probetype,audit,alarmdelay,channel2alarmdelay,tempmin_label,tempmax_label,humidmin_label,humidmax_label) SELECT sensors.sensorid,sensors.sensorname,sensors.sensorno,sensors.macaddress," + globalclass.tempunit.ToString() + "," + globalclass.sampleperiod.ToString() + "," + globalclass.nosamples.ToString() + "," + globalclass.tempminalarm.ToString() + "," + globalclass.tempmin.ToString().Replace(",", ".") + "," + globalclass.tempmaxalarm.ToString() + "," + globalclass.tempmax.ToString().Replace(",", ".") + "," + globalclass.humidminalarm.ToString() + "," + globalclass.humidmin.ToString() + "," + globalclass.humidmaxalarm.ToString() + "," + globalclass.humidmax.ToString() + "," + globalclass.tempalarmhold.ToString() + "," + globalclass.humidalarmhold.ToString() + "," + globalclass.probetype.ToString() + "," + globalclass.audit.ToString() + "," + globalclass.alarmdelay.ToString() + "," + globalclass.alarmdelay2.ToString() + "," + globalclass.tempmin_label.ToString().Replace(",", ".") + "," + globalclass.tempmax_label.ToString().Replace(",", ".") + "," + globalclass.tempmin2_label.ToString().Replace(",", ".") + "," + globalclass.tempmax2_label.ToString().Replace(",", ".") + " from sensors where sensors.sensorno = " + sensorarr[i].ToString(), globalclass.dbconn);
                        }
                        try
                        {
                            command1.ExecuteNonQuery();
                        }
                        catch
                        {
                            error = true;
                            break;
                        }
                        // For dtc and dtp, the sensors row also gets tempunit, and its
                        // humidalarmhold receives the channel 2 temperature hold. Other types keep
                        // their stored tempunit in this newsession path.
                        if ((globalclass.sensortype.ToLower() == "el-wifi-dtc") || (globalclass.sensortype.ToLower().Contains("el-wifi-dtp")))
                        {
                            command1 = new OleDbCommand("UPDATE sensors set updated = 1, tempunit = " + globalclass.tempunit.ToString() + ", tempalarmhold = " + globalclass.tempalarmhold.ToString() + ", humidalarmhold = " + globalclass.tempalarmhold2.ToString() + ", audit = " + globalclass.audit.ToString() + " where sensorno = " + sensorarr[i].ToString(), globalclass.dbconn);
                        }
                        else
                        {
                            command1 = new OleDbCommand("UPDATE sensors set updated = 1, tempalarmhold = " + globalclass.tempalarmhold.ToString() + ", humidalarmhold = " + globalclass.humidalarmhold.ToString() + ", audit = " + globalclass.audit.ToString() + " where sensorno = " + sensorarr[i].ToString(), globalclass.dbconn);
                        }
                        try
                        {
                            command1.ExecuteNonQuery();
                        }
                        catch
                        {
                            error = true;
                            break;
                        }
                    }
                    else
                    {
                        // Without a new session no oldsensors row is inserted, so the one deleted
                        // above is not replaced.
                        if ((globalclass.sensortype.ToLower() == "el-wifi-dtc") || (globalclass.sensortype.ToLower().Contains("el-wifi-dtp")))
                        { 
                            command1 = new OleDbCommand("INSERT INTO sensorsup(sensorid,sensorname,sensorno,macaddress,tempunit,sampleperiod,nosamples,tempminalarm,tempmin,tempmaxalarm,tempmax,humidminalarm,humidmin,humidmaxalarm,humidmax,tempalarmhold,humidalarmhold,probetype,probetype2,audit,alarmdelay,channel2alarmdelay,tempmin_label,tempmax_label,humidmin_label,humidmax_label) SELECT sensors.sensorid,sensors.sensorname,sensors.sensorno,sensors.macaddress," + globalclass.tempunit.ToString() + "," + globalclass.sampleperiod.ToString() + "," + globalclass.nosamples.ToString() + "," + globalclass.tempminalarm.ToString() + "," + globalclass.tempmin.ToString().Replace(",", ".") + "," + globalclass.tempmaxalarm.ToString() + "," + globalclass.tempmax.ToString().Replace(",", ".") + "," + globalclass.tempminalarm2.ToString() + "," + globalclass.tempmin2.ToString().Replace(",", ".") + "," + globalclass.tempmaxalarm2.ToString() + "," + globalclass.tempmax2.ToString().Replace(",", ".") + "," + globalclass.tempalarmhold.ToString() + "," + globalclass.tempalarmhold2.ToString() + "," + globalclass.probetype.ToString() + "," + globalclass.probetype2.ToString() + "," + globalclass.audit.ToString() + "," + globalclass.alarmdelay.ToString() + "," + globalclass.alarmdelay2.ToString() + "," + globalclass.tempmin_label.ToString().Replace(",", ".") + "," + globalclass.tempmax_label.ToString().Replace(",", ".") + "," + globalclass.tempmin2_label.ToString().Replace(",", ".") + "," + globalclass.tempmax2_label.ToString().Replace(",", ".") + " from sensors where sensors.sensorno = " + sensorarr[i].ToString(), globalclass.dbconn);
                        }
                        else
                        {
                            command1 = new OleDbCommand("INSERT INTO sensorsup(sensorid,sensorname,sensorno,macaddress,tempunit,sampleperiod,nosamples,tempminalarm,tempmin,tempmaxalarm,tempmax,humidminalarm,humidmin,humidmaxalarm,humidmax,tempalarmhold,humidalarmhold,probetype,audit,alarmdelay,channel2alarmdelay,tempmin_label,tempmax_label,humidmin_label,humidmax_label) SELECT sensors.sensorid,sensors.sensorname,sensors.sensorno,sensors.macaddress," + globalclass.tempunit.ToString() + "," + globalclass.sampleperiod.ToString() + "," + globalclass.nosamples.ToString() + "," + globalclass.tempminalarm.ToString() + "," + globalclass.tempmin.ToString().Replace(",", ".") + "," + globalclass.tempmaxalarm.ToString() + "," + globalclass.tempmax.ToString().Replace(",", ".") + "," + globalclass.humidminalarm.ToString() + "," + globalclass.humidmin.ToString() + "," + globalclass.humidmaxalarm.ToString() + "," + globalclass.humidmax.ToString() + "," + globalclass.tempalarmhold.ToString() + "," + globalclass.humidalarmhold.ToString() + "," + globalclass.probetype.ToString() + "," + globalclass.audit.ToString() + "," + globalclass.alarmdelay.ToString() + "," + globalclass.alarmdelay2.ToString() + "," + globalclass.tempmin_label.ToString().Replace(",", ".") + "," + globalclass.tempmax_label.ToString().Replace(",", ".") + "," + globalclass.tempmin2_label.ToString().Replace(",", ".") + "," + globalclass.tempmax2_label.ToString().Replace(",", ".") + " from sensors where sensors.sensorno = " + sensorarr[i].ToString(), globalclass.dbconn);
                        }
                        try
                        {
                            command1.ExecuteNonQuery();
                        }
                        catch
                        {
                            error = true;
                            break;
                        }
                        // This path updates tempunit and nosamples for every type, and writes
                        // humidalarmhold from humidalarmhold even for dtc and dtp sensors.
                        command1 = new OleDbCommand("UPDATE sensors set updated = 1, tempunit = " + globalclass.tempunit.ToString() + ", nosamples = " + globalclass.nosamples.ToString() + ", tempalarmhold = " + globalclass.tempalarmhold.ToString() + ", humidalarmhold = " + globalclass.humidalarmhold.ToString() + ", audit = " + globalclass.audit.ToString() + " where sensorno = " + sensorarr[i].ToString(), globalclass.dbconn);
                        try
                        {
                            command1.ExecuteNonQuery();
                        }
                        catch
                        {
                            error = true;
                            break;
                        }
                    }
                }
            }                
            else
            {
                // Single logger sensor: each step runs only if the previous one left error false,
                // so the first failure ends the sequence without a break.
                OleDbCommand command1 = new OleDbCommand("DELETE from sensorsup where sensorno = " + globalclass.sensorlistvals.ToString(), globalclass.dbconn);
                try
                {
                    command1.ExecuteNonQuery();
                    error = false;
                }
                catch 
                {
                    error = true;
                }

                if (!error)
                {
                    string sensorid1 = "";
                    try
                    {
                        command1 = new OleDbCommand("SELECT sensorid from sensors where sensorno = " + globalclass.sensorlistvals.ToString(), globalclass.dbconn);
                        // A missing sensors row resolves to sensorid 0, as in the loops.
                        sensorid1 = Convert.ToInt32((command1.ExecuteScalar())).ToString();
                        command1 = new OleDbCommand("DELETE from oldsensors where sensorid = " + sensorid1, globalclass.dbconn);
                        command1.ExecuteNonQuery();
                    }
                    catch
                    {
                        error = true;
                    }

                    if (!error)
                    {
                        // Same newsession split as the list path. Only this single-sensor path
                        // also writes the sensor name and, for dtc and dtp, the two channel names.
                        if (globalclass.newsession) 
                        { 
                            command1 = new OleDbCommand("INSERT INTO oldsensors(sensorid,sensorname) SELECT sensorid, sensorname from sensors where sensorno = " + globalclass.sensorlistvals.ToString(), globalclass.dbconn);
                            try
                            {
                                command1.ExecuteNonQuery();
                            }
                            catch
                            {
                                error = true;
                            }

                            if (!error)
                            { 
                                if ((globalclass.sensortype.ToLower() == "el-wifi-dtc") || (globalclass.sensortype.ToLower().Contains("el-wifi-dtp")))
                                { 
                                    // A channel name that differs from the original becomes a
                                    // quoted SQL literal with inner quotes doubled; for example,
                                    // Lab 'A' becomes 'Lab ''A'''. An unchanged name becomes the
                                    // keyword null. The global is overwritten with this SQL form,
                                    // so it no longer holds the plain name.
                                    if (globalclass.channel1name != globalclass.origchannel1name)
                                    {
                                        globalclass.channel1name = "'" + globalclass.channel1name.Replace("'", "''") + "'";
                                    }
                                    else
                                    {
                                        globalclass.channel1name = "null";
                                    }

                                    if (globalclass.channel2name != globalclass.origchannel2name)
                                    {
                                        globalclass.channel2name = "'" + globalclass.channel2name.Replace("'", "''") + "'";
                                    }
                                    else
                                    {
                                        globalclass.channel2name = "null";
                                    }
                                    // The sensor name from globalclass is embedded with single
                                    // quotes doubled, so Cold room's is written as 'Cold room''s'.
                                    // The channel values are trimmed; the keyword null trims to
                                    // itself.
                                    command1 = new OleDbCommand("INSERT INTO sensorsup(sensorid,sensorname,sensorno,macaddress,tempunit,sampleperiod,nosamples,tempminalarm,tempmin,tempmaxalarm,tempmax,humidminalarm,humidmin,humidmaxalarm,humidmax,tempalarmhold,humidalarmhold,probetype,probetype2,audit,alarmdelay,channel2alarmdelay,tempmin_label,tempmax_label,humidmin_label,humidmax_label,ch1name,ch2name) SELECT sensors.sensorid,'" + globalclass.sensorname.ToString().Replace("'", "''") + "',sensors.sensorno,sensors.macaddress," + globalclass.tempunit.ToString() + "," + globalclass.sampleperiod.ToString() + "," + globalclass.nosamples.ToString() + "," + globalclass.tempminalarm.ToString() + "," + globalclass.tempmin.ToString().Replace(",", ".") + "," + globalclass.tempmaxalarm.ToString() + "," + globalclass.tempmax.ToString().Replace(",", ".") + "," + globalclass.tempminalarm2.ToString() + "," + globalclass.tempmin2.ToString().Replace(",", ".") + "," + globalclass.tempmaxalarm2.ToString() + "," + globalclass.tempmax2.ToString().Replace(",", ".") + "," + globalclass.tempalarmhold.ToString() + "," + globalclass.tempalarmhold2.ToString() + "," + globalclass.probetype.ToString() + "," + globalclass.probetype2.ToString() + "," + globalclass.audit.ToString() + "," + globalclass.alarmdelay.ToString() + "," + globalclass.alarmdelay2.ToString() + "," + globalclass.tempmin_label.ToString().Replace(",", ".") + "," + globalclass.tempmax_label.ToString().Replace(",", ".") + "," + globalclass.tempmin2_label.ToString().Replace(",", ".") + "," + globalclass.tempmax2_label.ToString().Replace(",", ".") + "," + globalclass.channel1name.Trim() + "," + globalclass.channel2name.Trim() + " from sensors where sensors.sensorno = " + globalclass.sensorlistvals.ToString(), globalclass.dbconn);
                                }
                                else
                                { 
                                    // Other types get the same sensor-name handling but no
                                    // channel-name columns.
                                    command1 = new OleDbCommand("INSERT INTO sensorsup(sensorid,sensorname,sensorno,macaddress,tempunit,sampleperiod,nosamples,tempminalarm,tempmin,tempmaxalarm,tempmax,humidminalarm,humidmin,humidmaxalarm,humidmax,tempalarmhold,humidalarmhold,probetype,audit,alarmdelay,channel2alarmdelay,tempmin_label,tempmax_label,humidmin_label,humidmax_label) SELECT sensors.sensorid,'" + globalclass.sensorname.ToString().Replace("'", "''") + "',sensors.sensorno,sensors.macaddress," + globalclass.tempunit.ToString() + "," + globalclass.sampleperiod.ToString() + "," + globalclass.nosamples.ToString() + "," + globalclass.tempminalarm.ToString() + "," + globalclass.tempmin.ToString().Replace(",", ".") + "," + globalclass.tempmaxalarm.ToString() + "," + globalclass.tempmax.ToString().Replace(",", ".") + "," + globalclass.humidminalarm.ToString() + "," + globalclass.humidmin.ToString() + "," + globalclass.humidmaxalarm.ToString() + "," + globalclass.humidmax.ToString() + "," + globalclass.tempalarmhold.ToString() + "," + globalclass.humidalarmhold.ToString() + "," + globalclass.probetype.ToString() + "," + globalclass.audit.ToString() + "," + globalclass.alarmdelay.ToString() + "," + globalclass.alarmdelay2.ToString() + "," + globalclass.tempmin_label.ToString().Replace(",", ".") + "," + globalclass.tempmax_label.ToString().Replace(",", ".") + "," + globalclass.tempmin2_label.ToString().Replace(",", ".") + "," + globalclass.tempmax2_label.ToString().Replace(",", ".") + " from sensors where sensors.sensorno = " + globalclass.sensorlistvals.ToString(), globalclass.dbconn);
                                }
                                try
                                {
                                    command1.ExecuteNonQuery();
                                }
                                catch
                                {
                                    error = true;
                                }

                                if (!error)
                                { 
                                    // Same sensors update split as the list path under newsession:
                                    // dtc and dtp also set tempunit and take the channel 2 hold.
                                    if ((globalclass.sensortype.ToLower() == "el-wifi-dtc") || (globalclass.sensortype.ToLower().Contains("el-wifi-dtp")))
                                    {
                                        command1 = new OleDbCommand("UPDATE sensors set updated = 1, tempunit = " + globalclass.tempunit.ToString() + ", tempalarmhold = " + globalclass.tempalarmhold.ToString() + ", humidalarmhold = " + globalclass.tempalarmhold2.ToString() + ", audit = " + globalclass.audit.ToString() + " where sensorno = " + globalclass.sensorlistvals.ToString(), globalclass.dbconn);
                                    }
                                    else
                                    {
                                        command1 = new OleDbCommand("UPDATE sensors set updated = 1, tempalarmhold = " + globalclass.tempalarmhold.ToString() + ", humidalarmhold = " + globalclass.humidalarmhold.ToString() + ", audit = " + globalclass.audit.ToString() + " where sensorno = " + globalclass.sensorlistvals.ToString(), globalclass.dbconn);
                                    }
                                    try
                                    {
                                        command1.ExecuteNonQuery();
                                        error = false;
                                    }
                                    catch
                                    {
                                        error = true;
                                    }
                                }
                            }
                        }
                        else
                        {
                            // No new session: the channel-name conversion and sensorsup insert
                            // match the newsession path, but oldsensors is left without a row for
                            // this sensor.
                            if ((globalclass.sensortype.ToLower() == "el-wifi-dtc") || (globalclass.sensortype.ToLower().Contains("el-wifi-dtp"))) 
                            {
                                if (globalclass.channel1name != globalclass.origchannel1name)
                                {
                                    globalclass.channel1name = "'" + globalclass.channel1name.Replace("'", "''") + "'";
                                }
                                else
                                {
                                    globalclass.channel1name = "null";
                                }

                                if (globalclass.channel2name != globalclass.origchannel2name)
                                {
                                    globalclass.channel2name = "'" + globalclass.channel2name.Replace("'", "''") + "'";
                                }
                                else
                                {
                                    globalclass.channel2name = "null";
                                }

                                command1 = new OleDbCommand("INSERT INTO sensorsup(sensorid,sensorname,sensorno,macaddress,tempunit,sampleperiod,nosamples,tempminalarm,tempmin,tempmaxalarm,tempmax,humidminalarm,humidmin,humidmaxalarm,humidmax,tempalarmhold,humidalarmhold, probetype, probetype2, audit, alarmdelay, channel2alarmdelay,tempmin_label,tempmax_label,humidmin_label,humidmax_label,ch1name,ch2name) SELECT sensors.sensorid,'" + globalclass.sensorname.ToString().Replace("'", "''") + "',sensors.sensorno,sensors.macaddress," + globalclass.tempunit.ToString() + "," + globalclass.sampleperiod.ToString() + "," + globalclass.nosamples.ToString() + "," + globalclass.tempminalarm.ToString() + "," + globalclass.tempmin.ToString().Replace(",", ".") + "," + globalclass.tempmaxalarm.ToString() + "," + globalclass.tempmax.ToString().Replace(",", ".") + "," + globalclass.tempminalarm2.ToString() + "," + globalclass.tempmin2.ToString().Replace(",", ".") + "," + globalclass.tempmaxalarm2.ToString() + "," + globalclass.tempmax2.ToString().Replace(",", ".") + "," + globalclass.tempalarmhold.ToString() + "," + globalclass.tempalarmhold2.ToString() + "," + globalclass.probetype.ToString() + "," + globalclass.probetype2.ToString() + "," + globalclass.audit.ToString() + "," + globalclass.alarmdelay.ToString() + "," + globalclass.alarmdelay2.ToString() + "," + globalclass.tempmin_label.ToString().Replace(",", ".") + "," + globalclass.tempmax_label.ToString().Replace(",", ".") + "," + globalclass.tempmin2_label.ToString().Replace(",", ".") + "," + globalclass.tempmax2_label.ToString().Replace(",", ".") + "," + globalclass.channel1name.Trim() + "," + globalclass.channel2name.Trim() + " from sensors where sensors.sensorno = " + globalclass.sensorlistvals.ToString(), globalclass.dbconn);
                            }
                            else
                            {
                                command1 = new OleDbCommand("INSERT INTO sensorsup(sensorid,sensorname,sensorno,macaddress,tempunit,sampleperiod,nosamples,tempminalarm,tempmin,tempmaxalarm,tempmax,humidminalarm,humidmin,humidmaxalarm,humidmax,tempalarmhold,humidalarmhold, probetype, audit, alarmdelay, channel2alarmdelay,tempmin_label,tempmax_label,humidmin_label,humidmax_label) SELECT sensors.sensorid,'" + globalclass.sensorname.ToString().Replace("'", "''") + "',sensors.sensorno,sensors.macaddress," + globalclass.tempunit.ToString() + "," + globalclass.sampleperiod.ToString() + "," + globalclass.nosamples.ToString() + "," + globalclass.tempminalarm.ToString() + "," + globalclass.tempmin.ToString().Replace(",", ".") + "," + globalclass.tempmaxalarm.ToString() + "," + globalclass.tempmax.ToString().Replace(",", ".") + "," + globalclass.humidminalarm.ToString() + "," + globalclass.humidmin.ToString() + "," + globalclass.humidmaxalarm.ToString() + "," + globalclass.humidmax.ToString() + "," + globalclass.tempalarmhold.ToString() + "," + globalclass.humidalarmhold.ToString() + "," + globalclass.probetype.ToString() + "," + globalclass.audit.ToString() + "," + globalclass.alarmdelay.ToString() + "," + globalclass.alarmdelay2.ToString() + "," + globalclass.tempmin_label.ToString().Replace(",", ".") + "," + globalclass.tempmax_label.ToString().Replace(",", ".") + "," + globalclass.tempmin2_label.ToString().Replace(",", ".") + "," + globalclass.tempmax2_label.ToString().Replace(",", ".") + " from sensors where sensors.sensorno = " + globalclass.sensorlistvals.ToString(), globalclass.dbconn);                            
                            }
                            try
                            {
                                command1.ExecuteNonQuery();
                            }
                            catch
                            {
                                error = true;
                            }

                            if (!error)
                            { 
                                // As in the list path without a new session, tempunit and
                                // nosamples are updated for every type.
                                command1 = new OleDbCommand("UPDATE sensors set updated = 1, tempunit = " + globalclass.tempunit.ToString() + ", nosamples = " + globalclass.nosamples.ToString() + ", tempalarmhold = " + globalclass.tempalarmhold.ToString() + ", humidalarmhold = " + globalclass.humidalarmhold.ToString() + ", audit = " + globalclass.audit.ToString() + " where sensorno = " + globalclass.sensorlistvals.ToString(), globalclass.dbconn);
                                try
                                {
                                    command1.ExecuteNonQuery();
                                    error = false;
                                }
                                catch
                                {
                                    error = true;
                                }
                            }
                        }
                    }
                }
            }

            // Both outcomes change label1 away from the saving text, which is what lets
            // nextoff_Click proceed.
            if (error)
            {
                label1.Text = Config.getTrans("wifisuccess", "", "SET-UP FAILED");;
                label1.ForeColor = Color.Red;
                // On failure the form does not wait for Next; closetimer closes the step after
                // 2000 ms unless Next is pressed first.
                closetimer.Enabled = true;
            }
            else
            {
                // Success reveals the note and icon that InitializeComponent created hidden.
                label4.Visible = true;
                pictureBox1.Visible = true;
                label1.Text = Config.getTrans("wifisuccess", "", "SET-UP SUCCESSFUL");;
            }
        }

        /// <summary>
        /// When this form first appears, it releases the freezer the parent stored in ff and clears
        /// the field so it is not released twice. It then restores the parent's normal cursor.
        /// </summary>
        private void success_Shown(object sender, EventArgs e)
        {
            if (m_parent.ff != null)
            {
                m_parent.ff.Unfreeze(true);
                m_parent.ff = null;
            }
            m_parent.Cursor = Cursors.Default;
        }

        /// <summary>
        /// Failure path: disables itself so the close runs once. It stores a new FormFreezer over
        /// this form and the parent in m_parent.ff, then calls closewifi. success_Shown shows the
        /// matching release pattern: Unfreeze(true) followed by setting ff to null.
        /// </summary>
        private void closetimer_Tick(object sender, EventArgs e)
        {
            closetimer.Enabled = false;
            m_parent.ff = new FormFreezer(this, m_parent, true);
            m_parent.closewifi();
        }

        /// <summary>
        /// Releases the timers held in components when disposing managed resources, then lets the
        /// base Form dispose the controls and the window.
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
        /// Builds the controls. label4 and pictureBox1 start hidden; fftimer ticks at 500 ms and
        /// closetimer at 2000 ms; the panel and its label both route Click to nextoff_Click. The
        /// form is borderless, has no control box, stays out of the taskbar and uses manual start
        /// position.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(wifisuccess));
            this.label1 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.fftimer = new System.Windows.Forms.Timer(this.components);
            this.closetimer = new System.Windows.Forms.Timer(this.components);
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.nextoff = new System.Windows.Forms.Panel();
            this.nextbutlab = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.nextoff.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(100, 181);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(600, 31);
            this.label1.TabIndex = 34;
            this.label1.Text = "SAVING SETTINGS";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Franklin Gothic Medium", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(184, 359);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(432, 20);
            this.label4.TabIndex = 71;
            this.label4.Text = "Your device will be updated when it next transmits data to the PC";
            this.label4.Visible = false;
            // 
            // fftimer
            // 
            this.fftimer.Interval = 500;
            this.fftimer.Tick += new System.EventHandler(this.fftimer_Tick);
            // 
            // closetimer
            // 
            this.closetimer.Interval = 2000;
            this.closetimer.Tick += new System.EventHandler(this.closetimer_Tick);
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(358, 85);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(85, 85);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 0;
            this.pictureBox1.TabStop = false;
            this.pictureBox1.Visible = false;
            // 
            // nextoff
            // 
            this.nextoff.BackColor = System.Drawing.Color.Transparent;
            this.nextoff.BackgroundImage = Properties.Resources.new_back2;
            this.nextoff.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.nextoff.Controls.Add(this.nextbutlab);
            this.nextoff.Location = new System.Drawing.Point(691, 442);
            this.nextoff.Name = "nextoff";
            this.nextoff.Size = new System.Drawing.Size(92, 30);
            this.nextoff.TabIndex = 97;
            this.nextoff.Click += new System.EventHandler(this.nextoff_Click);
            // 
            // nextbutlab
            // 
            this.nextbutlab.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nextbutlab.Cursor = System.Windows.Forms.Cursors.Hand;
            this.nextbutlab.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.25F);
            this.nextbutlab.ForeColor = System.Drawing.Color.White;
            this.nextbutlab.Location = new System.Drawing.Point(0, 0);
            this.nextbutlab.Name = "nextbutlab";
            this.nextbutlab.Size = new System.Drawing.Size(92, 30);
            this.nextbutlab.TabIndex = 1;
            this.nextbutlab.Text = "Next";
            this.nextbutlab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.nextbutlab.Click += new System.EventHandler(this.nextoff_Click);
            // 
            // wifisuccess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(800, 489);
            this.ControlBox = false;
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.nextoff);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "wifisuccess";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "wifisuccess";
            this.Load += new System.EventHandler(this.startpage_Load);
            this.Shown += new System.EventHandler(this.success_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.nextoff.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
