/*
 * Decodes the fixed byte layouts stored in the sensor's flash and holds the session summary built
 * from them. A 16-byte block header and an 8-byte reading are read with BitConverter at fixed
 * offsets. A reading formats itself as a CSV row, using the per-channel scaling and measurement
 * types that SensorStorage supplies.
 */
using System;
using System.Globalization;

namespace WiFi_TH
{
    class SensorStorageHeader
    {
        public UInt32 StartAddress;
        public StorageMarkers Marker;
        public UInt32 Time;
        public UInt32 SampleNo;
        public UInt16 SampleFreq;
        public UInt16 ReasonCode;

        /// <summary>
        /// Layout: marker in bytes 0-3, time in 4-7, sample number in 8-11, sample frequency in
        /// 12-13 and reason code in 14-15; BitConverter uses the machine's byte order.
        /// </summary>
        public SensorStorageHeader(UInt32 startAddress, byte[] rawHeader)
        {
            StartAddress = startAddress;
            Marker = (StorageMarkers)BitConverter.ToUInt32(rawHeader, 0);
            Time = BitConverter.ToUInt32(rawHeader, 4);
            SampleNo = BitConverter.ToUInt32(rawHeader, 8);
            SampleFreq = BitConverter.ToUInt16(rawHeader, 12);
            ReasonCode = BitConverter.ToUInt16(rawHeader, 14);
        }
    }

    class SensorStorageReadings
    {
        public UInt32 Time;
        public Int16 Reading1;
        public Int16 Reading2;

        /// <summary>
        /// Bytes 0-3 hold seconds since 1970 UTC; bytes 4-5 and 6-7 hold the two signed raw channel
        /// values.
        /// </summary>
        public SensorStorageReadings(byte[] rawData)
        {
            Time = BitConverter.ToUInt32(rawData, 0);
            Reading1 = BitConverter.ToInt16(rawData, 4);
            Reading2 = BitConverter.ToInt16(rawData, 6);
        }

        /// <summary>
        /// For example, 23.45 °C gives 23.45 * 1.8 + 32 = 74.21 °F.
        /// </summary>
        static float degCToF(float degC)
        {
            return (degC * 1.8f) + 32;
        }

        /// <summary>
        /// Returns "time,value1,value2" when both channels have scaling above -2, one value when
        /// only one does, and an empty string when neither does. Raw values above -30000 are
        /// divided by their scaling, converted to °F for temperature when degF is set, and written
        /// in en-GB number format; lower values are written as their MeasurementErrors name. For
        /// example, raw 2345 with scaling 100 gives 23.45.
        /// </summary>
        public string ToCSV(int[] scaling, int[] measTypes, bool degF, bool localTime)
        {
            // Epoch time starts from 1970
            DateTime dtUTC = new DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
            // Add our epoch time
            dtUTC = dtUTC.AddSeconds(Time);

            if (localTime)
                dtUTC = dtUTC.ToLocalTime();

            if (scaling[0] > -2 && scaling[1] > -2)
            {
                String val1String;
                String val2String;
                if (Reading1 > -30000)
                    val1String = ((measTypes[0]==(int)MeasurementTypes.TEMPERATURE && degF) ? degCToF((float)Reading1/scaling[0]) : (float)Reading1 / scaling[0]).ToString(CultureInfo.CreateSpecificCulture("en-GB"));
                else
                    val1String = ((MeasurementErrors)Reading1).ToString();
                if (Reading2 > -30000)
                    val2String = ((measTypes[1]==(int)MeasurementTypes.TEMPERATURE && degF) ? degCToF((float)Reading2/scaling[1]) : (float)Reading2 / scaling[1]).ToString(CultureInfo.CreateSpecificCulture("en-GB"));
                else
                    val2String = ((MeasurementErrors)Reading2).ToString();
                // The time is written in invariant culture, so its format does not depend on the
                // machine's settings.
                return String.Format("{0},{1},{2}", dtUTC.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), val1String, val2String);
            }
            else if (scaling[0] > -2)
            {
                String val1String;
                if (Reading1 > -30000)
                    val1String = ((measTypes[0]==(int)MeasurementTypes.TEMPERATURE && degF) ? degCToF((float)Reading1/scaling[0]) : (float)Reading1 / scaling[0]).ToString(CultureInfo.CreateSpecificCulture("en-GB"));
                else
                    val1String = ((MeasurementErrors)Reading1).ToString();
                return String.Format("{0},{1}", dtUTC.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), val1String);
            }
            else if (scaling[1] > -2)
            {
                String val2String;
                if (Reading2 > -30000)
                    val2String = ((measTypes[1]==(int)MeasurementTypes.TEMPERATURE && degF) ? degCToF((float)Reading2/scaling[1]) : (float)Reading2 / scaling[1]).ToString(CultureInfo.CreateSpecificCulture("en-GB"));
                else
                    val2String = ((MeasurementErrors)Reading2).ToString();
                return String.Format("{0},{1}", dtUTC.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), val2String);
            }
            return "";
        }
    }

    /// <summary>
    /// Filled in by SensorStorage: ReadLogAddr is the first unsent reading's address, NoOfReadings
    /// the count from there, StoreLogAddr the first unwritten slot, and TxSampleNo the header's
    /// sample number plus the sent readings.
    /// </summary>
    class SensorStorageSession
    {
        public UInt32 StartHeaderAddr;
        public UInt32 StoreLogAddr;
        public UInt32 ReadLogAddr;
        public UInt32 PhantomAddr;
        public UInt32 NoOfReadings;
        public UInt32 TxSampleNo;
        public UInt32 PhantomTxSampleNo;
        public UInt32 PhantomReadings;
        public UInt16 SampleFreq;
        public SessionReason ReasonCode;
        public DateTime SessionStart;
        public DateTime SessionFinish;
    }
}
