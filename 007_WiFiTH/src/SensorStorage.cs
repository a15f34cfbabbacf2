/*
 * Reconstructs logging sessions from a sensor's circular 2 MiB flash through WiFiSensorComms and
 * exports one session's readings as a CSV text file. findSessions reads the 16-byte header of
 * every 4096-byte block and walks the blocks as a ring. At each NEW or CONT block it calls
 * rebuildSession, which runs findUnsentReading and then findLastReading; these share one block
 * index, move it to the session's last block and fill in counts, addresses and times.
 * readSessionData then starts from a session's ReadLogAddr and NoOfReadings and streams the
 * readings, skipping block headers and wrapping at the end of flash.
 */
using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Collections.Generic;

namespace WiFi_TH
{
    class SensorStorage : IDisposable
    {
        /// <summary>
        /// 2 MiB of flash, split into 512 blocks of FLASH_BLOCK_SIZE bytes each.
        /// </summary>
        private const UInt32 FLASH_SIZE = 2097152;
        private const UInt32 FLASH_BLOCK_SIZE = 4096;
        /// <summary>
        /// Largest single flash read used when exporting: four 8-byte readings.
        /// </summary>
        private const UInt32 FLASH_READ_BLOCK_SIZE = 32;
        private const UInt32 FLASH_HEADER_SIZE = 16;
        /// <summary>
        /// Each reading is a 4-byte time followed by two 16-bit channel values.
        /// </summary>
        private const UInt32 FLASH_READING_SIZE = 8;
        /// <summary>
        /// Reading slots after a block's header: (4096 - 16) / 8 = 510.
        /// </summary>
        private const UInt32 FLASH_BLOCK_NO_READINGS = 510;

        private WiFiSensorComms sensorComms;
        private USBDownload2 parentFrm;
        /// <summary>
        /// Count of NEW and CONT headers, added to by readFlashHeaders and used only as the
        /// progress bar's range.
        /// </summary>
        private int noSessions;
        private bool disposed = false;

        /// <summary>
        /// For each product ID, an index into scalingVals for each channel, giving the divisor for
        /// raw values; -2 means the channel is not reported. For example 2 selects 100, so a raw
        /// 2345 becomes 23.45.
        /// </summary>
        private static int[,] sensorScaling = {
            {-2,-2}, // No Sensor
            {2,1}, // Temperature & Humidity
            {2,-2}, // Temperature
            {1,-2}, // Current
            {2,-2}, // Voltage
            {-2,-2},// SPI (unassigned)
            {2,-2}, // Humidity
            {2,-2}, // Pressure
            {2,1}, // PT100
            {1,1}, // Magnetic Field Strength
            {2,2}  // PT100-4
        };

        /// <summary>
        /// For each product ID, the MeasurementTypes value of each channel, used to pick units and
        /// to decide whether °F conversion applies.
        /// </summary>
        private static int[,] sensorMeasType = {
            {0,0}, // No Sensor
            {(int)MeasurementTypes.TEMPERATURE,(int)MeasurementTypes.HUMIDITY}, // Temperature & Humidity
            {(int)MeasurementTypes.TEMPERATURE,0}, // Temperature
            {(int)MeasurementTypes.TEMPERATURE,0}, // Current
            {(int)MeasurementTypes.TEMPERATURE,0}, // Voltage
            {(int)MeasurementTypes.TEMPERATURE,0}, // SPI (unassigned)
            {(int)MeasurementTypes.TEMPERATURE,0}, // Humidity
            {(int)MeasurementTypes.TEMPERATURE,0}, // Pressure
            {(int)MeasurementTypes.TEMPERATURE,(int)MeasurementTypes.HUMIDITY}, // PT100
            {(int)MeasurementTypes.TEMPERATURE,(int)MeasurementTypes.TEMPERATURE}, // Magnetic Field Strength
            {(int)MeasurementTypes.TEMPERATURE,(int)MeasurementTypes.TEMPERATURE}  // PT100-4
        };
                             
        private static int[] scalingVals = { 1, 10, 100, 1000 };
        /// <summary>
        /// Units indexed by measurement type value; column 1 holds the °F unit, used for
        /// temperature when degF is set.
        /// </summary>
        private static string[,] sensorUnits = {
            {"",""},
            {"°C", "°F"},
            {"A",""},
            {"V",""},
            {"%RH",""}
        };

        public SensorStorage(WiFiSensorComms wsc, USBDownload2 frmIn)
        {
            parentFrm = frmIn;
            sensorComms = wsc;
        }

        ~SensorStorage()
        {
        }

        /// <summary>
        /// Returns each session that has at least one reading, in the order the ring walk meets
        /// them. rebuildSession moves cnt to the session's last block, so the increment after it
        /// resumes at the block that follows the session.
        /// </summary>
        public List<SensorStorageSession> findSessions(bool localTime)
        {
            List<SensorStorageSession> sessions = new List<SensorStorageSession>();
            List<SensorStorageHeader> headerList = readFlashHeaders();

            // The range is the NEW and CONT header count from readFlashHeaders; one step is taken
            // for each rebuilt session.
            parentFrm.setupProgress(noSessions);

            // The walk starts one block after the first UNUSED block, wraps at the end of flash
            // and stops on reaching that block again. With no UNUSED block it starts and stops at
            // the first NEW block, which no session runs across.
            int stop = headerList.FindIndex(header => header.Marker == StorageMarkers.STORAGE_MARKER_UNUSED);
            int cnt = (stop + 1) % headerList.Count;
            if (stop < 0)
                cnt = stop = headerList.FindIndex(header => header.Marker == StorageMarkers.STORAGE_MARKER_NEW);
            // cnt stays -1 only when no block is UNUSED or NEW, and then no session is built.
            if (cnt >= 0) do
            {
                if (headerList[cnt].Marker == StorageMarkers.STORAGE_MARKER_NEW || headerList[cnt].Marker == StorageMarkers.STORAGE_MARKER_CONT)
                {
                    SensorStorageSession session = rebuildSession(headerList, localTime, ref cnt);
                    // Sessions that have no readings are dropped.
                    if (session.NoOfReadings > 0)
                        sessions.Add(session);
                    parentFrm.updateProgress();
                }

                if (++cnt >= headerList.Count)
                    cnt = 0;
            } while (cnt != stop);

            return sessions;
        }

        /// <summary>
        /// Writes the session's readings to a CSV file in folderPath: one header row naming the
        /// sensor and channels, then one numbered row per reading. Non-cloud exports decide which
        /// channels appear by looking at the first reading; cloud exports (.cld) keep every channel
        /// the product scales.
        /// </summary>
        public void readSessionData(SensorStorageSession session, string folderPath, bool localTime, bool degF, bool doCloud=false)
        {
            UInt32 readAddress = session.ReadLogAddr;
            UInt32 noReadings = session.NoOfReadings;
            SensorStorageReadings[] readings;
            int cnt = 0;

            int[] scaling = {-1,-1};
            int[] measTypes = { -1, -1 };
            string[] units = { "", "" };

            string extension = "txt";
            if (doCloud)
                extension = "cld";

            // The product ID indexes the per-product tables, so lookups throw if it is outside
            // their 11 rows.
            byte sensorType = sensorComms.getProductID();
            // A table entry of -2 stays -2; an index from 0 to 3 becomes its divisor of 1, 10, 100
            // or 1000.
            scaling[0] = (sensorScaling[sensorType, 0] > -1) ? scalingVals[sensorScaling[sensorType, 0]] : sensorScaling[sensorType, 0];
            scaling[1] = (sensorScaling[sensorType, 1] > -1) ? scalingVals[sensorScaling[sensorType, 1]] : sensorScaling[sensorType, 1];
            measTypes[0] = sensorMeasType[sensorType, 0];
            measTypes[1] = sensorMeasType[sensorType, 1];
            MeasurementTypes[] measurementTypes = { 
            (MeasurementTypes)sensorMeasType[sensorType, 0],
            (MeasurementTypes)sensorMeasType[sensorType, 1]
            };
            // Units come from the channel's measurement type; °F is chosen only for a temperature
            // channel when degF is set.
            units[0] = sensorUnits[measTypes[0], (measTypes[0] == (int)MeasurementTypes.TEMPERATURE && degF) ? 1 : 0];
            units[1] = sensorUnits[measTypes[1], (measTypes[1] == (int)MeasurementTypes.TEMPERATURE && degF) ? 1 : 0];

            // The name is the MAC address, then the start time with dashes in place of colons,
            // then the reading count.
            string filename = String.Format("{2} {0} {1} readings." + extension, session.SessionStart.ToString("yyyy-MM-dd HH-mm-ss"), session.NoOfReadings.ToString(), sensorComms.MACAddress);
            TextWriter txtFile = new StreamWriter(folderPath + "\\" + filename,false, Encoding.Default);

            // first copy of TH readings is different from rest
            if (!doCloud)
            {
                int[,] firstScaling = { { -1, -1 }, { -1, -1 } };
                // A session can begin exactly at a block start, where the header fills the first
                // 16 bytes.
                if (isBlockStart(readAddress))
                    readAddress += FLASH_HEADER_SIZE;

                readings = getReadings(readAddress, 1);
                // A channel stays in the output only if the product scales it and the first
                // reading's value is above -30000; values at or below that are error codes.
                // Dropped channels get -2, which ToCSV leaves out.
                for (int i = 0; i < 2; ++i)
                {
                    Int16 thisReading = (i == 1) ? readings[0].Reading2 : readings[0].Reading1;
                    if (scaling[i] > -1 && thisReading > -30000)
                    {
                        firstScaling[0, i] = scaling[i];
                        ++cnt;
                    }
                    else
                    {
                        firstScaling[0, i] = -2;
                    }
                }
                // When the first reading has no valid channel, the first channel the product
                // scales is kept with scaling -1, so one column is still written; otherwise each
                // channel takes the decision made above.
                for (int i = 0; i < 2; ++i)
                {
                    if (cnt == 0 && scaling[i] > -1 && firstScaling[0, i] == -2)
                    {
                        scaling[i] = -1;
                        ++cnt;
                    }
                    else
                        scaling[i] = firstScaling[0, i];
                }
            }
            else
            {
                // Cloud files keep the table scaling; here cnt only picks the one-column or
                // two-column header.
                if (scaling[1] > -1)
                    cnt = 2;
                else
                    cnt = 1;
            }
            // cnt is the column count: two gives a name(unit) heading for each channel, one gives
            // the first channel only.
            if (cnt > 1)
            {
                txtFile.WriteLine(String.Format("{0},Time,{1}({2}),{3}({4})", sensorComms.readSensorName(), measurementTypes[0], units[0], measurementTypes[1], units[1]));
            }
            else if (cnt == 1)
            {
                txtFile.WriteLine(String.Format("{0},Time,{1} {2}", sensorComms.readSensorName(), measurementTypes[0], units[0]));
            }
            else //cnt==0
                noReadings = 1;

            // Row numbers start at 1 and run across all batches.
            int txt_lineno = 1;
            while (noReadings > 0)
            {
                UInt32 noReads;
                // Each time the walk reaches a block start, that block's header is skipped.
                if (isBlockStart(readAddress))
                    readAddress += FLASH_HEADER_SIZE;

                // Four readings are read at once only from a 32-byte boundary. Otherwise the count
                // is the slots left up to the next boundary, which never passes a block's end. Just
                // after a 16-byte header the offset is 16, so 2 readings are read and the next read
                // is aligned.
                if((readAddress%FLASH_READ_BLOCK_SIZE)==0 && noReadings >= (FLASH_READ_BLOCK_SIZE/FLASH_READING_SIZE))
                    noReads = FLASH_READ_BLOCK_SIZE/FLASH_READING_SIZE;
                else
                {
                    // For example, at an aligned address with 3 readings left, (32 - 0) / 8 = 4 is
                    // more than 3, so 3 are read.
                    noReads = (FLASH_READ_BLOCK_SIZE - readAddress % FLASH_READ_BLOCK_SIZE) / FLASH_READING_SIZE;
                    if (noReads > noReadings || noReads == 0)
                        noReads = noReadings;
                }

                readings = getReadings(readAddress, noReads);
                for (int i = 0; i < noReads; ++i)
                {
                    txtFile.WriteLine(txt_lineno++ + "," + readings[i].ToCSV(scaling, measTypes, degF, localTime));
                    // Advancing wraps to address 0 after the last slot of flash, which the next
                    // pass treats as a block start.
                    nextReadingAddress(ref readAddress);
                }
                // The batch is subtracted, and the file is then flushed so rows reach disk batch
                // by batch.
                noReadings -= noReads;
                // flush out to text file
                txtFile.Flush();
            }

            txtFile.Close();
        }

        /// <summary>
        /// Reads the 16-byte header at each of the 512 block starts in address order, so list index
        /// i is the block at address i * 4096; the index arithmetic in the other methods relies on
        /// this mapping.
        /// </summary>
        private List<SensorStorageHeader> readFlashHeaders()
        {
            List<SensorStorageHeader> headerList = new List<SensorStorageHeader>();

            for (UInt32 addr = 0; addr < FLASH_SIZE; addr += FLASH_BLOCK_SIZE)
            {
                SensorStorageHeader newHeader = new SensorStorageHeader(addr, sensorComms.readFlash(addr, FLASH_HEADER_SIZE));
                if (newHeader.Marker == StorageMarkers.STORAGE_MARKER_NEW || newHeader.Marker == StorageMarkers.STORAGE_MARKER_CONT)
                    noSessions++;
                headerList.Add(newHeader);
                Thread.Sleep(1);
            }

            return headerList;
        }

        /// <summary>
        /// Builds one session from the header at index. Sample frequency, starting sample number
        /// and reason come from that header, then findUnsentReading and findLastReading add the
        /// counts and addresses. On return, index is at the session's last block.
        /// </summary>
        private SensorStorageSession rebuildSession(List<SensorStorageHeader> headerList, bool localTime, ref int index)
        {
            SensorStorageSession session = new SensorStorageSession();

            session.StartHeaderAddr = headerList[index].StartAddress;
            session.SampleFreq = headerList[index].SampleFreq;
            session.TxSampleNo = headerList[index].SampleNo;
            session.ReasonCode = (SessionReason)headerList[index].ReasonCode;

            UInt32 firstUnsent = findUnsentReading(session, headerList, ref index);
            findLastReading(session, headerList, ref index, firstUnsent, localTime);

            return session;
        }

        /// <summary>
        /// Counts readings already sent (those with Time 0) into TxSampleNo. Returns the address of
        /// the first reading with a nonzero Time, or the next block start when the whole scanned
        /// block is zero. Leaves index at the block where that scan ran.
        /// </summary>
        private UInt32 findUnsentReading(SensorStorageSession session, List<SensorStorageHeader> headerList, ref int index)
        {
            UInt32 addr;

            if (++index == headerList.Count)
                index = 0;

            // Whole CONT blocks are skipped 510 readings at a time, while the previous block's
            // last slot is written and this block's first reading is still 0.
            if (headerList[index].Marker == StorageMarkers.STORAGE_MARKER_CONT)
            {
                while (headerList[index].Marker == StorageMarkers.STORAGE_MARKER_CONT)
                {
                    // Block 0's previous block is the last one in flash, so its last slot is at
                    // FLASH_SIZE - 8.
                    if (index == 0)
                        addr = FLASH_SIZE - FLASH_READING_SIZE;
                    else
                        addr = headerList[index].StartAddress - 8;

                    SensorStorageReadings reading;
                    reading = new SensorStorageReadings(sensorComms.readFlash(addr, FLASH_READING_SIZE));
                    // An all-ones time in the previous block's last slot means that block was not
                    // filled, so the walk stops here.
                    if (reading.Time == UInt32.MaxValue)
                        break;

                    reading = new SensorStorageReadings(sensorComms.readFlash(headerList[index].StartAddress + FLASH_HEADER_SIZE, FLASH_READING_SIZE));
                    if (reading.Time != 0)
                        break;

                    session.TxSampleNo += FLASH_BLOCK_NO_READINGS;
                    if (++index == headerList.Count)
                        index = 0;
                }
            }

            // Steps back from the first block not skipped to the block before it, whose readings
            // are then scanned one by one; with NEW at 5 and no CONT at 6, index goes 5, then 6,
            // then back to 5.
            if (index == 0)
                index = headerList.Count-1;
            else
                --index;
            addr = headerList[index].StartAddress + FLASH_HEADER_SIZE;

            // Counts zero-time readings from the first slot after the header until a nonzero Time
            // or the next block start.
            do
            {
                SensorStorageReadings reading;
                reading = new SensorStorageReadings(sensorComms.readFlash(addr, FLASH_READING_SIZE));
                if (reading.Time != 0)
                    break;
                session.TxSampleNo++;
                addr += FLASH_READING_SIZE;
            } while (!isBlockStart(addr));

            return addr;
        }

        /// <summary>
        /// Counts readings from firstUnsent up to the first slot whose Time is all ones. It sets
        /// ReadLogAddr and SessionStart on the first counted reading, and StoreLogAddr and
        /// SessionFinish at the end. Full CONT blocks in between count as 510 readings each without
        /// being read. Times are seconds since 1970 UTC, converted to local time when asked.
        /// </summary>
        private UInt32 findLastReading(SensorStorageSession session, List<SensorStorageHeader> headerList, ref int index, UInt32 firstUnsent, bool localTime)
        {
            SensorStorageReadings reading;
            UInt32 addr = firstUnsent;
            bool endFound = false;
            UInt32 contBlocks = 0;
            UInt32 lastTime = 0;
            UInt32 lastAddr;
            DateTime dtRef = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);

            // look first in this block
            while(!isBlockStart(addr))
            {
                reading = new SensorStorageReadings(sensorComms.readFlash(addr, FLASH_READING_SIZE));
                if (reading.Time == UInt32.MaxValue)
                {
                    session.StoreLogAddr = addr;
                    endFound = true;
                    DateTime dtUTC = dtRef.AddSeconds(lastTime);
                    session.SessionFinish = dtUTC;
                    if (localTime)
                        session.SessionFinish = dtUTC.ToLocalTime();
                    break;
                }
                // ReadLogAddr 0 marks that no reading has been counted yet.
                if(session.ReadLogAddr == 0)
                {
                    session.ReadLogAddr = addr;
                    DateTime dtUTC = dtRef.AddSeconds(reading.Time);
                    session.SessionStart = dtUTC;
                    if (localTime)
                        session.SessionStart = dtUTC.ToLocalTime();
                }
                lastTime = reading.Time;
                session.NoOfReadings++;
                nextReadingAddress(ref addr);
            }
            
            // The first block ran to its end with no unwritten slot, so the session continues in
            // the following blocks.
            if (!endFound)
            {
                if (++index == headerList.Count)
                    index = 0;
                if(headerList[index].Marker == StorageMarkers.STORAGE_MARKER_CONT)
                {
                    // Each CONT block whose previous block's last slot is written adds one to
                    // contBlocks.
                    while (headerList[index].Marker == StorageMarkers.STORAGE_MARKER_CONT)
                    {
                        if (index == 0)
                            lastAddr = FLASH_SIZE - FLASH_READING_SIZE;
                        else
                            lastAddr = headerList[index].StartAddress - 8;

                        reading = new SensorStorageReadings(sensorComms.readFlash(lastAddr, FLASH_READING_SIZE));
                        if (reading.Time == UInt32.MaxValue)
                            break;

                        contBlocks++;
                        // A session sent up to a block's end starts at this block's first reading.
                        if (session.ReadLogAddr == 0)
                        {
                            session.ReadLogAddr = headerList[index].StartAddress + FLASH_HEADER_SIZE;
                            reading = new SensorStorageReadings(sensorComms.readFlash(session.ReadLogAddr, FLASH_READING_SIZE));
                            DateTime dtUTC = dtRef.AddSeconds(reading.Time);
                            session.SessionStart = dtUTC;
                            if (localTime)
                                session.SessionStart = dtUTC.ToLocalTime();
                        }
                        if (++index == headerList.Count)
                            index = 0;
                    }
                }

                // We mustn't count the last block being CONT or END
                if (index == 0)
                    index = headerList.Count - 1;
                else
                    --index;
                // Leaves out the block that index now points at, whose readings the loop below
                // counts one by one. For example, with CONT at 6 and 7 after block 5, contBlocks
                // goes from 2 to 1, adding 510 for block 6, and then block 7 is scanned.
                contBlocks--;
                session.NoOfReadings += contBlocks * FLASH_BLOCK_NO_READINGS;

                addr = headerList[index].StartAddress + FLASH_HEADER_SIZE;
                // Counts written readings in the last block up to the first unwritten slot; if the
                // block is full, the loop stops at the next block start without setting
                // StoreLogAddr.
                while (!isBlockStart(addr))
                {
                    reading = new SensorStorageReadings(sensorComms.readFlash(addr, FLASH_READING_SIZE));
                    if (reading.Time != UInt32.MaxValue)
                    {
                        session.NoOfReadings++;
                        addr += FLASH_READING_SIZE;
                        lastTime = reading.Time;
                    }
                    else
                    {
                        session.StoreLogAddr = addr;
                        DateTime dtUTC = dtRef.AddSeconds(lastTime);
                        session.SessionFinish = dtUTC;
                        if (localTime)
                            session.SessionFinish = dtUTC.ToLocalTime();
                        break;
                    }
                }
            }

            return addr;
        }
 
        /// <summary>
        /// Reads numReadings consecutive 8-byte readings with one flash read and parses each of
        /// them; callers pass 1 to 4, so the read stays within 32 bytes.
        /// </summary>
        private SensorStorageReadings[] getReadings(UInt32 startAddress, UInt32 numReadings)
        {
            byte[] rawReadings;
            byte[] brr = new byte[FLASH_READING_SIZE];

            SensorStorageReadings[] readings = null;
            if (numReadings <= 4)
            {
                readings = new SensorStorageReadings[numReadings];
                rawReadings = sensorComms.readFlash(startAddress, numReadings * FLASH_READING_SIZE);
                for (int cnt = 0; cnt < numReadings; ++cnt)
                {
                    // brr can be reused for every reading because the SensorStorageReadings
                    // constructor copies its fields out of it.
                    Buffer.BlockCopy(rawReadings, cnt * (int)FLASH_READING_SIZE, brr, 0, (int)FLASH_READING_SIZE);
                    readings[cnt] = new SensorStorageReadings(brr);
                }
            }
            return readings;
        }

        /// <summary>
        /// True at address 0 and at every multiple of 4096, where a block header sits.
        /// </summary>
        private bool isBlockStart(UInt32 addr)
        {
            if((addr%FLASH_BLOCK_SIZE)==0)
                return true;
            return false;
        }

        /// <summary>
        /// Moves to the next 8-byte slot and wraps to 0 at the 2 MiB end of flash; it does not skip
        /// headers, so callers check isBlockStart afterwards.
        /// </summary>
        private void nextReadingAddress(ref UInt32 addr)
        {
            addr += FLASH_READING_SIZE;
            if (addr >= FLASH_SIZE)
                addr = 0;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only sets the disposed flag; repeat calls return at once.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposed)
                return;

            disposed = true;
        }
    }
}
