using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using iTextSharp.text;
using iTextSharp.text.pdf;

namespace SummaryReport
{
    /// <summary>
    /// Builds the one-page summary report PDF that LogViewer's "Summary Report" export saves
    /// (MainView.createSummaryReport): logger details, the chart image, and per channel the
    /// statistics, alarm limits and counts, and for temperature channels the mean kinetic
    /// temperature.
    /// </summary>
    public class SummaryReport
    {
        /// <summary>
        /// Create the report.
        /// </summary>
        /// <param name="loggerName">Logger name shown in the header.</param>
        /// <param name="serialNo">Serial number, or the MAC address for WiFi loggers.</param>
        /// <param name="interval">Logging interval in seconds.</param>
        /// <param name="readings">Rows of ReadingDateTime (DateTime), Channel (int, from 1), Reading
        /// (double) and ChannelUnit (string).</param>
        /// <param name="channels">Channel number to { channel name : name holds a degree sign }.</param>
        /// <param name="alarms">Rows of Channel (int), LowAlarm and HighAlarm (double, may be DBNull).</param>
        /// <param name="chart">The chart image.</param>
        /// <param name="activationEnergy">Activation energy in kJ/mol for the mean kinetic temperature.</param>
        /// <param name="decimals">Decimal places for the statistics.</param>
        /// <param name="humidityChannels">Temperature channel to the humidity channel logged with it
        /// (each channel is reported on its own row; the pairing is not used).</param>
        /// <param name="reportType">"WiFi" (serialNo is a MAC address), "PR" or "EL".</param>
        /// <remarks>The other parameters are passed empty (or null, -1) by every caller and are not used.</remarks>
        public static MemoryStream createSummary(string loggerName, string serialNo, int interval, DataTable readings,
            Dictionary<int, Dictionary<string, bool>> channels, DataTable alarms, System.Drawing.Bitmap chart,
            double activationEnergy, int decimals, Dictionary<int, int> humidityChannels,
            string unused1, string unused2, object unused3, string reportType, string unused4, object unused5,
            string unused6, string unused7, string unused8, string unused9, int unused10)
        {
            MemoryStream ms = new MemoryStream();
            Document document = new Document(PageSize.A4, 36, 36, 36, 36);
            PdfWriter writer = PdfWriter.GetInstance(document, ms);
            writer.CloseStream = false;
            document.Open();

            Font titleFont = FontFactory.GetFont(FontFactory.HELVETICA, 16, Font.BOLD);
            Font boldFont = FontFactory.GetFont(FontFactory.HELVETICA, 9, Font.BOLD);
            Font font = FontFactory.GetFont(FontFactory.HELVETICA, 9, Font.NORMAL);
            string fmt = "F" + Math.Max(0, decimals).ToString(CultureInfo.InvariantCulture);

            document.Add(new Paragraph("Summary Report", titleFont));
            document.Add(new Paragraph(" ", font));

            List<DataRow> rows = readings.Rows.Cast<DataRow>().OrderBy(r => (DateTime)r["ReadingDateTime"]).ToList();
            DateTime first = rows.Count > 0 ? (DateTime)rows[0]["ReadingDateTime"] : DateTime.MinValue;
            DateTime last = rows.Count > 0 ? (DateTime)rows[rows.Count - 1]["ReadingDateTime"] : DateTime.MinValue;

            PdfPTable info = new PdfPTable(2);
            info.WidthPercentage = 100;
            AddRow(info, boldFont, font, "Logger Name", loggerName.Trim());
            AddRow(info, boldFont, font, reportType == "WiFi" ? "MAC Address" : "Serial Number", serialNo);
            AddRow(info, boldFont, font, "Logging Interval", TimeSpan.FromSeconds(interval).ToString());
            AddRow(info, boldFont, font, "First Reading", first.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            AddRow(info, boldFont, font, "Last Reading", last.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
            AddRow(info, boldFont, font, "Duration", (last - first).ToString());
            document.Add(info);
            document.Add(new Paragraph(" ", font));

            if (chart != null)
            {
                using (MemoryStream img = new MemoryStream())
                {
                    chart.Save(img, System.Drawing.Imaging.ImageFormat.Png);
                    Image image = Image.GetInstance(img.ToArray());
                    image.ScaleToFit(document.PageSize.Width - 72, 300);
                    document.Add(image);
                }
                document.Add(new Paragraph(" ", font));
            }

            string[] heads = { "Channel", "Readings", "Minimum", "Maximum", "Average", "Std Dev",
                "Low Alarm", "High Alarm", "Below Low", "Above High", "MKT" };
            PdfPTable stats = new PdfPTable(heads.Length);
            stats.WidthPercentage = 100;
            foreach (string h in heads)
            {
                stats.AddCell(new PdfPCell(new Phrase(h, boldFont)));
            }

            foreach (KeyValuePair<int, Dictionary<string, bool>> ch in channels.OrderBy(c => c.Key))
            {
                List<DataRow> chRows = rows.Where(r => Convert.ToInt32(r["Channel"]) == ch.Key).ToList();
                List<double> values = chRows.Select(r => Convert.ToDouble(r["Reading"])).ToList();
                string unit = chRows.Count > 0 ? chRows[0]["ChannelUnit"].ToString() : "";
                string name = ch.Value.Keys.First() + (unit.Length > 0 ? " (" + unit + ")" : "");
                stats.AddCell(new PdfPCell(new Phrase(name, font)));
                stats.AddCell(new PdfPCell(new Phrase(values.Count.ToString(CultureInfo.InvariantCulture), font)));
                if (values.Count == 0)
                {
                    for (int i = 2; i < heads.Length; i++) stats.AddCell(new PdfPCell(new Phrase("-", font)));
                    continue;
                }

                double avg = values.Average();
                double sd = Math.Sqrt(values.Sum(v => (v - avg) * (v - avg)) / values.Count);
                stats.AddCell(new PdfPCell(new Phrase(values.Min().ToString(fmt, CultureInfo.InvariantCulture), font)));
                stats.AddCell(new PdfPCell(new Phrase(values.Max().ToString(fmt, CultureInfo.InvariantCulture), font)));
                stats.AddCell(new PdfPCell(new Phrase(avg.ToString(fmt, CultureInfo.InvariantCulture), font)));
                stats.AddCell(new PdfPCell(new Phrase(sd.ToString(fmt, CultureInfo.InvariantCulture), font)));

                double? low = null, high = null;
                foreach (DataRow a in alarms.Rows)
                {
                    if (Convert.ToInt32(a["Channel"]) != ch.Key) continue;
                    if (a["LowAlarm"] != DBNull.Value) low = Convert.ToDouble(a["LowAlarm"]);
                    if (a["HighAlarm"] != DBNull.Value) high = Convert.ToDouble(a["HighAlarm"]);
                }
                stats.AddCell(new PdfPCell(new Phrase(low.HasValue ? low.Value.ToString(fmt, CultureInfo.InvariantCulture) : "-", font)));
                stats.AddCell(new PdfPCell(new Phrase(high.HasValue ? high.Value.ToString(fmt, CultureInfo.InvariantCulture) : "-", font)));
                stats.AddCell(new PdfPCell(new Phrase(low.HasValue ? values.Count(v => v < low.Value).ToString(CultureInfo.InvariantCulture) : "-", font)));
                stats.AddCell(new PdfPCell(new Phrase(high.HasValue ? values.Count(v => v > high.Value).ToString(CultureInfo.InvariantCulture) : "-", font)));

                // Mean kinetic temperature, only for temperature (degree) channels.
                string mkt = "-";
                if (ch.Value.Values.First())
                {
                    mkt = MeanKineticTemperature(values, activationEnergy, unit.ToUpperInvariant().Contains("F")).ToString(fmt, CultureInfo.InvariantCulture);
                }
                stats.AddCell(new PdfPCell(new Phrase(mkt, font)));
            }
            document.Add(stats);

            document.Close();
            ms.Position = 0;
            return ms;
        }

        /// <summary>
        /// Mean kinetic temperature: (dH/R) / -ln(mean(exp(-dH/(R*T)))) with T in kelvin, returned in
        /// the readings' own unit. dH in kJ/mol, R = 0.008314472 kJ/(mol K).
        /// </summary>
        private static double MeanKineticTemperature(IList<double> readings, double activationEnergy, bool fahrenheit)
        {
            double ratio = activationEnergy / 0.008314472;
            double sum = 0;
            foreach (double r in readings)
            {
                double c = fahrenheit ? (r - 32) * 5 / 9 : r;
                sum += Math.Exp(-ratio / (c + 273.15));
            }
            double mktC = ratio / -Math.Log(sum / readings.Count) - 273.15;
            return fahrenheit ? mktC * 9 / 5 + 32 : mktC;
        }

        private static void AddRow(PdfPTable table, Font boldFont, Font font, string name, string value)
        {
            table.AddCell(new PdfPCell(new Phrase(name, boldFont)));
            table.AddCell(new PdfPCell(new Phrase(value, font)));
        }
    }
}
