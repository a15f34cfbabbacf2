/*
 * On each timer tick, this handler works out for every sensor row how long remains until its next
 * expected reading, and updates that sensor's labels and three-colour progress bar inside
 * innerPanel. It first reloads each sensor's sample period and sample count from the sensorsup
 * table and copies them into matching rows of ds's first table. It then reads the last-read time
 * back from that sensor's own lastread label, so text written to the controls is also its input.
 * The seconds left, which is the period minus the seconds since the last read, puts each row in
 * one of three states: counting down, a little overdue, or long overdue. In the long-overdue state
 * a threshold in minutes decides between "Waiting For Device" and "Not Connected". Three passes
 * share this logic: the panel view with shownr set, the panel view without it, and the grid view,
 * which changes label text and colour but no bars.
 */
using System;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Net.NetworkInformation;
using System.Data.OleDb;

namespace WiFi_TH
{
    public partial class sensorlist : Form
    {

        /// <summary>
        /// The only state carried from tick to tick is the edits to columns 6 and 17 of ds's rows
        /// and the texts of the controls, so each tick rebuilds the display from scratch. Every
        /// control is found by a name made of a prefix such as "sensor_", "lastread_", "connect_"
        /// or "nextreadbar_" plus the text of column 4, so those controls must exist for each row.
        /// </summary>
        private void nextreadtimer_Tick(object sender, EventArgs e)
        {
            // Time of the current row's last reading, parsed from its lastread label, or in the
            // grid pass taken from column 7 when that label is empty.
            DateTime localtime = new DateTime();
            // Expected seconds between readings for the current row, the product of column 6 and
            // column 17; for example 60 and 10 give 600.
            int sampleperiod = 0;
            // Text of the current row's lastread label; an empty string means no reading has been
            // shown for that sensor yet.
            string lastread = "";
            // Minutes a reading may run past its expected time before the label changes to Not
            // Connected; each long-overdue row sets it to 15 again, then lowers or raises it.
            int missingreadingtime = 15;
            // Holds one row per sensorsup entry, with sensorid, sampleperiod and nosamples at
            // positions 0, 1 and 2 in that order, as the copies into columns 6 and 17 below rely
            // on.
            DataSet supds = new DataSet();
            // The sensorsup table is queried on every tick, so a change to a sensor's period there
            // reaches the countdown within one tick.
            OleDbDataAdapter suppup = new OleDbDataAdapter("SELECT sensorsup.sensorid, sensorsup.sampleperiod, sensorsup.nosamples from sensorsup", globalclass.dbconn);
            // Fill opens globalclass.dbconn if it is closed and puts it back in that state
            // afterwards, so the handler needs no open connection beforehand.
            suppup.Fill(supds);
            // Disposing the adapter leaves supds filled and usable; only supds is read from here
            // on.
            suppup.Dispose();

            // Any view other than "grid" takes the two panel passes, which draw progress bars;
            // "grid" takes the last pass, which sets only the connect label.
            if (globalclass.sensorview!="grid")
            {
                // Any exception in the panel passes, such as a missing control, a DBNull in a
                // converted column or unparseable lastread text, is swallowed; the rest of the
                // rows wait until the next tick. The grid pass is outside this try.
                try
                {
                    // With shownr set, an overdue reading is shown as orange and red bar overlays;
                    // without it, the bar stays green until the row passes its Not Connected
                    // threshold.
                    if (shownr)
                    {
                    // Each row of ds's first table is one sensor, and its column 4 text is the
                    // suffix of all its control names.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Holds at most one extra status line for the connect label; an empty
                        // string means nothing is appended.
                        var resetalarmtxt = "";
                        // The error codes are checked before the resetalarm flag, so error code 3,
                        // 2 or 4 hides any pending reset or mute message. Convert.ToByte throws on
                        // DBNull, which the catch below absorbs.
                        if (Convert.ToByte(dr["errorcode"]) == 3)
                            resetalarmtxt = Config.getTrans("sensorlist", "", "Connect Probe");
                        else if (Convert.ToByte(dr["errorcode"]) == 2)
                            resetalarmtxt = Config.getTrans("sensorlist", "", "Reading Error");
                        else if (Convert.ToByte(dr["errorcode"]) == 4)
                            resetalarmtxt = Config.getTrans("sensorlist", "", "Waiting");
                        else if (Convert.ToByte(dr["resetalarm"]) == 1)
                        {
                            // Column 26 is compared case-insensitively, so any text containing
                            // "alert" in any casing turns a pending reset into a pending mute.
                            if (dr[26].ToString().ToLower().Contains("alert"))
                            {
                                resetalarmtxt = Config.getTrans("sensorlist", "", "Alarm Mute Pending");
                            }
                            else
                            {
                                // The resetalarm flag alone, without an alert-like column 26,
                                // gives the reset wording.
                                resetalarmtxt = Config.getTrans("sensorlist", "", "Alarm Reset Pending");
                            }
                        }
                        // In this pass only rows whose column 18 is "2" or "3" take fresh values
                        // from sensorsup; other rows keep whatever columns 6 and 17 already hold.
                        if (dr[18].ToString()=="2" || dr[18].ToString() == "3")
                        {
                            // This is a linear search by sensor id: the first match wins and the
                            // loop breaks, and a sensor with no sensorsup row is left unchanged.
                            foreach (DataRow supdr in supds.Tables[0].Rows)
                            {
                                // Both ids go through Convert.ToInt32, so the match works even
                                // when the two tables store the id with different numeric types.
                                if (Convert.ToInt32(supdr[0]) == Convert.ToInt32(dr[0]))
                                {
                                    // BeginEdit and EndEdit make the two column writes a single
                                    // edit on the row.
                                    dr.BeginEdit();
                                    // Column 6 takes sampleperiod and column 17 takes nosamples;
                                    // their product becomes the expected interval further down, so
                                    // the order of the two columns in the query matters.
                                    dr[6] = supdr[1];
                                    dr[17] = supdr[2];
                                    dr.EndEdit();
                                    break;
                                }
                            }
                        }
                        // The last-read time comes from the label text, not from the data row, so
                        // it only changes when other code rewrites that label.
                        lastread = (innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["lastread_" + dr[4].ToString()].Text);
                        // An empty label means the sensor has not yet reported, and no countdown
                        // can be derived from it.
                        if (lastread != "")
                        {
                            // Convert.ToDateTime parses with the current culture, so the label
                            // must be written in a format that culture can read back.
                            localtime = Convert.ToDateTime(lastread);
                        }
                        else
                        {
                            // A sensor with no reading yet gets a two-line waiting text. Its bar
                            // and nextread label are left as they were, because the continue below
                            // skips the rest of the row.
                            innerPanel.Controls["sensor_"+dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = Config.getTrans("sensorlist", "", "Waiting For") + Environment.NewLine + Config.getTrans("sensorlist", "", "Device");
                            // Column 18 equal to "1" replaces the waiting text rather than adding
                            // to it.
                            if (dr[18] != DBNull.Value && dr[18].ToString() == "1")
                            {
                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = Config.getTrans("sensorlist", "", "Waiting")+ Environment.NewLine + Config.getTrans("sensorlist", "", "Setup Pending");
                            }
                            // White marks the neutral waiting state; green and red are used for
                            // connected and not connected.
                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].ForeColor = Color.White;
                            continue;
                        }
                        // For example, with column 6 at 60 and column 17 at 10, the row is
                        // expected to report every 600 seconds.
                        sampleperiod = Convert.ToInt32(dr[6]) * Convert.ToInt32(dr[17]);
                        DateTime now = DateTime.Now;
                        TimeSpan ts = now.Subtract(localtime);
                        // Seconds left until the next expected reading. With a 600-second period
                        // and a reading 6 minutes ago this is 600 - 360 = 240; with a reading 11
                        // minutes ago it is -60, that is 60 seconds overdue. Convert.ToInt32
                        // rounds the elapsed seconds to the nearest whole number.
                        var missingsec = sampleperiod - Convert.ToInt32(ts.TotalSeconds);
                        // A copy of the period used only as the bar's scale. It is raised to at
                        // least 10 so that totalSeconds / 10 below is at least 1; under 10 that
                        // integer division would give 0 and the division would throw. missingsec
                        // keeps using the unraised period.
                        var totalSeconds = Convert.ToInt32(sampleperiod);
                            //Check if too small number
                            if (totalSeconds < 10) totalSeconds = 10;
                        // pr stays 0, so the label reads for example "240 sec (0)", or "-60 sec
                        // (0)" when the reading is overdue.
                        var pr = 0;
                        // The countdown text is written on every tick, even while the connect
                        // label says Data Arriving.
                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextread_" + dr[4].ToString()].Text = (missingsec) + " sec (" + (pr) + ")";
                        int r1 = 0;
                        // While the connect label shows the translated "Data Arriving" text, the
                        // bar and connect label are left alone, so the other code showing that
                        // text keeps it until it changes it.
                        if (innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text != Config.getTrans("sensorlist", "", "Data Arriving"))
                        {
                        // Counting down: the green overlay grows as the expected reading gets
                        // nearer.
                        if (missingsec > 0)
                        {
                            // Integer division gives elapsed tenths of the period. For a
                            // 600-second period with 240 seconds left, (600 - 240) / 60 = 6, so 30
                            // px; just after a reading, 600 left gives 0, which is raised to 1, so
                            // 5 px.
                            r1 = Convert.ToInt32(((totalSeconds - missingsec) / (totalSeconds / 10)));
                            // The range 1 to 10 keeps the green overlay between 5 and 50 px, 50
                            // being the full bar width used everywhere in this handler.
                            if (r1 < 1) r1 = 1;
                            if (r1 > 10) r1 = 10;
#pragma warning disable IDE0220 // Add explicit cast
                            // The bar is made visible and given the green frame. Refresh repaints
                            // the new background before the overlay widths change.
                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Visible = true;
                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()].Visible = true;
                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].BackgroundImage = Properties.Resources.greenprogressframe;
                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Refresh();
                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()].Width = 5 * r1;
                            // Hiding the orange and red overlays clears any overdue display left
                            // by an earlier tick once a new reading arrives.
                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalor_" + dr[4].ToString()].Visible = false;
                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalrd_" + dr[4].ToString()].Visible = false;
                            // pb is the green overlay, brought to the front at the end so it is
                            // drawn above its orange and red siblings.
                            PictureBox pb = (PictureBox)innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()];
                            // The connect label is rebuilt in a fixed order: "Connected", then the
                            // alarm or error line if there is one, then "Setup Pending" when
                            // column 18 is "1".
                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = Config.getTrans("sensorlist", "", "Connected");
                            if (resetalarmtxt != "") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + resetalarmtxt;
                            if (dr[18] != DBNull.Value && dr[18].ToString() == "1") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text+Environment.NewLine+"Setup Pending";
                            // gr is the foreground used for every connected state in this handler.
                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].ForeColor = gr;
                            pb.BringToFront();
                        }
                            else if (missingsec == 0)
                            {
                                // Exactly on time: the green overlay is drawn at its full 50 px.
                                r1 = 10;
#pragma warning disable IDE0220 // Add explicit cast
                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Visible = true;
                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()].Visible = true;
                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].BackgroundImage = Properties.Resources.greenprogressframe;
                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Refresh();
                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()].Width = 5 * r1;
                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalor_" + dr[4].ToString()].Visible = false;
                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalrd_" + dr[4].ToString()].Visible = false;
                                PictureBox pb = (PictureBox)innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()];
                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = Config.getTrans("sensorlist", "", "Connected");
                                if (resetalarmtxt != "") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + resetalarmtxt;
                                if (dr[18] != DBNull.Value && dr[18].ToString() == "1") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + Config.getTrans("sensorlist", "", "Setup Pending");
                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].ForeColor = gr;
                                pb.BringToFront();
                            }
                            else if (missingsec < 0)
                            {
                                    // A row whose column 26 mentions alert is treated as 40
                                    // seconds overdue whatever its real lateness, which sends it
                                    // straight to the long-overdue branch below.
                                    if (dr[26].ToString().ToLower().Contains("alert"))
                                    {
                                        missingsec = -40;
                                    }
                                    // Subtracting twice the value negates it, so from here
                                    // missingsec is the positive number of seconds overdue; -15
                                    // becomes 15 and the alert override -40 becomes 40.
                                    missingsec -= 2 * missingsec;
                                    // 1 to 20 seconds overdue: a full green bar with an orange
                                    // overlay that grows with the lateness.
                                    if (missingsec <= 20)
                                { 
                                        // Both sides are integer division results, so this block
                                        // runs for each lateness from 1 to 20.
                                        if ((missingsec / 2) == Convert.ToInt32(missingsec / 2))
                                    {
#pragma warning disable IDE0220 // Add explicit cast
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Visible = true;
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()].Visible = true;
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalor_" + dr[4].ToString()].Visible = true;
                                        // Green is drawn full, and orange is 5 * (missingsec / 2)
                                        // px on top; 14 seconds late gives 35 px, 20 gives 50 and
                                        // 1 gives 0. The frame image is not set here, so it stays
                                        // as the last tick left it.
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()].Width = 50;
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalor_" + dr[4].ToString()].Width = Convert.ToInt32(5 * (missingsec / 2));
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalrd_" + dr[4].ToString()].Visible = false;
                                            // pb here is the orange overlay, raised so it covers
                                            // the full green one.
                                            PictureBox pb = (PictureBox)innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalor_" + dr[4].ToString()];
                                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = Config.getTrans("sensorlist", "", "Connected");
                                        if (resetalarmtxt != "") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + resetalarmtxt;
                                        if (dr[18] != DBNull.Value && dr[18].ToString() == "1") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + Config.getTrans("sensorlist", "", "Setup Pending");
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].ForeColor = gr;
                                        pb.BringToFront();
                                    }
                                }
                                else if (missingsec <= 30)
                                {
                                    // 21 to 30 seconds overdue: orange is drawn full and a red
                                    // overlay grows on top.
                                    int localmissing = missingsec;
                                    // The do-while always subtracts at least once and reduces the
                                    // value to 1 to 10: 25 gives 15 and then 5, 30 gives 20 and
                                    // then 10, 21 gives 11 and then 1.
                                    do
                                    {
                                        localmissing -= 10;
                                    }
                                    while (localmissing > 10);
#pragma warning disable IDE0220 // Add explicit cast
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Visible = true;
                                    innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()].Visible = true;
                                    innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalor_" + dr[4].ToString()].Visible = true;
                                    innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalrd_" + dr[4].ToString()].Visible = true;
                                    // The frame switches to orange, orange fills the bar, and red
                                    // is 5 px per remaining step; 25 seconds late gives a 25 px
                                    // red overlay.
                                    innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].BackgroundImage = Properties.Resources.orangeprogressframe;
                                    innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Refresh();
                                    innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalor_" + dr[4].ToString()].Width = 50;
                                    innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalrd_" + dr[4].ToString()].Width = Convert.ToInt32(5 * localmissing);
                                        // pb is the red overlay, raised above both the green and
                                        // the orange ones.
                                        PictureBox pb = (PictureBox)innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalrd_" + dr[4].ToString()];
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = Config.getTrans("sensorlist", "", "Connected");
                                    if (resetalarmtxt != "") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + resetalarmtxt;
                                    if (dr[18] != DBNull.Value && dr[18].ToString() == "1") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + Config.getTrans("sensorlist", "", "Setup Pending");
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].ForeColor = gr;
                                        pb.BringToFront();
                                    }
                                else
                                {
                                        // More than 30 seconds overdue, or any alert row that is
                                        // overdue: all three overlays are shown, with red full and
                                        // on top, inside a red frame.
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()].Visible = true;
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalor_" + dr[4].ToString()].Visible = true;
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalrd_" + dr[4].ToString()].Visible = true;
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Visible = true;
                                    innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].BackgroundImage = Properties.Resources.redprogressframe;
                                    innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Refresh();
#pragma warning disable IDE0220 // Add explicit cast
                                    innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalrd_" + dr[4].ToString()].Width = 50;
                                    ((PictureBox)innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalrd_" + dr[4].ToString()]).BringToFront();
                                        TimeSpan timespan = new TimeSpan();
                                        // Time past the expected reading, worked out from the real
                                        // last-read time and not from missingsec, so the alert
                                        // override above does not change it. With a 600-second
                                        // period and a reading 20 minutes ago it is 10 minutes.
                                        timespan = DateTime.Now.Subtract(localtime.AddSeconds(sampleperiod));
                                        // Must be set back to 15 for each row, because an earlier
                                        // row may have left 1 or 30 in this shared variable.
                                        missingreadingtime = 15;
                                        if (dr[26].ToString().ToLower().Contains("alert"))
                                        {
                                            // Rows with an alert in column 26 are marked Not
                                            // Connected after only 1 minute of lateness.
                                            missingreadingtime = 1;
                                        }
                                        else if (sampleperiod > 3600)
                                        {
                                            // Sensors with a period longer than an hour get 30
                                            // minutes of grace instead of 15.
                                            missingreadingtime = 30;
                                        }
                                        // The comparison is strictly greater: with the 15-minute
                                        // threshold, 15.0 minutes late still shows Waiting and
                                        // 15.1 minutes shows Not Connected.
                                        if (timespan.TotalMinutes > missingreadingtime)
                                        {
                                            // Red text plus the red bar mark a sensor that is past
                                            // its grace time; the alarm line and Setup Pending are
                                            // still appended.
                                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = Config.getTrans("sensorlist", "", "Not Connected");
                                            if (resetalarmtxt != "") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + resetalarmtxt;
                                            if (dr[18] != DBNull.Value && dr[18].ToString() == "1") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + Config.getTrans("sensorlist", "", "Setup Pending");
                                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].ForeColor = Color.Red;
                                        }
                                        else
                                        {
                                            // Still within its grace time, the sensor shows the
                                            // white waiting text under a red bar.
                                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = Config.getTrans("sensorlist", "", "Waiting For") + Environment.NewLine + Config.getTrans("sensorlist", "", "Device");
                                            if (resetalarmtxt != "") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + resetalarmtxt;
                                            // When column 18 is "1" the whole text is replaced,
                                            // which drops any alarm or error line added just
                                            // before.
                                            if (dr[18] != DBNull.Value && dr[18].ToString() == "1") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text ="Waiting" + (Environment.NewLine + Config.getTrans("sensorlist", "", "Setup Pending"));
                                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].ForeColor = Color.White;
                                        }
                                    }
                                }
                            }
                        // localtime is replaced at the start of the next row's work, either parsed
                        // from that row's label or not read at all when the label is empty.
                        localtime = DateTime.Now;
                    }
                    }
                else
                    {
                            // This pass uses the same timing as the shownr pass, but overdue rows
                            // keep a full green bar and "Connected" until they pass the Not
                            // Connected threshold.
                            foreach (DataRow dr in ds.Tables[0].Rows)
                            {
                                // The alarm and error text is chosen by the same priority as in
                                // the shownr pass.
                                var resetalarmtxt = "";
                                if (Convert.ToByte(dr["errorcode"]) == 3)
                                    resetalarmtxt = Config.getTrans("sensorlist", "", "Connect Probe");
                                else if (Convert.ToByte(dr["errorcode"]) == 2)
                                    resetalarmtxt = Config.getTrans("sensorlist", "", "Reading Error");
                                else if (Convert.ToByte(dr["errorcode"]) == 4)
                                    resetalarmtxt = Config.getTrans("sensorlist", "", "Waiting");
                                else if (Convert.ToByte(dr["resetalarm"]) == 1)
                                {
                                    if (dr[26].ToString().ToLower().Contains("alert"))
                                    {
                                        resetalarmtxt = Config.getTrans("sensorlist", "", "Alarm Mute Pending");
                                    }
                                    else
                                    {
                                        resetalarmtxt = Config.getTrans("sensorlist", "", "Alarm Reset Pending");
                                    }
                                }
                                // Unlike the shownr pass, every row whose column 18 is not "1"
                                // takes fresh sensorsup values. A DBNull status gives an empty
                                // string, so it also qualifies.
                                if (dr[18].ToString() != "1")
                                {
                                    foreach (DataRow supdr in supds.Tables[0].Rows)
                                    {
                                        if (Convert.ToInt32(supdr[0]) == Convert.ToInt32(dr[0]))
                                        {
                                            dr.BeginEdit();
                                            dr[6] = supdr[1];
                                            dr[17] = supdr[2];
                                            dr.EndEdit();
                                            break;
                                        }
                                    }
                                }
                                // The last-read time again comes from the sensor's own label text.
                                lastread = (innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["lastread_" + dr[4].ToString()].Text);
                                if (lastread != "")
                                {
                                    localtime = Convert.ToDateTime(lastread);
                                }
                                else
                                {
                                    // Unlike the shownr pass, the alarm or error line is appended
                                    // to the waiting text here, unless column 18 is "1", in which
                                    // case the next statement replaces it.
                                    innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = Config.getTrans("sensorlist", "", "Waiting For") + Environment.NewLine + Config.getTrans("sensorlist", "", "Device");
                                    if (resetalarmtxt != "") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + resetalarmtxt;
                                    if (dr[18] != DBNull.Value && dr[18].ToString() == "1")
                                    {
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = Config.getTrans("sensorlist", "", "Waiting") + Environment.NewLine + Config.getTrans("sensorlist", "", "Setup Pending");
                                    }
                                    innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].ForeColor = Color.White;
                                    // The rest of the row is skipped, leaving bar and countdown
                                    // text unchanged, until the label holds a time.
                                    continue;
                                }
                                // Same period and lateness arithmetic as the shownr pass: 60 × 10
                                // gives 600 seconds, and a reading 11 minutes ago gives -60.
                                sampleperiod = Convert.ToInt32(dr[6]) * Convert.ToInt32(dr[17]);
                                DateTime now = DateTime.Now;
                                TimeSpan ts = now.Subtract(localtime);
                                var missingsec = sampleperiod - Convert.ToInt32(ts.TotalSeconds);
                                var totalSeconds = Convert.ToInt32(sampleperiod);
                                //Check if too small number
                                if (totalSeconds < 10) totalSeconds = 10;
                                var pr = 0;
                                int r1 = 0;
                                // The countdown text is set before the Data Arriving check, so it
                                // updates even while that status is shown.
                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextread_" + dr[4].ToString()].Text = (missingsec) + " sec (" + (pr) + ")";
                                if (innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text != Config.getTrans("sensorlist", "", "Data Arriving"))
                                {
                                    if (missingsec > 0)
                                    {
                                        // Same scaling as the shownr pass: period 600 with 240
                                        // left gives 360 / 60 = 6, so a 30 px green overlay.
                                        r1 = Convert.ToInt32((totalSeconds - missingsec) / (totalSeconds / 10));
                                        if (r1 < 1) r1 = 1;
                                        if (r1 > 10) r1 = 10;
#pragma warning disable IDE0220 // Add explicit cast
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Visible = true;
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()].Visible = true;
                                        // This pass gets its frame images through Config.getImg
                                        // cast to Image rather than from Properties.Resources, so
                                        // that lookup must return an Image for these names.
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].BackgroundImage = (Image)Config.getImg("greenprogressframe");
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Refresh();
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()].Width = 5 * r1;
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalor_" + dr[4].ToString()].Visible = false;
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalrd_" + dr[4].ToString()].Visible = false;
                                        PictureBox pb = (PictureBox)innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()];
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = Config.getTrans("sensorlist", "", "Connected");
                                        if (resetalarmtxt != "") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + resetalarmtxt;
                                        if (dr[18] != DBNull.Value && dr[18].ToString() == "1") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + Config.getTrans("sensorlist", "", "Setup Pending");
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].ForeColor = gr;
                                        pb.BringToFront();
                                    }
                                    else if (missingsec == 0)
                                    {
                                        // Exactly on time, the full 50 px green bar is shown.
                                        r1 = 10;
#pragma warning disable IDE0220 // Add explicit cast
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Visible = true;
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()].Visible = true;
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].BackgroundImage = (Image)Config.getImg("greenprogressframe");
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Refresh();
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()].Width = 5 * r1;
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalor_" + dr[4].ToString()].Visible = false;
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalrd_" + dr[4].ToString()].Visible = false;
                                        PictureBox pb = (PictureBox)innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()];
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = Config.getTrans("sensorlist", "", "Connected");
                                        if (resetalarmtxt != "") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + resetalarmtxt;
                                        if (dr[18] != DBNull.Value && dr[18].ToString() == "1") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + Config.getTrans("sensorlist", "", "Setup Pending");
                                        innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].ForeColor = gr;
                                        pb.BringToFront();
                                    }
                                    else if (missingsec < 0)
                                    {
                                        if (dr[26].ToString().ToLower().Contains("alert"))
                                        {
                                            missingsec = -40;
                                        }
                                        // Negation again turns the negative seconds left into
                                        // positive seconds overdue, with alert rows fixed at 40.
                                        missingsec -= 2 * missingsec;
                                        if (missingsec <= 20)
                                        {

                                            // As in the shownr pass, both sides are equal
                                            // integers, so each lateness from 1 to 20 lands here;
                                            // in this pass it draws a full green bar.
                                            if ((missingsec / 2) == Convert.ToInt32(missingsec / 2))
                                            {
                                                // r1 of 10 gives the full 50 px width, and the
                                                // orange and red overlays are hidden.
                                                r1 = 10;
#pragma warning disable IDE0220 // Add explicit cast
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Visible = true;
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()].Visible = true;
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].BackgroundImage = (Image)Config.getImg("greenprogressframe");
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Refresh();
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()].Width = 5 * r1;
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalor_" + dr[4].ToString()].Visible = false;
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalrd_" + dr[4].ToString()].Visible = false;
                                                PictureBox pb = (PictureBox)innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()];
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = Config.getTrans("sensorlist", "", "Connected");
                                                if (resetalarmtxt != "") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + resetalarmtxt;
                                                if (dr[18] != DBNull.Value && dr[18].ToString() == "1") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + Config.getTrans("sensorlist", "", "Setup Pending");
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].ForeColor = gr;
                                                pb.BringToFront();
                                            }
                                        }
                                        else if (missingsec <= 30)
                                        {
                                            int localmissing = missingsec;
                                            do
                                            {
                                                localmissing -= 10;
                                            }
                                            while (localmissing > 10);
                                            // Lateness of 21 to 30 seconds also shows a full green
                                            // bar and "Connected" in this pass.
                                            r1 = 10;
#pragma warning disable IDE0220 // Add explicit cast
                                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Visible = true;
                                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()].Visible = true;
                                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].BackgroundImage = (Image)Config.getImg("greenprogressframe");
                                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Refresh();
                                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()].Width = 5 * r1;
                                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalor_" + dr[4].ToString()].Visible = false;
                                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalrd_" + dr[4].ToString()].Visible = false;
                                            PictureBox pb = (PictureBox)innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()];
                                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = Config.getTrans("sensorlist", "", "Connected");
                                            if (resetalarmtxt != "") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + resetalarmtxt;
                                            if (dr[18] != DBNull.Value && dr[18].ToString() == "1") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + Config.getTrans("sensorlist", "", "Setup Pending");
                                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].ForeColor = gr;
                                            pb.BringToFront();
                                        }
                                        else
                                        {
                                            // Past 30 seconds late, the same grace time in minutes
                                            // decides the state: 1 for alert rows, 30 for periods
                                            // over an hour, 15 otherwise.
                                            TimeSpan timespan = new TimeSpan();
                                            timespan = DateTime.Now.Subtract(localtime.AddSeconds(sampleperiod));
                                            missingreadingtime = 15;
                                            if (dr[26].ToString().ToLower().Contains("alert"))
                                            {
                                                missingreadingtime = 1;
                                            }
                                            else if (sampleperiod > 3600)
                                            {
                                                missingreadingtime = 30;
                                            }
                                            // Only past the grace time does this pass show the red
                                            // frame and a full red overlay on top.
                                            if (timespan.TotalMinutes > missingreadingtime)
                                            {
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()].Visible = true;
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalor_" + dr[4].ToString()].Visible = true;
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalrd_" + dr[4].ToString()].Visible = true;
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Visible = true;
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].BackgroundImage = (Image)Config.getImg("redprogressframe");
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Refresh();
#pragma warning disable IDE0220 // Add explicit cast
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalrd_" + dr[4].ToString()].Width = 50;
                                                ((PictureBox)innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalrd_" + dr[4].ToString()]).BringToFront();
                                                // The Not Connected text takes the same alarm and
                                                // Setup Pending lines as the other connect texts.
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = Config.getTrans("sensorlist", "", "Not Connected");
                                                if (resetalarmtxt != "") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + resetalarmtxt;
                                                if (dr[18] != DBNull.Value && dr[18].ToString() == "1") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + Config.getTrans("sensorlist", "", "Setup Pending");
                                                // Red text marks the Not Connected state.
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].ForeColor = Color.Red;
                                            }
                                            else
                                            {
#pragma warning disable IDE0220 // Add explicit cast
                                                // Within the grace time this pass shows a full green
                                                // bar and "Connected", not the waiting text used by
                                                // the shownr pass.
                                                r1 = 10;
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Visible = true;
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()].Visible = true;
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].BackgroundImage = (Image)Config.getImg("greenprogressframe");
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Refresh();
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()].Width = 5 * r1;
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalor_" + dr[4].ToString()].Visible = false;
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalrd_" + dr[4].ToString()].Visible = false;
                                                _ = (PictureBox)innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["nextreadbar_" + dr[4].ToString()].Controls["nextreadvalgr_" + dr[4].ToString()];
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = Config.getTrans("sensorlist", "", "Connected");
                                                if (resetalarmtxt != "") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + resetalarmtxt;
                                                // When column 18 is "1" the text becomes "Connected"
                                                // plus "Setup Pending", which drops any alarm or
                                                // error line added just before.
                                                if (dr[18] != DBNull.Value && dr[18].ToString() == "1") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = Config.getTrans("sensorlist", "", "Connected") + Environment.NewLine + Config.getTrans("sensorlist", "", "Setup Pending");
                                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].ForeColor = gr;

                                            }
                                        }
                                    }
                                }
                                // As in the shownr pass, the next row sets localtime again before
                                // using it.
                                localtime = DateTime.Now;
                            }
                    }
                }
                catch
                {
                }
            }
            else
            {
                    // The grid pass is not inside the try, so an exception here leaves the handler
                    // and the rest of the rows are not updated on this tick.
                    foreach (DataRow dr in ds.Tables[0].Rows)
                    {
                        // Only the error codes produce an extra line here; the resetalarm flag and
                        // column 26 are not consulted in this pass.
                        var resetalarmtxt = "";
                        if (Convert.ToByte(dr["errorcode"]) == 3)
                            resetalarmtxt = Config.getTrans("sensorlist", "", "Connect Probe");
                        else if (Convert.ToByte(dr["errorcode"]) == 2)
                            resetalarmtxt = Config.getTrans("sensorlist", "", "Reading Error");
                        else if (Convert.ToByte(dr["errorcode"]) == 4)
                            resetalarmtxt = Config.getTrans("sensorlist", "", "Waiting");
                        // Every row whose status is not "1" takes sensorsup values, as in the
                        // panel pass without shownr.
                        if (dr[18].ToString() != "1")
                        {
                            foreach (DataRow supdr in supds.Tables[0].Rows)
                            {
                                if (Convert.ToInt32(supdr[0]) == Convert.ToInt32(dr[0]))
                                {
                                    dr.BeginEdit();
                                    dr[6] = supdr[1];
                                    dr[17] = supdr[2];
                                    dr.EndEdit();
                                    break;
                                }
                            }
                        }
                        // When the label is empty, the time comes from column 7 instead of
                        // skipping the row. The direct cast requires that column to hold a
                        // DateTime, not DBNull.
                        lastread = (innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["lastread_" + dr[4].ToString()].Text);
                        if (lastread != "")
                        {
                            localtime = Convert.ToDateTime(lastread);
                        }
                        else
                        {
                            localtime = (DateTime)dr[7];
                        }
                        // Same arithmetic as the other passes: 60 × 10 gives 600 seconds, and a
                        // reading 6 minutes ago leaves 240.
                        sampleperiod = Convert.ToInt32(dr[6]) * Convert.ToInt32(dr[17]);
                        DateTime now = DateTime.Now;
                        TimeSpan ts = now.Subtract(localtime);
                        var missingsec = sampleperiod - Convert.ToInt32(ts.TotalSeconds);

                        // Counting down or exactly on time is simply "Connected" in green; no bar
                        // or countdown text is touched in this pass.
                        if (missingsec >= 0)
                        {
                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = Config.getTrans("sensorlist", "", "Connected");
                            if (resetalarmtxt != "") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + resetalarmtxt;
                            if (dr[18] != DBNull.Value && dr[18].ToString() == "1") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + Config.getTrans("sensorlist", "", "Setup Pending");
                            innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].ForeColor = gr;
                        }
                        else if (missingsec < 0)
                        {
                            // Negation gives the positive seconds overdue; there is no alert
                            // override in this pass.
                            missingsec -= 2 * missingsec;
                            if (missingsec <= 20)
                            {

                                // Both sides are equal integers, so each lateness from 1 to 20
                                // keeps the "Connected" text. The foreground colour is not set
                                // here and stays as the last tick left it.
                                if ((missingsec / 2) == Convert.ToInt32(missingsec / 2))
                                {
                                    innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = Config.getTrans("sensorlist", "", "Connected");
                                    if (resetalarmtxt != "") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + resetalarmtxt;
                                    if (dr[18] != DBNull.Value && dr[18].ToString() == "1") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + Config.getTrans("sensorlist", "", "Setup Pending");
                                }
                            }
                            else if (missingsec <= 30)
                            {
                                // The loop result is not used for display; rows 21 to 30 seconds
                                // late also keep "Connected".
                                int localmissing = missingsec;
                                do
                                {
                                    localmissing -= 10;
                                }
                                while (localmissing > 10);
                                innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = Config.getTrans("sensorlist", "", "Connected");
                                if (resetalarmtxt != "") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + resetalarmtxt;
                                if (dr[18] != DBNull.Value && dr[18].ToString() == "1") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + Config.getTrans("sensorlist", "", "Setup Pending");
                            }
                            else
                            {
                                // Past 30 seconds late, the threshold is 15 minutes, or 30 for
                                // periods over an hour. This pass has no 1-minute alert case.
                                TimeSpan timespan = new TimeSpan();
                                timespan = DateTime.Now.Subtract(localtime.AddSeconds(sampleperiod));
                                missingreadingtime = 15;
                                if (sampleperiod > 3600)
                                {
                                    missingreadingtime = 30;
                                }
                                if (timespan.TotalMinutes > missingreadingtime)
                                {
                                    // The text changes to Not Connected, but the colour is not set
                                    // in this branch, so it keeps whatever colour it had before.
                                    innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = Config.getTrans("sensorlist", "", "Not Connected");
                                    if (resetalarmtxt != "") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + resetalarmtxt;
                                    if (dr[18] != DBNull.Value && dr[18].ToString() == "1") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + Config.getTrans("sensorlist", "", "Setup Pending");
                                }
                                else
                                {
                                    // Within the grace time the row shows the waiting text; when
                                    // column 18 is "1" that text, with any error line, is replaced
                                    // by "Waiting" plus "Setup Pending".
                                    innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = Config.getTrans("sensorlist", "", "Waiting For") + Environment.NewLine + Config.getTrans("sensorlist", "", "Device");
                                    if (resetalarmtxt != "") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text + Environment.NewLine + resetalarmtxt;
                                    if (dr[18] != DBNull.Value && dr[18].ToString() == "1") innerPanel.Controls["sensor_" + dr[4].ToString()].Controls["connect_" + dr[4].ToString()].Text = Config.getTrans("sensorlist", "", "Waiting") + Environment.NewLine + Config.getTrans("sensorlist", "", "Setup Pending");
                                }
                            }
                        }
                    }
            }
        }
    }
}
