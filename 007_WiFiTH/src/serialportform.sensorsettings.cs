/*
 * Reads a sensor's stored settings over serialPort1 in one blocking call and copies them into
 * globalclass fields. Each step sends a command line, then spins on Application.DoEvents until the
 * shared checkit value reaches the mark for that request, and then takes the reply from
 * readingval.Text. The #SG reply is parsed for every sensor type. Which further requests follow
 * (#MR, #AG=1, #AG=2, #GM) depends on globalclass.sensortype and sensorfv. A timeout leads to an
 * #AK exchange and, once that is answered, to a restart from #SG. Exceptions and exhausted retries
 * give false.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;
using System.Globalization;
namespace WiFi_TH
{
    public partial class serialportform : Form
    {
        /// <summary>
        /// Returns true once the #SG reply and the follow-up replies needed for the current
        /// sensortype have been read into globalclass. Returns false on any exception, on a wait
        /// that ends with an unexpected checkit value, or after too many unanswered #AK requests.
        /// The caller is blocked until then, but the form keeps pumping messages through
        /// Application.DoEvents inside each wait, so other events run meanwhile.
        /// </summary>
        public bool getSensorSettings()
        {
            // Each reply is read back from readingval.Text after its wait, so the box is emptied
            // before the first request.
            readingval.Text = "";
            whatdoin = 4;
            // tryserial counts unanswered #AK requests for the whole call. It is not reset when an
            // #AK is answered or when the sequence restarts at retrying, only when the method
            // gives up, so all recovery blocks share one budget.
            int tryserial;
            tryserial = 0;
            try
            {
               // Every recovery block jumps back here after an answered #AK, so the sequence
               // starts again from #SG and all globalclass fields are parsed afresh. readingval is
               // not emptied again before #SG on this path; the marker search in the reply parsing
               // drops whatever precedes the #SG reply.
               retrying:
                {
                    // request sensor settings
                    serialPort1.WriteLine("#SG" + System.Environment.NewLine);
                    // Each request sets checkit just below the value that marks its reply: 0 here,
                    // with 1 as the reply. Nothing in the wait loop changes checkit, so the loop
                    // can end only when a handler run by Application.DoEvents raises it. A value
                    // of 100 is handled as no reply throughout.
                    checkit = 0;
                    retryval = 0;
                    checktimer.Enabled = true;
                    while (checkit < 1)
                    {
                        // wait for reply
                        Application.DoEvents();
                    }
                    checktimer.Enabled = false;
                    // A value of 1 means the #SG reply arrived. A value of 100 leads to the
                    // recovery block further down, and any other value ends the call with false.
                    if (checkit == 1)
                    { // got reply
                        // Cutting at "#SG:1" drops anything received before the reply, and Replace
                        // removes the "#SG:1:" prefix, so "..#SG:1:Room,60,1" becomes "Room,60,1".
                        // If the marker is missing, IndexOf gives -1, Substring throws, and the
                        // outer catch returns false.
                        readingval.Text = readingval.Text.Substring(readingval.Text.IndexOf("#SG:1")).Replace("#SG:1:", "").Trim(); // read reply
                        string[] mydata;
                        mydata = readingval.Text.Split(',');

                        // Field positions in the comma list are: 0 sensorname, 1 sampleperiod, 2
                        // nosamples, 3 and 4 tempmax and tempmin, 5 and 6 the humidity or second
                        // temperature limits, 7 to 10 alarm values, 11 tempunit, and 12 and 13
                        // hold values. The EL-WiFi-ALERT type uses its own layout below.
                        globalclass.sensorname = mydata[0].Trim();

                        // Only the exact type EL-WiFi-ALERT takes this branch. It reads fields 1
                        // to 5 with the alert layout, then asks for #MR, and it never reaches the
                        // limit parsing below.
                        if (globalclass.sensortype == "EL-WiFi-ALERT")
                        {
                            // Audio alert settings
                            globalclass.audioalert = true;
                            // Field 1 gets a fixed prefix, so "2" gives "Audio 2".
                            globalclass.alertsound = "Audio " + mydata[1].Trim();
                            globalclass.alertvol = Convert.ToInt32(mydata[2].Trim());
                            // A volume of 0 turns audioalert off again after it was set true
                            // above. Any other value, negative ones included, leaves it on.
                            if (globalclass.alertvol == 0)
                            {
                                globalclass.audioalert = false;
                            }
                            // Only the exact text "1" after trimming enables the visual alert;
                            // "0", "2" or "yes" all disable it.
                            if (mydata[3].Trim() == "1")
                            {
                                globalclass.visualalert = true;
                            }
                            else
                            {
                                globalclass.visualalert = false;
                            }
                            globalclass.alertsnooze = Convert.ToInt32(mydata[4].Trim());
                            globalclass.alertmute = Convert.ToInt32(mydata[5].Trim());
                            // The #MR wait uses its own band: checkit starts at 5, and 7 is
                            // handled as the reply.
                            checkit = 5;
                            readingval.Text = "";
                            serialPort1.WriteLine("#MR" + System.Environment.NewLine);
                            retryval = 0;
                            checktimer.Enabled = true;
                            while (checkit < 7)
                            {
                                // wait for reply
                                Application.DoEvents();
                            }
                            checktimer.Enabled = false;
                            if (checkit == 7)
                            {
                                // got response
                                readingval.Text = readingval.Text.Substring(readingval.Text.IndexOf("#MR:1")).Replace("#MR:1:", "").Trim();
                                // The whole remaining reply text, minus its prefix, is stored as
                                // macaddress without further checks.
                                globalclass.macaddress = readingval.Text;
                                goto finishline;
                            }
                            // On no reply, the port is reopened if it was closed, #AK is sent, and
                            // the code waits for checkit to reach 101. Open can throw, which the
                            // outer catch turns into false. The same block follows every request
                            // in this method except the #AG=2 of the EL-WiFi-TH path.
                            if (checkit == 100)
                            {
                                // no response
                                while (true)
                                {
                                    // check if port is open
                                    if (serialPort1.IsOpen == false)
                                    {
                                        // port is closed, try to open it
                                        serialPort1.Open();
                                    }

                                    // request data clear
                                    serialPort1.WriteLine("#AK" + System.Environment.NewLine);
                                    retryval = 0;
                                    readingval.Text = "";
                                    // The interval is set to 500 here and never set back by this
                                    // method, so every later wait in this call, and any later use
                                    // of checktimer, runs with 500.
                                    checktimer.Interval = 500;
                                    checktimer.Enabled = true;
                                    // Unlike the other waits, checkit is not reset before this
                                    // one. It is still 100 from the failed request, and 101 is
                                    // taken as the #AK answer.
                                    while (checkit < 101)
                                    { // wait for reply

                                        Application.DoEvents();
                                    }
                                    checktimer.Enabled = false;
                                    if (checkit == 101)
                                    { // got reply
                                        break;
                                    }

                                    // Starting from 0, failures raise tryserial to 1, 2 and 3. The
                                    // fourth failure within the call finds 3 and returns false, so
                                    // at most four #AK requests go unanswered per call, counted
                                    // across all recovery blocks.
                                    if (tryserial >= 3)
                                    {
                                        tryserial = 0;
                                        return false;
                                    }

                                    tryserial = tryserial + 1;
                                    // Puts checkit back to 100 so the next #AK wait again starts
                                    // from the no-reply value, even if this wait ended above 101.
                                    checkit = 100;
                                } // end retry loop
                                // The answered #AK resends #SG through retrying; tryserial keeps
                                // its count.
                                goto retrying;
                            } // no response
                            // Reached when the #MR wait ended on a value other than 7 or 100.
                            return false;
                        }
                        // Fields 1 and 2 are parsed by Convert.ToInt32 with the current culture. A
                        // short or non-numeric reply throws here, outside the inner try, and the
                        // call returns false.
                        globalclass.sampleperiod = Convert.ToInt32(mydata[1].Trim());
                        globalclass.nosamples = Convert.ToInt32(mydata[2].Trim());
                        // A reported count of 0 is stored as 1; negative counts are kept as they
                        // are.
                        if (globalclass.nosamples == 0)
                        {
                            globalclass.nosamples = 1;
                        }

                        // Types matching this test get humidity limits of 0, and fields 5 and 6
                        // are not read for them. The test matches any type containing EL-WiFi-TP,
                        // or exactly EL-WiFi-T, EL-WiFi-T+ or EL-WiFi-TC.
                        if (globalclass.sensortype.Contains("EL-WiFi-TP") ||  globalclass.sensortype == "EL-WiFi-T" || globalclass.sensortype == "EL-WiFi-T+" || globalclass.sensortype == "EL-WiFi-TC")
                        {
                            globalclass.humidmax = 0;
                            globalclass.humidmin = 0;
                        }
                        else
                        {
                            // Every other type, EL-WiFi-DTC and EL-WiFi-DTP included, reads fields
                            // 5 and 6 as humidity limits. InvariantCulture makes "45.5" parse the
                            // same under any locale. For the DTC and DTP types the same two fields
                            // are read again below as tempmax2 and tempmin2.
                            globalclass.humidmax = Convert.ToSingle(mydata[5].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                            globalclass.humidmin = Convert.ToSingle(mydata[6].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                        }

                        // The empty catch makes fields 7 to 13 optional. The first missing or
                        // non-integer field stops the block: values assigned before it keep their
                        // new values, and later ones keep whatever globalclass held before. With
                        // 12 fields (0 to 11), tempunit is read from field 11, and reading field
                        // 12 throws, so tempalarmhold and the hold value after it stay unchanged.
                        try
                        {
                            globalclass.tempmaxalarm = Convert.ToInt32(mydata[7].Trim());
                            globalclass.tempminalarm = Convert.ToInt32(mydata[8].Trim());
                            if (globalclass.sensortype.Contains("EL-WiFi-TP") || globalclass.sensortype == "EL-WiFi-T" || globalclass.sensortype == "EL-WiFi-T+" || globalclass.sensortype == "EL-WiFi-TC")
                            {
                                globalclass.humidmaxalarm = 0;
                                globalclass.humidminalarm = 0;
                            }
                            else
                            {
                                // EL-WiFi-DTC and types containing EL-WiFi-DTP get humidity alarms
                                // of 0. Their fields 9 and 10 are read as the second temperature
                                // alarm values.
                                if (globalclass.sensortype == "EL-WiFi-DTC" || globalclass.sensortype.Contains("EL-WiFi-DTP"))
                                {
                                    globalclass.humidmaxalarm = 0;
                                    globalclass.humidminalarm = 0;
                                    globalclass.tempmaxalarm2 = Convert.ToInt32(mydata[9].Trim());
                                    globalclass.tempminalarm2 = Convert.ToInt32(mydata[10].Trim());
                                }
                                else
                                {
                                    globalclass.humidmaxalarm = Convert.ToInt32(mydata[9].Trim());
                                    globalclass.humidminalarm = Convert.ToInt32(mydata[10].Trim());
                                }

                            }
                            // If reading this field fails, tempunit keeps its earlier value, and
                            // that value then decides the conversion branch below.
                            globalclass.tempunit = Convert.ToInt32(mydata[11].Trim());

                            globalclass.tempalarmhold = Convert.ToInt32(mydata[12].Trim());
                            // Field 13 is the second temperature hold for the dual types and the
                            // humidity hold for the rest.
                            if(globalclass.sensortype == "EL-WiFi-DTC" || globalclass.sensortype.Contains("EL-WiFi-DTP"))
                            {
                                globalclass.humidalarmhold = 0;
                                globalclass.tempalarmhold2 = Convert.ToInt32(mydata[13].Trim());
                            }
                            else
                            {
                                globalclass.humidalarmhold = Convert.ToInt32(mydata[13].Trim());
                            }
                        }
                        catch { }

                        // if in Celcius convert
                        if (globalclass.tempunit == 0)
                        {
                            globalclass.tempmax = Convert.ToDouble(ctof(Convert.ToDouble(mydata[3].Trim(), System.Globalization.CultureInfo.InvariantCulture)), System.Globalization.CultureInfo.InvariantCulture);
                            globalclass.tempmin = Convert.ToDouble(ctof(Convert.ToDouble(mydata[4].Trim(), System.Globalization.CultureInfo.InvariantCulture)), System.Globalization.CultureInfo.InvariantCulture);
                            if (globalclass.sensortype == "EL-WiFi-DTC" || globalclass.sensortype.Contains("EL-WiFi-DTP"))
                            {
                                globalclass.tempmax2 = Convert.ToDouble(ctof(Convert.ToDouble(mydata[5].Trim(), System.Globalization.CultureInfo.InvariantCulture)), System.Globalization.CultureInfo.InvariantCulture);
                                globalclass.tempmin2 = Convert.ToDouble(ctof(Convert.ToDouble(mydata[6].Trim(), System.Globalization.CultureInfo.InvariantCulture)), System.Globalization.CultureInfo.InvariantCulture);
                            }
                        }
                        else
                        {
                            globalclass.tempmax = Convert.ToDouble(mydata[3].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                            globalclass.tempmin = Convert.ToDouble(mydata[4].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                            if (globalclass.sensortype == "EL-WiFi-DTC" || globalclass.sensortype.Contains("EL-WiFi-DTP"))
                            {
                                globalclass.tempmax2 = Convert.ToDouble(mydata[5].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                                globalclass.tempmin2 = Convert.ToDouble(mydata[6].Trim(), System.Globalization.CultureInfo.InvariantCulture);
                            }
                        }



                        // The alarm-delay and audit requests here run only for types other than
                        // the dual ones, and only when sensorfv parses as 3 or more or the type is
                        // EL-WiFi-TC. For example, "2.9" skips them and the call ends with true,
                        // while "3.0" sends #AG=1. A sensorfv that is not a number throws before
                        // the type test, and the call returns false.
                        if (globalclass.sensortype != "EL-WiFi-DTC" && !globalclass.sensortype.Contains("EL-WiFi-DTP"))
                        {
                            // get alarm debounce/delay for analog
                            if (Convert.ToDouble(globalclass.sensorfv, System.Globalization.CultureInfo.InvariantCulture) >= 3 || globalclass.sensortype == "EL-WiFi-TC")
                            {
                                readingval.Text = "";
                                // The #AG=1 wait starts checkit at 1 and treats 3 as the reply.
                                serialPort1.WriteLine("#AG=1" + System.Environment.NewLine);
                                checkit = 1;
                                retryval = 0;
                                checktimer.Enabled = true;
                                while (checkit < 3)
                                {
                                    // wait for reply
                                    Application.DoEvents();
                                }
                                checktimer.Enabled = false;
                                if (checkit == 3)
                                {
                                    // got reply
                                    readingval.Text = readingval.Text.Substring(readingval.Text.IndexOf("#AG:1")).Replace("#AG:1:", "").Trim();
                                    mydata = readingval.Text.Split(',');
                                    try
                                    {
                                        // Only the fifth field (index 4) of the #AG reply is used.
                                        // A short reply or a non-integer leaves alarmdelay at 0
                                        // instead of failing the call.
                                        globalclass.alarmdelay = Convert.ToInt32(mydata[4]);
                                    }
                                    catch
                                    {
                                        globalclass.alarmdelay = 0;
                                    }
                                    readingval.Text = "";
                                    // Types containing EL-WiFi-TH also send #AG=2. Its reply is
                                    // cut at the same "#AG:1" marker. A timeout on it is not
                                    // retried: alarmdelay2 keeps its previous value and the audit
                                    // request still follows.
                                    if (globalclass.sensortype.Contains("EL-WiFi-TH"))
                                    {
                                        checkit = 1;
                                        // for TH config  RH analog input
                                        serialPort1.WriteLine("#AG=2" + System.Environment.NewLine);
                                        checkit = 1;
                                        retryval = 0;
                                        checktimer.Enabled = true;
                                        while (checkit < 3)
                                        {
                                            // wait for reply
                                            Application.DoEvents();
                                        }
                                        checktimer.Enabled = false;
                                        if (checkit == 3)
                                        {
                                            // got reply
                                            readingval.Text = readingval.Text.Substring(readingval.Text.IndexOf("#AG:1")).Replace("#AG:1:", "").Trim();
                                            mydata = readingval.Text.Split(',');
                                            try
                                            {
                                                globalclass.alarmdelay2 = Convert.ToInt32(mydata[4]);
                                            }
                                            catch
                                            {
                                                globalclass.alarmdelay2 = 0;
                                            }
                                        }
                                        readingval.Text = "";
                                        // Sets checkit to the start of the #GM band, whatever the
                                        // #AG=2 wait ended with.
                                        checkit = 3;
                                    }
                                    // get audit trail
                                    serialPort1.WriteLine("#GM" + System.Environment.NewLine);
                                    // The #GM wait runs from 3, and 5 counts as the reply.
                                    checkit = 3;
                                    retryval = 0;
                                    checktimer.Enabled = true;
                                    while (checkit < 5)
                                    {
                                        // wait for reply
                                        Application.DoEvents();

                                    }
                                    checktimer.Enabled = false;
                                    if (checkit == 5)
                                    {
                                        // got reply
                                        readingval.Text = readingval.Text.Substring(readingval.Text.IndexOf("#GM:1")).Replace("#GM:1:", "").Trim();
                                        try
                                        {
                                            // Convert.ToByte accepts 0 to 255. "300" overflows and
                                            // "" fails to parse; both store 0 rather than failing
                                            // the call.
                                            globalclass.audit = Convert.ToByte(readingval.Text);

                                        }
                                        catch
                                        {
                                            globalclass.audit = 0;
                                        }
                                        goto finishline;
                                    }
                                    // A #GM timeout recovers with #AK and restarts from #SG, so
                                    // the settings already parsed are read again.
                                    if (checkit == 100)
                                    {
                                        // no response
                                        while (true)
                                        {
                                            // check if port is open
                                            if (serialPort1.IsOpen == false)
                                            {
                                                // port is closed, try to open it
                                                serialPort1.Open();
                                            }

                                            // request data clear
                                            serialPort1.WriteLine("#AK" + System.Environment.NewLine);
                                            retryval = 0;
                                            readingval.Text = "";
                                            checktimer.Interval = 500;
                                            checktimer.Enabled = true;
                                            while (checkit < 101)
                                            { // wait for reply

                                                Application.DoEvents();
                                            }
                                            checktimer.Enabled = false;
                                            if (checkit == 101)
                                            { // got reply
                                                break;
                                            }

                                            if (tryserial >= 3)
                                            {
                                                tryserial = 0;
                                                return false;
                                            }

                                            tryserial = tryserial + 1;
                                            checkit = 100;
                                        } // end retry loop
                                        goto retrying;
                                    } // no response
                                    // Any other #GM wait result ends the call with false.
                                    return false;
                                } // got reply
                                // A timeout on #AG=1 recovers the same way as a missing #SG reply.
                                if (checkit == 100)
                                {
                                    // no response
                                    while (true)
                                    {
                                        // check if port is open
                                        if (serialPort1.IsOpen == false)
                                        {
                                            // port is closed, try to open it
                                            serialPort1.Open();
                                        }

                                        // request data clear
                                        serialPort1.WriteLine("#AK" + System.Environment.NewLine);
                                        retryval = 0;
                                        readingval.Text = "";
                                        checktimer.Interval = 500;
                                        checktimer.Enabled = true;
                                        while (checkit < 101)
                                        { // wait for reply
                                            Application.DoEvents();
                                        }
                                        checktimer.Enabled = false;
                                        if (checkit == 101)
                                        { // got reply
                                            break;
                                        }

                                        if (tryserial >= 3)
                                        {
                                            tryserial = 0;
                                            return false;
                                        }

                                        tryserial = tryserial + 1;
                                        checkit = 100;
                                    } // end retry loop
                                    goto retrying;
                                } // no response
                                // Reached when the #AG=1 wait ended on neither 3 nor 100.
                                return false;
                            }
                        }
                        // EL-WiFi-DTC reads both alarm delays and the audit value. Here #AG=2 must
                        // be answered too, unlike on the EL-WiFi-TH path above, and its timeout
                        // also restarts from #SG.
                        if (globalclass.sensortype == "EL-WiFi-DTC")
                        {
                            // get alarm debounce/delay for analog 1 and 2
                            readingval.Text = "";
                            serialPort1.WriteLine("#AG=1" + System.Environment.NewLine);
                            checkit = 1;
                            retryval = 0;
                            checktimer.Enabled = true;
                            while (checkit < 3)
                            {
                                // wait for reply
                                Application.DoEvents();
                            }
                            checktimer.Enabled = false;
                            if (checkit == 3)
                            {
                                // got reply
                                readingval.Text = readingval.Text.Substring(readingval.Text.IndexOf("#AG:1")).Replace("#AG:1:", "").Trim();
                                mydata = readingval.Text.Split(',');
                                try
                                {
                                    globalclass.alarmdelay = Convert.ToInt32(mydata[4]);
                                }
                                catch
                                {
                                    globalclass.alarmdelay = 0;
                                }
                                readingval.Text = "";
                                // The delay of the second input is requested only after the first
                                // reply has been parsed.
                                serialPort1.WriteLine("#AG=2" + System.Environment.NewLine);
                                checkit = 1;
                                retryval = 0;
                                checktimer.Enabled = true;
                                while (checkit < 3)
                                {
                                    // wait for reply
                                    Application.DoEvents();
                                }
                                checktimer.Enabled = false;
                                if (checkit == 3)
                                {
                                    // got reply
                                    readingval.Text = readingval.Text.Substring(readingval.Text.IndexOf("#AG:1")).Replace("#AG:1:", "").Trim();
                                    mydata = readingval.Text.Split(',');
                                    try
                                    {
                                        globalclass.alarmdelay2 = Convert.ToInt32(mydata[4]);
                                    }
                                    catch
                                    {
                                        globalclass.alarmdelay2 = 0;
                                    }
                                    readingval.Text = "";
                                    // get audit trail
                                    serialPort1.WriteLine("#GM" + System.Environment.NewLine);
                                    checkit = 3;
                                    retryval = 0;
                                    checktimer.Enabled = true;
                                    while (checkit < 5)
                                    {
                                        // wait for reply
                                        Application.DoEvents();
                                    }
                                    checktimer.Enabled = false;
                                    if (checkit == 5)
                                    {
                                        // got reply
                                        readingval.Text = readingval.Text.Substring(readingval.Text.IndexOf("#GM:1")).Replace("#GM:1:", "").Trim();
                                        try
                                        {
                                            globalclass.audit = Convert.ToByte(readingval.Text);

                                        }
                                        catch
                                        {
                                            globalclass.audit = 0;
                                        }
                                        goto finishline;
                                    }
                                    // A #GM timeout here also restarts the whole sequence from
                                    // #SG.
                                    if (checkit == 100)
                                    {
                                        // no response
                                        while (true)
                                        {
                                            // check if port is open
                                            if (serialPort1.IsOpen == false)
                                            {
                                                // port is closed, try to open it
                                                serialPort1.Open();
                                            }

                                            // request data clear
                                            serialPort1.WriteLine("#AK" + System.Environment.NewLine);
                                            retryval = 0;
                                            readingval.Text = "";
                                            checktimer.Interval = 500;
                                            checktimer.Enabled = true;
                                            while (checkit < 101)
                                            { // wait for reply

                                                Application.DoEvents();
                                            }
                                            checktimer.Enabled = false;
                                            if (checkit == 101)
                                            { // got reply
                                                break;
                                            }

                                            if (tryserial >= 3)
                                            {
                                                tryserial = 0;
                                                return false;
                                            }

                                            tryserial = tryserial + 1;
                                            checkit = 100;
                                        } // end retry loop
                                        goto retrying;
                                    } // no response
                                    return false;
                                } // got reply

                                // Timeout on the #AG=2 request.
                                if (checkit == 100)
                                {
                                    // no response
                                    while (true)
                                    {
                                        // check if port is open
                                        if (serialPort1.IsOpen == false)
                                        {
                                            // port is closed, try to open it
                                            serialPort1.Open();
                                        }

                                        // request data clear
                                        serialPort1.WriteLine("#AK" + System.Environment.NewLine);
                                        retryval = 0;
                                        readingval.Text = "";
                                        checktimer.Interval = 500;
                                        checktimer.Enabled = true;
                                        while (checkit < 101)
                                        { // wait for reply
                                            Application.DoEvents();
                                        }
                                        checktimer.Enabled = false;
                                        if (checkit == 101)
                                        { // got reply
                                            break;
                                        }

                                        if (tryserial >= 3)
                                        {
                                            tryserial = 0;
                                            return false;
                                        }

                                        tryserial = tryserial + 1;
                                        checkit = 100;
                                    } // end retry loop
                                    goto retrying;
                                } // no response
                                return false;
                            } // got reply
                            // Timeout on the first #AG=1 request for EL-WiFi-DTC.
                            if (checkit == 100)
                            {
                                // no response
                                while (true)
                                {
                                    // check if port is open
                                    if (serialPort1.IsOpen == false)
                                    {
                                        // port is closed, try to open it
                                        serialPort1.Open();
                                    }

                                    // request data clear
                                    serialPort1.WriteLine("#AK" + System.Environment.NewLine);
                                    retryval = 0;
                                    readingval.Text = "";
                                    checktimer.Interval = 500;
                                    checktimer.Enabled = true;
                                    while (checkit < 101)
                                    { // wait for reply
                                        Application.DoEvents();
                                    }
                                    checktimer.Enabled = false;
                                    if (checkit == 101)
                                    { // got reply
                                        break;
                                    }

                                    if (tryserial >= 3)
                                    {
                                        tryserial = 0;
                                        return false;
                                    }

                                    tryserial = tryserial + 1;
                                    checkit = 100;
                                } // end retry loop
                                goto retrying;
                            } // no response
                            return false;
                        } // EL-WiFi-DTC
                        // Reached by types that took neither alarm-delay branch. These are any
                        // type containing EL-WiFi-DTP, and types other than EL-WiFi-TC whose
                        // sensorfv is below 3. Their alarmdelay, alarmdelay2 and audit keep
                        // earlier values.
                        goto finishline;

                    } // end got reply
                    // No #SG reply: recover, and once #AK is answered, resend #SG.
                    if (checkit == 100)
                    {
                        // no response
                        while (true)
                        {
                            // check if port is open
                            if (serialPort1.IsOpen == false)
                            {
                                // port is closed, try to open it
                                serialPort1.Open();
                            }

                            // request data clear
                            serialPort1.WriteLine("#AK" + System.Environment.NewLine);
                            retryval = 0;
                            readingval.Text = "";
                            checktimer.Interval = 500;
                            checktimer.Enabled = true;
                            while (checkit < 101)
                            { // wait for reply

                                Application.DoEvents();
                            }
                            checktimer.Enabled = false;
                            if (checkit == 101)
                            { // got reply
                                break;
                            }

                            if (tryserial >= 3)
                            {
                                tryserial = 0;
                                return false;
                            }

                            tryserial = tryserial + 1;
                            checkit = 100;
                        } // end retry loop
                        goto retrying;
                    } // no response
                    // The #SG wait ended on a value other than 1 or 100.
                    return false;
                } // retrying

            }
            catch { return false; }

        // Only reached by goto finishline from a successful path, since every branch inside the
        // try returns or jumps.
        finishline: { }
            return true;
        }

    }
}
