/*
 * Drives a sensor over a serial link by sending text commands that start with '#' and waiting for
 * each reply through one shared state number, checkit, which advances while the UI thread keeps
 * pumping messages. Each run method sends a command, zeroes retryval, enables checktimer and spins
 * on Application.DoEvents until checkit reaches the value it expects. It then reads the reply from
 * the readingval text box and stores what it parses in static fields of globalclass. At most
 * waits, a checkit of 100 starts a recovery loop that reopens the port and re-sends #AK until
 * checkit reaches 101 or a per-call failure limit is passed; a recovered link restarts the
 * sequence from its first command. runPluginTest opens the port through combits.initialiseComm,
 * while the other run methods write to serialPort1 without opening it, so they depend on a port
 * left open, as runPluginTest leaves it after success.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace WiFi_TH
{
    public partial class serialportform : Form
    {
        /// <summary>
        /// Owning form, set once by the constructor.
        /// </summary>
        private outerwin m_parent;
   
        /// <summary>
        /// Marks which sequence is running: runPluginTest sets 1, runNetworkScan 2,
        /// runFirmWareCheck 9 and runUSBDataCheck 11.
        /// </summary>
        private short whatdoin = 0;
        /// <summary>
        /// Progress state of the current command. Each step sets or inherits a start value, sends a
        /// command and waits until the value climbs to or past a target. The exact target means
        /// success, 100 means the link needs recovery, and 101 means a recovery #AK was answered.
        /// Nothing inside the wait loops changes it, so it can only advance in code that
        /// Application.DoEvents lets run.
        /// </summary>
        private int checkit = 0;
        /// <summary>
        /// Set to 0 before every wait in this form, so each command starts its wait with it at
        /// zero.
        /// </summary>
        private int retryval = 0;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Single port shared by every run method; together with the shared checkit, this means
        /// only one sequence can be in progress at a time without the states of two sequences
        /// mixing.
        /// </summary>
        private System.IO.Ports.SerialPort serialPort1;
        /// <summary>
        /// Enabled around each wait; as a Windows Forms timer its ticks run on the UI thread during
        /// Application.DoEvents. The recovery loops set its Interval to 500 ms, and later waits
        /// keep that value.
        /// </summary>
        private System.Windows.Forms.Timer checktimer;
        /// <summary>
        /// Holds the reply text: each method clears it before sending and parses it once checkit
        /// reports success.
        /// </summary>
        private System.Windows.Forms.TextBox readingval;
        private System.Windows.Forms.TextBox cancelval;
        private System.Windows.Forms.CheckBox cancelit;
        private System.Windows.Forms.Timer resetTimer;

        string lookfor = "";
        string debug = "";

        /// <summary>
        /// Builds the designer controls through InitializeComponent before keeping the owning form.
        /// </summary>
        public serialportform(outerwin form1)
        {
            InitializeComponent();
            m_parent = form1;
        }

        private void serialportform_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Discards pending input and output, then closes the port; a port that is already closed
        /// is left alone.
        /// </summary>
        public void tryClose()
        {
            if (serialPort1.IsOpen == true)
            {
                serialPort1.DiscardInBuffer();
                serialPort1.DiscardOutBuffer();
                serialPort1.Close();
            }
        }

        /// <summary>
        /// Opens the port named by comin, checks that the sensor answers #AK, then reads its MAC
        /// with #MR into globalclass.sensormac. Returns true only after that full exchange, with
        /// the port still open. An #AK failure, a failed recovery or an exception inside the loop
        /// ends at the close-and-return-false step at the bottom.
        /// </summary>
        public bool runPluginTest(string comin)
        {
            readingval.Text = "";
            whatdoin = 1;

            // Counts failed recovery #AK rounds over the whole call; a successful recovery does
            // not reset it, so failures in separate recoveries add up.
            int counties = 0;
            // Only a return of 1 starts the exchange; any other value skips straight to the final
            // close and returns false.
            if (combits.initialiseComm(comin, serialPort1) == 1)
            {
                try
                {
                    // The loop exists so that a successful recovery can restart the handshake with
                    // continue; every other path returns or breaks out of it.
                    while (1 == 1)
                    {
                        // SerialPort.WriteLine appends the port's own NewLine value after the
                        // text, so the sensor receives the command, then Environment.NewLine, then
                        // that terminator.
                        serialPort1.WriteLine("#AK" + System.Environment.NewLine);

                        // Start state for the #AK wait: the loop below ends at 1 (answered), at
                        // 100 (recover) or at any other value of 1 or more.
                        checkit = 0;
                        retryval = 0;


                        checktimer.Enabled = true;
                        // Busy-wait that keeps the form responsive. Application.DoEvents processes
                        // pending messages, including checktimer ticks, on this same thread, and
                        // that is the only way checkit can change here.
                        while (checkit < 1)
                        {
                            Application.DoEvents();
                        }
                        checktimer.Enabled = false;
                        if (checkit == 1)
                        {
                            // Base state for the #MR step; the wait below needs checkit to reach
                            // 5.
                            checkit = 3;
                            readingval.Text = "";
                            serialPort1.WriteLine("#MR" + System.Environment.NewLine);

                            retryval = 0;

                            checktimer.Enabled = true;
                            while (checkit < 5)
                            {
                                Application.DoEvents();
                            }
                            checktimer.Enabled = false;
                            if (checkit == 5)
                            {
                                // The MAC is the reply with its '#MR:1:' prefix removed and the
                                // surrounding whitespace trimmed. For example, '#MR:1:AABBCC\r\n'
                                // becomes 'AABBCC'.
                                globalclass.sensormac = readingval.Text.Replace("#MR:1:", "").Trim();
                      
                                // Both buffers are emptied, but the port stays open for the other
                                // run methods.
                                serialPort1.DiscardInBuffer();
                                serialPort1.DiscardOutBuffer();

                                return true;
                            }

                            // Any #MR outcome other than 5 returns false here, from inside the
                            // try, without reaching the close at the bottom.
                            return false;

                        }
                        else if (checkit == 100)
                        {
   
                            // Recovery: reopen the port if it is closed, then re-send #AK each
                            // round with a 500 ms timer until checkit reaches 101. Trace with
                            // counties starting at 0: the first three failed rounds raise it to 1,
                            // 2 and 3, and the fourth failure finds 3, resets it and gives up. A
                            // call therefore allows at most four failed rounds.
                            while (1 == 1)
                            {
                                // The port may have been closed while the link was failing, so it
                                // is reopened before the write.
                                if (serialPort1.IsOpen == false)
                                {
                                    serialPort1.Open();
                                }

                                serialPort1.WriteLine("#AK" + System.Environment.NewLine);

                                retryval = 0;
                                readingval.Text = "";
                                checktimer.Interval = 500;
                                checktimer.Enabled = true;
                                // Waits from 100 for 101; any state above 101 also ends the wait,
                                // and it counts as a failed round.
                                while (checkit < 101)
                                {
                                    Application.DoEvents();
                                }
                                checktimer.Enabled = false;
                                if (checkit == 101)
                                {
                                    break;
                                }
                                else
                                {
                                    if (counties >= 3)
                                    {
                                        counties = 0;
                                        break;
                                    }

                                    counties += 1;

                                    // Puts the state back to 100 so the next round's wait starts
                                    // below 101 again.
                                    checkit = 100;

                                }

                            }

                            // A recovered link restarts from the top, which resets checkit to 0
                            // and sends #AK again; a failed recovery falls through to the break.
                            if (checkit == 101)
                                continue;
                        }

                        // Reached when the first wait ends on a value other than 1 or 100, or when
                        // recovery gives up.
                        break;
                    }
                }
                catch
                {
                }

            }

            // Shared exit for failures: empties and closes the port if it is open and ignores any
            // exception this raises.
            try { if (serialPort1.IsOpen == true) { serialPort1.DiscardOutBuffer(); serialPort1.DiscardInBuffer(); serialPort1.Close(); } } catch { }
            return false;
        }

        /// <summary>
        /// Queries the already-open port with #DG, sets globalclass.pcSensor when that reply
        /// contains 10080, then sends #DR=8802 and returns whether the last comma field of its
        /// reply is 1. Exceptions, such as a write to a closed port or a last field that is not
        /// numeric, return false.
        /// </summary>
        public bool runUSBDataCheck()
        {
            // Cleared on entry, so a run in which no #DG reply matches never keeps a true left by
            // an earlier call.
            globalclass.pcSensor = false;

            readingval.Text = "";
            whatdoin = 11;

            int counties = 0;


            try
            {
                while (1 == 1)
                {
                    // The state is set before the write, so the wait below starts from 1 and looks
                    // for 3.
                    checkit = 1;

                    serialPort1.WriteLine("#DG" + System.Environment.NewLine);

                    retryval = 0;
                    

                    checktimer.Enabled = true;
                    while (checkit < 3)
                    {
                        Application.DoEvents();
                    }
                    if (checkit == 3)
                    {
                        // Plain substring test on the whole #DG reply text.
                        if (readingval.Text.Contains("10080"))
                            globalclass.pcSensor = true;

                        readingval.Text = "";
                        // Drops the state back to 0 so that the #DR wait can end at 1.
                        checkit = 0;
                        serialPort1.WriteLine("#DR=8802" + System.Environment.NewLine);

                        retryval = 0;
                        checktimer.Enabled = true;
                        while (checkit < 1)
                        {
                            Application.DoEvents();
                        }
                        if (checkit == 1)
                        {
                            // Takes the last comma-separated field, strips CR, LF and spaces, and
                            // compares it as an integer. A reply ending ',1\r\n' gives 1 and true,
                            // one ending ',0' gives false, and text that is not a number throws,
                            // so the catch returns false.
                            string[] individual = readingval.Text.Split(',');

                            if (Convert.ToInt32(individual[individual.Length - 1].Replace("\r", "").Replace("\n", "").Trim()) == 1)
                            {
                                return true;
                            }
                            else
                                return false;

                        }
                        else if (checkit == 100)
                        {


                            // Recovery after the #DR wait ends at 100. It uses the same
                            // counies-style limit as the outer branch, counting in the same
                            // counter, and gives up with false after the fourth failed round of
                            // the call.
                            while (1 == 1)
                            {
                                if (serialPort1.IsOpen == false)
                                {
                                    serialPort1.Open();
                                }

                                serialPort1.WriteLine("#AK" + System.Environment.NewLine);

                                retryval = 0;
                                readingval.Text = "";
                                checktimer.Interval = 500;
                                checktimer.Enabled = true;
                                while (checkit < 101)
                                {
                                    Application.DoEvents();
                                }
                                checktimer.Enabled = false;

                                if (checkit == 101)
                                {
                                    break;
                                }
                                else
                                {
                                    if (counties >= 3)
                                    {
                                        counties = 0;
                                        return false;
                                    }

                                    counties += 1;

                                    checkit = 100;
                                }

                            }

                            // Restarts from #DG. pcSensor keeps any true set in the previous
                            // round, because it is cleared only on method entry.
                            continue;
                        }
                        else if (checkit == 2)
                            return false;

                        // Any other #DR outcome, meaning a value above 2 other than 100, returns
                        // true.
                        return true;
                    }
                    else if (checkit == 100)
                    {
                    

                        // Recovery after the #DG wait ends at 100. counties is the same counter
                        // used by the inner recovery, so failed rounds in both count toward the
                        // single limit.
                        while (1 == 1)
                        {
                            if (serialPort1.IsOpen == false)
                            {
                                serialPort1.Open();
                            }

                            serialPort1.WriteLine("#AK" + System.Environment.NewLine);

                            retryval = 0;
                            readingval.Text = "";
                            checktimer.Interval = 500;
                            checktimer.Enabled = true;
                            while (checkit < 101)
                            {
                                Application.DoEvents();
                            }
                            checktimer.Enabled = false;
                         

                            if (checkit == 101)
                            {
                                break;
                            }
                            else
                            {
                                if (counties >= 3)
                                {
                                    counties = 0;
                                    return false;
                                }

                                counties += 1;

                                checkit = 100;
                            }

                        }

                        // A recovered link restarts the check from #DG.
                        continue;
                    }
               
                    // A #DG wait ending on any value other than 3 or 100 leaves the loop here.
                    break;
                }

                // After leaving the loop, only a state of 4 fails; any other value reaches the
                // final return true.
                if (checkit == 4)
                    return false;
            }
            catch
            {
                // Any exception, including one from a write to a closed port, reports failure.
                return false;
            }

            return true;

        }

        /// <summary>
        /// Reads the firmware line with #VR and fills the globalclass version and type fields.
        /// Then, if the version is high enough for the doingCloud mode, it reads the MAC with #MR.
        /// Returns true after the MAC is read; returns false when the version is too low for cloud
        /// use, on failure states, when recovery gives up, or on any exception.
        /// </summary>
        public bool runFirmWareCheck(bool doingCloud = false)
        {
           
            readingval.Text = "";
            whatdoin = 9;

            int counties = 0;
        

            try
            {
                while (1 == 1)
                {
                    // Fields used from the reply, by index: 1 holds the version marked 'FV', 2 the
                    // text used for fullsensorfv, and 3 the type code.
                    serialPort1.WriteLine("#VR" + System.Environment.NewLine);
                    checkit = 0;
                    retryval = 0;


                    checktimer.Enabled = true;
                    while (checkit < 1)
                    {
                        Application.DoEvents();
                    }
                    if (checkit == 1)
                    {
                        // A reply with fewer than four comma fields throws
                        // IndexOutOfRangeException, which the catch turns into false.
                        string[] individual = readingval.Text.Split(',');
                        globalclass.sensorfv = individual[1].Replace("FV", "").Trim();
                        string newsfv = "";
                        // Rebuilds the version, keeping '.' and only those characters that
                        // Convert.ToByte accepts one at a time, which means single digits; any
                        // other character throws and is skipped. Example: '3.1b' becomes '3.1'.
                        for (int a = 0; a < globalclass.sensorfv.Length; a++)
                        {
                            if (globalclass.sensorfv.Substring(a, 1) == ".")
                                newsfv += ".";
                            else
                            {
                                try { byte t = Convert.ToByte(globalclass.sensorfv.Substring(a, 1)); newsfv += t.ToString(); }
                                catch { }
                            }
                        }
                        globalclass.sensorfv = newsfv;
                        // Example trace: field 2 '2.5*1.0' becomes '2.5/1.0' and then '2.5 / 1.0',
                        // and with field 1 'FV3.1' the result is '2.5 / 1.0 / 3.1'. Removing 'F'
                        // from field 1 also strips any other F in the version text.
                        globalclass.fullsensorfv = individual[2].ToString().Replace("*", "/").Replace("M", "").Replace(" ", "/").Replace("/", " / ") + " / " + individual[1].Replace("FV", "").Replace("F", "").Trim();

                        // Takes the text before the first '/', including its trailing space; in
                        // the example above this is '2.5 '.
                        globalclass.gainspanfv = globalclass.fullsensorfv.Split('/')[0].ToString();


                            // The first matching code wins, so a field that contains codes from
                            // two branches takes the earlier label; no match gives Unknown.
                            if (individual[3].Contains("0102") || individual[3].Contains("0103"))
                                globalclass.sensortype = "EL-WiFi-TH";
                            else if (individual[3].Contains("0201") || individual[3].Contains("0203"))
                                globalclass.sensortype = "EL-WiFi-TP";
                            else if (individual[3].Contains("0301") || individual[3].Contains("0303"))
                                globalclass.sensortype = "EL-WiFi-TC";
                            else if (individual[3].Contains("0401") || individual[3].Contains("0403"))
                                globalclass.sensortype = "EL-WiFi-T";
                            else if (individual[3].Contains("0601") || individual[3].Contains("0603"))
                                globalclass.sensortype = "EL-WiFi-T+";
                            else if (individual[3].Contains("0701") || individual[3].Contains("0703"))
                                globalclass.sensortype = "EL-WiFi-TP+";
                            else if (individual[3].Contains("0801") || individual[3].Contains("0803"))
                                globalclass.sensortype = "EL-WiFi-TH+";
                            else if (individual[3].Contains("0901") || individual[3].Contains("0902") || individual[3].Contains("0903"))
                                globalclass.sensortype = "EL-WiFi-DTC";
                            else if (individual[3].Contains("0A01") || individual[3].Contains("0A03"))
                                globalclass.sensortype = "EL-WiFi-DTP+";
                            else if (individual[3].Contains("P3001") || individual[3].Contains("P3003"))
                                globalclass.sensortype = "EL-WiFi-ALERT";
                            else if (individual[3].Contains("0D01"))
                                globalclass.sensortype = "EL-WiFi-THP+";
                            else if (individual[3].Contains("0C01"))
                                globalclass.sensortype = "EL-WiFi-THP";
                            else if (individual[3].Contains("0E03"))
                                globalclass.sensortype = "EL-WiFi-TPX";
                            else
                                globalclass.sensortype = "Unknown";

                            // String.ToString with a format provider returns the same string, so
                            // the label stays as it is.
                            globalclass.sensortype = globalclass.sensortype.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-GB"));

                        // Proceeds when doingCloud is false, when it is true and the version is at
                        // least 3, or for the ALERT label with a version of at least 1.3 in either
                        // mode. Example: doingCloud true with version '2.5' on a non-ALERT type
                        // goes to the else branch and returns false. An empty version string
                        // throws FormatException, so the catch returns false.
                        if (doingCloud == false || (doingCloud == true && Convert.ToDouble(globalclass.sensorfv, System.Globalization.CultureInfo.InvariantCulture) >= 3) || (Convert.ToDouble(globalclass.sensorfv, System.Globalization.CultureInfo.InvariantCulture) >= 1.3 && globalclass.sensortype == "EL-WiFi-ALERT"))
                        {
                            readingval.Text = "";
                            serialPort1.WriteLine("#MR" + System.Environment.NewLine);
                            retryval = 0;


                            checktimer.Enabled = true;
                            // Continues from the state 1 left by the #VR step and waits for 3.
                            while (checkit < 3)
                            {
                                Application.DoEvents();
                            }
                            if (checkit == 3)
                            {

                                // Same prefix strip and trim as in runPluginTest.
                                globalclass.sensormac = readingval.Text.Replace("#MR:1:", "").Trim();
                                return true;

                            }
                            else if (checkit == 100)
                            {

                      
                                // Recovery after the #MR wait ends at 100. It shares counties with
                                // the #VR recovery, so the call allows four failed rounds in
                                // total.
                                while (1 == 1)
                                {
                                    if (serialPort1.IsOpen == false)
                                    {
                                        serialPort1.Open();
                                    }

                                    serialPort1.WriteLine("#AK" + System.Environment.NewLine);

                                    retryval = 0;
                                    readingval.Text = "";
                                    checktimer.Interval = 500;
                                    checktimer.Enabled = true;
                                    while (checkit < 101)
                                    {
                                        Application.DoEvents();
                                    }
                                    checktimer.Enabled = false;
                     

                                    if (checkit == 101)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        if (counties >= 3)
                                        {
                                            counties = 0;
                                            return false;
                                        }

                                        counties += 1;
                              
                                        checkit = 100;
                                    }

                                }

                                // Restarts from #VR, so version, type and MAC are all read again.
                                continue;
                            }
                            else if (checkit == 4)
                                return false;

                            // An #MR wait ending above 4 other than 100 leaves the loop, and the
                            // method returns true without setting sensormac in this run.
                            break;
                        }
                        else
                        {
                            // The version test failed, so #MR is never sent.
                            return false;
                        }
                    }
                    else if (checkit == 100)
                    {
                       
                        // Recovery after the #VR wait ends at 100; on success the loop re-sends
                        // #VR.
                        while (1 == 1)
                        {
                            if (serialPort1.IsOpen == false)
                            {
                                serialPort1.Open();
                            }

                            serialPort1.WriteLine("#AK" + System.Environment.NewLine);

                            retryval = 0;
                            readingval.Text = "";
                            checktimer.Interval = 500;
                            checktimer.Enabled = true;
                            while (checkit < 101)
                            {
                                Application.DoEvents();
                            }
                            checktimer.Enabled = false;
               

                            if (checkit == 101)
                            {
                                break;
                            }
                            else
                            {
                                if (counties >= 3)
                                {
                                    counties = 0;
                                    return false;
                                }

                                counties += 1;
                                
                                checkit = 100;
                            }

                        }

                        continue;
                    }
                    else if (checkit == 2)
                        return false;
                    // A #VR wait ending above 2 other than 100 leaves the loop and reaches return
                    // true with the reply not parsed.
                    break;
                }
            }
            catch
            {
                // Parse errors, short replies and port errors all end here as false.
                return false;
            }

            return true;

        }


        /// <summary>
        /// Full scan on the open port: #VR for version and type, #MR for the MAC, #TS to send the
        /// clock, #SR to list nearby networks into globalclass.networksfound, then for some sensor
        /// types a probe query. The steps wait for the states 1, 3, 9, 5 and finally 7 in turn. A
        /// 100 at most waits runs the recovery loop and, on success, restarts from #VR. Returns
        /// true once the scan and any probe step finish; failures and exceptions return false.
        /// </summary>
        public bool runNetworkScan()
        {
           
            readingval.Text = "";
            whatdoin = 2;

            int counties = 0;
          
  
      
            try
            {
                // The loop ends only by return or continue, so the method needs no return after
                // it.
                while (1 == 1)
                {
                    
                    serialPort1.WriteLine("#VR" + System.Environment.NewLine);
                    checkit = 0;
                    retryval = 0;


                    checktimer.Enabled = true;
                    while (checkit < 1)
                    {
                        Application.DoEvents();
                    }
                    if (checkit == 1)
                    {
                        string[] individual = readingval.Text.Split(',');
                        // Same version clean-up as runFirmWareCheck: only '.' and single digits
                        // survive, so 'FV3.1b' gives '3.1'.
                        globalclass.sensorfv = individual[1].Replace("FV","").Trim();
                        string newsfv = "";
                        for (int a = 0; a < globalclass.sensorfv.Length; a++)
                        {
                            if (globalclass.sensorfv.Substring(a, 1) == ".")
                                newsfv += ".";
                            else
                            {
                                try { byte t = Convert.ToByte(globalclass.sensorfv.Substring(a, 1)); newsfv += t.ToString(); }
                                catch { }
                            }
                        }
                        globalclass.sensorfv = newsfv;
                        // Same construction of fullsensorfv and gainspanfv as in runFirmWareCheck.
                        globalclass.fullsensorfv = individual[2].ToString().Replace("*", "/").Replace("M","").Replace(" ", "/").Replace("/", " / ") + " / " + individual[1].Replace("FV","").Replace("F","").Trim();

                        globalclass.gainspanfv = globalclass.fullsensorfv.Split('/')[0].ToString();

                        // Same type mapping as in runFirmWareCheck, with the first match winning,
                        // except that the ALERT label here matches '3001' or '3003' without a
                        // leading P.
                        if (individual[3].Contains("0102") || individual[3].Contains("0103"))
                            globalclass.sensortype = "EL-WiFi-TH";
                        else if (individual[3].Contains("0201") || individual[3].Contains("0203"))
                            globalclass.sensortype = "EL-WiFi-TP";
                        else if (individual[3].Contains("0301") || individual[3].Contains("0303"))
                            globalclass.sensortype = "EL-WiFi-TC";
                        else if (individual[3].Contains("0401") || individual[3].Contains("0403"))
                            globalclass.sensortype = "EL-WiFi-T";
                        else if (individual[3].Contains("0601") || individual[3].Contains("0603"))
                            globalclass.sensortype = "EL-WiFi-T+";
                        else if (individual[3].Contains("0701") || individual[3].Contains("0703"))
                            globalclass.sensortype = "EL-WiFi-TP+";
                        else if (individual[3].Contains("0801") || individual[3].Contains("0803"))
                            globalclass.sensortype = "EL-WiFi-TH+";
                        else if (individual[3].Contains("0901") || individual[3].Contains("0902") || individual[3].Contains("0903"))
                            globalclass.sensortype = "EL-WiFi-DTC";
                        else if (individual[3].Contains("0A01") || individual[3].Contains("0A03"))
                            globalclass.sensortype = "EL-WiFi-DTP+";
                        else if (individual[3].Contains("3001") || individual[3].Contains("3003"))
                            globalclass.sensortype = "EL-WiFi-ALERT";
                        else if (individual[3].Contains("0D01"))
                            globalclass.sensortype = "EL-WiFi-THP+";
                        else if (individual[3].Contains("0C01"))
                            globalclass.sensortype = "EL-WiFi-THP";
                        else if (individual[3].Contains("0E03"))
                            globalclass.sensortype = "EL-WiFi-TPX";
                        else
                            globalclass.sensortype = "Unknown";

                        globalclass.sensortype = globalclass.sensortype.ToString(System.Globalization.CultureInfo.CreateSpecificCulture("en-GB"));

                        // Sends #MR from state 1; the wait below ends at 3 on success.
                        readingval.Text = "";
                        serialPort1.WriteLine("#MR" + System.Environment.NewLine);
                        retryval = 0;
                        

                        checktimer.Enabled = true;
                        while (checkit < 3)
                        {
                            Application.DoEvents();
                        }
                        checktimer.Enabled = false;
                        if (checkit == 3)
                        {

                            globalclass.sensormac = readingval.Text.Replace("#MR:1:", "").Trim();
                            
                            // State 7 is the base for the #TS wait, which targets 9.
                            checkit = 7;
                            // Counts the seconds from the epoch built here to DateTime.Now.
                            // Because Now is local time, the value sent follows the PC's time
                            // zone. Convert.ToInt32 rounds the fractional seconds to the nearest
                            // whole number.
                            System.DateTime dtDateTime = new DateTime(1970, 1, 1, 0, 0, 0);
                            TimeSpan span = (System.DateTime.Now).Subtract(dtDateTime);

                            int secondsfrom1970 = Convert.ToInt32(span.TotalSeconds);

                            readingval.Text = "";
                            // The count is sent as decimal text directly after '#TS='.
                            serialPort1.WriteLine("#TS=" + secondsfrom1970.ToString() + System.Environment.NewLine);
                            retryval = 0;
                            

                            checktimer.Enabled = true;
                            while (checkit < 9)
                            {
                                Application.DoEvents();
                            }
                            checktimer.Enabled = false;
                            // Success returns the state to 3, so that the #SR wait can end at 5;
                            // any other #TS outcome, including 100, returns false with no
                            // recovery.
                            if (checkit == 9)
                                checkit = 3;
                            else
                                return false;
           

                            readingval.Text = "";
                            serialPort1.WriteLine("#SR" + System.Environment.NewLine);

                            retryval = 0;
                            

                            checktimer.Enabled = true;
                            while (checkit < 5)
                            {
                                Application.DoEvents();
                            }
                            checktimer.Enabled = false;
                            if (checkit == 5)
                            {

                                System.Collections.ArrayList networksfound = new System.Collections.ArrayList();
                                // Each line of the #SR reply becomes one entry unless it is empty
                                // or contains '#SR'. Field 1 is copied trimmed, field 2 is passed
                                // to getsig2 and getsig, field 3 to getsec, and field 4 is used
                                // only when the version is above 3.
                                string[] readNetworks = readingval.Text.Split('\n');
    
                               for (int i = 0; i < readNetworks.Length; i++)
                               {
                                   
                                       // A kept line with too few comma fields throws
                                       // IndexOutOfRangeException, and the whole scan returns
                                       // false through the catch.
                                       if (readNetworks[i] != "" && readNetworks[i].Contains("#SR") == false)
                                       {
                                           string[] holder = readNetworks[i].ToString().Split(',');

                                           string setval = "";

                                           // A version strictly above 3 adds field 4 as a sixth
                                           // value; otherwise the entry ends with ',0,'. Trim
                                           // applies only to that literal, so the trailing comma
                                           // stays.
                                           if (Convert.ToDouble(globalclass.sensorfv, System.Globalization.CultureInfo.InvariantCulture) > 3)
                                               setval = getsig2(holder[2]) + "," + holder[1].Trim() + "," + getsec(holder[3].Replace('\r', ' ').Trim()) + "," + getsig(holder[2].Trim()) + ",0," + holder[4].Replace('\r', ' ').Trim();
                                           else
                                               setval = getsig2(holder[2]) + "," + holder[1].Trim() + "," + getsec(holder[3].Replace('\r', ' ').Trim()) + "," + getsig(holder[2].Trim()) + ",0,".Trim();
                                           

                                           // The leading getsig2 value is only a sort key; it is
                                           // cut off below.
                                           networksfound.Add(setval);

                                       }
                                   
                               }

                               if (networksfound.Count > 0)
                               {


                                   // Entries are sorted as text by the leading getsig2 key and
                                   // copied in reverse, so the greatest key comes first, and the
                                   // key with its comma is removed. Example: keys '3' and '7' put
                                   // the '7' entry first; because keys compare as text, '10' sorts
                                   // below '9'.
                                   string[] thisNetworksFound = new string[networksfound.Count];
                                   networksfound.Sort();
                                   int gh = -1;
                                   for (int i = networksfound.Count - 1; i >= 0; i--)
                                   {
                                       gh += 1;
                                       thisNetworksFound[gh] = networksfound[i].ToString().Substring(networksfound[i].ToString().IndexOf(",") + 1);
                                   }

                                   // Replaces the shared list as a whole; with no entries the else
                                   // below stores null, not an empty array.
                                   globalclass.networksfound = thisNetworksFound;
                               }
                               else
                                   globalclass.networksfound = null;

                               // A lower-cased comparison for the TP and TP+ labels only; the
                               // branches below compare labels by exact text.
                               if (globalclass.sensortype.ToLower() == "el-wifi-tp" || globalclass.sensortype.ToLower() == "el-wifi-tp+")
                               {
                                   readingval.Text = "";
                                   // #TT waits from state 5 for 7.
                                   serialPort1.WriteLine("#TT" + System.Environment.NewLine);
                                   retryval = 0;


                                   checktimer.Enabled = true;
                                   while (checkit < 7)
                                   {
                                       Application.DoEvents();
                                   }
                                   if (checkit == 7)
                                   {

                                       try
                                       {
                                           // A reply '#TT:1:a,b' gives probetype a and noprobes b.
                                           // A missing or non-numeric field sets noprobes to -1
                                           // and probetype to 0, but the method still returns
                                           // true.
                                           string[] vals = readingval.Text.Replace("#TT:1:", "").Split(',');

                                           globalclass.probetype = Convert.ToInt32(vals[0]);
                                           globalclass.noprobes = Convert.ToInt32(vals[1]);
                                       }
                                       catch
                                       {
                                           globalclass.noprobes = -1;
                                           globalclass.probetype = 0;
                                       }
                                       return true;

                                   }
                                   else if (checkit == 100)
                                   {


                                       // Recovery after the #TT wait ends at 100, counted in the
                                       // same counties as every other recovery in this call.
                                       while (1 == 1)
                                       {
                                           if (serialPort1.IsOpen == false)
                                           {
                                               serialPort1.Open();
                                           }

                                           serialPort1.WriteLine("#AK" + System.Environment.NewLine);

                                           retryval = 0;
                                           readingval.Text = "";
                                           checktimer.Interval = 500;
                                           checktimer.Enabled = true;
                                           while (checkit < 101)
                                           {
                                               Application.DoEvents();
                                           }
                                           checktimer.Enabled = false;

                                           if (checkit == 101)
                                           {
                                               break;
                                           }
                                           else
                                           {
                                               if (counties >= 3)
                                               {
                                                   counties = 0;
                                                   return false;
                                               }

                                               counties += 1;

                                               checkit = 100;
                                           }

                                       }

                                       // Restarts the whole scan from #VR.
                                       continue;
                                   }


            
                                   // Any other #TT outcome stores -1, -1 and 0 and still reports
                                   // success.
                                   globalclass.noprobes = -1;
                                   globalclass.noprobes2 = -1;
                                   globalclass.probetype = 0;

                                   return true;

                               }
                               else if (globalclass.sensortype == "EL-WiFi-TC")
                               {
                                   readingval.Text = "";
                                   // For the TC label, #GP uses only the first reply field, and
                                   // noprobes is fixed at 0.
                                   serialPort1.WriteLine("#GP" + System.Environment.NewLine);
                                   retryval = 0;


                                   checktimer.Enabled = true;
                                   while (checkit < 7)
                                   {
                                       Application.DoEvents();
                                   }
                                   if (checkit == 7)
                                   {

                                       try
                                       {
                                           // A non-numeric first field falls back to -1 probes and
                                           // type 0.
                                           globalclass.probetype = Convert.ToInt32(readingval.Text.Replace("#GP:1:", "").Split(',')[0]);
                                           globalclass.noprobes = 0;
                                       }
                                       catch
                                       {
                                           globalclass.noprobes = -1;
                                           globalclass.probetype = 0;
                                       }

                                       return true;
                                   }
                                   else if (checkit == 100)
                                   {


                                       // Recovery after the #GP wait ends at 100; success restarts
                                       // from #VR.
                                       while (1 == 1)
                                       {
                                           if (serialPort1.IsOpen == false)
                                           {
                                               serialPort1.Open();
                                           }

                                           serialPort1.WriteLine("#AK" + System.Environment.NewLine);

                                           retryval = 0;
                                           readingval.Text = "";
                                           checktimer.Interval = 500;
                                           checktimer.Enabled = true;
                                           while (checkit < 101)
                                           {
                                               Application.DoEvents();
                                           }
                                           checktimer.Enabled = false;

                                           if (checkit == 101)
                                           {
                                               break;
                                           }
                                           else
                                           {
                                               if (counties >= 3)
                                               {
                                                   counties = 0;
                                                   return false;
                                               }

                                               counties += 1;

                                               checkit = 100;
                                           }

                                       }

                                       continue;
                                   }
              

                                   // Any other #GP outcome stores -1 and 0 and returns true.
                                   globalclass.noprobes = -1;
                                   globalclass.probetype = 0;
                                   return true;
                               }
                               else if (globalclass.sensortype == "EL-WiFi-DTC" || globalclass.sensortype.Contains("DTP"))
                               {
                                   readingval.Text = "";
                                   serialPort1.WriteLine("#GP" + System.Environment.NewLine);
                                   retryval = 0;


                                   checktimer.Enabled = true;
                                   while (checkit < 7)
                                   {
                                       Application.DoEvents();
                                   }
                                   if (checkit == 7)
                                   {

                                       try
                                       {
                                           // Field 0 sets probetype and field 1 probetype2. Field
                                           // 2, with CR and LF removed, sets both noprobes and
                                           // noprobes2. A reply with fewer than three fields falls
                                           // back to -1, -1, 0 and 0.
                                           string[] vals = readingval.Text.Replace("#GP:1:", "").Split(',');

                                           globalclass.probetype = Convert.ToInt32(vals[0]);
                                           globalclass.probetype2 = Convert.ToInt32(vals[1]);
                                           globalclass.noprobes = Convert.ToInt32(vals[2].Replace("\r","").Replace("\n",""));
                                           globalclass.noprobes2 = Convert.ToInt32(vals[2].Replace("\r", "").Replace("\n", ""));
                                       }
                                       catch
                                       {
                                           globalclass.noprobes = -1;
                                           globalclass.noprobes2 = -1;
                                           globalclass.probetype = 0;
                                           globalclass.probetype2 = 0;
                                       }

                                       return true;
                                   }
                                   else if (checkit == 100)
                                   {


                                       // Recovery after this #GP wait ends at 100; success
                                       // restarts from #VR.
                                       while (1 == 1)
                                       {
                                           if (serialPort1.IsOpen == false)
                                           {
                                               serialPort1.Open();
                                           }

                                           serialPort1.WriteLine("#AK" + System.Environment.NewLine);

                                           retryval = 0;
                                           readingval.Text = "";
                                           checktimer.Interval = 500;
                                           checktimer.Enabled = true;
                                           while (checkit < 101)
                                           {
                                               Application.DoEvents();
                                           }
                                           checktimer.Enabled = false;

                                           if (checkit == 101)
                                           {
                                               break;
                                           }
                                           else
                                           {
                                               if (counties >= 3)
                                               {
                                                   counties = 0;
                                                   return false;
                                               }

                                               counties += 1;

                                               checkit = 100;
                                           }

                                       }

                                       continue;
                                   }

                                   // Any other #GP outcome leaves probetype2 as it was and stores
                                   // -1, -1 and 0.
                                   globalclass.noprobes = -1;
                                   globalclass.noprobes2 = -1;
                                   globalclass.probetype = 0;

                                   return true;

                               }
                               else
                               {
                                   // Types without a probe query return once the network list is
                                   // stored.
                                   return true;
                               }
                            }
                            else if (checkit == 100)
                            {
                               

                                // Recovery after the #SR wait ends at 100. On success the scan
                                // restarts from #VR; an #SR outcome other than 5 or 100 returns
                                // false in the else below.
                                while (1 == 1)
                                {
                                    if (serialPort1.IsOpen == false)
                                    {
                                        serialPort1.Open();
                                    }

                                    serialPort1.WriteLine("#AK" + System.Environment.NewLine);

                                    retryval = 0;
                                    readingval.Text = "";
                                    checktimer.Interval = 500;
                                    checktimer.Enabled = true;
                                    while (checkit < 101)
                                    {
                                        Application.DoEvents();
                                    }
                                    checktimer.Enabled = false;
                                    

                                    if (checkit == 101)
                                    {
                                        break;
                                    }
                                    else
                                    {
                                        if (counties >= 3)
                                        {
                                            counties = 0;
                                            return false;
                                        }

                                        counties += 1;

                                        checkit = 100;
                                    }

                                }

                                continue;
                            }
                            else
                                return false;

                        }
                        else if (checkit == 100)
                        {
                        

                            // Recovery after the #MR wait ends at 100. On success the scan
                            // restarts from #VR; an #MR outcome other than 3 or 100 returns false
                            // in the else below.
                            while (1 == 1)
                            {
                                if (serialPort1.IsOpen == false)
                                {
                                    serialPort1.Open();
                                }

                                serialPort1.WriteLine("#AK" + System.Environment.NewLine);

                                retryval = 0;
                                readingval.Text = "";
                                checktimer.Interval = 500;
                                checktimer.Enabled = true;
                                while (checkit < 101)
                                {
                                    Application.DoEvents();
                                }
                                checktimer.Enabled = false;
                              

                                if (checkit == 101)
                                {
                                    break;
                                }
                                else
                                {
                                    if (counties >= 3)
                                    {
                                        counties = 0;
                                        return false;
                                    }

                                    counties += 1;
                              
                                    checkit = 100;
                                }

                            }

                            continue;
                        }
                        else
                            return false;
                    }
                    else if (checkit == 100)
                    {
             
                        // Recovery after the #VR wait ends at 100. On success #VR is sent again; a
                        // #VR outcome other than 1 or 100 returns false in the else below.
                        while (1 == 1)
                        {
                            if (serialPort1.IsOpen == false)
                            {
                                serialPort1.Open();
                            }

                            serialPort1.WriteLine("#AK" + System.Environment.NewLine);

                            retryval = 0;
                            readingval.Text = "";
                            checktimer.Interval = 500;
                            checktimer.Enabled = true;
                            while (checkit < 101)
                            {
                                Application.DoEvents();
                            }
                            checktimer.Enabled = false;
                            

                            if (checkit == 101)
                            {
                                break;
                            }
                            else
                            {
                                if (counties >= 3)
                                {
                                    counties = 0;
                                    return false;
                                }

                                counties += 1;
                               
                                checkit = 100;
                                
                            }

                        }

                        continue;
                    }
                    else
                        return false;
                }
    
            }
            catch
            {
                // Any exception, such as a short #SR line, a bad version string or a write to a
                // closed port, ends the scan as false.
                return false;
            }

        }


    }
}
