/*
 * Runs a serial handshake that sends Wi-Fi network settings to the sensor, can send its security
 * credentials, asks which IPv4 address it got, and checks that address against the PC's own
 * network interfaces. After each command, runNetworkTest loops on Application.DoEvents until the
 * shared checkit field, which code outside this method moves forward, reaches the stage the next
 * step expects. The value of checkit then picks the next command, the #AK recovery path at 100, or
 * a false return. The method reads and writes shared settings in globalclass, and leaves a
 * user-facing reason in globalclass.extranet on two failure paths. A change of host address, or a
 * successful recovery, restarts the whole sequence from the #PS command.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.IO.Ports;

namespace WiFi_TH
{
    public partial class serialportform : System.Windows.Forms.Form
    {
        /// <summary>
        /// Returns true only when the sensor reports a non-empty address and either cloud mode is
        /// on or an active local adapter on the same subnet matches the stored host address. Every
        /// other path returns false, including any exception. The secure checkbox decides whether
        /// the credential step runs. The password argument is sent only for the WEP, WPA and WPA2
        /// settings; the enterprise setting sends its own stored username and password instead.
        /// </summary>
        public bool runNetworkTest(System.Windows.Forms.CheckBox secure, string password, string keyno)
        {
            // Cleared first so that a reason left by an earlier run is not shown after this one.
            // Only the "not the same router" and "no IP address" paths fill it again; every other
            // false return leaves it empty.
            globalclass.extranet = "";

            // readingval holds the reply text collected for the current command, and is read back
            // after the #AN request, so it must start empty.
            readingval.Text = "";
            // Sets the shared whatdoin field to 3 before any command is written to the port.
            whatdoin = 3;
            // Counts failed #AK recovery attempts for the whole call. It is not reset when a
            // recovery succeeds, so failures add up across every recovery in one call: answers
            // that fail with rtr at 0, 1 and 2 each retry, and the fourth failure returns false.
            int rtr = 0;
            int ips = 0;

            //now we have to see if the network is correct
            try
            {
                // Each pass rebuilds the #PS command from the current globalclass values. A pass
                // repeats only through continue, after the host address was replaced or after an
                // #AK recovery succeeded. The break at the end exits when the first reply is
                // neither stage 1 nor 100.
                while (true)
                {
                    // These defaults hold for DHCP setups: the stored subnet, sensor address and
                    // channel value go into the subnet, sensor and gateway fields as they are,
                    // without the zero padding the static branch applies.
                    string netcommand = "";
                    string netsubnet = globalclass.subnet;
                    string netsensor = globalclass.sensorip;
                    string netgateway = globalclass.channel;
                    string nettype = "";

                    if (globalclass.staticipaddr != "")
                    {
                        string[] netsvs = globalclass.staticsubnet.Split(new char[]{'.'});
                        netsubnet = Convert.ToInt32(netsvs[0]).ToString("D3") + "." + Convert.ToInt32(netsvs[1]).ToString("D3") + "." + Convert.ToInt32(netsvs[2]).ToString("D3") + "." + Convert.ToInt32(netsvs[3]).ToString("D3");
                        string[] netipvs = globalclass.staticipaddr.Split(new char[] { '.' });
                        netsensor = Convert.ToInt32(netipvs[0]).ToString("D3") + "." + Convert.ToInt32(netipvs[1]).ToString("D3") + "." + Convert.ToInt32(netipvs[2]).ToString("D3") + "." + Convert.ToInt32(netipvs[3]).ToString("D3");
                        string[] netgwvs = globalclass.staticgateway.Split(new char[] { '.' });
                        netgateway = Convert.ToInt32(netgwvs[0]).ToString("D3") + "." + Convert.ToInt32(netgwvs[1]).ToString("D3") + "." + Convert.ToInt32(netgwvs[2]).ToString("D3") + "." + Convert.ToInt32(netgwvs[3]).ToString("D3");
                        // The network type field combines two flags: static with cloud gives "0",
                        // static without cloud gives "4", DHCP with cloud gives "1", and DHCP
                        // without cloud gives "5".
                        if (globalclass.doingCloud == true)
                        {
                            nettype = "0";
                        }
                        else
                        {
                            nettype = "4";
                        }
                    }
                    else
                    {
                        if (globalclass.doingCloud == true)
                        {
                            nettype = "1";
                        }
                        else
                        {
                            nettype = "5";
                        }
                    }

                    // The MAC field stays empty unless lockapmac is set. An empty MAC leaves two
                    // adjacent commas in the command, so every later field keeps its position.
                    string mac = "";
                    if (globalclass.lockapmac != "")
                    {
                        // Colons become dots, so "AA:BB:CC:DD:EE:FF" is sent as
                        // "AA.BB.CC.DD.EE.FF".
                        mac = globalclass.lockapmac.Replace(':', '.');
                    }



                    // sensorfv is parsed with the invariant culture, so "3.5" reads as 3.5
                    // whatever the PC's decimal separator is. A non-numeric version string throws,
                    // and the method returns false through the outer catch.
                    if (Convert.ToDouble(globalclass.sensorfv, System.Globalization.CultureInfo.InvariantCulture) > 3 || (globalclass.sensortype.ToLower().Contains("alert") == true))
                    {
                        if (globalclass.doingCloud == false)
                        {
                            // Field order of the #PS command: SSID, MAC, gateway, host IP, sensor
                            // IP, subnet mask, the fixed values 8010 and 1024, then the network
                            // type digit.
                            netcommand = "#PS=" + globalclass.ssid + "," + mac + "," + netgateway + "," + globalclass.hostip + "," + netsensor + "," + netsubnet + ",8010,1024," + nettype + System.Environment.NewLine;
                        }
                        else
                        {
                            netcommand = "#PS=" + globalclass.ssid + "," + mac + "," + netgateway + "," + globalclass.hostip + "," + netsensor + "," + netsubnet + ",8010,1024," + nettype + System.Environment.NewLine;
                        }
                    }
                    else
                    {
                        netcommand = "#PS=" + globalclass.ssid + "," + mac + "," + netgateway + "," + globalclass.hostip + "," + netsensor + "," + netsubnet + ",8010,1024," + nettype + System.Environment.NewLine;
                    }

                    // SerialPort.WriteLine appends the port's own NewLine setting after the
                    // Environment.NewLine already at the end of the string.
                    serialPort1.WriteLine(netcommand);
                    // checkit restarts at 0 so that this wait measures progress from the
                    // beginning. retryval is cleared for the same reason before the timer starts.
                    checkit = 0;
                    retryval = 0;
                    checktimer.Enabled = true;
                    // Nothing inside this loop changes checkit. It exits once some other code sets
                    // checkit to 1 or higher, and DoEvents keeps window messages flowing
                    // meanwhile.
                    while (checkit < 1)
                    {
                        Application.DoEvents();
                    }
                    // The timer is stopped before the result is read, so a late tick cannot change
                    // checkit during the branching below.
                    checktimer.Enabled = false;

                    // Stage 1 continues with #PK. A value of 100 goes to the #AK recovery at the
                    // bottom of the loop, and any other value breaks out and returns false.
                    if (checkit == 1)
                    {
                        // Discarding both buffers drops any leftover bytes from the #PS exchange,
                        // so they cannot be mistaken for the #PK reply.
                        serialPort1.DiscardInBuffer();
                        serialPort1.DiscardOutBuffer();
                        readingval.Text = null;
                        retryval = 0;
                        // checkit is moved straight to 3, so the next wait, which ends at 5 or
                        // above, is counted from that point.
                        checkit = 3;
                        if (checkit == 3)
                        {
                            serialPort1.DiscardInBuffer();
                            serialPort1.DiscardOutBuffer();
                            readingval.Text = null;
                            retryval = 0;
                            // #PK is sent, and the method waits for checkit to reach 5.
                            serialPort1.WriteLine("#PK" + System.Environment.NewLine);
                            checktimer.Enabled = true;
                            while (checkit < 5)
                            {
                                Application.DoEvents();
                            }
                            // Stage 5 moves on to credentials or to the address request. A value
                            // of 100 is handled by the recovery at the end of this block, and
                            // other values return false.
                            if (checkit == 5)
                            {
                                // With the box checked, the credentials are sent and confirmed
                                // with a second #PK. Unchecked, the else branch below skips
                                // straight to the #AN address request.
                                if (secure.Checked == true)
                                {
                                    serialPort1.DiscardInBuffer();
                                    serialPort1.DiscardOutBuffer();
                                    readingval.Text = null;
                                    retryval = 0;
                                    // The security setting is compared in lower case. Each branch
                                    // also sets lookfor to the reply prefix for its own command,
                                    // for the code outside this method that matches replies.
                                    if (globalclass.security.ToLower() == "wep")
                                    {
                                        // The WEP form puts a literal "1," before the password.
                                        serialPort1.WriteLine("#S1=1," + password + System.Environment.NewLine);
                                        lookfor = "#S1:";
                                    }
                                    else if (globalclass.security.ToLower() == "wpa2")
                                    {
                                        // WPA2 sends the password alone after "#S3=".
                                        serialPort1.WriteLine("#S3=" + password + System.Environment.NewLine);
                                        lookfor = "#S3:";
                                    }
                                    else if (globalclass.security.ToLower() == "wpa")
                                    {
                                        // WPA sends the password alone after "#S2=".
                                        serialPort1.WriteLine("#S2=" + password + System.Environment.NewLine);
                                        lookfor = "#S2:";
                                    }
                                    else if(globalclass.security.ToLower() == "enterprise")
                                    {
                                        // The enterprise form sends the stored authentication
                                        // value, the literal MSCHAP, the stored username and
                                        // password, and a trailing 0; the password argument is not
                                        // used here.
                                        serialPort1.WriteLine("#S4=" + globalclass.entauthentication + ",MSCHAP," + globalclass.entusername + "," + globalclass.entpassword + ",0" + System.Environment.NewLine);
                                        lookfor = "#S4:";
                                    }
                                    // If the security setting matches none of the four names, no
                                    // command is sent and lookfor keeps its earlier value, but
                                    // this wait still runs until checkit reaches 7.
                                    checktimer.Enabled = true;
                                    while (checkit < 7)
                                    {
                                        Application.DoEvents();
                                    }
                                    checktimer.Enabled = false;
                                    // Stage 7 leads to a second #PK. A value of 100 leads to the
                                    // recovery after this block, and other values return false.
                                    if (checkit == 7)
                                    {
                                        serialPort1.DiscardInBuffer();
                                        serialPort1.DiscardOutBuffer();
                                        readingval.Text = null;
                                        retryval = 0;
                                        // This #PK follows the credentials; the method waits for
                                        // checkit to reach 9.
                                        serialPort1.WriteLine("#PK" + System.Environment.NewLine);
                                        checktimer.Enabled = true;
                                        while (checkit < 9)
                                        {
                                            Application.DoEvents();
                                        }
                                        checktimer.Enabled = false;
                                        // Stage 9 is followed at once by a jump to 11, so the #AN
                                        // wait below ends at 13.
                                        if (checkit == 9)
                                        {
                                            serialPort1.DiscardInBuffer();
                                            serialPort1.DiscardOutBuffer();
                                            readingval.Text = null;
                                            retryval = 0;
                                            checkit = 11;
                                            if (checkit == 11)
                                            {
                                                serialPort1.DiscardInBuffer();
                                                serialPort1.DiscardOutBuffer();
                                                readingval.Text = null;
                                                retryval = 0;
                                                // #AN asks the sensor for its address; the reply
                                                // text is read from readingval once checkit reaches
                                                // 13.
                                                serialPort1.WriteLine("#AN" + System.Environment.NewLine);
                                                checktimer.Enabled = true;
                                                while (checkit < 13)
                                                {
                                                    Application.DoEvents();
                                                }
                                                checktimer.Enabled = false;
                                                // Stage 13 means an address reply is expected in
                                                // readingval. Any other value is handled by the
                                                // checks after this block.
                                                if (checkit == 13)
                                                {
                                                    string ip = readingval.Text.Replace("#AN:1", "").Replace(":", "");
                                                    // An empty result means the sensor reported no
                                                    // address, and the method reports the DHCP message
                                                    // below.
                                                    if (ip != null && ip != "")
                                                    {
                                                        // In cloud mode the local subnet check is skipped
                                                        // and any non-empty address returns true.
                                                        if (globalclass.doingCloud == false)
                                                        {
                                                            // The sensor's octets are kept as text and converted
                                                            // one at a time during the subnet test.
                                                            string[] ipsplit = ip.Split(new char[] { '.' });

                                                            // The table collects every candidate local address
                                                            // so the candidates can be sorted by mask width. The
                                                            // three lists then hold the sorted address, mask and
                                                            // adapter description, with matching indexes.
                                                            ArrayList network = new ArrayList();
                                                            ArrayList subnet = new ArrayList();
                                                            ArrayList adaptor = new ArrayList();

                                                            DataTable myTable = new DataTable();

                                                            DataColumn column1 = new DataColumn("hostip", Type.GetType("System.String"));
                                                            DataColumn column2 = new DataColumn("subnet", Type.GetType("System.String"));
                                                            DataColumn column3 = new DataColumn("adaptor", Type.GetType("System.String"));
                                                            // so is the sort key. It is filled below from the
                                                            // mask, and it is left empty for masks that have
                                                            // none of their first three octets equal to 255.
                                                            DataColumn column4 = new DataColumn("so", Type.GetType("System.Int32"));

                                                            myTable.Columns.Add(column1);
                                                            myTable.Columns.Add(column2);
                                                            myTable.Columns.Add(column3);
                                                            myTable.Columns.Add(column4);
                                                            // Every network interface on the PC is scanned.
                                                            // Which interfaces are kept depends on whether an
                                                            // adapter has already been chosen in
                                                            // globalclass.networkadaptor.
                                                            foreach (System.Net.NetworkInformation.NetworkInterface adapter in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
                                                            {
                                                                // If no adapter is chosen yet, every interface that
                                                                // is Up is considered.
                                                                if (globalclass.networkadaptor == "")
                                                                {
                                                                    if (adapter.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
                                                                    {
                                                                        System.Net.NetworkInformation.IPInterfaceProperties properties = adapter.GetIPProperties();
                                                                        string myipstring = "";
                                                                        foreach (System.Net.NetworkInformation.UnicastIPAddressInformation ips2 in properties.UnicastAddresses)
                                                                        {
                                                                            if (ips2.IPv4Mask != null && ips2.IPv4Mask.ToString() != "0.0.0.0")
                                                                            {
                                                                                DataRow drow = myTable.Rows.Add();
                                                                                drow[2] = adapter.Description;
                                                                                string[] sv = ips2.Address.ToString().Split(new char[] { '.' });
                                                                                // The address is zero-padded in the same three-digit
                                                                                // form used for globalclass.hostip, so the string
                                                                                // comparison against hostip further down compares
                                                                                // like with like.
                                                                                myipstring = Convert.ToInt32(sv[0]).ToString("D3") + "." + Convert.ToInt32(sv[1]).ToString("D3") + "." + Convert.ToInt32(sv[2]).ToString("D3") + "." + Convert.ToInt32(sv[3]).ToString("D3");
                                                                                drow[0] = myipstring;
                                                                                sv = ips2.IPv4Mask.ToString().Split(new char[] { '.' });
                                                                                // sv now holds the mask octets. The checks below
                                                                                // read these octets, not the address octets.
                                                                                myipstring = Convert.ToInt32(sv[0]).ToString("D3") + "." + Convert.ToInt32(sv[1]).ToString("D3") + "." + Convert.ToInt32(sv[2]).ToString("D3") + "." + Convert.ToInt32(sv[3]).ToString("D3");
                                                                                drow[1] = myipstring;
                                                                                if (Convert.ToInt16(sv[2]) == 255)
                                                                                {
                                                                                    drow[3] = 1;
                                                                                }
                                                                                else if (Convert.ToInt16(sv[1]) == 255)
                                                                                {
                                                                                    drow[3] = 2;
                                                                                }
                                                                                else if (Convert.ToInt16(sv[0]) == 255)
                                                                                {
                                                                                    drow[3] = 3;
                                                                                }
                                                                                // AcceptChanges marks the row Unchanged, and such
                                                                                // rows are still included by the CurrentRows filter
                                                                                // used below.
                                                                                drow.AcceptChanges();
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                                else
                                                                {
                                                                    // When an adapter is already chosen, only the
                                                                    // interface whose description matches it is used.
                                                                    // The match ignores case and surrounding spaces.
                                                                    if (adapter.Description.ToLower().Trim() == globalclass.networkadaptor.ToLower().Trim())
                                                                    {
                                                                        // The chosen adapter must still be Up. If it is down
                                                                        // or missing, the table stays empty and the check
                                                                        // fails with the "not the same router" message.
                                                                        if (adapter.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
                                                                        {
                                                                            System.Net.NetworkInformation.IPInterfaceProperties properties = adapter.GetIPProperties();
                                                                            string myipstring = "";
                                                                            foreach (System.Net.NetworkInformation.UnicastIPAddressInformation ips2 in properties.UnicastAddresses)
                                                                            {
                                                                                if (ips2.IPv4Mask != null && ips2.IPv4Mask.ToString() != "0.0.0.0")
                                                                                {
                                                                                    // Same row layout as the unfiltered branch: padded
                                                                                    // address, padded mask, description and mask-width
                                                                                    // key.
                                                                                    DataRow drow = myTable.Rows.Add();
                                                                                    drow[2] = adapter.Description;
                                                                                    string[] sv = ips2.Address.ToString().Split(new char[] { '.' });
                                                                                    myipstring = Convert.ToInt32(sv[0]).ToString("D3") + "." + Convert.ToInt32(sv[1]).ToString("D3") + "." + Convert.ToInt32(sv[2]).ToString("D3") + "." + Convert.ToInt32(sv[3]).ToString("D3");
                                                                                    drow[0] = myipstring;
                                                                                    sv = ips2.IPv4Mask.ToString().Split(new char[] { '.' });
                                                                                    myipstring = Convert.ToInt32(sv[0]).ToString("D3") + "." + Convert.ToInt32(sv[1]).ToString("D3") + "." + Convert.ToInt32(sv[2]).ToString("D3") + "." + Convert.ToInt32(sv[3]).ToString("D3");
                                                                                    drow[1] = myipstring;
                                                                                    // The same mask-width ranking applies, so both
                                                                                    // branches sort their rows alike.
                                                                                    if (Convert.ToInt16(sv[2]) == 255)
                                                                                    {
                                                                                        drow[3] = 1;
                                                                                    }
                                                                                    else if (Convert.ToInt16(sv[1]) == 255)
                                                                                    {
                                                                                        drow[3] = 2;
                                                                                    }
                                                                                    else if (Convert.ToInt16(sv[0]) == 255)
                                                                                    {
                                                                                        drow[3] = 3;
                                                                                    }
                                                                                    drow.AcceptChanges();
                                                                                }
                                                                            }
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                            // foundmatch records whether a row on the sensor's
                                                            // subnet agrees with the stored host address.
                                                            // hostchanged records whether the host address was
                                                            // replaced, which forces another pass.
                                                            bool foundmatch = false;
                                                            bool hostchanged = false;
                                                            // The view orders the rows by so in ascending order,
                                                            // so adapters with narrower masks are tried first.
                                                            // The rows are copied into the lists in that order.
                                                            DataView dv = new DataView(myTable);
                                                            dv.RowStateFilter = DataViewRowState.CurrentRows;
                                                            dv.Sort = ("SO asc");
                                                            for (int rww = 0; rww < dv.Count; rww++)
                                                            {
                                                                network.Add(dv[rww][0]);
                                                                subnet.Add(dv[rww][1]);
                                                                adaptor.Add(dv[rww][2]);
                                                            }
                                                            // The view and table are disposed of here; the
                                                            // comparison below works only on the values copied
                                                            // into the lists.
                                                            dv.Dispose();
                                                            myTable.Dispose();
                                                            // Candidates are tried in sorted order, and the
                                                            // first row that passes the subnet test ends the
                                                            // loop.
                                                            for (int tt = 0; tt < network.Count; tt++)
                                                            {
                                                                string[] nws = network[tt].ToString().Split(new char[] { '.' });
                                                                // If the sensor's address or a local address has
                                                                // fewer than four dotted parts, for example
                                                                // "192.168.1", the method returns false without
                                                                // setting a message.
                                                                if (ipsplit.Length < 4 || nws.Length < 4)
                                                                {
                                                                    return false;
                                                                }
                                                                string[] sbs = subnet[tt].ToString().Split(new char[] { '.' });
                                                                bool foundsetup = true;
                                                                if (Convert.ToInt16(sbs[0]) == 255)
                                                                {
                                                                    if (Convert.ToInt16(ipsplit[0]) != Convert.ToInt16(nws[0]))
                                                                    {
                                                                        foundsetup = false;
                                                                    }
                                                                }
                                                                if (Convert.ToInt16(sbs[1]) == 255)
                                                                {
                                                                    if (Convert.ToInt16(ipsplit[1]) != Convert.ToInt16(nws[1]))
                                                                    {
                                                                        foundsetup = false;
                                                                    }
                                                                }
                                                                if (Convert.ToInt16(sbs[2]) == 255)
                                                                {
                                                                    if (Convert.ToInt16(ipsplit[2]) != Convert.ToInt16(nws[2]))
                                                                    {
                                                                        foundsetup = false;
                                                                    }
                                                                }
                                                                if (foundsetup == true)
                                                                {
                                                                    foundmatch = true;
                                                                    if (network[tt].ToString() != globalclass.hostip)
                                                                    {
                                                                        ips++;
                                                                        globalclass.hostip = network[tt].ToString();
                                                                        globalclass.subnet = subnet[tt].ToString();
                                                                        foundmatch = false;
                                                                        hostchanged = true;
                                                                        break;
                                                                    }
                                                                    else
                                                                    {
                                                                        // When the host address already agrees, the adapter
                                                                        // description is stored so that later runs look only
                                                                        // at this adapter.
                                                                        globalclass.networkadaptor = adaptor[tt].ToString();
                                                                        break;
                                                                    }
                                                                }
                                                            }
                                                            if (hostchanged == true)
                                                            {
                                                                // Restarts the whole sequence from #PS with the
                                                                // updated host address and subnet.
                                                                continue;
                                                            }
                                                            if (foundmatch == false)
                                                            {
                                                                // Reached when no row matched, including when no
                                                                // usable adapter was found at all. The message shows
                                                                // the sensor's address next to the stored host
                                                                // address.
                                                                globalclass.extranet = "\nThe " + Config.sensorname + " and PC are not connected to the same router, please check and try again " + ip + " <> " + globalclass.hostip;
                                                                return false;
                                                            }
                                                        }
                                                        // Reached in cloud mode, or when a local adapter on
                                                        // the same subnet already agreed with the stored
                                                        // host address.
                                                        return true;
                                                    }
                                                    // An empty address after the prefix was stripped is
                                                    // treated as the router giving the sensor no DHCP
                                                    // lease.
                                                    globalclass.extranet = "\nThe " + Config.sensorname + " was not assigned an IP address, please enable DHCP on the router";
                                                    return false;
                                                }
                                                // After the #AN wait, any value other than 13 or 100
                                                // returns false here, so the block below runs only
                                                // for 100.
                                                if (checkit != 100)
                                                {
                                                    return false;
                                                }
                                            }
                                            if (checkit == 100)
                                            {
                                                // Recovery loop: #AK is sent until checkit reaches
                                                // exactly 101, with failures counted in rtr across
                                                // the whole call.
                                                while (true)
                                                {
                                                    // The port is reopened if it was closed. If Open
                                                    // fails, the exception ends the call with false
                                                    // through the outer catch.
                                                    if (!serialPort1.IsOpen)
                                                    {
                                                        serialPort1.Open();
                                                    }
                                                    // retryval and readingval are reset after the write,
                                                    // before the timer starts, so the wait starts from a
                                                    // clean reply buffer.
                                                    serialPort1.WriteLine("#AK" + Environment.NewLine);
                                                    retryval = 0;
                                                    readingval.Text = "";
                                                    // Recovery waits use a 500 ms timer interval, and
                                                    // that interval stays set for every later wait in
                                                    // this call.
                                                    checktimer.Interval = 500;
                                                    checktimer.Enabled = true;
                                                    // The wait ends at 101 or above; only exactly 101
                                                    // counts as success, and any higher value is treated
                                                    // as a failed attempt.
                                                    while (checkit < 101)
                                                    {
                                                        Application.DoEvents();
                                                    }
                                                    checktimer.Enabled = false;
                                                    // A successful #AK answer leaves the retry loop; the
                                                    // continue below then restarts the sequence from
                                                    // #PS.
                                                    if (checkit == 101)
                                                    {
                                                        break;
                                                    }
                                                    else
                                                    {
                                                        // After three retries, the fourth failure resets the
                                                        // counter and returns false without a message.
                                                        if (rtr >= 3)
                                                        {
                                                            rtr = 0;
                                                            return false;
                                                        }
                                                        else
                                                        {
                                                            // Setting checkit back to 100 lets the next attempt
                                                            // wait for 101 again, starting from a known value.
                                                            rtr++;
                                                            checkit = 100;
                                                        }
                                                    }
                                                }
                                                // After a successful recovery, the whole handshake
                                                // starts over from the #PS command.
                                                continue;
                                            }
                                            return false;
                                        }
                                        // A value of 100 after the second #PK wait uses the same
                                        // recovery sequence.
                                        if (checkit == 100)
                                        {
                                            // Same #AK retry loop as above; rtr carries over from
                                            // any earlier recovery in this call.
                                            while (true)
                                            {
                                                if (!serialPort1.IsOpen)
                                                {
                                                    serialPort1.Open();
                                                }
                                                serialPort1.WriteLine("#AK" + Environment.NewLine);
                                                retryval = 0;
                                                readingval.Text = "";
                                                // As in the other recovery loops, this interval
                                                // change lasts for the rest of the call.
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
                                                    if (rtr >= 3)
                                                    {
                                                        rtr = 0;
                                                        return false;
                                                    }
                                                    else
                                                    {
                                                        rtr++;
                                                        checkit = 100;
                                                    }
                                                }
                                            }
                                            // A successful recovery here also restarts the
                                            // handshake from #PS.
                                            continue;
                                        }
                                        // After the second #PK wait, any value other than 9 or 100
                                        // ends the call with false.
                                        return false;
                                    }
                                    // A value of 100 after the credential wait enters the same #AK
                                    // recovery sequence.
                                    if (checkit == 100)
                                    {
                                        // Each failed attempt increments rtr and retries; the
                                        // fourth failure in this call returns false.
                                        while (true)
                                        {
                                            if (!serialPort1.IsOpen)
                                            {
                                                serialPort1.Open();
                                            }
                                            // #AK is written with the same double line ending as
                                            // the other commands.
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
                                                if (rtr >= 3)
                                                {
                                                    rtr = 0;
                                                    return false;
                                                }
                                                else
                                                {
                                                    rtr++;
                                                    checkit = 100;
                                                }
                                            }
                                        }
                                        // After recovery the handshake restarts from #PS, so the
                                        // credentials are sent again.
                                        continue;
                                    }
                                    // Any other result after the credential command returns false.
                                    return false;
                                }
                                else
                                {
                                    // Without security, checkit is set to 9 and then to 11,
                                    // skipping the credential and second #PK stages, so the #AN
                                    // wait below still ends at 13.
                                    checkit = 9;
                                    serialPort1.DiscardInBuffer();
                                    serialPort1.DiscardOutBuffer();
                                    readingval.Text = null;
                                    retryval = 0;
                                    checkit = 11;
                                    if (checkit == 11)
                                    {
                                        serialPort1.DiscardInBuffer();
                                        serialPort1.DiscardOutBuffer();
                                        readingval.Text = null;
                                        retryval = 0;
                                        // #AN is sent; the address reply is read once checkit
                                        // reaches 13.
                                        serialPort1.WriteLine("#AN" + System.Environment.NewLine);
                                        checktimer.Enabled = true;
                                        while (checkit < 13)
                                        {
                                            Application.DoEvents();
                                        }
                                        checktimer.Enabled = false;
                                        // Same stage-13 check as in the secured path.
                                        if (checkit == 13)
                                        {
                                            string ip = readingval.Text.Replace("#AN:1", "").Replace(":", "").Replace("\r\n", "");
                                            // As in the secured path, an empty result leads to the
                                            // DHCP message.
                                            if (ip != null && ip != "")
                                            {
                                                // Cloud mode skips the subnet comparison and returns
                                                // true.
                                                if (globalclass.doingCloud == false)
                                                {
                                                    string[] ipsplit = ip.Split(new char[] { '.' });

                                                    ArrayList network = new ArrayList();
                                                    ArrayList subnet = new ArrayList();
                                                    ArrayList adaptor = new ArrayList();

                                                    // The table is rebuilt on every pass, so an adapter
                                                    // that changed state since the previous pass is seen
                                                    // fresh.
                                                    DataTable myTable = new DataTable();

                                                    DataColumn column1 = new DataColumn("hostip", Type.GetType("System.String"));
                                                    DataColumn column2 = new DataColumn("subnet", Type.GetType("System.String"));
                                                    DataColumn column3 = new DataColumn("adaptor", Type.GetType("System.String"));
                                                    DataColumn column4 = new DataColumn("so", Type.GetType("System.Int32"));

                                                    myTable.Columns.Add(column1);
                                                    myTable.Columns.Add(column2);
                                                    myTable.Columns.Add(column3);
                                                    myTable.Columns.Add(column4);
                                                    // Interfaces are scanned with the same adapter
                                                    // filter as in the secured path.
                                                    foreach (System.Net.NetworkInformation.NetworkInterface adapter in System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces())
                                                    {
                                                        // No adapter chosen yet: every interface that is Up
                                                        // contributes its masked IPv4 addresses.
                                                        if (globalclass.networkadaptor == "")
                                                        {
                                                            if (adapter.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
                                                            {
                                                                System.Net.NetworkInformation.IPInterfaceProperties properties = adapter.GetIPProperties();
                                                                string myipstring = "";
                                                                foreach (System.Net.NetworkInformation.UnicastIPAddressInformation ips2 in properties.UnicastAddresses)
                                                                {
                                                                    // Only addresses with a non-null, non-zero IPv4 mask
                                                                    // become rows.
                                                                    if (ips2.IPv4Mask != null && ips2.IPv4Mask.ToString() != "0.0.0.0")
                                                                    {
                                                                        DataRow drow = myTable.Rows.Add();
                                                                        drow[2] = adapter.Description;
                                                                        string[] sv = ips2.Address.ToString().Split(new char[] { '.' });
                                                                        myipstring = Convert.ToInt32(sv[0]).ToString("D3") + "." + Convert.ToInt32(sv[1]).ToString("D3") + "." + Convert.ToInt32(sv[2]).ToString("D3") + "." + Convert.ToInt32(sv[3]).ToString("D3");
                                                                        drow[0] = myipstring;
                                                                        // From here sv holds the mask octets used for the
                                                                        // ranking below.
                                                                        sv = ips2.IPv4Mask.ToString().Split(new char[] { '.' });
                                                                        myipstring = Convert.ToInt32(sv[0]).ToString("D3") + "." + Convert.ToInt32(sv[1]).ToString("D3") + "." + Convert.ToInt32(sv[2]).ToString("D3") + "." + Convert.ToInt32(sv[3]).ToString("D3");
                                                                        drow[1] = myipstring;
                                                                        // The ranking is the same: third mask octet 255
                                                                        // gives 1, second gives 2, first gives 3, and
                                                                        // otherwise so stays empty.
                                                                        if (Convert.ToInt16(sv[2]) == 255)
                                                                        {
                                                                            drow[3] = 1;
                                                                        }
                                                                        else if (Convert.ToInt16(sv[1]) == 255)
                                                                        {
                                                                            drow[3] = 2;
                                                                        }
                                                                        else if (Convert.ToInt16(sv[0]) == 255)
                                                                        {
                                                                            drow[3] = 3;
                                                                        }
                                                                        drow.AcceptChanges();
                                                                    }
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // With a stored adapter, only the interface whose
                                                            // description equals it, ignoring case and spaces,
                                                            // is scanned.
                                                            if (adapter.Description.ToLower().Trim() == globalclass.networkadaptor.ToLower().Trim())
                                                            {
                                                                if (adapter.OperationalStatus == System.Net.NetworkInformation.OperationalStatus.Up)
                                                                {
                                                                    System.Net.NetworkInformation.IPInterfaceProperties properties = adapter.GetIPProperties();
                                                                    string myipstring = "";
                                                                    foreach (System.Net.NetworkInformation.UnicastIPAddressInformation ips2 in properties.UnicastAddresses)
                                                                    {
                                                                        if (ips2.IPv4Mask != null && ips2.IPv4Mask.ToString() != "0.0.0.0")
                                                                        {
                                                                            DataRow drow = myTable.Rows.Add();
                                                                            drow[2] = adapter.Description;
                                                                            string[] sv = ips2.Address.ToString().Split(new char[] { '.' });
                                                                            myipstring = Convert.ToInt32(sv[0]).ToString("D3") + "." + Convert.ToInt32(sv[1]).ToString("D3") + "." + Convert.ToInt32(sv[2]).ToString("D3") + "." + Convert.ToInt32(sv[3]).ToString("D3");
                                                                            drow[0] = myipstring;
                                                                            sv = ips2.IPv4Mask.ToString().Split(new char[] { '.' });
                                                                            myipstring = Convert.ToInt32(sv[0]).ToString("D3") + "." + Convert.ToInt32(sv[1]).ToString("D3") + "." + Convert.ToInt32(sv[2]).ToString("D3") + "." + Convert.ToInt32(sv[3]).ToString("D3");
                                                                            drow[1] = myipstring;
                                                                            if (Convert.ToInt16(sv[2]) == 255)
                                                                            {
                                                                                drow[3] = 1;
                                                                            }
                                                                            else if (Convert.ToInt16(sv[1]) == 255)
                                                                            {
                                                                                drow[3] = 2;
                                                                            }
                                                                            else if (Convert.ToInt16(sv[0]) == 255)
                                                                            {
                                                                                drow[3] = 3;
                                                                            }
                                                                            drow.AcceptChanges();
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }
                                                    }
                                                    bool foundmatch = false;
                                                    bool hostchanged = false;
                                                    // The rows are sorted by mask width before being
                                                    // copied, so a /24 adapter is tried before a /16
                                                    // one.
                                                    DataView dv = new DataView(myTable);
                                                    dv.RowStateFilter = DataViewRowState.CurrentRows;
                                                    dv.Sort = ("SO asc");
                                                    for (int rww = 0; rww < dv.Count; rww++)
                                                    {
                                                        network.Add(dv[rww][0]);
                                                        subnet.Add(dv[rww][1]);
                                                        adaptor.Add(dv[rww][2]);
                                                    }
                                                    dv.Dispose();
                                                    myTable.Dispose();
                                                    // The first candidate whose masked octets agree with
                                                    // the sensor's address decides the outcome.
                                                    for (int tt = 0; tt < network.Count; tt++)
                                                    {
                                                        string[] nws = network[tt].ToString().Split(new char[] { '.' });
                                                        // Malformed addresses end the call with false and no
                                                        // message.
                                                        if (ipsplit.Length < 4 || nws.Length < 4)
                                                        {
                                                            return false;
                                                        }
                                                        string[] sbs = subnet[tt].ToString().Split(new char[] { '.' });
                                                        bool foundsetup = true;
                                                        // Octets whose mask octet is not exactly 255 are
                                                        // skipped, and the fourth octet is never compared.
                                                        if (Convert.ToInt16(sbs[0]) == 255)
                                                        {
                                                            if (Convert.ToInt16(ipsplit[0]) != Convert.ToInt16(nws[0]))
                                                            {
                                                                foundsetup = false;
                                                            }
                                                        }
                                                        if (Convert.ToInt16(sbs[1]) == 255)
                                                        {
                                                            if (Convert.ToInt16(ipsplit[1]) != Convert.ToInt16(nws[1]))
                                                            {
                                                                foundsetup = false;
                                                            }
                                                        }
                                                        if (Convert.ToInt16(sbs[2]) == 255)
                                                        {
                                                            if (Convert.ToInt16(ipsplit[2]) != Convert.ToInt16(nws[2]))
                                                            {
                                                                foundsetup = false;
                                                            }
                                                        }
                                                        if (foundsetup == true)
                                                        {
                                                            foundmatch = true;
                                                            // A different padded host address replaces the
                                                            // stored host address and subnet, and the sequence
                                                            // runs again.
                                                            if (network[tt].ToString() != globalclass.hostip)
                                                            {
                                                                ips++;
                                                                globalclass.hostip = network[tt].ToString();
                                                                globalclass.subnet = subnet[tt].ToString();
                                                                foundmatch = false;
                                                                hostchanged = true;
                                                                break;
                                                            }
                                                            else
                                                            {
                                                                // The matching adapter is remembered in
                                                                // globalclass.networkadaptor, which limits later
                                                                // scans to this adapter.
                                                                globalclass.networkadaptor = adaptor[tt].ToString();
                                                                break;
                                                            }
                                                        }
                                                    }
                                                    if (hostchanged == true)
                                                    {
                                                        // Goes back to the top of the outer loop to re-send
                                                        // #PS with the corrected host address.
                                                        continue;
                                                    }
                                                    if (foundmatch == false)
                                                    {
                                                        // No same-subnet adapter was found, so the user is
                                                        // told the sensor and PC appear to be on different
                                                        // routers.
                                                        globalclass.extranet = "\nThe " + Config.sensorname + " and PC are not connected to the same router, please check and try again " + ip + " <> " + globalclass.hostip;
                                                        return false;
                                                    }
                                                }
                                                // The address checks passed, or cloud mode skipped
                                                // them.
                                                return true;
                                            }
                                            // Sets the DHCP message when the sensor returned no
                                            // address text.
                                            globalclass.extranet = "\nThe " + Config.sensorname + " was not assigned an IP address, please enable DHCP on the router";
                                            return false;
                                        }
                                        // A value of 100 after the #AN wait in the unsecured path
                                        // enters the recovery loop.
                                        if (checkit == 100)
                                        {
                                            // The retry loop repeats #AK, reopening the port if
                                            // needed, until checkit is exactly 101 or the shared
                                            // retry count runs out.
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
                                                    if (rtr >= 3)
                                                    {
                                                        rtr = 0;
                                                        return false;
                                                    }
                                                    else
                                                    {
                                                        rtr++;
                                                        checkit = 100;
                                                    }
                                                }
                                            }
                                            // After recovery, control returns to the top and
                                            // re-sends #PS.
                                            continue;
                                        }
                                        // Any other value after the unsecured #AN wait returns
                                        // false.
                                        return false;
                                    }
                                    // The unsecured branch has no other wait before this point, so
                                    // this check sees checkit equal to 13; at 13 control has
                                    // already returned above, so the recovery loop runs only if
                                    // checkit is exactly 100.
                                    if (checkit == 100)
                                    {
                                        // This loop is the same #AK retry as the others, and it
                                        // shares the rtr count with them.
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
                                                if (rtr >= 3)
                                                {
                                                    rtr = 0;
                                                    return false;
                                                }
                                                else
                                                {
                                                    rtr++;
                                                    checkit = 100;
                                                }
                                            }
                                        }
                                        // Restarts the handshake after a successful #AK.
                                        continue;
                                    }
                                    // Any other result ends the call with false.
                                    return false;
                                }
                            }
                            // A value of 100 after the first #PK wait leads to recovery; any other
                            // value besides 5 returns false below.
                            if (checkit == 100)
                            {
                                // Failed attempts here count toward the same limit as every other
                                // recovery in this call.
                                while (true)
                                {
                                    if (!serialPort1.IsOpen)
                                    {
                                        serialPort1.Open();
                                    }
                                    serialPort1.WriteLine("#AK" + Environment.NewLine);
                                    retryval = 0;
                                    readingval.Text = "";
                                    // The 500 ms interval set here also applies to every wait
                                    // after the restart.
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
                                        if (rtr >= 3)
                                        {
                                            rtr = 0;
                                            return false;
                                        }
                                        else
                                        {
                                            rtr++;
                                            checkit = 100;
                                        }
                                    }
                                }
                                // A successful recovery restarts from #PS.
                                continue;
                            }
                            // First #PK wait ended on a value other than 5 or 100.
                            return false;
                        }
                        // A value of 100 after the #PS wait uses the same #AK recovery loop.
                        if (checkit == 100)
                        {
                            // The loop retries #AK until checkit is exactly 101, or returns false
                            // on the fourth failure counted in rtr.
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
                                    if (rtr >= 3)
                                    {
                                        rtr = 0;
                                        return false;
                                    }
                                    else
                                    {
                                        rtr++;
                                        checkit = 100;
                                    }
                                }
                            }
                            // Restarts the handshake from #PS after a good #AK answer.
                            continue;
                        }
                        // After the #PS wait, any value other than 1 or 100 returns false.
                        return false;
                    }
                    // The outermost recovery is reached when the first #PS wait ends at 100.
                    if (checkit == 100)
                    {
                        // Same bounded #AK retry: rtr is shared with every other recovery block in
                        // this call.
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
                                if (rtr >= 3)
                                {
                                    rtr = 0;
                                    return false;
                                }
                                else
                                {
                                    rtr++;
                                    checkit = 100;
                                }
                            }
                        }
                        // A successful recovery sends the #PS command again on the next pass.
                        continue;
                    }
                    // Leaves the outer loop when the #PS wait ended on an unexpected stage.
                    break;
                }
                return false;
            }
            catch
            {
                // Any exception thrown while parsing settings, opening or writing the port, or
                // reading adapter data ends the call with false. In that case globalclass.extranet
                // stays empty, because it is set only right before a return.
                return false;
            }
        }
    }
}
