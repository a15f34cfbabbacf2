/*
 * Converts temperatures and signal values into display forms and, on a timer, matches replies
 * received over the serial port against the step the form is waiting for. serialPort1_DataReceived
 * hands each arrival to myMethod on the UI thread, which appends the raw text to the readingval
 * box. checktimer_Tick then searches that accumulated text for the tag expected by the current
 * mode (whatdoin) and step (checkit). The tick only advances checkit and counts ticks in retryval;
 * it sends no commands. Cancelling through cancelval, the cancelit box or closing the form parks
 * checkit on a value no step accepts (300 or 200), and after cancelit, resetTimer returns it to 0.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;

using CustomControls;

namespace WiFi_TH
{
    public partial class serialportform : Form
    {
        /// <summary>
        /// Converts Celsius to Fahrenheit and snaps the result to the nearest half degree. The
        /// value is first rounded to one decimal, then doubled, rounded to a whole number and
        /// halved. For example 21.3 gives 70.34, then 70.3, 140.6, 141 and finally 70.5, while 21.2
        /// gives 70.16, 70.2, 140.4, 140 and 70.0.
        /// </summary>
        public static double ctof(double c)
        {
            double tmp = (1.8 * c + 32);
            // This overload uses the default midpoint rule, which sends an exact midpoint to the
            // even tenth, unlike the away-from-zero rounding two steps later.
            tmp = Math.Round(tmp, 1);
            tmp = tmp * 2;
            // Doubling turns the half-degree grid into whole numbers, so rounding to an integer
            // and halving on the next line yields a multiple of 0.5. Tenths .0 to .2 drop to .0,
            // tenths .3 to .7 go to .5, and tenths .8 and .9 go up to the next whole degree.
            // Negatives mirror this: -70.3 becomes -140.6, then -141, then -70.5.
            tmp = Math.Round(tmp, MidpointRounding.AwayFromZero);
            tmp = tmp / 2;
            tmp = Math.Round(tmp, 1);
            return tmp;
        }

        /// <summary>
        /// Maps a signal reading given as an integer string to a level from "1" to "5". Thresholds
        /// are tested from weakest upward, so the first match wins: "-95" and "-89" give "1", "-80"
        /// gives "2", "-70" gives "3", "-60" gives "4", and anything from -57 up gives "5".
        /// </summary>
        public string getsig(string signalin)
        {
            // The string is parsed again for each test. A non-numeric value makes Convert.ToInt32
            // throw FormatException, and a null string converts to 0 and therefore yields "5".
            if (Convert.ToInt32(signalin) <= -89)
                return "1";
            if (Convert.ToInt32(signalin) <= -79)
                return "2";
            if (Convert.ToInt32(signalin) <= -68)
                return "3";
            if (Convert.ToInt32(signalin) <= -58)
                return "4";

            return "5";
        }

        /// <summary>
        /// Turns a signal reading into a number by adding 100. So "-65" becomes "35", "-95" becomes
        /// 5 and is padded to "05", and "-100" gives "00".
        /// </summary>
        public string getsig2(string signalin)
        {
            int x = 100 + Convert.ToInt32(signalin);
            string returnme = "";
            // Only results below 10 are padded. Readings of 0 or above give results of 100 or
            // more, which come out with three digits.
            if (x < 10)
                returnme = "0" + x.ToString();
            else
                returnme = x.ToString();
            return returnme;
        }

        /// <summary>
        /// Translates a security code into a display name by exact, case-sensitive comparison. S4
        /// and S5 share one name, and any other string, including null or a lowercase "s1", returns
        /// "none".
        /// </summary>
        public string getsec(string secin)
        {
            if (secin == "S1")
                return "WEP";
            if (secin == "S2")
                return "WPA";
            if (secin == "S3")
                return "WPA2";
            if (secin == "S4" || secin == "S5")
                return "Enterprise";
            return "none";
        }

        /// <summary>
        /// Polls the received text once per tick and advances checkit, the step of the exchange
        /// selected by whatdoin. In most steps a reply tag ending in :1 moves checkit to the next
        /// odd value, one ending in :2 to the next even value, and "#CT" to 100. At 100 only an
        /// "#AK" reply moves it on, to 101 or 102. retryval counts ticks, and when it reaches a
        /// step's limit the step is forced to a fixed value, in most steps its :2 result. A
        /// whatdoin outside 1 to 11 makes the tick do nothing.
        /// </summary>
        private void checktimer_Tick(object sender, EventArgs e)
        {
            // Cancel request: checkit is set to 300, which no step test in any mode accepts,
            // although mode 6's timeout can still overwrite it. cancelval is reset to "0" so the
            // request is acted on once. Returning here also skips the retryval increment for this
            // tick.
            if (cancelval.Text == "1")
            {
                checkit = 300;
                cancelval.Text = "0";
                return;
            }
            // Every mode below searches the whole of readingval, which keeps accumulating received
            // text, so a tag that arrived earlier still matches on later ticks. The only clearing
            // in this handler happens in the disconnect branches.
            if (whatdoin == 1) //login
            {
                // retryval grows on every tick of an active mode, including while checkit waits at
                // 100 or sits on a value no branch handles. This handler never resets it between
                // steps, so every limit below counts ticks since it was last set to zero.
                retryval++;
                // Disconnect state: no tick limit applies, so checkit stays at 100 until an
                // "#AK:1" or "#AK:2" reply arrives. Clearing readingval after a match keeps the
                // following check, and later steps, from seeing the same reply.
                if (checkit == 100)//disconnect
                {
                    if (readingval.Text.Contains("#AK:1"))
                    {
                        checkit = 101;
                        readingval.Text = null;
                    }
                    if (readingval.Text.Contains("#AK:2"))
                    {
                        checkit = 102;
                        readingval.Text = null;
                    }
                }
                else if (checkit < 1)//u name
                {
                    // Step one handles checkit below 1, normally 0 after a reset. Until ten ticks
                    // have passed, ":1" is tested before ":2", and "#CT" only when neither is
                    // present, so if both results are in the buffer the success value wins. At the
                    // limit the step is recorded as failed (2).
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#AK:1"))
                        {
                            checkit = 1;
                        }
                        else if (readingval.Text.Contains("#AK:2"))
                        {
                            checkit = 2;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            // A "#CT" with neither result tag present moves checkit to 100, so the
                            // disconnect branch above takes over from the next tick.
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 2;
                }
                else if (checkit < 3)//p word
                {
                    // Because this test is a range, it runs after either result of step one: after
                    // a failure (2) the tick still waits for the "#CS" reply. On timeout checkit
                    // becomes 3, the same value a "#CS:1" reply gives.
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#CS:1"))
                        {
                            checkit = 3;
                        }
                        else if (readingval.Text.Contains("#CS:2"))
                        {
                            checkit = 4;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 3;
                }
                else if (checkit < 5)//c id
                {
                    // This step covers values 3 and 4. Its outcomes 5 and 6 fall outside every
                    // range in this mode, so the login exchange stops advancing there.
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#MR:1"))
                        {
                            checkit = 5;
                        }
                        else if (readingval.Text.Contains("#MR:2"))
                        {
                            checkit = 6;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 6;
                }
            }
            else if (whatdoin == 2) //usb connect
            {
                // Mode 2 follows the same range pattern, but from the "#SR" step on it allows 20
                // ticks instead of 10. Since retryval carries over between steps, the limit counts
                // from its last reset, not from the start of the step.
                retryval++;
                if (checkit == 100)//disconnect
                {
                    if (readingval.Text.Contains("#AK:1"))
                    {
                        checkit = 101;
                        readingval.Text = null;
                    }
                    if (readingval.Text.Contains("#AK:2"))
                    {
                        checkit = 102;
                        readingval.Text = null;
                    }
                }
                else if (checkit < 1)//vid
                {
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#VR:1"))
                        {
                            checkit = 1;
                        }
                        else if (readingval.Text.Contains("#VR:2"))
                        {
                            checkit = 2;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 2;
                }
                else if (checkit < 3)//mac
                {
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#MR:1"))
                        {
                            checkit = 3;
                        }
                        else if (readingval.Text.Contains("#MR:2"))
                        {
                            checkit = 4;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 4;
                }
                else if (checkit < 5)//serial
                {
                    if (retryval < 20)
                    {
                        if (readingval.Text.Contains("#SR:1"))
                        {
                            checkit = 5;
                        }
                        else if (readingval.Text.Contains("#SR:2"))
                        {
                            checkit = 6;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 6;
                }
                else if (checkit < 7)
                {
                    // The expected tag depends on globalclass.sensortype: the two types named
                    // here, or any type containing "DTP", expect "#GP", and all others expect
                    // "#TT". The comparison is case-sensitive, unlike mode 10's lowercased one. A
                    // null sensortype that matches neither name throws at the Contains call.
                    if (retryval < 20)
                    {
                        if (globalclass.sensortype == "EL-WiFi-TC" || globalclass.sensortype == "EL-WiFi-DTC" || globalclass.sensortype.Contains("DTP"))
                        {
                            if(readingval.Text.Contains("#GP:1"))
                            { 
                                checkit = 7;
                            }
                            else if (readingval.Text.Contains("#GP:2"))
                            {
                                checkit = 8;
                            }
                            else if (readingval.Text.Contains("#CT"))
                            {
                                checkit = 100;
                            }
                        }
                        else
                        {
                            if (readingval.Text.Contains("#TT:1"))
                            { 
                                checkit = 7;
                            }
                            else if (readingval.Text.Contains("#TT:2"))
                            {
                                checkit = 8;
                            }
                            else if (readingval.Text.Contains("#CT"))
                            {
                                checkit = 100;
                            }
                        }
                    }
                    else
                        checkit = 8;
                }
                else if (checkit < 9)
                {
                    // Last step of this mode; its results 9 and 10 match no range, so checkit
                    // remains there.
                    if (retryval < 20)
                    {
                        if (readingval.Text.Contains("#TS:1"))
                        {
                            checkit = 9;
                        }
                        else if (readingval.Text.Contains("#TS:2"))
                        {
                            checkit = 10;

                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 10;
                }
            }
            else if (whatdoin == 3) //wireless basic settings
            {
                // Mode 3 uses larger limits (60, 90, 100 and 350 ticks). Because retryval is not
                // reset between steps here, all limits are measured from the same starting point,
                // so a step reached after many ticks has less of its limit left.
                retryval++;
                if (checkit == 100)//disconnect
                {
                    if (readingval.Text.Contains("#AK:1"))
                    {
                        checkit = 101;
                        readingval.Text = null;
                    }
                    if (readingval.Text.Contains("#AK:2"))
                    {
                        checkit = 102;
                        readingval.Text = null;
                    }
                }
                else if (checkit < 1)
                {
                    if (retryval < 60)
                    {
                        if (readingval.Text.Contains("#PS:1"))
                        {
                            checkit = 1;
                        }
                        else if (readingval.Text.Contains("#PS:2"))
                        {
                            checkit = 2;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 2;
                }
                else if (checkit < 3)
                {
                    if (retryval < 60)
                    {
                        if (readingval.Text.Contains("#DA:1"))
                        {
                            checkit = 3;
                        }
                        else if (readingval.Text.Contains("#DA:2"))
                        {
                            checkit = 4;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 4;
                }
                else if (checkit < 5)
                {
                    if (retryval < 60)
                    {
                        if (readingval.Text.Contains("#PK:1"))
                        {
                            checkit = 5;
                        }
                        else if (readingval.Text.Contains("#PK:2"))
                        {
                            checkit = 6;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 6;
                }
                else if (checkit < 7)
                {
                    // The tag for this step comes from the lookfor field with "1" or "2" appended,
                    // rather than from a literal. lookfor must therefore already hold the expected
                    // tag prefix when checkit reaches 5 or 6.
                    if (retryval < 100)
                    {
                        if (readingval.Text.Contains(lookfor + "1"))
                        {
                            checkit = 7;
                        }
                        else if (readingval.Text.Contains(lookfor + "2"))
                        {
                            checkit = 8;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 8;
                }
                else if (checkit < 9)
                {
                    // "#PK" is awaited a second time here. Since readingval is not cleared between
                    // steps, a "#PK:1" still in the buffer from the earlier step satisfies this
                    // step on the next tick.
                    if (retryval < 60)
                    {
                        if (readingval.Text.Contains("#PK:1"))
                        {
                            checkit = 9;
                        }
                        else if (readingval.Text.Contains("#PK:2"))
                        {
                            checkit = 10;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 10;
                }
                else if (checkit < 11)
                {
                    // Here the fallback is any "#DA" without a result digit, rather than "#CT",
                    // and it sends checkit to 100.
                    if (retryval < 90)
                    {
                        if (readingval.Text.Contains("#DA:1"))
                        {
                            checkit = 11;
                        }
                        else if (readingval.Text.Contains("#DA:2"))
                        {
                            checkit = 12;
                        }
                        else if (readingval.Text.Contains("#DA"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 12;
                }
                else if (checkit < 13)
                {
                    // Final step, with the longest limit (350 ticks). Its results 13 and 14 are
                    // handled by no branch, so checkit stays there.
                    if (retryval < 350)
                    {
                        if (readingval.Text.Contains("#AN:1"))
                        {
                            checkit = 13;
                        }
                        else if (readingval.Text.Contains("#AN:2"))
                        {
                            checkit = 14;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 14;
                }

            }
            else if (whatdoin == 4) //ap settings
            {
                // Mode 4 uses equality tests after step one, so only the success values 1, 3 and 5
                // continue the chain. A failure value (2, 4, 6 or 8) matches no branch and the
                // mode stalls there.
                retryval++;
                if (checkit == 100)//disconnect
                {
                    if (readingval.Text.Contains("#AK:1"))
                    {
                        checkit = 101;
                        readingval.Text = null;
                    }
                    if (readingval.Text.Contains("#AK:2"))
                    {
                        checkit = 102;
                        readingval.Text = null;
                    }
                }
                else if (checkit < 1)
                {
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#SG:1"))
                        {
                            checkit = 1;
                        }
                        else if (readingval.Text.Contains("#SG:2"))
                        {
                            checkit = 2;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 2;
                }
                else if (checkit == 1)
                {
                    // Success here jumps from 1 to 3, because 2 is already taken by step one's
                    // failure.
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#AG:1"))
                        {
                            checkit = 3;
                        }
                        else if (readingval.Text.Contains("#AG:2"))
                        {
                            checkit = 4;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 4;
                }
                else if (checkit == 3)
                {
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#GM:1"))
                        {
                            checkit = 5;
                        }
                        else if (readingval.Text.Contains("#GM:2"))
                        {
                            checkit = 6;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 6;
                }
                else if (checkit == 5)
                {
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#MR:1"))
                        {
                            checkit = 7;
                        }
                        else if (readingval.Text.Contains("#MR:2"))
                        {
                            checkit = 8;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 8;
                }
            }
            else if (whatdoin == 5) //security
            {
                // Mode 5 chains equality tests along 0, 1, 3, 5, 7 and 9 on success. The steps at
                // 18 and 151 are entry points this handler never sets itself. From 18 the chain
                // can run on through 20, 21, 23, 25 and 27.
                retryval++;
                if (checkit == 100)//disconnect
                {
                    if (readingval.Text.Contains("#AK:1"))
                    {
                        checkit = 101;
                        readingval.Text = null;
                    }
                    if (readingval.Text.Contains("#AK:2"))
                    {
                        checkit = 102;
                        readingval.Text = null;
                    }
                }
                else if (checkit < 1)
                {
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#SC:1"))
                        {
                            checkit = 1;
                        }
                        else if (readingval.Text.Contains("#SC:2"))
                        {
                            checkit = 2;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 2;
                }
                else if (checkit == 1)
                {
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#SK:1"))
                        {
                            checkit = 3;
                        }
                        else if (readingval.Text.Contains("#SK:2"))
                        {
                            checkit = 4;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 4;
                }
                else if (checkit == 3)
                {
                    // A bare "#MR" without a result digit also sends checkit to 100 here, in place
                    // of the "#CT" test other steps use.
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#MR:1"))
                        {
                            checkit = 5;
                        }
                        else if (readingval.Text.Contains("#MR:2"))
                        {
                            checkit = 6;
                        }
                        else if (readingval.Text.Contains("#MR"))//sensor response
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 6;
                }
                else if (checkit == 5)
                {
                    // A timeout at this step moves to 7, the same value a "#TS:1" reply gives, so
                    // the tick goes on to wait for "#TC".
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#TS:1"))
                        {
                            checkit = 7;
                        }
                        else if (readingval.Text.Contains("#TS:2"))
                        {
                            checkit = 8;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 7;
                }
                else if (checkit == 7)
                {
                    // A third result, "#TC:3", moves checkit to 150. No branch handles 150; the
                    // "#AN" step below runs only at 151.
                    if (retryval < 30)
                    {
                        if (readingval.Text.Contains("#TC:1"))
                        {
                            checkit = 9;
                        }
                        else if (readingval.Text.Contains("#TC:2"))
                        {
                            checkit = 10;
                        }
                        else if (readingval.Text.Contains("#TC:3"))
                        {
                            checkit = 150;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 10;
                }
                else if (checkit == 9)
                {
                    // Results 11 and 12 end this path, as no branch matches them.
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#CS:1"))
                        {
                            checkit = 11;
                        }
                        else if (readingval.Text.Contains("#CS:2"))
                        {
                            checkit = 12;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 12;
                }
                else if (checkit == 18)//sensor time/date
                {
                    // Step 18 falls back to 100 on any "#GT" without a result digit. Its failure
                    // value 20 is also the value at which the "#ST" step runs, so a "#GT:2" reply
                    // or a timeout leads straight into waiting for "#ST". A "#GT:1" reply gives
                    // 19, which matches no branch.
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#GT:1"))
                        {
                            checkit = 19;
                        }
                        else if (readingval.Text.Contains("#GT:2"))
                        {
                            checkit = 20;
                        }
                        else if (readingval.Text.Contains("#GT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 20;
                }
                else if (checkit == 20)
                {
                    // Success here gives 21, an odd value that serves as the next step's state.
                    // The failure value 22 matches nothing.
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#ST:1"))
                        {
                            checkit = 21;
                        }
                        else if (readingval.Text.Contains("#ST:2"))
                        {
                            checkit = 22;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 22;
                }
                else if (checkit == 21)
                {
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#TP:1"))
                        {
                            checkit = 23;
                        }
                        else if (readingval.Text.Contains("#TP:2"))
                        {
                            checkit = 24;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 24;
                }
                else if (checkit == 23)
                {
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#SM:1"))
                        {
                            checkit = 25;
                        }
                        else if (readingval.Text.Contains("#SM:2"))
                        {
                            checkit = 26;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 26;
                }
                else if (checkit == 25)
                {
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#SP:1"))
                        {
                            checkit = 27;
                        }
                        else if (readingval.Text.Contains("#SP:2"))
                        {
                            checkit = 28;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 28;
                }
                else if (checkit == 27)
                {
                    // Results 29 and 30 end this chain.
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#AS:1"))
                        {
                            checkit = 29;
                        }
                        else if (readingval.Text.Contains("#AS:2"))
                        {
                            checkit = 30;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 30;
                }
                else if (checkit == 151)
                {
                    // This step runs only at 151 and reports 152 on success or 153 on failure or
                    // timeout.
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#AN:1"))
                        {
                            checkit = 152;
                        }
                        else if (readingval.Text.Contains("#AN:2"))
                        {
                            checkit = 153;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 153;
                }
            }
            else if (whatdoin == 6) //date/time setting
            {
                // Mode 6 puts the tick limit outside the step test. Once retryval reaches 180,
                // every tick sets checkit to 2 unless it is 100, overwriting a success value (1)
                // or a cancel value alike. Both "#TC:2" and "#TC:3" count as failure here.
                retryval++;
                if (checkit == 100)//disconnect
                {
                    if (readingval.Text.Contains("#AK:1"))
                    {
                        checkit = 101;
                        readingval.Text = null;
                    }
                    if (readingval.Text.Contains("#AK:2"))
                    {
                        checkit = 102;
                        readingval.Text = null;
                    }
                }
                else if (retryval < 180)
                {
                    if (checkit < 1)
                    {
                        if (readingval.Text.Contains("#TC:1"))
                        {
                            checkit = 1;
                        }
                        else if (readingval.Text.Contains("#TC:2"))
                        {
                            checkit = 2;
                        }
                        else if (readingval.Text.Contains("#TC:3"))
                        {
                            checkit = 2;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                }
                else
                    checkit = 2;
            }
            else if (whatdoin == 7) //finish security
            {
                // Mode 7 uses ranges. The second step covers 1 to 4 and waits for "#SD" after
                // either result of step one, so values 3 and 4 are never produced. Each later step
                // starts at the previous step's success or failure value.
                retryval++;
                if (checkit == 100)//disconnect
                {
                    if (readingval.Text.Contains("#AK:1"))
                    {
                        checkit = 101;
                        readingval.Text = null;
                    }
                    if (readingval.Text.Contains("#AK:2"))
                    {
                        checkit = 102;
                        readingval.Text = null;
                    }
                }
                else if (checkit < 1)
                {
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#SC:1"))
                        {
                            checkit = 1;
                        }
                        else if (readingval.Text.Contains("#SC:2"))
                        {
                            checkit = 2;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 2;
                }
                else if (checkit < 5)
                {
                    // On timeout this step and the next record success values (5 and 7) rather
                    // than failures, so the chain continues to the following step.
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#SD:1"))
                        {
                            checkit = 5;
                        }
                        else if (readingval.Text.Contains("#SD:2"))
                        {
                            checkit = 6;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 5;
                }
                else if (checkit < 7)
                {
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#SA:1"))
                        {
                            checkit = 7;
                        }
                        else if (readingval.Text.Contains("#SA:2"))
                        {
                            checkit = 8;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 7;
                }
                else if (checkit < 9)
                {
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#SK:1"))
                        {
                            checkit = 9;
                        }
                        else if (readingval.Text.Contains("#SK:2"))
                        {
                            checkit = 10;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 10;
                }
                else if (checkit < 11)
                {
                    // As in mode 5, "#TC:3" yields 150, which no branch here handles. The results
                    // 11 and 12 likewise end the mode.
                    if (retryval < 30)
                    {
                        if (readingval.Text.Contains("#TC:1"))
                        {
                            checkit = 11;
                        }
                        else if (readingval.Text.Contains("#TC:2"))
                        {
                            checkit = 12;
                        }
                        else if (readingval.Text.Contains("#TC:3"))
                        {
                            checkit = 150;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 12;
                }
            }
            else if (whatdoin == 8)
            {
                // Mode 8 waits for a single "#TA" reply; its results 1 and 2 end the mode.
                retryval++;
                if (checkit == 100)//disconnect
                {
                    if (readingval.Text.Contains("#AK:1"))
                    {
                        checkit = 101;
                        readingval.Text = null;
                    }
                    if (readingval.Text.Contains("#AK:2"))
                    {
                        checkit = 102;
                        readingval.Text = null;
                    }
                }
                else if (checkit < 1)
                {
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#TA:1"))
                        {
                            checkit = 1;
                        }
                        else if (readingval.Text.Contains("#TA:2"))
                        {
                            checkit = 2;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 2;
                }
            }
            else if (whatdoin == 9) //verify enterprise failure.
            {
                // Modes 9 to 11 have no disconnect branch, so once "#CT" sets 100 the tick only
                // counts retryval. In these modes "#00:2" counts as a failure in every step.
                retryval++;
                if (checkit < 1)
                {
                    if (retryval < 10)
                    {
                        // Either "#DG" or "#VR" is accepted for this first step. Both success tags
                        // are checked before any failure tag.
                        if (readingval.Text.Contains("#DG:1") || readingval.Text.Contains("#VR:1"))//enterprise
                        {
                            checkit = 1;
                        }
                        else if (readingval.Text.Contains("#00:2") || readingval.Text.Contains("#DG:2") || readingval.Text.Contains("#VR:2"))
                        {
                            checkit = 2;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 2;
                }
                else if (checkit == 1)
                {
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#MR:1"))
                        {
                            checkit = 3;
                        }
                        else if (readingval.Text.Contains("#00:2") || readingval.Text.Contains("#MR:2"))
                        {
                            checkit = 4;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 4;
                }

            }
            else if (whatdoin == 10) //sensor config check
            {
                // Mode 10 chains equality tests through 1, 3, 5 and so on up to 13. A failure
                // stops it, because no branch matches an even value.
                retryval++;
                if (checkit < 1)
                {
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#SC:1"))//sensor config
                        {
                            checkit = 1;
                        }
                        else if (readingval.Text.Contains("#00:2") || readingval.Text.Contains("#SC:2"))
                        {
                            checkit = 2;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 2;
                }
                else if (checkit == 1)
                {
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#DS:1"))
                        {
                            checkit = 3;
                        }
                        else if (readingval.Text.Contains("#00:2") || readingval.Text.Contains("#DS:2"))
                        {
                            checkit = 4;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 4;
                }
                else if (checkit == 3)
                {
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#PK:1"))
                        {
                            checkit = 5;
                        }
                        else if (readingval.Text.Contains("#00:2") || readingval.Text.Contains("#PK:2"))
                        {
                            checkit = 6;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 6;
                }
                else if (checkit == 5)
                {
                    // The "#TC" step allows 20 ticks and the others allow 10, all counted on the
                    // same retryval.
                    if (retryval < 20)
                    {
                        if (readingval.Text.Contains("#TC:1"))
                        {
                            checkit = 7;
                        }
                        else if (readingval.Text.Contains("#00:2") || readingval.Text.Contains("#TC:2"))
                        {
                            checkit = 8;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 8;
                }
                else if (checkit == 7)
                {
                    if (retryval < 10)
                    {
                        // sensortype is lowercased before comparison, so letter case does not
                        // change which tag is expected: the listed types expect "#SP", and all
                        // others expect "#TP". A null sensortype throws at ToLower.
                        if (globalclass.sensortype.ToLower() == "el-wifi-dtc" || globalclass.sensortype.ToLower() == "el-wifi-tc" || globalclass.sensortype.ToLower().Contains("el-wifi-dtp"))
                        {
                            if (readingval.Text.Contains("#SP:1"))
                            {
                                checkit = 9;
                            }
                            else if (readingval.Text.Contains("#00:2") || readingval.Text.Contains("#SP:2"))
                            {
                                checkit = 10;
                            }
                            else if (readingval.Text.Contains("#CT"))
                            {
                                checkit = 100;
                            }
                        }
                        else
                        {
                            if (readingval.Text.Contains("#TP:1"))
                            {
                                checkit = 9;
                            }
                            else if (readingval.Text.Contains("#00:2") || readingval.Text.Contains("#TP:2"))
                            {
                                checkit = 10;
                            }
                            else if (readingval.Text.Contains("#CT"))
                            {
                                checkit = 100;
                            }
                        }
                    }
                    else
                        checkit = 10;
                }
                else if (checkit == 9)
                {
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#SM:1"))
                        {
                            checkit = 11;
                        }
                        else if (readingval.Text.Contains("#00:2") || readingval.Text.Contains("#SM:2"))
                        {
                            checkit = 12;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 12;
                }
                else if (checkit == 11)
                {
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#AS:1"))
                        {
                            checkit = 13;
                        }
                        else if (readingval.Text.Contains("#00:2") || readingval.Text.Contains("#AS:2"))
                        {
                            checkit = 14;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 14;
                }
                else if (checkit == 13)
                {
                    // This step expects "#AS" again. Because readingval is not cleared between
                    // steps, the "#AS:1" that moved checkit from 11 to 13 is still in the buffer
                    // and matches here on the next tick, unless the buffer is cleared in between.
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#AS:1"))
                        {
                            checkit = 15;
                        }
                        else if (readingval.Text.Contains("#00:2") || readingval.Text.Contains("#AS:2"))
                        {
                            checkit = 16;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 16;
                }
            }
            else if (whatdoin == 11) //do the wireless scan and see if we are found
            {
                // Mode 11 runs two range steps, "#DR" then "#DG", and the second runs after either
                // result of the first.
                retryval++;
                if (checkit < 1)
                {
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#DR:1"))
                        {
                            checkit = 1;
                        }
                        else if (readingval.Text.Contains("#00:2") || readingval.Text.Contains("#DR:2"))
                        {
                            checkit = 2;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 2;
                }
                else if (checkit < 3)
                {
                    if (retryval < 10)
                    {
                        if (readingval.Text.Contains("#DG:1"))
                        {
                            checkit = 3;
                        }
                        else if (readingval.Text.Contains("#00:2") || readingval.Text.Contains("#DG:2"))
                        {
                            checkit = 4;
                        }
                        else if (readingval.Text.Contains("#CT"))
                        {
                            checkit = 100;
                        }
                    }
                    else
                        checkit = 4;
                }
            }
        }

        /// <summary>
        /// SerialPort raises DataReceived on a worker thread, so the read is queued to the UI
        /// thread with BeginInvoke on readingval instead of touching the text box here. Exceptions,
        /// such as the box's handle not existing yet or being gone during closing, are ignored, and
        /// the data for that notification stays unread until a later call.
        /// </summary>
        private void serialPort1_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                readingval.BeginInvoke(new myDelegate(myMethod));
            }
            catch
            {
                //do nothin
            }
        }

        /// <summary>
        /// Runs on the UI thread and appends whatever text the port has buffered to readingval.
        /// Replies split across several events therefore join up in the box, where checktimer_Tick
        /// searches them. Errors, such as reading from a port that has already closed, are ignored.
        /// </summary>
        public void myMethod()
        {
            try
            {
                readingval.AppendText(serialPort1.ReadExisting());
            }
            catch
            {
            }
        }

        /// <summary>
        /// checkit is set to 200 first, a value no step test accepts, so a tick during closing does
        /// not advance a sequence. The port's buffers are then discarded and the port closed, with
        /// any error ignored so that closing goes ahead.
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
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Checking cancelit stops the polling timer, parks checkit at 200 and starts resetTimer.
        /// Unchecking does nothing, including the uncheck that resetTimer_Tick performs. checktimer
        /// stays disabled afterwards, since nothing here re-enables it.
        /// </summary>
        private void cancelit_CheckedChanged(object sender, EventArgs e)
        {
            if (cancelit.Checked == true)
            {
                checktimer.Enabled = false;
                checkit = 200;
                resetTimer.Enabled = true;
            }
        }

        /// <summary>
        /// Runs once: the timer disables itself first, then clears the cancel box, which raises
        /// CheckedChanged again with Checked false. It then returns checkit to 0, the state in
        /// which step one of every mode waits. retryval is not reset here.
        /// </summary>
        private void resetTimer_Tick(object sender, EventArgs e)
        {
            resetTimer.Enabled = false;
            cancelit.Checked = false;
            checkit = 0;
        }

        /// <summary>
        /// Disposes the components container, if one was created, only when called through Dispose
        /// rather than from a finalizer. The base Form then releases its own controls and handle.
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
