/*
 * Runs the sensor list form's timer and click handlers. delsensortimer_Tick deletes the sensor
 * whose id is in globalclass.delsensorid: it calls deleteData, archives it under the user's
 * Personal folder and, if archiveDelData is set, copies it to archiveDelPath. It then removes the
 * sensor's rows from sensors, sensorsup and oldsensors and closes the gap it leaves in the so sort
 * order. resetTimer_Tick reloads the list, sizes the custom scrollbar and starts readtimer.
 * button1 and timer1 set the shared restartlisten flag and poll until it clears, and pictureBox1
 * opens a properties dialog for exactly one selected sensor.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data.OleDb;

namespace WiFi_TH
{
    public partial class sensorlist : Form
    {
        private void delsensortimer_Tick(object sender, EventArgs e)
        {
            // The timer is turned off first so each enabling runs the deletion once, and a tick
            // queued while a message box is pumping messages cannot start it again.
            delsensortimer.Enabled = false;

            // A value of zero or less means no deletion is pending, so control skips straight to
            // clearing the id and calling deletesensor.
            if (globalclass.delsensorid > 0)
            {
                // If deleteData or archiveIt returns false, no rows are deleted, but the id is
                // still cleared and deletesensor still runs at the end.
                if (globalclass.deleteData((int)globalclass.delsensorid))
                {
                    // The archive folder is the user's Personal (Documents) folder joined with
                    // Config.softwarename.
                    string filepath = System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), Config.softwarename);

                    if (globalclass.archiveIt(filepath, (int)globalclass.delsensorid))
                    {
                        // Both branches run the same select, delete and renumber steps; this
                        // branch first copies the archive to archiveDelPath and stops if that copy
                        // fails.
                        if (archiveDelData)
                        {
                            if (!globalclass.archiveToFolder(filepath, archiveDelPath, (int)globalclass.delsensorid))
                            {
                                MessageBox.Show(Config.getTrans("msgbox", "", "Error archiving data, please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Archiving"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                // This return leaves globalclass.delsensorid set and skips
                                // deletesensor.
                                return;
                            }


                            // The sensor's so value is read before its row is deleted, because the
                            // renumbering below needs it after the row is gone.
                            int sortno = 0;
                            OleDbCommand oleDbCommand = new OleDbCommand("SELECT so from sensors where sensorid = " + globalclass.delsensorid.ToString(), globalclass.dbconn);

                            // If no row matches, ExecuteScalar returns null rather than DBNull,
                            // which passes this test, and Convert.ToInt32(null) gives 0, so sortno
                            // stays 0.
                            if (oleDbCommand.ExecuteScalar() != DBNull.Value)
                            {
                                sortno = Convert.ToInt32(oleDbCommand.ExecuteScalar());
                            }

                            //1st delete sensors
                            oleDbCommand = new OleDbCommand("DELETE from sensors where sensorid = " + globalclass.delsensorid.ToString(), globalclass.dbconn);

                            // The deletes run in order: sensors, then sensorsup, then oldsensors.
                            // A failure shows a warning, clears the id and returns without
                            // deletesensor, and deletes that already ran stay done.
                            try
                            {
                                oleDbCommand.ExecuteNonQuery();
                            }
                            catch
                            {
                                MessageBox.Show(Config.getTrans("msgbox", "", "Error deleting") + " " + Config.sensorname + ", " + Config.getTrans("msgbox", "", "please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Deleting"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                globalclass.delsensorid = 0;
                                return;
                            }

                            //then delete sensorsup
                            oleDbCommand = new OleDbCommand("DELETE from sensorsup where sensorid = " + globalclass.delsensorid.ToString(), globalclass.dbconn);

                            try
                            {
                                oleDbCommand.ExecuteNonQuery();
                            }
                            catch
                            {
                                MessageBox.Show(Config.getTrans("msgbox", "", "Error deleting") + " " + Config.sensorname + ", " + Config.getTrans("msgbox", "", "please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Deleting"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                globalclass.delsensorid = 0;
                                return;
                            }

                            //then delete oldsensors
                            oleDbCommand = new OleDbCommand("DELETE from oldsensors where sensorid = " + globalclass.delsensorid.ToString(), globalclass.dbconn);

                            try
                            {
                                oleDbCommand.ExecuteNonQuery();
                            }
                            catch
                            {
                                MessageBox.Show(Config.getTrans("msgbox", "", "Error deleting") + " " + Config.sensorname + ", " + Config.getTrans("msgbox", "", "please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Deleting"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                globalclass.delsensorid = 0;
                                return;
                            }

                            // recreateData is set only once all three deletes have succeeded.
                            globalclass.recreateData = true;

                            //amend so numbers
                            oleDbCommand = new OleDbCommand("UPDATE sensors set so = so - 1 where so > " + sortno.ToString(), globalclass.dbconn);

                            // Every sensor placed after the deleted one moves up a place, so the
                            // order has no gap: if the deleted sensor had so 3, rows with so 4 and
                            // 5 become 3 and 4. If sortno stayed 0, every row with so above 0 is
                            // decremented.
                            oleDbCommand.ExecuteNonQuery();
                            oleDbCommand.Dispose();

                        }

                        else //delete data - do not archive
                        {
                            // Same sequence as the archive branch, except nothing is copied to
                            // archiveDelPath.
                            int sortno = 0;
                            OleDbCommand oleDbCommand = new OleDbCommand("SELECT so from sensors where sensorid = " + globalclass.delsensorid.ToString(), globalclass.dbconn);

                            if (oleDbCommand.ExecuteScalar() != DBNull.Value)
                            {
                                sortno = Convert.ToInt32(oleDbCommand.ExecuteScalar());
                            }

                            //1st delete sensors
                            oleDbCommand = new OleDbCommand("DELETE from sensors where sensorid = " + globalclass.delsensorid.ToString(), globalclass.dbconn);

                            try
                            {
                                oleDbCommand.ExecuteNonQuery();
                            }
                            catch
                            {
                                MessageBox.Show(Config.getTrans("msgbox", "", "Error deleting") + " " + Config.sensorname + ", " + Config.getTrans("msgbox", "", "please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Deleting"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                globalclass.delsensorid = 0;
                                return;
                            }

                            //then delete sensorsup
                            oleDbCommand = new OleDbCommand("DELETE from sensorsup where sensorid = " + globalclass.delsensorid.ToString(), globalclass.dbconn);

                            try
                            {
                                oleDbCommand.ExecuteNonQuery();
                            }
                            catch
                            {
                                MessageBox.Show(Config.getTrans("msgbox", "", "Error deleting") + " " + Config.sensorname + ", " + Config.getTrans("msgbox", "", "please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Deleting"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                globalclass.delsensorid = 0;
                                return;
                            }

                            //then delete oldsensors
                            oleDbCommand = new OleDbCommand("DELETE from oldsensors where sensorid = " + globalclass.delsensorid.ToString(), globalclass.dbconn);

                            try
                            {
                                oleDbCommand.ExecuteNonQuery();
                            }
                            catch
                            {
                                MessageBox.Show(Config.getTrans("msgbox", "", "Error deleting") + " " + Config.sensorname + ", " + Config.getTrans("msgbox", "", "please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Deleting"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                globalclass.delsensorid = 0;
                                return;
                            }

                            globalclass.recreateData = true;

                            //amend so numbers
                            oleDbCommand = new OleDbCommand("UPDATE sensors set so = so - 1 where so > " + sortno.ToString(), globalclass.dbconn);
                            oleDbCommand.ExecuteNonQuery();
                            oleDbCommand.Dispose();
                        }
                    }
                }
            }

            // Reached when nothing was pending, when deleteData or archiveIt returned false, or
            // after a full deletion. The id is cleared before deletesensor runs.
            globalclass.delsensorid = 0;
            deletesensor();
        }

        private void resetTimer_Tick(object sender, EventArgs e)
        {
            // Used as a one-shot timer: disabled at once so the list is rebuilt a single time per
            // enabling.
            resetTimer.Enabled = false;

            // The scrollbar, counters and readtimer are touched only when populatesensors(0)
            // reports success.
            if (populatesensors(0))
            {
                customScrollbar1.Minimum = 0;
                // The scroll range is the full scrollable height of innerPanel's content, not just
                // its visible height.
                customScrollbar1.Maximum = innerPanel.DisplayRectangle.Height;
                // Integer division, then the panel height is added: with Maximum 1200, scrollbar
                // Height 300 and innerPanel Height 300, LargeChange is 4 + 300 = 304.
                customScrollbar1.LargeChange = customScrollbar1.Maximum / customScrollbar1.Height + innerPanel.Height;
                customScrollbar1.SmallChange = 15;

                // AutoScrollPosition.Y is negative when the panel is scrolled down, so Math.Abs
                // turns it into the positive offset the scrollbar expects.
                customScrollbar1.Value = Math.Abs(innerPanel.AutoScrollPosition.Y);

                // gotdata is reset and norows is taken from the freshly loaded first table before
                // readtimer starts, so the read cycle begins from the new data.
                gotdata = false;

                norows = ds.Tables[0].Rows.Count;

                readtimer.Enabled = true;
            }

        }

      

        private void button1_Click(object sender, EventArgs e)
        {
            // This only raises a request flag; the button stays disabled until timer1 sees the
            // flag cleared elsewhere.
            globalclass.restartlisten = true;
            button1.Enabled = false;
            timer1.Enabled = true;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // timer1 keeps ticking until restartlisten is false, then re-enables button1 and stops
            // itself.
            if (!globalclass.restartlisten)
            {
                button1.Enabled = true;
                timer1.Enabled = false;
            }

        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            short noselected = 0;
            int selsensorno = 0;

            // Nonzero entries in selectsensor are selected sensor numbers. The loop counts them
            // and keeps the last one found.
            for (int x = 0; x < selectsensor.Length; x++)
            {
                if (selectsensor[x] != 0)
                {
                    selsensorno = selectsensor[x];
                    noselected++;
                }
            }

            // Properties are shown only when exactly one sensor is selected; otherwise one of two
            // warnings explains why.
            if (noselected == 1)
            {
                // The selected sensor number is mapped to its sensorid, which is the key the
                // properties dialog takes.
                OleDbCommand oleDbCommand = new OleDbCommand("SELECT sensorid from sensors where sensorno = " + selsensorno.ToString(), globalclass.dbconn);

                if (oleDbCommand.ExecuteScalar() != DBNull.Value)
                {
                    int newvalu = Convert.ToInt32(oleDbCommand.ExecuteScalar());

                    oleDbCommand.Dispose();

                    // The dialog is shown modally and disposed after it closes, because a form
                    // shown with ShowDialog is not disposed when closed.
                    moreinfo showper = new moreinfo(newvalu);

                    showper.ShowDialog();

                    showper.Dispose();
                }
            }

            else if ( noselected >1)
            {

                MessageBox.Show(Config.getTrans("msgbox", "", "To display") + " " + Config.sensorname + " " + Config.getTrans("msgbox", "", "properties please select a single") + " " + Config.sensorname, Config.getTrans("msgboxlabel", "", "Unable to show properties"), MessageBoxButtons.OK, MessageBoxIcon.Warning);

            }
            else
            {
                MessageBox.Show(Config.getTrans("msgbox", "", "You have not selected a") + " " + Config.sensorname + " "  + Config.getTrans("msgbox", "", "to display properties"), Config.getTrans("msgboxlabel", "", "Unable to show properties"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Designer-created components are disposed only on an explicit dispose, not from a
        /// finalizer, and the base Form then releases its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
