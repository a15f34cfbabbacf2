using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Text;
using iTextSharp.text.pdf;
using Xunit;

namespace Tests
{
    public class SummaryReportTests
    {
        [Fact]
        public void CreateSummary_ReportHoldsLoggerStatisticsAndMeanKineticTemperature()
        {
            DataTable readings = new DataTable();
            readings.Columns.Add("ReadingDateTime", typeof(DateTime));
            readings.Columns.Add("Channel", typeof(int));
            readings.Columns.Add("Reading", typeof(double));
            readings.Columns.Add("ChannelUnit", typeof(string));
            DateTime t0 = new DateTime(2024, 3, 1, 10, 0, 0);
            double[] temps = { 20.0, 22.0, 30.0 };
            double[] rh = { 40.0, 50.0, 60.0 };
            for (int i = 0; i < 3; i++)
            {
                // Both channels are read at the same time, 5 minutes apart: 10:00, 10:05 and
                // 10:10.
                readings.Rows.Add(t0.AddMinutes(5 * i), 1, temps[i], "°C");
                readings.Rows.Add(t0.AddMinutes(5 * i), 2, rh[i], "%rh");
            }
            var channels = new Dictionary<int, Dictionary<string, bool>>
            {
                { 1, new Dictionary<string, bool> { { "Temperature", true } } },
                { 2, new Dictionary<string, bool> { { "Humidity", false } } },
            };
            DataTable alarms = new DataTable();
            alarms.Columns.Add("Channel", typeof(int));
            alarms.Columns.Add("LowAlarm", typeof(double));
            alarms.Columns.Add("HighAlarm", typeof(double));
            // Only channel 1 has limits, 21 to 26. With readings of 20, 22 and 30, one is below
            // and one is above.
            alarms.Rows.Add(1, 21.0, 26.0);

            MemoryStream ms;
            using (Bitmap chart = new Bitmap(40, 20))
            {
                ms = SummaryReport.SummaryReport.createSummary("Fridge 1", "98:8B:AD:00:11:22", 300, readings, channels, alarms,
                    chart, 83.14472, 1, new Dictionary<int, int> { { 1, 2 } }, "", "", null, "WiFi", "", null, "", "", "", "", -1);
            }

            PdfReader reader = new PdfReader(ms.ToArray());
            // Text in the page content appears as PDF literal strings, so the checks look for
            // values in parentheses.
            string text = Encoding.GetEncoding(1252).GetString(reader.GetPageContent(1));
            Assert.Contains("(Fridge 1)", text);
            Assert.Contains("(98:8B:AD:00:11:22)", text);
            // Temperature: min 20.0, max 30.0, avg 24.0, one reading below 21 and one above 26.
            Assert.Contains("(24.0)", text);
            Assert.Contains("(30.0)", text);
            // Humidity: average 50.0, std dev 8.2.
            Assert.Contains("(50.0)", text);
            // This is the population deviation of 40, 50 and 60: sqrt(200 / 3) = 8.165, shown as
            // 8.2. The sample deviation would be 10.0.
            Assert.Contains("(8.2)", text);
            // MKT of 20, 22, 30 °C with dH/R = 10000 K is 25.0 °C, above the 24.0 mean.
            Assert.Contains("(25.0)", text);
        }
    }
}
