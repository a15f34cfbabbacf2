using System;
using System.Globalization;
using System.Windows.Forms;

namespace WiFi_TH
{
    /// <summary>
    /// The last page of the set-up over USB (outerwin.showsuccess): it writes the settings into the
    /// sensor over serial and into its sensors row, with the save the sensor needs. The #SC
    /// settings string has the fields #SG answers (serialportform.sensorsettings.cs), temperatures in °C:
    /// name, sample period, samples, temp max, temp min, humidity (or channel 2) max and min, the
    /// alarm flags temp max, temp min, humidity (channel 2) max, min, the unit (1 = °C), temp hold,
    /// humidity (channel 2) hold; an alert module's: name, sound, volume (0 = no sound), visual,
    /// snooze, mute. An alert module saves with runAlertSave; a cloud sensor with sendToCloud
    /// (#DS = the cloud listener), then runFinalSave's retry path ("1": no settings push) writes
    /// its row; firmware 3 and later sends to this PC over TCP (saveTCP, #DS = this PC, 10080);
    /// older firmware with runFinalSave. Finish goes home; after a failure Retry saves again.
    /// </summary>
    public class success : setuppage
    {
        private serialportform sportfrm;
        private Label message;
        private Panel nextoff, backoff;
        private Timer savetimer;
        private bool saved;

        public success(outerwin outr, serialportform sport) : base(outr, "success", "SAVING SETTINGS")
        {
            sportfrm = sport;
            message = label(Config.getTrans("success", "", "Please wait while the settings are saved to the") + " " + Config.sensorname, 60, 200, 680, 60);
            message.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            backoff = button("backoff", Properties.Resources.new_back, Properties.Resources.new_back_on, "BACK", 601, delegate
            {
                m_parent.backpage();
            });
            nextoff = button("nextoff", Properties.Resources.new_next, Properties.Resources.new_next_on, "FINISH", 693, nextoff_Click);
            backoff.Visible = false;
            nextoff.Visible = false;
            savetimer = new Timer();
            savetimer.Interval = 500;
            savetimer.Tick += delegate
            {
                savetimer.Enabled = false;
                save();
            };
            this.Shown += delegate { savetimer.Enabled = true; };
        }

        private static string num(double v)
        {
            return v.ToString("0.00", CultureInfo.InvariantCulture);
        }

        private static bool istype(params string[] types)
        {
            return Array.IndexOf(types, globalclass.sensortype) >= 0;
        }

        /// <summary>The #SC settings string (see the class comment).</summary>
        public static string paramstring()
        {
            if (globalclass.sensortype == "EL-WiFi-ALERT")
                return globalclass.sensorname + "," + (globalclass.alertsound ?? "Audio 1").Replace("Audio", "").Trim() + "," + (globalclass.audioalert ? globalclass.alertvol : 0).ToString() + "," + (globalclass.visualalert ? "1" : "0") + "," + globalclass.alertsnooze.ToString() + "," + globalclass.alertmute.ToString();
            bool dual = istype("EL-WiFi-DTC", "EL-WiFi-DTP+");
            bool humid = istype("EL-WiFi-TH", "EL-WiFi-TH+", "EL-WiFi-THP", "EL-WiFi-THP+");
            return globalclass.sensorname + "," + globalclass.sampleperiod.ToString() + "," + globalclass.nosamples.ToString() + ","
                + num(globalclass.tempmax) + "," + num(globalclass.tempmin) + ","
                + (dual ? num(globalclass.tempmax2) : humid ? num(globalclass.humidmax) : num(0)) + ","
                + (dual ? num(globalclass.tempmin2) : humid ? num(globalclass.humidmin) : num(0)) + ","
                + globalclass.tempmaxalarm.ToString() + "," + globalclass.tempminalarm.ToString() + ","
                + (dual ? globalclass.tempmaxalarm2 : humid ? globalclass.humidmaxalarm : 0).ToString() + ","
                + (dual ? globalclass.tempminalarm2 : humid ? globalclass.humidminalarm : 0).ToString() + ","
                + globalclass.tempunit.ToString() + "," + globalclass.tempalarmhold.ToString() + ","
                + (dual ? globalclass.tempalarmhold2 : humid ? globalclass.humidalarmhold : 0).ToString();
        }

        private void save()
        {
            bool ok;
            if (globalclass.sensortype == "EL-WiFi-ALERT")
            {
                ok = sportfrm.runAlertSave("0", paramstring());
            }
            else
            {
                // The rows keep the limits as shown (the *_label columns) and in °C, as wifisuccess
                // does; humidmin/max_label take the humidity limits of a TH type.
                globalclass.tempmax_label = globalclass.tempmax;
                globalclass.tempmin_label = globalclass.tempmin;
                globalclass.tempmax2_label = globalclass.tempmax2;
                globalclass.tempmin2_label = globalclass.tempmin2;
                if (istype("EL-WiFi-TH", "EL-WiFi-TH+", "EL-WiFi-THP", "EL-WiFi-THP+"))
                {
                    globalclass.tempmax2_label = globalclass.humidmax;
                    globalclass.tempmin2_label = globalclass.humidmin;
                }
                if (globalclass.tempunit == 0)
                {
                    globalclass.tempmax = settings.ftoc(globalclass.tempmax);
                    globalclass.tempmin = settings.ftoc(globalclass.tempmin);
                    globalclass.tempmax2 = settings.ftoc(globalclass.tempmax2);
                    globalclass.tempmin2 = settings.ftoc(globalclass.tempmin2);
                }
                string ps = paramstring();
                if (globalclass.doingCloud)
                    ok = sportfrm.sendToCloud(ps) && sportfrm.runFinalSave("1", ps);
                else if (Convert.ToDouble(globalclass.sensorfv, CultureInfo.InvariantCulture) >= 3)
                    ok = sportfrm.saveTCP(ps);
                else
                    ok = sportfrm.runFinalSave("0", ps);
                if (!ok && globalclass.tempunit == 0)
                {
                    // Back on the pages the limits show in °F again.
                    globalclass.tempmax = globalclass.tempmax_label;
                    globalclass.tempmin = globalclass.tempmin_label;
                    globalclass.tempmax2 = globalclass.tempmax2_label;
                    globalclass.tempmin2 = globalclass.tempmin2_label;
                }
            }
            saved = ok;
            if (ok)
            {
                globalclass.recreateData = true;
                title.Text = Config.getTrans("success", "", "SETTINGS SAVED");
                message.Text = Config.getTrans("success", "", "Your") + " " + Config.sensorname + " " + Config.getTrans("success", "", "is set up. You can now unplug it from the USB port.");
            }
            else
            {
                title.Text = Config.getTrans("success", "", "SAVE FAILED");
                message.Text = Config.getTrans("success", "", "The settings could not be saved to the") + " " + Config.sensorname + ". " + Config.getTrans("success", "", "Check it is plugged in and press Retry, or go back.");
                ((Label)nextoff.Controls[0]).Text = Config.getTrans("misc", "nextofflab", "RETRY");
                backoff.Visible = true;
            }
            nextoff.Visible = true;
        }

        private void nextoff_Click(object sender, EventArgs e)
        {
            if (saved)
            {
                sportfrm.tryClose();
                globalclass.commport = null;
                m_parent.gohome();
            }
            else
            {
                nextoff.Visible = false;
                backoff.Visible = false;
                title.Text = Config.getTrans("success", "", "SAVING SETTINGS");
                save();
            }
        }
    }
}
