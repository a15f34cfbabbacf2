using System;
using System.Linq;
using System.Windows.Forms;
using WiFi_TH;
using Xunit;

namespace Tests
{
    /// <summary>Sensor list → Configure → settings → temperature alarms → humidity alarms → saved, as a user clicks.</summary>
    public class WifiConfigTests
    {
        static Form Page(outerwin w) { return w.pages.Last(); }

        static void Click(outerwin w, string control)
        {
            SensorListRig.Click(SensorListRig.Find(Page(w), control));
            SensorListRig.Pump(100);
        }

        /// <summary>Changes one sensor's name, and its alarm limits when given (list items, e.g. "10", "45").</summary>
        static void Configure(outerwin w, sensorlist list, int sensorno, string name, string low, string high, string hlow, string hhigh)
        {
            SensorListRig.Click(SensorListRig.Find(list, "sensor_" + sensorno));
            SensorListRig.Click(SensorListRig.Find(list, "label2"));
            SensorListRig.Pump(300);
            Assert.IsType<wifisettings>(Page(w));
            SensorListRig.Find(Page(w), "wifithname").Text = name;
            Click(w, "nextoff");
            Assert.IsType<wifisensorset>(Page(w));
            if (low != null)
            {
                Click(w, "lowalarmon"); Click(w, "lowAlarmDropDown"); Click(w, "lowAlarmPnl_" + low);
                Click(w, "highalarmon"); Click(w, "highAlarmDropDown"); Click(w, "highAlarmPnl_" + high);
            }
            Click(w, "nextoff");
            Assert.IsType<wifisensorset2>(Page(w));
            if (hlow != null)
            {
                Click(w, "lowalarmon"); Click(w, "lowAlarmDropDown"); Click(w, "lowAlarmPnl_" + hlow);
                Click(w, "highalarmon"); Click(w, "highAlarmDropDown"); Click(w, "highAlarmPnl_" + hhigh);
            }
            Click(w, "nextoff");
            Form done = Page(w);
            Assert.IsType<wifisuccess>(done);
            Assert.True(SensorListRig.WaitFor(() => SensorListRig.Find(done, "label1").Text == "SET-UP SUCCESSFUL", 3000), SensorListRig.Find(done, "label1").Text);
            Click(w, "nextoff");
            Assert.Same(list, Page(w));
        }

        [Fact]
        public void TwoSensorsNamesAndLimitsChanged_RowsWaitInSensorsup_AndTheSensorGetsThemOnItsNextMessage()
        {
            outerwin w = SensorListRig.Start();
            try
            {
                sensorlist list = SensorListRig.OpenList(w);
                Configure(w, list, 1, "Cellar", "10", "25", "30", "70");
                // Beta shows °F: 41 and 86 °F are stored as 5 and 30 °C.
                Configure(w, list, 2, "Loft", "41", "86", "35", "65");

                var rows = SensorListRig.Sql("SELECT sensorsup.sensorname, sensorsup.tempmin, sensorsup.tempmax, sensorsup.humidmin, sensorsup.humidmax, sensorsup.tempminalarm, sensorsup.humidmaxalarm, sensors.updated FROM sensorsup JOIN sensors ON sensors.sensorid = sensorsup.sensorid ORDER BY sensorsup.sensorid");
                Assert.Equal("Cellar|10.0|25.0|30.0|70.0|1|1|1", string.Join("|", rows[0]));
                Assert.Equal("Loft|5.0|30.0|35.0|65.0|1|1|1", string.Join("|", rows[1]));
                Assert.True(SensorListRig.WaitFor(() => SensorListRig.Find(list, "sensorname_1").Text == "Cellar"));
            }
            finally { SensorListRig.Stop(w); }

            // The stand-in sensor's next reading, to the program run from its own folder (its listener keeps the
            // sensors' data files there): the reply carries the new settings.
            using (WiFiTHProcess p = new WiFiTHProcess("ATTACH '" + SensorListRig.db + "' AS t; DELETE FROM sensors; INSERT INTO sensors SELECT * FROM t.sensors; INSERT INTO sensorsup SELECT * FROM t.sensorsup;"))
            {
                string output = p.Sensor("--mac 00.1A.2B.3C.4D.01 --model TH read 1 0 21.5:45").Item2;
                string config = output.Split('\n').FirstOrDefault(l => l.StartsWith("config ")) ?? "";
                Assert.True(config.Contains("name=Cellar") && config.Contains("thigh=25 tlow=10 hhigh=70 hlow=30"), output);
            }
        }

        // wifisensorset2 read the humidity limits back with Convert.ToInt32, which threw on a stored
        // limit with decimals, so such a sensor could not get past the humidity page.
        [Fact]
        public void HumidityLimitWithDecimalsIsKeptThroughTheHumidityPage()
        {
            outerwin w = SensorListRig.Start();
            try
            {
                SensorListRig.Sql("UPDATE sensors set humidminalarm = 1, humidmin = 20.5 where sensorno = 1");
                sensorlist list = SensorListRig.OpenList(w);
                Configure(w, list, 1, "Cellar", null, null, null, null);
                Assert.Equal("20.5", SensorListRig.Sql("SELECT humidmin FROM sensorsup WHERE sensorid = 1")[0][0]);
            }
            finally { SensorListRig.Stop(w); }
        }
    }
}
