/*
 * Drives a line-based command exchange with a serial device, using a small form whose text box
 * collects replies and whose timer polls them. Each public command method clears readingval, sets
 * whatdoin to choose the reply set, writes a '#'-prefixed command, enables checktimer and pumps
 * Application.DoEvents until checkit passes a threshold. Meanwhile DataReceived posts the incoming
 * text onto the UI thread into readingval, and checktimer_Tick matches it against the expected
 * ':1' and ':2' replies or '#CT' and sets checkit. runPluginTest opens the port, and the later
 * methods write to it without opening it; most failing paths empty and close it. Parsed device
 * details go into static fields of globalclass.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace FieldUpdate
{
    /// <summary>
    /// All command methods share checkit, retryval, whatdoin and readingval, so they have to run
    /// one after another and never from inside another method's DoEvents wait.
    /// </summary>
    public class serialportform : Form
    {

        outerwin m_parent;

        /// <summary>
        /// Result code the wait loops poll: 0 waiting, 1 first reply good, 2 first reply bad or
        /// timed out, 3 and 4 second-stage results, 100 '#CT' seen, 101 and 102 '#AK:1' and '#AK:2'
        /// during recovery, 200 cancel box or form closing, 300 cancelval request.
        /// </summary>
        int checkit = 0;
        /// <summary>
        /// Ticks since the last command was written. Each tick adds one, and the mode's limit (10,
        /// 20 or 1000 ticks) turns a silent device into a failure code, so it is reset before every
        /// write.
        /// </summary>
        int retryval = 0;
        private System.IO.Ports.SerialPort serialPort1;
        /// <summary>
        /// Poll clock for replies, 500 ms except while sendData runs. A wait loop ends only when
        /// this timer's handler, the cancel box or form closing moves checkit past the loop's
        /// threshold.
        /// </summary>
        private System.Windows.Forms.Timer checktimer;
        /// <summary>
        /// Accumulates every received character; the tick handler searches it with Contains and two
        /// methods split it by commas, so stale text in it can match the wrong command.
        /// </summary>
        private System.Windows.Forms.TextBox readingval;
        /// <summary>
        /// Text "1" makes the next checktimer tick end the current wait with code 300 and write "0"
        /// back.
        /// </summary>
        private System.Windows.Forms.TextBox cancelval;
        private System.Windows.Forms.CheckBox cancelit;
        /// <summary>
        /// One-shot 2000 ms timer started by the cancel box to untick it again.
        /// </summary>
        private System.Windows.Forms.Timer resetTimer;
        /// <summary>
        /// Reply set for checktimer_Tick: 1 '#AK'/'#CS', 2 '#VR'/'#MR', 3 '#EF', 4 and 5 '#WF', 6
        /// '#CE', 7 '#DR'.
        /// </summary>
        short whatdoin = 0;
        string lookfor = "";
        private System.ComponentModel.IContainer components = null;
        /// <summary>
        /// Builds the controls first, then stores the owner window passed in.
        /// </summary>
        public serialportform(outerwin form1)
        {
            InitializeComponent();
            m_parent = form1;
        }
        string debug = "";
        
        private void serialportform_Load(object sender, EventArgs e)
        {
            
        }

        /// <summary>
        /// Opens comin through combits.initialiseComm and checks that the device answers '#AK' with
        /// '#AK:1'. On success it returns true with the port left open and its buffers emptied. On
        /// '#AK:2', a timeout, a cancel code, a failed recovery or an exception, it closes the port
        /// and returns false. If initialiseComm does not return 1, only the closing block runs.
        /// </summary>
        public bool runPluginTest(string comin)
        {
            // Cleared first so leftover text from an earlier command cannot satisfy this command's
            // Contains checks.
            readingval.Text = "";
            whatdoin = 1;
            int tryit = 0;
            if (combits.initialiseComm(comin, serialPort1) == 1)
            {
                try
                {
                
                    // Runs again only when a '#CT' recovery has succeeded; every other outcome
                    // leaves through the break at the bottom.
                    while (true)
                    {
                        serialPort1.WriteLine("#AK" + Environment.NewLine);
                        
                        // The tick handler runs on this same UI thread and only inside DoEvents,
                        // so no reply can be classified before these two resets.
                        checkit = 0;
                        retryval = 0;
                        
                        checktimer.Enabled = true;
                        // Pumps the message loop so posted reads and timer ticks run. The loop
                        // exits on 1, 2, 100, 200 or 300.
                        while (checkit < 1)
                        {

                            Application.DoEvents(); //check serial port
                        }
                        checktimer.Enabled = false;
                        if (checkit == 1)
                        {

                            // Drops bytes still queued in the port so they do not reach readingval
                            // as part of the next command's reply.
                            serialPort1.DiscardInBuffer();
                            serialPort1.DiscardOutBuffer();
                            return true;

                        }

                        // Recovery sends '#AK' until the device answers '#AK:1' (101), then
                        // restarts the probe. While checkit is 100 the tick handler applies no
                        // tick limit, so each attempt waits for '#AK:1', '#AK:2' or a cancel or
                        // close code.
                        if (checkit == 100) //in either case, need to reset device to check again
                        {

                            while (true)
                            {

                                // Reopened if something closed it, for example form closing,
                                // before the probe is written.
                                if (!serialPort1.IsOpen)
                                {
                                    serialPort1.Open();
                                }
                                serialPort1.WriteLine("#AK" + Environment.NewLine);
                                
                                retryval = 0;
                                readingval.Text = "";
                                // Puts the tick back to the default 500 ms before waiting.
                                checktimer.Interval = 500;
                                
                                checktimer.Enabled = true;

                                // Ends only on 101 or higher: '#AK:1' gives 101, '#AK:2' gives
                                // 102, the cancel box or closing gives 200, and cancelval gives
                                // 300.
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
                                    // tryit counts outcomes other than 101 over the whole call and
                                    // is not reset after a successful recovery. Starting from 0,
                                    // three results of 102 raise it to 3, and the fourth gives up
                                    // with checkit still at 102.
                                    if (tryit >= 3)
                                    {
                                        tryit = 0;
                                        
                                        
                                        break;
                                    }
                                    else
                                    {
                                        tryit++;
                                    }

                                }
                                // Set back to 100 so the tick handler again looks for '#AK'
                                // replies. A cancel code arriving here therefore counts as one
                                // failed attempt, and the probe is sent again.
                                checkit = 100;
                            }

                            // Only a 101 exit restarts the '#AK' probe; a give-up leaves checkit
                            // at 102 or a cancel code and falls through to the port close.
                            if (checkit == 101)
                            {
                                continue; //user is reset, restart AT check
                            }
                        }
                        // Reached after '#AK:2', the ten-tick timeout, a cancel code or a failed
                        // recovery.
                        break;
                    }

                }
                catch
                {
                }

                                    
            }

            // Common failure exit. Once the port is emptied and closed, the other methods cannot
            // write until runPluginTest has opened it again. Errors from a port in a bad state are
            // ignored.
            try
            {
                if (serialPort1.IsOpen)
                {
                    serialPort1.DiscardOutBuffer();
                    serialPort1.DiscardInBuffer();
                    serialPort1.Close();
                }
            }
            catch
            {
            }
            
            return false;
        }
        
        /// <summary>
        /// Reads the device's version line with '#VR', stores its fields in globalclass and maps
        /// its fourth field to a sensor type through config.txt. It then reads '#MR' and stores
        /// what follows '#MR:1:' as sensormac. Unlike the other command methods it never closes the
        /// port. It shows a message box when the first reply is bad or its recovery fails, and
        /// returns false on any exception, including a reply with fewer than five comma fields.
        /// </summary>
        public bool runNetworkScan()
        {
            readingval.Text = "";
            whatdoin = 2;
            int tryit = 0;
            try
            {
                while (true)
                {

                    // Written without opening the port; on a closed port WriteLine throws and the
                    // catch returns false.
                    serialPort1.WriteLine("#VR" + Environment.NewLine);
                    
                    checkit = 0;
                    retryval = 0;

                    // This timer is not switched off after the wait, so it keeps ticking into the
                    // '#MR' stage.
                    checktimer.Enabled = true;
                    while (checkit < 1)
                    {

                        Application.DoEvents(); //check serial port
                    }

                    if (checkit == 1)
                    {
                        
                        // Traced with the sample reply shown further down: field 0
                        // '#VR:1:HV2010.00' gives sensorhv '2010.00', field 1 'FV2010.02' goes
                        // through the digit filter, field 3 'IN621v3' becomes sensortypeval, and
                        // field 4 'TB1898*1' adds ' / 1898*1' to sensorsys.
                        string[] splitString = readingval.Text.Split(new char[] { ',' });
                        
                        globalclass.sensorfv = splitString[1].Trim();
                        globalclass.sensorhv = splitString[0].Trim().Replace("#VR:1:HV", "");
                        // Field 2 with each '*' turned into ' / ', followed by ' / ' and field 4
                        // without 'TB'.
                        globalclass.sensorsys = splitString[2].ToString().Replace("*", " / ") + " / " + splitString[4].ToString().Replace("TB", "");
                        string tempsf = "";
                        // Keeps digits and dots. Any other character makes Convert.ToByte throw
                        // and is skipped by the empty catch. When doingfinal is false, the
                        // character just before the first kept digit is kept too, so 'FV2010.02'
                        // becomes 'V2010.02', or '2010.02' when doingfinal is true.
                        for (int j = 0; j < globalclass.sensorfv.Length; j++)
                        {
                            if (globalclass.sensorfv.Substring(j, 1) == ".")
                            {
                                tempsf += ".";
                            }
                            else
                            {
                                try
                                {
                                    byte cc = Convert.ToByte(globalclass.sensorfv.Substring(j, 1));
                                    if (tempsf == "")
                                    {
                                        if (globalclass.doingfinal == false)
                                        {
                                            tempsf = globalclass.sensorfv.Substring(j - 1, 1).ToString();
                                        }
                                    }
                                    tempsf += cc.ToString();

                                }
                                catch
                                {

                                }
                            }
                        }
                        globalclass.sensorfv = tempsf;

                        //check what sensor it is here
                        string folderName = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
                        // config.txt is looked for in a folder named by Config.softwarename inside
                        // the user's Personal (Documents) folder.
                        string folderName2 = System.IO.Path.Combine(folderName, Config.softwarename);
                        
                        // Cleared so a type from an earlier scan cannot survive a scan that finds
                        // no match.
                        globalclass.sensortype = "";

                        if (System.IO.File.Exists(folderName2 + "\\config.txt"))
                        {
                            System.IO.TextReader tr = new System.IO.StreamReader(folderName2 + "\\config.txt");

                            string line = "";

                            // Non-blank lines are split by commas. The first line whose field 4
                            // occurs in the reply's field 3 supplies field 1 as the sensor type. A
                            // line with fewer than five fields throws, and the outer catch returns
                            // false.
                            while ((line = tr.ReadLine()) != null)
                            {
                                if (line.Trim() != "")
                                {
                                    string[] splitString2 = line.Split(new char[] { ',' });

                                    if (splitString[3].Contains(splitString2[4]))
                                    {
                                        globalclass.sensortype = splitString2[1];
                                        break;
                                    }
                                }
                            }
                            tr.Close();
                            tr.Dispose();

                        }
                        // With no file or no matching line, the type falls back to 'WiFi Device'.
                        if (globalclass.sensortype == "")
                        {
                            //select wifi
                            globalclass.sensortype = "WiFi Device";
                            
                        }

                        //#VR:1:HV2010.00,FV2010.02,16:17:41 May 9 2018*1.5n (2.8.2)*Oct 18 2018 20:07:45,IN621v3,TB1898*1,MMCL,LRX,,THSL621v2,HCM04A

                        
                        globalclass.sensortypeval = splitString[3]; //just set at this point


                        // Cleared so the '#MR' reply is all the buffer holds when the MAC is cut
                        // out of it.
                        readingval.Text = "";
                        serialPort1.WriteLine("#MR" + Environment.NewLine);
                        // Only retryval is reset. checkit stays at 1, which sends the tick handler
                        // into its '#MR' branch; that branch ends at 3 or higher.
                        retryval = 0;
                        checktimer.Enabled = true;

                        // Exits on 3 ('#MR:1'), 4 ('#MR:2' or the ten-tick timeout), 100 ('#CT'),
                        // 200 or 300.
                        while (checkit < 3)
                        {
                            Application.DoEvents(); //check serial port
                        }
                        checktimer.Enabled = false;
                        if (checkit == 3)
                        {
                            // Whatever remains after removing '#MR:1:' and trimming is stored,
                            // with no format check.
                            globalclass.sensormac = readingval.Text.Replace("#MR:1:", "").Trim(); //grab the mac address
                            readingval.Text = "";
                            return true;
                        }

                        // Same '#AK' recovery, but a success restarts the whole scan from '#VR',
                        // and the fourth failed attempt returns false without a message.
                        if (checkit == 100)
                        {
                            while (true)
                            {

                                if (!serialPort1.IsOpen)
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
                                    Application.DoEvents();

                                }

                                checktimer.Enabled = false;

                                if (checkit == 101)
                                {
                                    break;
                                }
                                else
                                {
                                    if (tryit >= 3)
                                    {
                                        tryit = 0;


                                        return false;
                                    }
                                    else
                                    {
                                        tryit++;
                                    }

                                }

                                checkit = 100;
                            }
                            continue;
                        }


                        // '#MR:2', the timeout or a cancel code after a good '#VR' reply; there is
                        // no message and the port stays open.
                        return false;
                    }
                    // '#CT' in answer to '#VR'. The recovery is the same, but giving up shows the
                    // last code and buffer text in a message box.
                    if (checkit == 100)
                    {
                        while (true)
                        {

                            if (!serialPort1.IsOpen)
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
                                Application.DoEvents();

                            }

                            checktimer.Enabled = false;

                            if (checkit == 101)
                            {
                                break;
                            }
                            else
                            {
                                if (tryit >= 3)
                                {
                                    tryit = 0;
                                    MessageBox.Show("sensor reset, not responding to ACK, errorcode: " + checkit + ", desc: " + readingval.Text);
                                    
                                    
                                    return false;
                                }
                                else
                                {
                                    tryit++;
                                }

                            }

                            checkit = 100;
                        }
                        continue;
                    }
                    // Reached with 2 ('#VR:2' or the 20-tick timeout, about 10 s), 200 or 300.
                    MessageBox.Show("errorcode: " + checkit + ", desc: " + readingval.Text);
                    
                    
                    return false;

                }

            }
            catch
            {
                
                
                // Port, parsing and file-reading errors all end here, and the port is left as it
                // was.
                return false;
            }
        }

        /// <summary>
        /// Sends the flash-erase command and waits for '#EF:1' (whatdoin 3). It uses the same
        /// success, '#CT' recovery and close-on-failure flow as runPluginTest and writes without
        /// opening the port. A true result leaves the port open with both buffers emptied.
        /// </summary>
        public bool eraseFlash()
        {
            readingval.Text = "";
            whatdoin = 3;
            int tryit = 0;
            try
            {
                while (true)
                {
                    //Declare intention to update by sending write flash command = erase - array read = verify
                    serialPort1.WriteLine("#EF=65626F6F74" + Environment.NewLine);
                    
                    checkit = 0;
                    retryval = 0;
                    
                    checktimer.Enabled = true;
                    // Exits on '#EF:1' (1), '#EF:2' or the ten-tick timeout (2), '#CT' (100), or a
                    // cancel code.
                    while (checkit < 1)
                    {

                        Application.DoEvents(); //check serial port
                    }
                    checktimer.Enabled = false;
                    if (checkit == 1)
                    {
                        
                        serialPort1.DiscardInBuffer();
                        serialPort1.DiscardOutBuffer();
                        return true;
                    }

                    // '#AK' recovery as in runPluginTest; a 101 exit resends the erase command,
                    // and tryit keeps counting across repeated recoveries.
                    if (checkit == 100) //in either case, need to reset device to check again
                    {

                        while (true)
                        {

                            if (!serialPort1.IsOpen)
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
                                Application.DoEvents();
                            }

                            checktimer.Enabled = false;

                            if (checkit == 101)
                            {
                                break;
                            }
                            else
                            {
                                if (tryit >= 3)
                                {
                                    tryit = 0;
                                    
                                    
                                    break;
                                }
                                else
                                {
                                    tryit++;
                                }

                            }
                            checkit = 100;

                        }

                        if (checkit == 101)
                        {
                            continue; //user is reset, restart AT check
                        }
                    }
                    // '#EF:2', the timeout, a cancel code or a failed recovery ends here, and the
                    // port is then closed.
                    break;
                }

            }
            catch
            {


            }
            try
            {
                if (serialPort1.IsOpen)
                {
                    serialPort1.DiscardOutBuffer();
                    serialPort1.DiscardInBuffer();
                    serialPort1.Close();
                }
            }
            catch
            { 
            }
            return false;
        }

        /// <summary>
        /// Writes the whole array as one '#WF' line: address '000000', then '10' (16 in hex), then
        /// the bytes as uppercase hex with no separators. For example, bytes 0x01 and 0xAB give
        /// '#WF=000000,10,01AB'. It needs '#WF:1' (whatdoin 4) and closes the port on failure.
        /// </summary>
        public bool sendHeader(byte[] data)
        {
            readingval.Text = "";
            whatdoin = 4;
            int tryit = 0;
            // BitConverter.ToString produces '01-AB'; removing the dashes leaves the
            // two-digit-per-byte form the command line carries.
            string tempdata = BitConverter.ToString(data).Replace("-", "");
            // Always 16, whatever data.Length is; sendData's packet addresses also start at 16.
            string tempaddr = (16).ToString("X"); //skip the write flash cmd line section
            //send the comm data first in hex string form
            try
            {
                while (true)
                {
                    serialPort1.WriteLine("#WF=000000," + tempaddr + "," + tempdata + Environment.NewLine);

                    checkit = 0;
                    retryval = 0;
                    checktimer.Enabled = true;
                    while (checkit < 1)
                    {

                        Application.DoEvents(); //check serial port
                    }
                    checktimer.Enabled = false;
                    if (checkit == 1)
                    {
                        serialPort1.DiscardInBuffer();
                        serialPort1.DiscardOutBuffer();
                        return true;

                    }
                    // '#AK' recovery as in runPluginTest; a 101 exit rewrites the same header
                    // line.
                    if (checkit == 100) //in either case, need to reset device to check again
                    {

                        while (true)
                        {

                            if (!serialPort1.IsOpen)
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
                                Application.DoEvents();

                            }

                            checktimer.Enabled = false;

                            if (checkit == 101)
                            {
                                break;
                            }
                            else
                            {
                                if (tryit >= 3)
                                {
                                    tryit = 0;
                                    
                                    
                                    break;
                                }
                                else
                                {
                                    tryit++;
                                }

                            }

                            checkit = 100;
                        }

                        if (checkit == 101)
                        {
                            continue; //user is reset, restart AT check
                        }

                    }
                    break;

                }
            }
            catch
            {
            }
            try
            {
                if (serialPort1.IsOpen)
                {
                    serialPort1.DiscardOutBuffer();
                    serialPort1.DiscardInBuffer();
                    serialPort1.Close();
                }
            }
            catch
            { 
            }
            return false;
        }

        /// <summary>
        /// Sends data in 32-byte '#WF' packets. Each packet must be answered with '#WF:1' before
        /// the next is sent, and frm.updateProgress is called once per acknowledged packet. Packet
        /// i goes to address 16 + 32*i as eight hex digits, with '20' (32 in hex) in the second
        /// field. A non-final packet of all 0xFF bytes ends the call early with true. '#WF:2', the
        /// tick limit, a cancel code or a write error stops the transfer, closes the port and
        /// returns false; this method has no '#CT' recovery.
        /// </summary>
        public bool sendData(byte[] data, int datalength,FirmUpdate frm)
        {
            readingval.Text = "";
            whatdoin = 5;
            // At 5 ms per tick, mode 5's limit of 1000 ticks is nominally about 5 s per packet;
            // the coarse resolution of a Windows Forms timer makes the real wait longer.
            checktimer.Interval = 5;
            // Example: datalength 100 gives 3.125, floor 3 and remainder 4, so 4 packets with 4
            // bytes in the last. datalength 96 gives exactly 3, remainder 0 becomes 32, and there
            // are 3 full packets. datalength 0 sends nothing and returns true.
            double numpacks = (Convert.ToDouble(datalength) / (double)32);
            int intnump = Convert.ToInt32(Math.Floor(numpacks));
            int remainderchars = datalength - (intnump * 32);
            if ((numpacks) > Convert.ToDouble(intnump))
                intnump++;
            if (remainderchars == 0)
                remainderchars = 32;
            bool failed = false;
            //send the comm data first
            for (int i = 0; i < intnump; i++)
            {
                string tempdata = "";
                string tempaddr = "0";
                string tempaddr2 = "32";
                // data must hold at least datalength bytes. These slices sit outside the try, so a
                // short array throws out of sendData.
                if (i < intnump - 1)
                {
                    tempdata = BitConverter.ToString(data, i * 32, 32).Replace("-", "");
                    tempaddr = (16 + (i * 32)).ToString("X"); //skip the write flash cmd line section
                    tempaddr2 = (32).ToString("X");
                    // Sixty-four 'F' characters mean all 32 bytes are 0xFF. Only non-final packets
                    // are tested; the early return skips the remaining data, leaves the port open
                    // and restores the 500 ms tick.
                    if (tempdata == "FFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFFF")
                    {
                        checktimer.Interval = 500;
                        //meaning weve hit the bootcode, dont erase it
                        return true;
                    }
                }
                else
                {
                    // The final packet is padded with 'FF' pairs up to 64 hex digits. Example: 4
                    // bytes '01020304' get 28 'FF' pairs appended.
                    tempdata = BitConverter.ToString(data, i * 32, remainderchars).Replace("-", "");
                    while (true)
                    {
                        if (tempdata.Length >= 64)
                        {
                            break;
                        }
                        else
                        {
                            tempdata += "FF";
                        }
                    }

                    // Example: i = 3 gives 16 + 96 = 112, hex '70', padded below to '00000070'.
                    tempaddr = (16 + (i * 32)).ToString("X"); //skip the write flash cmd line section
                    tempaddr2 = (32).ToString("X");
                }
                //flesh out temp addr 8 wide
                while (true)
                {
                    // Left-pads the hex address with zeros to eight characters; sendHeader sends a
                    // six-character address instead.
                    if (tempaddr.Length >= 8)
                    {
                        break;
                    }
                    else
                    {
                        tempaddr = "0" + tempaddr;
                    }
                }
                try
                {
                    // readingval is cleared after each acknowledged packet, so this packet's
                    // Contains tests see only its own reply.
                    serialPort1.WriteLine("#WF=" + tempaddr + "," + tempaddr2 + "," + tempdata + Environment.NewLine);

                    checkit = 0;
                    retryval = 0;
                    checktimer.Enabled = true;
                    while (checkit < 1)
                    {

                        Application.DoEvents(); //check serial port
                    }
                    checktimer.Enabled = false;
                    if (checkit == 1)
                    {
                        frm.updateProgress();
                        checkit = 0;
                        readingval.Text = "";
                    }
                    else
                    {
                        // '#WF:2', the 1000-tick limit or a cancel code stops the transfer at this
                        // packet.
                        failed = true;
                        break;
                    }


                }
                catch
                {
                    failed = true;
                    break;
                }
            }
            if (!failed)
            {
                // The tick interval is restored on every exit so later commands poll at 500 ms
                // again.
                checktimer.Interval = 500;
                return true;
            }
            try
            {
                if (serialPort1.IsOpen)
                {
                    serialPort1.DiscardOutBuffer();
                    serialPort1.DiscardInBuffer();
                    serialPort1.Close();
                }
            }
            catch
            { 
            
            }
            checktimer.Interval = 500;
            return false;

        }

        /// <summary>
        /// Sends '#DR=88FF' with whatdoin 7. On '#DR:1' it parses field 3 of the comma-split reply
        /// as a hex byte into globalclass.sensorNonVolVer. '#DR:2', a reply containing '00:2' and
        /// the ten-tick timeout all return true with 0xFF stored instead. A '#CT' reply leads to an
        /// '#AK' retry loop; a cancel code or an exception ends in the port close and false.
        /// </summary>
        public bool getNonVolVersion()
        {
            readingval.Text = "";
            whatdoin = 7;
            int tryit = 0;
            try
            {
                
                while (true)
                {
                    serialPort1.WriteLine("#DR=88FF" + Environment.NewLine);
                    checkit = 0;
                    retryval = 0;
                    checktimer.Enabled = true;
                    while (checkit < 1)
                    {

                        Application.DoEvents(); //check serial port
                    }
                    checktimer.Enabled = false;
                    if (checkit == 1) //instead of just checking that it just resets and throws an error i want it to check that it resets.
                    {
                        string[] splitString = readingval.Text.Split(new char[] { ',' });
                        // Example: a field of '1F' gives 31. Fewer than four fields, or text that
                        // is not a single hex byte, throws and ends in the catch with false.
                        globalclass.sensorNonVolVer = Byte.Parse(splitString[3], System.Globalization.NumberStyles.HexNumber);
                        
                        //this only works with boot code. if we go to another chip messes everything up
                        //need to distinguish. read $B1A8 on TMS (protect bit nonvol memory) if = 88, then its $88.
                        //if protect bit is reset, writing to $88 can mess things up, so return a value of 0xFF
                                                
                        serialPort1.DiscardInBuffer();
                        serialPort1.DiscardOutBuffer();
                        return true;    
                    }
                    // Code 2 (the '#DR:2' reply or the timeout) and code 3 (the '00:2' reply)
                    // store 0xFF and still count as success.
                    if (checkit == 2 || checkit == 3)
                    {
                        globalclass.sensorNonVolVer = 0xFF;
                        
                        serialPort1.DiscardInBuffer();
                        serialPort1.DiscardOutBuffer();
                        return true; //just move on, most times it resets fine (but not always) and the receive is unanticipated, not clear why but i think this is better anyway
                    }
                    // Same '#AK' retry loop as the other methods; a 101 exit resends '#DR=88FF'.
                    if (checkit == 100)//timeout occured need to retry
                    {

                        while (true)
                        {

                            if (!serialPort1.IsOpen)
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
                                Application.DoEvents();

                            }

                            checktimer.Enabled = false;

                            if (checkit == 101)
                            {
                                break;
                            }
                            else
                            {
                                if (tryit >= 3)
                                {
                                    tryit = 0;
                                    break;
                                }
                                else
                                {
                                    tryit++;
                                }

                            }
                            checkit = 100;


                        }

                        if (checkit == 101)
                        {
                            continue;
                        }
                    }
                    //need to shut down communications here.
                    break;
                    
                }
            }
            catch
            {
            }
            try
            {
                if (serialPort1.IsOpen)
                {
                    serialPort1.DiscardOutBuffer();
                    serialPort1.DiscardInBuffer();
                    serialPort1.Close();
                }
            }
            catch
            { 
            }
            return false;
        }

        //use this always on old sensor
        public bool restartSensor(bool factoryReset)
        {
            // Writes '#RS', or the '#CE=' command when factoryReset is true, waits 500 ms and
            // closes the port without reading any reply. It returns false only if the write
            // throws, and it does not change whatdoin or start the timer.
            readingval.Text = "";
            //no checking, just send the cmd and restart
            try
            {
                string tempcmd;
                if (factoryReset)
                {
                    tempcmd = "#CE=4552415345";
                    
                }
                else
                {
                    tempcmd = "#RS";
                }
                serialPort1.WriteLine(tempcmd + Environment.NewLine); //should return #RS:1 if it got reset properly
                
                checkit = 0;
                retryval = 0;
                
                // Thread.Sleep blocks the UI thread, so no posted reads or timer ticks are
                // processed during the pause.
                System.Threading.Thread.Sleep(500);
                try
                {
                    if (serialPort1.IsOpen)
                    {
                        serialPort1.DiscardOutBuffer();
                        serialPort1.DiscardInBuffer();
                        serialPort1.Close();
                    }
                }
                catch { }
            }
            catch {
                // A failed write still tries to close the port before returning false.
                try
                {
                    if (serialPort1.IsOpen)
                    {
                        serialPort1.DiscardOutBuffer();
                        serialPort1.DiscardInBuffer();
                        serialPort1.Close();
                    }
                }
                catch { }
                return false;
            }
            return true;
        }
        
        /// <summary>
        /// Classifies the accumulated reply text once per tick for the current whatdoin mode. Each
        /// mode adds one to retryval and tests its success text before its failure text, so a
        /// buffer holding both counts as success; it then tests '#CT' where the mode does, and
        /// after the mode's tick limit it sets a failure code without reading the text. Modes 1 to
        /// 4 also have a branch for checkit 100 that only watches for '#AK:1' or '#AK:2' and has no
        /// limit.
        /// </summary>
        private void checktimer_Tick(object sender, EventArgs e)
        {
            // Checked before any mode; 300 is above every wait threshold in this form, so it ends
            // whichever wait is running.
            if (cancelval.Text == "1")
            {
                checkit = 300;
                cancelval.Text = "0";
                return;
            }
            if (whatdoin == 1)
            {
                // Ten-tick limit: retryval reaches 10 on the tenth tick, about 5 s at 500 ms, and
                // that tick sets 2.
                retryval++;
                // Recovery branch: only an '#AK' reply advances it, and the buffer is cleared on a
                // match so the next probe starts empty.
                if (checkit == 100)
                {
                    if (readingval.Text.Contains("#AK:1"))
                    {
                        checkit = 101;
                        readingval.Text = null;
                    }
                    else
                    {
                        if (readingval.Text.Contains("#AK:2"))
                        {
                            checkit = 102;
                            readingval.Text = null;
                        }
                    }
                }
                else
                {
                    if (checkit < 1)
                    {
                        if (retryval < 10)
                        {
                            if (readingval.Text.Contains("#AK:1"))
                            {
                                checkit = 1;
                            }
                            else
                            {
                                if (readingval.Text.Contains("#AK:2"))
                                {
                                    checkit = 2;
                                }
                                else
                                {

                                    if (readingval.Text.Contains("#CT"))
                                    {
                                        checkit = 100;
                                    }
                                }
                            }
                        }
                        else
                        {
                            checkit = 2;
                        }
                    }
                    else
                    {
                        // Second stage, entered while checkit holds 1 or 2. '#CS:1' and the
                        // timeout both set 3, '#CS:2' sets 4, and '#CT' sets 100.
                        if (checkit < 3)
                        {
                            if (retryval < 10)
                            {
                                if (readingval.Text.Contains("#CS:1"))
                                {
                                    checkit = 3;
                                }
                                else
                                {
                                    if (readingval.Text.Contains("#CS:2"))
                                    {
                                        checkit = 4;
                                    }
                                    else
                                    {

                                        if (readingval.Text.Contains("#CT"))
                                        {
                                            checkit = 100;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                checkit = 3;
                            }
                        }
                    }
                }
            }
            if (whatdoin == 2)
            {
                retryval++;

                if (checkit == 100)
                {
                    if (readingval.Text.Contains("#AK:1"))
                    {
                        checkit = 101;
                        readingval.Text = null;
                    }
                    else
                    {
                        if (readingval.Text.Contains("#AK:2"))
                        {
                            checkit = 102;
                            readingval.Text = null;
                        }
                    }
                }
                else
                {
                    if (checkit < 1)
                    {
                        // A 20-tick limit, about 10 s at 500 ms, for the '#VR' reply.
                        if (retryval < 20) //changed because it kepts dropping the MAC on the read ethernet returns. also trying checkit = value instead of checkit++
                        {
                            if (readingval.Text.Contains("#VR:1"))
                            {
                                checkit = 1;
                            }
                            else
                            {
                                if (readingval.Text.Contains("#VR:2"))
                                {
                                    checkit = 2;
                                }
                                else
                                {

                                    if (readingval.Text.Contains("#CT"))
                                    {
                                        checkit = 100;
                                    }
                                }
                            }
                        }
                        else
                        {
                            checkit = 2;
                        }
                    }
                    else
                    {
                        // '#MR' stage, reached while checkit is 1 or 2; here the timeout sets 4,
                        // the same value as '#MR:2'.
                        if (checkit < 3)
                        {
                            if (retryval < 10)
                            {
                                if (readingval.Text.Contains("#MR:1"))
                                {
                                    checkit = 3;
                                }
                                else
                                {
                                    if (readingval.Text.Contains("#MR:2"))
                                    {
                                        checkit = 4;
                                    }
                                    else
                                    {

                                        if (readingval.Text.Contains("#CT"))
                                        {
                                            checkit = 100;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                checkit = 4;
                            }
                        }
                    }
                }
            }
            // Erase mode: '#EF:1' gives 1, '#EF:2' or the ten-tick limit gives 2, '#CT' gives 100,
            // with the same '#AK' branch as modes 1 and 2.
            if (whatdoin == 3)
            {
                retryval++;

                if (checkit == 100)
                {
                    if (readingval.Text.Contains("#AK:1"))
                    {
                        checkit = 101;
                        readingval.Text = null;
                    }
                    else
                    {
                        if (readingval.Text.Contains("#AK:2"))
                        {
                            checkit = 102;
                            readingval.Text = null;
                        }
                    }
                }
                else
                {
                    if (checkit < 1)
                    {
                        if (retryval < 10)
                        {
                            if (readingval.Text.Contains("#EF:1"))
                            {
                                checkit = 1;
                            }
                            else
                            {
                                if (readingval.Text.Contains("#EF:2"))
                                {
                                    checkit = 2;
                                }
                                else
                                {

                                    if (readingval.Text.Contains("#CT"))
                                    {
                                        checkit = 100;
                                    }
                                }
                            }
                        }
                        else
                        {
                            checkit = 2;
                        }
                    }
                }
            }

            // Header mode: the same pattern with '#WF' replies.
            if (whatdoin == 4)
            {
                retryval++;
                if (checkit == 100)
                {
                    if (readingval.Text.Contains("#AK:1"))
                    {
                        checkit = 101;
                        readingval.Text = null;
                    }
                    else
                    {
                        if (readingval.Text.Contains("#AK:2"))
                        {
                            checkit = 102;
                            readingval.Text = null;
                        }
                    }
                }
                else
                {
                    if (checkit < 1)
                    {
                        if (retryval < 10)
                        {
                            if (readingval.Text.Contains("#WF:1"))
                            {
                                checkit = 1;
                            }
                            else
                            {
                                if (readingval.Text.Contains("#WF:2"))
                                {
                                    checkit = 2;
                                }
                                else
                                {

                                    if (readingval.Text.Contains("#CT"))
                                    {
                                        checkit = 100;
                                    }
                                }
                            }
                        }
                        else
                        {
                            checkit = 2;
                        }
                    }
                }
            }
            // Packet mode has no '#CT' test and no recovery branch; only '#WF:1', '#WF:2' or 1000
            // ticks end a packet wait.
            if (whatdoin == 5)
            {
                retryval++;

                if (checkit < 1)
                {
                    if (retryval < 1000)
                    {
                        if (readingval.Text.Contains("#WF:1"))//this is the packet loop, we might want to respond to the ack this.
                        {
                            checkit = 1;
                        }
                        else
                        {
                            if (readingval.Text.Contains("#WF:2"))
                            {
                                checkit = 2;
                            }
                       
                        }
                    }
                    else
                    {
                        checkit = 2;
                    }
                }
            }

            // '#CE:1' gives 1, '#CE:2' or the ten-tick limit gives 2; there is no '#CT' test.
            if (whatdoin == 6)
            {
                retryval++; //check for reset

                if (checkit < 1)
                {
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#CE:1"))
                        {
                            checkit = 1;
                        }
                        else
                        {
                            if (readingval.Text.Contains("#CE:2"))
                            {
                                checkit = 2;
                            }

                        }
                    }
                    else
                    {
                        checkit = 2;
                    }
                }
            }
            // '#DR:1' gives 1, '#DR:2' or the limit gives 2, '00:2' gives 3 and '#CT' gives 100;
            // mode 7 has no branch that watches for '#AK' replies.
            if (whatdoin == 7)
            {
                retryval++; //check for reset

                if (checkit < 1)
                {
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#DR:1"))
                        {
                            checkit = 1;
                        }
                        else
                        {
                            if (readingval.Text.Contains("#DR:2"))
                            {
                                checkit = 2;
                            }
                            else
                            {
                                if (readingval.Text.Contains("00:2")) //old sensor ack 00 resp without options
                                {
                                    checkit = 3;
                                }
                                else
                                {
                                    if (readingval.Text.Contains("#CT"))
                                    {
                                        checkit = 100;
                                    }
                                }
                            }

                        }
                    }
                    else
                    {
                        checkit = 2;
                    }
                }
            }
        }

        /// <summary>
        /// SerialPort raises this on a worker thread, so the read is posted to the UI thread with
        /// BeginInvoke instead of touching readingval here. Exceptions, such as the text box having
        /// no window handle yet, are swallowed, and the bytes stay in the port for a later read.
        /// </summary>
        private void serialPort1_DataReceived(object sender, System.IO.Ports.SerialDataReceivedEventArgs e)
        {

            try
            {
                this.readingval.BeginInvoke(new serialportform.myDelegate(myMethod));
            }
            catch { }
        }

        public delegate void myDelegate();

        /// <summary>
        /// Runs on the UI thread inside the command methods' DoEvents loops. ReadExisting returns
        /// only what has arrived so far, so one reply can come in over several calls; this is why
        /// the tick handler searches the whole accumulated text.
        /// </summary>
        public void myMethod()
        {
            try
            {
                readingval.AppendText(serialPort1.ReadExisting());
            }
            catch { }
        }

        /// <summary>
        /// Sets 200 so any wait loop still pumping DoEvents ends, then empties and closes the port.
        /// </summary>
        private void serialportform_FormClosing(object sender, FormClosingEventArgs e)
        {
            checkit = 200;
            try
            {
                if (serialPort1.IsOpen)
                {
                    serialPort1.DiscardInBuffer();
                    serialPort1.DiscardOutBuffer();
                    serialPort1.Close();
                }
                else
                {
                }
            }
            catch
            { 

            }
            
        }

        /// <summary>
        /// Celsius to Fahrenheit rounded with Math.Round's default to-even rule: 25 gives 77, 36.6
        /// gives 97.88, which rounds to 98, and -17.5 gives 0.5, which rounds to 0.
        /// </summary>
        public static Double ctof(Double c)
        {
            return Math.Round((1.8 * c) + 32);
        }

        /// <summary>
        /// Ticking the box stops the poll timer and sets 200, ending a first-stage wait. Inside an
        /// '#AK' recovery loop the code counts as one failed attempt, and the loop switches the
        /// timer back on.
        /// </summary>
        private void cancelit_CheckedChanged(object sender, EventArgs e)
        {
            if (cancelit.Checked)
            {
                checktimer.Enabled = false;
                checkit = 200;
                resetTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Switches itself off first so it fires once. Unticking the box raises CheckedChanged
        /// again, which does nothing because Checked is now false; checkit returns to 0 about 2 s
        /// after the cancel.
        /// </summary>
        private void resetTimer_Tick(object sender, EventArgs e)
        {
            resetTimer.Enabled = false;
            cancelit.Checked = false;
            checkit = 0;
        }

        /// <summary>
        /// components owns the serial port and both timers, so disposing it releases them.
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
        /// Creates the port and both timers inside components and wires the DataReceived, Tick,
        /// CheckedChanged, FormClosing and Load handlers. checktimer starts disabled at 500 ms and
        /// resetTimer disabled at 2000 ms; no port name or baud rate is set here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.serialPort1 = new System.IO.Ports.SerialPort(this.components);
            this.checktimer = new System.Windows.Forms.Timer(this.components);
            this.readingval = new System.Windows.Forms.TextBox();
            this.cancelval = new System.Windows.Forms.TextBox();
            this.cancelit = new System.Windows.Forms.CheckBox();
            this.resetTimer = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // serialPort1
            // 
            this.serialPort1.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler(this.serialPort1_DataReceived);
            // 
            // checktimer
            // 
            this.checktimer.Interval = 500;
            this.checktimer.Tick += new System.EventHandler(this.checktimer_Tick);
            // 
            // readingval
            // 
            this.readingval.Location = new System.Drawing.Point(12, 12);
            this.readingval.Multiline = true;
            this.readingval.Name = "readingval";
            this.readingval.Size = new System.Drawing.Size(198, 167);
            this.readingval.TabIndex = 7;
            // 
            // cancelval
            // 
            this.cancelval.Location = new System.Drawing.Point(216, 12);
            this.cancelval.Name = "cancelval";
            this.cancelval.Size = new System.Drawing.Size(56, 20);
            this.cancelval.TabIndex = 8;
            // 
            // cancelit
            // 
            this.cancelit.AutoSize = true;
            this.cancelit.Location = new System.Drawing.Point(99, 199);
            this.cancelit.Name = "cancelit";
            this.cancelit.Size = new System.Drawing.Size(123, 17);
            this.cancelit.TabIndex = 9;
            this.cancelit.Text = "Cancel Current Task";
            this.cancelit.UseVisualStyleBackColor = true;
            this.cancelit.CheckedChanged += new System.EventHandler(this.cancelit_CheckedChanged);
            // 
            // resetTimer
            // 
            this.resetTimer.Interval = 2000;
            this.resetTimer.Tick += new System.EventHandler(this.resetTimer_Tick);
            // 
            // serialportform
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 241);
            this.ControlBox = false;
            this.Controls.Add(this.cancelit);
            this.Controls.Add(this.cancelval);
            this.Controls.Add(this.readingval);
            this.Name = "serialportform";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "serialportform";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.serialportform_FormClosing);
            this.Load += new System.EventHandler(this.serialportform_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }
}
