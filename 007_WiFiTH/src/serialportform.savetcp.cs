/*
 * Sends a fixed sequence of '#' text commands over serialPort1 and, once the last is accepted,
 * creates or refreshes the matching row in the OLE DB sensors table. Each command follows one
 * pattern: write a line, clear retryval, enable checktimer, then pump Application.DoEvents until
 * the shared checkit field reaches the stage's threshold. The exact value it reaches picks
 * success, failure or, at 100, a port recovery loop. The order is #SC, a probe and alarm stage
 * chosen from globalclass.sensortype, then #DS, #PK and #TC, and the database is written only
 * after #TC.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.IO.Ports;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Data.OleDb;
using System.Net.NetworkInformation;
using System.Management;
using WiFi_TH;

namespace WiFi_TH
{
    public partial class serialportform : Form
    {
        /// <summary>
        /// Returns true when the final data-store step sets savedassoc, or when a stage ends on a
        /// checkit value that no branch tests, which falls out to the last return. Returns false on
        /// any failure code a branch checks, once #AK has failed four times in total, or when any
        /// exception escapes, because the whole body sits in one try. paramstring is sent unchanged
        /// after '#SC='. The caller is blocked until the sequence ends, while DoEvents keeps
        /// processing window messages.
        /// </summary>
        public bool saveTCP(string paramstring)
        {
            // Clears readingval.Text before anything is sent; every later stage clears it again
            // before its own command.
            readingval.Text = "";
            // whatdoin stays at 10 for the rest of the call; no return path in this method
            // restores it.
            whatdoin = 10;

			// Declared before the restart label, so the count survives every goto restart and is
			// shared by all four recovery loops. Failures seen at counts 0, 1 and 2 increase it,
			// and the fourth failed #AK, seen at count 3, ends the call with false.
			int portretrycnt = 0;		// Retries reopening the port a few times before giving up

			// Target of every goto restart. Jumping here re-sends #SC and repeats every stage from
			// the start, including probe and alarm commands that were already acknowledged.
			restart:
            try
            {
                // First command. checkit and retryval are zeroed right after the write, so the
                // wait below starts from 0 and ends on the first value of 1 or more.
                serialPort1.WriteLine("#SC=" + paramstring + Environment.NewLine);
                checkit = 0;
                retryval = 0;
                // Every wait in this method enables checktimer just before it spins, after
                // retryval has been cleared.
                checktimer.Enabled = true;

                // Nothing inside this loop changes checkit, so it ends only when checkit is raised
                // while DoEvents pumps messages. Below, 1 means accepted, 2 means rejected and 100
                // starts port recovery.
                while (checkit < 1)
                    Application.DoEvents();

                // Accepted: run the sensor-type stage, then #DS, #PK and #TC. Every sensor-type
                // branch that continues leaves checkit at 1, so the #DS wait, which ends at 3 or
                // more, starts below its threshold.
                if (checkit == 1)
                {
                    // The branches test the lower-cased sensortype in order: this one needs both a
                    // positive probetype and 'el-wifi-tp'; next comes 'el-wifi-dtc' or
                    // 'el-wifi-dtp'; then 'el-wifi-tc'; every other type takes the last branch.
                    // For example, 'EL-WiFi-TP' with probetype 0 matches none of the three and
                    // gets only #SM and a channel 1 #AS.
                    if ((globalclass.probetype > 0) && globalclass.sensortype.ToLower().Contains("el-wifi-tp"))
                    {
                        // Baseline for the probe reply. The wait ends at 9 or more, and only
                        // exactly 9 lets this branch continue; 8 or any value above 9 returns
                        // false.
                        checkit = 7;
                        readingval.Text = "";
                        // Sends the single probe type as a number.
                        serialPort1.WriteLine("#TP=" + globalclass.probetype.ToString() + Environment.NewLine);
                        retryval = 0;
                        checktimer.Enabled = true;

                        while (checkit < 9)
                            Application.DoEvents();

                        // The timer is stopped and retryval cleared after every wait in the type
                        // stages, so the next command starts with a stopped timer and a zero
                        // count.
                        checktimer.Enabled = false;
                        retryval = 0;

                        if (checkit == 9)
                        {
                            // Sets checkit to the 9 it already holds. The #SM wait below then ends
                            // at 11 or more.
                            checkit = 9;
                            readingval.Text = "";
                            // Sends globalclass.audit. A reply of exactly 12 aborts, while 11 or
                            // anything above 12 goes on to the alarm settings.
                            serialPort1.WriteLine("#SM=" + globalclass.audit.ToString() + Environment.NewLine);
                            retryval = 0;
                            checktimer.Enabled = true;

                            // Ends once checkit reaches 11 or more.
                            while (checkit < 11)
                                Application.DoEvents();

                            checktimer.Enabled = false;
                            retryval = 0;

                            // Only 12 is treated as a rejected #SM.
                            if (checkit == 12) {
                                return false;
                            }

                            // Pulled back to 11 so the #AS wait, which ends at 13 or more, starts
                            // below its threshold even if the #SM stage ended above 12.
                            checkit = 11;
                            readingval.Text = "";

                            // Builds the alarm flag word: 1 for the low alarm, 16 for the high
                            // alarm, and the single hold flag sets both 2 and 32. With low and
                            // high alarms on and hold on, the word is 1 + 2 + 16 + 32 = 51; with
                            // only the high alarm on it is 16.
                            uint theresult = 0;

                            if (globalclass.tempminalarm == 1)
                                theresult |= 1;
                            if (globalclass.tempalarmhold == 1)
                                theresult |= 2;
                            if (globalclass.tempmaxalarm == 1)
                                theresult |= 16;
                            // The same hold field is tested twice, so bits 2 and 32 are always
                            // both set or both clear.
                            if (globalclass.tempalarmhold == 1)
                                theresult |= 32;

                            // After '#AS=' the fields are the channel number, the flag word, the
                            // maximum, the minimum, then alarmdelay twice; the maximum comes
                            // before the minimum. For channel 1 with word 51, tempmax 30, tempmin
                            // 2 and alarmdelay 5 the line is '#AS=1,51,30,2,5,5'.
                            serialPort1.WriteLine("#AS=1," + theresult.ToString() + "," + globalclass.tempmax.ToString() + "," + globalclass.tempmin.ToString() + "," + globalclass.alarmdelay.ToString() + "," + globalclass.alarmdelay.ToString() + Environment.NewLine);

                            retryval = 0;
                            checktimer.Enabled = true;

                            while (checkit < 13)
                                Application.DoEvents();

                            checktimer.Enabled = false;
                            retryval = 0;

                            // This branch accepts only exactly 13 after #AS. The other branches
                            // reject only 14 and let any other value through.
                            if (checkit != 13)
                            {
                                return false;
                            }

                            // Leaves the type stage with checkit at 1 for the #DS wait.
                            checkit = 1;
                        }
                        else
                        {
                            // Probe reply was something other than 9.
                            return false;
                        }
                    }
                    else
                        if (globalclass.sensortype.ToLower().Contains("el-wifi-dtc") || globalclass.sensortype.ToLower().Contains("el-wifi-dtp")) {
                            // Two-channel types: both probe types go out in one #SP command, then
                            // #SM, then one #AS per channel, the second built from the fields
                            // ending in 2.
                            checkit = 7;
                            readingval.Text = "";
                            // Comma-separated, probetype first and probetype2 second.
                            serialPort1.WriteLine("#SP=" + globalclass.probetype.ToString() + "," + globalclass.probetype2.ToString() + Environment.NewLine);
                            retryval = 0;
                            checktimer.Enabled = true;

                            while (checkit < 9)
                                Application.DoEvents();

                            checktimer.Enabled = false;
                            retryval = 0;

                            // There is no reset before #SM here. checkit already holds 9 from the
                            // accepted #SP reply, so the wait below still starts under 11.
                            if (checkit == 9) {
                                readingval.Text = "";
                                serialPort1.WriteLine("#SM=" + globalclass.audit.ToString() + Environment.NewLine);
                                retryval = 0;
                                checktimer.Enabled = true;

                                while (checkit < 11)
                                    Application.DoEvents();

                                checktimer.Enabled = false;
                                retryval = 0;

                                // As in every branch, exactly 12 after #SM aborts.
                                if (checkit == 12) {
                                    return false;
                                }

                                checkit = 11;
                                readingval.Text = "";

                                uint theresult = 0;

                                if (globalclass.tempminalarm == 1)
                                    theresult |= 1;
                                if (globalclass.tempalarmhold == 1)
                                    theresult |= 2;
                                if (globalclass.tempmaxalarm == 1)
                                    theresult |= 16;
                                if (globalclass.tempalarmhold == 1)
                                    theresult |= 32;

                                // Channel 1 line, in the same field order and flag layout as the
                                // other branches.
                                serialPort1.WriteLine("#AS=1," + theresult.ToString() + "," + globalclass.tempmax.ToString() + "," + globalclass.tempmin.ToString() + "," + globalclass.alarmdelay.ToString() + "," + globalclass.alarmdelay.ToString() + Environment.NewLine);

                                retryval = 0;
                                checktimer.Enabled = true;

                                while (checkit < 13)
                                    Application.DoEvents();

                                checktimer.Enabled = false;
                                retryval = 0;

                                // In this branch only exactly 14 aborts after each #AS; 13 or any
                                // other value goes on.
                                if (checkit == 14) {
                                    return false;
                                }

                                // Back to 11 before the channel 2 #AS so its wait again starts
                                // below 13, and the flag word is rebuilt from zero using the
                                // channel 2 alarm and hold fields.
                                checkit = 11;
                                readingval.Text = "";
                                theresult = 0;

                                if (globalclass.tempminalarm2 == 1)
                                    theresult |= 1;
                                if (globalclass.tempalarmhold2 == 1)
                                    theresult |= 2;
                                if (globalclass.tempmaxalarm2 == 1)
                                    theresult |= 16;
                                if (globalclass.tempalarmhold2 == 1)
                                    theresult |= 32;

                                // The channel 2 line uses tempmax2, tempmin2 and alarmdelay2 in
                                // the same field order as channel 1.
                                serialPort1.WriteLine("#AS=2," + theresult.ToString() + "," + globalclass.tempmax2.ToString() + "," + globalclass.tempmin2.ToString() + "," + globalclass.alarmdelay2.ToString() + "," + globalclass.alarmdelay2.ToString() + Environment.NewLine);

                                retryval = 0;
                                checktimer.Enabled = true;

                                while (checkit < 13)
                                    Application.DoEvents();

                                checktimer.Enabled = false;
                                retryval = 0;

                                if (checkit == 14) {
                                    return false;
                                }

                                // Both channels done; checkit goes to 1 for the #DS wait.
                                checkit = 1;
                            }
                            else {
                                // The #SP reply was not exactly 9.
                                return false;
                            }
                        }
                        else
                            if (globalclass.sensortype.ToLower().Contains("el-wifi-tc"))
                            {
                                // Single-probe types matched by 'el-wifi-tc' take the same steps
                                // as the two-channel branch, with one probe type in #SP and only
                                // the channel 1 #AS.
                                checkit = 7;
                                readingval.Text = "";
                                // Same '#SP=' command as the two-channel branch, but with one
                                // field.
                                serialPort1.WriteLine("#SP=" + globalclass.probetype.ToString() + Environment.NewLine);
                                retryval = 0;
                                checktimer.Enabled = true;

                                while (checkit < 9)
                                    Application.DoEvents();

                                checktimer.Enabled = false;
                                retryval = 0;

                                // checkit keeps the 9 from the #SP reply, which is below the #SM
                                // threshold of 11.
                                if (checkit == 9) {
                                    readingval.Text = "";
                                    serialPort1.WriteLine("#SM=" + globalclass.audit.ToString() + Environment.NewLine);
                                    retryval = 0;
                                    checktimer.Enabled = true;

                                    while (checkit < 11)
                                        Application.DoEvents();

                                    checktimer.Enabled = false;
                                    retryval = 0;

                                    // Exactly 12 after #SM aborts.
                                    if (checkit == 12) {
                                        return false;
                                    }

                                    checkit = 11;
                                    readingval.Text = "";

                                    uint theresult = 0;

                                    if (globalclass.tempminalarm == 1)
                                        theresult |= 1;
                                    if (globalclass.tempalarmhold == 1)
                                        theresult |= 2;
                                    if (globalclass.tempmaxalarm == 1)
                                        theresult |= 16;
                                    if (globalclass.tempalarmhold == 1)
                                        theresult |= 32;

                                    serialPort1.WriteLine("#AS=1," + theresult.ToString() + "," + globalclass.tempmax.ToString() + "," + globalclass.tempmin.ToString() + "," + globalclass.alarmdelay.ToString() + "," + globalclass.alarmdelay.ToString() + Environment.NewLine);

                                    retryval = 0;
                                    checktimer.Enabled = true;

                                    while (checkit < 13)
                                        Application.DoEvents();

                                    checktimer.Enabled = false;
                                    retryval = 0;

                                    // Only exactly 14 aborts after the channel 1 #AS.
                                    if (checkit == 14)
                                    {
                                        return false;
                                    }

                                    checkit = 1;
                                }
                                else
                                {
                                    // The #SP reply was not exactly 9.
                                    return false;
                                }
                            }
                            else
                            {
                                // Every other sensor type sends no probe command. checkit is
                                // preset to 9, the value an accepted probe reply would leave, so
                                // the #SM wait below behaves as it does in the other branches.
                                checkit = 9;
                                readingval.Text = "";
                                serialPort1.WriteLine("#SM=" + globalclass.audit.ToString() + Environment.NewLine);
                                retryval = 0;
                                checktimer.Enabled = true;

                                while (checkit < 11)
                                    Application.DoEvents();

                                checktimer.Enabled = false;
                                retryval = 0;

                                // Exactly 12 after #SM aborts.
                                if (checkit == 12)
                                {
                                    return false;
                                }

                                checkit = 11;
                                readingval.Text = "";

                                uint theresult = 0;

                                if (globalclass.tempminalarm == 1)
                                    theresult |= 1;
                                if (globalclass.tempalarmhold == 1)
                                    theresult |= 2;
                                if (globalclass.tempmaxalarm == 1)
                                    theresult |= 16;
                                if (globalclass.tempalarmhold == 1)
                                    theresult |= 32;

                                // Channel 1 temperature alarm line, in the same layout as the
                                // other branches.
                                serialPort1.WriteLine("#AS=1," + theresult.ToString() + "," + globalclass.tempmax.ToString() + "," + globalclass.tempmin.ToString() + "," + globalclass.alarmdelay.ToString() + "," + globalclass.alarmdelay.ToString() + Environment.NewLine);
                                retryval = 0;
                                checktimer.Enabled = true;

                                while (checkit < 13)
                                    Application.DoEvents();

                                checktimer.Enabled = false;
                                retryval = 0;

                                // After the channel 1 #AS, exactly 13 lets an 'el-wifi-th' type
                                // send a second #AS; 14 aborts; any other value, or a type without
                                // 'el-wifi-th', goes straight on to #DS.
                                if (checkit == 13)
                                {
                                    // For this type, channel 2 carries the humidity limits and
                                    // flags, with alarmdelay2 as its delay, packed with the same
                                    // bit values as the temperature word.
                                    if (globalclass.sensortype.ToLower().Contains("el-wifi-th"))
                                    {
                                        checkit = 11;
                                        readingval.Text = "";
                                        theresult = 0;

                                        if (globalclass.humidminalarm == 1)
                                            theresult |= 1;
                                        if (globalclass.humidalarmhold == 1)
                                            theresult |= 2;
                                        if (globalclass.humidmaxalarm == 1)
                                            theresult |= 16;
                                        if (globalclass.humidalarmhold == 1)
                                            theresult |= 32;

                                        // Humidity line: humidmax comes before humidmin, and
                                        // alarmdelay2 is repeated, just as on the temperature
                                        // line.
                                        serialPort1.WriteLine("#AS=2," + theresult.ToString() + "," + globalclass.humidmax.ToString() + "," + globalclass.humidmin.ToString() + "," + globalclass.alarmdelay2.ToString() + "," + globalclass.alarmdelay2.ToString() + Environment.NewLine);
                                        retryval = 0;
                                        checktimer.Enabled = true;

                                        while (checkit < 13)
                                            Application.DoEvents();

                                        checktimer.Enabled = false;
                                        retryval = 0;

                                        // Only exactly 14 aborts after the humidity #AS.
                                        if (checkit == 14)
                                        {
                                            return false;
                                        }
                                    }
                                }
                                else
                                    if (checkit == 14)
                                    {
                                        // Channel 1 #AS rejected.
                                        return false;
                                    }

                                // Leaves the type stage with checkit at 1 so the #DS wait starts
                                // below 3.
                                checkit = 1;
                            }

                    readingval.Text = "";
                    // Sends realhostip with the fixed second field 10080, separated by a comma.
                    serialPort1.WriteLine("#DS=" + globalclass.realhostip + ",10080" + Environment.NewLine);
                    retryval = 0;
                    checktimer.Enabled = true;

                    // Ends at 3 or more: 3 continues, 4 returns false and 100 starts port
                    // recovery.
                    while (checkit < 3)
                        Application.DoEvents();

                    // #DS accepted.
                    if (checkit == 3) {
                        readingval.Text = "";
                        // Takes no arguments. A reply of 5 continues, 6 returns false and 100
                        // starts port recovery.
                        serialPort1.WriteLine("#PK" + Environment.NewLine);
                        retryval = 0;
                        checktimer.Enabled = true;

                        while (checkit < 5)
                            Application.DoEvents();

                        // #PK accepted.
                        if (checkit == 5) {
                            // testmacaddress holds sensormac only while the #TC reply is awaited,
                            // and it is cleared right after, whatever the result.
                            globalclass.testmacaddress = globalclass.sensormac;
                            readingval.Text = "";
                            // Last serial command. 7 moves on to the database, 8 returns false and
                            // 100 starts port recovery.
                            serialPort1.WriteLine("#TC" + Environment.NewLine);
                            retryval = 0;
                            checktimer.Enabled = true;

                            // Ends once checkit reaches 7 or more.
                            while (checkit < 7)
                                Application.DoEvents();

                            // Cleared before the reply value is examined, so no outcome keeps it
                            // set.
                            globalclass.testmacaddress = "";

                            // Every database step below runs only after all serial stages were
                            // accepted.
                            if (checkit == 7) {
                                // Set true only by a data-store step that succeeds, so a row
                                // written without its data store still makes the method return
                                // false.
                                bool savedassoc = false;

                                // globalclass.macaddress is copied from sensormac and is the key
                                // for every query below.
                                globalclass.macaddress = globalclass.sensormac;

                                int sensorno = 0;
                                bool foundone = false;

                                // Counts rows with this MAC to choose between refreshing an
                                // existing row and inserting a new one.
                                OleDbCommand dbcmd1 = new OleDbCommand("SELECT count(*) from sensors where macaddress = ?", globalclass.dbconn);
                                dbcmd1.Parameters.AddWithValue("@macaddress", globalclass.macaddress.ToString());

                                // An existing sensor keeps its row.
                                if (Convert.ToInt32(dbcmd1.ExecuteScalar()) > 0) {
                                    dbcmd1 = new OleDbCommand("SELECT sensorno from sensors where macaddress = ?", globalclass.dbconn);
                                    dbcmd1.Parameters.AddWithValue("@macaddress", globalclass.macaddress.ToString());
                                    // Read for the existing row; the update path below does not
                                    // write sensorno back.
                                    sensorno = Convert.ToInt32(dbcmd1.ExecuteScalar());
                                    foundone = true;
                                }
                                else {
                                    // A new sensor gets a sensorno one above the current maximum,
                                    // and an empty table gives DBNull, so numbering starts at 1.
                                    // With sensornos 1, 2 and 5 present, the new one is 6.
                                    dbcmd1 = new OleDbCommand("SELECT max(sensorno) from sensors", globalclass.dbconn);

                                    // The scalar query runs twice, once for the DBNull test and
                                    // once to read the value.
                                    if (dbcmd1.ExecuteScalar() != DBNull.Value)
                                        sensorno = Convert.ToInt32(dbcmd1.ExecuteScalar());
                                    else
                                        sensorno = 0;

                                    // Applies the +1 to both cases, turning 0 for an empty table
                                    // into 1.
                                    sensorno = sensorno + 1;
                                }

                                // Disposes the last command; later steps each build a fresh
                                // command in dbcmd1.
                                dbcmd1.Dispose();

                                int theid;

                                // The existing-sensor path resets that sensor's data store,
                                // rewrites its row in place, clears its sensorsup rows and returns
                                // without inserting anything.
                                if (foundone) {
                                    dbcmd1 = new OleDbCommand("SELECT sensorid from sensors where macaddress = ?", globalclass.dbconn);
                                    dbcmd1.Parameters.AddWithValue("@macaddress", globalclass.macaddress.ToString());

                                    // If the row has no sensorid, the data-store step is skipped
                                    // and savedassoc stays false, yet the UPDATE and the sensorsup
                                    // delete below still run.
                                    if (dbcmd1.ExecuteScalar() != DBNull.Value) {
                                        theid = Convert.ToInt32(dbcmd1.ExecuteScalar());
                                        // Disposed before dbcmd1 is replaced by the UPDATE
                                        // command.
                                        dbcmd1.Dispose();

                                        // Set true first, and cleared again if the data-store call
                                        // below fails.
                                        savedassoc = true;

                                        // useSQL picks the store. With SQL, replaceSQLdata must
                                        // succeed and deleteAllData then runs for the same id;
                                        // otherwise createCSV is called. Each reports failure by
                                        // returning false.
                                        if (globalclass.useSQL) {
                                            // A failure shows a message and clears savedassoc, but
                                            // the row update below still runs.
                                            if (!sqlBits.replaceSQLdata(theid, true)) {
                                                MessageBox.Show(Config.getTrans("msgbox", "", "Error creating SQL data file"));
                                                savedassoc = false;
                                            }
                                            else
                                                sqlBits.deleteAllData(theid);
                                        }
                                        else
                                            if (!globalclass.createCSV(theid, false, true, true, false)) {
                                                // globalclass.sensorDebug is appended to the
                                                // message.
                                                MessageBox.Show(Config.getTrans("msgbox", "", "Error creating data file") + globalclass.sensorDebug);
                                                savedassoc = false;
                                            }
                                    }

                                    // The test here is an exact match for 'el-wifi-dtc' but a
                                    // substring match for 'el-wifi-dtp', while the serial stage
                                    // used substring matches for both.
                                    if (globalclass.sensortype.ToLower() == "el-wifi-dtc" || globalclass.sensortype.ToLower().Contains("el-wifi-dtp")) {
                                        // OLE DB binds '?' markers by position, not by the @
                                        // names, so the AddWithValue calls must stay in the column
                                        // order of the SQL. The row keeps its sensorno and so;
                                        // updated is reset to 0, dateadded is set to now(), and
                                        // maxrecdate, maxreaddate and maxsamplestart are set to
                                        // null.
                                        dbcmd1 = new OleDbCommand("UPDATE sensors set sensorname = ?, tempunit = ?, ipaddress = ?, dateadded = now(), sampleperiod = ?, oldsampleperiod = ?, nosamples = ?, tempminalarm = ?, tempmin = ?, tempmaxalarm = ?, tempmax = ?, humidminalarm = ?, humidmin = ?, humidmaxalarm = ?, humidmax = ?, tempalarmhold = ?, humidalarmhold = ?, updated = 0, ssid = ?, sensortype = ?, firmwareversion = ?, probetype = ?, alarmdelay = ?, audit = ?, adaptorname = ?, channel2alarmdelay = ?, tempmin_label = ?, tempmax_label = ?, humidmin_label = ?, humidmax_label = ?, maxrecdate = null, maxreaddate = null, maxsamplestart = null, maxnoprobes = ?, fullsensorfv = ?,ch1name = ?, ch2name = ? where macaddress = ?", globalclass.dbconn);
                                        dbcmd1.Parameters.AddWithValue("@sensorname", globalclass.sensorname);
                                        dbcmd1.Parameters.AddWithValue("@tempunit", globalclass.tempunit);
                                        dbcmd1.Parameters.AddWithValue("@ipaddress", globalclass.sensorip ?? "");
                                        dbcmd1.Parameters.AddWithValue("@sampleperiod", globalclass.sampleperiod);
                                        // oldsampleperiod receives the same value as sampleperiod.
                                        dbcmd1.Parameters.AddWithValue("@oldsampleperiod", globalclass.sampleperiod);
                                        dbcmd1.Parameters.AddWithValue("@nosamples", globalclass.nosamples);
                                        dbcmd1.Parameters.AddWithValue("@tempminalarm", globalclass.tempminalarm);
                                        dbcmd1.Parameters.AddWithValue("@tempmin", globalclass.tempmin);
                                        dbcmd1.Parameters.AddWithValue("@tempmaxalarm", globalclass.tempmaxalarm);
                                        dbcmd1.Parameters.AddWithValue("@tempmax", globalclass.tempmax);
                                        // For two-channel sensors, the humidity columns store the
                                        // channel 2 temperature alarm settings.
                                        dbcmd1.Parameters.AddWithValue("@humidminalarm", globalclass.tempminalarm2);
                                        dbcmd1.Parameters.AddWithValue("@humidmin", globalclass.tempmin2);
                                        dbcmd1.Parameters.AddWithValue("@humidmaxalarm", globalclass.tempmaxalarm2);
                                        dbcmd1.Parameters.AddWithValue("@humidmax", globalclass.tempmax2);
                                        dbcmd1.Parameters.AddWithValue("@tempalarmhold", globalclass.tempalarmhold);
                                        dbcmd1.Parameters.AddWithValue("@humidalarmhold", globalclass.tempalarmhold2);
                                        dbcmd1.Parameters.AddWithValue("@ssid", globalclass.ssid);
                                        dbcmd1.Parameters.AddWithValue("@sensortype", globalclass.sensortype);
                                        dbcmd1.Parameters.AddWithValue("@firmwareversion", globalclass.sensorfv ?? "");
                                        dbcmd1.Parameters.AddWithValue("@probetype", globalclass.probetype);
                                        dbcmd1.Parameters.AddWithValue("@alarmdelay", globalclass.alarmdelay);
                                        dbcmd1.Parameters.AddWithValue("@audit", globalclass.audit);
                                        dbcmd1.Parameters.AddWithValue("@adaptorname", globalclass.networkadaptor);
                                        dbcmd1.Parameters.AddWithValue("@channel2alarmdelay", globalclass.alarmdelay2);
                                        dbcmd1.Parameters.AddWithValue("@tempmin_label", globalclass.tempmin_label);
                                        dbcmd1.Parameters.AddWithValue("@tempmax_label", globalclass.tempmax_label);
                                        dbcmd1.Parameters.AddWithValue("@humidmin_label", globalclass.tempmin2_label);
                                        dbcmd1.Parameters.AddWithValue("@humidmax_label", globalclass.tempmax2_label);
                                        dbcmd1.Parameters.AddWithValue("@maxnoprobes", globalclass.noprobes);
                                        // fullsensorfv is bound as its string form.
                                        dbcmd1.Parameters.AddWithValue("@fullsensorfv", globalclass.fullsensorfv.ToString());
                                        dbcmd1.Parameters.AddWithValue("@ch1name", globalclass.channel1name ?? "");
                                        dbcmd1.Parameters.AddWithValue("@ch2name", globalclass.channel2name ?? "");
                                        // The MAC is bound last because it fills the single marker
                                        // in the WHERE clause.
                                        dbcmd1.Parameters.AddWithValue("@macaddress", globalclass.macaddress.ToString());
                                    }
                                    else {
                                        // Same UPDATE text as the two-channel case. Only the
                                        // values bound to the humidity columns differ; here they
                                        // are the real humidity settings.
                                        dbcmd1 = new OleDbCommand("UPDATE sensors set sensorname = ?, tempunit = ?, ipaddress = ?, dateadded = now(), sampleperiod = ?, oldsampleperiod = ?, nosamples = ?, tempminalarm = ?, tempmin = ?, tempmaxalarm = ?, tempmax = ?, humidminalarm = ?, humidmin = ?, humidmaxalarm = ?, humidmax = ?, tempalarmhold = ?, humidalarmhold = ?, updated = 0, ssid = ?, sensortype = ?, firmwareversion = ?, probetype = ?, alarmdelay = ?, audit = ?, adaptorname = ?, channel2alarmdelay = ?, tempmin_label = ?, tempmax_label = ?, humidmin_label = ?, humidmax_label = ?, maxrecdate = null, maxreaddate = null, maxsamplestart = null, maxnoprobes = ?, fullsensorfv = ?,ch1name = ?, ch2name = ? where macaddress = ?", globalclass.dbconn);
                                        dbcmd1.Parameters.AddWithValue("@sensorname", globalclass.sensorname);
                                        dbcmd1.Parameters.AddWithValue("@tempunit", globalclass.tempunit);
                                        dbcmd1.Parameters.AddWithValue("@ipaddress", globalclass.sensorip ?? "");
                                        dbcmd1.Parameters.AddWithValue("@sampleperiod", globalclass.sampleperiod);
                                        dbcmd1.Parameters.AddWithValue("@oldsampleperiod", globalclass.sampleperiod);
                                        dbcmd1.Parameters.AddWithValue("@nosamples", globalclass.nosamples);
                                        dbcmd1.Parameters.AddWithValue("@tempminalarm", globalclass.tempminalarm);
                                        dbcmd1.Parameters.AddWithValue("@tempmin", globalclass.tempmin);
                                        dbcmd1.Parameters.AddWithValue("@tempmaxalarm", globalclass.tempmaxalarm);
                                        dbcmd1.Parameters.AddWithValue("@tempmax", globalclass.tempmax);
                                        // Humidity alarm fields fill the humidity columns here.
                                        dbcmd1.Parameters.AddWithValue("@humidminalarm", globalclass.humidminalarm);
                                        dbcmd1.Parameters.AddWithValue("@humidmin", globalclass.humidmin);
                                        dbcmd1.Parameters.AddWithValue("@humidmaxalarm", globalclass.humidmaxalarm);
                                        dbcmd1.Parameters.AddWithValue("@humidmax", globalclass.humidmax);
                                        dbcmd1.Parameters.AddWithValue("@tempalarmhold", globalclass.tempalarmhold);
                                        dbcmd1.Parameters.AddWithValue("@humidalarmhold", globalclass.humidalarmhold);
                                        dbcmd1.Parameters.AddWithValue("@ssid", globalclass.ssid);
                                        dbcmd1.Parameters.AddWithValue("@sensortype", globalclass.sensortype);
                                        dbcmd1.Parameters.AddWithValue("@firmwareversion", globalclass.sensorfv ?? "");
                                        dbcmd1.Parameters.AddWithValue("@probetype", globalclass.probetype);
                                        dbcmd1.Parameters.AddWithValue("@alarmdelay", globalclass.alarmdelay);
                                        dbcmd1.Parameters.AddWithValue("@audit", globalclass.audit);
                                        dbcmd1.Parameters.AddWithValue("@adaptorname", globalclass.networkadaptor);
                                        dbcmd1.Parameters.AddWithValue("@channel2alarmdelay", globalclass.alarmdelay2);
                                        // In both UPDATEs, the humidity label columns take the
                                        // channel 2 label fields.
                                        dbcmd1.Parameters.AddWithValue("@tempmin_label", globalclass.tempmin_label);
                                        dbcmd1.Parameters.AddWithValue("@tempmax_label", globalclass.tempmax_label);
                                        dbcmd1.Parameters.AddWithValue("@humidmin_label", globalclass.tempmin2_label);
                                        dbcmd1.Parameters.AddWithValue("@humidmax_label", globalclass.tempmax2_label);
                                        dbcmd1.Parameters.AddWithValue("@maxnoprobes", globalclass.noprobes);
                                        dbcmd1.Parameters.AddWithValue("@fullsensorfv", globalclass.fullsensorfv.ToString());
                                        dbcmd1.Parameters.AddWithValue("@ch1name", globalclass.channel1name ?? "");
                                        dbcmd1.Parameters.AddWithValue("@ch2name", globalclass.channel2name ?? "");
                                        dbcmd1.Parameters.AddWithValue("@macaddress", globalclass.macaddress.ToString());
                                    }

                                    // Each statement has its own catch, so a failed UPDATE still
                                    // lets the sensorsup delete run. Any failure shows a message
                                    // and makes the method return false.
                                    try {
                                        dbcmd1.ExecuteNonQuery();
                                    }
                                    catch (Exception dberr) {
                                        MessageBox.Show(Config.getTrans("msgbox", "", "Error saving to data") + Environment.NewLine + Environment.NewLine + dberr.Message.ToString());
                                        savedassoc = false;
                                    }

                                    // Removes any sensorsup rows for this MAC after the row is
                                    // rewritten.
                                    dbcmd1 = new OleDbCommand("DELETE from sensorsup where macaddress = ?", globalclass.dbconn);
                                    dbcmd1.Parameters.AddWithValue("@macaddress", globalclass.macaddress.ToString());

                                    try {
                                        dbcmd1.ExecuteNonQuery();
                                    }
                                    catch (Exception dberr) {
                                        MessageBox.Show(Config.getTrans("msgbox", "", "Error saving to data") + Environment.NewLine + Environment.NewLine + dberr.Message.ToString());
                                        savedassoc = false;
                                    }

                                    // Disposes the delete command; earlier commands in this branch
                                    // were replaced without disposal.
                                    dbcmd1.Dispose();
                                    // Ends the existing-sensor path, so the insert below runs only
                                    // for a MAC not yet in sensors.
                                    return savedassoc;
                                }

                                // A new sensor's so is one above the largest existing value, or 1
                                // when the table is empty; with so values up to 7, the new row
                                // gets 8.
                                dbcmd1 = new OleDbCommand("SELECT max(so) from sensors", globalclass.dbconn);
                                int so = 0;

                                // As with sensorno, the scalar query runs once for the DBNull test
                                // and again to read it.
                                if (dbcmd1.ExecuteScalar() != DBNull.Value)
                                    so = Convert.ToInt32(dbcmd1.ExecuteScalar()) + 1;
                                else
                                    so = 1;

                                // Stays -1 unless the new row's id is read back; the sensorsup
                                // deletes below use it either way.
                                int sensorrid = -1;

                                // Set by a failed INSERT or a failed id read-back, and it skips
                                // every later data-store step.
                                bool baddbsave = false;

                                String dbsql = "";

                                // Uses the same exact-versus-substring type test as the update
                                // path.
                                if (globalclass.sensortype.ToLower() == "el-wifi-dtc" || globalclass.sensortype.ToLower().Contains("el-wifi-dtp")) {
                                    // updated and resetalarm are the literal 0 and dateadded is
                                    // now() inside VALUES, so those three columns get no
                                    // parameter. Every other marker needs an AddWithValue in the
                                    // same position as its column.
                                    dbsql = "INSERT INTO sensors(sensorno,macaddress,sensorname,tempunit,ipaddress,dateadded,sampleperiod,oldsampleperiod,nosamples,tempminalarm,tempmin,tempmaxalarm,tempmax,humidminalarm,humidmin,humidmaxalarm,humidmax,tempalarmhold,humidalarmhold,updated,so,ssid,sensortype,firmwareversion,probetype,probetype2,alarmdelay,audit,resetalarm,adaptorname,channel2alarmdelay,tempmin_label,tempmax_label,humidmin_label,humidmax_label,maxnoprobes,fullsensorfv,ch1name,ch2name) VALUES (?,?,?,?,?,now(),?,?,?,?,?,?,?,?,?,?,?,?,?,0,?,?,?,?,?,?,?,?,0,?,?,?,?,?,?,?,?,?,?)";
                                    dbcmd1 = new OleDbCommand(dbsql, globalclass.dbconn);
                                    dbcmd1.Parameters.AddWithValue("@sensorno", sensorno);
                                    dbcmd1.Parameters.AddWithValue("@macaddress", globalclass.macaddress.ToString());
                                    dbcmd1.Parameters.AddWithValue("@sensorname", globalclass.sensorname);
                                    dbcmd1.Parameters.AddWithValue("@tempunit", globalclass.tempunit);
                                    dbcmd1.Parameters.AddWithValue("@ipaddress", globalclass.sensorip ?? "");
                                    dbcmd1.Parameters.AddWithValue("@sampleperiod", globalclass.sampleperiod);
                                    // oldsampleperiod starts equal to sampleperiod.
                                    dbcmd1.Parameters.AddWithValue("@oldsampleperiod", globalclass.sampleperiod);
                                    dbcmd1.Parameters.AddWithValue("@nosamples", globalclass.nosamples);
                                    dbcmd1.Parameters.AddWithValue("@tempminalarm", globalclass.tempminalarm);
                                    dbcmd1.Parameters.AddWithValue("@tempmin", globalclass.tempmin);
                                    dbcmd1.Parameters.AddWithValue("@tempmaxalarm", globalclass.tempmaxalarm);
                                    dbcmd1.Parameters.AddWithValue("@tempmax", globalclass.tempmax);
                                    // As in the UPDATE, the channel 2 temperature settings fill
                                    // the humidity columns.
                                    dbcmd1.Parameters.AddWithValue("@humidminalarm", globalclass.tempminalarm2);
                                    dbcmd1.Parameters.AddWithValue("@humidmin", globalclass.tempmin2);
                                    dbcmd1.Parameters.AddWithValue("@humidmaxalarm", globalclass.tempmaxalarm2);
                                    dbcmd1.Parameters.AddWithValue("@humidmax", globalclass.tempmax2);
                                    dbcmd1.Parameters.AddWithValue("@tempalarmhold", globalclass.tempalarmhold);
                                    dbcmd1.Parameters.AddWithValue("@humidalarmhold", globalclass.tempalarmhold2);
                                    // so is bound after humidalarmhold, matching its place in the
                                    // column list.
                                    dbcmd1.Parameters.AddWithValue("@so", so);
                                    dbcmd1.Parameters.AddWithValue("@ssid", globalclass.ssid);
                                    dbcmd1.Parameters.AddWithValue("@sensortype", globalclass.sensortype);
                                    dbcmd1.Parameters.AddWithValue("@firmwareversion", globalclass.sensorfv ?? "");
                                    dbcmd1.Parameters.AddWithValue("@probetype", globalclass.probetype);
                                    // Only this two-channel insert writes probetype2.
                                    dbcmd1.Parameters.AddWithValue("@probetype2", globalclass.probetype2);
                                    dbcmd1.Parameters.AddWithValue("@alarmdelay", globalclass.alarmdelay);
                                    dbcmd1.Parameters.AddWithValue("@audit", globalclass.audit);
                                    dbcmd1.Parameters.AddWithValue("@adaptorname", globalclass.networkadaptor);
                                    dbcmd1.Parameters.AddWithValue("@channel2alarmdelay", globalclass.alarmdelay2);
                                    dbcmd1.Parameters.AddWithValue("@tempmin_label", globalclass.tempmin_label);
                                    dbcmd1.Parameters.AddWithValue("@tempmax_label", globalclass.tempmax_label);
                                    dbcmd1.Parameters.AddWithValue("@humidmin_label", globalclass.tempmin2_label);
                                    dbcmd1.Parameters.AddWithValue("@humidmax_label", globalclass.tempmax2_label);
                                    dbcmd1.Parameters.AddWithValue("@maxnoprobes", globalclass.noprobes);
                                    dbcmd1.Parameters.AddWithValue("@fullsensorfv", globalclass.fullsensorfv.ToString());
                                    dbcmd1.Parameters.AddWithValue("@ch1name", globalclass.channel1name ?? "");
                                    dbcmd1.Parameters.AddWithValue("@ch2name", globalclass.channel2name ?? "");
                                }
                                else {
                                    // Same insert without probetype2; here the humidity columns
                                    // take the humidity settings.
                                    dbsql = "INSERT INTO sensors(sensorno,macaddress,sensorname,tempunit,ipaddress,dateadded,sampleperiod,oldsampleperiod,nosamples,tempminalarm,tempmin,tempmaxalarm,tempmax,humidminalarm,humidmin,humidmaxalarm,humidmax,tempalarmhold,humidalarmhold,updated,so,ssid,sensortype,firmwareversion,probetype,alarmdelay,audit,resetalarm,adaptorname,channel2alarmdelay,tempmin_label,tempmax_label,humidmin_label,humidmax_label,maxnoprobes,fullsensorfv,ch1name,ch2name) VALUES (?,?,?,?,?,now(),?,?,?,?,?,?,?,?,?,?,?,?,?,0,?,?,?,?,?,?,?,0,?,?,?,?,?,?,?,?,?,?)";
                                    dbcmd1 = new OleDbCommand(dbsql, globalclass.dbconn);
                                    dbcmd1.Parameters.AddWithValue("@sensorno", sensorno);
                                    dbcmd1.Parameters.AddWithValue("@macaddress", globalclass.macaddress.ToString());
                                    dbcmd1.Parameters.AddWithValue("@sensorname", globalclass.sensorname);
                                    dbcmd1.Parameters.AddWithValue("@tempunit", globalclass.tempunit);
                                    dbcmd1.Parameters.AddWithValue("@ipaddress", globalclass.sensorip ?? "");
                                    dbcmd1.Parameters.AddWithValue("@sampleperiod", globalclass.sampleperiod);
                                    dbcmd1.Parameters.AddWithValue("@oldsampleperiod", globalclass.sampleperiod);
                                    dbcmd1.Parameters.AddWithValue("@nosamples", globalclass.nosamples);
                                    dbcmd1.Parameters.AddWithValue("@tempminalarm", globalclass.tempminalarm);
                                    dbcmd1.Parameters.AddWithValue("@tempmin", globalclass.tempmin);
                                    dbcmd1.Parameters.AddWithValue("@tempmaxalarm", globalclass.tempmaxalarm);
                                    dbcmd1.Parameters.AddWithValue("@tempmax", globalclass.tempmax);
                                    dbcmd1.Parameters.AddWithValue("@humidminalarm", globalclass.humidminalarm);
                                    dbcmd1.Parameters.AddWithValue("@humidmin", globalclass.humidmin);
                                    dbcmd1.Parameters.AddWithValue("@humidmaxalarm", globalclass.humidmaxalarm);
                                    dbcmd1.Parameters.AddWithValue("@humidmax", globalclass.humidmax);
                                    dbcmd1.Parameters.AddWithValue("@tempalarmhold", globalclass.tempalarmhold);
                                    dbcmd1.Parameters.AddWithValue("@humidalarmhold", globalclass.humidalarmhold);
                                    dbcmd1.Parameters.AddWithValue("@so", so);
                                    dbcmd1.Parameters.AddWithValue("@ssid", globalclass.ssid);
                                    dbcmd1.Parameters.AddWithValue("@sensortype", globalclass.sensortype);
                                    dbcmd1.Parameters.AddWithValue("@firmwareversion", globalclass.sensorfv ?? "");
                                    dbcmd1.Parameters.AddWithValue("@probetype", globalclass.probetype);
                                    dbcmd1.Parameters.AddWithValue("@alarmdelay", globalclass.alarmdelay);
                                    dbcmd1.Parameters.AddWithValue("@audit", globalclass.audit);
                                    dbcmd1.Parameters.AddWithValue("@adaptorname", globalclass.networkadaptor);
                                    dbcmd1.Parameters.AddWithValue("@channel2alarmdelay", globalclass.alarmdelay2);
                                    dbcmd1.Parameters.AddWithValue("@tempmin_label", globalclass.tempmin_label);
                                    dbcmd1.Parameters.AddWithValue("@tempmax_label", globalclass.tempmax_label);
                                    dbcmd1.Parameters.AddWithValue("@humidmin_label", globalclass.tempmin2_label);
                                    dbcmd1.Parameters.AddWithValue("@humidmax_label", globalclass.tempmax2_label);
                                    dbcmd1.Parameters.AddWithValue("@maxnoprobes", globalclass.noprobes);
                                    dbcmd1.Parameters.AddWithValue("@fullsensorfv", globalclass.fullsensorfv.ToString());
                                    dbcmd1.Parameters.AddWithValue("@ch1name", globalclass.channel1name ?? "");
                                    dbcmd1.Parameters.AddWithValue("@ch2name", globalclass.channel2name ?? "");
                                }

                                // A failed INSERT is recorded rather than shown at once, so the
                                // message below can include the SQL text.
                                try {
                                    dbcmd1.ExecuteNonQuery();
                                }
                                catch (Exception dberr) {
                                    // The error text is kept in debug for that message.
                                    debug = dberr.Message.ToString();
                                    baddbsave = true;
                                }

                                // The id read-back and data-store creation run only after a
                                // successful insert.
                                if (!baddbsave) {
                                    // Reads back the id of the row just inserted by taking the
                                    // largest sensorid for this MAC.
                                    dbcmd1 = new OleDbCommand("SELECT max(sensorid) from sensors where macaddress = ?", globalclass.dbconn);
                                    dbcmd1.Parameters.AddWithValue("@macaddress", globalclass.macaddress.ToString());

                                    try {
                                        // An empty result is DBNull, which Convert.ToInt32 rejects
                                        // with an exception; it is caught here as a failed save.
                                        sensorrid = Convert.ToInt32(dbcmd1.ExecuteScalar());
                                    }
                                    catch {
                                        baddbsave = true;
                                    }

                                    if (!baddbsave) {
                                        // Creates the data store for the new id. savedassoc
                                        // becomes true only when the chosen call succeeds.
                                        if (globalclass.useSQL) {
                                            if (!sqlBits.createSQLData(sensorrid, true)) {
                                                MessageBox.Show(Config.getTrans("msgbox", "", "Error Creating SQL Data File"));
                                            }
                                            else
                                                savedassoc = true;
                                        }
                                        else {
                                            // Calls archiveIt on the folder named by
                                            // Config.softwarename under the Personal special
                                            // folder before createData builds the new data file.
                                            globalclass.archiveIt(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), Config.softwarename), sensorrid);

                                            if (!globalclass.createData(sensorrid)) {
                                                MessageBox.Show(Config.getTrans("msgbox", "", "Error Creating Data File") + globalclass.sensorDebug);
                                            }
                                            else {
                                                // recreateData is set only on the file path, not on
                                                // the SQL path.
                                                globalclass.recreateData = true;
                                                savedassoc = true;
                                            }
                                        }
                                    }
                                    else {
                                        // The insert worked but the new id could not be read, so
                                        // savedassoc stays false.
                                        MessageBox.Show(Config.getTrans("msgbox", "", "Error identifying sensor"));
                                    }
                                }
                                else {
                                    // This message is not passed through Config.getTrans, and it
                                    // shows the failed SQL.
                                    MessageBox.Show("Error saving sensor data" + Environment.NewLine + Environment.NewLine + "Error Message: " + debug + Environment.NewLine + Environment.NewLine + dbsql);
                                }

                                // Runs even after a failed insert, when sensorrid is still -1 and
                                // the statement becomes 'DELETE from sensorsup where sensorid =
                                // -1'. Its failure shows a message but does not change savedassoc.
                                dbcmd1 = new OleDbCommand("DELETE from sensorsup where sensorid = " + sensorrid.ToString(), globalclass.dbconn);

                                try {
                                    dbcmd1.ExecuteNonQuery();
                                }
                                catch (Exception dberr) {
                                    MessageBox.Show(Config.getTrans("msgbox", "", "Error saving to data") + Environment.NewLine + Environment.NewLine + dberr.Message.ToString());
                                }

                                // Identical to the previous delete and handled the same way.
                                dbcmd1 = new OleDbCommand("DELETE from sensorsup where sensorid = " + sensorrid.ToString(), globalclass.dbconn);

                                try {
                                    dbcmd1.ExecuteNonQuery();
                                }
                                catch (Exception dberr) {
                                    MessageBox.Show(Config.getTrans("msgbox", "", "Error saving to data") + Environment.NewLine + Environment.NewLine + dberr.Message.ToString());
                                }

                                dbcmd1.Dispose();
                                // The result depends only on the data-store step; the sensorsup
                                // deletes do not change it.
                                return savedassoc;
                            }
                            else
                                if (checkit == 100) {
                                    // Port recovery, entered when the #TC reply sets checkit to
                                    // 100. Each pass reopens the port if it is closed, sends #AK
                                    // and waits for 101 or more. Exactly 101 restarts the whole
                                    // sequence from #SC, and anything else counts as a failed
                                    // attempt.
                                    while (true) {
                                        // An exception from Open is caught by the outer catch and
                                        // ends the call with false.
                                        if (!serialPort1.IsOpen)
                                            serialPort1.Open();
                                        // Takes no arguments.
                                        serialPort1.WriteLine("#AK" + Environment.NewLine);
                                        retryval = 0;
                                        readingval.Text = "";
                                        // The interval is changed here and this method never puts
                                        // it back, so later waits, including those after goto
                                        // restart, run with 500.
                                        checktimer.Interval = 500;
                                        checktimer.Enabled = true;

                                        // Ends once checkit reaches 101 or more.
                                        while (checkit < 101)
                                            Application.DoEvents();

                                        checktimer.Enabled = false;

                                        // Restarting keeps portretrycnt, so failures from earlier
                                        // recoveries in this call still count.
                                        if (checkit == 101)
                                            goto restart;
                                        else
                                            if (portretrycnt >= 3) {
                                                // Fourth failed #AK in this call.
                                                portretrycnt = 0;
                                                return false;
                                            }

                                        // Back to 100 so the next wait again starts below 101.
                                        portretrycnt++;
                                        checkit = 100;
                                    }
                                }
                                else
                                    if (checkit == 8) {
                                        // #TC rejected.
                                        return false;
                                    }
                        }
                        else
                            if (checkit == 100) {
                                // Same recovery loop, entered from the #PK reply.
                                while (true) {
                                    if (!serialPort1.IsOpen)
                                        serialPort1.Open();
                                    serialPort1.WriteLine("#AK" + Environment.NewLine);
                                    retryval = 0;
                                    readingval.Text = "";
                                    checktimer.Interval = 500;
                                    checktimer.Enabled = true;

                                    while (checkit < 101)
                                        Application.DoEvents();

                                    checktimer.Enabled = false;

                                    if (checkit == 101)
                                        goto restart;
                                    else
                                        if (portretrycnt >= 3) {
                                            portretrycnt = 0;
                                            return false;
                                        }

                                    portretrycnt++;
                                    checkit = 100;
                                }
                            }
                            else
                                if (checkit == 6) {
                                    // #PK rejected.
                                    return false;
                                }
                    }
                    else
                        if (checkit == 100) {
                            // Same recovery loop, entered from the #DS reply.
                            while (true) {
                                if (!serialPort1.IsOpen)
                                    serialPort1.Open();
                                serialPort1.WriteLine("#AK" + Environment.NewLine);
                                retryval = 0;
                                readingval.Text = "";
                                checktimer.Interval = 500;
                                checktimer.Enabled = true;

                                while (checkit < 101)
                                    Application.DoEvents();

                                checktimer.Enabled = false;

                                if (checkit == 101)
                                    goto restart;
                                else
                                    if (portretrycnt >= 3) {
                                        portretrycnt = 0;
                                        return false;
                                    }

                                portretrycnt++;
                                checkit = 100;
                            }
                        }
                        else
                            if (checkit == 4) {
                                // #DS rejected.
                                return false;
                            }
                }
                else
                    if (checkit == 100) {
                        // Same recovery loop, entered from the first #SC reply.
                        while (true) {
                            if (!serialPort1.IsOpen)
                                serialPort1.Open();
                            serialPort1.WriteLine("#AK" + Environment.NewLine);
                            retryval = 0;
                            readingval.Text = "";
                            checktimer.Interval = 500;
                            checktimer.Enabled = true;

                            while (checkit < 101)
                                Application.DoEvents();

                            checktimer.Enabled = false;

                            if (checkit == 101)
                                goto restart;
                            else
                                if (portretrycnt >= 3) {
                                    portretrycnt = 0;
                                    return false;
                                }

                            portretrycnt++;
                            checkit = 100;
                        }
                    }
                    else
                        if (checkit == 2) {
                            // #SC rejected.
                            return false;
                        }
            }
            catch {
                // Any exception in the body, such as a write to a closed port, a failed Open or a
                // database error with no catch of its own, ends the call with false. A row already
                // inserted or updated stays in place.
                return false;
            }

            // Reached only when a stage ends on a checkit value that no branch tests, for example
            // 15 after #SC or 9 after #DS.
            return true;
        }
    }
}
