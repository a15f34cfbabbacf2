/*
 * Runs a serial conversation with a connected sensor and then records that sensor in the OLE DB
 * database, returning true only when the database row and its data store were both written. With
 * retry "1" it starts by reading the device identifier with #MR; otherwise it first sends
 * paramstring with #SC, reads a #GT reply and sends part of it back in #ST, applies probe and
 * alarm commands for certain sensor types and sends #SK before reaching #MR. Every step writes one
 * command, then spins DoEvents until the form field checkit reaches a target value, and the exact
 * value reached picks the next branch. A value of 100 leads to an #AK exchange whose 101 reply
 * restarts the sequence. Settings are read from, and the device identifier and flags written to,
 * the shared globalclass members.
 */
using System;
using System.Windows.Forms;
using CustomControls;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Management;
using System.Drawing.Drawing2D;
using System.IO.Ports;
using System.Data.OleDb;

namespace WiFi_TH
{
    public partial class serialportform : Form
    {

        /// <summary>
        /// Returns goodsave, which starts false and becomes true only on paths that finish the
        /// database and data steps. Any exception anywhere in the body, whether from the serial
        /// port, the database or string handling, ends in false through the outer catch. retry is
        /// compared with the exact string "1", so null or any other text takes the full path.
        /// paramstring is used only in the #SC command of the full path and is sent as given, with
        /// no checks.
        /// </summary>
        public Boolean runFinalSave(string retry, string paramstring)
        {
            // readingval is the text control whose contents are parsed after each wait as the
            // device reply, so it is emptied before the first command to keep an earlier reply
            // from being read as this one.
            readingval.Text = "";
            // whatdoin is a form field; it is set to 5 here, before any serial write, and is not
            // changed again in this method.
            whatdoin = 5;

            // retrycount counts failed #TC rounds. The retry path allows up to three resends
            // through its do-while condition, while the full path stops after its first failed
            // round.
            int retrycount = 0;

            // goodsave is the return value; every failure branch sets it false or leaves it false,
            // so a path that ends without a successful database and data step returns false.
            Boolean goodsave = false;
            // otpo holds the sensorid of a newly inserted row. Each insert branch first sets it to
            // -1, so a failed insert leaves -1 for the sensorsup DELETE that follows.
            int otpo;


            try
            {

                // The retry path skips #SC, #GT, #ST, the sensor-type commands and #SK, and goes
                // straight to reading the identifier, syncing the time and saving to the database.
                if (retry == "1")
                {
        // retryit labels the start of the retry path. goto retryit after a successful #AK reply
        // re-enters the loop below, the same restart that continue gives from the outer branches,
        // and the loop body runs again from #MR.
        retryit:
                    while (true)
                    {
                        // checkit is set to 3 here because the #MR wait below needs it to climb
                        // from 3 to 5; as a result the check just under it holds on every pass of
                        // this loop.
                        checkit = 3;

                        readingval.Text = "";
                        if (checkit == 3)
                        {
                            {
                                readingval.Text = "";
                                // #MR is the first command on this path; its reply is later cut
                                // out of readingval.Text. SerialPort.WriteLine adds the port's own
                                // NewLine after the text, so each command goes out with
                                // Environment.NewLine followed by that NewLine.
                                serialPort1.WriteLine("#MR" + Environment.NewLine);
                                retryval = 0;
                                // Every wait in this method follows the same order: clear
                                // readingval, write the command, zero retryval, enable checktimer,
                                // spin DoEvents until checkit reaches the target or more, then
                                // disable checktimer. checkit is not changed inside the loop, so
                                // it has to be raised outside this method while DoEvents pumps
                                // messages; the loop has no time limit of its own.
                                checktimer.Enabled = true;
                                while (checkit < 5)
                                {
                                    System.Windows.Forms.Application.DoEvents();
                                }
                                // checktimer is switched off as soon as each wait ends and is
                                // enabled again only for the next wait, so it runs only while a
                                // reply is awaited.
                                checktimer.Enabled = false;
                                // Only exactly 5 counts as a good #MR reply. 100 goes to the #AK
                                // branch at the matching else-if, and any other value at or above
                                // 5 ends the attempt with goodsave false.
                                if (checkit == 5)
                                {
                                    // The reply is cut from the first #MR:1 onward, the #MR:1:
                                    // prefix is removed and spaces and line breaks are trimmed.
                                    // Example: readingval holding "x #MR:1:ABC" followed by a line
                                    // break becomes "ABC". If #MR:1 is absent, IndexOf returns -1
                                    // and Substring(-1) throws, so the call returns false through
                                    // the outer catch.
                                    readingval.Text = readingval.Text.Substring(readingval.Text.IndexOf("#MR:1")).Replace("#MR:1:", "").Trim();
                                    // macaddress and testmacaddress both get the parsed reply;
                                    // macaddress then keys every sensors and sensorsup query
                                    // below.
                                    globalclass.macaddress = readingval.Text;

                                    globalclass.testmacaddress = globalclass.macaddress;

                                    // otp becomes the sensorno for the row: the stored value for a
                                    // known device, otherwise one more than the largest in the
                                    // table. alreadythere records which case applied and later
                                    // chooses UPDATE or INSERT.
                                    int otp = 0;
                                    Boolean alreadythere = false;

                                    // A count query decides whether a row with this macaddress
                                    // exists. If several rows match, the sensorno query returns
                                    // the first row's value, since ExecuteScalar reads only the
                                    // first column of the first row.
                                    OleDbCommand oCmd = new OleDbCommand("SELECT count(*) from sensors where macaddress = ?", globalclass.dbconn);
                                    oCmd.Parameters.AddWithValue("?", globalclass.macaddress.ToString());
                                    if (Convert.ToInt32(oCmd.ExecuteScalar()) > 0)
                                    {
                                        oCmd = new OleDbCommand("SELECT sensorno from sensors where macaddress = ?", globalclass.dbconn);
                                        oCmd.Parameters.AddWithValue("?", globalclass.macaddress.ToString());
                                        otp = Convert.ToInt32(oCmd.ExecuteScalar());
                                        alreadythere = true;
                                    }
                                    else
                                    {

                                        // max() over an empty table yields DBNull, which
                                        // Convert.ToInt32 rejects with InvalidCastException, so
                                        // that case falls back to 0 before adding 1. Example: a
                                        // largest sensorno of 7 gives otp 8; an empty table gives
                                        // 1. The query is run a second time to read the value once
                                        // it is known not to be DBNull.
                                        oCmd = new OleDbCommand("SELECT max(sensorno) from sensors", globalclass.dbconn);
                                        if (oCmd.ExecuteScalar() != DBNull.Value)
                                        {
                                            otp = Convert.ToInt32(oCmd.ExecuteScalar());
                                        }
                                        else
                                        {
                                            otp = 0;
                                        }
                                        otp = otp + 1;
                                    }

                                    oCmd.Dispose();

                                    // nowseconds is the count of whole seconds between the 1970
                                    // start value and now. Example: a clock one day after that
                                    // start gives 86400 and the command #TS=86400. Convert.ToInt32
                                    // throws once the count no longer fits in an int, and the
                                    // outer catch then returns false.
                                    DateTime start = new DateTime(1970, 1, 1, 0, 0, 0);
                                    TimeSpan diff = DateTime.Now.Subtract(start);
                                    int nowseconds = Convert.ToInt32(diff.TotalSeconds);

                                    readingval.Text = "";
                                    // #TS carries that count as decimal text. The wait then needs
                                    // checkit to move from the 5 left by #MR to at least 7.
                                    serialPort1.WriteLine("#TS=" + nowseconds.ToString() + Environment.NewLine);
                                    retryval = 0;
                                    checktimer.Enabled = true;
                                    while (checkit < 7)
                                    {
                                        System.Windows.Forms.Application.DoEvents();
                                    }
                                    checktimer.Enabled = false;
                                    // Exactly 7 leads into the #TC loop; 100 goes to the #AK
                                    // branch at the matching else-if, and any other value ends
                                    // with goodsave false.
                                    if (checkit == 7)
                                    {
                                        // Trace of the limit: retrycount starts at 0, and each
                                        // unexpected #TC result adds 1 and continues, which tests
                                        // retrycount < 3. After the first and second failures the
                                        // test passes and #TC is sent again. After the third,
                                        // retrycount is 3, the do-while ends and the outer break
                                        // returns false. #TC therefore goes out at most four times
                                        // per pass.
                                        do
                                        {
                                            readingval.Text = "";
                                            serialPort1.WriteLine("#TC" + Environment.NewLine);
                                            retryval = 0;
                                            checktimer.Enabled = true;
                                            while (checkit < 9)
                                            {
                                                System.Windows.Forms.Application.DoEvents();
                                            }
                                            checktimer.Enabled = false;
                                            // checkit 9 is changed to 11, and only 11 reaches the
                                            // database work after this if-chain, because the 100
                                            // branch and the else branch both leave through break
                                            // or continue.
                                            if (checkit == 9)
                                            {
                                                checkit = 11;
                                            }
                                            else if (checkit == 100)
                                            {
                                                // checkit 100 is the failure value here. The port is
                                                // reopened if closed because SerialPort.WriteLine
                                                // throws InvalidOperationException on a closed port,
                                                // which the outer catch would turn into false.
                                                if (serialPort1.IsOpen == false)
                                                {
                                                    serialPort1.Open();
                                                }

                                                // #AK is followed by a wait from 100 to at least 101
                                                // with a 500 ms timer interval. The interval is not
                                                // set back afterwards, so any later waits in the
                                                // same call use 500 ms.
                                                serialPort1.WriteLine("#AK" + Environment.NewLine);
                                                retryval = 0;
                                                readingval.Text = "";
                                                checktimer.Interval = 500;
                                                checktimer.Enabled = true;
                                                while (checkit < 101)
                                                {
                                                    System.Windows.Forms.Application.DoEvents();
                                                }
                                                checktimer.Enabled = false;
                                                // A reply that takes checkit to exactly 101 restarts
                                                // the retry path from #MR. retrycount is not reset
                                                // by the jump, so earlier failed #TC rounds still
                                                // count against the limit. Any other value leaves
                                                // the do-while with goodsave false.
                                                if (checkit == 101)
                                                {
                                                    goto retryit;
                                                }
                                                goodsave = false;
                                                break;
                                            }
                                            else
                                            {
                                                // Any value at or above 9 other than 9 and 100
                                                // counts as a failed round. checkit is put back to 7
                                                // so the next #TC wait can again climb to 9, and
                                                // continue goes to the do-while test.
                                                retrycount = retrycount + 1;
                                                checkit = 7;
                                                continue;
                                            }
                                            if (checkit == 11)
                                            {
                                                // A known device keeps its sensorno. Its sensorid is
                                                // read again so its data store can be rebuilt before
                                                // the sensors row is updated.
                                                if (alreadythere == true)
                                                {
                                                    oCmd = new OleDbCommand("SELECT sensorid from sensors where macaddress = ?", globalclass.dbconn);
                                                    oCmd.Parameters.AddWithValue("?", globalclass.macaddress.ToString());
                                                    // A DBNull sensorid skips the data rebuild and
                                                    // leaves goodsave false, but the UPDATE and DELETE
                                                    // below still run for the macaddress.
                                                    if (oCmd.ExecuteScalar() != DBNull.Value)
                                                    {
                                                        // goodsave is set true before the data step, and
                                                        // whichever data call fails sets it back to false.
                                                        // The command is disposed here and replaced by the
                                                        // UPDATE below.
                                                        int otpo2 = Convert.ToInt32(oCmd.ExecuteScalar());
                                                        oCmd.Dispose();
                                                        goodsave = true;

                                                        // With useSQL, replaceSQLdata runs for the existing
                                                        // id and, only when it reports success,
                                                        // deleteAllData runs for the same id and
                                                        // recreateData is raised. Without useSQL, createCSV
                                                        // is called for that id and a false result shows
                                                        // sensorDebug after the error text.
                                                        if (globalclass.useSQL)
                                                        {
                                                            if (sqlBits.replaceSQLdata(otpo2, true) == false)
                                                            {
                                                                System.Windows.Forms.MessageBox.Show(Config.getTrans("msgbox", "", "Error creating SQL data file"));
                                                                goodsave = false;
                                                            }
                                                            else
                                                            {
                                                                sqlBits.deleteAllData(otpo2);
                                                                globalclass.recreateData = true;
                                                            }
                                                        }
                                                        else if (globalclass.createCSV(otpo2, false, true, true, false) == false)
                                                        {
                                                            System.Windows.Forms.MessageBox.Show(Config.getTrans("msgbox", "", "Error creating data file") + globalclass.sensorDebug);
                                                            goodsave = false;
                                                        }

                                                    }


                                                    // OLE DB binds each ? by position and ignores
                                                    // parameter names, so the AddWithValue calls below
                                                    // must keep the order sensorname, ipaddress, ssid,
                                                    // sensortype, firmwareversion, adaptorname,
                                                    // fullsensorfv, macaddress. Numeric settings are
                                                    // concatenated into the text; the temperature limits
                                                    // and all four labels have commas replaced by dots
                                                    // so a comma-decimal culture still yields a valid
                                                    // literal, e.g. 2,5 becomes 2.5. The humidmin_label
                                                    // and humidmax_label columns take tempmin2_label and
                                                    // tempmax2_label, and updated is reset to 0.
                                                    oCmd = new OleDbCommand("UPDATE sensors set sensorname = ?, tempunit = " + globalclass.tempunit.ToString() + ", ipaddress = ?, dateadded = now(), sampleperiod = " + globalclass.sampleperiod.ToString() + ", oldsampleperiod = " + globalclass.sampleperiod.ToString() + ", nosamples = " + globalclass.nosamples.ToString() + ", tempminalarm = " + globalclass.tempminalarm.ToString() + ", tempmin = " + globalclass.tempmin.ToString().Replace(",", ".") + ", tempmaxalarm = " + globalclass.tempmaxalarm.ToString() + ", tempmax = " + globalclass.tempmax.ToString().Replace(",", ".") + ", humidminalarm = " + globalclass.humidminalarm.ToString() + ", humidmin = " + globalclass.humidmin.ToString() + ", humidmaxalarm = " + globalclass.humidmaxalarm.ToString() + ", humidmax = " + globalclass.humidmax.ToString() + ", tempalarmhold = " + globalclass.tempalarmhold.ToString() + ", humidalarmhold = " + globalclass.humidalarmhold.ToString() + ", updated = 0, ssid = ?, sensortype = ?, firmwareversion = ?, probetype = " + globalclass.probetype.ToString() + ", alarmdelay = " + globalclass.alarmdelay.ToString() + ", audit = " + globalclass.audit.ToString() + ", adaptorname = ?, tempmin_label = " + globalclass.tempmin_label.ToString().Replace(",", ".") + ", tempmax_label = " + globalclass.tempmax_label.ToString().Replace(",", ".") + ", humidmin_label = " + globalclass.tempmin2_label.ToString().Replace(",", ".") + ", humidmax_label = " + globalclass.tempmax2_label.ToString().Replace(",", ".") + ", maxnoprobes = " + globalclass.noprobes.ToString() + ", fullsensorfv = ? where macaddress = ?", globalclass.dbconn);
                                                    oCmd.Parameters.AddWithValue("?", globalclass.sensorname);
                                                    // sensorip, sensortype and sensorfv fall back to
                                                    // empty text when null; sensorname, ssid and
                                                    // networkadaptor are passed as they are.
                                                    oCmd.Parameters.AddWithValue("?", globalclass.sensorip ?? "");
                                                    oCmd.Parameters.AddWithValue("?", globalclass.ssid);
                                                    oCmd.Parameters.AddWithValue("?", globalclass.sensortype ?? "");
                                                    oCmd.Parameters.AddWithValue("?", globalclass.sensorfv ?? "");
                                                    oCmd.Parameters.AddWithValue("?", globalclass.networkadaptor);
                                                    oCmd.Parameters.AddWithValue("?", globalclass.fullsensorfv.ToString());
                                                    oCmd.Parameters.AddWithValue("?", globalclass.macaddress.ToString());

                                                    // An UPDATE failure is shown with the exception text
                                                    // and clears goodsave, but the method still goes on
                                                    // to the sensorsup DELETE.
                                                    try
                                                    {
                                                        oCmd.ExecuteNonQuery();
                                                    }
                                                    catch (Exception xe)
                                                    {
                                                        System.Windows.Forms.MessageBox.Show(Config.getTrans("msgbox", "", "Error saving to data") + Environment.NewLine + Environment.NewLine + xe.Message.ToString());
                                                        goodsave = false;
                                                    }

                                                    // Rows for this macaddress are removed from
                                                    // sensorsup after the update; a failure here is
                                                    // shown and also clears goodsave.
                                                    oCmd = new OleDbCommand("DELETE from sensorsup where macaddress = ?", globalclass.dbconn);
                                                    oCmd.Parameters.AddWithValue("?", globalclass.macaddress.ToString());
                                                    try
                                                    {
                                                        oCmd.ExecuteNonQuery();
                                                    }
                                                    catch (Exception xe1)
                                                    {
                                                        System.Windows.Forms.MessageBox.Show(Config.getTrans("msgbox", "", "Error saving to data") + Environment.NewLine + Environment.NewLine + xe1.Message.ToString());
                                                        goodsave = false;
                                                    }
                                                }
                                                else
                                                {
                                                    // so for a new row is one more than the largest so
                                                    // in the table, or 1 when the table is empty,
                                                    // following the same DBNull rule as sensorno; e.g. a
                                                    // largest so of 4 gives 5.
                                                    int otpso = 0;
                                                    oCmd = new OleDbCommand("SELECT max(so) from sensors", globalclass.dbconn);
                                                    if (oCmd.ExecuteScalar() != DBNull.Value)
                                                    {
                                                        otpso = Convert.ToInt32(oCmd.ExecuteScalar()) + 1;
                                                    }
                                                    else
                                                    {
                                                        otpso = 1;
                                                    }

                                                    // failedinsertp tracks both the INSERT and the
                                                    // sensorid read-back, so one flag decides whether
                                                    // the data store is created.
                                                    otpo = -1;
                                                    Boolean failedinsertp = false;

                                                    // The VALUES list mixes concatenated numbers with
                                                    // eight ? markers, in the order macaddress,
                                                    // sensorname, ipaddress, ssid, sensortype,
                                                    // firmwareversion, adaptorname, fullsensorfv, which
                                                    // the AddWithValue calls below must follow. sensorno
                                                    // is otp, updated is 0, oldsampleperiod repeats
                                                    // sampleperiod and dateadded comes from the
                                                    // database's now().
                                                    oCmd = new OleDbCommand("INSERT INTO sensors(sensorno,macaddress,sensorname,tempunit,ipaddress,dateadded,sampleperiod,oldsampleperiod,nosamples,tempminalarm,tempmin,tempmaxalarm,tempmax,humidminalarm,humidmin,humidmaxalarm,humidmax,tempalarmhold,humidalarmhold,updated,so,ssid,sensortype,firmwareversion,probetype,alarmdelay,audit,adaptorname,tempmin_label,tempmax_label,humidmin_label,humidmax_label,maxnoprobes,fullsensorfv) VALUES (" + otp.ToString() + ",?,?," + globalclass.tempunit.ToString() + ",?,now()," + globalclass.sampleperiod.ToString() + "," + globalclass.sampleperiod.ToString() + "," + globalclass.nosamples.ToString() + "," + globalclass.tempminalarm.ToString() + "," + globalclass.tempmin.ToString().Replace(",", ".") + "," + globalclass.tempmaxalarm.ToString() + "," + globalclass.tempmax.ToString().Replace(",", ".") + "," + globalclass.humidminalarm.ToString() + "," + globalclass.humidmin.ToString() + "," + globalclass.humidmaxalarm.ToString() + "," + globalclass.humidmax.ToString() + "," + globalclass.tempalarmhold.ToString() + "," + globalclass.humidalarmhold.ToString() + ",0," + otpso.ToString() + ",?,?,?," + globalclass.probetype.ToString() + "," + globalclass.alarmdelay.ToString() + "," + globalclass.audit.ToString() + ",?," + globalclass.tempmin_label.ToString().Replace(",", ".") + "," + globalclass.tempmax_label.ToString().Replace(",", ".") + "," + globalclass.tempmin2_label.ToString().Replace(",", ".") + "," + globalclass.tempmax2_label.ToString().Replace(",", ".") + "," + globalclass.noprobes.ToString() + ",?)", globalclass.dbconn);
                                                    oCmd.Parameters.AddWithValue("?", globalclass.macaddress.ToString());
                                                    oCmd.Parameters.AddWithValue("?", globalclass.sensorname);
                                                    // Unlike the UPDATE, sensorip goes through
                                                    // ToString() here, so a null sensorip throws
                                                    // NullReferenceException and the call returns false
                                                    // through the outer catch.
                                                    oCmd.Parameters.AddWithValue("?", globalclass.sensorip.ToString());
                                                    oCmd.Parameters.AddWithValue("?", globalclass.ssid);
                                                    oCmd.Parameters.AddWithValue("?", globalclass.sensortype ?? "");
                                                    oCmd.Parameters.AddWithValue("?", globalclass.sensorfv ?? "");
                                                    oCmd.Parameters.AddWithValue("?", globalclass.networkadaptor);
                                                    oCmd.Parameters.AddWithValue("?", globalclass.fullsensorfv.ToString());

                                                    // An INSERT failure is not shown at once; its
                                                    // message is kept in the form field debug and shown
                                                    // in the combined message further down.
                                                    try
                                                    {
                                                        oCmd.ExecuteNonQuery();
                                                    }
                                                    catch (Exception xe)
                                                    {
                                                        debug = xe.Message.ToString();
                                                        failedinsertp = true;
                                                    }

                                                    if (failedinsertp == false)
                                                    {

                                                        // The new sensorid is read back as the largest
                                                        // sensorid among rows with this macaddress. A
                                                        // failing read, including a DBNull result that
                                                        // Convert.ToInt32 rejects, sets failedinsertp.
                                                        oCmd = new OleDbCommand("SELECT max(sensorid) from sensors where macaddress = ?", globalclass.dbconn);
                                                        oCmd.Parameters.AddWithValue("?", globalclass.macaddress.ToString());
                                                        try
                                                        {
                                                            otpo = Convert.ToInt32(oCmd.ExecuteScalar());
                                                        }
                                                        catch
                                                        {
                                                            failedinsertp = true;
                                                        }

                                                        if (failedinsertp == false)
                                                        {

                                                            // save current data:


                                                            if (globalclass.useSQL)
                                                            {
                                                                // With useSQL, createSQLData builds the store for
                                                                // the new id, and success sets both recreateData and
                                                                // goodsave. On failure a message is shown and
                                                                // goodsave stays false.
                                                                if (sqlBits.createSQLData(otpo, true) == false)
                                                                {
                                                                    System.Windows.Forms.MessageBox.Show(Config.getTrans("msgbox", "", "Error creating SQL data file"));
                                                                }
                                                                else
                                                                {
                                                                    globalclass.recreateData = true;
                                                                    goodsave = true;
                                                                }
                                                            }
                                                            else
                                                            {
                                                            // Without useSQL, archiveIt receives the folder
                                                            // named by Config.softwarename under the user's
                                                            // Documents folder (SpecialFolder.Personal) and the
                                                            // new id, then createData runs. Only createData's
                                                            // result decides goodsave and recreateData.
                                                            globalclass.archiveIt(
                                                                Path.Combine(
                                                                    Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                                                                    Config.softwarename),
                                                                otpo);

                                                            if (globalclass.createData(otpo) == false)
                                                            {
                                                                System.Windows.Forms.MessageBox.Show(Config.getTrans("msgbox", "", "Error Creating Data File") + globalclass.sensorDebug);

                                                            }
                                                            else
                                                            {
                                                                globalclass.recreateData = true;
                                                                goodsave = true;
                                                            }
                                                            }

                                                        }
                                                        else
                                                        {
                                                            // Reached when the INSERT succeeded but the sensorid
                                                            // read-back failed; goodsave stays false.
                                                            System.Windows.Forms.MessageBox.Show(Config.getTrans("msgbox", "", "Error identifying sensor"));
                                                        }
                                                    }
                                                    else
                                                    {

                                                        // The message shows the kept error text and an SQL
                                                        // text built with the values written inline and
                                                        // single quotes doubled in sensorname and ssid. It
                                                        // is for display only, lists fewer columns than the
                                                        // command that ran, and is not executed.
                                                        System.Windows.Forms.MessageBox.Show(Config.getTrans("msgbox", "", "Error saving sensor data") + Environment.NewLine + Environment.NewLine + Config.getTrans("msgbox", "", "Error Message:") + " " + debug + Environment.NewLine + Environment.NewLine + "INSERT INTO sensors(sensorno,macaddress,sensorname,tempunit,ipaddress,dateadded,sampleperiod,oldsampleperiod,nosamples,tempminalarm,tempmin,tempmaxalarm,tempmax,humidminalarm,humidmin,humidmaxalarm,humidmax,tempalarmhold,humidalarmhold,updated,so,ssid,sensortype,firmwareversion) VALUES (" + otp.ToString() + ",'" + globalclass.macaddress.ToString() + "','" + globalclass.sensorname.Replace("'", "''") + "'," + globalclass.tempunit.ToString() + ",'" + globalclass.sensorip.ToString() + "',now()," + globalclass.sampleperiod.ToString() + "," + globalclass.sampleperiod.ToString() + "," + globalclass.nosamples.ToString() + "," + globalclass.tempminalarm.ToString() + "," + globalclass.tempmin.ToString().Replace(",", ".") + "," + globalclass.tempmaxalarm.ToString() + "," + globalclass.tempmax.ToString().Replace(",", ".") + "," + globalclass.humidminalarm.ToString() + "," + globalclass.humidmin.ToString() + "," + globalclass.humidmaxalarm.ToString() + "," + globalclass.humidmax.ToString() + "," + globalclass.tempalarmhold.ToString() + "," + globalclass.humidalarmhold.ToString() + ",0," + otpso.ToString() + ",'" + globalclass.ssid.Replace("'", "''") + "','" + globalclass.sensortype + "','" + globalclass.sensorfv + "')");
                                                    }

                                                    // sensorsup rows are removed by sensorid. After a
                                                    // failed INSERT or read-back otpo is still -1, so
                                                    // this DELETE targets sensorid -1. Errors here are
                                                    // shown but leave goodsave as it was.
                                                    oCmd = new OleDbCommand("DELETE from sensorsup where sensorid = " + otpo.ToString(), globalclass.dbconn);
                                                    try
                                                    {
                                                        oCmd.ExecuteNonQuery();
                                                    }
                                                    catch (Exception xe)
                                                    {
                                                        System.Windows.Forms.MessageBox.Show(Config.getTrans("msgbox", "", "Error saving to data") + Environment.NewLine + Environment.NewLine + xe.Message.ToString());
                                                    }

                                                    // The same DELETE is issued a second time with the
                                                    // same text and the same error handling.
                                                    oCmd = new OleDbCommand("DELETE from sensorsup where sensorid = " + otpo.ToString(), globalclass.dbconn);
                                                    try
                                                    {
                                                        oCmd.ExecuteNonQuery();
                                                    }
                                                    catch (Exception xe)
                                                    {
                                                        System.Windows.Forms.MessageBox.Show(Config.getTrans("msgbox", "", "Error saving to data") + Environment.NewLine + Environment.NewLine + xe.Message.ToString());
                                                    }
                                                }

                                                // The last command is disposed and break leaves the
                                                // do-while; control then falls to the break of the
                                                // outer loop, so goodsave holds the result of the
                                                // database and data steps.
                                                oCmd.Dispose();
                                                break;

                                            }
                                            if (checkit == 100)
                                            {
                                                globalclass.macaddress = null;

                                                if (serialPort1.IsOpen == false)
                                                {
                                                    serialPort1.Open();
                                                }

                                                serialPort1.WriteLine("#AK" + Environment.NewLine);
                                                retryval = 0;
                                                readingval.Text = "";
                                                checktimer.Interval = 500;
                                                checktimer.Enabled = true;
                                                while (checkit < 101)
                                                {
                                                    System.Windows.Forms.Application.DoEvents();
                                                }
                                                checktimer.Enabled = false;
                                                if (checkit == 101)
                                                {
                                                    goto retryit;
                                                }

                                                System.Windows.Forms.MessageBox.Show(Config.getTrans("msgbox", "", "Failed to send data to sensor, please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Sending Data To Sensor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                goodsave = false;
                                            }
                                            else
                                            {
                                                globalclass.macaddress = null;

                                                System.Windows.Forms.MessageBox.Show(Config.getTrans("msgbox", "", "Failed to send data to sensor, please restart and try again"), Config.getTrans("msgboxlabel", "", "Error Sending Data To Sensor"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                                goodsave = false;
                                            }
                                            break;
                                        }
                                        while (retrycount < 3);
                                    }
                                    else if (checkit == 100)
                                    {
                                        // Reached when the #TS wait ended on 100. A 101 reply to
                                        // #AK takes continue, which restarts the outer loop from
                                        // #MR, before any database work has been done; anything
                                        // else leaves goodsave false.
                                        if (serialPort1.IsOpen == false)
                                        {
                                            serialPort1.Open();
                                        }

                                        serialPort1.WriteLine("#AK" + Environment.NewLine);
                                        retryval = 0;
                                        readingval.Text = "";
                                        checktimer.Interval = 500;
                                        checktimer.Enabled = true;
                                        while (checkit < 101)
                                        {
                                            System.Windows.Forms.Application.DoEvents();
                                        }
                                        checktimer.Enabled = false;
                                        if (checkit == 101)
                                        {
                                            continue;
                                        }
                                        goodsave = false;
                                    }
                                    else
                                    {
                                        // Any #TS result at or above 7 other than 7 and 100 ends
                                        // the call with false.
                                        goodsave = false;
                                    }
                                }
                                else if (checkit == 100)
                                {
                                    // Here the #MR wait ended on 100, so the identifier is still
                                    // unread and nothing has been written to the database when a
                                    // 101 reply restarts the loop.
                                    if (serialPort1.IsOpen == false)
                                    {
                                        serialPort1.Open();
                                    }

                                    serialPort1.WriteLine("#AK" + Environment.NewLine);
                                    retryval = 0;
                                    readingval.Text = "";
                                    checktimer.Interval = 500;
                                    checktimer.Enabled = true;
                                    while (checkit < 101)
                                    {
                                        System.Windows.Forms.Application.DoEvents();
                                    }
                                    checktimer.Enabled = false;
                                    if (checkit == 101)
                                    {
                                        continue;
                                    }
                                    goodsave = false;
                                }
                                else
                                {
                                    goodsave = false;
                                }

                            }
                        }
                        else if (checkit == 100)
                        {
                            if (serialPort1.IsOpen == false)
                            {
                                serialPort1.Open();
                            }

                            serialPort1.WriteLine("#AK" + Environment.NewLine);
                            retryval = 0;
                            readingval.Text = "";
                            checktimer.Interval = 500;
                            checktimer.Enabled = true;
                            while (checkit < 101)
                            {
                                System.Windows.Forms.Application.DoEvents();
                            }
                            checktimer.Enabled = false;
                            if (checkit == 101)
                            {
                                continue;
                            }
                            goodsave = false;
                        }
                        else
                        {
                            goodsave = false;
                        }
                        // Every branch that does not restart arrives here and leaves the loop, so
                        // the retry path runs its body once unless a 101 reply to #AK sends it
                        // round again.
                        break;
                    }
                }
                else
                {
        // retryit1 labels the full path's loop. Both goto retryit1 and continue resend #SC with
        // the same paramstring and go through all later steps again.
        retryit1:
                    while (true)
                    {

                        // #SC carries paramstring unchanged; checkit is then set to 0 and the wait
                        // needs it to reach at least 1.
                        serialPort1.WriteLine("#SC=" + paramstring + Environment.NewLine);
                        checkit = 0;
                        retryval = 0;
                        checktimer.Enabled = true;
                        while (checkit < 1)
                        {
                            System.Windows.Forms.Application.DoEvents();
                        }
                        checktimer.Enabled = false;
                        retryval = 0;

                        // Exactly 1 moves on to #GT; 100 goes to the #AK branch at the end of this
                        // loop, and any other value leaves goodsave false.
                        if (checkit == 1)
                        {
                            // checkit is set to 18 so the #GT wait can run from 18 to at least 19.
                            // Both sampleperiod branches send the same #GT text.
                            checkit = 18;
                            readingval.Text = "";
                            if (globalclass.sampleperiod < 3600)
                            {
                                serialPort1.WriteLine("#GT" + Environment.NewLine);
                            }
                            else
                            {
                                serialPort1.WriteLine("#GT" + Environment.NewLine);
                            }
                            retryval = 0;
                            checktimer.Enabled = true;
                            while (checkit < 19)
                            {
                                System.Windows.Forms.Application.DoEvents();
                            }
                            checktimer.Enabled = false;
                            if (checkit == 19)
                            {
                                // The #GT: 1: prefix, written without spaces, is removed and the
                                // rest is split on commas. Only the first field is used, and it
                                // goes back unchanged in #ST. Split always returns at least one
                                // element, so extracttime[0] exists even when the reply has no
                                // comma. Example: #GT:1:abc,def gives abc.
                                string[] extracttime = readingval.Text.Replace("#GT:1:", "").Split(',');
                                checkit = 20;
                                readingval.Text = "";
                                // #ST appends 15 when sampleperiod is under 3600 and 30 otherwise.
                                // Example: with first field abc, sampleperiod 600 sends
                                // #ST=abc,15, while 3600 sends #ST=abc,30.
                                if (globalclass.sampleperiod < 3600)
                                {
                                    serialPort1.WriteLine("#ST=" + extracttime[0] + ",15" + Environment.NewLine);
                                }
                                else
                                {
                                    serialPort1.WriteLine("#ST=" + extracttime[0] + ",30" + Environment.NewLine);
                                }
                                retryval = 0;
                                checktimer.Enabled = true;
                                while (checkit < 21)
                                {
                                    System.Windows.Forms.Application.DoEvents();
                                }
                                checktimer.Enabled = false;
                                // Only exactly 21 continues to the sensor-type steps; 100 goes to
                                // the #AK branch and any other value leaves goodsave false.
                                if (checkit == 21)
                                {

                                    // carryOn is cleared only by a failed #TP step and leads to an
                                    // immediate return of false before #SK is sent and without any
                                    // #AK attempt.
                                    Boolean carryOn = true;

                                    // The #TP step runs only for probetype above 0 and a
                                    // sensortype containing el-wifi-tp in any letter case; ToLower
                                    // on a null sensortype throws into the outer catch. The wait
                                    // goes from 21 to at least 23, and exactly 24 stops the call.
                                    if (globalclass.probetype > 0 && (globalclass.sensortype.ToLower().Contains("el-wifi-tp")))
                                    {

                                        readingval.Text = "";
                                        serialPort1.WriteLine("#TP=" + globalclass.probetype.ToString() + Environment.NewLine);
                                        retryval = 0;
                                        checktimer.Enabled = true;
                                        while (checkit < 23)
                                        {
                                            System.Windows.Forms.Application.DoEvents();
                                        }

                                        checktimer.Enabled = false;

                                        retryval = 0;
                                        if (checkit == 24)
                                        {
                                            carryOn = false;
                                        }

                                    }

                                    if (carryOn == false)
                                    {
                                        return false;
                                    }

                                    // The el-wifi-tc steps need an exact match apart from letter
                                    // case and run three commands in a fixed chain, each starting
                                    // checkit two below its target: #SM with audit (23 to 25, stop
                                    // on 26), #SP with probetype (25 to 27, stop on 28) and #AS
                                    // (27 to 29, stop on 30). Any stop value returns false at
                                    // once, with no #AK recovery.
                                    if (globalclass.sensortype.ToLower() == "el-wifi-tc")
                                    {

                                        checkit = 23;
                                        readingval.Text = "";
                                        serialPort1.WriteLine("#SM=" + globalclass.audit.ToString() + Environment.NewLine);
                                        retryval = 0;
                                        checktimer.Enabled = true;
                                        while (checkit < 25)
                                        {
                                            System.Windows.Forms.Application.DoEvents();
                                        }
                                        checktimer.Enabled = false;

                                        retryval = 0;
                                        if (checkit == 26)
                                        {
                                            return false;
                                        }

                                        checkit = 25;
                                        readingval.Text = "";
                                        serialPort1.WriteLine("#SP=" + globalclass.probetype.ToString() + Environment.NewLine);
                                        retryval = 0;
                                        checktimer.Enabled = true;
                                        while (checkit < 27)
                                        {
                                            System.Windows.Forms.Application.DoEvents();
                                        }
                                        checktimer.Enabled = false;

                                        retryval = 0;
                                        if (checkit == 28)
                                        {
                                            return false;
                                        }

                                        checkit = 27;
                                        readingval.Text = "";
                                        // #AS carries 1, three empty fields and alarmdelay twice;
                                        // e.g. alarmdelay 5 sends #AS=1,,,,5,5.
                                        serialPort1.WriteLine("#AS=1,,,," + globalclass.alarmdelay.ToString() + "," + globalclass.alarmdelay.ToString() + Environment.NewLine);
                                        retryval = 0;
                                        checktimer.Enabled = true;
                                        while (checkit < 29)
                                        {
                                            System.Windows.Forms.Application.DoEvents();
                                        }
                                        checktimer.Enabled = false;
                                        retryval = 0;
                                        if (checkit == 30)
                                        {
                                            return false;
                                        }

                                    }

                                    // #SK is sent for every sensor type. checkit is reset to 1 and
                                    // must reach at least 3, and exactly 3 is also the value the
                                    // #MR wait starts from.
                                    checkit = 1;
                                    readingval.Text = "";
                                    serialPort1.WriteLine("#SK" + Environment.NewLine);
                                    retryval = 0;
                                    checktimer.Enabled = true;
                                    while (checkit < 3)
                                    {
                                        System.Windows.Forms.Application.DoEvents();
                                    }
                                    checktimer.Enabled = false;

                                    retryval = 0;

                                    readingval.Text = "";
                                    // From exactly 3 this path joins the same #MR, sensorno lookup
                                    // and #TS steps used by the retry path, then differs in how
                                    // #TC failures are handled.
                                    if (checkit == 3)
                                    {

                                        {
                                            readingval.Text = "";
                                            serialPort1.WriteLine("#MR" + Environment.NewLine);
                                            retryval = 0;
                                            checktimer.Enabled = true;
                                            while (checkit < 5)
                                            {
                                                System.Windows.Forms.Application.DoEvents();
                                            }
                                            checktimer.Enabled = false;
                                            if (checkit == 5)
                                            {
                                                // The reply is parsed as on the retry path, so an
                                                // #MR reply without #MR:1 throws in Substring and
                                                // the call returns false.
                                                readingval.Text = readingval.Text.Substring(readingval.Text.IndexOf("#MR:1")).Replace("#MR:1:", "").Trim();
                                                globalclass.macaddress = readingval.Text;

                                                globalclass.testmacaddress = globalclass.macaddress;

                                                int otp = 0;
                                                Boolean alreadythere = false;

                                                OleDbCommand oCmd = new OleDbCommand("SELECT count(*) from sensors where macaddress = ?", globalclass.dbconn);
                                                oCmd.Parameters.AddWithValue("?", globalclass.macaddress.ToString());
                                                if (Convert.ToInt32(oCmd.ExecuteScalar()) > 0)
                                                {
                                                    oCmd = new OleDbCommand("SELECT sensorno from sensors where macaddress = ?", globalclass.dbconn);
                                                    oCmd.Parameters.AddWithValue("?", globalclass.macaddress.ToString());
                                                    otp = Convert.ToInt32(oCmd.ExecuteScalar());
                                                    alreadythere = true;
                                                }
                                                else
                                                {

                                                    oCmd = new OleDbCommand("SELECT max(sensorno) from sensors", globalclass.dbconn);
                                                    if (oCmd.ExecuteScalar() != DBNull.Value)
                                                    {
                                                        otp = Convert.ToInt32(oCmd.ExecuteScalar());
                                                    }
                                                    else
                                                    {
                                                        otp = 0;
                                                    }
                                                    otp = otp + 1;
                                                }

                                                oCmd.Dispose();


                                                // DateTime.Now is local time, so the count sent in
                                                // #TS includes the machine's offset from UTC.
                                                // Convert.ToInt32 rounds any fractional second to
                                                // the nearest whole number.
                                                DateTime start = new DateTime(1970, 1, 1, 0, 0, 0);
                                                TimeSpan diff = DateTime.Now.Subtract(start);
                                                int nowseconds = Convert.ToInt32(diff.TotalSeconds);

                                                readingval.Text = "";
                                                serialPort1.WriteLine("#TS=" + nowseconds.ToString() + Environment.NewLine);
                                                retryval = 0;
                                                checktimer.Enabled = true;
                                                while (checkit < 7)
                                                {
                                                    System.Windows.Forms.Application.DoEvents();
                                                }
                                                checktimer.Enabled = false;
                                                if (checkit == 7)
                                                {
                                                    // This #TC loop has no condition of its own. It is
                                                    // left by break after the database work or after one
                                                    // failed round, and it repeats through continue only
                                                    // after an #AN exchange ends on 152.
                                                    while (true)
                                                    {
                                                        readingval.Text = "";
                                                        serialPort1.WriteLine("#TC" + Environment.NewLine);
                                                        retryval = 0;
                                                        checktimer.Enabled = true;
                                                        while (checkit < 9)
                                                        {
                                                            System.Windows.Forms.Application.DoEvents();
                                                        }
                                                        checktimer.Enabled = false;
                                                        // checkit 9 becomes 11, the only value that reaches
                                                        // the database work; 150 leads to #AN and 100 to
                                                        // #AK.
                                                        if (checkit == 9)
                                                        {
                                                            checkit = 11;
                                                        }
                                                        if (checkit == 11)
                                                        {
                                                            // A known device takes the same update route as on
                                                            // the retry path: rebuild its data store for the
                                                            // stored sensorid, update its sensors row, then
                                                            // clear its sensorsup rows.
                                                            if (alreadythere == true)
                                                            {
                                                                oCmd = new OleDbCommand("SELECT sensorid from sensors where macaddress = ?", globalclass.dbconn);
                                                                oCmd.Parameters.AddWithValue("?", globalclass.macaddress.ToString());
                                                                if (oCmd.ExecuteScalar() != DBNull.Value)
                                                                {
                                                                    int otpo2 = Convert.ToInt32(oCmd.ExecuteScalar());
                                                                    oCmd.Dispose();
                                                                    goodsave = true;

                                                                    if (globalclass.useSQL)
                                                                    {
                                                                        if (sqlBits.replaceSQLdata(otpo2, true) == false)
                                                                        {
                                                                            System.Windows.Forms.MessageBox.Show(Config.getTrans("msgbox", "", "Error creating SQL data file"));
                                                                            goodsave = false;
                                                                        }
                                                                        else
                                                                        {
                                                                            sqlBits.deleteAllData(otpo2);
                                                                            globalclass.recreateData = true;
                                                                        }
                                                                    }
                                                                    else
                                                                    {
                                                                        // Without useSQL the data file for the existing id
                                                                        // is rebuilt with createCSV, and a false result
                                                                        // shows sensorDebug and clears goodsave.
                                                                        if (globalclass.createCSV(otpo2, false, true, true, false) == false)
                                                                        {
                                                                            System.Windows.Forms.MessageBox.Show(Config.getTrans("msgbox", "", "Error creating data file") + globalclass.sensorDebug);
                                                                            goodsave = false;
                                                                        }
                                                                    }
                                                                }


                                                                // The ? markers bind by position as on the retry
                                                                // path, ending with macaddress for the WHERE clause.
                                                                oCmd = new OleDbCommand("UPDATE sensors set sensorname = ?, tempunit = " + globalclass.tempunit.ToString() + ", ipaddress = ?, dateadded = now(), sampleperiod = " + globalclass.sampleperiod.ToString() + ", oldsampleperiod = " + globalclass.sampleperiod.ToString() + ", nosamples = " + globalclass.nosamples.ToString() + ", tempminalarm = " + globalclass.tempminalarm.ToString() + ", tempmin = " + globalclass.tempmin.ToString().Replace(",", ".") + ", tempmaxalarm = " + globalclass.tempmaxalarm.ToString() + ", tempmax = " + globalclass.tempmax.ToString().Replace(",", ".") + ", humidminalarm = " + globalclass.humidminalarm.ToString() + ", humidmin = " + globalclass.humidmin.ToString() + ", humidmaxalarm = " + globalclass.humidmaxalarm.ToString() + ", humidmax = " + globalclass.humidmax.ToString() + ", tempalarmhold = " + globalclass.tempalarmhold.ToString() + ", humidalarmhold = " + globalclass.humidalarmhold.ToString() + ", updated = 0, ssid = ?, sensortype = ?, firmwareversion = ?, probetype = " + globalclass.probetype.ToString() + ", alarmdelay = " + globalclass.alarmdelay.ToString() + ", audit = " + globalclass.audit.ToString() + ", adaptorname = ?, tempmin_label = " + globalclass.tempmin_label.ToString().Replace(",", ".") + ", tempmax_label = " + globalclass.tempmax_label.ToString().Replace(",", ".") + ", humidmin_label = " + globalclass.tempmin2_label.ToString().Replace(",", ".") + ", humidmax_label = " + globalclass.tempmax2_label.ToString().Replace(",", ".") + ", maxnoprobes = " + globalclass.noprobes.ToString() + ", fullsensorfv = ? where macaddress = ?", globalclass.dbconn);
                                                                oCmd.Parameters.AddWithValue("?", globalclass.sensorname);
                                                                oCmd.Parameters.AddWithValue("?", globalclass.sensorip ?? "");
                                                                oCmd.Parameters.AddWithValue("?", globalclass.ssid);
                                                                oCmd.Parameters.AddWithValue("?", globalclass.sensortype ?? "");
                                                                oCmd.Parameters.AddWithValue("?", globalclass.sensorfv ?? "");
                                                                oCmd.Parameters.AddWithValue("?", globalclass.networkadaptor);
                                                                oCmd.Parameters.AddWithValue("?", globalclass.fullsensorfv.ToString());
                                                                oCmd.Parameters.AddWithValue("?", globalclass.macaddress.ToString());

                                                                try
                                                                {
                                                                    oCmd.ExecuteNonQuery();
                                                                }
                                                                catch (Exception xe)
                                                                {
                                                                    System.Windows.Forms.MessageBox.Show(Config.getTrans("msgbox", "", "Error saving to data") + Environment.NewLine + Environment.NewLine + xe.Message.ToString());
                                                                    goodsave = false;
                                                                }

                                                                oCmd = new OleDbCommand("DELETE from sensorsup where macaddress = ?", globalclass.dbconn);
                                                                oCmd.Parameters.AddWithValue("?", globalclass.macaddress.ToString());
                                                                try
                                                                {
                                                                    oCmd.ExecuteNonQuery();
                                                                }
                                                                catch (Exception xe1)
                                                                {
                                                                    System.Windows.Forms.MessageBox.Show(Config.getTrans("msgbox", "", "Error saving to data") + Environment.NewLine + Environment.NewLine + xe1.Message.ToString());
                                                                    goodsave = false;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // New devices get so and sensorno by the same
                                                                // max-plus-one rules as on the retry path, with 1
                                                                // for an empty table.
                                                                int otpso = 0;
                                                                oCmd = new OleDbCommand("SELECT max(so) from sensors", globalclass.dbconn);
                                                                if (oCmd.ExecuteScalar() != DBNull.Value)
                                                                {
                                                                    otpso = Convert.ToInt32(oCmd.ExecuteScalar()) + 1;
                                                                }
                                                                else
                                                                {
                                                                    otpso = 1;
                                                                }

                                                                otpo = -1;
                                                                Boolean failedinsertp = false;

                                                                // This INSERT writes the same columns as the retry
                                                                // path's statement; only spacing in the column list
                                                                // differs, and the ? markers keep the same order.
                                                                oCmd = new OleDbCommand("INSERT INTO sensors(sensorno,macaddress,sensorname,tempunit,ipaddress,dateadded,sampleperiod,oldsampleperiod,nosamples,tempminalarm,tempmin,tempmaxalarm,tempmax,humidminalarm,humidmin,humidmaxalarm,humidmax,tempalarmhold,humidalarmhold,updated,so,ssid,sensortype,firmwareversion,probetype, alarmdelay, audit, adaptorname,tempmin_label,tempmax_label,humidmin_label,humidmax_label,maxnoprobes,fullsensorfv) VALUES (" + otp.ToString() + ",?,?," + globalclass.tempunit.ToString() + ",?,now()," + globalclass.sampleperiod.ToString() + "," + globalclass.sampleperiod.ToString() + "," + globalclass.nosamples.ToString() + "," + globalclass.tempminalarm.ToString() + "," + globalclass.tempmin.ToString().Replace(",", ".") + "," + globalclass.tempmaxalarm.ToString() + "," + globalclass.tempmax.ToString().Replace(",", ".") + "," + globalclass.humidminalarm.ToString() + "," + globalclass.humidmin.ToString() + "," + globalclass.humidmaxalarm.ToString() + "," + globalclass.humidmax.ToString() + "," + globalclass.tempalarmhold.ToString() + "," + globalclass.humidalarmhold.ToString() + ",0," + otpso.ToString() + ",?,?,?," + globalclass.probetype.ToString() + "," + globalclass.alarmdelay.ToString() + "," + globalclass.audit.ToString() + ",?," + globalclass.tempmin_label.ToString().Replace(",", ".") + "," + globalclass.tempmax_label.ToString().Replace(",", ".") + "," + globalclass.tempmin2_label.ToString().Replace(",", ".") + "," + globalclass.tempmax2_label.ToString().Replace(",", ".") + "," + globalclass.noprobes.ToString() + ",?)", globalclass.dbconn);
                                                                oCmd.Parameters.AddWithValue("?", globalclass.macaddress.ToString());
                                                                oCmd.Parameters.AddWithValue("?", globalclass.sensorname);
                                                                oCmd.Parameters.AddWithValue("?", globalclass.sensorip.ToString());
                                                                oCmd.Parameters.AddWithValue("?", globalclass.ssid);
                                                                oCmd.Parameters.AddWithValue("?", globalclass.sensortype ?? "");
                                                                oCmd.Parameters.AddWithValue("?", globalclass.sensorfv ?? "");
                                                                oCmd.Parameters.AddWithValue("?", globalclass.networkadaptor);
                                                                oCmd.Parameters.AddWithValue("?", globalclass.fullsensorfv.ToString());

                                                                try
                                                                {
                                                                    oCmd.ExecuteNonQuery();
                                                                }
                                                                catch (Exception xe)
                                                                {
                                                                    debug = xe.Message.ToString();
                                                                    // On this path the INSERT error is shown at once as
                                                                    // well as kept in debug, so a failure produces two
                                                                    // messages.
                                                                    System.Windows.Forms.MessageBox.Show("error inserting " + xe.Message.ToString());
                                                                    failedinsertp = true;
                                                                }

                                                                if (failedinsertp == false)
                                                                {

                                                                    // A failed read-back of the new sensorid sets
                                                                    // failedinsertp, so the data store is not created
                                                                    // for an unknown id.
                                                                    oCmd = new OleDbCommand("SELECT max(sensorid) from sensors where macaddress = ?", globalclass.dbconn);
                                                                    oCmd.Parameters.AddWithValue("?", globalclass.macaddress.ToString());
                                                                    try
                                                                    {
                                                                        otpo = Convert.ToInt32(oCmd.ExecuteScalar());
                                                                    }
                                                                    catch
                                                                    {
                                                                        failedinsertp = true;
                                                                    }

                                                                    if (failedinsertp == false)
                                                                    {

                                                                        // save current data:

                                                                        if (globalclass.useSQL)
                                                                        {
                                                                            // With useSQL, createSQLData decides goodsave;
                                                                            // without it, archiveIt runs first and createData
                                                                            // alone decides goodsave.
                                                                            if (sqlBits.createSQLData(otpo, true) == false)
                                                                            {
                                                                                System.Windows.Forms.MessageBox.Show(Config.getTrans("msgbox", "", "Error creating SQL data file"));
                                                                            }
                                                                            else
                                                                            {
                                                                                globalclass.recreateData = true;
                                                                                goodsave = true;
                                                                            }
                                                                        }
                                                                        else
                                                                        {
                                                                            globalclass.archiveIt(
                                                                                Path.Combine(
                                                                                    Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                                                                                    Config.softwarename),
                                                                                otpo);

                                                                            if (globalclass.createData(otpo) == false)
                                                                            {
                                                                                System.Windows.Forms.MessageBox.Show(Config.getTrans("msgbox", "", "Error Creating Data File") + globalclass.sensorDebug);
                                                                            }
                                                                            else
                                                                            {
                                                                                globalclass.recreateData = true;
                                                                                goodsave = true;
                                                                            }
                                                                        }

                                                                    }
                                                                    else
                                                                    {
                                                                        System.Windows.Forms.MessageBox.Show(Config.getTrans("msgbox", "", "Error identifying sensor"));
                                                                    }
                                                                }
                                                                else
                                                                {

                                                                    System.Windows.Forms.MessageBox.Show(Config.getTrans("msgbox", "", "Error saving sensor data") + Environment.NewLine + Environment.NewLine + Config.getTrans("msgbox", "", "Error Message:") + " " + debug + Environment.NewLine + Environment.NewLine + "INSERT INTO sensors(sensorno,macaddress,sensorname,tempunit,ipaddress,dateadded,sampleperiod,oldsampleperiod,nosamples,tempminalarm,tempmin,tempmaxalarm,tempmax,humidminalarm,humidmin,humidmaxalarm,humidmax,tempalarmhold,humidalarmhold,updated,so,ssid,sensortype,firmwareversion) VALUES (" + otp.ToString() + ",'" + globalclass.macaddress.ToString() + "','" + globalclass.sensorname.Replace("'", "''") + "'," + globalclass.tempunit.ToString() + ",'" + globalclass.sensorip.ToString() + "',now()," + globalclass.sampleperiod.ToString() + "," + globalclass.sampleperiod.ToString() + "," + globalclass.nosamples.ToString() + "," + globalclass.tempminalarm.ToString() + "," + globalclass.tempmin.ToString().Replace(",", ".") + "," + globalclass.tempmaxalarm.ToString() + "," + globalclass.tempmax.ToString().Replace(",", ".") + "," + globalclass.humidminalarm.ToString() + "," + globalclass.humidmin.ToString() + "," + globalclass.humidmaxalarm.ToString() + "," + globalclass.humidmax.ToString() + "," + globalclass.tempalarmhold.ToString() + "," + globalclass.humidalarmhold.ToString() + ",0," + otpso.ToString() + ",'" + globalclass.ssid.Replace("'", "''") + "','" + globalclass.sensortype + "','" + globalclass.sensorfv + "')");
                                                                }

                                                                // sensorsup cleanup by sensorid runs once on this
                                                                // path; after a failed INSERT otpo is still -1.
                                                                oCmd = new OleDbCommand("DELETE from sensorsup where sensorid = " + otpo.ToString(), globalclass.dbconn);
                                                                try
                                                                {
                                                                    oCmd.ExecuteNonQuery();
                                                                }
                                                                catch (Exception xe)
                                                                {
                                                                    System.Windows.Forms.MessageBox.Show(Config.getTrans("msgbox", "", "Error saving to data") + Environment.NewLine + Environment.NewLine + xe.Message.ToString());
                                                                }
                                                            }

                                                            oCmd.Dispose();
                                                            // break leaves the #TC loop, and the break of the
                                                            // outer loop then returns goodsave.
                                                            break;

                                                        }
                                                        else if (checkit == 150)
                                                        {

                                                            // checkit 150 is answered with #AN: checkit moves to
                                                            // 151 and the wait needs at least 152. On exactly
                                                            // 152 checkit goes back to 7 and continue resends
                                                            // #TC, keeping the time already sent with #TS.
                                                            checkit = 151;

                                                            if (serialPort1.IsOpen == false)
                                                            {
                                                                serialPort1.Open();
                                                            }

                                                            serialPort1.WriteLine("#AN" + Environment.NewLine);
                                                            retryval = 0;
                                                            readingval.Text = "";
                                                            checktimer.Interval = 500;
                                                            checktimer.Enabled = true;
                                                            while (checkit < 152)
                                                            {
                                                                System.Windows.Forms.Application.DoEvents();
                                                            }
                                                            checktimer.Enabled = false;
                                                            if (checkit == 152)
                                                            {
                                                                checkit = 7;
                                                                continue;
                                                            }
                                                            else if (checkit == 100)
                                                            {
                                                                // A 100 during the #AN wait is handled with #AK, and
                                                                // a 101 reply jumps back to retryit1, resending #SC
                                                                // and restarting the whole sequence.
                                                                if (serialPort1.IsOpen == false)
                                                                {
                                                                    serialPort1.Open();
                                                                }

                                                                serialPort1.WriteLine("#AK" + Environment.NewLine);
                                                                retryval = 0;
                                                                readingval.Text = "";
                                                                checktimer.Interval = 500;
                                                                checktimer.Enabled = true;
                                                                while (checkit < 101)
                                                                {
                                                                    System.Windows.Forms.Application.DoEvents();
                                                                }
                                                                checktimer.Enabled = false;
                                                                if (checkit == 101)
                                                                {
                                                                    goto retryit1;
                                                                }
                                                                goodsave = false;
                                                            }
                                                            else
                                                            {
                                                                goodsave = false;
                                                            }
                                                        }
                                                        else if (checkit == 100)
                                                        {
                                                            // A 100 from the #TC wait itself goes through #AK in
                                                            // the same way, and a 101 reply restarts from #SC.
                                                            if (serialPort1.IsOpen == false)
                                                            {
                                                                serialPort1.Open();
                                                            }

                                                            serialPort1.WriteLine("#AK" + Environment.NewLine);
                                                            retryval = 0;
                                                            readingval.Text = "";
                                                            checktimer.Interval = 500;
                                                            checktimer.Enabled = true;
                                                            while (checkit < 101)
                                                            {
                                                                System.Windows.Forms.Application.DoEvents();
                                                            }
                                                            checktimer.Enabled = false;
                                                            if (checkit == 101)
                                                            {
                                                                goto retryit1;
                                                            }
                                                            goodsave = false;
                                                        }
                                                        else
                                                        {
                                                            goodsave = false;
                                                        }

                                                        // Starting from 0, the first pass here lifts
                                                        // retrycount to 1, which meets the limit, so the
                                                        // loop ends with goodsave false after one failed
                                                        // #TC, #AN or #AK round.
                                                        retrycount = retrycount + 1;
                                                        if (retrycount >= 1)
                                                        {
                                                            goodsave = false;
                                                            break;
                                                        }
                                                        else
                                                        {
                                                            checkit = 7;
                                                        }
                                                    }

                                                }
                                                else if (checkit == 100)
                                                {
                                                    // Reached when the #TS wait ended on 100. continue
                                                    // here belongs to the outer loop, so a 101 reply
                                                    // resends #SC rather than #TS.
                                                    if (serialPort1.IsOpen == false)
                                                    {
                                                        serialPort1.Open();
                                                    }

                                                    serialPort1.WriteLine("#AK" + Environment.NewLine);
                                                    retryval = 0;
                                                    readingval.Text = "";
                                                    checktimer.Interval = 500;
                                                    checktimer.Enabled = true;
                                                    while (checkit < 101)
                                                    {
                                                        System.Windows.Forms.Application.DoEvents();
                                                    }
                                                    checktimer.Enabled = false;
                                                    if (checkit == 101)
                                                    {
                                                        continue;
                                                    }
                                                    goodsave = false;
                                                }
                                                else
                                                {
                                                    goodsave = false;
                                                }

                                            }
                                            else if (checkit == 100)
                                            {
                                                // Reached when the #MR wait ended on 100; a 101
                                                // reply restarts from #SC, before the device
                                                // identifier has been read.
                                                if (serialPort1.IsOpen == false)
                                                {
                                                    serialPort1.Open();
                                                }

                                                serialPort1.WriteLine("#AK" + Environment.NewLine);
                                                retryval = 0;
                                                readingval.Text = "";
                                                checktimer.Interval = 500;
                                                checktimer.Enabled = true;
                                                while (checkit < 101)
                                                {
                                                    System.Windows.Forms.Application.DoEvents();
                                                }
                                                checktimer.Enabled = false;
                                                if (checkit == 101)
                                                {
                                                    continue;
                                                }
                                                goodsave = false;
                                            }
                                            else
                                            {
                                                goodsave = false;
                                            }

                                        }

                                    }
                                    else if (checkit == 100)
                                    {
                                        // Reached when the #SK wait ended on 100; a 101 reply
                                        // restarts from #SC, so any el-wifi-tc commands are sent
                                        // again.
                                        if (serialPort1.IsOpen == false)
                                        {
                                            serialPort1.Open();
                                        }

                                        serialPort1.WriteLine("#AK" + Environment.NewLine);
                                        retryval = 0;
                                        readingval.Text = "";
                                        checktimer.Interval = 500;
                                        checktimer.Enabled = true;
                                        while (checkit < 101)
                                        {
                                            System.Windows.Forms.Application.DoEvents();
                                        }
                                        checktimer.Enabled = false;
                                        if (checkit == 101)
                                        {
                                            continue;
                                        }
                                        goodsave = false;
                                    }
                                    else
                                    {
                                        goodsave = false;
                                    }
                                }
                                else if (checkit == 100)
                                {
                                    // Reached when the #ST wait ended on 100; a 101 reply restarts
                                    // from #SC and #GT is read again.
                                    if (serialPort1.IsOpen == false)
                                    {
                                        serialPort1.Open();
                                    }

                                    serialPort1.WriteLine("#AK" + Environment.NewLine);
                                    retryval = 0;
                                    readingval.Text = "";
                                    checktimer.Interval = 500;
                                    checktimer.Enabled = true;
                                    while (checkit < 101)
                                    {
                                        System.Windows.Forms.Application.DoEvents();
                                    }
                                    checktimer.Enabled = false;
                                    if (checkit == 101)
                                    {
                                        continue;
                                    }
                                    goodsave = false;
                                }
                                else
                                {
                                    goodsave = false;
                                }

                            }
                            else if (checkit == 100)
                            {
                                // Reached when the #GT wait ended on 100; a 101 reply restarts
                                // from #SC.
                                if (serialPort1.IsOpen == false)
                                {
                                    serialPort1.Open();
                                }

                                serialPort1.WriteLine("#AK" + Environment.NewLine);
                                retryval = 0;
                                readingval.Text = "";
                                checktimer.Interval = 500;
                                checktimer.Enabled = true;
                                while (checkit < 101)
                                {
                                    System.Windows.Forms.Application.DoEvents();
                                }
                                checktimer.Enabled = false;
                                if (checkit == 101)
                                {
                                    continue;
                                }
                                goodsave = false;
                            }
                            else
                            {
                                goodsave = false;
                            }

                        }
                        else if (checkit == 100)
                        {
                            // Reached when the #SC wait ended on 100; a 101 reply resends #SC with
                            // the same paramstring.
                            if (serialPort1.IsOpen == false)
                            {
                                serialPort1.Open();
                            }

                            serialPort1.WriteLine("#AK" + Environment.NewLine);
                            retryval = 0;
                            readingval.Text = "";
                            checktimer.Interval = 500;
                            checktimer.Enabled = true;
                            while (checkit < 101)
                            {
                                System.Windows.Forms.Application.DoEvents();
                            }
                            checktimer.Enabled = false;
                            if (checkit == 101)
                            {
                                continue;
                            }
                            goodsave = false;
                        }
                        else
                        {
                            goodsave = false;
                        }
                        // Paths that do not restart arrive here and leave the loop, leaving
                        // goodsave as their last step set it.
                        break;
                    }
                }

                // goodsave is true only when the database row was written or updated and the data
                // step succeeded, as traced on each branch above.
                return goodsave;
            }
            catch
            {
                // Any exception, including serial write errors, database errors, failed casts or a
                // missing #MR:1 marker, ends here as false, and checktimer is left in whatever
                // state it was in when the exception occurred.
                return false;
            }
        }
    }
}
