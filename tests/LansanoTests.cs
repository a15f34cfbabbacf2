/*
 * Exercises the library helpers with xUnit facts: the log-file loader on temporary CSV files, the
 * error log's counts and observer notices, byte and hex conversions, station-id packing, the XML
 * event round trip, and the file load, compare and hex-dump helpers. Facts that need a file take a
 * temp path and delete it when done. The nested Watcher records each notice it gets, so a fact can
 * check their order.
 */
using System;
using System.IO;
using System.Text;
using Xunit;
using Lansano.Library.Component.Utils;
using Lansano.Library.Component.ErrorLog;
using Lansano.Library.Component.LogFile;
using Lansano.WIFILogger.Management.Utils;

namespace Tests
{
    public class LansanoTests
    {
        /// <summary>
        /// Appends the subject's State and a semicolon on every Update; Update reads the subject
        /// given through Subject, so that must be set before any notice arrives.
        /// </summary>
        class Watcher : IObserver
        {
            public string Seen = "";
            ISubject subject;
            public ISubject Subject { set { subject = value; } }
            public void Update() { Seen += subject.State + ";"; }
        }

        [Fact]
        public void LogFileLoadsRecordsAlarmsAndStatistics()
        {
            string path = Path.GetTempFileName();
            // Two rows use different date formats, and the third has a non-numeric temperature, so
            // only two records load and an error message is left.
            File.WriteAllText(path,
                "Freezer 1,Time,Temperature(°C),Humidity(%RH),Low Alarm,High Alarm,Event,Serial Number\r\n" +
                "1,03/04/2020 10:00:00,20,50,2,8,0,1234\r\n" +
                "2,2020-04-03 10:01:00,22,54,2,8,1,1234\r\n" +
                "3,03/04/2020 10:02:00,x,52,2,8,0,1234\r\n", Encoding.UTF8);
            ILogFile log = new LogFile(new ErrorLog());
            Assert.True(log.Load(path));
            Assert.Equal(2, log.RecordCount);
            Assert.True(log.IsY2Axis);
            Assert.Equal(new[] { 20.0, 22.0 }, new[] { log.Records[0].y1List[0], log.Records[1].y1List[0] });
            Assert.Equal(54.0, log.Records[1].y2List[0]);
            Assert.Equal(new DateTime(2020, 4, 3, 10, 0, 0), log.StartTime);
            Assert.Equal(new DateTime(2020, 4, 3, 10, 1, 0), log.EndTime);
            // Frequency is the gap between the valid records in seconds: 10:01:00 minus 10:00:00
            // gives 60.
            Assert.Equal(60, log.Frequency);
            Assert.Equal(2, log.Y1LowAlarm);
            Assert.Equal(8, log.Y1HighAlarm);
            Assert.True(log.IsSerialNumber);
            Assert.Equal("Invalid records found in log file", log.ErrorMessage);
            File.Delete(path);
            // A missing file makes Load return false and leaves a message.
            Assert.False(log.Load(path + ".missing"));
            Assert.False(string.IsNullOrEmpty(log.ErrorMessage));
        }

        [Fact]
        public void LogFileStatisticsCoverValidRecords()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path,
                "Logger,Time,Temperature(°C),Humidity(%RH)\r\n" +
                "1,2020-04-03 10:00:00,20,50\r\n" +
                "2,2020-04-03 10:00:10,22,54\r\n", Encoding.UTF8);
            ILogFile log = new LogFile(new ErrorLog());
            Assert.True(log.Load(path));
            Assert.Equal(10, log.Frequency);
            // Each column gives its name, then max, min, mean and a fourth figure: temperatures 20
            // and 22 give 22, 20, 21 (the mean of 20 and 22) and 1.
            Assert.Equal("Temperature(°C)|22|20|21|1|Humidity(%RH)|54|50|52|2", log.fullsessionContent);
            File.Delete(path);
        }

        [Fact]
        public void ErrorLogCountsNotifiesAndClears()
        {
            ErrorLog errors = new ErrorLog();
            IErrorLog log = errors;
            Watcher watcher = new Watcher();
            errors.Attach(watcher);
            log.Message("m");
            log.Warning("w");
            log.Error("e");
            Assert.Equal("MessageLogUpdate;WarningLogUpdate;ErrorLogUpdate;", watcher.Seen);
            Assert.Equal(3, log.Count);
            Assert.Equal("e", log.GetLastError().Description);
            // Once detached, the watcher's record stays unchanged, though the error is still
            // counted.
            errors.Detach(watcher);
            log.Error("e2");
            Assert.Equal("MessageLogUpdate;WarningLogUpdate;ErrorLogUpdate;", watcher.Seen);
            // Clear empties the entries but keeps per-kind totals: errors "e" and "e2" make 2.
            log.Clear();
            Assert.Equal(0, log.Count);
            Assert.Equal(2, log.Errors);
            Assert.Equal(1, log.Warnings);
            Assert.Equal(1, log.Messages);
        }

        [Fact]
        public void ByteConversionsRoundTrip()
        {
            byte[] bytes = ByteConversion.HexStringToBytes("0x0A, 0xFF");
            Assert.Equal(new byte[] { 0x0A, 0xFF }, bytes);
            Assert.Equal("0x0A 0xFF", ByteConversion.HexString(bytes));
            // The int overload writes high byte first: 0x1234 in four bytes is 00 00 12 34.
            Assert.Equal(new byte[] { 0, 0, 0x12, 0x34 }, ByteConversion.GetBytes(0x1234, 4));
            // A negative value keeps its sign: -320 is 0xFFFFFEC0.
            Assert.Equal(new byte[] { 0xFF, 0xFF, 0xFE, 0xC0 }, ByteConversion.GetBytes(-320, 4));
            // The long overload without a length expects low byte first: -65536 is 0xFFFF0000,
            // giving 00, 00, then an FF.
            Assert.Equal(new byte[] { 0, 0, 0xFF }, ByteConversion.GetBytes(-65536L));
            Assert.Equal(0x0102030405060708L, ByteConversion.ToLong(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8 }));
            // ToInt reads low byte first, so 34 12 gives 0x1234, while ToLong reads high byte
            // first.
            Assert.Equal(0x1234, ByteConversion.ToInt(new byte[] { 0x34, 0x12 }));
        }

        [Fact]
        public void EncodedStationIdPacksEveryCharacter()
        {
            // Fourteen characters at six bits each are 84 bits, which fit in 11 bytes.
            byte[] a = ByteConversion.EncodedStationId(Encoding.ASCII.GetBytes("ABCDEFGHIJKLMN"));
            byte[] b = ByteConversion.EncodedStationId(Encoding.ASCII.GetBytes("ABCDEFGHIJKLMO"));
            Assert.Equal(11, a.Length);
            Assert.NotEqual(a, b);
            // 'M' (45) and 'N' (46) in six bits fill the last byte: 45 << 6 | 46, truncated to a byte.
            Assert.Equal(unchecked((byte)(45 << 6 | 46)), a[10]);
        }

        [Fact]
        public void XmlEventParsesBack()
        {
            // Parse leaves its results in static properties, read right after.
            XMLEvents.Parse(XMLEvents.CreateEvent("192.0.2.7", "Connected"));
            Assert.Equal("192.0.2.7", XMLEvents.IPAddress);
            Assert.Equal("Connected", XMLEvents.State);
        }

        [Fact]
        public void CommonFilesCompareAndDump()
        {
            string path = Path.GetTempFileName();
            byte[] data = { 1, 2, 3, 4 };
            Assert.True(Common.WriteFile(path, data));
            Assert.Equal(data, Common.LoadFile(path));
            // The count overload reads only the first two bytes.
            Assert.Equal(new byte[] { 1, 2 }, Common.LoadFile(path, 2));
            Assert.True(Common.Compare(data, new byte[] { 1, 2, 3, 4 }));
            Assert.False(Common.Compare(data, new byte[] { 1, 2, 3, 5 }));
            // The dump overwrites the file; its text column shows 0x07 as a dot and pads to 16
            // characters, so "AB" is followed by 14 dots.
            Common.HexDump(new byte[] { 0x41, 0x42, 0x07 }, path, false);
            Assert.StartsWith("00000000 : 41 42 07 ", File.ReadAllText(path));
            Assert.EndsWith("AB..............", File.ReadAllText(path));
            File.Delete(path);
        }
    }
}
