/*
 * Handles one TCP connection from a sensor. processData reads binary packets from the
 * NetworkStream and parses each data message (ID 10) into a packetInfo. checkMac matches the
 * sender's MAC to a sensors row and claims it by setting listenerBusy. For a matched sensor a
 * reply is built: a timestamp command, plus configuration or alarm-reset commands when the
 * database asks for them. saveNewReadings stores the samples in SQL or a .wdf file and updates the
 * sensors row; for a stored sensor the reply is written only when that save succeeds. The fields
 * fldlist, paramList, doOTA and updatedval carry state from the parse into saveNewReadings and
 * back into the final sensors update, so that order of calls must be kept.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data.OleDb;
using System.Globalization;
using System.Threading;
using System.Data;
using System.Net.Sockets;
using System.Net.NetworkInformation;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using System.Collections;

namespace WiFi_TH
{
    /// <summary>
    /// The instance fields are shared by processData and saveNewReadings with no locking. Two
    /// processData calls running on one instance would therefore overwrite each other's fldlist,
    /// paramList, doOTA and updatedval between parsing and saving.
    /// </summary>
    class dataProcess
    {

        /// <summary>
        /// Decoded contents of one data message. Fields the packet does not carry keep the defaults
        /// processData assigns: sampleTime and alarmdate at the Unix epoch, rssi 254, alarmreading
        /// -32768, sessionCode 0. Because this is a struct, passing it to saveNewReadings copies
        /// the value fields. The three ArrayList fields still point at the same lists, so removing
        /// an audit event there changes the caller's list too.
        /// </summary>
        public struct packetInfo
        {
            /// <summary>
            /// The first four bytes of the received header, copied unchanged; the reply reuses the
            /// whole header rather than this copy.
            /// </summary>
            public Byte[] productID;
            /// <summary>
            /// Header byte 11, echoed back as the data byte of the first reply command so the
            /// sensor can pair reply and message.
            /// </summary>
            public Byte messageNumber;
            public string macAddress;
            public string sensorName;
            /// <summary>
            /// Seconds between samples as sent by the sensor; saveNewReadings adds it once per
            /// stored sample to step the timestamp forward.
            /// </summary>
            public Int16 sampleFrequency;
            /// <summary>
            /// Left at 254 when the packet has no RSSI field; saveNewReadings writes the rssi
            /// column only for values below 254, storing them multiplied by 10.
            /// </summary>
            public Byte rssi;
            /// <summary>
            /// Index of the first sample in this packet. Zero makes saveNewReadings start a new
            /// data file, and any value is the cut point for deleting resent rows.
            /// </summary>
            public UInt32 samplenumber;
            public DateTime sampleTime;
            /// <summary>
            /// Number of samples in the packet; zero skips all reading storage in saveNewReadings
            /// and only the battery, RSSI, alarm and error updates run.
            /// </summary>
            public UInt16 nosamples;
            /// <summary>
            /// Header bytes 12 to 15 read as a little-endian Int32. Bits 3 to 6 give the battery
            /// value and bit 18 the insync flag written back to the sensors table.
            /// </summary>
            public int status;
            /// <summary>
            /// Raw bytes of the alarm status block, kept after its 4-byte entries have been decoded
            /// into the fields below.
            /// </summary>
            public Byte[] alarmstatus;
            /// <summary>
            /// The eight alarm and hold fields come from the status byte of a matching alarm status
            /// entry: the alarm flag is bit 0 and the hold value is bits 1 and 2.
            /// </summary>
            public Byte templowalarm;
            public Byte temphighalarm;
            public Byte humidlowalarm;
            public Byte humidhighalarm;
            public Byte templowalarmhold;
            public Byte temphighalarmhold;
            public Byte humidlowalarmhold;
            public Byte humidhighalarmhold;
            /// <summary>
            /// The four on-flags take bit 7 of the status byte, and an alarm notification later in
            /// the same packet can overwrite them. saveNewReadings sets alarmon to -1 when any of
            /// them is 1.
            /// </summary>
            public Byte templowalarmon;
            public Byte temphighalarmon;
            public Byte humidlowalarmon;
            public Byte humidhighalarmon;
            /// <summary>
            /// Starts at the Unix epoch and is replaced by the timestamp inside an alarm block; the
            /// matching alarmMessage gets a copy.
            /// </summary>
            public DateTime alarmdate;
            /// <summary>
            /// Code set by the alarm block parse: 1 and 5 come with temphighalarmon, 2 and 6 with
            /// templowalarmon, 3 with humidlowalarmon and 4 with humidhighalarmon.
            /// </summary>
            public Byte alarmType;
            /// <summary>
            /// Set to 1 once an alarm notification has been added; saveNewReadings processes
            /// alarmNotifications only when this is 1.
            /// </summary>
            public Byte addEvent;
            /// <summary>
            /// Raw signed reading from the alarm block before scaling; -32768 means no reading was
            /// found, and saveNewReadings then skips writing it.
            /// </summary>
            public double alarmreading;
            public Byte alarmchannel;
            public ushort sessionCode;
            /// <summary>
            /// Battery value taken from status bits 3 to 6, so it is in the range 0 to 15 before
            /// the mapping in processData changes values above 13 to 5.
            /// </summary>
            public int batval;
            public bool onAC;
            /// <summary>
            /// Battery column read by checkMac and passed back as the third part of its result
            /// string.
            /// </summary>
            public int oldbatval;
            /// <summary>
            /// Audit times as UInt32 seconds since the Unix epoch, one per audit field in the
            /// packet; saveNewReadings consumes them as it marks sample rows.
            /// </summary>
            public ArrayList auditEvents;
            public ArrayList alarmNotifications;
            public ArrayList errorConditions;
        }

        /// <summary>
        /// One alarm notification copied out of the packet for saveNewReadings. It keeps the date,
        /// type and on-flag together with the raw reading and the dib byte whose bits 5 to 7 choose
        /// the divisor for that reading.
        /// </summary>
        public struct alarmMessage
        {
            public Byte templowalarmon;
            public Byte temphighalarmon;
            public Byte humidlowalarmon;
            public Byte humidhighalarmon;
            public DateTime alarmdate;
            public Byte alarmType;
            public double alarmreading;
            public Byte alarmchannel;
            public ushort alarmdib;
            /// <summary>
            /// Set to 1 when the alarm is off and either bit 6 of its status byte is set or the
            /// stored hold value for that alarm equals 1; otherwise 0.
            /// </summary>
            public Byte userreset;
        }

        /// <summary>
        /// One error condition reported inside an alarm block. saveNewReadings turns it into the
        /// errorcode column and, when sensorStatus is 0, a temperature value.
        /// </summary>
        public struct errorCondition
        {
            public DateTime errordate;
            public ushort sensorStatus;
            /// <summary>
            /// Raw Int16 reading; saveNewReadings compares it with -32768 and -32750 before any
            /// scaling by errorDib.
            /// </summary>
            public double reading;
            public Byte errorDib;
            /// <summary>
            /// Low four bits of the identifier that carried the reading, used as an index into the
            /// two-entry rounding table in saveNewReadings.
            /// </summary>
            public int channelNo;
        }

        /// <summary>
        /// One column of the sample profile at the start of the data passed to saveNewReadings,
        /// split out of a 16-bit identifier and its dib byte.
        /// </summary>
        public struct fieldDef
        {
            public int channelNo;
            public int dataType;
            public int measurementType;
            public Byte dib;
        }


        /// <summary>
        /// Indexed by the low five bits of a dib byte, this gives the number of data bytes that
        /// follow a field's three header bytes. For example dib 0x44 has low bits 4, so two bytes
        /// follow. Indexes 11 and 12 hold negative values; the parsers handle those two sizes
        /// separately, as a zero-terminated string or a two-byte length prefix. The table has
        /// sixteen entries, so only indexes 0 to 15 are covered.
        /// </summary>
        public short[] dibLengths = { 0, 1, 1, 2, 2, 4, 4, 8, 8, 4, 8, -1, -2, 4, 16, 6 };

        /// <summary>
        /// Single-bit masks for bits 0 to 20, each equal to 1 shifted left by its bit number; BIT18
        /// is 0x40000, the bit processData reads from status as insync with a shift.
        /// </summary>
        public const uint BIT0 = 0x01;//binary 00000000000000000000000000000001
        public const uint BIT1 = 0x02;//binary 00000000000000000000000000000010
        public const uint BIT2 = 0x04;//binary 00000000000000000000000000000100
        public const uint BIT3 = 0x08;//binary 00000000000000000000000000001000
        public const uint BIT4 = 0x10;//binary 00000000000000000000000000010000
        public const uint BIT5 = 0x20;//binary 00000000000000000000000000100000
        public const uint BIT6 = 0x40;//binary 00000000000000000000000001000000
        public const uint BIT7 = 0x80;//binary 00000000000000000000000010000000
        public const uint BIT8 = 0x100;//binary 00000000000000000000000100000000
        public const uint BIT9 = 0x200;//binary 00000000000000000000001000000000
        public const uint BIT10 = 0x400;//binary 00000000000000000000010000000000
        public const uint BIT11 = 0x800;//binary 00000000000000000000100000000000
        public const uint BIT12 = 0x1000;//binary 00000000000000000001000000000000
        public const uint BIT13 = 0x2000;//binary 00000000000000000010000000000000
        public const uint BIT14 = 0x4000;//binary 00000000000000000100000000000000
        public const uint BIT15 = 0x8000;//binary 00000000000000001000000000000000
        public const uint BIT16 = 0x10000;//binary 00000000000000010000000000000000
        public const uint BIT17 = 0x20000;//binary 00000000000000100000000000000000
        public const uint BIT18 = 0x40000;//binary 00000000000001000000000000000000
        public const uint BIT19 = 0x80000;//binary 00000000000010000000000000000000
        public const uint BIT20 = 0x100000;//binary 00000000000100000000000000000000

        /// <summary>
        /// Every write to this log sits in its own try with an empty catch, so a missing or
        /// unwritable event source never stops a packet from being processed.
        /// </summary>
        EventLog eventLog1 = new EventLog();
        string fldlist = "";
        /// <summary>
        /// Alternating parameter name and value entries matching fldlist in order. OleDb binds
        /// parameters by position, so the pairs must stay in the same order as the names in
        /// fldlist.
        /// </summary>
        ArrayList paramList = new ArrayList();
        /// <summary>
        /// Set to true when a sensorsup row was copied into fldlist. saveNewReadings then applies
        /// that update and deletes the sensorsup row when a packet with sample number 0 arrives.
        /// </summary>
        bool doOTA = false;
        /// <summary>
        /// Value written back to sensors.updated after each accepted message. It starts from the
        /// database, becomes 2 after settings are sent or queued, and becomes 0 after
        /// saveNewReadings applies them. A final value of 0 also deletes the sensor's oldsensors
        /// rows.
        /// </summary>
        int updatedval = 0;

        /// <summary>
        /// Thread body for one connection. The argument must be a NetworkStream. It loops reading
        /// packets and answering each data message until a read fails or returns fewer than 16
        /// bytes. It then closes the stream and decrements globalclass.threadcount. Exceptions
        /// inside a packet are logged and the loop continues with the next read.
        /// </summary>
        public void processData(object data)
        {

            try
            {
                // If setting the source or log, or writing the start entry, throws, the empty
                // catch blocks swallow it and the listener runs without event log output.
                eventLog1.Source = "ListenerSource";
                eventLog1.Log = "ListenerLog";
            }
            catch
            {

            }
            try
            {
                eventLog1.WriteEntry("Started Thread", EventLogEntryType.Information);
            }
            catch
            {

            }

            // A read that waits more than 3000 ms throws. The catch below then closes the stream
            // and ends the thread, so an idle sensor connection does not hold the thread forever.
            NetworkStream ns = (NetworkStream)data;
            ns.ReadTimeout = 3000;
            // The receive buffer is reused for every packet; only the first nosRead bytes are
            // copied out, so leftover bytes from a longer earlier packet are never parsed.
            Byte[] dataBytesReceived = new Byte[4096];
            Byte[] dataBytesToSend = new Byte[1020];

            while (true)
            {
                // These two are consumed by saveNewReadings and must start empty for each packet,
                // or settings from a previous message would be written again.
                fldlist = "";
                paramList.Clear();
                int nosRead = 0;
                try
                {
                    // The first Read blocks until data arrives or the timeout fires. More reads
                    // follow while fewer than 16 bytes are in hand, or while more data is already
                    // buffered, stopping at 4096 bytes or on a zero-byte read. Example: segments
                    // of 10 and 30 bytes give 10, then 40, and with nothing buffered the loop ends
                    // with nosRead 40.
                    nosRead = ns.Read(dataBytesReceived, 0, 4096);
                    while (nosRead > 0 && nosRead < 4096 && (nosRead < 16 || ns.DataAvailable))
                    {
                        int moreRead = ns.Read(dataBytesReceived, nosRead, 4096 - nosRead);
                        if (moreRead == 0)
                        {
                            break;
                        }
                        nosRead += moreRead;
                    }
                }
                catch
                {
                    // Any read error, including the timeout, ends the connection; Close is guarded
                    // separately so Dispose and the break still run if it throws.
                    try
                    {
                        ns.Close();
                    }
                    catch
                    {

                    }
                    ns.Dispose();
                    break;
                }

                // Sixteen bytes is the fixed header size, so shorter input cannot be a message; a
                // zero-byte read, which means the peer closed the connection, also lands here and
                // ends the thread.
                if (nosRead < 16)
                {
                    try
                    {
                        ns.Close();
                    }
                    catch
                    {

                    }
                    ns.Dispose();
                    break; //quit thread
                }
                // Stays -1 until checkMac returns a sensor, so the outer catch only clears
                // listenerBusy for a row this packet actually claimed.
                int sensorid = -1;
                try
                {
                    // Byte 10 of the header is the message ID. Only ID 10 is handled; any other ID
                    // falls through without a reply, and the loop goes back to reading.
                    if (dataBytesReceived[10] == 10) //message ID is 0x0a, data only message
                    {
                        Console.WriteLine("Got Message 10", EventLogEntryType.Information);
                        packetInfo message;
                        message = new packetInfo();
                        // Header is bytes 0 to 15. A copy failure is only logged, and parsing goes
                        // on with whatever the array then holds.
                        Byte[] messageHeader = new Byte[16];
                        try
                        {
                            Array.Copy(dataBytesReceived, 0, messageHeader, 0, 16);
                        }
                        catch
                        {
                            Console.WriteLine("Failed to write header", EventLogEntryType.Error);
                            try
                            {
                                eventLog1.WriteEntry("Failed to write header", EventLogEntryType.Error);
                            }
                            catch
                            {
                            }
                        }
                        // The body is everything after the header. A packet of exactly 16 bytes
                        // gives an empty array, so reading the field count below throws
                        // IndexOutOfRangeException, which the outer catch logs before the next
                        // read.
                        Byte[] messageData = new Byte[nosRead - 16];
                        try
                        {
                            Array.Copy(dataBytesReceived, 16, messageData, 0, nosRead - 16);
                        }
                        catch
                        {
                            Console.WriteLine("Failed to write message body", EventLogEntryType.Error);
                            try
                            {
                                eventLog1.WriteEntry("Failed to write message body", EventLogEntryType.Error);
                            }
                            catch
                            {
                            }
                        }

                        // Body layout: one count byte, then that many fields. Each field is a
                        // little-endian Int16 identifier, one dib byte and data whose size depends
                        // on the identifier or the dib. thisIndex always points at the next
                        // field's identifier.
                        int nosFields = messageData[0];
                        int thisIndex = 1;
                        // Position of the six raw MAC bytes inside messageData, saved so the reply
                        // header can copy them. It stays 0 when no MAC field was seen.
                        int macOffset = 0;

                        message.productID = new Byte[4];
                        message.productID[0] = messageHeader[0];
                        message.productID[1] = messageHeader[1];
                        message.productID[2] = messageHeader[2];
                        message.productID[3] = messageHeader[3];
                        message.messageNumber = messageHeader[11];
                        // Defaults for fields the packet may omit; later code tests for these
                        // exact values, for example rssi 254 and alarmreading -32768, to tell
                        // whether the field was present.
                        message.sampleTime = new DateTime(1970, 1, 1, 0, 0, 0);
                        message.alarmdate = new DateTime(1970, 1, 1, 0, 0, 0);
                        // Header bytes 12 to 15 read little-endian; the battery and insync bits
                        // are taken from this value.
                        message.status = BitConverter.ToInt32(messageHeader, 12);
                        message.addEvent = 0;
                        message.alarmreading = -32_768;
                        message.rssi = 254;
                        message.sessionCode = 0;
                        message.auditEvents = new ArrayList();
                        message.alarmNotifications = new ArrayList();
                        message.errorConditions = new ArrayList();

                        // Battery comes from bits 3 to 6. Example: status 0x48 gives 72 >> 3 = 9,
                        // & 15 = 9, so batval 9 and onAC false. A value of 14 or 15 is replaced
                        // with 5 and counted as battery power. Values 11 to 13 are kept as they
                        // are and mark the sensor as on AC power.
                        message.batval = ((message.status >> 3) & 15);
                        Console.WriteLine("Battery Value: " + message.batval.ToString());
                        if (message.batval < 11)
                        {
                            message.batval = Convert.ToInt32(message.batval);
                            message.onAC = false;
                        }
                        else if (message.batval > 13)
                        {
                            message.batval = 5;
                            message.onAC = false;
                        }
                        else
                        {
                            message.onAC = true;
                        }

                        // dataLength counts the whole field and starts at 3 for the identifier and
                        // dib. Each case adds its data size, and thisIndex moves on by the total
                        // after the switch. dataLength is a byte, so one field can be at most 255
                        // bytes. A dib whose low five bits are zero skips the switch, and the
                        // field is treated as just its three header bytes.
                        for (int thisField = 0; thisField < nosFields; thisField++) //do for nos of fields
                        {
                            byte dataLength = 3;
                            // Identifiers are read as signed Int16, so ones with the high bit set
                            // appear negative. For example, bytes 0x06 0x80 form 0x8006 and read
                            // as -32762.
                            Int16 searchVar = BitConverter.ToInt16(messageData, thisIndex);
                            Byte dibof = messageData[thisIndex + 2];
                            int dibLength = dibof & 0x1F;
                            if (dibLength > 0)
                            {
                                switch (searchVar)
                                {
                                    case (-32_762):
                                        // BitConverter.ToString turns the six bytes into
                                        // upper-case hex pairs joined by dashes; checkMac swaps
                                        // the dashes for dots before the database lookup.
                                        macOffset = thisIndex + dataLength;
                                        message.macAddress = BitConverter.ToString(messageData, thisIndex + dataLength, 6);
                                        dataLength += 6;
                                        break;
                                    case (-32_760):
                                        // The name is kept as hex text, not characters: each byte
                                        // is formatted on its own with BitConverter.ToString, so
                                        // bytes 0x41 0x42 0x00 give "4142". The first zero byte
                                        // ends the name, and dataLength grows by its index plus
                                        // one for the terminator. With no zero byte in the first
                                        // 64, dataLength stays 3.
                                        string sensorName = "";
                                        for (int i = 0; i < 64; i++)
                                        {
                                            if (messageData[thisIndex + dataLength + i] != 0)
                                            {
                                                if (sensorName == "")
                                                {
                                                    sensorName = BitConverter.ToString(messageData, thisIndex + dataLength + i, 1);
                                                }
                                                else
                                                {
                                                    sensorName += BitConverter.ToString(messageData, thisIndex + dataLength + i, 1);
                                                }
                                            }
                                            else
                                            {
                                                dataLength += (byte)i;
                                                dataLength += 1; // include NULL char
                                                break;
                                            }
                                        }
                                        message.sensorName = sensorName.Trim();
                                        break;
                                    case (-32_766):
                                        // Reads two bytes but advances by the size the dib gives,
                                        // so a dib with a larger size still moves the index past
                                        // all of the field's data.
                                        message.sampleFrequency = BitConverter.ToInt16(messageData, thisIndex + dataLength);
                                        dataLength += (byte)dibLengths[dibLength];
                                        break;
                                    case (-32_768):
                                        // One data byte, whatever the dib says; the dib only needs
                                        // a nonzero size for this case to be reached.
                                        message.rssi = messageData[thisIndex + dataLength];
                                        dataLength += 1;
                                        break;
                                    case (-32_747):
                                        message.samplenumber = BitConverter.ToUInt32(messageData, thisIndex + dataLength);
                                        dataLength += (byte)dibLengths[dibLength];
                                        break;
                                    case (-32_746):
                                        // The field holds UInt32 seconds since the Unix epoch;
                                        // they are added to the epoch default set above.
                                        message.sampleTime = message.sampleTime.AddSeconds(BitConverter.ToUInt32(messageData, thisIndex + dataLength));
                                        dataLength += (byte)dibLengths[dibLength];
                                        break;
                                    case (-32_751):
                                        message.nosamples = BitConverter.ToUInt16(messageData, thisIndex + dataLength);
                                        dataLength += (byte)dibLengths[dibLength];
                                        break;
                                    case (-32_759):
                                        // Block layout: a two-byte length, then that many bytes of
                                        // 4-byte entries (two-byte identifier, one byte, status
                                        // byte). Entries are decoded from the copy, and a length
                                        // not divisible by 4 leaves the remainder unread. The
                                        // block is 2 + tlength bytes of data after the field
                                        // header.
                                        int tlength = BitConverter.ToUInt16(messageData, thisIndex + dataLength);
                                        message.alarmstatus = new Byte[tlength];
                                        Array.Copy(messageData, thisIndex + dataLength + 2, message.alarmstatus, 0, tlength);
                                        Int16 subsearchvar = 0;
                                        for (int entry = 0; entry < (tlength / 4); entry++)
                                        {
                                            Int16 id = BitConverter.ToInt16(message.alarmstatus, subsearchvar);
                                            // Identifier 592 fills the temperature-low fields, 608
                                            // temperature-high, 2129 or 593 humidity-low, and 2145
                                            // or 609 humidity-high. Example status byte 0x83: bit
                                            // 0 gives alarm 1, (0x83 >> 1) & 3 gives hold 1, and
                                            // bit 7 gives on 1. Unlisted identifiers are skipped.
                                            if (id == 592)
                                            {
                                                message.templowalarm = Convert.ToByte((message.alarmstatus[subsearchvar + 3]) & 0x01);
                                                message.templowalarmhold = Convert.ToByte((message.alarmstatus[subsearchvar + 3] >> 1) & 0x03);
                                                message.templowalarmon = Convert.ToByte((message.alarmstatus[subsearchvar + 3] >> 7) & 0x7F);
                                            }
                                            else if (id == 608)
                                            {
                                                message.temphighalarm = Convert.ToByte(message.alarmstatus[subsearchvar + 3] & 0x01);
                                                message.temphighalarmhold = Convert.ToByte((message.alarmstatus[subsearchvar + 3] >> 1) & 0x03);
                                                message.temphighalarmon = Convert.ToByte((message.alarmstatus[subsearchvar + 3] >> 7) & 0x7F);
                                            }
                                            else if ((id == 2129) || (id == 593))
                                            {
                                                message.humidlowalarm = Convert.ToByte(message.alarmstatus[subsearchvar + 3] & 0x01);
                                                message.humidlowalarmhold = Convert.ToByte((message.alarmstatus[subsearchvar + 3] >> 1) & 0x03);
                                                message.humidlowalarmon = Convert.ToByte((message.alarmstatus[subsearchvar + 3] >> 7) & 0x7F);
                                            }
                                            else if ((id == 2145) || (id == 609))
                                            {
                                                message.humidhighalarm = Convert.ToByte(message.alarmstatus[subsearchvar + 3] & 0x01);
                                                message.humidhighalarmhold = Convert.ToByte((message.alarmstatus[subsearchvar + 3] >> 1) & 0x03);
                                                message.humidhighalarmon = Convert.ToByte((message.alarmstatus[subsearchvar + 3] >> 7) & 0x7F);
                                            }
                                            subsearchvar += 4;
                                        }
                                        // Convert.ToByte throws OverflowException when 2 + tlength
                                        // is above 255, and the outer catch then drops the whole
                                        // message without a reply.
                                        dataLength += Convert.ToByte(2 + tlength);
                                        break;
                                    case (-32_758):
                                        // Alarm block layout, as read here: a two-byte length,
                                        // then the alarm bytes. Bytes 6 to 9 of the alarm bytes
                                        // are epoch seconds, bytes 10 and 11 an identifier, and
                                        // byte 13 its status byte. Items after that start at byte
                                        // 14.
                                        alarmMessage thisMessage = new alarmMessage();
                                        int alength = BitConverter.ToUInt16(messageData, thisIndex + dataLength);
                                        Byte[] alarmarray = new Byte[alength];
                                        Array.Copy(messageData, thisIndex + dataLength + 2, alarmarray, 0, alength);
                                        subsearchvar = 6;
                                        message.alarmdate = new DateTime(1970, 1, 1, 0, 0, 0);
                                        message.alarmdate = message.alarmdate.AddSeconds(BitConverter.ToUInt32(alarmarray, subsearchvar));
                                        thisMessage.alarmdate = message.alarmdate;
                                        subsearchvar = 10;
                                        Int16 alarmvar = BitConverter.ToInt16(alarmarray, subsearchvar);
                                        subsearchvar += 4;
                                        // An identifier of -32764 marks an error report, not an
                                        // alarm. Its two data bytes (13 and 14) form sensorStatus,
                                        // and a nested reading item starts at byte 15, with its
                                        // dib at 17 and its Int16 reading at 18.
                                        if (alarmvar == -32_764) //ERROR CONDITION
                                        {
                                            errorCondition newError = new errorCondition();
                                            newError.errordate = message.alarmdate;
                                            newError.sensorStatus = BitConverter.ToUInt16(alarmarray, subsearchvar - 1);
                                            subsearchvar += 1;
                                            alarmvar = BitConverter.ToInt16(alarmarray, subsearchvar);
                                            // Only identifiers 0x200, 0x201 and 0x801 supply a
                                            // reading and channel. The channel is the identifier's
                                            // low four bits, so 0 for 0x200 and 1 for the other
                                            // two. With any other identifier the error is still
                                            // added, keeping reading 0 and channel 0.
                                            switch (alarmvar)
                                            {
                                                case (0x200):
                                                case (0x801):
                                                case (0x201):
                                                    newError.reading = BitConverter.ToInt16(alarmarray, subsearchvar + 3);
                                                    newError.errorDib = alarmarray[subsearchvar + 2];
                                                    newError.channelNo = (alarmvar & 0xF);
                                                    break;
                                            }
                                            message.errorConditions.Add(newError);
                                            dataLength += Convert.ToByte(2 + alength);
                                            // This break leaves the outer field switch, so an
                                            // error report never produces an alarmMessage or sets
                                            // addEvent, and the trailing-item scan below is
                                            // skipped.
                                            break; //no need to process the rest if it's an error condition from the sensor
                                        }
                                        // Each alarm identifier maps to a fixed type code and
                                        // on-flag: 0x260 gives type 1, 0x261 type 5 (both
                                        // temphighalarmon), 0x250 type 2, 0x251 type 6 (both
                                        // templowalarmon), 0x851 type 3 (humidlowalarmon), 0x861
                                        // type 4 (humidhighalarmon). Any other identifier leaves
                                        // type and flags unchanged.
                                        if (alarmvar == 0x260)
                                        {
                                            // Bit 7 of the status byte means the alarm is on.
                                            // Shifting a byte right by 7 leaves only that bit, so
                                            // the 0x7F mask has no effect and the test is simply
                                            // whether bit 7 is set.
                                            if (Convert.ToByte((alarmarray[subsearchvar - 1] >> 7) & 0x7F) == 1)
                                            {
                                                message.alarmType = 1;
                                                message.temphighalarmon = 1;
                                                thisMessage.alarmType = 1;
                                                thisMessage.temphighalarmon = 1;
                                            }
                                            else
                                            {
                                                // With bit 7 already clear, (status >> 6) equal to 1
                                                // means bit 6 is set. The notification also counts
                                                // as a user reset when the hold value parsed from
                                                // the alarm status block equals 1, so the status
                                                // block must come before the alarm block in the
                                                // packet for that test to see it.
                                                if ((Convert.ToByte((alarmarray[subsearchvar - 1] >> 6) & 0x3F) == 1))
                                                {
                                                    thisMessage.userreset = 1;
                                                }
                                                else if (message.temphighalarmhold == 1)
                                                {
                                                    thisMessage.userreset = 1;
                                                }
                                                else
                                                {
                                                    thisMessage.userreset = 0;
                                                }
                                                message.alarmType = 1;
                                                message.temphighalarmon = 0;
                                                thisMessage.alarmType = 1;
                                                thisMessage.temphighalarmon = 0;
                                            }
                                        }
                                        else if (alarmvar == 0x261)
                                        {
                                            if (Convert.ToByte((alarmarray[subsearchvar - 1] >> 7) & 0x7F) == 1)
                                            {
                                                message.alarmType = 5;
                                                message.temphighalarmon = 1;
                                                thisMessage.alarmType = 5;
                                                thisMessage.temphighalarmon = 1;
                                            }
                                            else
                                            {
                                                if ((Convert.ToByte((alarmarray[subsearchvar - 1] >> 6) & 0x3F) == 1))
                                                {
                                                    thisMessage.userreset = 1;
                                                }
                                                else if (message.temphighalarmhold == 1)
                                                {
                                                    thisMessage.userreset = 1;
                                                }
                                                else
                                                {
                                                    thisMessage.userreset = 0;
                                                }
                                                message.alarmType = 5;
                                                message.temphighalarmon = 0;
                                                thisMessage.alarmType = 5;
                                                thisMessage.temphighalarmon = 0;
                                            }
                                        }
                                        else if (alarmvar == 0x250)
                                        {
                                            if (Convert.ToByte((alarmarray[subsearchvar - 1] >> 7) & 0x7F) == 1)
                                            {
                                                message.alarmType = 2;
                                                message.templowalarmon = 1;
                                                thisMessage.alarmType = 2;
                                                thisMessage.templowalarmon = 1;
                                            }
                                            else
                                            {
                                                if ((Convert.ToByte((alarmarray[subsearchvar - 1] >> 6) & 0x3F) == 1))
                                                {
                                                    thisMessage.userreset = 1;
                                                }
                                                else if (message.templowalarmhold == 1)
                                                {
                                                    thisMessage.userreset = 1;
                                                }
                                                else
                                                {
                                                    thisMessage.userreset = 0;
                                                }
                                                message.alarmType = 2;
                                                message.templowalarmon = 0;
                                                thisMessage.alarmType = 2;
                                                thisMessage.templowalarmon = 0;
                                            }
                                        }
                                        else if (alarmvar == 0x251)
                                        {
                                            if (Convert.ToByte((alarmarray[subsearchvar - 1] >> 7) & 0x7F) == 1)
                                            {
                                                message.alarmType = 6;
                                                message.templowalarmon = 1;
                                                thisMessage.alarmType = 6;
                                                thisMessage.templowalarmon = 1;
                                            }
                                            else
                                            {
                                                if ((Convert.ToByte((alarmarray[subsearchvar - 1] >> 6) & 0x3F) == 1))
                                                {
                                                    thisMessage.userreset = 1;
                                                }
                                                else if (message.templowalarmhold == 1)
                                                {
                                                    thisMessage.userreset = 1;
                                                }
                                                else
                                                {
                                                    thisMessage.userreset = 0;
                                                }
                                                message.alarmType = 6;
                                                message.templowalarmon = 0;
                                                thisMessage.alarmType = 6;
                                                thisMessage.templowalarmon = 0;
                                            }
                                        }
                                        else if (alarmvar == 0x851)
                                        {
                                            if (Convert.ToByte((alarmarray[subsearchvar - 1] >> 7) & 0x7F) == 1)
                                            {
                                                message.alarmType = 3;
                                                message.humidlowalarmon = 1;
                                                thisMessage.alarmType = 3;
                                                thisMessage.humidlowalarmon = 1;
                                            }
                                            else
                                            {
                                                if ((Convert.ToByte((alarmarray[subsearchvar - 1] >> 6) & 0x3F) == 1))
                                                {
                                                    thisMessage.userreset = 1;
                                                }
                                                else if ((message.humidlowalarmhold == 1))
                                                {
                                                    thisMessage.userreset = 1;
                                                }
                                                else
                                                {
                                                    thisMessage.userreset = 0;
                                                }
                                                message.alarmType = 3;
                                                message.humidlowalarmon = 0;
                                                thisMessage.alarmType = 3;
                                                thisMessage.humidlowalarmon = 0;
                                            }
                                        }
                                        else if (alarmvar == 0x861)
                                        {
                                            if (Convert.ToByte((alarmarray[subsearchvar - 1] >> 7) & 0x7F) == 1)
                                            {
                                                message.alarmType = 4;
                                                message.humidhighalarmon = 1;
                                                thisMessage.alarmType = 4;
                                                thisMessage.humidhighalarmon = 1;
                                            }
                                            else
                                            {
                                                if ((Convert.ToByte((alarmarray[subsearchvar - 1] >> 6) & 0x3F) == 1))
                                                {
                                                    thisMessage.userreset = 1;
                                                }
                                                else if ((message.humidhighalarmhold == 1))
                                                {
                                                    thisMessage.userreset = 1;
                                                }
                                                else
                                                {
                                                    thisMessage.userreset = 0;
                                                }
                                                message.alarmType = 4;
                                                message.humidhighalarmon = 0;
                                                thisMessage.alarmType = 4;
                                                thisMessage.humidhighalarmon = 0;
                                            }
                                        }

                                        // Scans the items after the main identifier, each with a
                                        // two-byte identifier at i and a dib at i + 2. A reading
                                        // is read as Int16 at i + 3. The scan stops when i passes
                                        // the end of the alarm bytes; an item cut off by the end
                                        // makes ToInt16 throw into the outer catch.
                                        for (int i = subsearchvar; i < alarmarray.Length; i++)
                                        {
                                            alarmvar = BitConverter.ToInt16(alarmarray, i);
                                            dibof = alarmarray[i + 2];
                                            dibLength = dibof & 0x1F;
                                            // Items with these four identifiers are stepped over
                                            // without being read.
                                            if (alarmvar != 0x221 && alarmvar != 0x211 && alarmvar != 0x822 && alarmvar != 0x812)
                                            {
                                                // Identifier 0x2B0 holds a zero-terminated name from
                                                // i + 3. i is moved on by the name length plus one
                                                // before the general step below, which covers the
                                                // three header bytes.
                                                if (alarmvar == 0x2B0)
                                                {
                                                    string alarmSensorName = "";
                                                    int length = 0;
                                                    for (int j = 0; j < 64; j++)
                                                    {
                                                        if (alarmarray[i + 3 + j] != 0)
                                                        {
                                                            if (alarmSensorName == "")
                                                            {
                                                                alarmSensorName = BitConverter.ToString(alarmarray, i + 3 + j, 1);
                                                            }
                                                            else
                                                            {
                                                                alarmSensorName += BitConverter.ToString(alarmarray, i + 3 + j, 1);
                                                            }
                                                        }
                                                        else
                                                        {
                                                            length += (byte)j;
                                                            length += 1; // include NULL char
                                                            break;
                                                        }
                                                    }
                                                    i = i + length;
                                                }
                                                else if (alarmvar != 0x290)
                                                {
                                                    if (alarmvar == 0x200)
                                                    {
                                                        message.alarmreading = (BitConverter.ToInt16(alarmarray, i + 3));
                                                        message.alarmchannel = 1;
                                                        thisMessage.alarmreading = message.alarmreading;
                                                        thisMessage.alarmchannel = message.alarmchannel;
                                                        thisMessage.alarmdib = dibof;
                                                    }
                                                    else if (alarmvar == 0x201)
                                                    {
                                                        message.alarmreading = (BitConverter.ToInt16(alarmarray, i + 3));
                                                        message.alarmchannel = 2;
                                                        thisMessage.alarmreading = message.alarmreading;
                                                        thisMessage.alarmchannel = message.alarmchannel;
                                                        thisMessage.alarmdib = dibof;
                                                    }
                                                    else if (alarmvar == 0x801)
                                                    {
                                                        message.alarmreading = (BitConverter.ToInt16(alarmarray, i + 3));
                                                        message.alarmchannel = 2;
                                                        thisMessage.alarmreading = message.alarmreading;
                                                        thisMessage.alarmchannel = message.alarmchannel;
                                                        thisMessage.alarmdib = dibof;
                                                    }
                                                }
                                            }
                                            // Moves i past the three header bytes, and past the
                                            // data when the dib gives a positive size; the for
                                            // statement then adds one more. A negative table entry
                                            // adds nothing here.
                                            i += 3;
                                            if (dibLengths[dibLength] > 0)
                                            {
                                                i = i + dibLengths[dibLength];
                                            }
                                        }
                                        // The notification is queued even when no reading item was
                                        // found, in which case its reading is 0 and its dib is 0,
                                        // giving a divisor of 1 in saveNewReadings.
                                        message.addEvent = 1;
                                        message.alarmNotifications.Add(thisMessage);
                                        dataLength += Convert.ToByte(2 + alength);
                                        break;
                                    // A nonzero session code only changes the "Accepted Message"
                                    // log line; the reply always ends with a zero byte.
                                    case (-32_736):
                                        message.sessionCode = BitConverter.ToUInt16(messageData, thisIndex + dataLength);
                                        dataLength += (byte)dibLengths[dibLength];
                                        break;

                                    // Each audit field adds one epoch-seconds value;
                                    // saveNewReadings later marks at most one sample row per
                                    // value.
                                    case (-32_738):
                                        message.auditEvents.Add(BitConverter.ToUInt32(messageData, thisIndex + dataLength));
                                        dataLength += (byte)dibLengths[dibLength];
                                        break;

                                    // Unknown identifiers are logged and skipped by size. Dib size
                                    // 12 has a two-byte length prefix, size 11 is a
                                    // zero-terminated ASCII text that is also written to the event
                                    // log, and any other size uses the table. Any exception here
                                    // is swallowed, leaving dataLength at what it had reached, and
                                    // parsing goes on from there.
                                    default: //skip over this field
                                        try
                                        {
                                            eventLog1.WriteEntry("Unknown identifier 0x" + searchVar.ToString("X4") + " skipping...", EventLogEntryType.Warning);
                                            if (dibLength == 12)
                                            {
                                                // The prefix value plus the two prefix bytes are
                                                // added, cast to byte, so a total above 255 wraps
                                                // around.
                                                dataLength += (byte)(BitConverter.ToUInt16(messageData, thisIndex + dataLength) + 2);
                                            }
                                            else if (dibLength == 11)
                                            {
                                                int length = 0;
                                                while (messageData[thisIndex + dataLength + length] != 0)
                                                {
                                                    length += 1;
                                                }
                                                string helpMessage = System.Text.Encoding.ASCII.GetString(messageData, thisIndex + dataLength, length);
                                                eventLog1.WriteEntry(helpMessage);
                                                dataLength += (byte)(length + 1);
                                            }
                                            else
                                            {
                                                dataLength += (byte)dibLengths[dibLength];
                                            }
                                        }
                                        catch
                                        {
                                        }
                                        break;
                                }
                            }
                            // Moving on by the field's full length keeps thisIndex on the next
                            // identifier. After the loop it points at the first byte after all
                            // header fields, where the sample profile starts.
                            thisIndex += dataLength;
                        }

                        // checkMac returns "sensorid_updated_battery", for example "17_1_40".
                        // "-1_0_-1" means unknown, busy or failed, and "0_0_0" means the
                        // configured test MAC. A packet with no MAC field leaves macAddress null,
                        // and the Replace call inside checkMac then throws into the outer catch.
                        string[] messageOut = checkMac(message.macAddress).Split('_');
                        sensorid = Convert.ToInt32(messageOut[0]);
                        if (sensorid > -1)
                        {
                            // Kept on the message for later use; parsing the third part throws if
                            // checkMac ever returns a non-numeric battery, and the outer catch
                            // handles that.
                            message.oldbatval = Convert.ToInt32(messageOut[2]);
                            if (message.sessionCode > 0)
                            {
                                Console.WriteLine("Accepted Message From " + message.macAddress + ", Session Reason: " + message.sessionCode.ToString(), EventLogEntryType.Information);
                                try
                                {
                                    eventLog1.WriteEntry("Accepted Message From " + message.macAddress + ", Session Reason: " + message.sessionCode.ToString(), EventLogEntryType.Information);
                                }
                                catch
                                {
                                }
                            }
                            else
                            {
                                Console.WriteLine("Accepted Message From " + message.macAddress, EventLogEntryType.Information);
                                try
                                {
                                    eventLog1.WriteEntry("Accepted Message From " + message.macAddress, EventLogEntryType.Information);
                                }
                                catch
                                {
                                }
                            }

                            // Everything after the parsed header fields except the last byte goes
                            // to saveNewReadings: a profile count, three bytes per column
                            // definition, then the sample data.
                            Byte[] senddata = new Byte[messageData.Length - thisIndex - 1];
                            Array.Copy(messageData, thisIndex, senddata, 0, messageData.Length - thisIndex - 1);

                            OleDbDataAdapter getSensorInfo = new OleDbDataAdapter();
                            DataTable getSensorInfo_dt = new DataTable();
                            Byte[] sendMessage;

                            // addins is 0 here and nothing in this method changes it.
                            Byte addins = 0; //go through and see what to add at the end
                            Byte byteCount = 12;
                            // The reply starts with the 16 received header bytes plus 12 bytes for
                            // two commands. Byte 16 later receives the command count, and any
                            // extra command bytes and a final zero byte are appended after byte
                            // 27.
                            Byte[] messageHead = new Byte[messageHeader.Length + byteCount];
                            messageHeader.CopyTo(messageHead, 0);
                            // Bytes 2 and 3 of the echoed header are replaced with fixed values,
                            // and bytes 4 to 9 with the sensor's MAC copied raw from the packet.
                            // With no MAC field, macOffset 0 copies the first body bytes instead.
                            messageHead[2] = 0x20;
                            messageHead[3] = 0x01;
                            messageHead[4] = messageData[macOffset];
                            messageHead[5] = messageData[macOffset + 1];
                            messageHead[6] = messageData[macOffset + 2];
                            messageHead[7] = messageData[macOffset + 3];
                            messageHead[8] = messageData[macOffset + 4];
                            messageHead[9] = messageData[macOffset + 5];
                            // First command, bytes 17 to 20: identifier bytes 15 and 0x80, a dib
                            // of 1 (one data byte), then the received message number.
                            messageHead[messageHeader.Length + 1] = 15; //length 
                            messageHead[messageHeader.Length + 2] = 0x80; //dib
                            messageHead[messageHeader.Length + 3] = 0x01; //data
                            messageHead[messageHeader.Length + 4] = message.messageNumber; //data
                            // Current local time as seconds since the Unix epoch. It goes into
                            // bytes 24 to 27 little-endian; for example 0x12345678 is written as
                            // 0x78, 0x56, 0x34, 0x12. Convert.ToInt32 rounds the fractional
                            // seconds.
                            DateTime baseDate = new DateTime(1970, 1, 1, 0, 0, 0);
                            TimeSpan thisTime = DateTime.Now.Subtract(baseDate);
                            int secs = Convert.ToInt32(thisTime.TotalSeconds);
                            // Second command: identifier bytes 7 and 0x80, then dib 5, whose table
                            // size is four bytes, matching the four time bytes.
                            messageHead[messageHeader.Length + 5] = 7;
                            messageHead[messageHeader.Length + 6] = 0x80;
                            messageHead[messageHeader.Length + 7] = 5;
                            messageHead[messageHeader.Length + 8] = (Byte)Convert.ToInt32(secs);
                            messageHead[messageHeader.Length + 9] = (Byte)(Convert.ToInt32(secs) >> 8);
                            messageHead[messageHeader.Length + 10] = (Byte)(Convert.ToInt32(secs) >> 16);
                            messageHead[messageHeader.Length + 11] = (Byte)(Convert.ToInt32(secs) >> 24);


                            // Counts the two commands already in messageHead. Every appended
                            // command adds to it before it is written into byte 16.
                            Byte numberOfCommands = 2;

                            // Status bit 18 is stored as sensors.insync at the end; the same bit
                            // decides below whether configuration work is attempted.
                            Byte insync = (Byte)((message.status >> 18) & 0x01);

                            // The database updated value: 1 means settings should be sent, 2 means
                            // sent settings should be copied into the sensors row. Other values,
                            // or a set insync bit, lead only to an optional alarm-reset reply.
                            updatedval = Convert.ToInt32(messageOut[1]);

                            OleDbDataAdapter giveInfo = new OleDbDataAdapter();
                            DataTable giveInfo_dt = new DataTable(); ;
                            // resetalarm and sensortype are needed by every reply path below. If
                            // the query fails, the table stays empty and the paths fall back to
                            // the plain two-command reply.
                            OleDbCommand giveInfo_cmd = new OleDbCommand(@"SELECT sensors.resetalarm, sensors.sensortype from sensors where sensors.sensorid = @sensorid", globalclass.dbconn);
                            giveInfo_cmd.Parameters.AddWithValue("@sensorid", sensorid);

                            try
                            {
                                giveInfo.SelectCommand = giveInfo_cmd;
                                giveInfo.Fill(giveInfo_dt);
                            }
                            catch
                            {

                            }
                            giveInfo_cmd.Dispose();
                            giveInfo.Dispose();

                            // Configuration and OTA handling only happen while status bit 18 is
                            // clear; with it set, only an alarm reset can be added to the reply.
                            if (((message.status >> 18) & 1) == 0)
                            {


                                if ((messageOut[1].ToString() != "1") && addins > 0)
                                {
                                    messageHead[messageHeader.Length + 12] = 0x21;
                                    messageHead[messageHeader.Length + 13] = 0x80;//128
                                    messageHead[messageHeader.Length + 14] = 0x03;//3
                                    if (addins == 1)
                                    {
                                        messageHead[messageHeader.Length + 15] = 0x01;//sensor name
                                        messageHead[messageHeader.Length + 16] = 0x00;
                                        numberOfCommands += 1;
                                    }
                                    else
                                    {
                                        messageHead[messageHeader.Length + 15] = 0x00;
                                        messageHead[messageHeader.Length + 16] = 0x80;//128
                                        numberOfCommands += 1;
                                    }
                                }
                                // Updated equals 1: build one command array per configured setting
                                // from sensorsup, collect them in cdibs, and append them all to
                                // the reply. If the sensorsup row is missing or the query failed,
                                // the reset-only logic from giveInfo is used instead.
                                if (messageOut[1].ToString() == "1")
                                {
                                    ArrayList cdibs = new ArrayList();

                                    OleDbDataAdapter getSensorInfo1 = new OleDbDataAdapter();
                                    DataTable getSensorInfo1_dt = new DataTable();
                                    OleDbCommand getSensorInfo1_cmd = new OleDbCommand(@"SELECT sensorsup.sensorname,sensorsup.sampleperiod,sensorsup.nosamples,sensorsup.audit,sensorsup.alarmdelay,sensorsup.tempminalarm,sensorsup.tempmin,sensorsup.tempmaxalarm,sensorsup.tempmax,sensorsup.humidminalarm,sensorsup.humidmin,sensorsup.humidmaxalarm,sensorsup.humidmax,sensorsup.tempalarmhold,sensorsup.humidalarmhold,sensorsup.tempunit,sensorsup.channel2unit, sensors.sensortype,sensorsup.channel2alarmdelay, sensors.resetalarm, sensorsup.probetype, sensorsup.ch1name, sensorsup.ch2name, sensorsup.probeType2 from sensorsup inner join sensors on sensorsup.sensorid = sensors.sensorid where sensors.sensorid = @sensorid", globalclass.dbconn);
                                    getSensorInfo1_cmd.Parameters.AddWithValue("@sensorid", sensorid);

                                    try
                                    {
                                        getSensorInfo1.SelectCommand = getSensorInfo1_cmd;
                                        getSensorInfo1.Fill(getSensorInfo1_dt);
                                    }
                                    catch
                                    {

                                    }
                                    getSensorInfo1_cmd.Dispose();
                                    getSensorInfo1.Dispose();

                                    if (getSensorInfo1_dt.Rows.Count > 0)
                                    {
                                        int numberOfBytesToBeAdded = 0;
                                        DataRow dr = getSensorInfo1_dt.Rows[0];
                                        // Alarm reset. The 20-byte array holds four 5-byte
                                        // commands, each with identifier bytes 0x17 0x80, dib 3
                                        // and a two-byte value. The assembly loop counts each
                                        // array once, so 3 is added here to make four; the 10-byte
                                        // array holds two commands, so 1 is added. A sensortype
                                        // containing "th" or "dt" gets all four.
                                        if (Convert.ToByte(dr["resetalarm"]) == 1)
                                        {
                                            if (dr["sensortype"].ToString().ToLower().Contains("th") || dr["sensortype"].ToString().ToLower().Contains("dt")) //by default, only used in TH
                                            {
                                                Byte[] ncdib = new Byte[20];
                                                ncdib[0] = 0x17;
                                                ncdib[1] = 0x80;
                                                ncdib[2] = 0x03;
                                                ncdib[3] = 0x60;//96
                                                ncdib[4] = 0x02;
                                                ncdib[5] = 0x17;
                                                ncdib[6] = 0x80;
                                                ncdib[7] = 0x03;
                                                ncdib[8] = 0x50;//80
                                                ncdib[9] = 0x02;
                                                ncdib[10] = 0x17;
                                                ncdib[11] = 0x80;
                                                ncdib[12] = 0x03;
                                                ncdib[13] = 0x51;//81
                                                ncdib[14] = 0x08;
                                                ncdib[15] = 0x17;
                                                ncdib[16] = 0x80;
                                                ncdib[17] = 0x03;
                                                ncdib[18] = 0x61;//97
                                                ncdib[19] = 0x08;
                                                cdibs.Add(ncdib);
                                                numberOfBytesToBeAdded += 20;
                                                numberOfCommands += 3;
                                            }
                                            else
                                            {
                                                Byte[] ncdib = new Byte[10];
                                                ncdib[0] = 0x17;
                                                ncdib[1] = 0x80;
                                                ncdib[2] = 0x03;
                                                ncdib[3] = 0x60;//96
                                                ncdib[4] = 0x02;
                                                ncdib[5] = 0x17;
                                                ncdib[6] = 0x80;
                                                ncdib[7] = 0x03;
                                                ncdib[8] = 0x50;//80
                                                ncdib[9] = 0x02;
                                                cdibs.Add(ncdib);
                                                numberOfBytesToBeAdded += 10;
                                                numberOfCommands += 1;

                                            }
                                        }

                                        // Sends this host's MAC as a command with dib 0x0F, whose
                                        // table size is 6. It is added only when getMac returns
                                        // exactly 12 hex digits, and each pair is parsed into one
                                        // byte. Example: "0A1B2C3D4E5F" becomes 0x0A, 0x1B, 0x2C,
                                        // 0x3D, 0x4E, 0x5F.
                                        string selfMac = getMac();
                                        Byte[] macA = new Byte[9];
                                        if (selfMac.Length == 12) //length of a mac address as a string with no punctuation
                                        {
                                            macA[0] = 0x06;
                                            macA[1] = 0x80;
                                            macA[2] = 0x0F;
                                            int j = 2;
                                            for (int i = 0; i < 12; i += 2)
                                            {
                                                j++;
                                                int k = int.Parse(selfMac.Substring(i, 2), System.Globalization.NumberStyles.HexNumber);
                                                try
                                                {
                                                    macA[j] = Convert.ToByte(k);
                                                }
                                                catch (Exception e)
                                                {
                                                    Console.WriteLine("Error my mac: " + e.Message);
                                                }
                                            }
                                            cdibs.Add(macA);
                                            numberOfBytesToBeAdded += 9;
                                        }

                                        // String three//sensor name
                                        if (dr[0] != DBNull.Value)
                                        {
                                            try
                                            {
                                                // Name command: identifier bytes 0x08 0x80, dib 0x0B
                                                // (the zero-terminated size), each character as one
                                                // byte, then a zero. A character above 255 makes
                                                // Convert.ToByte throw; the catch then drops only
                                                // the name command, and the other settings are still
                                                // sent.
                                                Byte[] ncdib = new Byte[dr[0].ToString().Length + 4];
                                                ncdib[0] = 0x08;
                                                ncdib[1] = 0x80;
                                                ncdib[2] = 0x0B;
                                                for (int i = 0; i < dr[0].ToString().Length; i++)
                                                {
                                                    ncdib[i + 3] = Convert.ToByte(Convert.ToChar(dr[0].ToString().Substring(i, 1)));
                                                }
                                                ncdib[dr[0].ToString().Length + 3] = 0x00;//NULL on end
                                                cdibs.Add(ncdib);
                                                numberOfBytesToBeAdded += dr[0].ToString().Length + 4;
                                            }
                                            catch (Exception e)
                                            {
                                                Console.WriteLine("Error with name " + e.Message);
                                            }
                                        }
                                        // Unsigned Int Four//sensor frequency
                                        if (dr[1] != DBNull.Value)
                                        {
                                            try
                                            {
                                                // Sample period as a four-byte little-endian value
                                                // with dib 5. It is sent only when positive, and an
                                                // unconvertible value is skipped by the empty catch.
                                                if (Convert.ToInt32(dr[1]) > 0)
                                                {
                                                    Byte[] ncdib = new Byte[7];
                                                    ncdib[0] = 2;
                                                    ncdib[1] = 0x80;
                                                    ncdib[2] = 0x05;
                                                    ncdib[3] = (Byte)Convert.ToInt32(dr[1]);
                                                    ncdib[4] = (Byte)((Convert.ToInt32(dr[1])) >> 8);
                                                    ncdib[5] = (Byte)((Convert.ToInt32(dr[1])) >> 16);
                                                    ncdib[6] = (Byte)((Convert.ToInt32(dr[1])) >> 24);
                                                    cdibs.Add(ncdib);
                                                    numberOfBytesToBeAdded += 7;
                                                }
                                            }
                                            catch
                                            { }
                                        }
                                        // Unsigned Int Five//logging samples to store
                                        if (dr[2] != DBNull.Value)
                                        {
                                            try
                                            {
                                                // Sent value is nosamples times the sample period.
                                                // Example: 100 and 60 give 6000 (0x1770), written as
                                                // 0x70, 0x17, 0, 0. A null sample period makes
                                                // Convert throw, so the command is dropped through
                                                // the empty catch.
                                                int nologgingsamples = Convert.ToInt32(dr[2]) * Convert.ToInt32(dr[1]);
                                                if (Convert.ToInt32(nologgingsamples) > 0)
                                                {
                                                    Byte[] ncdib = new Byte[7];
                                                    ncdib[0] = 3;
                                                    ncdib[1] = 0x80;
                                                    ncdib[2] = 0x05;
                                                    ncdib[3] = (Byte)Convert.ToInt32(nologgingsamples);
                                                    ncdib[4] = (Byte)((Convert.ToInt32(nologgingsamples)) >> 8);
                                                    ncdib[5] = (Byte)((Convert.ToInt32(nologgingsamples)) >> 16);
                                                    ncdib[6] = (Byte)((Convert.ToInt32(nologgingsamples)) >> 24);
                                                    cdibs.Add(ncdib);
                                                    numberOfBytesToBeAdded += 7;
                                                }
                                            }
                                            catch
                                            { }
                                        }
                                        // Unsigned String Six//temp units
                                        if (dr["tempunit"] != DBNull.Value)
                                        {
                                            try
                                            {
                                                // Identifier 656 is written as bytes 0x90 0x02 with
                                                // a one-byte value: 0 when tempunit is 1, otherwise
                                                // 1. DTC and DTP types get the same setting again
                                                // under identifier 657 for their second channel.
                                                Byte[] ncdib = new Byte[4];
                                                ncdib[0] = (Byte)Convert.ToInt16(656);
                                                ncdib[1] = (Byte)((Convert.ToInt16(656)) >> 8);
                                                ncdib[2] = 1;
                                                if (Convert.ToInt16(dr["tempunit"]) == 1)
                                                {
                                                    ncdib[3] = 0;
                                                }
                                                else
                                                {
                                                    ncdib[3] = 1;
                                                }
                                                cdibs.Add(ncdib);
                                                numberOfBytesToBeAdded += 4;

                                                if (dr["sensortype"].ToString().ToLower() == "el-wifi-dtc" || dr["sensortype"].ToString().ToLower().Contains("dtp"))
                                                {
                                                    Byte[] ncdib2 = new Byte[4];
                                                    ncdib2[0] = (Byte)Convert.ToInt16(657);
                                                    ncdib2[1] = (Byte)((Convert.ToInt16(657)) >> 8);
                                                    ncdib2[2] = 1;
                                                    if (Convert.ToInt16(dr["tempunit"]) == 1)
                                                    {
                                                        ncdib2[3] = 0;
                                                    }
                                                    else
                                                    {
                                                        ncdib2[3] = 1;
                                                    }
                                                    cdibs.Add(ncdib2);
                                                    numberOfBytesToBeAdded += 4;
                                                }
                                            }
                                            catch
                                            { }
                                        }
                                        // Unsigned Int Eight//Audit time
                                        if (dr["audit"] != DBNull.Value)
                                        {
                                            try
                                            {
                                                // Audit setting as identifier bytes 0x1E 0x80, dib 5
                                                // and four little-endian bytes taken from the audit
                                                // column.
                                                Byte[] ncdib = new Byte[7];
                                                ncdib[0] = 0x1e;
                                                ncdib[1] = 0x80;
                                                ncdib[2] = 0x05;
                                                ncdib[3] = (Byte)Convert.ToInt32(dr["audit"]);
                                                ncdib[4] = (Byte)((Convert.ToInt32(dr["audit"])) >> 8);
                                                ncdib[5] = (Byte)((Convert.ToInt32(dr["audit"])) >> 16);
                                                ncdib[6] = (Byte)((Convert.ToInt32(dr["audit"])) >> 24);
                                                cdibs.Add(ncdib);
                                                numberOfBytesToBeAdded += 7;
                                            }
                                            catch
                                            { }
                                        }

                                        // Unsigned Int Five//templowalarm
                                        if (dr[5] != DBNull.Value)
                                        {
                                            // Temperature-low alarm. When enabled, three commands
                                            // follow: identifier 592 with data 0x03 if
                                            // tempalarmhold is 1 and 0x01 if not, the threshold
                                            // under 528, and the delay under 560. When disabled,
                                            // only 592 with 0 is sent. There is no try here, so a
                                            // null tempalarmhold or threshold throws into the
                                            // outer catch and no reply is sent.
                                            Byte[] ncdib = new Byte[4];
                                            if (Convert.ToByte(dr[5]) == 1)
                                            {
                                                ncdib[0] = (Byte)Convert.ToInt16(592);
                                                ncdib[1] = (Byte)((Convert.ToInt16(592)) >> 8);
                                                ncdib[2] = 1;
                                                if (Convert.ToByte(dr["tempalarmhold"]) == 1)
                                                {
                                                    ncdib[3] = 0x03;
                                                }
                                                else
                                                {
                                                    ncdib[3] = 0x01;
                                                }
                                                cdibs.Add(ncdib);
                                                numberOfBytesToBeAdded += 4;

                                                // The threshold is sent as a scaled Int16. TC and
                                                // DTC types use dib 0x24 and a factor of 10; other
                                                // types use dib 0x44 and a factor of 100, matching
                                                // bits 5 to 7 of the dib (1 or 2 decimal places).
                                                // Example: 21.5 times 100 is 2150, sent as 0x66,
                                                // 0x08. A value over 327.67 at factor 100 overflows
                                                // Int16 and throws.
                                                Byte[] ncdib1 = new Byte[5];
                                                ncdib1[0] = (Byte)Convert.ToInt16(528);
                                                ncdib1[1] = (Byte)((Convert.ToInt16(528)) >> 8);
                                                Int16 askTemp = 0;
                                                if (dr["sensortype"].ToString().ToLower() == "el-wifi-tc" || dr["sensortype"].ToString().ToLower() == "el-wifi-dtc")
                                                {
                                                    ncdib1[2] = 0x24;
                                                    askTemp = Convert.ToInt16(Convert.ToDouble(dr[6], CultureInfo.InvariantCulture) * 10);
                                                }
                                                else
                                                {
                                                    ncdib1[2] = 0x44;
                                                    askTemp = Convert.ToInt16(Convert.ToDouble(dr[6], CultureInfo.InvariantCulture) * 100);
                                                }
                                                ncdib1[3] = (Byte)Convert.ToInt16(askTemp);
                                                ncdib1[4] = (Byte)((Convert.ToInt16(askTemp)) >> 8);
                                                cdibs.Add(ncdib1);
                                                numberOfBytesToBeAdded += 5;

                                                // Alarm delay as a four-byte little-endian value
                                                // with dib 5; a null alarmdelay sends zero.
                                                Byte[] ncdib2 = new Byte[7];
                                                ncdib2[0] = (Byte)Convert.ToInt16(560);
                                                ncdib2[1] = (Byte)((Convert.ToInt16(560)) >> 8);
                                                ncdib2[2] = 5;
                                                if (dr["alarmdelay"] != DBNull.Value)
                                                {
                                                    ncdib2[3] = (Byte)Convert.ToUInt32(dr["alarmdelay"]);
                                                    ncdib2[4] = (Byte)(Convert.ToUInt32(dr["alarmdelay"]) >> 8);
                                                    ncdib2[5] = (Byte)(Convert.ToUInt32(dr["alarmdelay"]) >> 16);
                                                    ncdib2[6] = (Byte)(Convert.ToUInt32(dr["alarmdelay"]) >> 24);
                                                }
                                                else
                                                {
                                                    ncdib2[3] = (Byte)Convert.ToUInt32(0);
                                                    ncdib2[4] = (Byte)(Convert.ToUInt32(0) >> 8);
                                                    ncdib2[5] = (Byte)(Convert.ToUInt32(0) >> 16);
                                                    ncdib2[6] = (Byte)(Convert.ToUInt32(0) >> 24);
                                                }
                                                cdibs.Add(ncdib2);
                                                numberOfBytesToBeAdded += 7;
                                            }
                                            else
                                            {
                                                ncdib[0] = (Byte)Convert.ToInt16(592);
                                                ncdib[1] = (Byte)((Convert.ToInt16(592)) >> 8);
                                                ncdib[2] = 1;
                                                ncdib[3] = 0;
                                                cdibs.Add(ncdib);
                                                numberOfBytesToBeAdded += 4;
                                            }

                                        }

                                        // Unsigned Int Five//temphighalarm
                                        if (dr[7] != DBNull.Value)
                                        {
                                            // Temperature-high alarm: same layout as the low
                                            // alarm, using identifiers 608 for enable and hold,
                                            // 544 for the threshold and 576 for the delay, with
                                            // tempmax as the threshold.
                                            Byte[] ncdib = new Byte[4];
                                            if (Convert.ToByte(dr[7]) == 1)
                                            {
                                                ncdib[0] = (Byte)Convert.ToInt16(608);
                                                ncdib[1] = (Byte)((Convert.ToInt16(608)) >> 8);
                                                ncdib[2] = 1;
                                                if (Convert.ToByte(dr["tempalarmhold"]) == 1)
                                                {
                                                    ncdib[3] = 0x03;
                                                }
                                                else
                                                {
                                                    ncdib[3] = 0x01;
                                                }
                                                cdibs.Add(ncdib);
                                                numberOfBytesToBeAdded += 4;

                                                Byte[] ncdib1 = new Byte[5];
                                                ncdib1[0] = (Byte)Convert.ToInt16(544);
                                                ncdib1[1] = (Byte)((Convert.ToInt16(544)) >> 8);
                                                Int16 askTemp = 0;
                                                if (dr["sensortype"].ToString().ToLower() == "el-wifi-tc" || dr["sensortype"].ToString().ToLower() == "el-wifi-dtc")
                                                {
                                                    ncdib1[2] = 0x24;
                                                    askTemp = Convert.ToInt16(Convert.ToDouble(dr[8], CultureInfo.InvariantCulture) * 10);
                                                }
                                                else
                                                {
                                                    ncdib1[2] = 0x44;
                                                    askTemp = Convert.ToInt16(Convert.ToDouble(dr[8], CultureInfo.InvariantCulture) * 100);
                                                }
                                                ncdib1[3] = (Byte)Convert.ToInt16(askTemp);
                                                ncdib1[4] = (Byte)((Convert.ToInt16(askTemp)) >> 8);
                                                cdibs.Add(ncdib1);
                                                numberOfBytesToBeAdded += 5;

                                                Byte[] ncdib2 = new Byte[7];
                                                ncdib2[0] = (Byte)Convert.ToInt16(576);
                                                ncdib2[1] = (Byte)((Convert.ToInt16(576)) >> 8);
                                                ncdib2[2] = 5;
                                                if (dr["alarmdelay"] != DBNull.Value)
                                                {
                                                    ncdib2[3] = (Byte)Convert.ToUInt32(dr["alarmdelay"]);
                                                    ncdib2[4] = (Byte)(Convert.ToUInt32(dr["alarmdelay"]) >> 8);
                                                    ncdib2[5] = (Byte)(Convert.ToUInt32(dr["alarmdelay"]) >> 16);
                                                    ncdib2[6] = (Byte)(Convert.ToUInt32(dr["alarmdelay"]) >> 24);
                                                }
                                                else
                                                {
                                                    ncdib2[3] = (Byte)Convert.ToUInt32(0);
                                                    ncdib2[4] = (Byte)(Convert.ToUInt32(0) >> 8);
                                                    ncdib2[5] = (Byte)(Convert.ToUInt32(0) >> 16);
                                                    ncdib2[6] = (Byte)(Convert.ToUInt32(0) >> 24);
                                                }
                                                cdibs.Add(ncdib2);
                                                numberOfBytesToBeAdded += 7;
                                            }
                                            else
                                            {
                                                ncdib[0] = (Byte)Convert.ToInt16(608);
                                                ncdib[1] = (Byte)((Convert.ToInt16(608)) >> 8);
                                                ncdib[2] = 1;
                                                ncdib[3] = 0;
                                                cdibs.Add(ncdib);
                                                numberOfBytesToBeAdded += 4;
                                            }

                                        }

                                        // Unsigned Int Five//humiditylowalarm
                                        if (dr[9] != DBNull.Value)
                                        {
                                            // Humidity-low alarm. The four listed TH and THP types
                                            // use identifiers 2129, 2065 and 2097, with the
                                            // threshold always scaled by 10 (dib 0x24). Their
                                            // delay comes from channel2alarmdelay, not alarmdelay.
                                            // Any other sensortype gets the second-channel form
                                            // below, or nothing.
                                            if (dr["sensortype"].ToString().ToLower() == "el-wifi-th" || dr["sensortype"].ToString().ToLower() == "el-wifi-th+" || dr["sensortype"].ToString().ToLower() == "el-wifi-thp+" || dr["sensortype"].ToString().ToLower() == "el-wifi-thp")
                                            {
                                                Byte[] ncdib = new Byte[4];
                                                if (Convert.ToByte(dr[9]) == 1)
                                                {
                                                    ncdib[0] = (Byte)Convert.ToInt16(2129);
                                                    ncdib[1] = (Byte)((Convert.ToInt16(2129)) >> 8);
                                                    ncdib[2] = 1;
                                                    if (Convert.ToByte(dr["humidalarmhold"]) == 1)
                                                    {
                                                        ncdib[3] = 0x03;
                                                    }
                                                    else
                                                    {
                                                        ncdib[3] = 0x01;
                                                    }
                                                    cdibs.Add(ncdib);
                                                    numberOfBytesToBeAdded += 4;

                                                    Byte[] ncdib1 = new Byte[5];
                                                    ncdib1[0] = (Byte)Convert.ToInt16(2065);
                                                    ncdib1[1] = (Byte)((Convert.ToInt16(2065)) >> 8);
                                                    ncdib1[2] = 0x24;
                                                    Int16 askTemp = 0;
                                                    askTemp = Convert.ToInt16(Convert.ToDouble(dr[10], CultureInfo.InvariantCulture) * 10);
                                                    ncdib1[3] = (Byte)Convert.ToInt16(askTemp);
                                                    ncdib1[4] = (Byte)((Convert.ToInt16(askTemp)) >> 8);
                                                    cdibs.Add(ncdib1);
                                                    numberOfBytesToBeAdded += 5;

                                                    Byte[] ncdib2 = new Byte[7];
                                                    ncdib2[0] = (Byte)Convert.ToInt16(2097);
                                                    ncdib2[1] = (Byte)((Convert.ToInt16(2097)) >> 8);
                                                    ncdib2[2] = 5;
                                                    if (dr["channel2alarmdelay"] != DBNull.Value)
                                                    {
                                                        ncdib2[3] = (Byte)Convert.ToUInt32(dr["channel2alarmdelay"]);
                                                        ncdib2[4] = (Byte)(Convert.ToUInt32(dr["channel2alarmdelay"]) >> 8);
                                                        ncdib2[5] = (Byte)(Convert.ToUInt32(dr["channel2alarmdelay"]) >> 16);
                                                        ncdib2[6] = (Byte)(Convert.ToUInt32(dr["channel2alarmdelay"]) >> 24);
                                                    }
                                                    else
                                                    {
                                                        ncdib2[3] = (Byte)Convert.ToUInt32(0);
                                                        ncdib2[4] = (Byte)(Convert.ToUInt32(0) >> 8);
                                                        ncdib2[5] = (Byte)(Convert.ToUInt32(0) >> 16);
                                                        ncdib2[6] = (Byte)(Convert.ToUInt32(0) >> 24);
                                                    }
                                                    cdibs.Add(ncdib2);
                                                    numberOfBytesToBeAdded += 7;
                                                }
                                                else
                                                {
                                                    ncdib[0] = (Byte)Convert.ToInt16(2129);
                                                    ncdib[1] = (Byte)((Convert.ToInt16(2129)) >> 8);
                                                    ncdib[2] = 1;
                                                    ncdib[3] = 0;
                                                    cdibs.Add(ncdib);
                                                    numberOfBytesToBeAdded += 4;
                                                }
                                            }
                                            else if (dr["sensortype"].ToString().ToLower().Contains("dtc") || dr["sensortype"].ToString().ToLower().Contains("dtp"))
                                            {
                                                // DTC and DTP types use identifiers 593, 529 and 561
                                                // for the second channel's low alarm. DTP scales the
                                                // threshold by 100 with dib 0x44, and DTC by 10 with
                                                // dib 0x24.
                                                Byte[] ncdib = new Byte[4];
                                                if (Convert.ToByte(dr[9]) == 1)
                                                {
                                                    ncdib[0] = (Byte)Convert.ToInt16(593);
                                                    ncdib[1] = (Byte)((Convert.ToInt16(593)) >> 8);
                                                    ncdib[2] = 1;
                                                    if (Convert.ToByte(dr["humidalarmhold"]) == 1)
                                                    {
                                                        ncdib[3] = 0x03;
                                                    }
                                                    else
                                                    {
                                                        ncdib[3] = 0x01;
                                                    }
                                                    cdibs.Add(ncdib);
                                                    numberOfBytesToBeAdded += 4;

                                                    Byte[] ncdib1 = new Byte[5];
                                                    ncdib1[0] = (Byte)Convert.ToInt16(529);
                                                    ncdib1[1] = (Byte)((Convert.ToInt16(529)) >> 8);
                                                    Int16 askTemp = 0;
                                                    if (dr["sensortype"].ToString().ToLower().Contains("dtp"))
                                                    {
                                                        ncdib1[2] = 0x44;
                                                        askTemp = Convert.ToInt16(Convert.ToDouble(dr[10], CultureInfo.InvariantCulture) * 100);
                                                    }
                                                    else
                                                    {
                                                        ncdib1[2] = 0x24;
                                                        askTemp = Convert.ToInt16(Convert.ToDouble(dr[10], CultureInfo.InvariantCulture) * 10);
                                                    }
                                                    ncdib1[3] = (Byte)Convert.ToInt16(askTemp);
                                                    ncdib1[4] = (Byte)((Convert.ToInt16(askTemp)) >> 8);
                                                    cdibs.Add(ncdib1);
                                                    numberOfBytesToBeAdded += 5;

                                                    Byte[] ncdib2 = new Byte[7];
                                                    ncdib2[0] = (Byte)Convert.ToInt16(561);
                                                    ncdib2[1] = (Byte)((Convert.ToInt16(561)) >> 8);
                                                    ncdib2[2] = 5;
                                                    if (dr["channel2alarmdelay"] != DBNull.Value)
                                                    {
                                                        ncdib2[3] = (Byte)Convert.ToUInt32(dr["channel2alarmdelay"]);
                                                        ncdib2[4] = (Byte)(Convert.ToUInt32(dr["channel2alarmdelay"]) >> 8);
                                                        ncdib2[5] = (Byte)(Convert.ToUInt32(dr["channel2alarmdelay"]) >> 16);
                                                        ncdib2[6] = (Byte)(Convert.ToUInt32(dr["channel2alarmdelay"]) >> 24);
                                                    }
                                                    else
                                                    {
                                                        ncdib2[3] = (Byte)Convert.ToUInt32(0);
                                                        ncdib2[4] = (Byte)(Convert.ToUInt32(0) >> 8);
                                                        ncdib2[5] = (Byte)(Convert.ToUInt32(0) >> 16);
                                                        ncdib2[6] = (Byte)(Convert.ToUInt32(0) >> 24);
                                                    }
                                                    cdibs.Add(ncdib2);
                                                    numberOfBytesToBeAdded += 7;
                                                }
                                                else
                                                {
                                                    ncdib[0] = (Byte)Convert.ToInt16(593);
                                                    ncdib[1] = (Byte)((Convert.ToInt16(593)) >> 8);
                                                    ncdib[2] = 1;
                                                    ncdib[3] = 0;
                                                    cdibs.Add(ncdib);
                                                    numberOfBytesToBeAdded += 4;
                                                }
                                            }
                                        }
                                        // Humidity-high alarm: TH and THP types use identifiers
                                        // 2145, 2081 and 2113, and DTC and DTP types use 609, 545
                                        // and 577, with the same scaling rules as the low alarm.
                                        if (dr[11] != DBNull.Value)
                                        {
                                            if (dr["sensortype"].ToString().ToLower() == "el-wifi-th" || dr["sensortype"].ToString().ToLower() == "el-wifi-th+" || dr["sensortype"].ToString().ToLower() == "el-wifi-thp+" || dr["sensortype"].ToString().ToLower() == "el-wifi-thp")
                                            {
                                                Byte[] ncdib = new Byte[4];
                                                if (Convert.ToByte(dr[11]) == 1)
                                                {
                                                    ncdib[0] = (Byte)Convert.ToInt16(2145);
                                                    ncdib[1] = (Byte)((Convert.ToInt16(2145)) >> 8);
                                                    ncdib[2] = 1;
                                                    if (Convert.ToByte(dr["humidalarmhold"]) == 1)
                                                    {
                                                        ncdib[3] = 0x03;
                                                    }
                                                    else
                                                    {
                                                        ncdib[3] = 0x01;
                                                    }
                                                    cdibs.Add(ncdib);
                                                    numberOfBytesToBeAdded += 4;

                                                    Byte[] ncdib1 = new Byte[5];
                                                    ncdib1[0] = (Byte)Convert.ToInt16(2081);
                                                    ncdib1[1] = (Byte)((Convert.ToInt16(2081)) >> 8);
                                                    ncdib1[2] = 0x24;
                                                    Int16 askTemp = 0;
                                                    askTemp = Convert.ToInt16(Convert.ToDouble(dr[12], CultureInfo.InvariantCulture) * 10);
                                                    ncdib1[3] = (Byte)Convert.ToInt16(askTemp);
                                                    ncdib1[4] = (Byte)((Convert.ToInt16(askTemp)) >> 8);
                                                    cdibs.Add(ncdib1);
                                                    numberOfBytesToBeAdded += 5;

                                                    Byte[] ncdib2 = new Byte[7];
                                                    ncdib2[0] = (Byte)Convert.ToInt16(2113);
                                                    ncdib2[1] = (Byte)((Convert.ToInt16(2113)) >> 8);
                                                    ncdib2[2] = 5;
                                                    if (dr["channel2alarmdelay"] != DBNull.Value)
                                                    {
                                                        ncdib2[3] = (Byte)Convert.ToUInt32(dr["channel2alarmdelay"]);
                                                        ncdib2[4] = (Byte)(Convert.ToUInt32(dr["channel2alarmdelay"]) >> 8);
                                                        ncdib2[5] = (Byte)(Convert.ToUInt32(dr["channel2alarmdelay"]) >> 16);
                                                        ncdib2[6] = (Byte)(Convert.ToUInt32(dr["channel2alarmdelay"]) >> 24);
                                                    }
                                                    else
                                                    {
                                                        ncdib2[3] = (Byte)Convert.ToUInt32(0);
                                                        ncdib2[4] = (Byte)(Convert.ToUInt32(0) >> 8);
                                                        ncdib2[5] = (Byte)(Convert.ToUInt32(0) >> 16);
                                                        ncdib2[6] = (Byte)(Convert.ToUInt32(0) >> 24);
                                                    }
                                                    cdibs.Add(ncdib2);
                                                    numberOfBytesToBeAdded += 7;
                                                }
                                                else
                                                {
                                                    ncdib[0] = (Byte)Convert.ToInt16(2145);
                                                    ncdib[1] = (Byte)((Convert.ToInt16(2145)) >> 8);
                                                    ncdib[2] = 1;
                                                    ncdib[3] = 0;
                                                    cdibs.Add(ncdib);
                                                    numberOfBytesToBeAdded += 4;
                                                }
                                            }
                                            else if (dr["sensortype"].ToString().ToLower().Contains("dtc") || dr["sensortype"].ToString().ToLower().Contains("dtp"))
                                            {
                                                Byte[] ncdib = new Byte[4];
                                                if (Convert.ToByte(dr[11]) == 1)
                                                {
                                                    ncdib[0] = (Byte)Convert.ToInt16(609);
                                                    ncdib[1] = (Byte)((Convert.ToInt16(609)) >> 8);
                                                    ncdib[2] = 1;
                                                    if (Convert.ToByte(dr["humidalarmhold"]) == 1)
                                                    {
                                                        ncdib[3] = 0x03;
                                                    }
                                                    else
                                                    {
                                                        ncdib[3] = 0x01;
                                                    }
                                                    cdibs.Add(ncdib);
                                                    numberOfBytesToBeAdded += 4;

                                                    Byte[] ncdib1 = new Byte[5];
                                                    ncdib1[0] = (Byte)Convert.ToInt16(545);
                                                    ncdib1[1] = (Byte)((Convert.ToInt16(545)) >> 8);
                                                    Int16 askTemp = 0;
                                                    if (dr["sensortype"].ToString().ToLower().Contains("dtp"))
                                                    {
                                                        ncdib1[2] = 0x44;
                                                        askTemp = Convert.ToInt16(Convert.ToDouble(dr[12], CultureInfo.InvariantCulture) * 100);
                                                    }
                                                    else
                                                    {
                                                        ncdib1[2] = 0x24;
                                                        askTemp = Convert.ToInt16(Convert.ToDouble(dr[12], CultureInfo.InvariantCulture) * 10);
                                                    }
                                                    ncdib1[3] = (Byte)Convert.ToInt16(askTemp);
                                                    ncdib1[4] = (Byte)((Convert.ToInt16(askTemp)) >> 8);
                                                    cdibs.Add(ncdib1);
                                                    numberOfBytesToBeAdded += 5;

                                                    Byte[] ncdib2 = new Byte[7];
                                                    ncdib2[0] = (Byte)Convert.ToInt16(577);
                                                    ncdib2[1] = (Byte)((Convert.ToInt16(577)) >> 8);
                                                    ncdib2[2] = 5;
                                                    if (dr["channel2alarmdelay"] != DBNull.Value)
                                                    {
                                                        ncdib2[3] = (Byte)Convert.ToUInt32(dr["channel2alarmdelay"]);
                                                        ncdib2[4] = (Byte)(Convert.ToUInt32(dr["channel2alarmdelay"]) >> 8);
                                                        ncdib2[5] = (Byte)(Convert.ToUInt32(dr["channel2alarmdelay"]) >> 16);
                                                        ncdib2[6] = (Byte)(Convert.ToUInt32(dr["channel2alarmdelay"]) >> 24);
                                                    }
                                                    else
                                                    {
                                                        ncdib2[3] = (Byte)Convert.ToUInt32(0);
                                                        ncdib2[4] = (Byte)(Convert.ToUInt32(0) >> 8);
                                                        ncdib2[5] = (Byte)(Convert.ToUInt32(0) >> 16);
                                                        ncdib2[6] = (Byte)(Convert.ToUInt32(0) >> 24);
                                                    }
                                                    cdibs.Add(ncdib2);
                                                    numberOfBytesToBeAdded += 7;
                                                }
                                                else
                                                {
                                                    ncdib[0] = (Byte)Convert.ToInt16(609);
                                                    ncdib[1] = (Byte)((Convert.ToInt16(609)) >> 8);
                                                    ncdib[2] = 1;
                                                    ncdib[3] = 0;
                                                    cdibs.Add(ncdib);
                                                    numberOfBytesToBeAdded += 4;
                                                }
                                            }
                                        }

                                        // Probe type as identifier 672 with a one-byte value. It
                                        // is sent when the value is positive, or always for DTC
                                        // and DTP types, including a zero value.
                                        if (dr["probeType"] != DBNull.Value)
                                        {
                                            if (Convert.ToByte(dr["probeType"]) > 0 || (dr["sensortype"].ToString().ToLower().Contains("dtc") || dr["sensortype"].ToString().ToLower().Contains("dtp")))
                                            {
                                                Byte[] ncdib = new Byte[4];
                                                ncdib[0] = (Byte)Convert.ToInt16(672);
                                                ncdib[1] = (Byte)((Convert.ToInt16(672)) >> 8);
                                                ncdib[2] = 1;
                                                ncdib[3] = Convert.ToByte(dr["probeType"]);
                                                cdibs.Add(ncdib);
                                                numberOfBytesToBeAdded += 4;
                                            }

                                        }

                                        // Second probe type under identifier 673, with the same
                                        // rule as the first.
                                        if (dr["probeType2"] != DBNull.Value)
                                        {
                                            if (Convert.ToByte(dr["probeType2"]) > 0 || (dr["sensortype"].ToString().ToLower().Contains("dtc") || dr["sensortype"].ToString().ToLower().Contains("dtp")))
                                            {
                                                Byte[] ncdib = new Byte[4];
                                                ncdib[0] = (Byte)Convert.ToInt16(673);
                                                ncdib[1] = (Byte)((Convert.ToInt16(673)) >> 8);
                                                ncdib[2] = 1;
                                                ncdib[3] = Convert.ToByte(dr["probeType2"]);
                                                cdibs.Add(ncdib);
                                                numberOfBytesToBeAdded += 4;
                                            }

                                        }

                                        // When either channel name is set, a single command is
                                        // added: identifier bytes 0x21 0x80, dib 3 and a two-byte
                                        // value of 8. The names themselves are not sent.
                                        if (dr["ch1name"] != DBNull.Value || dr["ch2name"] != DBNull.Value)
                                        {
                                            Byte[] ncdib = new Byte[5];
                                            ncdib[0] = 0x21;
                                            ncdib[1] = 0x80;
                                            ncdib[2] = 0x3;
                                            ncdib[3] = 8;
                                            ncdib[4] = 0;
                                            cdibs.Add(ncdib);
                                            numberOfBytesToBeAdded += 5;
                                        }

                                        // Joins the command arrays in the order they were added
                                        // and counts one command per array. Example: reset
                                        // (counted as 4 through the earlier +3), MAC, name and
                                        // period give 2 + 3 + 4 = 9 in byte 16. The sizes added to
                                        // numberOfBytesToBeAdded must equal the array lengths, or
                                        // CopyTo overruns dataByte.
                                        int cdibIndex = 0;
                                        Byte[] dataByte = new Byte[numberOfBytesToBeAdded];
                                        foreach (Byte[] newcdib in cdibs)
                                        {
                                            numberOfCommands++;
                                            newcdib.CopyTo(dataByte, cdibIndex);
                                            cdibIndex += newcdib.Length;
                                        }
                                        messageHead[messageHeader.Length] = numberOfCommands;
                                        // Final layout: the 28 header and command bytes, the
                                        // appended command bytes, then one trailing zero byte.
                                        sendMessage = new Byte[messageHead.Length + numberOfBytesToBeAdded + 1];
                                        messageHead.CopyTo(sendMessage, 0);
                                        dataByte.CopyTo(sendMessage, messageHead.Length);
                                        sendMessage[sendMessage.Length - 1] = 0;//session code
                                        // Marks the settings as sent, so the next connection takes
                                        // the updated-equals-2 path and copies them into the
                                        // sensors row.
                                        updatedval = 2;
                                    }
                                    else if (giveInfo_dt.Rows.Count > 0)
                                    {
                                        // No settings row: the reply carries the two fixed
                                        // commands plus an alarm reset when resetalarm is 1. The
                                        // count byte is numberOfCommands + 1 because the reset
                                        // array is not counted in a loop here; for a TH type that
                                        // gives 2 + 3 + 1 = 6.
                                        DataRow dr = giveInfo_dt.Rows[0];
                                        int numberOfBytesToBeAdded = 0;
                                        if (Convert.ToByte(dr["resetalarm"]) == 1)
                                        {
                                            Byte[] ncdib = new Byte[1];
                                            if (dr["sensortype"].ToString().ToLower().Contains("th") || dr["sensortype"].ToString().ToLower().Contains("dt")) //by default, only used in TH
                                            {
                                                ncdib = new Byte[20];
                                                ncdib[0] = 0x17;
                                                ncdib[1] = 0x80;
                                                ncdib[2] = 0x03;
                                                ncdib[3] = 0x60;//96
                                                ncdib[4] = 0x02;
                                                ncdib[5] = 0x17;
                                                ncdib[6] = 0x80;
                                                ncdib[7] = 0x03;
                                                ncdib[8] = 0x50;//80
                                                ncdib[9] = 0x02;
                                                ncdib[10] = 0x17;
                                                ncdib[11] = 0x80;
                                                ncdib[12] = 0x03;
                                                ncdib[13] = 0x51;//81
                                                ncdib[14] = 0x08;
                                                ncdib[15] = 0x17;
                                                ncdib[16] = 0x80;
                                                ncdib[17] = 0x03;
                                                ncdib[18] = 0x61;//97
                                                ncdib[19] = 0x08;
                                                numberOfBytesToBeAdded = 20;
                                                numberOfCommands += 3;
                                            }
                                            else
                                            {
                                                ncdib = new Byte[10];
                                                ncdib[0] = 0x17;
                                                ncdib[1] = 0x80;
                                                ncdib[2] = 0x03;
                                                ncdib[3] = 0x60;//96
                                                ncdib[4] = 0x02;
                                                ncdib[5] = 0x17;
                                                ncdib[6] = 0x80;
                                                ncdib[7] = 0x03;
                                                ncdib[8] = 0x50;//80
                                                ncdib[9] = 0x02;
                                                numberOfBytesToBeAdded += 10;
                                                numberOfCommands += 1;

                                            }
                                            messageHead[messageHeader.Length] = Convert.ToByte(numberOfCommands + 1);
                                            sendMessage = new Byte[messageHead.Length + numberOfBytesToBeAdded + 1];
                                            messageHead.CopyTo(sendMessage, 0);
                                            ncdib.CopyTo(sendMessage, messageHead.Length);
                                            sendMessage[sendMessage.Length - 1] = 0;//session code
                                        }
                                        else
                                        {
                                            messageHead[messageHeader.Length] = numberOfCommands;
                                            sendMessage = new Byte[messageHead.Length + 1];
                                            messageHead.CopyTo(sendMessage, 0);
                                            sendMessage[sendMessage.Length - 1] = 0;//session code
                                        }
                                    }
                                    else
                                    {
                                        messageHead[messageHeader.Length] = numberOfCommands;
                                        sendMessage = new Byte[messageHead.Length + 1];
                                        messageHead.CopyTo(sendMessage, 0);
                                        sendMessage[sendMessage.Length - 1] = 0;//session code
                                    }
                                }
                                else if (messageOut[1].ToString() == "2") //if updated = 2 then we first need to edit the entires in the SQL database.
                                {

                                    // Updated equals 2: the settings already sent are queued for
                                    // copying from sensorsup into sensors. This query runs without
                                    // a try, so a database error goes to the outer catch and no
                                    // reply is sent.
                                    OleDbDataAdapter getSensorInfo1 = new OleDbDataAdapter();
                                    DataTable getSensorInfo1_dt = new DataTable();
                                    OleDbCommand getSensorInfo1_cmd = new OleDbCommand(@"SELECT sensorsup.sensorname,sensorsup.sampleperiod,sensorsup.nosamples,sensorsup.audit,sensorsup.alarmdelay,sensorsup.tempminalarm,sensorsup.tempmin,sensorsup.tempmaxalarm,sensorsup.tempmax,sensorsup.humidminalarm,sensorsup.humidmin,sensorsup.humidmaxalarm,sensorsup.humidmax,sensorsup.tempalarmhold,sensorsup.humidalarmhold,sensorsup.tempunit,sensorsup.channel2unit, sensors.sensortype, sensorsup.channel2alarmdelay, sensorsup.probetype, sensorsup.tempmin_label, sensorsup.tempmax_label, sensorsup.humidmin_label, sensorsup.humidmax_label, sensorsup.ch1name, sensorsup.ch2name, sensorsup.probetype2 from sensorsup inner join sensors on sensorsup.sensorid = sensors.sensorid where sensors.sensorid = @sensorid", globalclass.dbconn);
                                    getSensorInfo1_cmd.Parameters.AddWithValue("@sensorid", sensorid);
                                    getSensorInfo1.SelectCommand = getSensorInfo1_cmd;
                                    getSensorInfo1.Fill(getSensorInfo1_dt);
                                    getSensorInfo1_cmd.Dispose();
                                    getSensorInfo1.Dispose();

                                    if (getSensorInfo1_dt.Rows.Count > 0)
                                    {
                                        DataRow dr = getSensorInfo1_dt.Rows[0];
                                        // Each non-null column adds a "name = @name" clause and a
                                        // matching name and value pair, with a comma before every
                                        // clause after the first. Example: sensorname and audit
                                        // give "sensorname = @sensorname,audit = @audit" and four
                                        // paramList entries, which saveNewReadings binds in that
                                        // order.
                                        if (dr[0] != DBNull.Value) //sensor name
                                        {
                                            paramList.Add("@sensorname");
                                            paramList.Add(dr[0]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "sensorname = @sensorname";
                                            }
                                            else
                                            {
                                                fldlist += ",sensorname = @sensorname";
                                            }
                                        }
                                        if (dr[1] != DBNull.Value)
                                        {
                                            paramList.Add("@sampleperiod");
                                            paramList.Add(dr[1]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "sampleperiod = @sampleperiod";
                                            }
                                            else
                                            {
                                                fldlist += ",sampleperiod = @sampleperiod";
                                            }
                                        }
                                        if (dr[2] != DBNull.Value)
                                        {
                                            paramList.Add("@nosamples");
                                            paramList.Add(dr[2]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "nosamples = @nosamples";
                                            }
                                            else
                                            {
                                                fldlist += ",nosamples = @nosamples";
                                            }
                                        }
                                        if (dr[3] != DBNull.Value)
                                        {
                                            paramList.Add("@audit");
                                            paramList.Add(dr[3]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "audit = @audit";
                                            }
                                            else
                                            {
                                                fldlist += ",audit = @audit";
                                            }
                                        }
                                        if (dr[4] != DBNull.Value)
                                        {
                                            paramList.Add("@alarmdelay");
                                            paramList.Add(dr[4]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "alarmdelay = @alarmdelay";
                                            }
                                            else
                                            {
                                                fldlist += ",alarmdelay = @alarmdelay";
                                            }
                                        }
                                        if (dr[5] != DBNull.Value)
                                        {
                                            paramList.Add("@tempminalarm");
                                            paramList.Add(dr[5]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "tempminalarm = @tempminalarm";
                                            }
                                            else
                                            {
                                                fldlist += ",tempminalarm = @tempminalarm";
                                            }
                                        }
                                        if (dr[6] != DBNull.Value)
                                        {
                                            paramList.Add("@tempmin");
                                            paramList.Add(dr[6]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "tempmin = @tempmin";
                                            }
                                            else
                                            {
                                                fldlist += ",tempmin = @tempmin";
                                            }
                                            // The label column is added whenever tempmin is set,
                                            // even if the label itself is null; AddWithValue then
                                            // binds DBNull and the column is cleared. The same
                                            // holds for the other three limit labels.
                                            paramList.Add("@tempmin_label");
                                            paramList.Add(dr["tempmin_label"]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "tempmin_label = @tempmin_label";
                                            }
                                            else
                                            {
                                                fldlist += ",tempmin_label = @tempmin_label";
                                            }
                                        }
                                        if (dr[7] != DBNull.Value)
                                        {
                                            paramList.Add("@tempmaxalarm");
                                            paramList.Add(dr[7]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "tempmaxalarm = @tempmaxalarm";
                                            }
                                            else
                                            {
                                                fldlist += ",tempmaxalarm = @tempmaxalarm";
                                            }
                                        }
                                        if (dr[8] != DBNull.Value)
                                        {
                                            paramList.Add("@tempmax");
                                            paramList.Add(dr[8]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "tempmax = @tempmax";
                                            }
                                            else
                                            {
                                                fldlist += ",tempmax = @tempmax";
                                            }
                                            paramList.Add("@tempmax_label");
                                            paramList.Add(dr["tempmax_label"]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "tempmax_label = @tempmax_label";
                                            }
                                            else
                                            {
                                                fldlist += ",tempmax_label = @tempmax_label";
                                            }
                                        }
                                        if (dr[9] != DBNull.Value)
                                        {
                                            paramList.Add("@humidminalarm");
                                            paramList.Add(dr[9]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "humidminalarm = @humidminalarm";
                                            }
                                            else
                                            {
                                                fldlist += ",humidminalarm = @humidminalarm";
                                            }
                                        }
                                        if (dr[10] != DBNull.Value)
                                        {
                                            paramList.Add("@humidmin");
                                            paramList.Add(dr[10]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "humidmin = @humidmin";
                                            }
                                            else
                                            {
                                                fldlist += ",humidmin = @humidmin";
                                            }
                                            paramList.Add("@humidmin_label");
                                            paramList.Add(dr["humidmin_label"]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "humidmin_label = @humidmin_label";
                                            }
                                            else
                                            {
                                                fldlist += ",humidmin_label = @humidmin_label";
                                            }
                                        }
                                        if (dr[11] != DBNull.Value)
                                        {
                                            paramList.Add("@humidmaxalarm");
                                            paramList.Add(dr[11]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "humidmaxalarm = @humidmaxalarm";
                                            }
                                            else
                                            {
                                                fldlist += ",humidmaxalarm = @humidmaxalarm";
                                            }
                                        }
                                        if (dr[12] != DBNull.Value)
                                        {
                                            paramList.Add("@humidmax");
                                            paramList.Add(dr[12]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "humidmax = @humidmax";
                                            }
                                            else
                                            {
                                                fldlist += ",humidmax = @humidmax";
                                            }
                                            paramList.Add("@humidmax_label");
                                            paramList.Add(dr["humidmax_label"]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "humidmax_label = @humidmax_label";
                                            }
                                            else
                                            {
                                                fldlist += ",humidmax_label = @humidmax_label";
                                            }

                                        }
                                        if (dr["tempalarmhold"] != DBNull.Value)
                                        {
                                            paramList.Add("@tempalarmhold");
                                            paramList.Add(dr["tempalarmhold"]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "tempalarmhold = @tempalarmhold";
                                            }
                                            else
                                            {
                                                fldlist += ",tempalarmhold = @tempalarmhold";
                                            }
                                        }
                                        if (dr["humidalarmhold"] != DBNull.Value)
                                        {
                                            paramList.Add("@humidalarmhold");
                                            paramList.Add(dr["humidalarmhold"]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "humidalarmhold = @humidalarmhold";
                                            }
                                            else
                                            {
                                                fldlist += ",humidalarmhold = @humidalarmhold";
                                            }
                                        }
                                        // Column 18 of this SELECT is channel2alarmdelay;
                                        // reordering the select list would silently bind a
                                        // different column here.
                                        if (dr[18] != DBNull.Value)
                                        {
                                            paramList.Add("@channel2alarmdelay");
                                            paramList.Add(dr[18]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "channel2alarmdelay = @channel2alarmdelay";
                                            }
                                            else
                                            {
                                                fldlist += ",channel2alarmdelay = @channel2alarmdelay";
                                            }
                                        }
                                        if (dr["tempunit"] != DBNull.Value)
                                        {
                                            paramList.Add("@tempunit");
                                            paramList.Add(dr["tempunit"]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "tempunit = @tempunit";
                                            }
                                            else
                                            {
                                                fldlist += ",tempunit = @tempunit";
                                            }
                                        }
                                        if (dr["probetype"] != DBNull.Value)
                                        {
                                            paramList.Add("@probetype");
                                            paramList.Add(dr["probetype"]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "probetype = @probetype";
                                            }
                                            else
                                            {
                                                fldlist += ",probetype = @probetype";
                                            }
                                        }
                                        if (dr["probetype2"] != DBNull.Value)
                                        {
                                            paramList.Add("@probetype2");
                                            paramList.Add(dr["probetype2"]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "probetype2 = @probetype2";
                                            }
                                            else
                                            {
                                                fldlist += ",probetype2 = @probetype2";
                                            }
                                        }
                                        if (dr["ch1name"] != DBNull.Value)
                                        {
                                            paramList.Add("@ch1name");
                                            paramList.Add(dr["ch1name"]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "ch1name = @ch1name";
                                            }
                                            else
                                            {
                                                fldlist += ",ch1name = @ch1name";
                                            }
                                        }
                                        if (dr["ch2name"] != DBNull.Value)
                                        {
                                            paramList.Add("@ch2name");
                                            paramList.Add(dr["ch2name"]);
                                            if (fldlist == "")
                                            {
                                                fldlist = "ch2name = @ch2name";
                                            }
                                            else
                                            {
                                                fldlist += ",ch2name = @ch2name";
                                            }
                                        }
                                        // Only a row found in sensorsup turns on the copy.
                                        // updatedval stays 2 until saveNewReadings applies the
                                        // update on a packet whose sample number is 0 and whose
                                        // sample count is above 0, so until then later connections
                                        // keep taking this path.
                                        updatedval = 2;
                                        doOTA = true;
                                    }
                                    // After queuing the copy, the reply is built the same way as
                                    // the reset-only path, from resetalarm and sensortype.
                                    if (giveInfo_dt.Rows.Count > 0)
                                    {
                                        DataRow dr = giveInfo_dt.Rows[0];
                                        int numberOfBytesToBeAdded = 0;
                                        if (Convert.ToByte(dr["resetalarm"]) == 1)
                                        {
                                            Byte[] ncdib = new Byte[1];
                                            if (dr["sensortype"].ToString().ToLower().Contains("th") || dr["sensortype"].ToString().ToLower().Contains("dt")) //by default, only used in TH
                                            {
                                                ncdib = new Byte[20];
                                                ncdib[0] = 0x17;
                                                ncdib[1] = 0x80;
                                                ncdib[2] = 0x03;
                                                ncdib[3] = 0x60;//96
                                                ncdib[4] = 0x02;
                                                ncdib[5] = 0x17;
                                                ncdib[6] = 0x80;
                                                ncdib[7] = 0x03;
                                                ncdib[8] = 0x50;//80
                                                ncdib[9] = 0x02;
                                                ncdib[10] = 0x17;
                                                ncdib[11] = 0x80;
                                                ncdib[12] = 0x03;
                                                ncdib[13] = 0x51;//81
                                                ncdib[14] = 0x08;
                                                ncdib[15] = 0x17;
                                                ncdib[16] = 0x80;
                                                ncdib[17] = 0x03;
                                                ncdib[18] = 0x61;//97
                                                ncdib[19] = 0x08;
                                                numberOfBytesToBeAdded = 20;
                                                numberOfCommands += 3;
                                            }
                                            else
                                            {
                                                ncdib = new Byte[10];
                                                ncdib[0] = 0x17;
                                                ncdib[1] = 0x80;
                                                ncdib[2] = 0x03;
                                                ncdib[3] = 0x60;//96
                                                ncdib[4] = 0x02;
                                                ncdib[5] = 0x17;
                                                ncdib[6] = 0x80;
                                                ncdib[7] = 0x03;
                                                ncdib[8] = 0x50;//80
                                                ncdib[9] = 0x02;
                                                numberOfBytesToBeAdded += 10;
                                                numberOfCommands += 1;

                                            }
                                            messageHead[messageHeader.Length] = Convert.ToByte(numberOfCommands + 1);
                                            sendMessage = new Byte[messageHead.Length + numberOfBytesToBeAdded + 1];
                                            messageHead.CopyTo(sendMessage, 0);
                                            ncdib.CopyTo(sendMessage, messageHead.Length);
                                            sendMessage[sendMessage.Length - 1] = 0;//session code
                                        }
                                        else
                                        {
                                            messageHead[messageHeader.Length] = numberOfCommands;
                                            sendMessage = new Byte[messageHead.Length + 1];
                                            messageHead.CopyTo(sendMessage, 0);
                                            sendMessage[sendMessage.Length - 1] = 0;//session code
                                        }
                                    }
                                    else
                                    {
                                        messageHead[messageHeader.Length] = numberOfCommands;
                                        sendMessage = new Byte[messageHead.Length + 1];
                                        messageHead.CopyTo(sendMessage, 0);
                                        sendMessage[sendMessage.Length - 1] = 0;//session code
                                    }
                                }
                                else if (giveInfo_dt.Rows.Count > 0)
                                {
                                    // Any other updated value leads to the reset-only reply, so
                                    // only an alarm reset can be added.
                                    DataRow dr = giveInfo_dt.Rows[0];
                                    int numberOfBytesToBeAdded = 0;
                                    if (Convert.ToByte(dr["resetalarm"]) == 1)
                                    {
                                        Byte[] ncdib = new Byte[1];
                                        if (dr["sensortype"].ToString().ToLower().Contains("th") || dr["sensortype"].ToString().ToLower().Contains("dt")) //by default, only used in TH
                                        {
                                            ncdib = new Byte[20];
                                            ncdib[0] = 0x17;
                                            ncdib[1] = 0x80;
                                            ncdib[2] = 0x03;
                                            ncdib[3] = 0x60;//96
                                            ncdib[4] = 0x02;
                                            ncdib[5] = 0x17;
                                            ncdib[6] = 0x80;
                                            ncdib[7] = 0x03;
                                            ncdib[8] = 0x50;//80
                                            ncdib[9] = 0x02;
                                            ncdib[10] = 0x17;
                                            ncdib[11] = 0x80;
                                            ncdib[12] = 0x03;
                                            ncdib[13] = 0x51;//81
                                            ncdib[14] = 0x08;
                                            ncdib[15] = 0x17;
                                            ncdib[16] = 0x80;
                                            ncdib[17] = 0x03;
                                            ncdib[18] = 0x61;//97
                                            ncdib[19] = 0x08;
                                            numberOfBytesToBeAdded = 20;
                                            numberOfCommands += 3;
                                        }
                                        else
                                        {
                                            ncdib = new Byte[10];
                                            ncdib[0] = 0x17;
                                            ncdib[1] = 0x80;
                                            ncdib[2] = 0x03;
                                            ncdib[3] = 0x60;//96
                                            ncdib[4] = 0x02;
                                            ncdib[5] = 0x17;
                                            ncdib[6] = 0x80;
                                            ncdib[7] = 0x03;
                                            ncdib[8] = 0x50;//80
                                            ncdib[9] = 0x02;
                                            numberOfBytesToBeAdded += 10;
                                            numberOfCommands += 1;

                                        }
                                        messageHead[messageHeader.Length] = Convert.ToByte(numberOfCommands + 1);
                                        sendMessage = new Byte[messageHead.Length + numberOfBytesToBeAdded + 1];
                                        messageHead.CopyTo(sendMessage, 0);
                                        ncdib.CopyTo(sendMessage, messageHead.Length);
                                        sendMessage[sendMessage.Length - 1] = 0;//session code
                                    }
                                    else
                                    {
                                        messageHead[messageHeader.Length] = numberOfCommands;
                                        sendMessage = new Byte[messageHead.Length + 1];
                                        messageHead.CopyTo(sendMessage, 0);
                                        sendMessage[sendMessage.Length - 1] = 0;//session code
                                    }
                                }
                                else
                                {
                                    messageHead[messageHeader.Length] = numberOfCommands;
                                    sendMessage = new Byte[messageHead.Length + 1];
                                    messageHead.CopyTo(sendMessage, 0);
                                    sendMessage[sendMessage.Length - 1] = 0;//session code
                                }
                            }
                            else if (giveInfo_dt.Rows.Count > 0)
                            {
                                // insync bit set: configuration is skipped and only the
                                // alarm-reset choice applies, whatever the updated value is.
                                DataRow dr = giveInfo_dt.Rows[0];
                                int numberOfBytesToBeAdded = 0;
                                if (Convert.ToByte(dr["resetalarm"]) == 1)
                                {
                                    Byte[] ncdib = new Byte[1];
                                    if (dr["sensortype"].ToString().ToLower().Contains("th") || dr["sensortype"].ToString().ToLower().Contains("dt")) //by default, only used in TH
                                    {
                                        ncdib = new Byte[20];
                                        ncdib[0] = 0x17;
                                        ncdib[1] = 0x80;
                                        ncdib[2] = 0x03;
                                        ncdib[3] = 0x60;//96
                                        ncdib[4] = 0x02;
                                        ncdib[5] = 0x17;
                                        ncdib[6] = 0x80;
                                        ncdib[7] = 0x03;
                                        ncdib[8] = 0x50;//80
                                        ncdib[9] = 0x02;
                                        ncdib[10] = 0x17;
                                        ncdib[11] = 0x80;
                                        ncdib[12] = 0x03;
                                        ncdib[13] = 0x51;//81
                                        ncdib[14] = 0x08;
                                        ncdib[15] = 0x17;
                                        ncdib[16] = 0x80;
                                        ncdib[17] = 0x03;
                                        ncdib[18] = 0x61;//97
                                        ncdib[19] = 0x08;
                                        numberOfBytesToBeAdded = 20;
                                        numberOfCommands += 3;
                                    }
                                    else
                                    {
                                        ncdib = new Byte[10];
                                        ncdib[0] = 0x17;
                                        ncdib[1] = 0x80;
                                        ncdib[2] = 0x03;
                                        ncdib[3] = 0x60;//96
                                        ncdib[4] = 0x02;
                                        ncdib[5] = 0x17;
                                        ncdib[6] = 0x80;
                                        ncdib[7] = 0x03;
                                        ncdib[8] = 0x50;//80
                                        ncdib[9] = 0x02;
                                        numberOfBytesToBeAdded += 10;
                                        numberOfCommands += 1;

                                    }
                                    messageHead[messageHeader.Length] = Convert.ToByte(numberOfCommands + 1);
                                    sendMessage = new Byte[messageHead.Length + numberOfBytesToBeAdded + 1];
                                    messageHead.CopyTo(sendMessage, 0);
                                    ncdib.CopyTo(sendMessage, messageHead.Length);
                                    sendMessage[sendMessage.Length - 1] = 0;//session code
                                }
                                else
                                {
                                    messageHead[messageHeader.Length] = numberOfCommands;
                                    sendMessage = new Byte[messageHead.Length + 1];
                                    messageHead.CopyTo(sendMessage, 0);
                                    sendMessage[sendMessage.Length - 1] = 0;//session code
                                }
                            }
                            else
                            {
                                // No sensors row was read, so the reply carries just the
                                // message-number and time commands.
                                messageHead[messageHeader.Length] = numberOfCommands;
                                sendMessage = new Byte[messageHead.Length + 1];
                                messageHead.CopyTo(sendMessage, 0);
                                sendMessage[sendMessage.Length - 1] = 0;//session code
                            }



                            // A stored sensor is answered only after its readings are saved, so on
                            // a failed save the sensor gets no reply. Sensor 0 is the test MAC and
                            // is answered without saving.
                            if (sensorid > 0)
                            {
                                if (!saveNewReadings(message, senddata, sensorid))
                                {
                                    Console.WriteLine("Failed To Save Readings", EventLogEntryType.Error);
                                    try
                                    {
                                        eventLog1.WriteEntry("Failed To Save Readings", EventLogEntryType.Error);
                                    }
                                    catch
                                    {
                                    }
                                }
                                else
                                {
                                    Console.WriteLine("Saved Readings", EventLogEntryType.Information);
                                    try
                                    {
                                        eventLog1.WriteEntry("Saved Readings", EventLogEntryType.Information);
                                    }
                                    catch
                                    {
                                    }

                                    try
                                    {
                                        // A failed write is only logged; the database updates
                                        // below still run.
                                        ns.Write(sendMessage, 0, sendMessage.Length);
                                    }
                                    catch (Exception e)
                                    {
                                        Console.WriteLine("Failed To Send Reply " + e.Message, EventLogEntryType.Error);
                                        try
                                        {
                                            eventLog1.WriteEntry("Failed To Send Reply" + e.Message, EventLogEntryType.Error);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                }
                            }
                            else //always send reply
                            {
                                try
                                {
                                    ns.Write(sendMessage, 0, sendMessage.Length);
                                }
                                catch (Exception e)
                                {
                                    Console.WriteLine("Failed To Send Reply (test message) " + e.Message, EventLogEntryType.Error);
                                    try
                                    {
                                        eventLog1.WriteEntry("Failed To Send Reply (test message) " + e.Message, EventLogEntryType.Error);
                                    }
                                    catch
                                    {
                                    }

                                }
                            }
                            // Clamps a negative value from the database to 0, which also makes the
                            // next step delete the oldsensors rows.
                            if (updatedval < 0)
                            {
                                updatedval = 0;
                            }
                            if (sensorid > 0)
                            {
                                // Runs after the save and reply whether or not they succeeded. It
                                // stores the receive time, the final updated state and insync, and
                                // clears resetalarm, since any reset request was included in this
                                // reply.
                                OleDbCommand saveUpdated = new OleDbCommand(@"UPDATE sensors set maxrecdate = now(), updated = @updated, insync = @insync, resetalarm = 0 where sensorid = @sensorid", globalclass.dbconn);
                                saveUpdated.Parameters.AddWithValue("@updated", updatedval);
                                saveUpdated.Parameters.AddWithValue("@insync", insync);
                                saveUpdated.Parameters.AddWithValue("@sensorid", sensorid);
                                try
                                {
                                    saveUpdated.ExecuteNonQuery();
                                }
                                catch (Exception e)
                                {

                                    Console.WriteLine("Failed To Save Max Rec Date " + e.Message, EventLogEntryType.Error);
                                    try
                                    {
                                        eventLog1.WriteEntry("Failed To Save Max Rec Date " + e.Message, EventLogEntryType.Error);
                                    }
                                    catch
                                    {
                                    }
                                }
                                saveUpdated.Dispose();
                                // Zero means no settings are pending, so the sensor's oldsensors
                                // rows are deleted.
                                if ((updatedval == 0))
                                {
                                    saveUpdated = new OleDbCommand(@"DELETE FROM oldsensors where sensorid = @sensorid", globalclass.dbconn);
                                    saveUpdated.Parameters.AddWithValue("@sensorid", sensorid);
                                    try
                                    {
                                        saveUpdated.ExecuteNonQuery();
                                    }
                                    catch (Exception e)
                                    {
                                        Console.WriteLine("Failed To Clear Old Sensor Info " + e.Message, EventLogEntryType.Error);
                                        try
                                        {
                                            eventLog1.WriteEntry("Failed To Clear Old Sensor Info " + e.Message, EventLogEntryType.Error);
                                        }
                                        catch
                                        {
                                        }
                                    }
                                    saveUpdated.Dispose();
                                }
                                try
                                {
                                    // Releases the claim checkMac made with listenerBusy = 1, so
                                    // the sensor's next connection is accepted without waiting out
                                    // the 60-minute stale check.
                                    OleDbCommand clearBusy = new OleDbCommand(@"UPDATE sensors set listenerBusy = 0 where sensorid = @sensorid", globalclass.dbconn);
                                    clearBusy.Parameters.AddWithValue("@sensorid", sensorid);
                                    clearBusy.ExecuteNonQuery();
                                }
                                catch
                                {

                                }
                                // Pairs with sqlBits.addConnection in checkMac, which only runs in
                                // SQL mode.
                                if (globalclass.useSQL)
                                {
                                    sqlBits.closeConnection(sensorid);
                                }
                            }
                            // Flush runs for test and stored sensors alike, after the reply and
                            // all database updates for this message.
                            ns.Flush();
                        }
                        else
                        {
                            // Unknown MAC, busy sensor or failed lookup: nothing is saved and no
                            // reply is sent, and the connection stays open for the next read.
                            Console.WriteLine("Discarded Message From " + message.macAddress);
                            try
                            {
                                eventLog1.WriteEntry("Discarded Message From " + message.macAddress, EventLogEntryType.Error);
                            }
                            catch
                            {
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // Catches any failure while handling one message, logs it and clears
                    // listenerBusy when a sensor had been claimed. The loop then reads the next
                    // packet on the same stream.
                    Console.WriteLine("Error (in catch) " + e.Message);
                    try
                    {
                        eventLog1.WriteEntry("Error (in catch) " + e.Message, EventLogEntryType.Error);
                    }
                    catch
                    {

                    }
                    if (sensorid > 0)
                    {
                        OleDbCommand sensor = new OleDbCommand(@"UPDATE sensors set listenerbusy = 0 where sensorid = @sensorid", globalclass.dbconn);
                        sensor.Parameters.AddWithValue("@sensorid", sensorid);
                        try
                        {
                            sensor.ExecuteNonQuery();
                        }
                        catch
                        {

                        }
                        sensor.Dispose();
                    }
                }
            }
            // Runs only after the loop breaks on a failed or short read, once per thread.
            globalclass.threadcount--; //this is no longer connected from now on
        }

        /// <summary>
        /// Converts Fahrenheit to Celsius, rounded to the nearest half degree with halves away from
        /// zero. Example: 99.5 gives 67.5 / 1.8 = 37.5, times 2 is 75, halved is 37.5; 100 gives
        /// 37.78, times 2 is 75.56, rounded to 76, halved is 38.0. Any conversion failure returns
        /// -300.
        /// </summary>
        private float ftoc(double f)
        {
            try
            {
                return (Convert.ToSingle(Math.Round(Math.Round((f - 32) / 1.8 * 2, MidpointRounding.AwayFromZero) / 2, 1), CultureInfo.InvariantCulture));
            }
            catch
            {
                return -300;
            }
        }


        /// <summary>
        /// Stores one message's samples and side data and returns false on the first failure that
        /// matters. A new file or table is started at sample 0, rows from this sample number onward
        /// are deleted if they were sent before, and each sample row is written. The sensors row
        /// then gets the latest values, battery, RSSI, alarm readings and error codes. It also
        /// applies queued settings when doOTA is set, and sets updatedval to 0 once they are
        /// applied.
        /// </summary>
        private bool saveNewReadings(packetInfo message_in, Byte[] data_array, int sensorid)
        {
            Console.WriteLine("Starting save");
            OleDbCommand updateCommand;
            // Only alarm notifications dated after this fixed reference date update the sensors
            // row; an alarm block without a timestamp leaves the epoch date and is skipped.
            DateTime resetAlarmDate = new DateTime(2_000, 1, 1, 0, 0, 0);

            string sensortype = "";
            //get sensor type.
            updateCommand = new OleDbCommand(@"SELECT sensortype from sensors where sensorid = @sensorid", globalclass.dbconn);
            updateCommand.Parameters.AddWithValue("@sensorid", sensorid);
            try
            {
                // A missing sensors row makes ToString throw on the null result. The empty catch
                // then leaves sensortype empty, so the default rounding of 0 decimals is used.
                sensortype = updateCommand.ExecuteScalar().ToString();
            }
            catch
            {

            }
            updateCommand.Dispose();

            // Decimal places per channel when rounding samples and error readings; index 0 is
            // channel 1 and index 1 is channel 2. TH-style types round to 1 and 0, plus-types to
            // 2, DTP to 2 and 2, DTC to 1 and 1. Unlisted types keep 0 and 0.
            int[] theseRounds = new int[2]; //the default
            if (sensortype.ToLower() == "el-wifi-th" || sensortype.ToLower() == "el-wifi-t" || sensortype.ToLower() == "el-wifi-tp" || sensortype.ToLower() == "el-wifi-tc" || sensortype.ToLower() == "el-wifi-thp")
            {
                theseRounds[0] = 1;
                theseRounds[1] = 0;
            }
            else if (sensortype.ToLower() == "el-wifi-th+" || sensortype.ToLower() == "el-wifi-thp+")
            {
                theseRounds[0] = 2;
                theseRounds[1] = 1;
            }
            else if (sensortype.ToLower() == "el-wifi-t+" || sensortype.ToLower() == "el-wifi-tp+")
            {
                theseRounds[0] = 2;
                theseRounds[1] = 0;
            }
            else if (sensortype.ToLower().Contains("dtp"))
            {
                theseRounds[0] = 2;
                theseRounds[1] = 2;
            }
            else if (sensortype.ToLower() == "el-wifi-dtc")
            {
                theseRounds[0] = 1;
                theseRounds[1] = 1;
            }


            // Reading storage runs only when the packet carries samples. Battery, RSSI, alarm and
            // error updates below run either way.
            if (message_in.nosamples > 0)
            {
                //Need a new file when we get a remote update, re-multiple timestamps need to be updated based upon sample frequency
                if (message_in.samplenumber == 0)
                {
                    //This is the first record, we must create a new file.
                    if (globalclass.useSQL)
                    {
                        // Without a pending OTA, sample 0 simply replaces the sensor's SQL data.
                        // With one, the sensorsup values are copied into sensors first, the data
                        // is replaced, and the sensorsup row is deleted, in that order. A failure
                        // at any step returns false before the later steps run.
                        if (!doOTA)
                        {
                            if (!sqlBits.replaceSQLdata(sensorid))
                            {
                                Console.WriteLine("Failed to create new SQL data file " + sensorid.ToString());
                                return (false);
                            }
                        }
                        else
                        {
                            // fldlist is concatenated into the statement, and the values are bound
                            // from paramList in the order the clauses were built. An empty
                            // fldlist, meaning every sensorsup column was null, gives an invalid
                            // statement, which fails and returns false.
                            updateCommand = new OleDbCommand(@"UPDATE sensors set " + fldlist + " where sensorid = @sensorid", globalclass.dbconn);
                            for (int i=0;i<paramList.Count;i+=2)
                            {
                                updateCommand.Parameters.AddWithValue(paramList[i].ToString(), paramList[i+1]);
                            }
                            updateCommand.Parameters.AddWithValue("@sensorid", sensorid);
                            try
                            {
                                updateCommand.ExecuteNonQuery();
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine("Error updating sensors table from sensorsup" + e.Message + "SQLC: " + updateCommand.CommandText);
                                try
                                {
                                    eventLog1.WriteEntry("Error updating sensors table from sensorsup" + e.Message + "SQLC: " + updateCommand.CommandText, EventLogEntryType.Error);
                                }
                                catch
                                {

                                }
                                return (false);
                            }
                            if (!sqlBits.replaceSQLdata(sensorid))
                            {
                                Console.WriteLine("Failed to create new SQL data file " + sensorid.ToString());
                                return (false);
                            }
                            updateCommand = new OleDbCommand(@"DELETE FROM sensorsup where sensorid = @sensorid", globalclass.dbconn);
                            updateCommand.Parameters.AddWithValue("@sensorid", sensorid);
                            try
                            {
                                updateCommand.ExecuteNonQuery();
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine("Error deleting update row following OTA " + e.Message);
                                try
                                {
                                    eventLog1.WriteEntry("Error deleting update row following OTA " + e.Message, EventLogEntryType.Error);
                                }
                                catch
                                {

                                }
                                return (false);
                            }
                            // Tells processData that the settings are now in the sensors row, so
                            // it stores updated as 0 and deletes the oldsensors rows.
                            updatedval = 0;
                        }
                    }
                    else
                    {
                        // CSV mode starts a new file with createCSV before any pending settings
                        // are copied; if the copy then fails, the new file already exists and the
                        // method still returns false.
                        if (!globalclass.createCSV(sensorid, false, true, false, false))
                        {
                            Console.WriteLine("Failed to create new data file " + sensorid.ToString(), EventLogEntryType.Error);
                            try
                            {
                                eventLog1.WriteEntry("Failed to create new data file " + sensorid.ToString(), EventLogEntryType.Error);
                            }
                            catch
                            {

                            }
                            return (false);
                        }
                        if (doOTA)
                        {
                            updateCommand = new OleDbCommand(@"UPDATE sensors set " + fldlist + " where sensorid = @sensorid", globalclass.dbconn);
                            for (int i = 0; i < paramList.Count; i += 2)
                            {
                                updateCommand.Parameters.AddWithValue(paramList[i].ToString(), paramList[i + 1]);
                            }
                            updateCommand.Parameters.AddWithValue("@sensorid", sensorid);
                            try
                            {
                                updateCommand.ExecuteNonQuery();
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine("Error updating sensors table from sensorsup" + e.Message + "SQLC: " + updateCommand.CommandText);
                                try
                                {
                                    eventLog1.WriteEntry("Error updating sensors table from sensorsup" + e.Message + "SQLC: " + updateCommand.CommandText, EventLogEntryType.Error);
                                }
                                catch
                                {

                                }
                                return (false);
                            }
                            updateCommand = new OleDbCommand(@"DELETE FROM sensorsup where sensorid = @sensorid", globalclass.dbconn);
                            updateCommand.Parameters.AddWithValue("@sensorid", sensorid);
                            try
                            {
                                updateCommand.ExecuteNonQuery();
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine("Error deleting update row following OTA " + e.Message);
                                try
                                {
                                    eventLog1.WriteEntry("Error deleting update row following OTA " + e.Message, EventLogEntryType.Error);
                                }
                                catch
                                {

                                }
                                return (false);
                            }
                            updatedval = 0;
                        }
                    }
                }
                // In SQL mode the sensor's readings table must exist before the resend delete and
                // the inserts below.
                if (globalclass.useSQL && !sqlBits.checkSensorTab(sensorid))
                {
                    return (false);
                }
                // Delete old data from this samplenumber on, as we may be resending
                int maxsamplestart = -32_768;
                // A stored maxsamplestart shows that data was saved before. The (int) cast throws
                // when the value is null or not an Int32, and the empty catch then leaves -32768,
                // which skips the delete step.
                updateCommand = new OleDbCommand(@"SELECT maxsamplestart from sensors where sensorid = @sensorid", globalclass.dbconn);
                updateCommand.Parameters.AddWithValue("@sensorid", sensorid);
                try
                {
                    maxsamplestart = (int)updateCommand.ExecuteScalar();
                }
                catch
                {

                }
                // Removes stored rows whose sample number is at or above this packet's, so a
                // resent block does not duplicate readings. A failed SQL delete is only logged; a
                // failed file rebuild falls back to a fresh CSV file, and only if that also fails
                // does the method return false.
                if (maxsamplestart > -32_768)
                {
                    if (globalclass.useSQL)
                    {
                        string[] pars = new string[1];
                        System.Collections.ArrayList argums = new ArrayList();
                        pars[0] = "@samplestart";
                        argums.Add(message_in.samplenumber.ToString());
                        if (!sqlBits.executeNonQuery("DELETE from readings where samplestart >= @samplestart", pars, argums, sensorid))
                        {
                            Console.WriteLine("Error deleting rows following re-send");
                            try
                            {
                                eventLog1.WriteEntry("Error deleting rows following re-send", EventLogEntryType.Error);
                            }
                            catch
                            {

                            }
                        }
                    }
                    else
                    {
                        if (!globalclass.rebuildFile(sensorid, message_in.samplenumber))
                        {
                            if (!globalclass.createCSV(sensorid, false, true, false, false))
                            {
                                Console.WriteLine("Failed to delete rows (re-send)");
                                try
                                {
                                    eventLog1.WriteEntry("Failed to delete rows (re-send)", EventLogEntryType.Error);
                                }
                                catch
                                {

                                }
                                return (false);
                            }
                        }
                    }
                }

                //Setup profile from the packet.
                Byte profile_length = (Byte)data_array[0];
                // Receive time, written into every row of this packet; the parts are not
                // zero-padded, so nine minutes past appears as ":9:".
                string dateString = DateTime.Now.Year.ToString() + "-" + DateTime.Now.Month.ToString() + "-" + DateTime.Now.Day.ToString() + " " + DateTime.Now.Hour.ToString() + ":" + DateTime.Now.Minute.ToString() + ":" + DateTime.Now.Second.ToString();
                int this_index = 1;
                ArrayList fieldDefs = new ArrayList();
                // Each profile entry is three bytes: an Int16 identifier and a dib. Example
                // identifier 0x0801: channel 0x801 & 0xF = 1, data type (0x801 >> 4) & 0x1F = 0,
                // measurement type (0x801 >> 9) & 0x3F = 4. After the loop, this_index points at
                // the first sample byte.
                for (int p = 0; p < profile_length; p++)
                {
                    Int16 ident = BitConverter.ToInt16(data_array, this_index);
                    fieldDef newdef;

                    newdef = new fieldDef();
                    newdef.channelNo = (ident & 0xF);
                    newdef.dataType = (ident >> 4) & 0x1F;
                    newdef.measurementType = (ident >> 9) & 0x3F;
                    newdef.dib = data_array[this_index + 2];

                    fieldDefs.Add(newdef);
                    this_index += 3;
                }
                StreamWriter dataCopy = null;
                Boolean doCopy = false;
                byte tries = 0;
                // When a copy folder is set, the same rows also go into a .wdf file named from the
                // machine name, sensor ID and seconds since a fixed base date. Opening is tried
                // five times, 500 ms apart. After the fifth failure the folder setting is cleared
                // for all later calls, and this packet is saved without a copy.
                if (globalclass.datacopypath != "")
                {
                    DateTime baseDate = new DateTime(2_000, 1, 1, 0, 0, 0);
                    TimeSpan thisTime = DateTime.Now - baseDate;
                    int secs = Convert.ToInt32(thisTime.TotalSeconds);

                    doCopy = true;
                    tries = 0;
                    while (true)
                    {
                        tries++;
                        try
                        {
                            dataCopy = new StreamWriter(globalclass.datacopypath + "\\" + Environment.MachineName.ToString() + "_instrument" + sensorid.ToString() + "_" + secs.ToString() + ".wdf", false, Encoding.Default);
                        }
                        catch
                        {
                            if (tries < 5)
                            {
                                Thread.Sleep(500);
                                continue;
                            }
                            globalclass.datacopypath = "";
                            try
                            {
                                eventLog1.WriteEntry("Failed to setup data copy file", EventLogEntryType.Error);
                            }
                            catch
                            {
                            }
                            doCopy = false;
                        }
                        break;
                    }
                }

                if (doCopy)
                {
                    // The copy file starts with the sensor configuration text built from the
                    // sensor ID and the packet status.
                    dataCopy.Write(Config.getSensorConfig(Convert.ToInt32(sensorid), Convert.ToUInt32(message_in.status)));
                }

                // Latest value per channel, later written to the temperature and humidity columns.
                // Slots start at -32768 and keep the last value of the packet. Only two slots
                // exist, so a profile with more than two columns fails at the third.
                double[] thissamples = new double[2];
                int[] dibsUsed = new int[fieldDefs.Count];
                string[] usedUnits = new string[fieldDefs.Count];
                for (int i = 0; i < dibsUsed.Length; i++)
                {
                    dibsUsed[i] = -1;
                    usedUnits[i] = "";
                }
                for (int i = 0; i < thissamples.Length; i++)
                {
                    thissamples[i] = -32_768;
                }
                try
                {
                    // CSV mode appends to sensor<id>.wdf in the application folder; if it cannot
                    // be opened, nothing of this packet is stored and the method returns false. In
                    // SQL mode the writer stays null.
                    TextWriter dataWriter = null;
                    if (!globalclass.useSQL)
                    {
                        try
                        {
                            dataWriter = new StreamWriter(Application.StartupPath + "\\sensor" + sensorid.ToString() + ".wdf", true, Encoding.Default);
                        }
                        catch (Exception e)
                        {
                            Console.WriteLine("Error opening data file");
                            try
                            {
                                eventLog1.WriteEntry("Error opening data file " + e.Message, EventLogEntryType.Error);
                            }
                            catch
                            {

                            }
                            return (false);
                        }
                    }
                    //Get the maximum reading date
                    DateTime maxreaddate = new DateTime();
                    int samplefrequency = -1;
                    // maxreaddate and sampleperiod come from the sensors row. If either query
                    // fails, samplefrequency stays -1 and the timestamp correction below is
                    // skipped.
                    updateCommand = new OleDbCommand(@"SELECT maxreaddate from sensors where sensorid = @sensorid", globalclass.dbconn);
                    updateCommand.Parameters.AddWithValue("@sensorid", sensorid);
                    try
                    {
                        maxreaddate = Convert.ToDateTime(updateCommand.ExecuteScalar());
                        updateCommand = new OleDbCommand(@"SELECT sampleperiod from sensors where sensorid = @sensorid", globalclass.dbconn);
                        updateCommand.Parameters.AddWithValue("@sensorid", sensorid);
                        samplefrequency = Convert.ToInt32(updateCommand.ExecuteScalar());
                    }
                    catch
                    {

                    }

                    // For a block that continues earlier data, a gap from the last stored reading
                    // that differs from the stored period is replaced by exactly one period.
                    // Example: last reading at 10:00:00, period 60, packet time 10:01:05, gap 65,
                    // so the first sample becomes 10:01:00. A zero or negative gap is left as it
                    // is.
                    if (message_in.samplenumber > 0)
                    {
                        TimeSpan newspan = message_in.sampleTime - maxreaddate;
                        if (samplefrequency > -1)
                        {
                            if (newspan.TotalSeconds > 0)
                            {
                                if (newspan.TotalSeconds != samplefrequency)
                                {
                                    message_in.sampleTime = maxreaddate.AddSeconds(samplefrequency);
                                }
                            }
                        }
                    }
                    
                    // Each sample has one value per profile column in profile order, and
                    // this_index keeps advancing across samples. A column read here must step by
                    // the same size the dib gives, or every later sample is misread.
                    for (int i = 0; i < message_in.nosamples; i++)
                    {
                        //Process readings here
                        int[] intsamples = new int[fieldDefs.Count];
                        double[] doublesamples = new double[fieldDefs.Count];
                        for (int j = 0; j < intsamples.Length; j++)
                        {
                            // Int16.MinValue and -32768 mark a column with no value in this
                            // sample; any raw value of -30000 or below is also treated as missing
                            // further down.
                            intsamples[j] = Int16.MinValue;
                            doublesamples[j] = -32_768;
                        }
                        int n = 0;
                        Boolean gotsample = false;
                        long x = 0;
                        foreach (fieldDef fieldReading in fieldDefs)
                        {
                            try
                            {

                                // The low five bits of the dib give the byte size through the
                                // table, and bits 5 to 7 give the divisor 10 to the power n.
                                // Example dib 0x44: size index 4 (two bytes), scale 2, so the
                                // divisor is 100.
                                int length = (fieldReading.dib & 0x1F);
                                dibsUsed[n] = ((fieldReading.dib >> 5) & 0x07);
                                switch (dibsUsed[n])
                                {
                                    case 1:
                                        {
                                            x = 10;
                                            break;
                                        }
                                    case 2:
                                        {
                                            x = 100;
                                            break;
                                        }
                                    case 3:
                                        {
                                            x = 1000;
                                            break;
                                        }
                                    case 4:
                                        {
                                            x = 10000;
                                            break;
                                        }
                                    case 5:
                                        {
                                            x = 100000;
                                            break;
                                        }
                                    case 6:
                                        {
                                            x = 1000000;
                                            break;
                                        }
                                    case 7:
                                        {
                                            x = 10000000;
                                            break;
                                        }
                                    default:
                                        {
                                            x = 1;
                                            break;
                                        }
                                }
                                // Only data type 0 with measurement type 1 or 4 and size index 4
                                // is decoded, as a signed Int16. Other columns are stepped over
                                // and stay missing. Example: raw 2153, divisor 100, 2 decimals
                                // gives 21.53.
                                if (fieldReading.dataType == 0)
                                {
                                    if (fieldReading.measurementType == 1)
                                    {
                                        if (length == 4)
                                        {
                                            intsamples[n] = BitConverter.ToInt16(data_array, this_index);
                                            if (intsamples[n] > -30000)
                                            {
                                                doublesamples[n] = Math.Round(Convert.ToDouble(Convert.ToDouble(intsamples[n], CultureInfo.InvariantCulture) / x, CultureInfo.InvariantCulture), theseRounds[n]);
                                                gotsample = true;
                                            }
                                        }
                                    }
                                    else if (fieldReading.measurementType == 4)
                                    {
                                        if (length == 4)
                                        {
                                            intsamples[n] = BitConverter.ToInt16(data_array, this_index);
                                            if (intsamples[n] > -30000)
                                            {
                                                gotsample = true;
                                                doublesamples[n] = Math.Round(Convert.ToDouble(Convert.ToDouble(intsamples[n], CultureInfo.InvariantCulture) / x, CultureInfo.InvariantCulture), theseRounds[n]);
                                            }
                                            else
                                            {
                                                gotsample = false;
                                            }
                                        }
                                    }
                                }
                                // The index advances for every column, decoded or not, except when
                                // the size entry is negative; such a column adds nothing and
                                // misaligns what follows.
                                if (dibLengths[length] > 0) this_index += dibLengths[length];
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine("Error during save " + e.Message, EventLogEntryType.Error);
                                try
                                {
                                    eventLog1.WriteEntry("Error during save " + e.Message, EventLogEntryType.Error);
                                }
                                catch
                                {

                                }
                            }
                            n += 1;
                        }

                        // A row is written if at least one column had a valid value, but a type-4
                        // column with a missing value clears the flag again, so column order
                        // matters. Missing columns become empty fields in the file and NULL in
                        // SQL.
                        if (gotsample)
                        {
                            //Save Reading
                            string[] pars = new string[6];
                            System.Collections.ArrayList argums = new ArrayList();
                            if (globalclass.useSQL)
                            {
                                pars[0] = "@readingdate";
                                argums.Add(message_in.sampleTime);
                            }
                            //Setup the data file the way we want it, ready for processing
                            byte y = 0;
                            // Row format: reading time, one field per column (missing columns
                            // empty, decimal commas replaced by points), padding to two reading
                            // fields, sample number, receive time, then the audit flag 0 or 1.
                            string dateString2 = message_in.sampleTime.Year.ToString() + "-" + message_in.sampleTime.Month.ToString() + "-" + message_in.sampleTime.Day.ToString() + " " + message_in.sampleTime.Hour.ToString() + ":" + message_in.sampleTime.Minute.ToString() + ":" + message_in.sampleTime.Second.ToString();
                            for (n = 1; n <= fieldDefs.Count; n++)
                            {
                                // In SQL mode pars and argums grow in step: pars[0] is the reading
                                // date, and reading1, reading2, samplestart, sensorid and audit
                                // follow at indexes 1 to 5. That matches the six placeholders of
                                // the INSERT, which OleDb binds by position.
                                if (intsamples[n - 1] > -30000)
                                {
                                    thissamples[n - 1] = doublesamples[n - 1];
                                    dateString2 += "," + doublesamples[n - 1].ToString().Replace(",", ".");
                                    if (globalclass.useSQL)
                                    {
                                        y += 1;
                                        pars[y] = "@reading" + n.ToString();
                                        argums.Add(doublesamples[n - 1]);
                                    }
                                }
                                else
                                {
                                    // For a missing value, DTC and DTP types keep the raw marker
                                    // in the latest-value slot, and other types store 0; that slot
                                    // is what the sensors row receives.
                                    if (sensortype.ToLower() == "el-wifi-dtc" || sensortype.ToLower().Contains("dtp"))
                                    {
                                        thissamples[n - 1] = intsamples[n - 1];
                                    }
                                    else
                                    {
                                        thissamples[n - 1] = 0;
                                    }
                                    dateString2 += ",";
                                    if (globalclass.useSQL)
                                    {
                                        y += 1;
                                        pars[y] = "@reading" + n.ToString();
                                        argums.Add(DBNull.Value);
                                    }
                                }
                            }
                            // A one-column profile is padded with an empty second reading, so
                            // every row has the same number of fields and SQL always gets
                            // reading2.
                            if (fieldDefs.Count < 2)
                            {
                                for (n = fieldDefs.Count + 1; n < 3; n++)
                                {
                                    thissamples[n - 1] = 0;
                                    dateString2 += ",";
                                    if (globalclass.useSQL)
                                    {
                                        y += 1;
                                        pars[y] = "@reading" + n.ToString();
                                        argums.Add(DBNull.Value);
                                    }

                                }
                            }
                            if (globalclass.useSQL)
                            {
                                y += 1;
                                pars[y] = "@samplestart";
                                argums.Add(message_in.samplenumber);
                                y += 1;
                                pars[y] = "@sensorid";
                                argums.Add(sensorid);
                            }
                            dateString2 += "," + message_in.samplenumber.ToString();
                            dateString2 += "," + dateString;
                            // Makes y the audit slot: 5 in SQL mode, or 1 in file mode, where pars
                            // is filled but not used.
                            y += 1;
                            int auditEvent = -1;
                            Boolean addedAudit = false;
                            // The first audit time earlier than this sample's time plus one
                            // frequency marks the row with audit 1 and is removed from the shared
                            // list. The loop breaks straight after RemoveAt, so the enumeration
                            // never continues over the changed list. Each audit time marks at most
                            // one row.
                            if (message_in.auditEvents.Count > 0)
                            {
                                foreach (uint thistime in message_in.auditEvents)
                                {
                                    auditEvent += 1;
                                    DateTime newaudit = new DateTime(1970, 1, 1, 0, 0, 0);
                                    newaudit = newaudit.AddSeconds(thistime);
                                    DateTime audittime = message_in.sampleTime;
                                    audittime = audittime.AddSeconds(message_in.sampleFrequency);
                                    //do auditevents contains messages from the future or from before the current sample? (before sample doesnt matter as we check when deleting)

                                    if (audittime > newaudit)
                                    {
                                        dateString2 += ",1";
                                        message_in.auditEvents.RemoveAt(auditEvent);
                                        pars[y] = "@audit";
                                        argums.Add(1);
                                        addedAudit = true;
                                        break;
                                    }

                                }
                            }
                            if (!addedAudit)
                            {
                                dateString2 += ",0";
                                pars[y] = "@audit";
                                argums.Add(0);
                            }

                            try
                            {
                                if (globalclass.useSQL)
                                {
                                    // A failed insert stops the save at once, so samples after it
                                    // are not stored, and the writers are left for the garbage
                                    // collector.
                                    if (!sqlBits.executeNonQuery(@"INSERT INTO readings(readingdate,reading1,reading2,samplestart,sensorid,audit) VALUES(@readingdate,@reading1,@reading2,@samplestart,@sensorid,@audit)", pars, argums, sensorid))
                                    {
                                        Console.WriteLine("Error saving readings");
                                        try
                                        {
                                            eventLog1.WriteEntry("Error saving readings", EventLogEntryType.Error);
                                        }
                                        catch
                                        {
                                        }
                                        return (false);
                                    }
                                }
                                else
                                {
                                    dataWriter.WriteLine(dateString2);
                                }

                                if (doCopy)
                                {
                                    dataCopy.WriteLine(dateString2);
                                }
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine("Error saving readings " + e.Message, EventLogEntryType.Error);
                                try
                                {
                                    eventLog1.WriteEntry("Error saving readings " + e.Message, EventLogEntryType.Error);
                                }
                                catch
                                {

                                }
                                return (false);
                            }

                        }
                        else
                        {
                            // With no valid column in this sample, DTC and DTP types still copy
                            // the raw markers into the latest-value slots, so the sensors row
                            // shows missing values rather than the last good ones.
                            if (sensortype.ToLower() == "el-wifi-dtc" || sensortype.ToLower().Contains("dtp"))
                            {
                                for (n = 1; n <= fieldDefs.Count; n++)
                                {
                                    thissamples[n - 1] = intsamples[n - 1];
                                }
                            }
                        }
                        // Every sample moves the timestamp on by one frequency, whether or not it
                        // was stored, so later samples keep their spacing.
                        message_in.sampleTime = message_in.sampleTime.AddSeconds(message_in.sampleFrequency);


                    }
                    // In SQL mode dataWriter is null, and the NullReferenceException from Close is
                    // absorbed by this empty catch.
                    try
                    {
                        dataWriter.Close();
                        dataWriter.Dispose();
                    }
                    catch
                    {

                    }
                    if (doCopy)
                    {
                        dataCopy.Close();
                        dataCopy.Dispose();
                    }
                }
                catch (Exception e)
                {
                    Console.WriteLine("Error processing readings " + e.Message, EventLogEntryType.Error);
                    try
                    {
                        eventLog1.WriteEntry("Error processing readings " + e.Message, EventLogEntryType.Error);
                    }
                    catch
                    {

                    }
                }
                // Adding frequency minus twice the frequency steps back one sample. Example: start
                // 10:00, frequency 60, three samples leave 10:03, and this gives 10:02, the last
                // sample's time, stored as maxreaddate.
                message_in.sampleTime = message_in.sampleTime.AddSeconds(message_in.sampleFrequency - (2 * message_in.sampleFrequency));

                // With two slots this builds "temperature = @reading1, humidity = @reading2".
                // OleDb binds by position, so the parameters are added in the same slot order,
                // followed by maxreaddate, maxsamplestart and sensorid in their order in the
                // statement.
                string readingString = "UPDATE sensors set maxrecdate = now()";

                for (int i = 0; i < thissamples.Length; i++)
                {
                    if (i == 0)
                    {
                        readingString += ", temperature = @reading" + (i + 1);
                    }
                    else
                    {
                        readingString += ", humidity = @reading" + (i + 1);
                    }
                }
                readingString += ", maxreaddate = @maxreaddate, maxsamplestart = @maxsamplestart where sensorid = @sensorid";
                updateCommand = new OleDbCommand(readingString, globalclass.dbconn);
                for (int i = 0; i < thissamples.Length; i++)
                {
                    updateCommand.Parameters.AddWithValue("@reading" + (i + 1), thissamples[i]);
                }
                // The date is passed as text without zero padding and left to the database to
                // convert.
                updateCommand.Parameters.AddWithValue("@maxreaddate", message_in.sampleTime.Year.ToString() + "-" + message_in.sampleTime.Month.ToString() + "-" + message_in.sampleTime.Day.ToString() + " " + message_in.sampleTime.Hour.ToString() + ":" + message_in.sampleTime.Minute.ToString() + ":" + message_in.sampleTime.Second.ToString());
                updateCommand.Parameters.AddWithValue("@maxsamplestart", message_in.samplenumber);
                updateCommand.Parameters.AddWithValue("@sensorid", sensorid);
                try
                {
                    updateCommand.ExecuteNonQuery();
                }
                catch (Exception e)
                {
                    Console.WriteLine("Error updating sensor (readings) " + e.Message, EventLogEntryType.Error);
                    try
                    {
                        eventLog1.WriteEntry("Error updating sensor (readings) " + e.Message, EventLogEntryType.Error);
                    }
                    catch
                    {

                    }
                    return (false);
                }

            }
            // rssi 254 is the value set when the packet had no RSSI field, so in that case the
            // column is not touched. Values are stored times 10, and battery is stored the same
            // way: batval 9 becomes 90.
            if (message_in.rssi < 254)
            {
                updateCommand = new OleDbCommand(@"UPDATE sensors set maxrecdate = now(), rssi = @rssi, battery = @battery, alarmon = @alarmon where sensorid = @sensorid", globalclass.dbconn);
                updateCommand.Parameters.AddWithValue("@rssi", message_in.rssi * 10);
            }
            else
            {
                updateCommand = new OleDbCommand(@"UPDATE sensors set maxrecdate = now(), battery = @battery, alarmon = @alarmon where sensorid = @sensorid", globalclass.dbconn);
            }
            updateCommand.Parameters.AddWithValue("@battery", message_in.batval * 10);
            // alarmon is -1 when any of the four on-flags is 1 after parsing; the last alarm
            // notification in the packet overrides the status-block value for its flag.
            if ((message_in.humidhighalarmon == 1) || (message_in.humidlowalarmon == 1) || (message_in.templowalarmon == 1) || (message_in.temphighalarmon == 1))
            {
                updateCommand.Parameters.AddWithValue("@alarmon", -1);
            }
            else
            {
                updateCommand.Parameters.AddWithValue("@alarmon", 0);
            }
            updateCommand.Parameters.AddWithValue("@sensorid", sensorid);
            try
            {
                updateCommand.ExecuteNonQuery();
            }
            catch (Exception e)
            {

                Console.WriteLine("Error updating sensor (other info) " + e.Message, EventLogEntryType.Error);
                try
                {
                    eventLog1.WriteEntry("Error updating sensor (other info) " + e.Message, EventLogEntryType.Error);
                }
                catch
                {

                }
                return (false);
            }
            // Each alarm notification dated after the reference date writes its reading to
            // temperature for types 1 and 2, or to humidity for types 3 to 6. The raw value is
            // divided by 10 to the power of bits 5 to 7 of its dib. Example: raw 253 with dib 0x24
            // becomes 25.3.
            if ((message_in.addEvent == 1) && (message_in.alarmNotifications.Count > 0))
            {

                for (int n = 0; n < message_in.alarmNotifications.Count; n++)
                {
                    alarmMessage thisAlarm = (alarmMessage)message_in.alarmNotifications[n];

                    // thisAlarm is a copy of the list entry, so the scaled reading below changes
                    // only this local value, not the stored notification.
                    if (thisAlarm.alarmdate > resetAlarmDate)
                    {
                        //Convert the reading using the Dib
                        Int64 x = 10;
                        int dibalarm = (thisAlarm.alarmdib >> 5) & 0x07;
                        switch (dibalarm)
                        {
                            case 1:
                                {
                                    x = 10;
                                    break;
                                }
                            case 2:
                                {
                                    x = 100;
                                    break;
                                }
                            case 3:
                                {
                                    x = 1000;
                                    break;
                                }
                            case 4:
                                {
                                    x = 10000;
                                    break;
                                }
                            case 5:
                                {
                                    x = 100000;
                                    break;
                                }
                            case 6:
                                {
                                    x = 1000000;
                                    break;
                                }
                            case 7:
                                {
                                    x = 10000000;
                                    break;
                                }
                            default:
                                {
                                    x = 1;
                                    break;
                                }
                        }
                        string whatfield = "";
                        if (thisAlarm.alarmType == 1)
                        {
                            whatfield = "temperature";
                            if (thisAlarm.alarmreading > -32_768)
                            {
                                thisAlarm.alarmreading = (Convert.ToDouble(thisAlarm.alarmreading,CultureInfo.InvariantCulture)) / x;
                            }
                        }
                        else if (thisAlarm.alarmType == 2)
                        {
                            whatfield = "temperature";
                            if (thisAlarm.alarmreading > -32_768)
                            {
                                thisAlarm.alarmreading = (Convert.ToDouble(thisAlarm.alarmreading,CultureInfo.InvariantCulture)) / x;
                            }
                        }
                        else if (thisAlarm.alarmType == 5)
                        {
                            whatfield = "humidity";
                            if (thisAlarm.alarmreading > -32_768)
                            {
                                thisAlarm.alarmreading = (Convert.ToDouble(thisAlarm.alarmreading,CultureInfo.InvariantCulture)) / x;
                            }
                        }
                        else if (thisAlarm.alarmType == 6)
                        {
                            whatfield = "humidity";
                            if (thisAlarm.alarmreading > -32_768)
                            {
                                thisAlarm.alarmreading = (Convert.ToDouble(thisAlarm.alarmreading,CultureInfo.InvariantCulture)) / x;
                            }
                        }
                        else if (thisAlarm.alarmType == 4)
                        {
                            whatfield = "humidity";
                            if (thisAlarm.alarmreading > -32_768)
                            {
                                thisAlarm.alarmreading = (Convert.ToDouble(thisAlarm.alarmreading,CultureInfo.InvariantCulture)) / x;
                            }
                        }
                        else if (thisAlarm.alarmType == 3)
                        {
                            whatfield = "humidity";
                            if (thisAlarm.alarmreading > -32_768)
                            {
                                thisAlarm.alarmreading = (Convert.ToDouble(thisAlarm.alarmreading,CultureInfo.InvariantCulture)) / x;
                            }
                        }
                        // A reading of -32768 means the block had no reading item and is skipped.
                        // Any other type code leaves whatfield empty, which makes the statement
                        // invalid and returns false.
                        if (thisAlarm.alarmreading > -32_768)
                        {
                            updateCommand = new OleDbCommand(@"UPDATE sensors set " + whatfield + " = @reading, maxrecdate = now() where sensorid = @sensorid", globalclass.dbconn);
                            updateCommand.Parameters.AddWithValue("@reading", thisAlarm.alarmreading);
                            updateCommand.Parameters.AddWithValue("@sensorid", sensorid);
                            try
                            {
                                updateCommand.ExecuteNonQuery();
                            }
                            catch (Exception e)
                            {
                                Console.WriteLine("Failed to write alarm reading to sensor table " + e.Message);
                                try
                                {
                                    eventLog1.WriteEntry("Failed to write alarm reading to sensor table " + e.Message, EventLogEntryType.Error);
                                }
                                catch
                                {

                                }
                                return false;
                            }
                        }
                    }
                }
            }
            // Error conditions update errorcode only for types other than DTC and DTP. Each
            // condition overwrites the previous one, so the last in the packet decides the stored
            // code.
            if ((message_in.errorConditions.Count > 0) && (sensortype.ToLower() != "el-wifi-dtc" && sensortype.ToLower().Contains("dtp")==false))
            {
                Byte calcedErrorCode = 0; //we need to clear the errorcode if no errors received
                for (int n = 0; n < message_in.errorConditions.Count; n++)
                {
                    calcedErrorCode = 0;
                    errorCondition thiserror = (errorCondition)message_in.errorConditions[n];
                    double temptest = -32_000;
                    // A sensorStatus of 0 means no error: the code is 0 and the reading is also
                    // written to temperature. A raw reading of -32768 gives code 1, -32750 gives
                    // code 3, and anything else gives 0.
                    if (thiserror.sensorStatus == 0)
                    {
                        updateCommand = new OleDbCommand(@"SELECT errorcode from sensors where sensorid = @sensorid", globalclass.dbconn);
                        updateCommand.Parameters.AddWithValue("@sensorid", sensorid);
                        int i = Convert.ToInt32(updateCommand.ExecuteScalar());
                        updateCommand.Dispose();

                        calcedErrorCode = 0;
                        temptest = thiserror.reading;
                    }
                    else if (thiserror.reading == -32_768)
                    {
                        calcedErrorCode = 1;
                    }
                    else if (thiserror.reading == -32_750)
                    {
                        calcedErrorCode = 3;
                    }
                    else
                    {
                        calcedErrorCode = 0;
                    }


                    //process the new stuff
                    int dibCode = 10;
                    // The divisor again comes from bits 5 to 7 of the dib, as 10 to the power n,
                    // with 1 when those bits are 0.
                    switch ((thiserror.errorDib >> 5) & 0x07)
                    {
                        case 1:
                            {
                                dibCode = 10;
                                break;
                            }
                        case 2:
                            {
                                dibCode = 100;
                                break;
                            }
                        case 3:
                            {
                                dibCode= 1000;
                                break;
                            }
                        case 4:
                            {
                                dibCode = 10000;
                                break;
                            }
                        case 5:
                            {
                                dibCode = 100000;
                                break;
                            }
                        case 6:
                            {
                                dibCode = 1000000;
                                break;
                            }
                        case 7:
                            {
                                dibCode = 10000000;
                                break;
                            }
                        default:
                            {
                                dibCode = 1;
                                break;
                            }
                    }


                    // temptest stays -32000 unless sensorStatus was 0, so only a no-error report
                    // with a reading above -32000 updates temperature.
                    if (temptest > -32_000)
                    {
                        updateCommand = new OleDbCommand(@"UPDATE sensors set errorcode = @errorcode, temperature = @reading where sensorid = @sensorid", globalclass.dbconn);
                        updateCommand.Parameters.AddWithValue("@errorcode", calcedErrorCode);
                        // The rounding uses the decimal places of the condition's channel: channel
                        // 0 uses the first entry and channel 1 the second. Example: raw 215, dib
                        // 0x24, channel 0 on a type rounding to 1 gives 21.5.
                        updateCommand.Parameters.AddWithValue("@reading", Math.Round(Convert.ToDouble(thiserror.reading,CultureInfo.InvariantCulture) / (dibCode), theseRounds[thiserror.channelNo]));
                        updateCommand.Parameters.AddWithValue("@sensorid", sensorid);
                    }
                    else
                    {
                        updateCommand = new OleDbCommand(@"UPDATE sensors set errorcode = @errorcode where sensorid = @sensorid", globalclass.dbconn);
                        updateCommand.Parameters.AddWithValue("@errorcode", calcedErrorCode);
                        updateCommand.Parameters.AddWithValue("@sensorid", sensorid);
                    }

                    try
                    {
                        updateCommand.ExecuteNonQuery();
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Failed to write error reading to sensor table " + e.Message);
                        try
                        {
                            eventLog1.WriteEntry("Failed to write error reading to sensor table " + e.Message, EventLogEntryType.Error);
                        }
                        catch
                        {

                        }
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Returns the hardware address of the first adapter reported as up, as upper-case hex with
        /// no separators, or an empty string if none is up. An up adapter without an address also
        /// returns an empty string.
        /// </summary>
        private string getMac()
        {
            string thisone = "";
            NetworkInterface[] nics = NetworkInterface.GetAllNetworkInterfaces();

            foreach (NetworkInterface adapter in nics)
            {
                if (adapter.OperationalStatus == OperationalStatus.Up)
                {
                    thisone = adapter.GetPhysicalAddress().ToString();
                    break;
                }
            }
            return thisone;
        }

        /// <summary>
        /// Decides whether a packet's sensor can be handled now and claims it. The result is
        /// "sensorid_updated_battery". "0_0_0" is returned for the configured test MAC, and
        /// "-1_0_-1" when the MAC is unknown, the sensor is busy or a lookup fails. A returned ID
        /// above zero has listenerBusy set to 1, which processData clears after the message.
        /// </summary>
        private string checkMac(string maccode)
        {
            string returnids = "-1_0_-1";
            //This is the test bit.
            if ((globalclass.testmacaddress != "") && (globalclass.testmacaddress != null))
            {
                // The test MAC is compared after dashes become dots, with no database lookup and
                // no busy claim.
                if (maccode.Replace('-', '.') == globalclass.testmacaddress)
                {
                    return "0_0_0";
                }
            }

            OleDbCommand checksensor = new OleDbCommand("SELECT sensorid from sensors where macaddress = @macaddress", globalclass.dbconn);
            checksensor.Parameters.AddWithValue("@macaddress", maccode.Replace("-", "."));
            int x = 0;
            try
            {
                // Convert.ToInt32 turns a null result, meaning no matching row, into 0, which
                // leads to the unknown-sensor result below.
                x = Convert.ToInt32(checksensor.ExecuteScalar());
            }
            catch (Exception e)
            {
                Console.WriteLine("Failed to check mac (" + maccode + "): " + e.Message, EventLogEntryType.Error);
                try
                {
                    eventLog1.WriteEntry("Failed to check mac (" + maccode + "): " + e.Message, EventLogEntryType.Error);
                }
                catch
                {

                }
                return returnids;
            }
            checksensor.Dispose();

            int updated = 0;
            int battery = -1;
            // Only a matching sensor ID goes on to the busy check, the claim and the reads of
            // updated and battery.
            if (x > 0)
            {
                checksensor = new OleDbCommand(@"SELECT listenerBusy from sensors where sensorid = @sensorid", globalclass.dbconn);
                checksensor.Parameters.AddWithValue("@sensorid", x);
                byte busy = 0;
                try
                {
                    busy = Convert.ToByte(checksensor.ExecuteScalar());
                }
                catch (Exception e)
                {
                    Console.WriteLine("Unable to check busy flag " + e.Message + ", sensorid: " + x.ToString() + ", mac: " + maccode.Replace("-", "."), EventLogEntryType.Error);
                    try
                    {
                        eventLog1.WriteEntry("Unable to check busy flag " + e.Message + ", sensorid: " + x.ToString() + ", mac: " + maccode.Replace("-", "."), EventLogEntryType.Error);
                    }
                    catch
                    {

                    }
                    return "-1_0_-1";
                }
                checksensor.Dispose();
                // A busy flag older than 60 minutes is ignored. The database difference is treated
                // as a number of days: for example 0.05 days is 0.05 × 24 × 60 = 72 minutes, so
                // the sensor is taken as free.
                if (busy == 1)
                {
                    //check if last connection attempt was < 60 miuntes ago
                    double timediff = 0;

                    checksensor = new OleDbCommand(@"SELECT now() - maxrecdate from sensors where sensorid = @sensorid", globalclass.dbconn);
                    checksensor.Parameters.AddWithValue("@sensorid", x);
                    try
                    {
                        timediff = Convert.ToDouble(checksensor.ExecuteScalar());
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Unable to check busy flag timing " + e.Message + ", sensorid: " + x.ToString() + ", mac: " + maccode.Replace("-", "."), EventLogEntryType.Error);
                        return "-1_0_-1";
                    }
                    if (((timediff * 24) * 60) >= 60)
                    {
                        busy = 0;
                    }
                    checksensor.Dispose();
                }
                if (busy == 0)
                {
                    if (globalclass.useSQL)
                    {
                        // In SQL mode the sensor's data connection is opened before the row is
                        // claimed. If opening fails, the sensor is reported as unavailable and
                        // listenerBusy is not set.
                        if (!sqlBits.addConnection(x, maccode))
                        {
                            Console.WriteLine("Unable to open SQL data file, sensorid: " + x.ToString() + ", mac: " + maccode.Replace("-", "."), EventLogEntryType.Error);
                            try
                            {
                                eventLog1.WriteEntry("Unable to open SQL data file, sensorid: " + x.ToString() + ", mac: " + maccode.Replace("-", "."), EventLogEntryType.Error);
                            }
                            catch
                            {

                            }
                            return "-1_0_-1";
                        }
                    }

                    // Claims the sensor so a second connection for the same MAC is turned away
                    // until processData clears the flag or 60 minutes pass. No try surrounds this
                    // write, so a failure goes to processData's outer catch while sensorid is
                    // still -1.
                    checksensor = new OleDbCommand(@"UPDATE sensors set listenerBusy = 1 where sensorid = @sensorid", globalclass.dbconn);
                    checksensor.Parameters.AddWithValue("@sensorid", x);
                    checksensor.ExecuteNonQuery();
                    checksensor.Dispose();

                    // A failed read of updated is only logged, and updated then stays 0, so no
                    // configuration is sent for this message.
                    checksensor = new OleDbCommand(@"SELECT updated from sensors where sensorid = @sensorid", globalclass.dbconn);
                    checksensor.Parameters.AddWithValue("@sensorid", x);
                    try
                    {
                        updated = Convert.ToInt32(checksensor.ExecuteScalar());
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Failed to get updated: " + e.Message, EventLogEntryType.Error);
                        try
                        {
                            eventLog1.WriteEntry("Failed to get updated: " + e.Message, EventLogEntryType.Error);
                        }
                        catch
                        {

                        }
                    }
                    checksensor.Dispose();

                    checksensor = new OleDbCommand(@"SELECT battery from sensors where sensorid = @sensorid", globalclass.dbconn);
                    checksensor.Parameters.AddWithValue("@sensorid", x);
                    try
                    {
                        battery = Convert.ToInt32(checksensor.ExecuteScalar());
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("Failed to get battery: " + e.Message, EventLogEntryType.Error);
                        try
                        {
                            eventLog1.WriteEntry("Failed to get battery (using default 5): " + e.Message, EventLogEntryType.Error);
                        }
                        catch
                        {
                            battery = 5;
                        }
                    }
                    checksensor.Dispose();

                    // Example: sensor 17 with updated 1 and battery 40 returns "17_1_40", which
                    // processData splits on '_' into its three parts.
                    returnids = x.ToString() + "_" + updated.ToString() + "_" + battery.ToString();
                }
                else
                {
                    returnids = "-1_0_-1";
                }
            }

            return returnids;
        }
    }
}
