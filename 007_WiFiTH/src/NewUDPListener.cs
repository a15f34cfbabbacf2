/*
 * Receives UDP datagrams from temperature and humidity sensors on port 8010 inside a hidden 10×10
 * form. Each sender is matched by its six-byte address against the sensors table, and readings,
 * battery, alarm and error state are saved to the OleDb database and to per-sensor .wdf or .sdf
 * files. The Load handler fills the static loggers table, binds the socket and posts the first
 * receive. OnReceive handles one datagram, reposts the receive and replies with acknowledge or
 * configuration packets. The fields closing, packetsProc, restartUDP and sendar are shared between
 * the socket callback and the UI timers, which drive shutdown, socket rebuild, retry pacing and
 * close polling.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Net;
using System.Text;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using System.Net.Sockets;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

namespace WiFi_TH
{
    /// <summary>
    /// A hidden host form for the listener. It has no controls and is pinned at 10×10 without
    /// border, control box or taskbar button; it exists to own the socket, the five timers and the
    /// message loop they tick on. The outerwin passed to the constructor is told through
    /// hidelistener when this form has shut down and whether restartUDP was requested. The socket
    /// callback runs on a pool thread and shares closing, packetsProc, sendar and receivedBytes
    /// with timer handlers that run on the UI thread.
    /// </summary>
    public class NewUDPListener : Form
    {
        // define datatable for Logger information
        public static DataTable loggers = new DataTable();
        // define worker arrays
        private string[] hostiparr;
        // build event pending holder
        private Boolean gobuild;
        // define forceclose flag
        private bool forceClose;

        // Eventlog used to generate event log entries.
        private EventLog eventLog1 = new EventLog();
       // define windows parent
        private outerwin m_parent;
            // EndPoint for the source(sensor) in response
        EndPoint epSender;
        // Network socket that we use to recieve packets from the sensor
        Socket serverSocket;
        // Address and port of sensors
        IPEndPoint ipeSender = new IPEndPoint(IPAddress.Any,8010);
        // Buffer to store the received message
        byte[] receivedBytes = new Byte[1400];
        // define restart flag
        private Boolean restartUDP;
        // define closing flag
        private Boolean closing;
        // define current host ip
        public static string hostip;
        // define host ips
        public static string[] hostips;
        // define subnets
        public static string[] subnets;
        // define downsensor id
        private int delsensorid;
        // define reset flag
        private Boolean doneReset;
        // define replace data array
        private message1 delheader;
        // define replace array
        private byte[] delreads;
        // define packets being processed
        private short packetsProc;
        // define check date
        DateTime checkdate = new DateTime(2012, 03, 23);
        // define DIB data lengths by data type
        public byte[] dibLengths = new byte[] { 0, 1, 1, 2, 2, 4, 4, 8, 8, 4, 8, 0, 0, 4, 16, 6 };

        // define form components
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Shutdown timer, 500 ms. It stays off until a failure path, checkCloseTimer or a repeated
        /// receive error sets Enabled. Its tick turns itself off, waits for packetsProc to drain,
        /// sets safe_to_close, closes the socket and reports restartUDP to the parent window.
        /// </summary>
        private System.Windows.Forms.Timer timer1;
        /// <summary>
        /// Socket rebuild timer, one second. Only OnSend enables it, after a failed send. Its tick
        /// acts only while globalclass.restartlisten is set: it closes and rebinds the socket and
        /// then clears that flag.
        /// </summary>
        private System.Windows.Forms.Timer timer2;
        /// <summary>
        /// Pacing timer, one second; its tick only sets gobuild. saveReadings and raiseError clear
        /// gobuild, enable this timer and spin on Application.DoEvents until the tick sets it, then
        /// disable it again. This gives a wait of about one second between rebuild attempts.
        /// </summary>
        private System.Windows.Forms.Timer timer3;
        /// <summary>
        /// Close poll, one second, and the only timer enabled from the start. Each tick disables
        /// it, reads request_close from the closing table and checks globalclass.restartlisten. It
        /// re-enables itself only when the read succeeded and neither value asks for a shutdown.
        /// </summary>
        private System.Windows.Forms.Timer checkCloseTimer;
        /// <summary>
        /// Ten-second guard for the shutdown waits. FormClosing and timer1_Tick enable it before
        /// looping until packetsProc is zero. Its tick sets packetsProc to 0, so those loops end
        /// even when the count never drains by itself.
        /// </summary>
        private System.Windows.Forms.Timer timeOutTimer;

        // define get sensors
        public Boolean getSensors()
        {
            // Rebuilds the static loggers table from the sensors table, priming each row with the
            // last stored temperature, humidity, read and receive dates and sample start. For
            // non-alert sensors with no stored temperature, the per-sensor data file is checked. A
            // missing file is copied from the blsensor template; an existing one is read back (SQL
            // through sqlBits.getSensorInfo, text from its last line) unless recreateData is set.
            // err ends up true only when a text file could neither be parsed nor passed through a
            // successful createCSV call, and then the method returns false.
            Boolean err = false;
            // attempt to read in sensor ids and serial numbers
            loggers.Dispose();
            // loggers is replaced by a new table rather than cleared. Its columns are then
            // addressed by position everywhere: 0 maccode, 1 sensorid, 2 temperature, 3 humidity,
            // 4 maxreaddate, 5 maxrecdate, 6 maxsamplestart, 7 busy, 8 inerror. Inserting a column
            // anywhere but at the end shifts every one of these indexes.
            loggers = new DataTable();
            // define columns
            DataColumn macCol = new DataColumn("maccode",System.Type.GetType("System.String"));
            DataColumn idCol = new DataColumn("sensorid", System.Type.GetType("System.Int32"));
            DataColumn tempCol = new DataColumn("temperature", System.Type.GetType("System.Single"));
            DataColumn humidCol = new DataColumn("humidity", System.Type.GetType("System.Int32"));
            DataColumn maxReadCol = new DataColumn("maxreaddate", System.Type.GetType("System.DateTime"));
            DataColumn maxrecCol = new DataColumn("maxrecdate", System.Type.GetType("System.DateTime"));
            DataColumn maxssCol = new DataColumn("maxsamplestart", System.Type.GetType("System.Int32"));
            DataColumn busyCol = new DataColumn("busy", System.Type.GetType("System.Int32"));
            DataColumn errorCol = new DataColumn("inerror", System.Type.GetType("System.Int32"));
            // add columns
            loggers.Columns.Add(macCol);
            loggers.Columns.Add(idCol);
            loggers.Columns.Add(tempCol);
            loggers.Columns.Add(humidCol);
            loggers.Columns.Add(maxReadCol);
            loggers.Columns.Add(maxrecCol);
            loggers.Columns.Add(maxssCol);
            loggers.Columns.Add(busyCol);
            loggers.Columns.Add(errorCol);

            // define the readings dataset
            DataSet rdgs = new DataSet();
            // The loop relies on the SELECT order by position: 0 sensorid, 1 macaddress, 2
            // temperature, 3 humidity, 4 maxreaddate, 5 maxrecdate, 6 maxsamplestart, 7 errorcode,
            // 8 sensortype. Reordering it changes every indexed read below. The adapter runs on
            // the shared globalclass.dbconn, and a Fill failure is not caught here, so it reaches
            // the caller.
            OleDbDataAdapter ad = new OleDbDataAdapter("SELECT sensorid, macaddress, temperature, humidity, maxreaddate, maxrecdate, maxsamplestart, errorcode, sensortype from sensors order by sensorid", globalclass.dbconn);

            // populate the sensors from the database stored information
            ad.Fill(rdgs);
            // check if any
            if (rdgs.Tables.Count > 0)
            {
                // One loggers row is built per sensors row. The positions are swapped: loggers
                // column 0 receives the MAC from query index 1, and column 1 receives the sensorid
                // from query index 0. The DataView searches further down compare loggers column 1
                // with query index 0 for that reason.
                for (int i = 0; i < rdgs.Tables[0].Rows.Count; i++)
                {
                    DataRow thisrow = loggers.NewRow();
                    thisrow[0] = rdgs.Tables[0].Rows[i][1].ToString();
                    thisrow[1] = rdgs.Tables[0].Rows[i][0].ToString();
                    // A non-null stored temperature means the database already holds values, so
                    // humidity, both dates and maxsamplestart are copied along with it. When it is
                    // DBNull these cells stay null, and the same DBNull test below routes the
                    // sensor to its data file instead.
                    if (rdgs.Tables[0].Rows[i][2] != System.DBNull.Value)
                    {
                        thisrow[2] = rdgs.Tables[0].Rows[i][2];
                        thisrow[3] = rdgs.Tables[0].Rows[i][3];
                        thisrow[4] = rdgs.Tables[0].Rows[i][4];
                        thisrow[5] = rdgs.Tables[0].Rows[i][5];
                        thisrow[6] = rdgs.Tables[0].Rows[i][6];
                    }
                    thisrow[7] = 0; // default busy to zero
                    // check for errors
                    if (rdgs.Tables[0].Rows[i][7] != System.DBNull.Value)
                    {
                        // errorcode maps to the inerror flag: any value above zero gives 1, while
                        // zero, negative and DBNull all give 0. Convert.ToInt32 throws for a
                        // non-numeric value, and that is not caught in this method.
                        if (Convert.ToInt32(rdgs.Tables[0].Rows[i][7]) > 0)
                        {
                            thisrow[8] = 1;
                        }
                        else
                        {
                            thisrow[8] = 0;
                        }
                    }
                    else
                    {
                        thisrow[8] = 0;
                    }
                    // The row joins loggers before its data file is examined. This lets the
                    // DataView searches after each createCSV call find a row with this sensorid
                    // and re-point thisrow at it; edits after that point go to whichever row the
                    // search returned.
                    loggers.Rows.Add(thisrow);
                    // check if a data file exists already
                    if (!rdgs.Tables[0].Rows[i][8].ToString().ToLower().Contains("alert") && rdgs.Tables[0].Rows[i][2] == System.DBNull.Value)
                    {
                        if(globalclass.useSQL){
                                // check if file already exists
                                if (File.Exists(Application.StartupPath + "\\Sensor_" + rdgs.Tables[0].Rows[i][1].ToString().Replace('.', '-') + ".sdf") == false)
                                {
                                    // A sensor with no .sdf yet gets a copy of blsensor.sdf, and
                                    // its row keeps the null reading cells because nothing is read
                                    // from the new copy. File.Copy throws if the template is
                                    // absent, which this method does not catch.
                                    File.Copy(Application.StartupPath + "\\blsensor.sdf", Application.StartupPath + "\\Sensor_" + rdgs.Tables[0].Rows[i][1].ToString().Replace('.', '-') + ".sdf");
                                }
                                else
                                {
                                    // With recreateData false, sqlBits.getSensorInfo receives the
                                    // row by reference together with the database row and fills it
                                    // from the existing file. The connection string names the same
                                    // file through the |DataDirectory| substitution instead of
                                    // StartupPath.
                                    if (globalclass.recreateData == false)
                                    {
                                        // update details from sqlfile
                                        sqlBits.getSensorInfo("Data Source=|DataDirectory|\\Sensor_" + rdgs.Tables[0].Rows[i][1].ToString().Replace('.', '-') + ".sdf", ref thisrow, rdgs.Tables[0].Rows[i]);
                                    }
                                }
                            
                        }
                        else
                        {

                            // check if file already exists
                            if (File.Exists(Application.StartupPath + "\\sensor" + rdgs.Tables[0].Rows[i][0].ToString() + ".wdf") == false)
                            {
                                // Text mode: a new sensor gets a copy of blsensor.wdf and nothing
                                // is parsed. Its loggers row keeps null reading cells until
                                // packets update the database.
                                File.Copy(Application.StartupPath + "\\blsensor.wdf", Application.StartupPath + "\\sensor" + rdgs.Tables[0].Rows[i][0].ToString() + ".wdf");

                            }
                            else
                            {
                                // An existing text file is read back only when recreateData is
                                // false. When it is true, the row keeps its nulls here, and a
                                // successful run clears recreateData at the end.
                                if (globalclass.recreateData == false)
                                {

                                    // update details from textfile
                                    StreamReader reader = new StreamReader(Application.StartupPath + "\\sensor" + rdgs.Tables[0].Rows[i][0].ToString() + ".wdf");
                                    // Only the last 90 bytes are read, by seeking 90 bytes before
                                    // the end. For a shorter file, seeking before the start
                                    // throws; the catch ignores it and ReadToEnd returns the whole
                                    // file from the beginning. The tail may begin mid-line, and
                                    // only its final line is used.
                                    try
                                    {
                                        reader.BaseStream.Seek(-90, SeekOrigin.End);
                                    }
                                    catch
                                    {
                                        // do nothing
                                    }
                                    string line = reader.ReadToEnd();
                                    reader.Close();
                                    reader.Dispose();
                                    string lastrow = "";
                                    // check for content
                                    int st = -1;
                                    // A tail of two characters or fewer counts as empty, and the
                                    // row is left as it is. Otherwise trailing CR and LF
                                    // characters are trimmed and lastrow becomes the text after
                                    // the last newline. With no newline in the tail, LastIndexOf
                                    // gives -1 and lastrow is the whole tail.
                                    if (line.Length > 2)
                                    {
                                        try
                                        {
                                            line = line.TrimEnd('\r', '\n');
                                            st = line.LastIndexOf('\n');
                                            lastrow = line.Substring(st + 1);
                                        }

                                        catch
                                        {
                                            // cannot work out where last good reading is so
                                            // use createcsv function to recreate file
                                            thisrow.AcceptChanges();
                                            // The recovery pattern repeated for each parse failure
                                            // in this method: AcceptChanges commits the row, then
                                            // createCSV is called for this sensorid with the fixed
                                            // flags shown. When it returns true, a DataView over
                                            // loggers' current rows is searched for a row whose
                                            // column 1 equals this sensorid, and thisrow is
                                            // re-pointed to it. When it returns false on this
                                            // path, err is not set and the row keeps its current
                                            // values.
                                            if (globalclass.createCSV(Convert.ToInt32(rdgs.Tables[0].Rows[i][0]), false, true, false, false))
                                            {
                                                DataView dv = new DataView(loggers);
                                                dv.RowStateFilter = DataViewRowState.CurrentRows;
                                                for (int j = 0; j < dv.Count; j++)
                                                {
                                                    if (dv[j][1].ToString() == rdgs.Tables[0].Rows[i][0].ToString())
                                                    {
                                                        thisrow = dv[j].Row;
                                                        break;
                                                    }
                                                }
                                                dv.Dispose();
                                            }
                                        }
                                        // if this is still text after trailing three items
                                        // it will be the header descriptor line                            
                                        // continue bactracking until reach a valid line
                                        if (lastrow.Contains("time") == false)
                                        {
                                            // A last line containing 'time' is taken as the header
                                            // row and left unparsed. Otherwise a data line is
                                            // expected in the form saveReadings writes: read
                                            // date-time, temperature, humidity, sample start,
                                            // received date-time. That is at least five
                                            // comma-separated fields; fewer sends the code
                                            // backwards through earlier lines.
                                            string[] words = lastrow.Split(',');
                                            if (words.Length >= 5)
                                            {
                                                // lastrow contains data
                                                try
                                                {
                                                    // Field mapping: words[1] is the temperature, parsed
                                                    // with the invariant culture so a dot decimal always
                                                    // works. words[2] is humidity as an integer,
                                                    // words[0] maxreaddate, words[4] maxrecdate and
                                                    // words[3] maxsamplestart. A humidity with a decimal
                                                    // part makes Convert.ToInt32 throw, and the row then
                                                    // takes the createCSV recovery.
                                                    thisrow[2] = Convert.ToSingle(words[1], CultureInfo.InvariantCulture);
                                                    thisrow[3] = Convert.ToInt32(words[2]);
                                                    // Dates are split by hand rather than parsed. A
                                                    // space separates date from time, '-' separates
                                                    // year, month and day, and ':' separates hour,
                                                    // minute and second, matching the unpadded form
                                                    // saveReadings writes, so '5' and '05' both work. A
                                                    // missing part or an impossible date throws into the
                                                    // catch.
                                                    string[] dd = words[0].Split(' ');
                                                    string[] spdd = dd[0].Split('-');
                                                    string[] tdd = dd[1].Split(':');
                                                    DateTime md1 = new DateTime(Convert.ToInt32(spdd[0]), Convert.ToInt32(spdd[1]), Convert.ToInt32(spdd[2]), Convert.ToInt32(tdd[0]), Convert.ToInt32(tdd[1]), Convert.ToInt32(tdd[2]));
                                                    dd = words[4].Split(' ');
                                                    spdd = dd[0].Split('-');
                                                    tdd = dd[1].Split(':');
                                                    DateTime md2 = new DateTime(Convert.ToInt32(spdd[0]), Convert.ToInt32(spdd[1]), Convert.ToInt32(spdd[2]), Convert.ToInt32(tdd[0]), Convert.ToInt32(tdd[1]), Convert.ToInt32(tdd[2]));
                                                    thisrow[4] = md1;
                                                    thisrow[5] = md2;
                                                    thisrow[6] = Convert.ToInt32(words[3]);
                                                }

                                                catch
                                                {
                                                    // cannot work out where last good reading is so
                                                    // use createcsv function to recreate file
                                                    thisrow.AcceptChanges();
                                                    if (globalclass.createCSV(Convert.ToInt32(rdgs.Tables[0].Rows[i][0]), false, true, false, false))
                                                    {
                                                        DataView dv = new DataView(loggers);
                                                        dv.RowStateFilter = DataViewRowState.CurrentRows;
                                                        for (int j = 0; j < dv.Count; j++)
                                                        {
                                                            if (dv[j][1].ToString() == rdgs.Tables[0].Rows[i][0].ToString())
                                                            {
                                                                thisrow = dv[j].Row;
                                                                break;
                                                            }
                                                        }
                                                        dv.Dispose();
                                                    }
                                                }
                                            }
                                            else
                                            {
                                                // Backtracking over short lines: Substring(0, st -
                                                // 1) cuts off the newline at st and the character
                                                // before it, which is the CR of a CRLF ending, and
                                                // the new last line is taken. When st is 0 or -1 the
                                                // Substring throws, and the catch runs the createCSV
                                                // recovery, setting err if that call fails. The loop
                                                // repeats while the current line has fewer than five
                                                // fields.
                                                do
                                                {
                                                    // cannot read row so track back by trimming back
                                                    // string to last return
                                                    try
                                                    {
                                                        line = line.Substring(0, st - 1);
                                                        st = line.LastIndexOf('\n');
                                                        lastrow = line.Substring(st + 1);
                                                        words = lastrow.Split(',');
                                                    }
                                                    catch
                                                    {
                                                        // cannot work out where last good reading is so
                                                        // use createcsv function to recreate file
                                                        thisrow.AcceptChanges();
                                                        if (globalclass.createCSV(Convert.ToInt32(rdgs.Tables[0].Rows[i][0]), false, true, false, false))
                                                        {
                                                            DataView dv = new DataView(loggers);
                                                            dv.RowStateFilter = DataViewRowState.CurrentRows;
                                                            for (int j = 0; j < dv.Count; j++)
                                                            {
                                                                if (dv[j][1].ToString() == rdgs.Tables[0].Rows[i][0].ToString())
                                                                {
                                                                    thisrow = dv[j].Row;
                                                                    break;
                                                                }
                                                            }
                                                            dv.Dispose();
                                                        }
                                                        else
                                                        {
                                                            // was unable to open file or recreate so just exit file
                                                            err = true;
                                                        }
                                                    }
                                                }
                                                while (words.Length < 5);
                                                // lastrow contains data
                                                try
                                                {
                                                    // A five-field line found by backtracking is parsed
                                                    // with the same field mapping as above. Here
                                                    // AcceptChanges runs whether or not the parse
                                                    // succeeds, so a failed parse keeps whichever cells
                                                    // were assigned before the exception.
                                                    thisrow[2] = Convert.ToSingle(words[1], CultureInfo.InvariantCulture);
                                                    thisrow[3] = Convert.ToInt32(words[2]);
                                                    string[] dd = words[0].Split(' ');
                                                    string[] spdd = dd[0].Split('-');
                                                    string[] tdd = dd[1].Split(':');
                                                    DateTime md1 = new DateTime(Convert.ToInt32(spdd[0]), Convert.ToInt32(spdd[1]), Convert.ToInt32(spdd[2]), Convert.ToInt32(tdd[0]), Convert.ToInt32(tdd[1]), Convert.ToInt32(tdd[2]));
                                                    dd = words[4].Split(' ');
                                                    spdd = dd[0].Split('-');
                                                    tdd = dd[1].Split(':');
                                                    DateTime md2 = new DateTime(Convert.ToInt32(spdd[0]), Convert.ToInt32(spdd[1]), Convert.ToInt32(spdd[2]), Convert.ToInt32(tdd[0]), Convert.ToInt32(tdd[1]), Convert.ToInt32(tdd[2]));
                                                    thisrow[4] = md1;
                                                    thisrow[5] = md2;
                                                    thisrow[6] = Convert.ToInt32(words[3]);
                                                    thisrow.AcceptChanges();
                                                }
                                                catch
                                                {
                                                    thisrow.AcceptChanges();
                                                }
                                                // use createcsv function to recreate file
                                                if (globalclass.createCSV(Convert.ToInt32(rdgs.Tables[0].Rows[i][0]), false, true, false, false))
                                                {
                                                    // On this backtracking path createCSV is called
                                                    // unconditionally, even after a successful parse.
                                                    // Success re-points thisrow as in the other
                                                    // recoveries. Failure sets err, which makes
                                                    // getSensors return false.
                                                    DataView dv = new DataView(loggers);
                                                    dv.RowStateFilter = DataViewRowState.CurrentRows;
                                                    for (int j = 0; j < dv.Count; j++)
                                                    {
                                                        if (dv[j][1].ToString() == rdgs.Tables[0].Rows[i][0].ToString())
                                                        {
                                                            thisrow = dv[j].Row;
                                                            break;
                                                        }
                                                    }
                                                    dv.Dispose();
                                                }
                                                else
                                                {
                                                    // was unable to open file or recreate so just exit file
                                                    err = true;
                                                }
                                            }
                                        }
                                    }
                                }                               
                            }
                        }
                        // Commits this sensor's edits, whether they came from the database, the
                        // sqlBits lookup or the file tail, so each row ends in the unchanged state
                        // before the next sensor is processed.
                        thisrow.AcceptChanges();
                    }
                }
            }
            // One unrecoverable text file makes the whole load report failure, although loggers
            // still holds every row processed. recreateData is cleared only on success, so after a
            // failure it keeps the value it had when the method started.
            if (err)
            {
                return false;
            }
            else
            {
                globalclass.recreateData = false;
                return true;
            }
        }

       // define new UDP listener subroutine
        public NewUDPListener(outerwin frm1)
        {
            // Keeps the owning outerwin so timer1_Tick can report shutdown and the restart
            // request. InitializeComponent wires the timers and the Load and FormClosing handlers.
            // The socket is opened later, in Load, not here.
            m_parent = frm1;
            InitializeComponent();
        }

        // sub routine  to reset data if busy indicator is set
        private void checkClosing()
        {
            // ensure closing table in database exists
            OleDbCommand cmd = new OleDbCommand("SELECT count(*) from closing", globalclass.dbconn);
            // Resets the closing table used to coordinate shutdown: checkCloseTimer polls its
            // request_close column, and shutdown sets safe_to_close. The count query is not
            // wrapped in a try, so a missing table or a failed query propagates into the Load
            // handler.
            int cnt = Convert.ToInt32(cmd.ExecuteScalar());
            cmd.Dispose();
            if (cnt <= 0)
            {
                // Empty table: one row is created with closeid 1 and both flags clear. An insert
                // error is ignored, so the listener still starts when the row cannot be written.
                cmd = new OleDbCommand("INSERT INTO closing(closeid,request_close,safe_to_close) VALUES (1,0,0)", globalclass.dbconn);
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch { }
            }
            else
            {
                // Existing rows: every row's request_close and safe_to_close are cleared. A close
                // request already in the table therefore does not shut this listener down on
                // checkCloseTimer's first tick.
                cmd = new OleDbCommand("UPDATE closing set request_close = 0, safe_to_close = 0", globalclass.dbconn);
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch { }
            }
            cmd.Dispose();
        }
        /// <summary>
        /// Startup runs in this order: clear the closing flags, clear restartlisten, load loggers,
        /// zero every busy flag, then open the socket. Any failure (sensor load or socket setup)
        /// writes a timestamped debug file, sets restartUDP and closing and enables timer1. The
        /// form then shuts itself down and asks the parent for a restart.
        /// </summary>
        private void NewUDPListener_Load(object sender, EventArgs e)
        {
            try
            {
                // Event-log setup failures are ignored, as are the WriteEntry failures wrapped
                // below. Logging never stops startup.
                this.eventLog1.Source = "ListenerSource";
                this.eventLog1.Log = "ListenerLog";
            }
            catch { }

            // checkClosing runs first so a stale request_close cannot trigger shutdown. Clearing
            // restartlisten right after stops checkCloseTimer from treating an old restart request
            // as a new one.
            checkClosing();
            globalclass.restartlisten = false;
            // The socket is opened only after loggers loads. resetBusy then clears the busy column
            // in loggers and listenerbusy for every sensor in the database, so checkMac does not
            // refuse a sensor whose flag was still set from before.
            if (getSensors())
            {
                resetBusy();
                try
                {
                    // prevent threading errors
                    System.Windows.Forms.Control.CheckForIllegalCrossThreadCalls = false; 
                    // The socket is IPv4 UDP, bound to every local address on port 8010, the port
                    // sensors send to. Winsock's SIO_UDP_CONNRESET control with a zero input byte
                    // turns off the connection-reset errors a UDP socket otherwise reports after
                    // an ICMP port-unreachable reply to an earlier send. Cross-thread checks are
                    // switched off just before this because OnReceive runs on a pool thread and
                    // enables the form's timers directly.
                    serverSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                    IPEndPoint ipLocal = new IPEndPoint(IPAddress.Any, 8010);
                    Byte[] inValue = new Byte[1] { 0 }, outValue = new byte[1] { 0 };
                    int SIO_UDP_CONNRESET = -1744830452;
                    serverSocket.IOControl(SIO_UDP_CONNRESET, inValue, outValue);
                    serverSocket.Bind(ipLocal);
                    // epSender is only the template endpoint (any address, port 8010) that
                    // BeginReceiveMessageFrom needs; OnReceive reads the real sender into a local.
                    // sendar keeps the IAsyncResult of the receive currently posted, and OnReceive
                    // ignores any completion that is not that one.
                    epSender = (EndPoint)ipeSender;
                    // Start listening on the socket
                    sendar = serverSocket.BeginReceiveMessageFrom(receivedBytes, 0, receivedBytes.Length,
                        SocketFlags.None, ref epSender, new AsyncCallback(OnReceive), epSender);
                    try
                    {
                        eventLog1.WriteEntry("UDP Listener Started", EventLogEntryType.Information);
                    }
                    catch
                    {
                        // expect failure - do nothing
                    }
                }
                catch (Exception eUDP)
                {
                    try
                    {
                        eventLog1.WriteEntry("UDP Listener Starting Error - " + eUDP.Message, EventLogEntryType.Error);
                    }
                    catch
                    {
                        // expect failure - do nothing
                    }
                    // debug
                    DateTime currentdate = DateTime.Now;
                    // Debug file names are built from day, month, year, hour and minute without
                    // zero padding, and the writer does not append. Two failures in the same
                    // minute therefore overwrite the same file.
                    StreamWriter debugfile = new StreamWriter(Application.StartupPath + "\\debug_" + currentdate.Day.ToString() + "_" + currentdate.Month.ToString() + "_" + currentdate.Year.ToString() + "_" + currentdate.Hour.ToString() + "_" + currentdate.Minute.ToString() + ".txt", false, System.Text.Encoding.Default);
                    debugfile.WriteLine("LOAD ERROR:");
                    debugfile.Write(eUDP.Message);
                    debugfile.Close();
                    debugfile.Dispose();
                    try
                    {
                        // The socket is closed before shutdown, with any error ignored. timer1
                        // then runs the normal shutdown and hands restartUDP = true to the parent.
                        serverSocket.Close();
                    }
                    catch { }
                    restartUDP = true;
                    // close this down
                    timer1.Enabled = true;
                    closing = true;
                }
            }
            else
            {
                try
                {
                    eventLog1.WriteEntry("UDP Listener Error Reading Sensor Data", EventLogEntryType.Error);
                }
                catch
                {
                    // expect failure - do nothing
                }
                // debug
                DateTime currentdate = DateTime.Now;
                StreamWriter debugfile = new StreamWriter(Application.StartupPath + "\\debug_" + currentdate.Day.ToString() + "_" + currentdate.Month.ToString() + "_" + currentdate.Year.ToString() + "_" + currentdate.Hour.ToString() + "_" + currentdate.Minute.ToString() + ".txt", false, System.Text.Encoding.Default);
                debugfile.WriteLine("LOAD ERROR:");
                debugfile.Write("Error retrieving sensor data");
                debugfile.Close();
                debugfile.Dispose();
                // Sensor load failure: the socket has not been created on this path, so
                // serverSocket may still be null. The resulting error from Close is ignored.
                // restartUDP asks the parent to start again once timer1 has shut the form down.
                restartUDP = true;
                // close this down
                try
                {
                    serverSocket.Close();
                }
                catch { }
                timer1.Enabled = true;
                closing = true;
            }
        }
        // define a delegate
        public delegate void myDelegate();
        public void myMethod()
        {
        }

        // if none of the sensors are active then allow close
        private void NewUDPListener_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When globalclass.inDates is false and timer1 has not already forced the close,
            // receiving stops through closing. The handler then pumps messages until packetsProc
            // reaches zero and sets safe_to_close. When inDates is set, or forceClose shows that
            // timer1 already did this work, closing is cleared instead.
            if (globalclass.inDates == false && forceClose == false)
            {
                closing = true;
                // set timeout timer
                timeOutTimer.Enabled = true;
                do
                {
                    // Messages are pumped while waiting so timeOutTimer can still tick. The loop
                    // ends when packetsProc reaches zero, or after about ten seconds when that
                    // timer forces it to zero.
                    Application.DoEvents();
                }
                while (packetsProc > 0);
                try
                {
                    // safe_to_close = 1 is written only after the packets are drained. Failures
                    // are ignored so the form still closes.
                    OleDbCommand cmd = new OleDbCommand("UPDATE closing set safe_to_close = 1", globalclass.dbconn);
                    cmd.ExecuteNonQuery();
                    cmd.Dispose();
                }
                catch { }
            }
            else
            {
                closing = false;
            }
            // If another handler has already set e.Cancel, the form will stay open, so closing is
            // cleared to let OnReceive keep handling packets.
            if (e.Cancel==true)
                {
                    closing = false;
                }
            try
            {
                eventLog1.WriteEntry("UDP Listener Closing", EventLogEntryType.Information);
            }
            catch
            {
                // expect failure - do nothing
            }
        }

        // function to handle OnReceive event from the sensors
        void OnReceive(IAsyncResult ar)
        {
            // check if closing 
            if (closing == false)
            {
                // first check its the last one
                if (sendar == (IAsyncResult)ar)
                {
                    // Socket callback for one datagram, run on a pool thread. It does nothing
                    // while closing, or when ar is not the receive last posted in sendar.
                    // Otherwise it ends the receive, copies the buffer and branches on byte 10: 10
                    // is the new DIB-based protocol, 1 a readings message, anything else an alarm
                    // message. Each branch reposts the receive before its slow work, replies where
                    // required, and finally clears listenerbusy for the sensor. getdata decides
                    // whether the new-protocol reply is sent.
                    Boolean getdata = false;
                    // create debug string
                    string errorLogEntry = "";
                    // used for debugging purposes logs an error message to the event log
                    try
                    {
                        // errorLogEntry collects comma-separated notes throughout the handler.
                        // They are written as one Warning entry to the event log at the end.
                        errorLogEntry = errorLogEntry + "UDP Listener Received Message,";
                    }
                    catch
                    {
                        // expect failure - do nothing
                    }
                    // epre receives the sender's actual address and port, and every reply is sent
                    // back to it. ippk carries the local address the datagram arrived on, which
                    // lookupip uses to answer time requests with an address on the right
                    // interface.
                    EndPoint epre = new IPEndPoint(IPAddress.Any, 0);
                    SocketFlags socketflags = SocketFlags.None;
                    IPPacketInformation ippk = new IPPacketInformation();
                    try
                    {
                        // Errors ending the receive are ignored, and the copied buffer is
                        // processed regardless.
                        serverSocket.EndReceiveMessageFrom(ar, ref socketflags, ref epre, out ippk);
                    }
                    catch { }
                    int mcresult = -1;
                    // The shared buffer is copied before any branch reposts the receive, because
                    // the next BeginReceiveMessageFrom writes into receivedBytes again. The copy
                    // always spans the full 1400 bytes; the received length is not used.
                    Byte[] tempArr = new Byte[receivedBytes.Length];
                    receivedBytes.CopyTo(tempArr, 0);
                    // check if new protocol (device address at bytes 20 to 26(length 6))
                    if (tempArr[10] == 10)
                    {
                        // New-protocol packets carry the device address at bytes 20–25 and go
                        // through checkMac2, which never touches the busy flag. Older packets
                        // carry it at bytes 4–9 and go through checkMac. Both return 0 to drop the
                        // packet, 1 for the pending test address and 2 for a known sensor.
                        mcresult = checkMac2(tempArr, ref errorLogEntry);
                    }
                    else
                    {
                        mcresult = checkMac(tempArr, ref errorLogEntry);
                    }
                    // retrieve all host ips
                    lookupips();
                    // check if mac code found 
                    if (mcresult > 0)
                    {
                        // track packets processed
                        if (mcresult > 1)
                        {
                            // packetsProc counts packets still being stored so shutdown can wait
                            // for them. Test packets (result 1) are not counted. The matching
                            // decrement happens in setAlarm, saveAlert, saveBattery or
                            // saveReadings.
                            packetsProc += 1;
                        }
                        byte[] readings = new byte[0];
                        // define sensor data table
                        DataTable sensorinfo = new DataTable();
                        DataRow sensorinforow;
                        // define sensorextra data table
                        DataTable sensorinfoextra = new DataTable();
                        DataRow sensorinfoextrarow;
                        OleDbDataAdapter ad;
                        // check mac 
                        if (tempArr[10] == 10)
                        {
                            // Both protocol variants run the same query; only the MAC offset
                            // differs (bytes 20–25 or 4–9). The address is formatted as two hex
                            // digits per byte joined by dots, the form stored in
                            // sensors.macaddress. Later code reads this row both by name and by
                            // position: [0] updated, [1] resetalarm, [16] sensorid.
                            ad = new OleDbDataAdapter("SELECT updated,resetalarm,sensorname,tempunit,sampleperiod,nosamples,tempmaxalarm,tempmax,tempminalarm,tempmin,humidmaxalarm,humidmax,humidminalarm,humidmin,tempalarmhold,humidalarmhold,sensorid,sensortype,adaptorname,maxsamplestart from sensors where sensors.macaddress = @macaddress", globalclass.dbconn);
                            ad.SelectCommand.Parameters.AddWithValue("@macaddress", BitConverter.ToString(tempArr, 20, 6).Replace('-', '.'));
                        }
                        else
                        {
                            ad = new OleDbDataAdapter("SELECT updated,resetalarm,sensorname,tempunit,sampleperiod,nosamples,tempmaxalarm,tempmax,tempminalarm,tempmin,humidmaxalarm,humidmax,humidminalarm,humidmin,tempalarmhold,humidalarmhold,sensorid,sensortype,adaptorname,maxsamplestart from sensors where sensors.macaddress = @macaddress", globalclass.dbconn);
                            ad.SelectCommand.Parameters.AddWithValue("@macaddress", BitConverter.ToString(tempArr, 4, 6).Replace('-', '.'));
                        }
                        try
                        {
                            ad.Fill(sensorinfo);
                            ad.Dispose();
                        }
                        catch
                        {
                            // do nothing
                        }
                        try
                        {
                            // Fill errors are ignored, and an empty result makes Rows[0] throw.
                            // Either way sensorinforow is left null, which several later steps
                            // test before using it.
                            sensorinforow = sensorinfo.Rows[0];
                        }
                        catch
                        {
                            sensorinforow = null;
                        }
                        // get additional info from view
                        if (tempArr[10] == 10)
                        {
                            // A new-protocol packet whose product ID byte 2 is 0x30 sets getdata,
                            // so it always gets a reply even without a request DIB.
                            if (tempArr[2] == 0x30)
                            {
                                // alert device, save sensorsup data if possible
                                getdata = true;
                            }
                            try
                            {
                                errorLogEntry = errorLogEntry + "UDP Listener - Accepted Message From New Protocol Device (" + BitConverter.ToString(tempArr, 20, 6).Replace('-', '.') + "),";
                            }
                            catch
                            {
                                // expect failure - do nothing
                            }
                            // check if is an alert device if so then get alert data
                            // as this is the only opportunity to get alert settings
                            try
                            {
                                // Only a sensor whose type matches the alert type string fetches
                                // settings from sensorsup on this path. When sensorinforow is
                                // null, the dereference throws and the catch lets processing
                                // continue without extra settings.
                                if (sensorinforow["sensortype"].ToString().ToLower() == "el-wifi-alert")
                                {
                                    ad = new OleDbDataAdapter("SELECT sensorname,tempunit,sampleperiod,nosamples,tempmaxalarm,tempmax,tempminalarm,tempmin,humidmaxalarm,humidmax,humidminalarm,humidmin,tempalarmhold,humidalarmhold,sensorid,probetype,alarmdelay,audit,alertVol,alerttone,visualalert,alertmute from sensorsup where sensorsup.macaddress = @macaddress", globalclass.dbconn);
                                    ad.SelectCommand.Parameters.AddWithValue("@macaddress", BitConverter.ToString(tempArr, 20, 6).Replace('-', '.'));
                                    try
                                    {
                                        ad.Fill(sensorinfoextra);
                                        ad.Dispose();
                                    }
                                    catch
                                    {
                                        // do nothing
                                    }
                                }
                            }
                            catch
                            {
                                // expect failure - do nothing
                            }
                        }
                        else
                        {
                            try
                            {
                                errorLogEntry = errorLogEntry + "UDP Listener - Accepted Message From Old Protocol Device (" + BitConverter.ToString(tempArr, 4, 6).Replace('-', '.') + "),";
                            }
                            catch
                            {
                                // expect failure - do nothing
                            }
                            // Older devices always look up sensorsup by MAC. A row found there
                            // supplies the values for the configuration reply built after the
                            // readings are stored.
                            ad = new OleDbDataAdapter("SELECT sensorname,tempunit,sampleperiod,nosamples,tempmaxalarm,tempmax,tempminalarm,tempmin,humidmaxalarm,humidmax,humidminalarm,humidmin,tempalarmhold,humidalarmhold,sensorid,probetype,alarmdelay,audit,alertVol,alerttone,visualalert,alertmute from sensorsup where sensorsup.macaddress = @macaddress", globalclass.dbconn);
                            ad.SelectCommand.Parameters.AddWithValue("@macaddress", BitConverter.ToString(tempArr, 4, 6).Replace('-', '.'));
                            try
                            {
                                ad.Fill(sensorinfoextra);
                                ad.Dispose();
                            }
                            catch
                            {
                                // do nothing
                            }
                        }
                        // check for content            
                        try
                        {
                            // sensorinfoextrarow is null when sensorsup has no row for the
                            // address. The reply and configuration code treat a non-null row as
                            // settings to send to the device.
                            sensorinfoextrarow = sensorinfoextra.Rows[0];
                        }
                        catch
                        {
                            sensorinfoextrarow = null;
                        }
                        // check if adaptername exists externally
                        String adaptername = "";
                        // adaptorname, when set for this sensor, names a network adapter; it is
                        // matched against the interface description, and that adapter's IPv4
                        // address answers time requests. Empty means the interface that received
                        // the packet is used instead.
                        if (sensorinforow != null && sensorinforow["adaptorname"] != System.DBNull.Value)
                        {
                            adaptername = sensorinforow["adaptorname"].ToString();
                        }
                        // count is shared by the receive-repost retry loops in the branches below.
                        int count = 0;
                        if (tempArr[10] == 10)
                        {
                            // New-protocol header: bytes 0–3 are the product ID, 11 the message
                            // number, and 12–15 the status as an Int32 in host byte order. rssi
                            // defaults to 254 until an rssi DIB is seen, and requestval stays 0,0
                            // unless a request DIB arrives.
                            packetInfo bldmessage = new packetInfo();
                            byte[] hdr = new byte[16];
                            Array.Copy(tempArr, 0, hdr, 0, 16);
                            // retrieve packet specific information
                            bldmessage.productID = new Byte[4];
                            bldmessage.productID[0] = hdr[0];
                            bldmessage.productID[1] = hdr[1];
                            bldmessage.productID[2] = hdr[2];
                            bldmessage.productID[3] = hdr[3];
                            bldmessage.messageNumber = hdr[11];
                            bldmessage.status = (int)BitConverter.ToInt32(hdr, 12);
                            bldmessage.rssi = 254;
                            bldmessage.requestval = new Byte[2];
                            // Everything after the 16-byte header is the DIB area, and its first
                            // byte is the number of DIBs.
                            byte[] extradata = new byte[tempArr.Length - 16];
                            Array.Copy(tempArr, 16, extradata, 0, tempArr.Length - 16);
                            // The next receive is posted before parsing and replying, so further
                            // datagrams are not missed while this one is processed. Up to three
                            // attempts are made, each leaving the loop on success.
                            if (closing == false)
                            {
                                do
                                {
                                    count += 1;
                                    try
                                    {
                                        sendar = serverSocket.BeginReceiveMessageFrom(receivedBytes, 0, receivedBytes.Length, SocketFlags.None, ref epSender, new AsyncCallback(OnReceive), epSender);
                                        break;
                                    }
                                    catch (Exception e2)
                                    {
                                        if (count >= 3)
                                        {
                                            try
                                            {
                                                errorLogEntry = errorLogEntry + "UDP Listener - Error Beginning Receive - " + e2.Message + ",";
                                            }
                                            catch
                                            {
                                                // do nothing
                                            }
                                            // debug
                                            DateTime cd2 = DateTime.Now;
                                            // After the third failed attempt, the error goes to a
                                            // debugsend file, the socket is closed, closing is set
                                            // and timer1 is enabled. This packet is still parsed
                                            // below, but with closing now true no reply is sent.
                                            StreamWriter debugfile = new StreamWriter(Application.StartupPath + "\\debugsend_" + cd2.Day.ToString() + "_" + cd2.Month.ToString() + "_" + cd2.Year.ToString() + "_" + cd2.Hour.ToString() + "_" + cd2.Minute.ToString() + ".txt", false, System.Text.Encoding.Default);
                                            debugfile.WriteLine("BEGIN RECEIVE ERROR:");
                                            debugfile.Write(e2.Message);
                                            debugfile.Close();
                                            debugfile.Dispose();
                                            try
                                            {
                                                serverSocket.Close();
                                            }
                                            catch { }
                                            closing = true;
                                            // close this down
                                            timer1.Enabled = true;
                                        }
                                    }
                                }
                                while (count < 3);
                            }
                            // process extra data
                            int dibCount = extradata[0];
                            int dibOffset = 1;
                            int dibTypeIndex = 0;
                            Byte skip = 3;
                            for (int i = 0; i < dibCount; dibOffset += skip, i++)
                            {
                                // get DIB type and length
                                UInt16 dibType = BitConverter.ToUInt16(extradata, dibOffset);
                                skip = 3;
                                // get DIB data type
                                int instnum = extradata[dibOffset + 2] & 0x1F;
                                if (instnum > 0)
                                {
                                    // An entry whose descriptor has zero low bits carries no data.
                                    // Its type is not examined, and only its three header bytes
                                    // are skipped.
                                    if (dibType == (UInt16)(0x8000))
                                    {
                                        // rssi
                                        bldmessage.rssi = extradata[dibOffset + skip];
                                        skip += 1;
                                    }
                                    else if (dibType == (UInt16)(0x8006))
                                    {
                                        // mac address
                                        dibTypeIndex = dibOffset + skip;
                                        // macAddress keeps the dash-separated hex text of the
                                        // address. dibTypeIndex keeps the offset of the raw bytes,
                                        // which the acknowledgement copies into its bytes 4–9.
                                        // Without an address DIB, dibTypeIndex stays 0 and the
                                        // first six bytes of extradata are copied instead.
                                        bldmessage.macAddress = BitConverter.ToString(extradata, dibOffset + skip, 6);
                                        skip += 6;
                                    }
                                    else if (dibType == (UInt16)(0x8010))
                                    {
                                        // request value
                                        bldmessage.requestval[0] = extradata[dibOffset + 3];
                                        // The two request bytes are read at fixed offsets 3 and 4
                                        // from the DIB start, and any request makes the reply go
                                        // out. The pair 0x05, 0x80 is handled further down as a
                                        // time request, answered with a host address DIB.
                                        bldmessage.requestval[1] = extradata[dibOffset + 4];
                                        skip += 2;
                                        getdata = true;
                                    }
                                    else if (dibType == (UInt16)(0x800A)) 
                                    {
                                        // sensor name - take skip to the length of new sensor name
                                        // sensor name is dealt with in second packet, in order to
                                        // support the 16 character sensor name
                                        skip += (byte)(BitConverter.ToUInt16(extradata, (dibOffset + skip) + 2));
                                    }
                                    else
                                    {
                                        // unrecognised type
                                        eventLog1.WriteEntry("Unknown identifier 0x" + dibType.ToString("X4") + " skipping...", EventLogEntryType.Warning);
                                        // Unknown types are sized from their descriptor. instnum
                                        // 12 means a two-byte length followed by that many bytes
                                        // plus the two length bytes; 11 means a zero-terminated
                                        // string; other values take a fixed size from dibLengths.
                                        // skip is a byte, so every size adds modulo 256.
                                        if (instnum == 12)
                                        {
                                            // variable length device specific
                                            skip += (Byte)(BitConverter.ToUInt16(extradata, (dibOffset + skip)) + 2);
                                        }
                                        else if (instnum == 11)
                                        {
                                            // variable length string
                                            int p;
                                            // Scans for the terminating zero: p ends as the number
                                            // of characters, and skip grows by p + 1 to cover the
                                            // terminator too.
                                            for (p = 0; extradata[(dibOffset + skip) + p] != 0; p++) ;
                                            skip += (Byte)(p + 1);
                                        }
                                        else
                                        {
                                            try
                                            {
                                                // dibLengths has 16 entries, so instnum 0–15 index
                                                // it. Values 16–31 throw, the error is ignored, and
                                                // only the three header bytes are skipped. Entries
                                                // whose table value is zero also advance by the
                                                // header alone.
                                                skip += dibLengths[instnum];
                                            }
                                            catch
                                            {
                                                // do nothing
                                            }
                                        }
                                    }
                                }
                            }
                            // respond to acknowledge message
                            // modify length, message number, status and sensor name already in header
                            // insert acknowledgement, resetalarm and alarmsetup(25 bytes)
                            Byte extralen = 5;
                            // Acknowledgement layout: the received 16-byte header with bytes 2–3
                            // set to 0x20, 0x01 and bytes 4–9 set to the device address. Five
                            // bytes follow: the DIB count at 16, then an acknowledge DIB 0F 80 01
                            // at 17–19 carrying the message number at 20. count2 starts at 1 for
                            // that DIB and grows with each extra DIB appended below.
                            Byte[] ackmsg = new Byte[hdr.Length + extralen];
                            hdr.CopyTo(ackmsg, 0);
                            ackmsg[2] = 0x20;
                            ackmsg[3] = 0x01;
                            ackmsg[4] = extradata[dibTypeIndex];
                            ackmsg[5] = extradata[dibTypeIndex + 1];
                            ackmsg[6] = extradata[dibTypeIndex + 2];
                            ackmsg[7] = extradata[dibTypeIndex + 3];
                            ackmsg[8] = extradata[dibTypeIndex + 4];
                            ackmsg[9] = extradata[dibTypeIndex + 5];
                            // dibHeadSize is 16, so the DIB count sits at index 16. Every extra
                            // DIB starts at offset 21, the length of ackmsg.
                            int dibHeadSize = hdr.Length;
                            ackmsg[dibHeadSize + 1] = 0x0F;
                            ackmsg[dibHeadSize + 2] = 0x80;
                            ackmsg[dibHeadSize + 3] = 0x01;
                            ackmsg[dibHeadSize + 4] = bldmessage.messageNumber;
                            Byte count2 = 1;
                            Byte[] replymessage;
                            // Reply contents depend on what is known. Pending sensorsup settings
                            // add a name DIB and an alert-setup DIB. Otherwise a resetalarm of 1
                            // adds a reset DIB, and a time request adds a four-byte host address
                            // DIB. Each case writes the final count into ackmsg[16] and ends the
                            // reply with a single zero byte.
                            if (mcresult > 0)
                            {
                                int dibsetlen = 0;
                                if (sensorinfoextrarow != null)
                                {
                                    // Name DIB: the header 08 80 0B, one byte per character of the
                                    // stored name, then a zero terminator, giving name length + 4
                                    // bytes; a 5-character name gives 9. Each character must fit
                                    // in a byte, or Convert.ToByte throws.
                                    Byte[] dibset = new Byte[sensorinfoextrarow["sensorname"].ToString().Length + 4];
                                    dibset[0] = 0x08;
                                    dibset[1] = 0x80;
                                    dibset[2] = 0x0B;
                                    for (int j = 0; j < sensorinfoextrarow["sensorname"].ToString().Length; j++)
                                    {
                                        dibset[j + 3] = Convert.ToByte(Convert.ToChar(sensorinfoextrarow["sensorname"].ToString().Substring(j, 1)));
                                    }
                                    dibset[sensorinfoextrarow["sensorname"].ToString().Length + 3] = 0x00;
                                    count2 += 1;
                                    dibsetlen += dibset.Length;
                                    Byte[] dibalert;
                                    // The alert DIB array is 18 bytes, or 21 when resetalarm is 1;
                                    // bytes 18–20 then hold a 12 80 00 reset DIB inside the same
                                    // array. sensorinforow is read here without a null test, so a
                                    // sensors row must exist whenever sensorsup has one.
                                    if (sensorinforow["resetalarm"] != System.DBNull.Value)
                                    {
                                        if (Convert.ToByte(sensorinforow["resetalarm"]) == 1)
                                        {
                                            dibalert = new Byte[0x15];
                                            dibalert[0x12] = 0x12;
                                            dibalert[0x13] = 0x80;
                                            dibalert[20] = 0x00;
                                        }
                                        else
                                        {
                                            dibalert = new Byte[0x12];
                                        }
                                    }
                                    else
                                    {
                                        dibalert = new Byte[0x12];
                                    }
                                    // Fixed alert-DIB bytes: the header 19 80 0C, then 0D 00 and
                                    // six 0xFF bytes. Tone, volume and a visual-alert flag byte
                                    // follow at 11–13, two zero bytes at 14–15, and the mute value
                                    // as a little-endian 16-bit number at 16–17.
                                    dibalert[0] = 0x19;
                                    dibalert[1] = 0x80;
                                    dibalert[2] = 0x0C;
                                    dibalert[3] = 0x0D;
                                    dibalert[4] = 0x00;
                                    dibalert[5] = 0xFF;
                                    dibalert[6] = 0xFF;
                                    dibalert[7] = 0xFF;
                                    dibalert[8] = 0xFF;
                                    dibalert[9] = 0xFF;
                                    dibalert[10] = 0xFF;
                                    // Tone and volume must fit in a byte, and visualalert must
                                    // convert to a boolean. DBNull or out-of-range values make
                                    // these conversions throw, and OnReceive does not catch that
                                    // here.
                                    dibalert[11] = Convert.ToByte(sensorinfoextrarow["alerttone"]);
                                    dibalert[12] = Convert.ToByte(sensorinfoextrarow["alertVol"]);
                                    if (Convert.ToBoolean(sensorinfoextrarow["visualalert"]))
                                    {
                                        dibalert[13] = 0x01;
                                    }
                                    else
                                    {
                                        dibalert[13] = 0x00;
                                    }
                                    dibalert[14] = 0x00;
                                    dibalert[15] = 0x00;
                                    // Example: an alertmute of 300 (0x012C) is written as 0x2C,
                                    // then 0x01. Values above 65535 make Convert.ToUInt16 throw.
                                    dibalert[16] = (Byte)Convert.ToUInt16(sensorinfoextrarow["alertmute"]);
                                    dibalert[17] = (Byte)(Convert.ToUInt16(sensorinfoextrarow["alertmute"]) >> 8);
                                    count2 += 1;
                                    dibsetlen += dibalert.Length;
                                    // The count is now 3: acknowledge, name and alert. The reset
                                    // bytes inside a 21-byte alert array are not counted
                                    // separately. Example length: 21 (header and ack) + 9 (a
                                    // 5-character name) + 18 (alert) + 1 end byte = 49 bytes.
                                    ackmsg[dibHeadSize] = count2;
                                    replymessage = new Byte[ackmsg.Length + dibsetlen + 1];
                                    ackmsg.CopyTo(replymessage, 0);
                                    dibset.CopyTo(replymessage, ackmsg.Length);
                                    dibalert.CopyTo(replymessage, ackmsg.Length + dibset.Length);
                                    // mark end
                                    replymessage[replymessage.Length - 1] = 0x00;
                                    // save alert setup DIBS to database                                     
                                    
                                    OleDbCommand AlertUpdate = new OleDbCommand("UPDATE sensors set updated = 0, sensorname = @sensorname, alertVol = @alertvol, alerttone = @alerttone, visualalert = @visualalert, alertmute = @alertmute where sensorid = " + sensorinforow["sensorid"].ToString(), globalclass.dbconn);
                                    // The settings just sent are copied into the sensors row with
                                    // updated set to 0. The sensorsup and oldsensors rows for this
                                    // sensorid are then deleted, so the next packet does not find
                                    // the same settings in sensorsup. Each step logs and writes a
                                    // debugsend file on failure without stopping the next step.
                                    AlertUpdate.Parameters.AddWithValue("@sensorname", sensorinfoextrarow["sensorname"]);
                                    AlertUpdate.Parameters.AddWithValue("@alertvol", sensorinfoextrarow["alertVol"]);
                                    AlertUpdate.Parameters.AddWithValue("@alerttone", sensorinfoextrarow["alerttone"]);
                                    AlertUpdate.Parameters.AddWithValue("@visualalert", sensorinfoextrarow["visualalert"]);
                                    AlertUpdate.Parameters.AddWithValue("@alertmute", sensorinfoextrarow["alertmute"]);
                                    try
                                    {
                                        AlertUpdate.ExecuteNonQuery();
                                    }
                                    catch (Exception edebug)
                                    {
                                        try
                                        {
                                            errorLogEntry = errorLogEntry + "UDP Listener - Error Saving Alert Info - " + edebug.Message + ",";
                                        }
                                        catch
                                        {
                                            // do nothing
                                        }
                                        // debug
                                        DateTime cd2 = DateTime.Now;
                                        StreamWriter debugfile = new StreamWriter(Application.StartupPath + "\\debugsend_" + cd2.Day.ToString() + "_" + cd2.Month.ToString() + "_" + cd2.Year.ToString() + "_" + cd2.Hour.ToString() + "_" + cd2.Minute.ToString() + ".txt", false, System.Text.Encoding.Default);
                                        debugfile.WriteLine("ALERT SAVE ERROR:");
                                        debugfile.Write(edebug.Message);
                                        debugfile.Close();
                                        debugfile.Dispose();
                                    }
                                    AlertUpdate.Dispose();
                                    // finally ensure that sensorinfoextra record is removed
                                    OleDbCommand cmdalup = new OleDbCommand("DELETE FROM sensorsup where sensorid = " + sensorinforow["sensorid"].ToString(), globalclass.dbconn);
                                    try
                                    {
                                        // The delete keys on the sensorid from the sensors row,
                                        // not on the MAC. Errors are logged and written to a
                                        // debugsend file; otherwise they are ignored, so the
                                        // oldsensors delete below still runs.
                                        cmdalup.ExecuteNonQuery();
                                    }
                                    catch (Exception edebug)
                                    {
                                        try
                                        {
                                            errorLogEntry = errorLogEntry + "UDP Listener - Error Deleting OTA Data - " + edebug.Message + ",";
                                        }
                                        catch
                                        {
                                            // do nothing
                                        }
                                        // debug
                                        DateTime cd2 = DateTime.Now;
                                        StreamWriter debugfile = new StreamWriter(Application.StartupPath + "\\debugsend_" + cd2.Day.ToString() + "_" + cd2.Month.ToString() + "_" + cd2.Year.ToString() + "_" + cd2.Hour.ToString() + "_" + cd2.Minute.ToString() + ".txt", false, System.Text.Encoding.Default);
                                        debugfile.WriteLine("ALERT DELETE UPDATE ERROR:");
                                        debugfile.Write(edebug.Message);
                                        debugfile.Close();
                                        debugfile.Dispose();
                                    }
                                    cmdalup.Dispose();
                                    // finally ensure that old sensor record is removed
                                    cmdalup = new OleDbCommand("DELETE FROM oldsensors where sensorid = " + sensorinforow["sensorid"].ToString(), globalclass.dbconn);
                                    try
                                    {
                                        cmdalup.ExecuteNonQuery();
                                    }
                                    catch (Exception edebug)
                                    {
                                        try
                                        {
                                            errorLogEntry = errorLogEntry + "UDP Listener - Error Deleting OTA Data (2) - " + edebug.Message + ",";
                                        }
                                        catch
                                        {
                                            // do nothing
                                        }
                                        // debug
                                        DateTime cd2 = DateTime.Now;
                                        StreamWriter debugfile = new StreamWriter(Application.StartupPath + "\\debugsend_" + cd2.Day.ToString() + "_" + cd2.Month.ToString() + "_" + cd2.Year.ToString() + "_" + cd2.Hour.ToString() + "_" + cd2.Minute.ToString() + ".txt", false, System.Text.Encoding.Default);
                                        debugfile.WriteLine("ALERT DELETE UPDATE ERROR:");
                                        debugfile.Write(edebug.Message);
                                        debugfile.Close();
                                        debugfile.Dispose();
                                    }
                                    cmdalup.Dispose();
                                }

                                else if (sensorinforow != null)
                                {
                                    // No pending settings: a resetalarm of 1 adds the reset DIB, a
                                    // time request adds the address DIB, and both can appear
                                    // together.
                                    Byte[] dibalert;
                                    if (sensorinforow["resetalarm"] != System.DBNull.Value)
                                    {
                                        if (Convert.ToByte(sensorinforow["resetalarm"]) == 1)
                                        {
                                            // Reset DIB: three bytes 12 80 00 with no data. It is
                                            // sent whenever resetalarm is 1, and saveAlert clears
                                            // resetalarm back to 0 in the sensors row after the
                                            // reply is built.
                                            dibalert = new Byte[3];
                                            dibalert[0] = 0x12;
                                            dibalert[1] = 0x80;
                                            dibalert[2] = 0x00;
                                            if (bldmessage.requestval[0] == 0x05 && bldmessage.requestval[1] == 0x80)
                                            {
                                                // sntp request
                                                // read current IP address of receiving adapter
                                                string[] recipip = lookupip(adaptername, ippk);
                                                // check if address retrieved
                                                if (recipip == null)
                                                {
                                                    // log error
                                                    errorLogEntry = errorLogEntry + "UDP Listener - Failed to locate host IP address,";
                                                    // reply and set extra message in
                                                    replymessage = new Byte[ackmsg.Length + dibalert.Length + 1];
                                                    // No host address was found for the time request, so
                                                    // the reply carries only the acknowledge and reset
                                                    // DIBs.
                                                    ackmsg.CopyTo(replymessage, 0);
                                                    dibalert.CopyTo(replymessage, ackmsg.Length);
                                                    // mark end
                                                    replymessage[replymessage.Length - 1] = 0x00;
                                                }
                                                else
                                                {
                                                    // reply and set extra message in
                                                    Byte[] dibrecip = new Byte[7];
                                                    // Address DIB: the header 05 80 0D followed by the
                                                    // four octets from lookupip, each dotted part
                                                    // converted with Convert.ToByte; a part '10' becomes
                                                    // 0x0A.
                                                    dibrecip[0] = 0x05;
                                                    dibrecip[1] = 0x80;
                                                    dibrecip[2] = 0x0D;
                                                    dibrecip[3] = Convert.ToByte(recipip[0]);
                                                    dibrecip[4] = Convert.ToByte(recipip[1]);
                                                    dibrecip[5] = Convert.ToByte(recipip[2]);
                                                    dibrecip[6] = Convert.ToByte(recipip[3]);
                                                    // count2 + 2 covers the acknowledge, reset and
                                                    // address DIBs.
                                                    ackmsg[dibHeadSize] = Convert.ToByte(count2 + 2);
                                                    replymessage = new Byte[ackmsg.Length + dibalert.Length + dibrecip.Length + 1];
                                                    ackmsg.CopyTo(replymessage, 0);
                                                    dibalert.CopyTo(replymessage, ackmsg.Length);
                                                    dibrecip.CopyTo(replymessage, ackmsg.Length + dibalert.Length);
                                                    replymessage[replymessage.Length - 1] = 0x00;
                                                }
                                            }
                                            else
                                            {
                                                // reply and set extra message in
                                                ackmsg[dibHeadSize] = Convert.ToByte(count2 + 1);
                                                replymessage = new Byte[ackmsg.Length + dibalert.Length + 1];
                                                ackmsg.CopyTo(replymessage, 0);
                                                dibalert.CopyTo(replymessage, ackmsg.Length);
                                                replymessage[replymessage.Length - 1] = 0x00;
                                            }
                                        }
                                        else if (bldmessage.requestval[0] == 0x05 && bldmessage.requestval[1] == 0x80)
                                        {
                                            // sntp request
                                            // read current IP address of receiving adapter
                                            string[] recipip = lookupip(adaptername, ippk);
                                            // check if address retrieved
                                            if (recipip == null)
                                            {
                                                // log error
                                                errorLogEntry = errorLogEntry + "UDP Listener - Failed to locate host IP address,";
                                                // reply and set extra message in
                                                replymessage = new Byte[ackmsg.Length + 1];
                                                ackmsg.CopyTo(replymessage, 0);
                                                // mark end
                                                replymessage[replymessage.Length - 1] = 0x00;
                                            }
                                            else
                                            {
                                                // reply and set extra message in
                                                Byte[] dibrecip = new Byte[7];
                                                dibrecip[0] = 0x05;
                                                dibrecip[1] = 0x80;
                                                dibrecip[2] = 0x0D;
                                                dibrecip[3] = Convert.ToByte(recipip[0]);
                                                dibrecip[4] = Convert.ToByte(recipip[1]);
                                                dibrecip[5] = Convert.ToByte(recipip[2]);
                                                dibrecip[6] = Convert.ToByte(recipip[3]);
                                                // No reset: the count covers the acknowledge and
                                                // address DIBs only.
                                                ackmsg[dibHeadSize] = Convert.ToByte(count2 + 1);
                                                replymessage = new Byte[ackmsg.Length + dibrecip.Length + 1];
                                                ackmsg.CopyTo(replymessage, 0);
                                                dibrecip.CopyTo(replymessage, ackmsg.Length);
                                                replymessage[replymessage.Length - 1] = 0x00;
                                            }
                                        }
                                        else
                                        {
                                            // Plain acknowledgement: one DIB, a 21-byte header and
                                            // ack, plus the end byte.
                                            ackmsg[dibHeadSize] = count2;
                                            // reply and set extra message in
                                            replymessage = new Byte[ackmsg.Length + 1];
                                            ackmsg.CopyTo(replymessage, 0);
                                            // mark end
                                            replymessage[replymessage.Length - 1] = 0x00;
                                        }
                                    }
                                    else if (bldmessage.requestval[0] == 0x05 && bldmessage.requestval[1] == 0x80)
                                    {
                                        // sntp request
                                        // read current IP address of receiving adapter
                                        string[] recipip = lookupip(adaptername, ippk);
                                        // check if address retrieved
                                        if (recipip == null)
                                        {
                                            // log error
                                            errorLogEntry = errorLogEntry + "UDP Listener - Failed to locate host IP address,";
                                            // reply and set extra message in
                                            replymessage = new Byte[ackmsg.Length + 1];
                                            ackmsg.CopyTo(replymessage, 0);
                                            // mark end
                                            replymessage[replymessage.Length - 1] = 0x00;
                                        }
                                        else
                                        {
                                            // reply and set extra message in
                                            Byte[] dibrecip = new Byte[7];
                                            dibrecip[0] = 0x05;
                                            dibrecip[1] = 0x80;
                                            dibrecip[2] = 0x0D;
                                            dibrecip[3] = Convert.ToByte(recipip[0]);
                                            dibrecip[4] = Convert.ToByte(recipip[1]);
                                            dibrecip[5] = Convert.ToByte(recipip[2]);
                                            dibrecip[6] = Convert.ToByte(recipip[3]);
                                            ackmsg[dibHeadSize] = Convert.ToByte(count2 + 1);
                                            replymessage = new Byte[ackmsg.Length + dibrecip.Length + 1];
                                            ackmsg.CopyTo(replymessage, 0);
                                            dibrecip.CopyTo(replymessage, ackmsg.Length);
                                            replymessage[replymessage.Length - 1] = 0x00;
                                        }
                                    }
                                    else
                                    {
                                        // A null resetalarm is handled like 0: a plain
                                        // acknowledgement unless a time request arrived.
                                        ackmsg[dibHeadSize] = count2;
                                        // reply and set extra message in
                                        replymessage = new Byte[ackmsg.Length + 1];
                                        ackmsg.CopyTo(replymessage, 0);
                                        // mark end
                                        replymessage[replymessage.Length - 1] = 0x00;
                                    }
                                }
                                else if (bldmessage.requestval[0] == 0x05 && bldmessage.requestval[1] == 0x80)
                                {
                                    // sntp request
                                    // read current IP address of receiving adapter
                                    string[] recipip = lookupip(adaptername, ippk);
                                    // check if address retrieved
                                    if (recipip == null)
                                    {
                                        // log error
                                        errorLogEntry = errorLogEntry + "UDP Listener - Failed to locate host IP address,";
                                        // reply and set extra message in
                                        replymessage = new Byte[ackmsg.Length + 1];
                                        // No sensors row was found, but a time request is still
                                        // answered with the host address when lookupip finds one;
                                        // otherwise a bare acknowledgement is built.
                                        ackmsg.CopyTo(replymessage, 0);
                                        // mark end
                                        replymessage[replymessage.Length - 1] = 0x00;
                                    }
                                    else
                                    {
                                        // reply and set extra message in
                                        Byte[] dibrecip = new Byte[7];
                                        dibrecip[0] = 0x05;
                                        dibrecip[1] = 0x80;
                                        dibrecip[2] = 0x0D;
                                        dibrecip[3] = Convert.ToByte(recipip[0]);
                                        dibrecip[4] = Convert.ToByte(recipip[1]);
                                        dibrecip[5] = Convert.ToByte(recipip[2]);
                                        dibrecip[6] = Convert.ToByte(recipip[3]);
                                        ackmsg[dibHeadSize] = Convert.ToByte(count2 + 1);
                                        replymessage = new Byte[ackmsg.Length + dibrecip.Length + 1];
                                        ackmsg.CopyTo(replymessage, 0);
                                        dibrecip.CopyTo(replymessage, ackmsg.Length);
                                        replymessage[replymessage.Length - 1] = 0x00;
                                    }
                                }
                                else
                                {
                                    ackmsg[dibHeadSize] = count2;
                                    // reply and set extra message in
                                    replymessage = new Byte[ackmsg.Length + 1];
                                    ackmsg.CopyTo(replymessage, 0);
                                    // mark end
                                    replymessage[replymessage.Length - 1] = 0x00;
                                }
                                // save alert settings if available in sensorsup table
                                saveAlert(bldmessage, sensorinforow);

                            }
                            else
                            {
                                if (bldmessage.requestval[0] == 0x05 && bldmessage.requestval[1] == 0x80)
                                {
                                    // sntp request
                                    // read current IP address of receiving adapter
                                    string[] recipip = lookupip(adaptername, ippk);
                                    // check if address retrieved
                                    if (recipip == null)
                                    {
                                        // log error
                                        errorLogEntry = errorLogEntry + "UDP Listener - Failed to locate host IP address,";
                                        // reply and set extra message in
                                        replymessage = new Byte[ackmsg.Length + 1];
                                        ackmsg.CopyTo(replymessage, 0);
                                        // mark end
                                        replymessage[replymessage.Length - 1] = 0x00;
                                    }
                                    else
                                    {
                                        // reply and set extra message in
                                        Byte[] dibrecip = new Byte[7];
                                        dibrecip[0] = 0x05;
                                        dibrecip[1] = 0x80;
                                        dibrecip[2] = 0x0D;
                                        dibrecip[3] = Convert.ToByte(recipip[0]);
                                        dibrecip[4] = Convert.ToByte(recipip[1]);
                                        dibrecip[5] = Convert.ToByte(recipip[2]);
                                        dibrecip[6] = Convert.ToByte(recipip[3]);
                                        ackmsg[dibHeadSize] = Convert.ToByte(count2 + 1);
                                        replymessage = new Byte[ackmsg.Length + dibrecip.Length + 1];
                                        ackmsg.CopyTo(replymessage, 0);
                                        dibrecip.CopyTo(replymessage, ackmsg.Length);
                                        replymessage[replymessage.Length - 1] = 0x00;
                                    }
                                }
                                else
                                {
                                    ackmsg[dibHeadSize] = count2;
                                    // reply and set extra message in
                                    replymessage = new Byte[ackmsg.Length + 1];
                                    ackmsg.CopyTo(replymessage, 0);
                                    // mark end
                                    replymessage[replymessage.Length - 1] = 0x00;
                                }
                            }
                            // send the reply if a response was requested
                            if (closing == false)
                            {
                                // getdata is true only when a request DIB arrived or the product
                                // byte marked an alert device. Other new-protocol packets are
                                // stored but get no reply.
                                if (getdata)
                                {
                                    try
                                    {
                                        try
                                        {
                                            errorLogEntry = errorLogEntry + "UDP Listener - Sending Response,";
                                        }
                                        catch
                                        {
                                            // do nothing
                                        }
                                        // The reply goes back to epre, the address and port the
                                        // datagram came from. Completion and send errors are
                                        // handled in OnSend.
                                        serverSocket.BeginSendTo(replymessage, 0, replymessage.Length, SocketFlags.None, epre, new AsyncCallback(OnSend), epre);
                                    }
                                    catch (Exception e2)
                                    {
                                        try
                                        {
                                            errorLogEntry = errorLogEntry + "UDP Listener - Error Responding - " + e2.Message + ",";
                                        }
                                        catch
                                        {
                                            // do nothing
                                        }
                                        // debug
                                        DateTime cd2 = DateTime.Now;
                                        StreamWriter debugfile = new StreamWriter(Application.StartupPath + "\\debugsend_" + cd2.Day.ToString() + "_" + cd2.Month.ToString() + "_" + cd2.Year.ToString() + "_" + cd2.Hour.ToString() + "_" + cd2.Minute.ToString() + ".txt", false, System.Text.Encoding.Default);
                                        debugfile.WriteLine("RESPONSE ERROR:");
                                        debugfile.Write(e2.Message);
                                        debugfile.Close();
                                        debugfile.Dispose();
                                    }
                                }
                            }
                        }
                        else if (tempArr[10] == 1)
                        {
                            // read readings and send back appropriate remainder
                            message1 header;
                            // Readings message: the first 44 bytes form the fixed header parsed by
                            // fromMessage1Bytes, and the samples follow from byte 44.
                            Byte[] messageBytes1 = new Byte[44];
                            Array.Copy(tempArr, 0, messageBytes1, 0, 44);
                            header = fromMessage1Bytes(messageBytes1);

                            // Product IDs ending 02 01, 04 01, 06 01, 07 01 and 03 01 send two
                            // bytes per sample; all others, including 08 01, send four.
                            // NoOfSamples is clamped to what fits after the header in the
                            // 1400-byte buffer: at most 678 two-byte or 339 four-byte samples.
                            if ((header.ProductID[2] == 0x02 && header.ProductID[3] == 0x01) || (header.ProductID[2] == 0x04 && header.ProductID[3] == 0x01) || (header.ProductID[2] == 0x06 && header.ProductID[3] == 0x01) || (header.ProductID[2] == 0x07 && header.ProductID[3] == 0x01) || (header.ProductID[2] == 0x03 && header.ProductID[3] == 0x01))
                            {
                                // limit sample count to what the packet can hold
                                header.NoOfSamples = (ushort)Math.Min((int)header.NoOfSamples, (tempArr.Length - 44) / 2);
                                // Example: a two-byte product announcing 700 samples is cut to
                                // 678, the most that fits in the 1356 bytes after the header.
                                // readings then holds exactly NoOfSamples × 2 bytes.
                                readings = new byte[header.NoOfSamples * 2];
                                // get readings from message arr
                                Array.Copy(tempArr, 44, readings, 0, header.NoOfSamples * 2);
                            }
                            else
                            {
                                // limit sample count to what the packet can hold
                                header.NoOfSamples = (ushort)Math.Min((int)header.NoOfSamples, (tempArr.Length - 44) / 4);
                                readings = new byte[header.NoOfSamples * 4];
                                // get readings from message arr
                                Array.Copy(tempArr, 44, readings, 0, header.NoOfSamples * 4);
                            }
                            // check if test message
                            if (mcresult == 1)
                            {
                                // read first record!
                                Double dval = Convert.ToDouble((Int32)BitConverter.ToInt16(tempArr, 44), CultureInfo.InvariantCulture) / 10.0f;
                                // Test packet: the first sample is shown through
                                // globalclass.tempback and humidback instead of being stored. The
                                // raw Int16 is divided by ten, so the sentinel -32768 gives
                                // -3276.8, which is shown as dashes. Product 02 01 shows the value
                                // unrounded; others go through roundit.
                                if (dval == -3276.8)
                                {
                                    if (globalclass.tempunit == 0)
                                    {
                                        globalclass.tempback = "--°F";
                                    }
                                    else
                                    {
                                        globalclass.tempback = "--°C";
                                    }
                                }
                                else
                                {
                                    if (globalclass.tempunit == 0)
                                    {
                                        if ((header.ProductID[2] == 0x02 && header.ProductID[3] == 0x01))
                                        {
                                            // Fahrenheit display example: raw 215 gives 21.5 °C,
                                            // and ctof gives 70.7. Product 02 01 shows '70.7°F',
                                            // while other products pass through roundit and show
                                            // '70.5°F'.
                                            globalclass.tempback = ctof(dval).ToString().Replace(",", ".") + "°F";
                                        }
                                        else
                                        {
                                            globalclass.tempback = roundit(ctof(dval).ToString().Replace(",", ".")) + "°F";
                                        }
                                    }
                                    else
                                    {
                                        if ((header.ProductID[2] == 0x02 && header.ProductID[3] == 0x01))
                                        {
                                            globalclass.tempback = dval.ToString().Replace(",", ".") + "°C";
                                        }
                                        else
                                        {
                                            globalclass.tempback = roundit(dval.ToString().Replace(",", ".")) + "°C";
                                        }
                                    }
                                }
                                // Humidity is taken from byte 46, the third byte of the first
                                // sample, as a whole percentage.
                                globalclass.humidback = tempArr[46].ToString() + "%";
                            }
                            // The same three-attempt repost as in the new-protocol branch. It runs
                            // before saving, so the slow file or database work does not hold up
                            // the next datagram.
                            if (closing == false)
                            {
                                do
                                {
                                    count += 1;
                                    try
                                    {
                                        sendar = serverSocket.BeginReceiveMessageFrom(receivedBytes, 0, receivedBytes.Length, SocketFlags.None, ref epSender, new AsyncCallback(OnReceive), epSender);
                                        break;
                                    }
                                    catch (Exception e2)
                                    {
                                        if (count >= 3)
                                        {
                                            try
                                            {
                                                errorLogEntry = errorLogEntry + "UDP Listener - Error Beginning Receive - " + e2.Message + ",";
                                            }
                                            catch
                                            {
                                                // do nothing
                                            }
                                            // debug
                                            DateTime cd2 = DateTime.Now;
                                            StreamWriter debugfile = new StreamWriter(Application.StartupPath + "\\debugsend_" + cd2.Day.ToString() + "_" + cd2.Month.ToString() + "_" + cd2.Year.ToString() + "_" + cd2.Hour.ToString() + "_" + cd2.Minute.ToString() + ".txt", false, System.Text.Encoding.Default);
                                            debugfile.WriteLine("BEGIN RECEIVE ERROR:");
                                            debugfile.Write(e2.Message);
                                            debugfile.Close();
                                            debugfile.Dispose();
                                            try
                                            {
                                                serverSocket.Close();
                                            }
                                            catch { }
                                            closing = true;
                                            // close this down
                                            timer1.Enabled = true;
                                        }
                                    }
                                }
                                while (count < 3);
                            }
                            // Packets that are not test packets are stored: samples through
                            // saveReadings, or only battery and status through saveBattery when
                            // the packet carries none. On failure the notes collected so far go to
                            // the event log, listenerbusy is cleared, and the handler returns
                            // without any reply to the sensor.
                            if (mcresult != 1)
                            {
                                if (header.NoOfSamples > 0)
                                {
                                    if (saveReadings(header, readings, false, ref errorLogEntry, sensorinforow) == false)
                                    {
                                        try
                                        {
                                            errorLogEntry = errorLogEntry + "UDP Listener - Error Saving Readings, not responding to sensor,";
                                        }
                                        catch
                                        {
                                            // do nothing
                                        }
                                        try
                                        {
                                            eventLog1.WriteEntry(errorLogEntry, EventLogEntryType.Warning);
                                        }
                                        catch
                                        {
                                            // expect failure - do nothing
                                        }
                                        try
                                        {
                                            // listenerbusy is cleared by the sensorid from the
                                            // looked-up table. With no row, the indexer throws and
                                            // the catch skips the update.
                                            OleDbCommand cmd = new OleDbCommand("UPDATE sensors set listenerbusy = 0 where sensorid = " + sensorinfo.Rows[0]["sensorid"].ToString(), globalclass.dbconn);
                                            cmd.ExecuteNonQuery();
                                            cmd.Dispose();
                                        }
                                        catch { }
                                        return;
                                    }
                                }
                                else
                                {
                                    // A readings message with zero samples updates only battery,
                                    // probe, error and signal fields.
                                    if (saveBattery(header, sensorinforow) == false)
                                    {
                                        try
                                        {
                                            eventLog1.WriteEntry(errorLogEntry, EventLogEntryType.Warning);
                                        }
                                        catch
                                        {
                                            // expect failure - do nothing
                                        }
                                        try
                                        {
                                            OleDbCommand cmd = new OleDbCommand("UPDATE sensors set listenerbusy = 0 where sensorid = " + sensorinfo.Rows[0]["sensorid"].ToString(), globalclass.dbconn);
                                            cmd.ExecuteNonQuery();
                                            cmd.Dispose();
                                        }
                                        catch { }
                                        return;
                                    }
                                }
                                // check if config alert
                                if (sensorinforow[0].ToString() == "1" && (!((header.Status & (0x01 << 18)) > 0)))
                                {
                                    // check if accepts the new protocol
                                    if ((header.ProductID[2] == 0x03) && (header.ProductID[3] == 0x01))
                                    {

                                        // A configuration reply is built when the sensors row's
                                        // updated column is '1' and status bit 18 is clear;
                                        // otherwise a plain message 3 acknowledgement is sent.
                                        // Product 03 01 receives the 56-byte message 5 with alarm
                                        // delays, probe and audit fields; other products receive
                                        // the 46-byte message 4. Both builds read
                                        // sensorinfoextrarow without a null test.
                                        message5 bllmessage5 = new message5();
                                        bllmessage5.ProductID = new Byte[4];

                                        // Every reply built in this class carries the same product
                                        // ID bytes: 'C', 'T', 0x20, 0x01, whatever product sent
                                        // the packet.
                                        bllmessage5.ProductID[0] = Convert.ToByte('C');
                                        bllmessage5.ProductID[1] = Convert.ToByte('T');
                                        bllmessage5.ProductID[2] = 0x20;
                                        bllmessage5.ProductID[3] = 0x01;

                                        bllmessage5.TargetID = new byte[6];
                                        // TargetID is replaced by the header's own SourceId array,
                                        // so the reply is addressed to the sending device. The
                                        // six-byte array allocated just before is discarded.
                                        bllmessage5.TargetID = header.SourceId;
                                        bllmessage5.MessageType = 5;
                                        // MessageNumber and the starting Status are echoed from
                                        // the sensor's header, so the reply refers to the packet
                                        // it answers.
                                        bllmessage5.MessageNumber = header.MessageNumber;
                                        bllmessage5.Status = header.Status;
                                        bllmessage5.SourceIP = new Byte[4];
                                        bllmessage5.SourceIP[0] = Convert.ToByte(0);
                                        bllmessage5.SourceIP[1] = Convert.ToByte(0);
                                        bllmessage5.SourceIP[2] = Convert.ToByte(0);
                                        // Status bits are then set or cleared from the settings
                                        // rows. Bit 13 follows resetalarm. Bits 14–17 follow
                                        // tempmaxalarm, tempminalarm, humidmaxalarm and
                                        // humidminalarm. Bits 11 and 12 follow tempalarmhold and
                                        // humidalarmhold. Bit 19 is always cleared, and bit 20
                                        // follows tempunit. Each mask clears exactly one bit; for
                                        // example, 0xFFFFDFFF clears bit 13.
                                        bllmessage5.SourceIP[3] = Convert.ToByte(0);

                                        // reset alarm 13
                                        if (sensorinforow[1].ToString() == "1")
                                            bllmessage5.Status = bllmessage5.Status | (1 << 13);
                                        else
                                            bllmessage5.Status = bllmessage5.Status & 0xFFFFDFFF;

                                        // temp high alm 14
                                        if (sensorinfoextrarow[4].ToString() == "1")
                                            bllmessage5.Status = bllmessage5.Status | (1 << 14);
                                        else
                                            bllmessage5.Status = bllmessage5.Status & 0xFFFFBFFF;

                                        // temp low alarm 15
                                        if (sensorinfoextrarow[6].ToString() == "1")
                                            bllmessage5.Status = bllmessage5.Status | (1 << 15);
                                        else
                                            bllmessage5.Status = bllmessage5.Status & 0xFFFF7FFF;

                                        // temp high alarm 16
                                        if (sensorinfoextrarow[8].ToString() == "1")
                                            bllmessage5.Status = bllmessage5.Status | (1 << 16);
                                        else
                                            bllmessage5.Status = bllmessage5.Status & 0xFFFEFFFF;

                                        // temp low alarm 17
                                        if (sensorinfoextrarow[10].ToString() == "1")
                                            bllmessage5.Status = bllmessage5.Status | (1 << 17);
                                        else
                                            bllmessage5.Status = bllmessage5.Status & 0xFFFDFFFF;

                                        // reset alarm 11
                                        if (sensorinfoextrarow[12].ToString() == "1")
                                            bllmessage5.Status = bllmessage5.Status | (1 << 11);
                                        else
                                            bllmessage5.Status = bllmessage5.Status & 0xFFFFF7FF;

                                        // reset alarm 12
                                        if (sensorinfoextrarow[13].ToString() == "1")
                                            bllmessage5.Status = bllmessage5.Status | (1 << 12);
                                        else
                                            bllmessage5.Status = bllmessage5.Status & 0xFFFFEFFF;

                                        // clear bit 19
                                        bllmessage5.Status = bllmessage5.Status & 0xFFF7FFFF;

                                        // CELSIUS 20
                                        if (sensorinfoextrarow[1].ToString() == "1")
                                            bllmessage5.Status = bllmessage5.Status | (1 << 20);
                                        else
                                            bllmessage5.Status = bllmessage5.Status & 0xFFEFFFFF;

                                        // TimeReference
                                        System.DateTime ut2 = new DateTime(1970, 1, 1, 0, 0, 0);
                                        // TimeReference is the number of seconds from the Unix
                                        // epoch to DateTime.Now, so the local clock offset is
                                        // included. Convert.ToInt32 rounds the fractional seconds.
                                        System.DateTime cd2 = DateTime.Now;
                                        TimeSpan st2 = cd2.Subtract(ut2);
                                        int unixtime2 = System.Convert.ToInt32(st2.TotalSeconds);
                                        bllmessage5.TimeReference = unixtime2;

                                        //SensorName
                                        bllmessage5.SensorName = new Byte[12];
                                        // The name is copied one byte per character for at most 12
                                        // characters, then zero-padded. For 'Freezer' (7
                                        // characters), bytes 0–6 hold the letters and the padding
                                        // loop, running from 8 to 12, writes zeros into 7–11. A
                                        // name of 12 or more characters gets no padding.
                                        int mcx2 = 0;
                                        string mstr2 = sensorinfoextrarow[0].ToString();
                                        for (int i = 0; i < mstr2.Length && i < 12; ++i)
                                        {
                                            int charValue = (int)mstr2[i];
                                            bllmessage5.SensorName[mcx2++] = Convert.ToByte(charValue);
                                        }

                                        // The fields set after the name are scaled as follows.
                                        // Temperatures are multiplied by 10 into Int16, so 25.5
                                        // becomes 255, and values beyond ±3276.7 throw. Humidities
                                        // go in as single bytes, and all four delays come from the
                                        // one alarmdelay column.
                                        for (int i = sensorinfoextrarow[0].ToString().Length + 1; i < 13; i++)
                                            bllmessage5.SensorName[mcx2++] = Convert.ToByte((Char)0);

                                        //SamplePeriod
                                        bllmessage5.SamplePeriod = Convert.ToUInt16(sensorinfoextrarow[2]);

                                        //txrate
                                        bllmessage5.TxRate = Convert.ToUInt16(sensorinfoextrarow[3]);

                                        //TempHighAlarm
                                        bllmessage5.TempHighAlarm = Convert.ToInt16(Convert.ToDouble(sensorinfoextrarow[5], CultureInfo.InvariantCulture) * 10);

                                        //TempLowAlarm
                                        bllmessage5.TempLowAlarm = Convert.ToInt16(Convert.ToDouble(sensorinfoextrarow[7], CultureInfo.InvariantCulture) * 10);

                                        //HumidHighAlarm
                                        bllmessage5.HumidHighAlarm = Convert.ToByte(sensorinfoextrarow[9]);

                                        //HumidLowAlarm
                                        bllmessage5.HumidLowAlarm = Convert.ToByte(sensorinfoextrarow[11]);

                                        // thalarmdel 
                                        bllmessage5.TempHighAlarmDelay = Convert.ToUInt16(sensorinfoextrarow["alarmdelay"]);

                                        // thalarmdel 
                                        bllmessage5.TempLowAlarmDelay = Convert.ToUInt16(sensorinfoextrarow["alarmdelay"]);

                                        // thalarmdel 
                                        bllmessage5.HumidHighAlarmDelay = Convert.ToUInt16(sensorinfoextrarow["alarmdelay"]);

                                        // thalarmdel 
                                        bllmessage5.HumidLowAlarmDelay = Convert.ToUInt16(sensorinfoextrarow["alarmdelay"]);

                                        // probeseldc 
                                        bllmessage5.ProbeSelection = Convert.ToByte(sensorinfoextrarow["probetype"]);

                                        // audit
                                        bllmessage5.audit = Convert.ToByte(sensorinfoextrarow["audit"]);

                                        // sensormac
                                        messageBytes1 = getMessage5Bytes(bllmessage5);
                                    }
                                    else
                                    {
                                        // get one-whire settings
                                        message4 xmessage4;
                                        // message 4 carries the same header, status bits, time
                                        // reference, name, periods and thresholds as message 5,
                                        // without the delay, probe and audit fields.
                                        xmessage4 = new message4();
                                        xmessage4.ProductID = new Byte[4];

                                        xmessage4.ProductID[0] = Convert.ToByte('C');
                                        xmessage4.ProductID[1] = Convert.ToByte('T');
                                        xmessage4.ProductID[2] = 0x20;
                                        xmessage4.ProductID[3] = 0x01;

                                        xmessage4.TargetID = new byte[6];
                                        // As with message 5, the reply is addressed to the sender
                                        // by reusing its SourceId array.
                                        xmessage4.TargetID = header.SourceId;
                                        xmessage4.MessageType = 4;
                                        xmessage4.MessageNumber = header.MessageNumber;
                                        xmessage4.Status = header.Status;
                                        xmessage4.SourceIP = new Byte[4];
                                        xmessage4.SourceIP[0] = Convert.ToByte(0);
                                        xmessage4.SourceIP[1] = Convert.ToByte(0);
                                        xmessage4.SourceIP[2] = Convert.ToByte(0);
                                        xmessage4.SourceIP[3] = Convert.ToByte(0);

                                        // reset alarm 13
                                        if (sensorinforow[1].ToString() == "1")
                                            xmessage4.Status = xmessage4.Status | (1 << 13);
                                        else
                                            xmessage4.Status = xmessage4.Status & 0xFFFFDFFF;

                                        // temp high alm 14
                                        if (sensorinfoextrarow[4].ToString() == "1")
                                            xmessage4.Status = xmessage4.Status | (1 << 14);
                                        else
                                            xmessage4.Status = xmessage4.Status & 0xFFFFBFFF;

                                        // temp low alarm 15
                                        if (sensorinfoextrarow[6].ToString() == "1")
                                            xmessage4.Status = xmessage4.Status | (1 << 15);
                                        else
                                            xmessage4.Status = xmessage4.Status & 0xFFFF7FFF;

                                        // temp high alarm 16
                                        if (sensorinfoextrarow[8].ToString() == "1")
                                            xmessage4.Status = xmessage4.Status | (1 << 16);
                                        else
                                            xmessage4.Status = xmessage4.Status & 0xFFFEFFFF;

                                        // temp low alarm 17
                                        if (sensorinfoextrarow[10].ToString() == "1")
                                            xmessage4.Status = xmessage4.Status | (1 << 17);
                                        else
                                            xmessage4.Status = xmessage4.Status & 0xFFFDFFFF;

                                        // reset alarm 11
                                        if (sensorinfoextrarow[12].ToString() == "1")
                                            xmessage4.Status = xmessage4.Status | (1 << 11);
                                        else
                                            xmessage4.Status = xmessage4.Status & 0xFFFFF7FF;

                                        // reset alarm 12
                                        if (sensorinfoextrarow[13].ToString() == "1")
                                            xmessage4.Status = xmessage4.Status | (1 << 12);
                                        else
                                            xmessage4.Status = xmessage4.Status & 0xFFFFEFFF;

                                        // clear bit 19
                                        xmessage4.Status = xmessage4.Status & 0xFFF7FFFF;

                                        // CELSIUS 20
                                        if (sensorinfoextrarow[1].ToString() == "1")
                                            xmessage4.Status = xmessage4.Status | (1 << 20);
                                        else
                                            xmessage4.Status = xmessage4.Status & 0xFFEFFFFF;

                                        // TimeReference
                                        System.DateTime ut1 = new DateTime(1970, 1, 1, 0, 0, 0);
                                        // Same time reference rule: seconds from the Unix epoch to
                                        // local now.
                                        System.DateTime cd1 = DateTime.Now;
                                        TimeSpan st1 = cd1.Subtract(ut1);
                                        int unixtime1 = System.Convert.ToInt32(st1.TotalSeconds);
                                        xmessage4.TimeReference = unixtime1;

                                        //SensorName
                                        xmessage4.SensorName = new Byte[12];
                                        int mcx1 = 0;
                                        string mstr1 = sensorinfoextrarow[0].ToString();
                                        for (int i = 0; i < mstr1.Length && i < 12; ++i)
                                        {
                                            int charValue1 = (int)mstr1[i];
                                            xmessage4.SensorName[mcx1++] = Convert.ToByte(charValue1);
                                        }

                                        for (int i = sensorinfoextrarow[0].ToString().Length + 1; i < 13; i++)
                                            xmessage4.SensorName[mcx1++] = Convert.ToByte((Char)0);

                                        //SamplePeriod
                                        xmessage4.SamplePeriod = Convert.ToUInt16(sensorinfoextrarow[2]);

                                        //txrate
                                        xmessage4.TxRate = Convert.ToUInt16(sensorinfoextrarow[3]);

                                        //TempHighAlarm
                                        xmessage4.TempHighAlarm = Convert.ToInt16(Convert.ToDouble(sensorinfoextrarow[5], CultureInfo.InvariantCulture) * 10);

                                        //TempLowAlarm
                                        xmessage4.TempLowAlarm = Convert.ToInt16(Convert.ToDouble(sensorinfoextrarow[7], CultureInfo.InvariantCulture) * 10);

                                        //HumidHighAlarm
                                        xmessage4.HumidHighAlarm = Convert.ToByte(sensorinfoextrarow[9]);

                                        //HumidLowAlarm
                                        xmessage4.HumidLowAlarm = Convert.ToByte(sensorinfoextrarow[11]);

                                        // sensormac
                                        messageBytes1 = getMessage4Bytes(xmessage4);
                                    }
                                    if (closing == false)
                                    {
                                        // Only a BeginSendTo that starts without error marks the
                                        // sensors row updated = 2. The send itself completes later
                                        // in OnSend, so a late send error does not undo the mark.
                                        Boolean err = false;
                                        try
                                        {
                                            errorLogEntry = errorLogEntry + "UDP Listener - Responding to sensor (OTA config - old protocol),";
                                            serverSocket.BeginSendTo(messageBytes1, 0, messageBytes1.Length, SocketFlags.None, epre, new AsyncCallback(OnSend), epre);
                                        }
                                        catch (Exception e2)
                                        {
                                            try
                                            {
                                                errorLogEntry = errorLogEntry + "UDP Listener - Error responding to sensor (OTA config - old protocol) " + e2.Message + ",";
                                            }
                                            catch
                                            {
                                                // do nothing
                                            }
                                            // debug
                                            err = true;
                                            DateTime cd2 = DateTime.Now;
                                            StreamWriter debugfile = new StreamWriter(Application.StartupPath + "\\debugsend_" + cd2.Day.ToString() + "_" + cd2.Month.ToString() + "_" + cd2.Year.ToString() + "_" + cd2.Hour.ToString() + "_" + cd2.Minute.ToString() + ".txt", false, System.Text.Encoding.Default);
                                            debugfile.WriteLine("RESPONSE ERROR:");
                                            debugfile.Write(e2.Message);
                                            debugfile.Close();
                                            debugfile.Dispose();
                                        }
                                        // finally set sensor as having been uploaded to
                                        if (err == false)
                                        {
                                            // sensorinforow[16] is sensorid, by its position in
                                            // the sensors query.
                                            OleDbCommand cmd = new OleDbCommand("UPDATE sensors set updated = 2 where sensorid = " + sensorinforow[16].ToString(), globalclass.dbconn);
                                            try
                                            {
                                                cmd.ExecuteNonQuery();
                                            }
                                            catch { }
                                            cmd.Dispose();
                                        }
                                    }
                                }
                                // expect old protocol
                                else
                                {
                                    // Plain acknowledgement (message 3, 24 bytes): the sensor's
                                    // status with bits 19 and 20 adjusted, a zero source IP and
                                    // the current time reference.
                                    message3 xmessage3;
                                    xmessage3 = new message3();
                                    xmessage3.ProductID = new Byte[4];

                                    xmessage3.ProductID[0] = Convert.ToByte('C');
                                    xmessage3.ProductID[1] = Convert.ToByte('T');
                                    xmessage3.ProductID[2] = 0x20;
                                    xmessage3.ProductID[3] = 0x01;

                                    xmessage3.TargetID = new byte[6];
                                    xmessage3.TargetID = header.SourceId;
                                    xmessage3.MessageType = 3;
                                    xmessage3.MessageNumber = header.MessageNumber;
                                    // Only bits 19 and 20 of the sensor's status change. Bit 19 is
                                    // always cleared, and bit 20 is set when the sensors row's
                                    // tempunit is '1'. Example: 0x000C0002 becomes 0x00040002 with
                                    // tempunit 0, or 0x00140002 with tempunit 1.
                                    xmessage3.Status = header.Status;
                                    // disable read future / stop at alarm
                                    xmessage3.Status = xmessage3.Status & 0xFFF7FFFF;
                                    // CELSIUS 20
                                    if (sensorinforow["tempunit"].ToString() == "1")
                                        xmessage3.Status = xmessage3.Status | (1 << 20);
                                    else
                                        xmessage3.Status = xmessage3.Status & 0xFFEFFFFF;
                                    xmessage3.SourceIP = new Byte[4];
                                    xmessage3.SourceIP[0] = Convert.ToByte(0);
                                    xmessage3.SourceIP[1] = Convert.ToByte(0);
                                    xmessage3.SourceIP[2] = Convert.ToByte(0);
                                    xmessage3.SourceIP[3] = Convert.ToByte(0);
                                    // TimeReference
                                    System.DateTime ut = new DateTime(1970, 1, 1, 0, 0, 0);
                                    System.DateTime cd = DateTime.Now;
                                    TimeSpan st = cd.Subtract(ut);
                                    int unixtime = System.Convert.ToInt32(st.TotalSeconds);
                                    xmessage3.TimeReference = unixtime;
                                    // stop
                                    messageBytes1 = getMessage3Bytes(xmessage3);
                                    if (closing == false)
                                    {
                                        try
                                        {
                                            errorLogEntry = errorLogEntry + "UDP Listener - Responding to sensor (old protocol message 3),";
                                            // The acknowledgement goes back to epre, the address
                                            // and port the datagram came from.
                                            serverSocket.BeginSendTo(messageBytes1, 0, messageBytes1.Length, SocketFlags.None, epre, new AsyncCallback(OnSend), epre);
                                        }
                                        catch (Exception e2)
                                        {
                                            try
                                            {
                                                errorLogEntry = errorLogEntry + "UDP Listener - Error responding to sensor (old protocol message 3) " + e2.Message + ",";
                                            }
                                            catch
                                            {
                                                // do nothing
                                            }
                                            // debug
                                            DateTime cd2 = DateTime.Now;
                                            StreamWriter debugfile = new StreamWriter(Application.StartupPath + "\\debugsend_" + cd2.Day.ToString() + "_" + cd2.Month.ToString() + "_" + cd2.Year.ToString() + "_" + cd2.Hour.ToString() + "_" + cd2.Minute.ToString() + ".txt", false, System.Text.Encoding.Default);
                                            debugfile.WriteLine("RESPONSE ERROR:");
                                            debugfile.Write(e2.Message);
                                            debugfile.Close();
                                            debugfile.Dispose();
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // return immediately
                                message3 xmessage3;
                                // Test packet: the same acknowledgement is sent, but bit 20 is
                                // always cleared whatever tempunit is, and nothing is stored.
                                xmessage3 = new message3();
                                xmessage3.ProductID = new Byte[4];

                                xmessage3.ProductID[0] = Convert.ToByte('C');
                                xmessage3.ProductID[1] = Convert.ToByte('T');
                                xmessage3.ProductID[2] = 0x20;
                                xmessage3.ProductID[3] = 0x01;

                                xmessage3.TargetID = new byte[6];
                                xmessage3.TargetID = header.SourceId;
                                xmessage3.MessageType = 3;
                                xmessage3.MessageNumber = header.MessageNumber;
                                xmessage3.Status = header.Status;
                                // disable read future / stop at alarm
                                xmessage3.Status = xmessage3.Status & 0xFFF7FFFF;
                                // CELSIUS 20
                                xmessage3.Status = xmessage3.Status & 0xFFEFFFFF;
                                xmessage3.SourceIP = new Byte[4];
                                xmessage3.SourceIP[0] = Convert.ToByte(0);
                                xmessage3.SourceIP[1] = Convert.ToByte(0);
                                xmessage3.SourceIP[2] = Convert.ToByte(0);
                                xmessage3.SourceIP[3] = Convert.ToByte(0);
                                // TimeReference
                                System.DateTime ut = new DateTime(1970, 1, 1, 0, 0, 0);
                                System.DateTime cd = DateTime.Now;
                                TimeSpan st = cd.Subtract(ut);
                                int unixtime = System.Convert.ToInt32(st.TotalSeconds);
                                xmessage3.TimeReference = unixtime;
                                // stop
                                messageBytes1 = getMessage3Bytes(xmessage3);
                                if (closing == false)
                                {
                                    try
                                    {
                                        errorLogEntry = errorLogEntry + "UDP Listener - Responding to sensor (old protocol message 3),";
                                        serverSocket.BeginSendTo(messageBytes1, 0, messageBytes1.Length, SocketFlags.None, epre, new AsyncCallback(OnSend), epre);
                                    }
                                    catch (Exception e2)
                                    {
                                        try
                                        {
                                            errorLogEntry = errorLogEntry + "UDP Listener - Error responding to sensor (old protocol message 3),";
                                        }
                                        catch
                                        {
                                            // do nothing
                                        }
                                        // debug
                                        DateTime cd2 = DateTime.Now;
                                        StreamWriter debugfile = new StreamWriter(Application.StartupPath + "\\debugsend_" + cd2.Day.ToString() + "_" + cd2.Month.ToString() + "_" + cd2.Year.ToString() + "_" + cd2.Hour.ToString() + "_" + cd2.Minute.ToString() + ".txt", false, System.Text.Encoding.Default);
                                        debugfile.WriteLine("RESPONSE ERROR:");
                                        debugfile.Write(e2.Message);
                                        debugfile.Close();
                                        debugfile.Dispose();
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Any other message type is handled as an alarm message (message 2).
                            // Only the 44-byte header is read from the copy.
                            message2 mbytes2;
                            Byte[] messageBytes2 = new Byte[44];
                            Array.Copy(tempArr, 0, messageBytes2, 0, 44);
                            mbytes2 = fromMessage2Bytes(messageBytes2);
                            // Unlike the other branches, a fresh 1400-byte buffer is allocated,
                            // and the receive is posted once with no retry loop and no try block.
                            receivedBytes = new Byte[1400];
                            if (closing == false)
                            {
                                sendar = serverSocket.BeginReceiveMessageFrom(receivedBytes, 0, receivedBytes.Length,
                                SocketFlags.None, ref epSender, new AsyncCallback(OnReceive), epSender);
                            }
                            // define whether to reply
                            Boolean repl = true;
                            // When the sensors row has updated = 2, no acknowledgement is sent.
                            // setAlarm moves that row to updated = 3, which saveReadings resets to
                            // 0 once readings arrive.
                            if (sensorinforow[0].ToString() == "2")
                            {
                                repl = false;
                            }
                            // setAlarm reads sensorinforow by name without a null test, and it
                            // decrements packetsProc for this packet.
                            setAlarm(mbytes2, sensorinforow);
                            if (repl)
                            {
                                message3 hn;
                                hn = new message3();
                                hn.ProductID = new Byte[4];

                                hn.ProductID[0] = Convert.ToByte('C');
                                hn.ProductID[1] = Convert.ToByte('T');
                                hn.ProductID[2] = 0x20;
                                hn.ProductID[3] = 0x01;

                                hn.TargetID = new byte[6];
                                hn.TargetID = mbytes2.SourceId;
                                hn.MessageType = 3;
                                hn.MessageNumber = mbytes2.MessageNumber;
                                hn.Status = mbytes2.Status;
                                // Same status handling as the readings acknowledgement: bit 19
                                // cleared, bit 20 from tempunit.
                                hn.Status = hn.Status & 0xFFF7FFFF;
                                // CELSIUS 20
                                if (sensorinforow["tempunit"].ToString() == "1")
                                    hn.Status = hn.Status | (1 << 20);
                                else
                                    hn.Status = hn.Status & 0xFFEFFFFF;
                                hn.SourceIP = new Byte[4];
                                hn.SourceIP[0] = Convert.ToByte(0);
                                hn.SourceIP[1] = Convert.ToByte(0);
                                hn.SourceIP[2] = Convert.ToByte(0);
                                hn.SourceIP[3] = Convert.ToByte(0);
                                // TimeReference
                                System.DateTime ut = new DateTime(1970, 1, 1, 0, 0, 0);
                                System.DateTime cd = DateTime.Now;
                                TimeSpan st = cd.Subtract(ut);
                                int unixtime = System.Convert.ToInt32(st.TotalSeconds);
                                hn.TimeReference = unixtime;

                                Byte[] messageBytes1 = getMessage3Bytes(hn);
                                if (closing == false)
                                {
                                    try
                                    {
                                        errorLogEntry = errorLogEntry + "UDP Listener - Responding to sensor (old protocol message 3),";
                                        serverSocket.BeginSendTo(messageBytes1, 0, messageBytes1.Length, SocketFlags.None, epre, new AsyncCallback(OnSend), epre);
                                    }
                                    catch (Exception e2)
                                    {
                                        try
                                        {
                                            errorLogEntry = errorLogEntry + "UDP Listener - Error responding to sensor (old protocol message 3),";
                                        }
                                        catch
                                        {
                                            // do nothing
                                        }
                                        // debug
                                        DateTime cd2 = DateTime.Now;
                                        StreamWriter debugfile = new StreamWriter(Application.StartupPath + "\\debugsend_" + cd2.Day.ToString() + "_" + cd2.Month.ToString() + "_" + cd2.Year.ToString() + "_" + cd2.Hour.ToString() + "_" + cd2.Minute.ToString() + ".txt", false, System.Text.Encoding.Default);
                                        debugfile.WriteLine("RESPONSE ERROR:");
                                        debugfile.Write(e2.Message);
                                        debugfile.Close();
                                        debugfile.Dispose();
                                    }
                                }
                            }
                        }
                        // In SQL mode checkMac opened a per-sensor data connection through
                        // sqlBits.addConnection. It is closed here, after any of the three
                        // branches completes.
                        if (globalclass.useSQL == true && sensorinforow != null)
                        {
                            sqlBits.closeConnection(Convert.ToInt32(sensorinforow["sensorid"]));
                        }
                        // set to not busy
                        try
                        {
                            // Clearing listenerbusy lets checkMac accept the next packet from this
                            // sensor. Errors, including a missing sensor row, are ignored.
                            OleDbCommand cmd = new OleDbCommand("UPDATE sensors set listenerbusy = 0 where sensorid = " + sensorinfo.Rows[0]["sensorid"].ToString(), globalclass.dbconn);
                            cmd.ExecuteNonQuery();
                            cmd.Dispose();
                        }
                        catch { }

                    }
                    else
                    {
                        // have to restart here because checkMac has reported that there is no mac code
                        receivedBytes = new Byte[1400];
                        if (closing == false)
                        {
                            try
                            {
                                // A dropped packet (unknown address, busy sensor or lookup error)
                                // still needs a new receive posted, or no further datagrams would
                                // be handled. A fresh buffer is used.
                                sendar = serverSocket.BeginReceiveMessageFrom(receivedBytes, 0, receivedBytes.Length,
                                    SocketFlags.None, ref epSender, new AsyncCallback(OnReceive), epSender);

                            }
                            catch (Exception e2)
                            {
                                try
                                {
                                    errorLogEntry = errorLogEntry + "UDP Listener - Error Beginning Receive - " + e2.Message + ",";
                                }
                                catch
                                {
                                    // do nothing
                                }
                            }
                        }
                        // do nothing just end this event
                    }
                    try
                    {
                        // Every datagram that passes the closing and sendar checks ends with one
                        // Warning entry of the collected notes, except the early storage-failure
                        // returns, which write their own entry.
                        eventLog1.WriteEntry(errorLogEntry, EventLogEntryType.Warning);
                    }
                    catch
                    {
                        // expect failure - do nothing
                    }
                }
            }

        }
        // svar to catch send responses
        IAsyncResult sendar;
        /// <summary>
        /// Completion callback for every BeginSendTo. Success needs nothing further. On failure it
        /// logs, writes a debug file, sets globalclass.restartlisten and enables timer2, which
        /// rebuilds the socket on its next tick.
        /// </summary>
        public void OnSend(IAsyncResult ar)
        {
            try
            {
                serverSocket.EndSend(ar);
            }
            catch (Exception eSend)
            {
                try
                {
                    eventLog1.WriteEntry("UDP Listener - Error Sending Message - " + eSend.Message, EventLogEntryType.Error);
                }
                catch
                {
                    // expect failure - do nothing
                }
                DateTime currentdate = DateTime.Now;
                // The debug file uses the same unpadded minute-based name as the load errors, so
                // failures within one minute overwrite each other.
                StreamWriter debugfile = new StreamWriter(Application.StartupPath + "\\debug_" + currentdate.Day.ToString() + "_" + currentdate.Month.ToString() + "_" + currentdate.Year.ToString() + "_" + currentdate.Hour.ToString() + "_" + currentdate.Minute.ToString() + ".txt", false, System.Text.Encoding.Default);
                debugfile.WriteLine("SEND ERROR:");
                debugfile.Write(eSend.Message);
                debugfile.Close();
                debugfile.Dispose();
                // set flag to restart whole server
                globalclass.restartlisten = true;
                // checkCloseTimer also watches restartlisten and shuts the form down with a
                // restart request when it sees the flag before timer2 has rebuilt the socket.
                timer2.Enabled = true;
            }
        }

        // function to check whether sensor exists and whether its free
        public int checkMac(byte[] dataBytes, ref String errorLogEntry)
        {
            // Old-protocol admission check on the address at bytes 4–9. It returns 1 when the
            // address equals the pending test address, and 0 when the address is unknown, the
            // sensor is busy or a lookup fails. It returns 2 after marking the sensor listenerBusy
            // = 1 and, in SQL mode, opening its data connection. OnReceive clears listenerbusy
            // again at the end of each branch.
            int tr = 0;
            string macCode = BitConverter.ToString(dataBytes, 4, 6);
            if ((globalclass.testmacaddress != "") && (globalclass.testmacaddress != null))
            {
                if(macCode.Replace('-', '.') == globalclass.testmacaddress) {
                    // The test address matches only once: it is cleared here, so later packets
                    // from the same device are handled normally.
                    globalclass.testmacaddress = "";
                    errorLogEntry = errorLogEntry + "Matched test message mac code,";
                    return 1;
                }
            }
            OleDbCommand cmd;
            Int32 val;
            // check whether rebuilding DATA from csv
            if (globalclass.recreateData == true)
            {
                // A pending recreateData request is consumed here. The flag is cleared before
                // getSensors runs, so that load reads existing files instead of skipping them. If
                // the load fails, the listener shuts down for a restart and the packet is dropped.
                globalclass.recreateData = false;
                if (getSensors() == false)
                {
                    try
                    {
                        errorLogEntry = errorLogEntry + "Error getting sensor information (checkmac),";
                    }
                    catch
                    {
                        // expect failure - do nothing
                    }
                    // debug
                    DateTime currentdate = DateTime.Now;
                    StreamWriter debugfile = new StreamWriter(Application.StartupPath + "\\debug_" + currentdate.Day.ToString() + "_" + currentdate.Month.ToString() + "_" + currentdate.Year.ToString() + "_" + currentdate.Hour.ToString() + "_" + currentdate.Minute.ToString() + ".txt", false, System.Text.Encoding.Default);
                    debugfile.WriteLine("LOAD ERROR:");
                    debugfile.Write("Error retrieving sensor data");
                    debugfile.Close();
                    debugfile.Dispose();
                    try
                    {
                        serverSocket.Close();
                    }
                    catch { }
                    globalclass.recreateData = false;
                    restartUDP = true;
                    // close this down
                    timer1.Enabled = true;
                    closing = true;
                    return 0;
                }
            }
            // ExecuteScalar returns the first sensorid for the address, or null when none matches;
            // Convert.ToInt32 turns null into 0, so 0 means unknown.
            cmd = new OleDbCommand("SELECT sensorid from sensors where macaddress = @macaddress", globalclass.dbconn);
            cmd.Parameters.AddWithValue("@macaddress", macCode.Replace("-", "."));
            val = 0;
            try
            {
                val = Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch (Exception e)
            {
                Console.WriteLine("Failed to check mac (" + macCode + "): " + e.Message, EventLogEntryType.Error);
                try
                {
                    errorLogEntry = errorLogEntry + "Failed to check mac (" + macCode + "): " + e.Message;
                }
                catch
                {
                    // expect failure - do nothing
                }
                return 0;
            }
            cmd.Dispose();
            if (val > 0)
            {
                cmd = new OleDbCommand("SELECT listenerBusy from sensors where sensorid = @sensorid", globalclass.dbconn);
                cmd.Parameters.AddWithValue("@sensorid",val);

                // A null busy value also converts to 0 and counts as free.
                Byte bsyval = 0;
                try
                {
                    bsyval = Convert.ToByte(cmd.ExecuteScalar());
                }
                catch (Exception e)
                {
                    Console.WriteLine("Unable to check busy flag " + e.Message + ", sensorid: " + val + ", mac: " + macCode.Replace("-", "."), EventLogEntryType.Error);
                    try
                    {
                        errorLogEntry = errorLogEntry + "Unable to check busy flag " + e.Message + ", sensorid: " + val + ", mac: " + macCode.Replace("-", ".");
                    }
                    catch
                    {
                        // expect failure - do nothing
                    }
                    return 0;
                }
                if (bsyval == 0)
                {
                    // In SQL mode the sensor's data connection must open first; if
                    // sqlBits.addConnection fails, the packet is dropped and the busy flag is left
                    // untouched.
                    if (globalclass.useSQL == true)
                    {
                        // create connection
                        if (sqlBits.addConnection(val, macCode) == false)
                        {
                            Console.WriteLine("Unable to open SQL data file, sensorid: " + val + ", mac: " + macCode.Replace("-", "."), EventLogEntryType.Error);
                            try
                            {
                                errorLogEntry = errorLogEntry + "Unable to open SQL data file, sensorid: " + val + ", mac: " + macCode.Replace("-", ".");
                            }
                            catch
                            {
                                // expect failure - do nothing
                            }
                            return 0;
                        }
                    }
                    // listenerBusy = 1 makes checkMac refuse further packets from this sensor
                    // until OnReceive clears the flag. This ExecuteNonQuery is not wrapped, so a
                    // database error here reaches OnReceive.
                    cmd = new OleDbCommand("UPDATE sensors set listenerBusy = 1 where sensorid = @sensorid", globalclass.dbconn);
                    cmd.Parameters.AddWithValue("@sensorid", val);
                    cmd.ExecuteNonQuery();
                    tr = 2;
                }
                else
                {
                    try
                    {
                        errorLogEntry = errorLogEntry + "Listener busy";
                    }
                    catch
                    {
                        // expect failure - do nothing
                    }
                    // A busy sensor's packet is dropped with no reply, and OnReceive still reposts
                    // the receive.
                    tr = 0;
                }
            }
            else
            {
                // An unknown address is dropped, and the note names the address in dotted form.
                errorLogEntry = errorLogEntry + "Message discarded from mac " + macCode.Replace("-", ".");
                tr = 0;
            }
            return tr;
        }
        /// <summary>
        /// New-protocol admission check on the address at bytes 20–25. Unlike checkMac, it leaves
        /// testmacaddress set, ignores recreateData and neither reads nor sets listenerBusy. Any
        /// sensorid above zero returns 2.
        /// </summary>
        public int checkMac2(byte[] dataBytes, ref String errorLogEntry)
        {
            int tr = 0;
            string macCode = BitConverter.ToString(dataBytes, 20, 6);
            if ((globalclass.testmacaddress != "") && (globalclass.testmacaddress != null))
            {
                // The test address is not cleared here, so every packet from that device counts as
                // a test packet while testmacaddress stays set.
                if (macCode.Replace('-', '.') == globalclass.testmacaddress)
                {
                    errorLogEntry = errorLogEntry + "Matched test message mac code,";
                    return 1;
                }
            }
            OleDbCommand cmd;
            Int32 val;
            cmd = new OleDbCommand("SELECT sensorid from sensors where macaddress = @macaddress", globalclass.dbconn);
            cmd.Parameters.AddWithValue("@macaddress", macCode.Replace("-", "."));
            val = 0;
            try
            {
                val = Convert.ToInt32(cmd.ExecuteScalar());
            }
            catch (Exception e)
            {
                Console.WriteLine("Failed to check mac (" + macCode + "): " + e.Message, EventLogEntryType.Error);
                try
                {
                    errorLogEntry = errorLogEntry + "Failed to check mac (" + macCode + "): " + e.Message;
                }
                catch
                {
                    // expect failure - do nothing
                }
                return 0;
            }
            cmd.Dispose();
            // Known sensors are admitted without serialising on the busy flag, but OnReceive still
            // clears listenerbusy after handling the packet.
            if (val > 0)
            {
                tr = 2;
            }
            else
            {
                errorLogEntry = errorLogEntry + "Message discarded from mac " + macCode.Replace("-", ".");
                tr = 0;
            }
            return tr;
        }
        // function to convert celcius to fahrenheit
        public static double ctof(double c)
        {
            // Example: 21.5 °C gives 1.8 × 21.5 + 32 = 70.7 °F, rounded to one decimal place.
            return Math.Round(Math.Round((1.8 * c) + 32, 1), 1);
        }
        // function to round value to the nearest half    
        public string roundit(string valin)
        {
            if (valin.Replace(",", ".").IndexOf('.') > -1)
            {
                // check if first digit is 5 to 9 or 3 to 7
                string[] sp = valin.Split('.');
                // Rounds a dotted decimal string to a half by reading the whole fractional part as
                // an integer: 3–7 gives '.5', above 7 rounds the integer part up, and below 3
                // drops it. Examples: '70.7' → '70.5', '70.8' → '71', '70.2' → '70', and '70.45' →
                // '71' because 45 > 7. Callers replace commas with dots first, since the split is
                // on '.' only.
                if (Convert.ToInt32(sp[1]) >= 3 && Convert.ToInt32(sp[1]) <= 7)
                {
                    // set value to 5
                    sp[1] = "5";
                    return sp[0] + "." + sp[1];
                }
                else if (Convert.ToInt32(sp[1]) > 7)
                {
                    sp[0] = (Convert.ToInt32(sp[0]) + 1).ToString();
                    return sp[0];
                }
                else
                {
                    return sp[0];
                }
            }
            else
            {
                return valin;
            }
        }
        /// <summary>
        /// Stores the state reported by an alarm message. inAlarm is set when any of status bits
        /// 7–10 is set, and noprobe when bit 1 is clear. The first UPDATE writes these with
        /// resetalarm 0 and errorcode 0, and moves an updated = 2 row to 3. For other rows the
        /// current value in Data is then decoded, and temperature, humidity and a recomputed
        /// errorcode are written. packetsProc is decremented at the end in every case.
        /// </summary>
        public void setAlarm(message2 header, DataRow sensorInfoRow)
        {
            string sensorid = sensorInfoRow["sensorid"].ToString();
            Byte newval = 0;
            Boolean inAlarm = false;
            // Example: status 0x180 has bits 7 and 8 set, so inAlarm is true; 0x2 has only bit 1
            // set, so the probe counts as present and no alarm is raised.
            if ((((header.Status >> 7) & 0x1) == 1) || (((header.Status >> 8) & 0x1) == 1) || (((header.Status >> 9) & 0x1) == 1) || (((header.Status >> 10) & 0x1) == 1))
            {
                inAlarm = true;
            }
            Boolean noprobe = false;
            if (((header.Status >> 1) & 0x1) == 0)
            {
                noprobe = true;
            }
            // check rt alarm
            if (sensorInfoRow[0].ToString() == "2")
            {
                OleDbCommand cmd;
                // Booleans are concatenated into the SQL as their text form, True or False, and
                // resetalarm is always cleared.
                cmd = new OleDbCommand("UPDATE sensors set alarmon = " + inAlarm.ToString() + ", resetalarm = 0, noprobe = " + noprobe.ToString() + ", updated = 3, errorcode = " + newval.ToString() + " where sensorid = " + sensorid, globalclass.dbconn);
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch { }
                cmd.Dispose();
            }
            else
            {
                OleDbCommand cmd;
                cmd = new OleDbCommand("UPDATE sensors set alarmon = " + inAlarm.ToString() + ", resetalarm = 0, noprobe = " + noprobe.ToString() + ", errorcode = " + newval.ToString() + " where sensorid = " + sensorid, globalclass.dbconn);
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch { }
                cmd.Dispose();
            }
            // Readings are decoded only when the row was not at updated = 2, that is, when an
            // acknowledgement is being sent.
            if (sensorInfoRow[0].ToString() != "2")
            {
                Single humidval = 0;
                Double tempval = 0;
                Int16 val = 0;
                bool datafound = false;
                // Decoding depends on the product. 02 01 gives tenths of a degree. 06 01, 07 01
                // and 08 01 give hundredths, with 08 01 adding humidity in tenths from bytes 2–3.
                // All others give tenths with humidity as byte 2. Example: the bytes D7 08 give
                // 2263, which is 22.63 for 06 01 or 226.3 for 02 01.
                if (header.ProductID[2] == 0x02 && header.ProductID[3] == 0x01)
                {
                    try
                    {
                        val = BitConverter.ToInt16(header.Data, 0);
                        tempval = Convert.ToDouble((Int32)(val), CultureInfo.InvariantCulture) / 10.0f;
                    }
                    catch
                    {
                        // datafound is set only when decoding throws. The error code is then
                        // picked from the stored errorcode: a stored 0 becomes 3 for products 02
                        // 01, 07 01 and 03 01 and 2 for the others, and any non-zero stored value
                        // becomes 4.
                        datafound = true;
                    }
                }
                else if ((header.ProductID[2] == 0x06 && header.ProductID[3] == 0x01) || (header.ProductID[2] == 0x08 && header.ProductID[3] == 0x01) || (header.ProductID[2] == 0x07 && header.ProductID[3] == 0x01))
                {
                    try
                    {
                        val = BitConverter.ToInt16(header.Data, 0);
                        tempval = Convert.ToDouble((Int32)(val), CultureInfo.InvariantCulture) / 100.0f;
                        if (header.ProductID[2] == 0x08 && header.ProductID[3] == 0x01)
                        {
                            humidval = Convert.ToSingle((Int16)BitConverter.ToInt16(header.Data, 2), CultureInfo.InvariantCulture) / 10.0f;
                        }
                    }
                    catch
                    {
                        datafound = true;
                    }
                }
                else
                {
                    try
                    {
                        val = BitConverter.ToInt16(header.Data, 0);
                        tempval = Convert.ToDouble((Int32)(val), CultureInfo.InvariantCulture) / 10.0f;
                        humidval = header.Data[2];
                    }
                    catch
                    {
                        datafound = true;
                    }
                }
                if (datafound)
                {
                    OleDbCommand cmdr = new OleDbCommand("SELECT errorcode from sensors where sensorid = " + sensorid, globalclass.dbconn);
                    try
                    {
                        newval = Convert.ToByte(cmdr.ExecuteScalar());
                    }
                    catch { }
                    cmdr.Dispose();
                    if (newval == 0)
                    {
                        if ((header.ProductID[2] == 0x02 && header.ProductID[3] == 0x01) || (header.ProductID[2] == 0x07 && header.ProductID[3] == 0x01) || (header.ProductID[2] == 0x03 && header.ProductID[3] == 0x01))
                        {
                            newval = 3;
                        }
                        else
                        {
                            newval = 2;
                        }
                    }
                    else
                    {
                        newval = 4;
                    }
                }
                else
                {
                    // Otherwise, sentinel raw values map to codes: -32768 → 1, -0x7FE4 (-32740) →
                    // 2, -0x7FEE (-32750) → 3, and any other value below -30000 → 10. Normal
                    // readings keep 0.
                    if (val == -32768)
                    {
                        newval = 1;
                    }
                    else if (val == -0x7FE4)
                    {
                        newval = 2;
                    }
                    else if (val == -0x7FEE)
                    {
                        newval = 3;
                    }
                    else if (val < -30000)
                    {
                        newval = 10;
                    }
                }
                // check whether there has been a change
                // update sensorlookup table as well
                OleDbCommand cmd2;
                // Temperature, humidity and error code are written in one parameterised UPDATE,
                // and all three are bound as Single values. Errors are ignored.
                cmd2 = new OleDbCommand("UPDATE sensors set temperature = @temperature, humidity = @humidity, errorcode = @errorcode where sensorid = " + sensorid, globalclass.dbconn);
                cmd2.Parameters.AddWithValue("@temperature", Convert.ToSingle(tempval, CultureInfo.InvariantCulture));
                cmd2.Parameters.AddWithValue("@humidity", Convert.ToSingle(humidval, CultureInfo.InvariantCulture));
                cmd2.Parameters.AddWithValue("@errorcode", Convert.ToSingle(newval, CultureInfo.InvariantCulture));
                try
                {
                    cmd2.ExecuteNonQuery();
                }
                catch { }
            }
            // One decrement per alarm packet, matching the increment in OnReceive. It happens even
            // when the updates above failed.
            packetsProc -= 1;
        }
        /// <summary>
        /// Updates battery and signal for a new-protocol packet whose sensor row is known. An
        /// unreadable sensorinforow leaves sensorid empty, and then nothing is written and
        /// packetsProc is not decremented.
        /// </summary>
        public void saveAlert(packetInfo message, DataRow sensorinforow)
        {
            string sensorid = "";
            try
            {
                sensorid = sensorinforow["sensorid"].ToString();
            }
            catch
            {
                // do nothing
            }
            if (sensorid != "")
            {
                // The battery level comes from status bits 3–6. Values 0–10 become 0–100 in tens,
                // 11–13 become 110–130, and 14 or 15 become 100. Example: status 0x38 gives (0x38
                // >> 3) & 0xF = 7, which becomes 70.
                long battime = (message.status >> 3) & 0xF;
                if (battime < 11)
                {
                    battime = battime * 10;
                }
                else if (battime == 11)
                {
                    battime = 110;
                }
                else if (battime == 12)
                {
                    battime = 120;
                }
                else if (battime == 13)
                {
                    battime = 130;
                }
                else
                {
                    battime = 100;
                }
                // inalarm is status bit 21 alone; only alert types store it.
                long inalarm = (message.status >> 21) & 0x1;
                OleDbCommand cmdup;
                // Alert types also get temperature 10 and alarmon; every type gets battery, rssi,
                // both dates set to now() and resetalarm cleared. rssi is stored ×10, so the
                // default 254 becomes 2540.
                if (sensorinforow["sensortype"].ToString().ToLower().Contains("alert"))
                {
                    cmdup = new OleDbCommand("UPDATE sensors set temperature = 10, battery = @batval, rssi = @rssi, maxreaddate = now(), maxrecdate = now(), resetalarm = 0, alarmon = @inalarm where sensorid = @sensorid", globalclass.dbconn);
                }
                else
                {
                    cmdup = new OleDbCommand("UPDATE sensors set battery = @batval, rssi = @rssi, maxreaddate = now(), maxrecdate = now(), resetalarm = 0 where sensorid = @sensorid", globalclass.dbconn);
                }
                cmdup.Parameters.AddWithValue("@batval", battime);
                cmdup.Parameters.AddWithValue("@rssi", (message.rssi * 10));
                // OleDb binds parameters by position, not name, so parameters must be added in the
                // order their placeholders appear in the SQL text. That is why @inalarm is added
                // between @rssi and @sensorid, and only for the alert query.
                if (cmdup.CommandText.Contains("@inalarm"))
                {
                    cmdup.Parameters.AddWithValue("@inalarm", inalarm);
                }
                cmdup.Parameters.AddWithValue("@sensorid", sensorid);
                // This ExecuteNonQuery is not wrapped, so a database error propagates into
                // OnReceive before packetsProc is decremented.
                cmdup.ExecuteNonQuery();
                cmdup.Dispose();
                packetsProc -= 1;
            }
        }
        /// <summary>
        /// Handles a readings message that carried no samples. The battery level uses the same
        /// nibble mapping as saveAlert. A clear status bit 1 sets noprobe, with error code 3 for
        /// products 02 01, 03 01 and 07 01 and 2 for others. Product 30 01 stores its alarm state
        /// and zeros the readings. The method returns false only when sensorid is empty.
        /// </summary>
        public Boolean saveBattery(message1 header, DataRow sensorInfoRow)
        {
            string sensorid = sensorInfoRow["sensorid"].ToString();
            Byte errcode = 0;
            if (sensorid != "")
            {
                long battime = (header.Status >> 3) & 0xF;
                if (battime < 11)
                {
                    battime = battime * 10;
                }
                else if (battime == 11)
                {
                    battime = 110;
                }
                else if (battime == 12)
                {
                    battime = 120;
                }
                else if (battime == 13)
                {
                    battime = 130;
                }
                else
                {
                    battime = 100;
                }
                Boolean noprobe = false;
                // Probe missing: the error code follows the product type directly, without
                // consulting the stored code.
                if (((header.Status >> 1) & 0x1) == 0)
                {
                    noprobe = true;
                    if ((header.ProductID[2] == 0x02 && header.ProductID[3] == 0x01) || (header.ProductID[2] == 0x03 && header.ProductID[3] == 0x01) || (header.ProductID[2] == 0x07 && header.ProductID[3] == 0x01))
                    {
                        errcode = 3;
                    }
                    else
                    {
                        errcode = 2;
                    }
                }
                else
                {
                    // Probe present: a stored non-zero errorcode becomes 4, and zero stays 0. A
                    // failed read leaves errcode at 0.
                    OleDbCommand cmdr = new OleDbCommand("SELECT errorcode from sensors where sensorid = " + sensorid, globalclass.dbconn);
                    try
                    {
                        errcode = Convert.ToByte(cmdr.ExecuteScalar());
                    }
                    catch { }
                    cmdr.Dispose();
                    if (errcode != 0)
                    {
                        errcode = 4;
                    }
                }
                // Product 30 01 refreshes both dates, zeros temperature and humidity, and clears
                // resetalarm; other products only refresh maxrecdate.
                if (header.ProductID[2] == 0x30 && header.ProductID[3] == 0x01)
                {
                    // alert device - check whether AC or battery powered
                    Boolean al_inalarm = false;
                    // alarmon is true when any of bits 7–10 is set, unless resetalarm is currently
                    // 1 in the sensors row, which suppresses it for this update.
                    if ((((header.Status >> 7) & 0x1) == 1) || (((header.Status >> 8) & 0x1) == 1) || (((header.Status >> 9) & 0x1) == 1) || (((header.Status >> 10) & 0x1) == 1))
                    {
                        al_inalarm = true;
                        byte al_ra = 0;
                        OleDbCommand cmdr = new OleDbCommand("SELECT resetalarm from sensors where sensorid = " + sensorid.ToString(), globalclass.dbconn);
                        try
                        {
                            al_ra = Convert.ToByte(cmdr.ExecuteScalar());
                        }
                        catch { }
                        cmdr.Dispose();
                        if (al_ra == 1)
                        {
                            al_inalarm = false;
                        }
                    }
                    // Values go into the SQL text directly. Booleans appear as True or False, RSSI
                    // is multiplied by 10, and errors are ignored.
                    OleDbCommand cmd2 = new OleDbCommand("UPDATE sensors set alarmon = " + al_inalarm.ToString() + ", battery = " + battime.ToString() + ", noprobe = " + noprobe.ToString() + ", errorcode = " + errcode.ToString() + ", rssi = " + (header.RSSI * 10).ToString() + ",maxreaddate = now(), maxrecdate = now(), temperature = 0, humidity = 0, resetalarm = 0 where sensorid = " + sensorid, globalclass.dbconn);
                    try
                    {
                        cmd2.ExecuteNonQuery();
                    }
                    catch { }
                    cmd2.Dispose();
                }
                else
                {
                    // Other products refresh only battery, probe, error code, RSSI (×10) and
                    // maxrecdate. Temperature, humidity and maxreaddate are left alone because
                    // this packet has no samples.
                    OleDbCommand cmd2 = new OleDbCommand("UPDATE sensors set battery = " + battime.ToString() + ", noprobe = " + noprobe.ToString() + ", errorcode = " + errcode.ToString() + ", rssi = " + (header.RSSI * 10).ToString() + ", maxrecdate = now() where sensorid = " + sensorid, globalclass.dbconn);
                    try
                    {
                        cmd2.ExecuteNonQuery();
                    }
                    catch { }
                    cmd2.Dispose();
                }
                packetsProc -= 1;
                return true;
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Stores the samples of one readings message, in order. A sample start of 0 rebuilds
        /// stored data, with a debug dump if that fails. A sample start at or below the stored
        /// maxsamplestart removes stored data from that point. Status fields are written next.
        /// Samples are then appended to the .wdf file or inserted through sqlBits, optionally
        /// mirrored to a copy file, and the sensors row gets the last values. It returns false
        /// after unrecoverable errors.
        /// </summary>
        public Boolean saveReadings(message1 header, Byte[] readings, Boolean overrideit, ref String errorLogEntry, DataRow sensorInfoRow)
        {
            Int16 val = 0;
            Single humidval = 0;
            double tempval = 0;
            DateTime currentdate = DateTime.Now;
            DateTime recdate = DateTime.Now;
            Byte errcode = 0;
            Byte orignewval = 0;
            // sensorid comes from the sensors row by name, and an empty value skips everything and
            // returns false. recdate, the time this packet is handled, is written as the received
            // time on every sample.
            String sensorid = sensorInfoRow["sensorid"].ToString();
            try
            {
                errorLogEntry = errorLogEntry + "Number of readings: " + header.NoOfSamples.ToString() + ",";
            }
            catch
            {
                // do nothing
            }
            if (sensorid != "")
            {
                OleDbCommand cmd;
                Boolean datafound;
                OleDbCommand cmd2;
                long battime;
                Boolean noprobe;
                Boolean inAlarm;
                Boolean reCreate;
                TextWriter createfilecopy;
                string filecopyline;
                int i;
                Boolean copydata;
                // check whether sample start is zero if so then
                // replace csv and reset database                
                if (header.SampleStartNumber == 0)
                {
                    // A sample start of 0 triggers a rebuild of the sensor's stored data. In SQL
                    // mode the rebuild is tried once, and failure returns false. In text mode
                    // createCSV is tried up to ten times, about a second apart.
                    i = 0;
                    reCreate = false;
                    // try 10 times to build cvs from sql data
                    do
                    {
                        i += 1;
                        // create updated database
                        if (globalclass.useSQL)
                        {
                            // update sensor name etc. from sensorsup table
                            cmd = new OleDbCommand("UPDATE sensorsup INNER JOIN sensors ON sensorsup.sensorid = sensors.sensorid SET sensors.tempunit = sensorsup.tempunit, sensors.sensorname = sensorsup.sensorname, sensors.nosamples = sensorsup.nosamples, sensors.tempalarmhold = sensorsup.tempalarmhold, sensors.humidalarmhold = sensorsup.humidalarmhold, sensors.updated = 0, sensors.humidminalarm = sensorsup.humidminalarm, sensors.tempminalarm = sensorsup.tempminalarm, sensors.humidmaxalarm = sensorsup.humidmaxalarm, sensors.tempmaxalarm = sensorsup.tempmaxalarm, sensors.sampleperiod = sensorsup.sampleperiod, sensors.humidmax = sensorsup.humidmax, sensors.humidmin = sensorsup.humidmin, sensors.tempmax = sensorsup.tempmax, sensors.tempmin = sensorsup.tempmin, sensors.tempmin_label = sensorsup.tempmin_label, sensors.tempmax_label = sensorsup.tempmax_label, sensors.humidmin_label = sensorsup.humidmin_label, sensors.humidmax_label = sensorsup.humidmax_label where sensorsup.sensorid = " + sensorid, globalclass.dbconn);
                            // SQL mode copies the pending sensorsup settings into sensors before
                            // replaceSQLdata runs. The join changes no row when sensorsup has none
                            // for this sensor.
                            try
                            {
                                cmd.ExecuteNonQuery();
                            }
                            catch { }
                            cmd.Dispose();
                            // A failed replaceSQLdata ends the method at once with false, so
                            // OnReceive logs the failure and returns without replying.
                            if (sqlBits.replaceSQLdata(Convert.ToInt32(sensorid)) == false)
                            {
                                try
                                {
                                    errorLogEntry = errorLogEntry + "Failed to create new SQL data file " + sensorid + ",";
                                }
                                catch { }
                                Console.WriteLine("Failed to create new SQL data file " + sensorid);
                                return false;
                            }
                            else
                            {
                                // delete old file information
                                cmd = new OleDbCommand("DELETE from oldsensors where sensorid = " + sensorid, globalclass.dbconn);
                                try
                                {
                                    cmd.ExecuteNonQuery();
                                }
                                catch { }
                                cmd.Dispose();
                                reCreate = true;
                                break;
                            }
                        }
                        else
                        {
                            // Text mode copies the settings only after createCSV succeeds, then
                            // deletes the oldsensors row. A failed attempt falls through to the
                            // wait below.
                            if (globalclass.createCSV(Convert.ToInt32(sensorid), false, true, false, false))
                            {
                                // update sensor name etc. from sensorsup table
                                cmd = new OleDbCommand("UPDATE sensorsup INNER JOIN sensors ON sensorsup.sensorid = sensors.sensorid SET sensors.tempunit = sensorsup.tempunit, sensors.sensorname = sensorsup.sensorname, sensors.nosamples = sensorsup.nosamples, sensors.tempalarmhold = sensorsup.tempalarmhold, sensors.humidalarmhold = sensorsup.humidalarmhold, sensors.updated = 0, sensors.humidminalarm = sensorsup.humidminalarm, sensors.tempminalarm = sensorsup.tempminalarm, sensors.humidmaxalarm = sensorsup.humidmaxalarm, sensors.tempmaxalarm = sensorsup.tempmaxalarm, sensors.sampleperiod = sensorsup.sampleperiod, sensors.humidmax = sensorsup.humidmax, sensors.humidmin = sensorsup.humidmin, sensors.tempmax = sensorsup.tempmax, sensors.tempmin = sensorsup.tempmin, sensors.tempmin_label = sensorsup.tempmin_label, sensors.tempmax_label = sensorsup.tempmax_label, sensors.humidmin_label = sensorsup.humidmin_label, sensors.humidmax_label = sensorsup.humidmax_label where sensorsup.sensorid = " + sensorid, globalclass.dbconn);
                                try
                                {
                                    cmd.ExecuteNonQuery();
                                }
                                catch { }
                                cmd.Dispose();
                                // delete old file information
                                cmd = new OleDbCommand("DELETE from oldsensors where sensorid = " + sensorid, globalclass.dbconn);
                                try
                                {
                                    cmd.ExecuteNonQuery();
                                }
                                catch { }
                                cmd.Dispose();
                                reCreate = true;
                                break;
                            }
                        }
                        // At most ten attempts are made. reCreate stays false only when every
                        // attempt failed.
                        if (i >= 10)
                        {
                            break;
                        }
                        // otherwise wait 1 and try again
                        gobuild = false;
                        // Waits for timer3's tick, about one second later, to set gobuild.
                        // DoEvents is called in the loop so the wait does not block message
                        // processing.
                        timer3.Enabled = true;
                        do
                        {
                            Application.DoEvents();
                        }
                        while (gobuild == false);
                        timer3.Enabled = false;
                    }
                    while (i < 10);
                    // When the rebuild failed, the samples are written to a debug_data file, and
                    // normal storage below still runs.
                    if (reCreate == false)
                    {
                        // if timestamp empty then is a new sensor use record time
                        // otherwise use sensor timestamp

                        if (header.TimeOfSample == 0)
                        {
                            // Start time: with TimeOfSample 0 it is now minus period × count, so
                            // 10 samples at 60 s start 600 s ago. Otherwise it is TimeOfSample
                            // seconds after the Unix epoch.
                            currentdate = currentdate.AddSeconds(0 - header.samplePeriod * header.NoOfSamples);
                        }
                        else
                        {
                            currentdate = new DateTime(1970, 1, 1, 0, 0, 0);
                            currentdate = currentdate.AddSeconds(header.TimeOfSample);
                        }
                        // if date before app release then no records ever being logged so set date to now
                        if (currentdate < checkdate)
                        {
                            // A start time before the fixed checkdate is replaced by the now-based
                            // value, so a device clock that was never set does not produce very
                            // old dates.
                            currentdate = DateTime.Now.AddSeconds(0 - header.NoOfSamples * header.samplePeriod);
                        }
                        try
                        {
                            eventLog1.WriteEntry("Data Error", EventLogEntryType.Error);
                        }
                        catch
                        {
                            // expect failure - do nothing
                        }
                        // debug
                        DateTime debugdate = DateTime.Now;
                        TextWriter debugfile = new StreamWriter(Application.StartupPath + "\\debug_data_" + debugdate.Day.ToString() + "_" + debugdate.Month.ToString() + "_" + debugdate.Year.ToString() + "_" + debugdate.Hour.ToString() + "_" + debugdate.Minute.ToString() + ".txt", false, System.Text.Encoding.Default);
                        debugfile.WriteLine("DATA ERROR:");

                        if ((header.ProductID[2] == 0x02 && header.ProductID[3] == 0x01) || (header.ProductID[2] == 0x04 && header.ProductID[3] == 0x01) || (header.ProductID[2] == 0x03 && header.ProductID[3] == 0x01))
                        {

                            for (i = 0; i < readings.Length; i = i + 2)
                            {
                                try
                                {
                                    String dataline = "";
                                    val = BitConverter.ToInt16(readings, i);
                                    humidval = 0;
                                    tempval = Convert.ToDouble((Int32)(val), CultureInfo.InvariantCulture) / 10.0f;
                                    // Only this two-byte dump skips values at or below -3000
                                    // degrees after scaling, which excludes the sentinels. The
                                    // other formats dump every sample.
                                    if (tempval > -3000)
                                    {
                                        dataline = currentdate.Year.ToString() + "-" + currentdate.Month.ToString() + "-" + currentdate.Day.ToString() + " " + currentdate.Hour.ToString() + ":" + currentdate.Minute.ToString() + ":" + currentdate.Second.ToString() + "," + tempval.ToString().Replace(",", ".") + "," + humidval.ToString().Replace(",", ".") + "," + header.SampleStartNumber.ToString() + "," + recdate.Year.ToString() + "-" + recdate.Month.ToString() + "-" + recdate.Day.ToString() + " " + recdate.Hour.ToString() + ":" + recdate.Minute.ToString() + ":" + recdate.Second.ToString();
                                        debugfile.WriteLine(dataline);
                                    }
                                }
                                catch
                                {
                                    //expect to fail - do nothing
                                }
                                currentdate = currentdate.AddSeconds(header.samplePeriod);
                            }
                        }
                        else if ((header.ProductID[2] == 0x08 && header.ProductID[3] == 0x01))
                        {

                            for (i = 0; i < readings.Length; i = i + 4)
                            {
                                try
                                {
                                    String dataline = "";
                                    val = BitConverter.ToInt16(readings, i);
                                    humidval = Convert.ToSingle((Int16)BitConverter.ToInt16(readings, i + 2), CultureInfo.InvariantCulture) / 10.0f;
                                    tempval = Convert.ToDouble((Int32)(val), CultureInfo.InvariantCulture) / 100.0f;
                                    dataline = currentdate.Year.ToString() + "-" + currentdate.Month.ToString() + "-" + currentdate.Day.ToString() + " " + currentdate.Hour.ToString() + ":" + currentdate.Minute.ToString() + ":" + currentdate.Second.ToString() + "," + tempval.ToString().Replace(",", ".") + "," + humidval.ToString().Replace(",", ".") + "," + header.SampleStartNumber.ToString() + "," + recdate.Year.ToString() + "-" + recdate.Month.ToString() + "-" + recdate.Day.ToString() + " " + recdate.Hour.ToString() + ":" + recdate.Minute.ToString() + ":" + recdate.Second.ToString();
                                    debugfile.WriteLine(dataline);
                                }
                                catch
                                {
                                    //expect to fail - do nothing
                                }
                                currentdate = currentdate.AddSeconds(header.samplePeriod);
                            }
                        }
                        else if ((header.ProductID[2] == 0x07 && header.ProductID[3] == 0x01) || (header.ProductID[2] == 0x06 && header.ProductID[3] == 0x01))
                        {

                            for (i = 0; i < readings.Length; i = i + 2)
                            {
                                try
                                {
                                    String dataline = "";
                                    val = BitConverter.ToInt16(readings, i);
                                    humidval = 0;
                                    tempval = Convert.ToDouble((Int32)(val), CultureInfo.InvariantCulture) / 100.0f;
                                    dataline = currentdate.Year.ToString() + "-" + currentdate.Month.ToString() + "-" + currentdate.Day.ToString() + " " + currentdate.Hour.ToString() + ":" + currentdate.Minute.ToString() + ":" + currentdate.Second.ToString() + "," + tempval.ToString().Replace(",", ".") + "," + humidval.ToString().Replace(",", ".") + "," + header.SampleStartNumber.ToString() + "," + recdate.Year.ToString() + "-" + recdate.Month.ToString() + "-" + recdate.Day.ToString() + " " + recdate.Hour.ToString() + ":" + recdate.Minute.ToString() + ":" + recdate.Second.ToString();
                                    debugfile.WriteLine(dataline);
                                }
                                catch
                                {
                                    //expect to fail - do nothing
                                }
                                currentdate = currentdate.AddSeconds(header.samplePeriod);
                            }
                        }
                        else
                        {
                            for (i = 0; i < readings.Length; i = i + 4)
                            {
                                try
                                {
                                    String dataline = "";
                                    val = BitConverter.ToInt16(readings, i);
                                    humidval = readings[i + 2];
                                    tempval = Convert.ToDouble((Int32)(val), CultureInfo.InvariantCulture) / 10.0f;
                                    dataline = currentdate.Year.ToString() + "-" + currentdate.Month.ToString() + "-" + currentdate.Day.ToString() + " " + currentdate.Hour.ToString() + ":" + currentdate.Minute.ToString() + ":" + currentdate.Second.ToString() + "," + tempval.ToString().Replace(",", ".") + "," + humidval.ToString().Replace(",", ".") + "," + header.SampleStartNumber.ToString() + "," + recdate.Year.ToString() + "-" + recdate.Month.ToString() + "-" + recdate.Day.ToString() + " " + recdate.Hour.ToString() + ":" + recdate.Minute.ToString() + ":" + recdate.Second.ToString();
                                    debugfile.WriteLine(dataline);
                                }
                                catch
                                {
                                    //expect to fail - do nothing
                                }
                            }
                        }
                        // close debug file
                        debugfile.Close();
                        debugfile.Dispose();
                    }
                }
                // firstly check if resend - if so delete offending readings
                // firstly check end ss
                if (sensorInfoRow["maxsamplestart"] != System.DBNull.Value)
                {
                    // Resend handling: a sample start at or below the stored maxsamplestart means
                    // this block overlaps stored data. Example: stored 500, packet 480 means SQL
                    // mode deletes readings with samplestart ≥ 480 before writing. Text mode calls
                    // rebuildFile with the new start, and falls back to createCSV. A sensor with
                    // no stored maxsamplestart skips this step.
                    if (header.SampleStartNumber <= Convert.ToUInt32(sensorInfoRow["maxsamplestart"]))
                    {
                        // start of overlap therefore
                        // need to delete readings starting with the
                        // ss to the end of the record
                        if (globalclass.useSQL)
                        {
                            String[] szN = new String[1];
                            ArrayList valN = new ArrayList();
                            szN[0] = "@samplestart";
                            valN.Add(header.SampleStartNumber);
                            // A failed delete returns false at once, so the duplicate samples are
                            // not written twice.
                            if (!sqlBits.executeNonQuery("DELETE from readings where samplestart >= @samplestart", szN, valN, Convert.ToInt32(sensorid)))
                            {
                                try
                                {
                                    errorLogEntry = errorLogEntry + "Error deleting rows following re-send,";
                                }
                                catch { }
                                Console.WriteLine("Error deleting rows following re-send");
                                return false;
                            }
                        }
                        else
                        {
                            // check record rebuild
                            if (globalclass.rebuildFile(Convert.ToInt32(sensorid), header.SampleStartNumber) == false)
                            {
                                // If both text-mode calls fail, the listener shuts down for a
                                // restart, packetsProc is decremented, and false is returned.
                                if (globalclass.createCSV(Convert.ToInt32(sensorid), false, true, false, false) == false)
                                {
                                    packetsProc -= 1;
                                    closing = true;
                                    restartUDP = true;
                                    timer1.Enabled = true;
                                    return false;
                                }
                            }
                        }
                    }
                }
                // define current maximum reading record
                errcode = 0;
                datafound = false;
                // retrieve existing faultted reading
                cmd = new OleDbCommand("SELECT errorcode from sensors where sensorid = " + sensorid, globalclass.dbconn);
                try
                {
                    // errcode holds the error code stored before this packet. After the loop it
                    // decides whether an error following a stored probe fault becomes code 4.
                    errcode = Convert.ToByte(cmd.ExecuteScalar());
                }
                catch { }
                cmd.Dispose();
                // Same battery mapping as saveAlert: status bits 3–6 scaled to tens, with 11–13
                // becoming 110–130 and 14–15 becoming 100.
                battime = (header.Status >> 3) & 0xF;
                if (battime < 11)
                {
                    battime = battime * 10;
                }
                else if (battime == 11)
                {
                    battime = 110;
                }
                else if (battime == 12)
                {
                    battime = 120;
                }
                else if (battime == 13)
                {
                    battime = 130;
                }
                else
                {
                    battime = 100;
                }
                string insyncval = "0";
                // insync is written as -1 when status bit 18 is set and 0 otherwise, matching
                // Access's numeric values for true and false.
                if (((header.Status >> 18) & 0x1) == 1)
                {
                    insyncval = "-1";
                }
                // noprobe comes from a clear status bit 1, and inAlarm from any of bits 7–10, as
                // in setAlarm.
                inAlarm = false; noprobe = false;
                if (((header.Status >> 1) & 0x1) == 0)
                {
                    noprobe = true;
                }
                if ((((header.Status >> 7) & 0x1) == 1) || (((header.Status >> 8) & 0x1) == 1) || (((header.Status >> 9) & 0x1) == 1) || (((header.Status >> 10) & 0x1) == 1))
                {
                    inAlarm = true;
                }
                // A row left at updated = 3 by setAlarm returns to 0 once readings arrive.
                cmd = new OleDbCommand("UPDATE sensors set updated = 0 where sensorid = " + sensorid + " and updated = 3", globalclass.dbconn);
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch { }
                // RSSI (×10), battery, insync, alarm and probe state are written before the
                // samples, with resetalarm cleared. Errors are ignored.
                cmd = new OleDbCommand("UPDATE sensors set rssi = " + (header.RSSI * 10).ToString() + ", battery = " + battime.ToString() + ", insync = " + insyncval + ", resetalarm = 0, alarmon = " + inAlarm.ToString() + ", noprobe = " + noprobe.ToString() + " where sensorid = " + sensorid, globalclass.dbconn);
                try
                {
                    cmd.ExecuteNonQuery();
                }
                catch { }
                // if timestamp empty then is a new sensor use record time
                // otherwise use sensor timestamp

                if (header.TimeOfSample == 0)
                {
                    // Same start-time rule as the debug dump. Each stored sample then gets
                    // currentdate, which advances by samplePeriod per sample.
                    currentdate = currentdate.AddSeconds(0 - header.samplePeriod * header.NoOfSamples);
                }
                else
                {
                    currentdate = new DateTime(1970, 1, 1, 0, 0, 0);
                    currentdate = currentdate.AddSeconds(header.TimeOfSample);
                }
                // if date before app release then no records ever being logged so set date to now
                if (currentdate < checkdate)
                {
                    currentdate = DateTime.Now.AddSeconds(0 - header.NoOfSamples * header.samplePeriod);
                }
                TextWriter file;
                int count = 0;
                file = null;
                createfilecopy = null;
                // Text mode opens the sensor's .wdf for append, with up to five attempts 500 ms
                // apart. After the fifth failure the method gives up, decrements packetsProc, sets
                // restartUDP and enables timer1.
                if (!globalclass.useSQL)
                {
                    // open csv file stream for readings
                    count = 0;
                    do
                    {
                        count += 1;
                        try
                        {
                            file = new StreamWriter(Application.StartupPath + "\\sensor" + sensorid + ".wdf", true, System.Text.Encoding.Default);
                            break;
                        }
                        catch
                        {
                            if (count >= 5)
                            {
                                if (globalclass.useSQL == false && file != null)
                                {
                                    file.Close();
                                    file.Dispose();
                                }
                                packetsProc -= 1;
                                restartUDP = true;
                                // close this down
                                timer1.Enabled = true;
                                return false;
                            }
                            else
                            {
                                // wait a second
                                Thread.Sleep(500);
                            }
                        }

                    }
                    while (count < 5);
                }
                // Optional mirror: when datacopypath is set, a new file is created there for this
                // packet. Its name is built from the machine name, the sensorid and the seconds
                // since a fixed base date. If the file cannot be opened after five attempts,
                // datacopypath is cleared for the rest of the run.
                copydata = false;
                if (globalclass.datacopypath != "")
                {
                    DateTime baseDate = new DateTime(2000, 1, 1, 0, 0, 0);
                    TimeSpan tspn = DateTime.Now - baseDate;
                    int unixTimeStamp = Convert.ToInt32(tspn.TotalSeconds);
                    // if is defined then copy files using machine name, sensor id and timestamp
                    copydata = true;
                    count = 0;
                    do
                    {
                        count += 1;
                        try
                        {
                            createfilecopy = new StreamWriter(globalclass.datacopypath + "\\" + System.Environment.MachineName.ToString() + "_instrument" + sensorid + "_" + unixTimeStamp.ToString() + ".wdf", false, System.Text.Encoding.Default);
                            break;
                        }
                        catch
                        {
                            if (count >= 5)
                            {
                                globalclass.datacopypath = "";
                                copydata = false;
                            }
                            else
                            {
                                // wait a second
                                Thread.Sleep(500);
                            }
                        }

                    }
                    while (count < 5);
                }
                // if copy is set then add first record 
                if (copydata)
                {
                    // The mirror file starts with the configuration text from
                    // Config.getSensorConfig; each stored sample line follows.
                    filecopyline = Config.getSensorConfig(Convert.ToInt32(sensorid), header.Status);
                    createfilecopy.Write(filecopyline);
                }
                // save readings
                if ((header.ProductID[2] == 0x02 && header.ProductID[3] == 0x01) || (header.ProductID[2] == 0x04 && header.ProductID[3] == 0x01) || (header.ProductID[2] == 0x03 && header.ProductID[3] == 0x01))
                {
                    // Two-byte formats (02 01, 04 01, 03 01): tenths of a degree, humidity 0.
                    // count rises on every pass of the loop. An exception on an early pass retries
                    // the same sample after 500 ms, while one at the fifth or a later pass aborts
                    // at once. The reopen after raiseError resets count to 0.
                    byte extratemp = 0;
                    count = 0;
                    String dataline;
                    i = 0;
                    while (i < readings.Length)
                    {
                        count += 1;
                        try
                        {
                            dataline = "";
                            val = BitConverter.ToInt16(readings, i);
                            // Product 03 01 marks extra samples by offsetting the value: values
                            // between -30000 and -15000, or above 15000, are shifted 15000 toward
                            // zero and flagged extratemp = 1. Examples: 15215 becomes 215 (21.5)
                            // flagged, and -15100 becomes -100 (-10.0) flagged. The flag is
                            // written as a sixth field.
                            if (header.ProductID[2] == 0x03 && header.ProductID[3] == 0x01)
                            {
                                if (val < -15000 && val > -30000)
                                {
                                    val = Convert.ToInt16(val + 15000);
                                    extratemp = 1;
                                }
                                else if (val > 15000)
                                {
                                    val = Convert.ToInt16(val - 15000);
                                    extratemp = 1;
                                }
                                else
                                {
                                    extratemp = 0;
                                }
                            }
                            humidval = 0;
                            // Values above -30000 are samples. -30000 and below are sentinels that
                            // map to error codes 1, 2, 3 or 10, as in setAlarm, and are not
                            // stored.
                            if (val > -30000)
                            {
                                datafound = true;
                                tempval = Convert.ToDouble((Int32)(val), CultureInfo.InvariantCulture) / 10.0f;
                                // The line format matches what getSensors parses back: read time,
                                // temperature, humidity, sample start and received time. Dates are
                                // unpadded, and decimal commas are replaced by dots; recdate is
                                // the same on every line of a packet.
                                dataline = currentdate.Year.ToString() + "-" + currentdate.Month.ToString() + "-" + currentdate.Day.ToString() + " " + currentdate.Hour.ToString() + ":" + currentdate.Minute.ToString() + ":" + currentdate.Second.ToString() + "," + tempval.ToString().Replace(",", ".") + "," + humidval.ToString().Replace(",", ".") + "," + header.SampleStartNumber.ToString() + "," + recdate.Year.ToString() + "-" + recdate.Month.ToString() + "-" + recdate.Day.ToString() + " " + recdate.Hour.ToString() + ":" + recdate.Minute.ToString() + ":" + recdate.Second.ToString();
                                if (header.ProductID[2] == 0x03 && header.ProductID[3] == 0x01)
                                {
                                    dataline = dataline + "," + extratemp.ToString();
                                }
                                if (globalclass.useSQL == false)
                                {
                                    file.WriteLine(dataline);
                                }
                                else
                                {
                                    // The names array and the value list are passed in the same
                                    // order as the statement's placeholders. A failed insert is
                                    // only logged, and the loop continues with the next sample.
                                    String[] szN = new String[5];
                                    ArrayList valN = new ArrayList();
                                    szN[0] = "@readingdate";
                                    szN[1] = "@reading1";
                                    szN[2] = "@reading2";
                                    szN[3] = "samplestart";
                                    szN[4] = "sensorid";
                                    valN.Add(currentdate);
                                    valN.Add(tempval);
                                    valN.Add(humidval);
                                    valN.Add(header.SampleStartNumber);
                                    valN.Add(Convert.ToInt32(sensorid));
                                    if (!sqlBits.executeNonQuery("INSERT INTO readings(readingdate,reading1,reading2,samplestart,sensorid) VALUES(@readingdate,@reading1,@reading2,@samplestart,@sensorid)", szN, valN, Convert.ToInt32(sensorid)))
                                    {
                                        try
                                        {
                                            errorLogEntry = errorLogEntry + "Error inserting readings,";
                                        }
                                        catch { }
                                        Console.WriteLine("Error inserting readings");
                                    }

                                }
                                // also write to copyfile
                                if (copydata)
                                {
                                    // The mirror gets exactly the line written to the data file.
                                    filecopyline = dataline;
                                    createfilecopy.WriteLine(filecopyline);
                                }
                                orignewval = 0;
                            }

                            else
                            {
                                if (val == -32768) { orignewval = 1; }
                                else if (val == -0x7FE4) { orignewval = 2; }
                                else if (val == -0x7FEE) { orignewval = 3; }
                                else orignewval = 10;

                                // The first sentinel after valid data, or a sentinel at the very
                                // first sample, closes the text file and calls raiseError to
                                // rebuild stored data; the file is then reopened with up to five
                                // attempts. Further sentinels in the same run do not call
                                // raiseError again until a valid sample sets datafound.
                                if (datafound || (i == 0))
                                {
                                    if (globalclass.useSQL == false)
                                    {
                                        file.Close();
                                        file.Dispose();
                                    }
                                    Thread.Sleep(100);
                                    if (raiseError(sensorid, header, val))
                                    {
                                        // reopen file
                                        if (globalclass.useSQL == false)
                                        {
                                            count = 0;
                                            do
                                            {
                                                count += 1;
                                                try
                                                {
                                                    // The reopen uses the same append mode and
                                                    // five-attempt rule as the first open; when
                                                    // raiseError returns false, the file is not
                                                    // reopened.
                                                    file = new StreamWriter(Application.StartupPath + "\\sensor" + sensorid + ".wdf", true, System.Text.Encoding.Default);
                                                    break;
                                                }
                                                catch (Exception e)
                                                {
                                                    if (count >= 5)
                                                    {
                                                        if (globalclass.useSQL == false)
                                                        {
                                                            file.Close();
                                                            file.Dispose();
                                                        }
                                                        packetsProc -= 1;
                                                        restartUDP = true;
                                                        // close this down
                                                        timer1.Enabled = true;
                                                        errorLogEntry = errorLogEntry + "Failed to save readings to text file " + e.Message.ToString() + ",";
                                                        return false;
                                                    }
                                                    else
                                                    {
                                                        // wait a second
                                                        Thread.Sleep(500);
                                                    }
                                                }

                                            }
                                            while (count < 5);
                                        }
                                    }
                                }
                                // Clearing datafound makes raiseError run only once per run of
                                // consecutive sentinels.
                                datafound = false;
                            }
                        }
                        catch(Exception e)
                        {
                            if (count >= 5)
                            {
                                if (globalclass.useSQL == false)
                                {
                                    file.Close();
                                    file.Dispose();
                                }
                                packetsProc -= 1;
                                restartUDP = true;
                                // close this down
                                timer1.Enabled = true;
                                errorLogEntry = errorLogEntry + "Failed to save readings to text file " + e.Message.ToString() + ",";
                                return false;
                            }
                            else
                            {
                                // wait a second and retry this reading
                                Thread.Sleep(500);
                                // continue skips the index and time advance, so the same sample is
                                // tried again.
                                continue;
                            }
                        }
                        // inc the sample date time
                        currentdate = currentdate.AddSeconds(header.samplePeriod);
                        i = i + 2;
                    }

                    // move pointer back to last but one reading to set maxdates of readings
                    int curpoint = Convert.ToInt32(header.samplePeriod - (2 * header.samplePeriod));
                    // re-adjust time to last but one
                    currentdate = currentdate.AddSeconds(curpoint);
                    // check if is last measurement before end or errored
                    if (val <= -30000)
                    {
                        // After the loop, currentdate is one period past the last sample and is
                        // moved back by samplePeriod − 2 × samplePeriod. For a 60 s period that is
                        // −60 s, which puts maxreaddate on the last sample. val and tempval still
                        // hold the last sample, and a sentinel there zeros tempval.
                        tempval = 0;
                    }
                    // The final error code works as follows. A sentinel last sample with the probe
                    // present and a stored code of 2 or 3 gives 4. A missing probe with a valid
                    // last sample gives 3 for 02 01, 07 01 and 03 01, or 2 otherwise. In all other
                    // cases the last sample's own code is kept, which is 0 when it was valid.
                    if (noprobe == false && (errcode == 2 || errcode == 3) && orignewval != 0)
                    {
                        orignewval = 4;
                    }
                    else if (noprobe && orignewval == 0)
                    {
                        if (header.ProductID[2] == 0x02 && header.ProductID[3] == 0x01 || header.ProductID[2] == 0x07 && header.ProductID[3] == 0x01 || header.ProductID[2] == 0x03 && header.ProductID[3] == 0x01)
                        {
                            orignewval = 3;
                        }
                        else
                        {
                            orignewval = 2;
                        }
                    }
                    // update database and back again
                    if (val > -30000)
                    {
                        // A valid last sample updates temperature, humidity and both max dates. A
                        // sentinel updates only the received date, sample start and error code, so
                        // the last good reading stays in the row. Humidity is written as Int32 in
                        // the formats that store it as a whole number.
                        cmd2 = new OleDbCommand("UPDATE sensors set temperature = @temperature, humidity = @humidity, maxreaddate = @maxreaddate, maxrecdate = @maxrecdate, maxsamplestart = @maxsamplestart, errorcode = @errorcode where sensorid = " + sensorid, globalclass.dbconn);
                        cmd2.Parameters.AddWithValue("@temperature", Convert.ToSingle(tempval, CultureInfo.InvariantCulture));
                        cmd2.Parameters.AddWithValue("@humidity", Convert.ToInt32(humidval));
                        // Dates go in as text: the current culture's short date followed by
                        // unpadded hour, minute and second.
                        cmd2.Parameters.AddWithValue("@maxreaddate", currentdate.ToShortDateString() + " " + currentdate.Hour.ToString() + ":" + currentdate.Minute.ToString() + ":" + currentdate.Second.ToString());
                        cmd2.Parameters.AddWithValue("@maxrecdate", recdate.ToShortDateString() + " " + recdate.Hour.ToString() + ":" + recdate.Minute.ToString() + ":" + recdate.Second.ToString());
                        cmd2.Parameters.AddWithValue("@maxsamplestart", header.SampleStartNumber);
                        cmd2.Parameters.AddWithValue("@errorcode", orignewval);
                    }
                    else
                    {
                        cmd2 = new OleDbCommand("UPDATE sensors set maxrecdate = @maxrecdate, maxsamplestart = @maxsamplestart, errorcode = @errorcode where sensorid = " + sensorid, globalclass.dbconn);
                        cmd2.Parameters.AddWithValue("@maxrecdate", recdate.ToShortDateString() + " " + recdate.Hour.ToString() + ":" + recdate.Minute.ToString() + ":" + recdate.Second.ToString());
                        cmd2.Parameters.AddWithValue("@maxsamplestart", header.SampleStartNumber);
                        cmd2.Parameters.AddWithValue("@errorcode", orignewval);
                    }
                    try
                    {
                        cmd2.ExecuteNonQuery();
                    }
                    catch { }
                    cmd2.Dispose();
                    if (copydata == true)
                    {
                        // The mirror and the text file are closed only on this success path. Early
                        // returns close the text file where they can.
                        createfilecopy.Close();
                        createfilecopy.Dispose();
                    }
                    if (globalclass.useSQL == false)
                    {
                        // readers already closed
                        file.Close();
                        file.Dispose();
                    }
                }
                else if ((header.ProductID[2] == 0x08 && header.ProductID[3] == 0x01))
                {
                    // 08 01 format: four bytes per sample, with hundredths of a degree in bytes
                    // 0–1 and humidity in tenths in bytes 2–3; 2263 and 455 give 22.63 and 45.5.
                    // Otherwise it behaves like the two-byte branch, without the extratemp flag.
                    count = 0;
                    String dataline;
                    i = 0;
                    while (i < readings.Length)
                    {
                        count += 1;
                        try
                        {
                            dataline = "";
                            val = BitConverter.ToInt16(readings, i);
                            humidval = Convert.ToSingle((Int16)BitConverter.ToInt16(readings, i + 2), CultureInfo.InvariantCulture) / 10.0f;
                            if (val > -30000)
                            {
                                datafound = true;
                                tempval = Convert.ToDouble((Int32)(val), CultureInfo.InvariantCulture) / 100.0f;
                                dataline = currentdate.Year.ToString() + "-" + currentdate.Month.ToString() + "-" + currentdate.Day.ToString() + " " + currentdate.Hour.ToString() + ":" + currentdate.Minute.ToString() + ":" + currentdate.Second.ToString() + "," + tempval.ToString().Replace(",", ".") + "," + humidval.ToString().Replace(",", ".") + "," + header.SampleStartNumber.ToString() + "," + recdate.Year.ToString() + "-" + recdate.Month.ToString() + "-" + recdate.Day.ToString() + " " + recdate.Hour.ToString() + ":" + recdate.Minute.ToString() + ":" + recdate.Second.ToString();
                                if (globalclass.useSQL == false)
                                {
                                    file.WriteLine(dataline);
                                }
                                else
                                {
                                    // write to sql file
                                    String[] szN = new String[5];
                                    ArrayList valN = new ArrayList();
                                    szN[0] = "@readingdate";
                                    szN[1] = "@reading1";
                                    szN[2] = "@reading2";
                                    szN[3] = "samplestart";
                                    szN[4] = "sensorid";
                                    valN.Add(currentdate);
                                    valN.Add(tempval);
                                    valN.Add(humidval);
                                    valN.Add(header.SampleStartNumber);
                                    valN.Add(Convert.ToInt32(sensorid));
                                    if (!sqlBits.executeNonQuery("INSERT INTO readings(readingdate,reading1,reading2,samplestart,sensorid) VALUES(@readingdate,@reading1,@reading2,@samplestart,@sensorid)", szN, valN, Convert.ToInt32(sensorid)))
                                    {
                                        try
                                        {
                                            errorLogEntry = errorLogEntry + "Error inserting readings,";
                                        }
                                        catch { }
                                        Console.WriteLine("Error inserting readings");
                                    }
                                }
                                // also write to copyfile
                                if (copydata == true)
                                {
                                    filecopyline = dataline;
                                    createfilecopy.WriteLine(filecopyline);
                                }
                                orignewval = 0;
                            }

                            else
                            {
                                // A sentinel sample in this and the following formats waits 500 ms
                                // before its error handling.
                                Thread.Sleep(500);
                                if (val == -32768) { orignewval = 1; }
                                else if (val == -0x7FE4) { orignewval = 2; }
                                else if (val == -0x7FEE) { orignewval = 3; }
                                else orignewval = 10;

                                if (datafound || (i == 0))
                                {
                                    if (globalclass.useSQL == false)
                                    {
                                        file.Close();
                                        file.Dispose();
                                    }
                                    if (raiseError(sensorid, header, val))
                                    {
                                        // reopen file
                                        if (globalclass.useSQL == false)
                                        {
                                            count = 0;
                                            do
                                            {
                                                count += 1;
                                                try
                                                {
                                                    file = new StreamWriter(Application.StartupPath + "\\sensor" + sensorid + ".wdf", true, System.Text.Encoding.Default);
                                                    break;
                                                }
                                                catch
                                                {
                                                    if (count >= 5)
                                                    {
                                                        if (globalclass.useSQL == false)
                                                        {
                                                            file.Close();
                                                            file.Dispose();
                                                        }
                                                        packetsProc -= 1;
                                                        restartUDP = true;
                                                        // close this down
                                                        timer1.Enabled = true;
                                                        errorLogEntry = errorLogEntry + "Error saving readings to text file,";
                                                        return false;
                                                    }
                                                    else
                                                    {
                                                        // wait a second
                                                        Thread.Sleep(500);
                                                    }
                                                }

                                            }
                                            while (count < 5);
                                        }
                                    }
                                }
                                datafound = false;
                            }
                        }
                        catch
                        {
                            if (count >= 5)
                            {
                                if (globalclass.useSQL == false)
                                {
                                    file.Close();
                                    file.Dispose();
                                }
                                packetsProc -= 1;
                                restartUDP = true;
                                // close this down
                                timer1.Enabled = true;
                                errorLogEntry = errorLogEntry + "Error saving readings to text file,";
                                return false;
                            }
                            else
                            {
                                // wait a second and retry this reading
                                Thread.Sleep(500);
                                continue;
                            }
                        }
                        // inc the sample date time
                        currentdate = currentdate.AddSeconds(header.samplePeriod);
                        i = i + 4;
                    }

                    // move pointer back to last but one reading to set maxdates of readings
                    int curpoint = Convert.ToInt32(header.samplePeriod - (2 * header.samplePeriod));
                    // re-adjust time to last but one
                    currentdate = currentdate.AddSeconds(curpoint);
                    // check if is last measurement before end or errored
                    if (val <= -30000)
                    {
                        // Both temperature and humidity are zeroed when the last sample is a
                        // sentinel.
                        tempval = 0;
                        humidval = 0;
                    }
                    if (noprobe == false && (errcode == 2 || errcode == 3) && orignewval != 0)
                    {
                        orignewval = 4;
                    }
                    else if (noprobe && orignewval == 0)
                    {
                        if (header.ProductID[2] == 0x02 && header.ProductID[3] == 0x01 || header.ProductID[2] == 0x07 && header.ProductID[3] == 0x01 || header.ProductID[2] == 0x03 && header.ProductID[3] == 0x01)
                        {
                            orignewval = 3;
                        }
                        else
                        {
                            orignewval = 2;
                        }
                    }
                    // update database and back again
                    if (val > -30000)
                    {
                        cmd2 = new OleDbCommand("UPDATE sensors set temperature = @temperature, humidity = @humidity, maxreaddate = @maxreaddate, maxrecdate = @maxrecdate, maxsamplestart = @maxsamplestart, errorcode = @errorcode where sensorid = " + sensorid, globalclass.dbconn);
                        cmd2.Parameters.AddWithValue("@temperature", Convert.ToSingle(tempval, CultureInfo.InvariantCulture));
                        cmd2.Parameters.AddWithValue("@humidity", humidval);
                        cmd2.Parameters.AddWithValue("@maxreaddate", currentdate.ToShortDateString() + " " + currentdate.Hour.ToString() + ":" + currentdate.Minute.ToString() + ":" + currentdate.Second.ToString());
                        cmd2.Parameters.AddWithValue("@maxrecdate", recdate.ToShortDateString() + " " + recdate.Hour.ToString() + ":" + recdate.Minute.ToString() + ":" + recdate.Second.ToString());
                        cmd2.Parameters.AddWithValue("@maxsamplestart", header.SampleStartNumber);
                        cmd2.Parameters.AddWithValue("@errorcode", orignewval);
                    }
                    else
                    {
                        cmd2 = new OleDbCommand("UPDATE sensors set maxrecdate = @maxrecdate, maxsamplestart = @maxsamplestart, errorcode = @errorcode where sensorid = " + sensorid, globalclass.dbconn);
                        cmd2.Parameters.AddWithValue("@maxrecdate", recdate.ToShortDateString() + " " + recdate.Hour.ToString() + ":" + recdate.Minute.ToString() + ":" + recdate.Second.ToString());
                        cmd2.Parameters.AddWithValue("@maxsamplestart", header.SampleStartNumber);
                        cmd2.Parameters.AddWithValue("@errorcode", orignewval);
                    }
                    try
                    {
                        cmd2.ExecuteNonQuery();
                    }
                    catch { }
                    cmd2.Dispose();
                    if (copydata == true)
                    {
                        createfilecopy.Close();
                        createfilecopy.Dispose();
                    }
                    if (globalclass.useSQL == false)
                    {
                        // readers already closed
                        file.Close();
                        file.Dispose();
                    }
                }
                else if ((header.ProductID[2] == 0x07 && header.ProductID[3] == 0x01) || (header.ProductID[2] == 0x06 && header.ProductID[3] == 0x01))
                {
                    // 07 01 and 06 01 format: two bytes per sample in hundredths of a degree, with
                    // humidity 0.
                    count = 0;
                    String dataline;
                    i = 0;
                    while (i < readings.Length)
                    {
                        count += 1;
                        try
                        {
                            dataline = "";
                            val = BitConverter.ToInt16(readings, i);
                            humidval = 0;
                            if (val > -30000)
                            {
                                datafound = true;
                                tempval = Convert.ToDouble((Int32)(val), CultureInfo.InvariantCulture) / 100.0f;
                                dataline = currentdate.Year.ToString() + "-" + currentdate.Month.ToString() + "-" + currentdate.Day.ToString() + " " + currentdate.Hour.ToString() + ":" + currentdate.Minute.ToString() + ":" + currentdate.Second.ToString() + "," + tempval.ToString().Replace(",", ".") + "," + humidval.ToString().Replace(",", ".") + "," + header.SampleStartNumber.ToString() + "," + recdate.Year.ToString() + "-" + recdate.Month.ToString() + "-" + recdate.Day.ToString() + " " + recdate.Hour.ToString() + ":" + recdate.Minute.ToString() + ":" + recdate.Second.ToString();
                                if (globalclass.useSQL == false)
                                {
                                    file.WriteLine(dataline);
                                }
                                else
                                {
                                    // write to sql file
                                    String[] szN = new String[5];
                                    ArrayList valN = new ArrayList();
                                    szN[0] = "@readingdate";
                                    szN[1] = "@reading1";
                                    szN[2] = "@reading2";
                                    szN[3] = "samplestart";
                                    szN[4] = "sensorid";
                                    valN.Add(currentdate);
                                    valN.Add(tempval);
                                    valN.Add(humidval);
                                    valN.Add(header.SampleStartNumber);
                                    valN.Add(Convert.ToInt32(sensorid));
                                    if (!sqlBits.executeNonQuery("INSERT INTO readings(readingdate,reading1,reading2,samplestart,sensorid) VALUES(@readingdate,@reading1,@reading2,@samplestart,@sensorid)", szN, valN, Convert.ToInt32(sensorid)))
                                    {
                                        try
                                        {
                                            errorLogEntry = errorLogEntry + "Error inserting readings,";
                                        }
                                        catch { }
                                        Console.WriteLine("Error inserting readings");
                                    }
                                }
                                // also write to copyfile
                                if (copydata == true)
                                {
                                    filecopyline = dataline;
                                    createfilecopy.WriteLine(filecopyline);
                                }
                                orignewval = 0;
                            }

                            else
                            {
                                Thread.Sleep(500);
                                if (val == -32768) { orignewval = 1; }
                                else if (val == -0x7FE4) { orignewval = 2; }
                                else if (val == -0x7FEE) { orignewval = 3; }
                                else orignewval = 10;

                                if (datafound || (i == 0))
                                {
                                    if (globalclass.useSQL == false)
                                    {
                                        file.Close();
                                        file.Dispose();
                                    }
                                    if (raiseError(sensorid, header, val))
                                    {
                                        // reopen file
                                        if (globalclass.useSQL == false)
                                        {
                                            count = 0;
                                            do
                                            {
                                                count += 1;
                                                try
                                                {
                                                    file = new StreamWriter(Application.StartupPath + "\\sensor" + sensorid + ".wdf", true, System.Text.Encoding.Default);
                                                    break;
                                                }
                                                catch (Exception e)
                                                {
                                                    if (count >= 5)
                                                    {
                                                        if (globalclass.useSQL == false)
                                                        {
                                                            file.Close();
                                                            file.Dispose();
                                                        }
                                                        packetsProc -= 1;
                                                        restartUDP = true;
                                                        // close this down
                                                        timer1.Enabled = true;
                                                        errorLogEntry = errorLogEntry + "Error saving readings to text file " + e.Message + ",";
                                                        return false;
                                                    }
                                                    else
                                                    {
                                                        // wait a second
                                                        Thread.Sleep(500);
                                                    }
                                                }

                                            }
                                            while (count < 5);
                                        }
                                    }
                                }
                                datafound = false;
                            }
                        }
                        catch (Exception e)
                        {
                            if (count >= 5)
                            {
                                if (globalclass.useSQL == false)
                                {
                                    file.Close();
                                    file.Dispose();
                                }
                                packetsProc -= 1;
                                restartUDP = true;
                                // close this down
                                timer1.Enabled = true;
                                errorLogEntry = errorLogEntry + "Error saving readings to text file " + e.Message + ",";
                                return false;
                            }
                            else
                            {
                                // wait a second and retry this reading
                                Thread.Sleep(500);
                                continue;
                            }
                        }
                        // inc the sample date time
                        currentdate = currentdate.AddSeconds(header.samplePeriod);
                        i = i + 2;
                    }

                    // move pointer back to last but one reading to set maxdates of readings
                    int curpoint = Convert.ToInt32(header.samplePeriod - (2 * header.samplePeriod));
                    // re-adjust time to last but one
                    currentdate = currentdate.AddSeconds(curpoint);
                    // check if is last measurement before end or errored
                    if (val <= -30000)
                    {
                        tempval = 0;
                    }
                    if (noprobe == false && (errcode == 2 || errcode == 3) && orignewval != 0)
                    {
                        orignewval = 4;
                    }
                    else if (noprobe && orignewval == 0)
                    {
                        if (header.ProductID[2] == 0x02 && header.ProductID[3] == 0x01 || header.ProductID[2] == 0x07 && header.ProductID[3] == 0x01 || header.ProductID[2] == 0x03 && header.ProductID[3] == 0x01)
                        {
                            orignewval = 3;
                        }
                        else
                        {
                            orignewval = 2;
                        }
                    }
                    // update database and back again
                    if (val > -30000)
                    {
                        cmd2 = new OleDbCommand("UPDATE sensors set temperature = @temperature, humidity = @humidity, maxreaddate = @maxreaddate, maxrecdate = @maxrecdate, maxsamplestart = @maxsamplestart, errorcode = @errorcode where sensorid = " + sensorid, globalclass.dbconn);
                        cmd2.Parameters.AddWithValue("@temperature", Convert.ToSingle(tempval, CultureInfo.InvariantCulture));
                        cmd2.Parameters.AddWithValue("@humidity", humidval);
                        cmd2.Parameters.AddWithValue("@maxreaddate", currentdate.ToShortDateString() + " " + currentdate.Hour.ToString() + ":" + currentdate.Minute.ToString() + ":" + currentdate.Second.ToString());
                        cmd2.Parameters.AddWithValue("@maxrecdate", recdate.ToShortDateString() + " " + recdate.Hour.ToString() + ":" + recdate.Minute.ToString() + ":" + recdate.Second.ToString());
                        cmd2.Parameters.AddWithValue("@maxsamplestart", header.SampleStartNumber);
                        cmd2.Parameters.AddWithValue("@errorcode", orignewval);
                    }
                    else
                    {
                        cmd2 = new OleDbCommand("UPDATE sensors set maxrecdate = @maxrecdate, maxsamplestart = @maxsamplestart, errorcode = @errorcode where sensorid = " + sensorid, globalclass.dbconn);

                        cmd2.Parameters.AddWithValue("@maxrecdate", recdate.ToShortDateString() + " " + recdate.Hour.ToString() + ":" + recdate.Minute.ToString() + ":" + recdate.Second.ToString());
                        cmd2.Parameters.AddWithValue("@maxsamplestart", header.SampleStartNumber);
                        cmd2.Parameters.AddWithValue("@errorcode", orignewval);
                    }
                    try
                    {
                        cmd2.ExecuteNonQuery();
                    }
                    catch { }
                    cmd2.Dispose();
                    if (copydata == true)
                    {
                        createfilecopy.Close();
                        createfilecopy.Dispose();
                    }
                    if (globalclass.useSQL == false)
                    {
                        // readers already closed
                        file.Close();
                        file.Dispose();
                    }
                }
                else
                {
                    // All remaining products: four bytes per sample, with tenths of a degree in
                    // bytes 0–1 and whole-percent humidity in byte 2. Byte 3 is not read.
                    count = 0;
                    String dataline;
                    i = 0;
                    while (i < readings.Length)
                    {
                        count += 1;
                        try
                        {
                            dataline = "";
                            val = BitConverter.ToInt16(readings, i);
                            // Humidity is one unsigned byte, 0–255.
                            humidval = readings[i + 2];
                            if (val > -30000)
                            {
                                datafound = true;
                                tempval = Convert.ToDouble((Int32)(val), CultureInfo.InvariantCulture) / 10.0f;
                                dataline = currentdate.Year.ToString() + "-" + currentdate.Month.ToString() + "-" + currentdate.Day.ToString() + " " + currentdate.Hour.ToString() + ":" + currentdate.Minute.ToString() + ":" + currentdate.Second.ToString() + "," + tempval.ToString().Replace(",", ".") + "," + humidval.ToString().Replace(",", ".") + "," + header.SampleStartNumber.ToString() + "," + recdate.Year.ToString() + "-" + recdate.Month.ToString() + "-" + recdate.Day.ToString() + " " + recdate.Hour.ToString() + ":" + recdate.Minute.ToString() + ":" + recdate.Second.ToString();
                                if (globalclass.useSQL == false)
                                {
                                    file.WriteLine(dataline);
                                }
                                else
                                {
                                    // write to sql file
                                    String[] szN = new String[5];
                                    ArrayList valN = new ArrayList();
                                    szN[0] = "@readingdate";
                                    szN[1] = "@reading1";
                                    szN[2] = "@reading2";
                                    szN[3] = "samplestart";
                                    szN[4] = "sensorid";
                                    valN.Add(currentdate);
                                    valN.Add(tempval);
                                    valN.Add(humidval);
                                    valN.Add(header.SampleStartNumber);
                                    valN.Add(Convert.ToInt32(sensorid));
                                    if (!sqlBits.executeNonQuery("INSERT INTO readings(readingdate,reading1,reading2,samplestart,sensorid) VALUES(@readingdate,@reading1,@reading2,@samplestart,@sensorid)", szN, valN, Convert.ToInt32(sensorid)))
                                    {
                                        try
                                        {
                                            errorLogEntry = errorLogEntry + "Error inserting readings,";
                                        }
                                        catch { }
                                        Console.WriteLine("Error inserting readings");
                                    }
                                }
                                // also write to copyfile
                                if (copydata == true)
                                {
                                    filecopyline = dataline;
                                    createfilecopy.WriteLine(filecopyline);
                                }
                                orignewval = 0;
                            }

                            else
                            {
                                Thread.Sleep(500);
                                if (val == -32768) { orignewval = 1; }
                                else if (val == -0x7FE4) { orignewval = 2; }
                                else if (val == -0x7FEE) { orignewval = 3; }
                                else orignewval = 10;

                                if (datafound || (i == 0))
                                {
                                    if (globalclass.useSQL == false)
                                    {
                                        file.Close();
                                        file.Dispose();
                                    }
                                    if (raiseError(sensorid, header, val))
                                    {
                                        // reopen file
                                        if (globalclass.useSQL == false)
                                        {
                                            count = 0;
                                            do
                                            {
                                                count += 1;
                                                try
                                                {
                                                    file = new StreamWriter(Application.StartupPath + "\\sensor" + sensorid + ".wdf", true, System.Text.Encoding.Default);
                                                    break;
                                                }
                                                catch (Exception e)
                                                {
                                                    if (count >= 5)
                                                    {
                                                        if (globalclass.useSQL == false)
                                                        {
                                                            file.Close();
                                                            file.Dispose();
                                                        }
                                                        packetsProc -= 1;
                                                        restartUDP = true;
                                                        // close this down
                                                        timer1.Enabled = true;
                                                        errorLogEntry = errorLogEntry + "Error saving readings to text file " + e.Message + ",";
                                                        return false;
                                                    }
                                                    else
                                                    {
                                                        // wait a second
                                                        Thread.Sleep(500);
                                                    }
                                                }

                                            }
                                            while (count < 5);
                                        }
                                    }
                                }
                                datafound = false;
                            }
                        }
                        catch (Exception e)
                        {
                            if (count >= 5)
                            {
                                if (globalclass.useSQL == false)
                                {
                                    file.Close();
                                    file.Dispose();
                                }
                                packetsProc -= 1;
                                restartUDP = true;
                                // close this down
                                timer1.Enabled = true;
                                errorLogEntry = errorLogEntry + "Error saving readings to text file " + e.Message + ",";
                                return false;
                            }
                            else
                            {
                                // wait a second and retry this reading
                                Thread.Sleep(500);
                                continue;
                            }
                        }
                        // inc the sample date time
                        currentdate = currentdate.AddSeconds(header.samplePeriod);
                        i = i + 4;
                    }

                    // move pointer back to last but one reading to set maxdates of readings
                    int curpoint = Convert.ToInt32(header.samplePeriod - (2 * header.samplePeriod));
                    // re-adjust time to last but one
                    currentdate = currentdate.AddSeconds(curpoint);
                    // check if is last measurement before end or errored
                    if (val <= -30000)
                    {
                        tempval = 0;
                        humidval = 0;
                    }
                    if (noprobe == false && (errcode == 2 || errcode == 3) && orignewval != 0)
                    {
                        orignewval = 4;
                    }
                    else if (noprobe && orignewval == 0)
                    {
                        if (header.ProductID[2] == 0x02 && header.ProductID[3] == 0x01 || header.ProductID[2] == 0x07 && header.ProductID[3] == 0x01 || header.ProductID[2] == 0x03 && header.ProductID[3] == 0x01)
                        {
                            orignewval = 3;
                        }
                        else
                        {
                            orignewval = 2;
                        }
                    }
                    // update database and back again
                    if (val > -30000)
                    {
                        cmd2 = new OleDbCommand("UPDATE sensors set temperature = @temperature, humidity = @humidity, maxreaddate = @maxreaddate, maxrecdate = @maxrecdate, maxsamplestart = @maxsamplestart, errorcode = @errorcode where sensorid = " + sensorid, globalclass.dbconn);
                        cmd2.Parameters.AddWithValue("@temperature", Convert.ToSingle(tempval, CultureInfo.InvariantCulture));
                        cmd2.Parameters.AddWithValue("@humidity", Convert.ToInt32(humidval));
                        cmd2.Parameters.AddWithValue("@maxreaddate", currentdate.ToShortDateString() + " " + currentdate.Hour.ToString() + ":" + currentdate.Minute.ToString() + ":" + currentdate.Second.ToString());
                        cmd2.Parameters.AddWithValue("@maxrecdate", recdate.ToShortDateString() + " " + recdate.Hour.ToString() + ":" + recdate.Minute.ToString() + ":" + recdate.Second.ToString());
                        cmd2.Parameters.AddWithValue("@maxsamplestart", header.SampleStartNumber);
                        cmd2.Parameters.AddWithValue("@errorcode", orignewval);
                    }
                    else
                    {
                        cmd2 = new OleDbCommand("UPDATE sensors set maxrecdate = @maxrecdate, maxsamplestart = @maxsamplestart, errorcode = @errorcode where sensorid = " + sensorid, globalclass.dbconn);

                        cmd2.Parameters.AddWithValue("@maxrecdate", recdate.ToShortDateString() + " " + recdate.Hour.ToString() + ":" + recdate.Minute.ToString() + ":" + recdate.Second.ToString());
                        cmd2.Parameters.AddWithValue("@maxsamplestart", header.SampleStartNumber);
                        cmd2.Parameters.AddWithValue("@errorcode", orignewval);
                    }
                    try
                    {
                        cmd2.ExecuteNonQuery();
                    }
                    catch { }
                    cmd2.Dispose();
                    if (copydata == true)
                    {
                        createfilecopy.Close();
                        createfilecopy.Dispose();
                    }
                    if (globalclass.useSQL == false)
                    {
                        // readers already closed
                        file.Close();
                        file.Dispose();
                    }
                }
            }
            else
            {
                try
                {
                    errorLogEntry = errorLogEntry + "Unable to locate sensorid,";
                }
                catch
                {
                    // expect failure - do nothing
                }
                return false;
            }
            // This decrement matches the increment OnReceive made for this packet.
            packetsProc -= 1;
            return true;
        }

        // rebuild the sensor data after a faulty reading
        private Boolean raiseError(string sensorid, message1 header, Int16 rawTemperature)
        {
            // Rebuilds stored data after an error sample. SQL mode returns the result of
            // replaceSQLdata. Text mode tries createCSV up to ten times, with about one second
            // between tries, and returns true whatever the outcome.
            if (globalclass.useSQL)
            {
                return sqlBits.replaceSQLdata(Convert.ToInt32(sensorid));
            }
            else
            {
                try
                {
                    eventLog1.WriteEntry("Within Raise Error Event", EventLogEntryType.Error);
                }
                catch
                {
                    // expect failure - do nothing
                }
                int count = 0;
                do
                {
                    count += 1;
                    // createCSV runs before the count test, so the tenth attempt still calls it
                    // and then leaves the loop.
                    if (globalclass.createCSV(Convert.ToInt32(sensorid), false, true, false, false) || count >= 10) break;
                    // otherwise wait 1 and try again
                    gobuild = false;
                    timer3.Enabled = true;
                    do
                    {
                        Application.DoEvents();
                    }
                    while (gobuild == false);
                    timer3.Enabled = false;
                }
                while (count < 10);
            }
            return true;
        }
        // subroutine to retrieve all local adapter ip addresses
        public void lookupips()
        {
            // Refreshes the static hostips and subnets arrays as parallel arrays, with hostips[i]
            // paired with subnets[i]. They cover every address with a non-zero IPv4 mask on
            // interfaces that are up; entries without such a mask, which includes IPv6 addresses,
            // are skipped. When none are found, the arrays keep their previous contents. OnReceive
            // calls this for every datagram.
            try
            {
                ArrayList ipaddrlist = new ArrayList();
                foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
                {
                    if (networkInterface.OperationalStatus == OperationalStatus.Up)
                    {
                        foreach (UnicastIPAddressInformation ipInfo in networkInterface.GetIPProperties().UnicastAddresses)
                        {
                            if (ipInfo.IPv4Mask != null && ipInfo.IPv4Mask.ToString() != "0.0.0.0")
                            {
                                ipaddrlist.Add(ipInfo.Address.ToString() + "," + ipInfo.IPv4Mask.ToString());
                            }
                        }
                    }
                }
                if (ipaddrlist.Count > 0)
                {
                    hostips = new String[ipaddrlist.Count];
                    subnets = new String[ipaddrlist.Count];
                    for (int i = 0; i < ipaddrlist.Count; i++)
                    {
                        String[] ipdetail = ipaddrlist[i].ToString().Split(',');
                        hostips[i] = ipdetail[0];
                        subnets[i] = ipdetail[1];
                    }
                }
            }
            catch
            {
                MessageBox.Show("Error finding IP");
            }
        }
        // sub routine to reset busy data status to 0 on load
        public void resetBusy()
        {
            // Clears the busy column (index 7) of every loggers row, then sets listenerbusy = 0
            // for all sensors in the database. checkMac reads only the database flag. The UPDATE
            // is not wrapped, so a database error reaches the Load handler.
            DataView dv = new DataView(loggers);
            dv.RowStateFilter = DataViewRowState.CurrentRows;
            for (int i = 0; i < dv.Count; i++)
            {
                DataRow dr = dv[i].Row;
                dr.BeginEdit();
                dr[7] = 0;
                dr.EndEdit();
            }
            dv.Dispose();
            OleDbCommand cmd = new OleDbCommand("UPDATE sensors set listenerbusy = 0", globalclass.dbconn);
            cmd.ExecuteNonQuery();
            cmd.Dispose();
        }

        // closetimer ticked so run through shutdown process
        private void timer1_Tick(object sender, EventArgs e)
        {
            // Shutdown. forceClose stops FormClosing from waiting a second time. The tick disables
            // itself, stops packet handling and pumps messages until packetsProc reaches zero,
            // which timeOutTimer forces after ten seconds. It then sets safe_to_close, closes the
            // socket and calls the parent's hidelistener with restartUDP.
            forceClose = true;
            // set timeout timer
            timeOutTimer.Enabled = true;
            timer1.Enabled = false;
            closing = true;
            do
            {
                Application.DoEvents();
            }
            while (packetsProc > 0);
            OleDbCommand cmd = new OleDbCommand("UPDATE closing set safe_to_close = 1", globalclass.dbconn);
            cmd.ExecuteNonQuery();
            cmd.Dispose();
            timeOutTimer.Enabled = false;
            // The first pause follows the safe_to_close update, and a second 500 ms pause follows
            // the socket close, before the parent is told.
            Thread.Sleep(500);  // wait long enough for close request to go through
            try
            {
                serverSocket.Close();
            }
            catch
            {
                // expect failures - do nothing
            }
            // ensure that close communicates to host window
            Thread.Sleep(500);
            // restartUDP tells the parent whether a new listener should be started; this form does
            // nothing further.
            m_parent.hidelistener(restartUDP);
        }
        // subroutine to create message1 from bytearr 
        private message1 fromMessage1Bytes(Byte[] arr)
        {
            // Decodes the 44-byte readings header. Bytes 0–3 are the product ID, 4–9 the source
            // address, 10 the type, 11 the number and 12–15 the status. Then come 16–27 the name,
            // 28–29 the sample period in seconds, 30 RSSI, 32–35 the first sample number, 36–39
            // the sample time in seconds since the Unix epoch (0 when unset) and 40–41 the sample
            // count. SensorName holds dash-separated hex text, not characters.
            message1 str;
            str = new message1();
            str.ProductID = new Byte[4];
            //Copy the values from the beginning of the bytearr to the productid
            str.ProductID[0] = arr[0];
            str.ProductID[1] = arr[1];
            str.ProductID[2] = arr[2];
            str.ProductID[3] = arr[3];


            str.SourceId = new Byte[6];
            //Copy the values from the beginning of the bytearr to the deviceid
            str.SourceId[0] = arr[4];
            str.SourceId[1] = arr[5];
            str.SourceId[2] = arr[6];
            str.SourceId[3] = arr[7];
            str.SourceId[4] = arr[8];
            str.SourceId[5] = arr[9];
            str.MessageType = arr[10];
            str.MessageNumber = arr[11];
            str.Status = BitConverter.ToUInt32(arr, 12);
            // get sensor name
            str.SensorName = BitConverter.ToString(arr, 16, 12).Trim();
            str.samplePeriod = BitConverter.ToUInt16(arr, 28);
            str.RSSI = arr[30];
            str.SampleStartNumber = BitConverter.ToUInt32(arr, 32);
            str.TimeOfSample = BitConverter.ToInt32(arr, 36);
            str.NoOfSamples = BitConverter.ToUInt16(arr, 40);
            return str;
        }
        // subroutine to create message2 from bytearr 
        private message2 fromMessage2Bytes(Byte[] arr)
        {
            // Decodes the alarm header. The first 16 bytes are as in message 1. Then come four
            // Data bytes at 16–19 holding the current value, which setAlarm decodes, temperature
            // thresholds as Int16 at 20 and 22, and humidity thresholds at 24 and 25.
            message2 str;
            str = new message2();
            str.ProductID = new Byte[4];
            //Copy the values from the beginning of the bytearr to the productid
            str.ProductID[0] = arr[0];
            str.ProductID[1] = arr[1];
            str.ProductID[2] = arr[2];
            str.ProductID[3] = arr[3];


            str.SourceId = new Byte[6];
            //Copy the values from the beginning of the bytearr to the deviceid
            str.SourceId[0] = arr[4];
            str.SourceId[1] = arr[5];
            str.SourceId[2] = arr[6];
            str.SourceId[3] = arr[7];
            str.SourceId[4] = arr[8];
            str.SourceId[5] = arr[9];


            str.MessageType = arr[10];
            str.MessageNumber = arr[11];
            str.Status = BitConverter.ToUInt32(arr, 12);
            str.Data = new Byte[4];
            str.Data[0] = arr[16];
            str.Data[1] = arr[17];
            str.Data[2] = arr[18];
            str.Data[3] = arr[19];
            str.TempHighAlarm = BitConverter.ToInt16(arr, 20);
            str.TempLowAlarm = BitConverter.ToInt16(arr, 22);
            str.HumidHighAlarm = arr[24];
            str.HumidLowAlarm = arr[25];
            return str;
        }
        // fucntion to convert message3 into byte array
        private byte[] getMessage3Bytes(message3 str)
        {
            // Encodes the 24-byte acknowledgement, little-endian by explicit shifts. Bytes 0–3 are
            // the product ID, 4–9 the target address, 10 always 3 (MessageType is not read), 11
            // the number, 12–15 the status, 16–19 the source IP and 20–23 the time reference.
            // Example: status 0x00100000 becomes 00 00 10 00.
            byte[] arr = new byte[24];
            //Copy the values from the productid to the beginning of the bytearr
            arr[0] = str.ProductID[0];
            arr[1] = str.ProductID[1];
            arr[2] = str.ProductID[2];
            arr[3] = str.ProductID[3];
            // copy the values from the deviceid to the beginning of the bytearr
            arr[4] = str.TargetID[0];
            arr[5] = str.TargetID[1];
            arr[6] = str.TargetID[2];
            arr[7] = str.TargetID[3];
            arr[8] = str.TargetID[4];
            arr[9] = str.TargetID[5];
            arr[10] = 0x03;
            arr[11] = str.MessageNumber;
            arr[12] = (Byte)(str.Status);
            arr[13] = (Byte)(str.Status >> 8);
            arr[14] = (Byte)(str.Status >> 16);
            arr[15] = (Byte)(str.Status >> 24);
            arr[16] = str.SourceIP[0];
            arr[17] = str.SourceIP[1];
            arr[18] = str.SourceIP[2];
            arr[19] = str.SourceIP[3];
            arr[20] = (Byte)(str.TimeReference);
            arr[21] = (Byte)(str.TimeReference >> 8);
            arr[22] = (Byte)(str.TimeReference >> 16);
            arr[23] = (Byte)(str.TimeReference >> 24);
            return arr;
        }
        // function to convert message4 into byte array
        private byte[] getMessage4Bytes(message4 str)
        {
            // Encodes the 46-byte configuration message. The first 24 bytes follow message 3,
            // except that byte 10 comes from MessageType. Then come 12 name bytes at 24–35, sample
            // period, transmit rate and high and low temperature thresholds as little-endian pairs
            // at 36–43, and humidity thresholds at 44–45. Example: a threshold of -50 is written
            // as 0xCE, 0xFF.
            byte[] arr = new byte[46];
            //Copy the values from the productid to the beginning of the bytearr
            arr[0] = str.ProductID[0];
            arr[1] = str.ProductID[1];
            arr[2] = str.ProductID[2];
            arr[3] = str.ProductID[3];
            // copy the values from the deviceid to the beginning of the bytearr
            arr[4] = str.TargetID[0];
            arr[5] = str.TargetID[1];
            arr[6] = str.TargetID[2];
            arr[7] = str.TargetID[3];
            arr[8] = str.TargetID[4];
            arr[9] = str.TargetID[5];
            arr[10] = str.MessageType;
            arr[11] = str.MessageNumber;
            arr[12] = (Byte)(str.Status);
            arr[13] = (Byte)(str.Status >> 8);
            arr[14] = (Byte)(str.Status >> 16);
            arr[15] = (Byte)(str.Status >> 24);
            arr[16] = str.SourceIP[0];
            arr[17] = str.SourceIP[1];
            arr[18] = str.SourceIP[2];
            arr[19] = str.SourceIP[3];
            arr[20] = (Byte)(str.TimeReference);
            arr[21] = (Byte)(str.TimeReference >> 8);
            arr[22] = (Byte)(str.TimeReference >> 16);
            arr[23] = (Byte)(str.TimeReference >> 24);
            arr[24] = str.SensorName[0];
            arr[25] = str.SensorName[1];
            arr[26] = str.SensorName[2];
            arr[27] = str.SensorName[3];
            arr[28] = str.SensorName[4];
            arr[29] = str.SensorName[5];
            arr[30] = str.SensorName[6];
            arr[31] = str.SensorName[7];
            arr[32] = str.SensorName[8];
            arr[33] = str.SensorName[9];
            arr[34] = str.SensorName[10];
            arr[35] = str.SensorName[11];
            arr[36] = (Byte)(str.SamplePeriod);
            arr[37] = (Byte)(str.SamplePeriod >> 8);
            arr[38] = (Byte)(str.TxRate);
            arr[39] = (Byte)(str.TxRate >> 8);
            arr[40] = (Byte)(str.TempHighAlarm);
            arr[41] = (Byte)(str.TempHighAlarm >> 8);
            arr[42] = (Byte)(str.TempLowAlarm);
            arr[43] = (Byte)(str.TempLowAlarm >> 8);
            arr[44] = str.HumidHighAlarm;
            arr[45] = str.HumidLowAlarm;
            return arr;
        }
        // function to convert message5 into byte array
        private byte[] getMessage5Bytes(message5 str)
        {
            // Extends message 4 to 56 bytes: four alarm delays as little-endian 16-bit values at
            // 46–53, then the probe selection and audit bytes at 54 and 55.
            byte[] arr = new byte[56];
            //Copy the values from the productid to the beginning of the bytearr
            arr[0] = str.ProductID[0];
            arr[1] = str.ProductID[1];
            arr[2] = str.ProductID[2];
            arr[3] = str.ProductID[3];
            // copy the values from the deviceid to the beginning of the bytearr
            arr[4] = str.TargetID[0];
            arr[5] = str.TargetID[1];
            arr[6] = str.TargetID[2];
            arr[7] = str.TargetID[3];
            arr[8] = str.TargetID[4];
            arr[9] = str.TargetID[5];
            arr[10] = str.MessageType;
            arr[11] = str.MessageNumber;
            arr[12] = (Byte)(str.Status);
            arr[13] = (Byte)(str.Status >> 8);
            arr[14] = (Byte)(str.Status >> 16);
            arr[15] = (Byte)(str.Status >> 24);
            arr[16] = str.SourceIP[0];
            arr[17] = str.SourceIP[1];
            arr[18] = str.SourceIP[2];
            arr[19] = str.SourceIP[3];
            arr[20] = (Byte)(str.TimeReference);
            arr[21] = (Byte)(str.TimeReference >> 8);
            arr[22] = (Byte)(str.TimeReference >> 16);
            arr[23] = (Byte)(str.TimeReference >> 24);
            arr[24] = str.SensorName[0];
            arr[25] = str.SensorName[1];
            arr[26] = str.SensorName[2];
            arr[27] = str.SensorName[3];
            arr[28] = str.SensorName[4];
            arr[29] = str.SensorName[5];
            arr[30] = str.SensorName[6];
            arr[31] = str.SensorName[7];
            arr[32] = str.SensorName[8];
            arr[33] = str.SensorName[9];
            arr[34] = str.SensorName[10];
            arr[35] = str.SensorName[11];
            arr[36] = (Byte)(str.SamplePeriod);
            arr[37] = (Byte)(str.SamplePeriod >> 8);
            arr[38] = (Byte)(str.TxRate);
            arr[39] = (Byte)(str.TxRate >> 8);
            arr[40] = (Byte)(str.TempHighAlarm);
            arr[41] = (Byte)(str.TempHighAlarm >> 8);
            arr[42] = (Byte)(str.TempLowAlarm);
            arr[43] = (Byte)(str.TempLowAlarm >> 8);
            arr[44] = str.HumidHighAlarm;
            arr[45] = str.HumidLowAlarm;
            arr[46] = (Byte)str.TempHighAlarmDelay;
            arr[47] = (Byte)(str.TempHighAlarmDelay >> 8);
            arr[48] = (Byte)str.TempLowAlarmDelay;
            arr[49] = (Byte)(str.TempLowAlarmDelay >> 8);
            arr[50] = (Byte)str.HumidHighAlarmDelay;
            arr[51] = (Byte)(str.HumidHighAlarmDelay >> 8);
            arr[52] = (Byte)str.HumidLowAlarmDelay;
            arr[53] = (Byte)(str.HumidLowAlarmDelay >> 8);
            arr[54] = (Byte)str.ProbeSelection;
            arr[55] = (Byte)str.audit;
            return arr;
        }

        // function to close down udp and restart on fresh ip list
        private void timer2_Tick(object sender, EventArgs e)
        {
            // Rebuilds the socket after OnSend reported a failure. Setting closing first makes the
            // callback of the pending receive return without work. Close is tried up to three
            // times, then the socket is recreated exactly as in the Load handler, also with up to
            // three attempts. Finally closing and restartlisten are cleared.
            if (globalclass.restartlisten)
            {
                timer2.Enabled = false;
                closing = true;
                int count;
                // close and re-open socket
                count = 0;
                do
                {
                    try
                    {
                        serverSocket.Close();
                        break;
                    }
                    catch
                    {
                        count++;
                        if (count >= 3)
                        {
                            // fail
                            break;
                        }
                    }
                }
                while (count < 3);
                count = 0;
                do
                {
                    try
                    {
                        // The same IPv4 UDP socket, SIO_UDP_CONNRESET setting and port 8010
                        // binding as at load, reusing the existing receive buffer.
                        serverSocket = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);
                        IPEndPoint ipLocal = new IPEndPoint(IPAddress.Any, 8010);
                        Byte[] inValue = new Byte[1] { 0 }, outValue = new byte[1] { 0 };
                        int SIO_UDP_CONNRESET = -1744830452;
                        serverSocket.IOControl(SIO_UDP_CONNRESET, inValue, outValue);
                        serverSocket.Bind(ipLocal);
                        epSender = (EndPoint)ipeSender;
                        // Start listening on the socket
                        sendar = serverSocket.BeginReceiveMessageFrom(receivedBytes, 0, receivedBytes.Length,
                            SocketFlags.None, ref epSender, new AsyncCallback(OnReceive), epSender);
                        break;
                    }
                    catch
                    {
                        count++;
                        if (count >= 3)
                        {
                            // fail
                            Thread.Sleep(1000);
                            // After three failed binds, the whole application restarts after a
                            // one-second pause.
                            Application.Restart();
                        }
                    }
                } while (count < 3);
                closing = false;
                globalclass.restartlisten = false;
            }
        }

        // function to raise busy to allow replace database
        private void timer3_Tick(object sender, EventArgs e)
        {
            // Releases the one-second waits in saveReadings and raiseError. The waiting code
            // disables timer3 itself.
            gobuild = true;
        }

        private void checkCloseTimer_Tick(object sender, EventArgs e)
        {
            // Disabled while the check runs, and re-enabled only when nothing needs doing.
            // request_close = 1 shuts down without a restart. globalclass.restartlisten shuts down
            // with restartUDP so the parent can start a new listener. A failure to read the
            // closing table also shuts the form down.
            checkCloseTimer.Enabled = false;
            // check status of request clos flag 
            try
            {
                OleDbCommand cmd = new OleDbCommand("SELECT request_close from closing",globalclass.dbconn);
                Byte status = Convert.ToByte(cmd.ExecuteScalar());
                cmd.Dispose();
                if (status == 1)
                {
                    closing = true;
                    timer1.Enabled = true;
                    return;
                }
                // restart asked for (sensor list): close, and outerwin starts a new listener
                if (globalclass.restartlisten)
                {
                    restartUDP = true;
                    closing = true;
                    timer1.Enabled = true;
                    return;
                }
                // otherwise carry on
            }
            catch
            {
                // force close because closing table cannot be read
                closing = true;
                timer1.Enabled = true;
                return;
            }
            checkCloseTimer.Enabled = true;
        }

        private void timeOutTimer_Tick(object sender, EventArgs e)
        {
            // One-shot: it disables itself and sets packetsProc to zero so the wait loops in
            // FormClosing and timer1_Tick end. Only timer1_Tick turns it off early.
            timeOutTimer.Enabled = false;
            packetsProc = 0;
        }
        /// <summary>
        /// Finds the correct IPAddress from the receiving interface (as adaptor count doesn't necessarily match multicast) based on an example IPAddress
        /// </summary>
        /// <param name="receivedAddress">An example IPAddress, this is used to match the subnet from the current network card's</param>
        /// <returns>Returns receiving network card IPAddress, returns 0.0.0.0 if receivedAddress was invalid</returns>
        public IPAddress findMatchingIPAddress(IPAddress receivedAddress)
        {
            IPAddress returnAddr = new IPAddress(0);
            byte[] receivedBytes = receivedAddress.GetAddressBytes(); //The IPAddress given to us in the received message
            bool addrFound = false;

            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                if (networkInterface.OperationalStatus == OperationalStatus.Up)
                {
                    foreach (UnicastIPAddressInformation ipInfo in networkInterface.GetIPProperties().UnicastAddresses)
                    {
                        byte[] networkIPBytes = new byte[4];
                        // addrFound is set before the byte comparison and cleared by any masked
                        // byte that differs, so it stays true only for an address in the same
                        // subnet.
                        if ((ipInfo.Address.AddressFamily == AddressFamily.InterNetwork) && (ipInfo.IPv4Mask != null))
                        {
                            networkIPBytes = ipInfo.Address.GetAddressBytes();
                            addrFound = true;
                            byte[] ipMask = ipInfo.IPv4Mask.GetAddressBytes();
                            // Check this interface's address with the received one, if it matches then return it
                            for (int i = 0; i < 4; i++)
                                if ((receivedBytes[i] & ipMask[i]) != (networkIPBytes[i] & ipMask[i]))
                                    addrFound = false; //no match
                        }
                        if (addrFound)
                        {
                            returnAddr = new IPAddress(networkIPBytes);                            
                            break;
                        }
                    }
                }
                if (addrFound)
                    break;
            }

            return returnAddr;
        }

        /// <summary>
        /// Returns the four dotted parts of the IPv4 address to put in a time-request reply, or
        /// null. An empty adaptorname, or no up interface with that description and a masked
        /// address, falls back to the interface matching the packet's arrival address; that gives
        /// '0','0','0','0' when nothing matches. null comes only from a null ippk.Address.
        /// </summary>
        private string[] lookupip(string adaptorname, IPPacketInformation ippk)
        {
            Boolean matched = false;
            foreach (NetworkInterface networkInterface in NetworkInterface.GetAllNetworkInterfaces())
            {
                // An empty adaptorname returns while the first interface is examined, using the
                // arrival address; that interface itself is not inspected.
                if (adaptorname == "")
                {
                     // set sntp to use last adaptor used
                        if (ippk.Address != null)
                        {
                            return findMatchingIPAddress(ippk.Address).ToString().Split('.');
                        }
                        else
                            return null;
                }
                // Descriptions are compared lower-cased and trimmed. The first address with a
                // non-zero IPv4 mask on the matching interface is returned.
                if ((networkInterface.Description.ToLower().Trim() == adaptorname.ToLower().Trim()) && (networkInterface.OperationalStatus == OperationalStatus.Up))
                {
                    foreach (UnicastIPAddressInformation ipInfo in networkInterface.GetIPProperties().UnicastAddresses)
                    {
                        if ((ipInfo.IPv4Mask != null) && (ipInfo.IPv4Mask.ToString() != "0.0.0.0"))
                        {
                            matched = true;
                            return ipInfo.Address.ToString().Split('.');
                        }
                    }
                }
            }
            if (matched == false)
            {
                // set sntp to use last adaptor used
                    if (ippk.Address != null)
                    {
                        return findMatchingIPAddress(ippk.Address).ToString().Split('.');
                    }
                    else
                        return null;
                
            }
            return null;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Disposes the timer container created by InitializeComponent. The socket is closed by
            // timer1_Tick, timer2_Tick and the failure paths, not here.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer setup: five WinForms timers share the components container, and only
        /// checkCloseTimer starts enabled. Intervals are 500 ms for timer1, one second for timer2,
        /// timer3 and checkCloseTimer, and ten seconds for timeOutTimer. The form is a borderless
        /// 10×10 window placed manually, with no control box or taskbar button.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.timer2 = new System.Windows.Forms.Timer(this.components);
            this.timer3 = new System.Windows.Forms.Timer(this.components);
            this.checkCloseTimer = new System.Windows.Forms.Timer(this.components);
            this.timeOutTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // timer1
            // 
            this.timer1.Interval = 500;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // timer2
            // 
            this.timer2.Interval = 1000;
            this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
            // 
            // timer3
            // 
            this.timer3.Interval = 1000;
            this.timer3.Tick += new System.EventHandler(this.timer3_Tick);
            // 
            // checkCloseTimer
            // 
            this.checkCloseTimer.Enabled = true;
            this.checkCloseTimer.Interval = 1000;
            this.checkCloseTimer.Tick += new System.EventHandler(this.checkCloseTimer_Tick);
            // 
            // timeOutTimer
            // 
            this.timeOutTimer.Interval = 10000;
            this.timeOutTimer.Tick += new System.EventHandler(this.timeOutTimer_Tick);
            // 
            // NewUDPListener
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.Black;
            this.BackgroundImage = global::WiFi_TH.Properties.Resources.backgroundbig;
            this.ClientSize = new System.Drawing.Size(10, 10);
            this.ControlBox = false;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximumSize = new System.Drawing.Size(10, 10);
            this.MinimumSize = new System.Drawing.Size(10, 10);
            this.Name = "NewUDPListener";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "NewUDPListener";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.NewUDPListener_FormClosing);
            this.Load += new System.EventHandler(this.NewUDPListener_Load);
            this.ResumeLayout(false);
        }

        // readings message received from sensor
        public struct message1
        {
            /// <summary>
            /// fromMessage1Bytes allocates the array fields, so a default message1 has null arrays.
            /// </summary>
            public byte[] ProductID;
            public byte[] SourceId;
            public byte MessageType;
            public byte MessageNumber;
            /// <summary>
            /// Status bits used by this class: a clear bit 1 sets noprobe, bits 3–6 are the battery
            /// nibble, bits 7–10 raise inAlarm, bit 18 becomes insync and blocks configuration
            /// replies, bit 19 is cleared in replies, and bit 20 follows tempunit in replies.
            /// </summary>
            public uint Status;
            public string SensorName;
            /// <summary>
            /// Seconds between samples; sample times advance by this amount.
            /// </summary>
            public ushort samplePeriod;
            public byte RSSI;
            /// <summary>
            /// Compared with the stored maxsamplestart to remove overlapping data; 0 triggers a
            /// rebuild.
            /// </summary>
            public uint SampleStartNumber;
            /// <summary>
            /// Seconds since the Unix epoch. 0 means unset, and the start time is then derived from
            /// now.
            /// </summary>
            public int TimeOfSample;
            /// <summary>
            /// Clamped in OnReceive to the samples that fit in the buffer after the header.
            /// </summary>
            public ushort NoOfSamples;
        }

        // alarm message received from sensor
        public struct message2
        {
            public byte[] ProductID;
            public byte[] SourceId;
            public byte MessageType;
            public byte MessageNumber;
            public uint Status;
            /// <summary>
            /// Four raw bytes whose layout depends on the product ID; setAlarm decodes them.
            /// </summary>
            public byte[] Data;
            public short TempHighAlarm;
            public short TempLowAlarm;
            public byte HumidHighAlarm;
            public byte HumidLowAlarm;
        }

        // acknowledge message sent to sensor
        public struct message3
        {
            public byte[] ProductID;
            public byte[] TargetID;
            /// <summary>
            /// getMessage3Bytes does not read this field and always writes 3 at byte 10.
            /// </summary>
            public byte MessageType;
            public byte MessageNumber;
            public uint Status;
            /// <summary>
            /// Every reply built in this class sets all four bytes to zero.
            /// </summary>
            public byte[] SourceIP;
            /// <summary>
            /// Seconds from the Unix epoch to local now, rounded to an integer.
            /// </summary>
            public int TimeReference;
        }

        // configuration message sent to sensor
        public struct message4
        {
            public byte[] ProductID;
            public byte[] TargetID;
            public byte MessageType;
            public byte MessageNumber;
            public uint Status;
            public byte[] SourceIP;
            public int TimeReference;
            /// <summary>
            /// Must hold at least 12 bytes, since the encoders read indices 0–11.
            /// </summary>
            public byte[] SensorName;
            public ushort SamplePeriod;
            public ushort TxRate;
            /// <summary>
            /// Tenths of a degree: a stored 25.5 is sent as 255.
            /// </summary>
            public short TempHighAlarm;
            public short TempLowAlarm;
            public byte HumidHighAlarm;
            public byte HumidLowAlarm;
        }

        // extended configuration message sent to sensor
        public struct message5
        {
            public byte[] ProductID;
            public byte[] TargetID;
            public byte MessageType;
            public byte MessageNumber;
            public uint Status;
            public byte[] SourceIP;
            public int TimeReference;
            public byte[] SensorName;
            public ushort SamplePeriod;
            public ushort TxRate;
            public short TempHighAlarm;
            public short TempLowAlarm;
            public byte HumidHighAlarm;
            public byte HumidLowAlarm;
            /// <summary>
            /// All four delay fields are filled from the single alarmdelay column.
            /// </summary>
            public ushort TempHighAlarmDelay;
            public ushort TempLowAlarmDelay;
            public ushort HumidHighAlarmDelay;
            public ushort HumidLowAlarmDelay;
            /// <summary>
            /// Filled from sensorsup.probetype and sent as byte 54.
            /// </summary>
            public byte ProbeSelection;
            public byte audit;
        }

        // new protocol packet information
        public struct packetInfo
        {
            /// <summary>
            /// Header bytes 0–3 of a new-protocol packet; byte 2 of 0x30 forces a reply.
            /// </summary>
            public byte[] productID;
            public byte messageNumber;
            public string macAddress;
            public string sensorName;
            /// <summary>
            /// Defaults to 254 until an rssi DIB is read, and is stored ×10 by saveAlert.
            /// </summary>
            public byte rssi;
            /// <summary>
            /// Header bytes 12–15 as a signed Int32; saveAlert reads the battery nibble and bit 21
            /// from it.
            /// </summary>
            public int status;
            /// <summary>
            /// The two request bytes from a request DIB, 0,0 when none came; 0x05, 0x80 is answered
            /// as a time request.
            /// </summary>
            public byte[] requestval;
        }
    }    
}
