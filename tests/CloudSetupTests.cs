using System.Collections.Generic;
using System.IO;
using Xunit;

namespace Tests
{
    /// <summary>
    /// The cloud set-up from the home page's cloud entry, against the stand-in sensor; the cloud
    /// listener's address and port are saved settings (settings file), as a signed-in user has them.
    /// </summary>
    public class CloudSetupTests : SetupRig
    {
        public CloudSetupTests()
        {
            File.WriteAllText(WiFi_TH.databits.configfile, "cloudUrl=http://127.0.0.1:8099\nclouduserid=3\ncloudaccountid=7\nlistenerUrl=127.0.0.1\nlistenerPort=10090\n");
        }

        [Fact]
        public void CloudSetUpLeavesTheListenerInTheSensorAndItsRow()
        {
            RequireProgramFolder();
            Start("--mac", "00.11.22.33.44.04", "--product", "P0401", "--fw", "3.10", "--networks", "TestNet:-55:S3", "--settings", "60,1,30.00,0.00,0.00,0.00,0,0,0,0,1,0,0");
            JoinNetwork(ToNetworks(w.homepage.cloudbut), "secret123");
            Settings("Cloud1", 600);
            // A T sensor has temperature alarms only: that page's Next ends on the success page.
            Press(Page<WiFi_TH.wifisensorset>(), "nextoff_Click");
            Assert.True(Saved(), string.Join("; ", Messages));

            Dictionary<string, string> dev = DeviceState();
            Assert.Equal("127.0.0.1,10090", dev["DS"]);
            // DHCP for the cloud (#PS type 1).
            Assert.EndsWith(",1", dev["PS"]);
            Assert.StartsWith("Cloud1,600,", dev["SG"]);
            Assert.Equal("Cloud1|600|EL-WiFi-T", Sql("select sensorname,sampleperiod,sensortype from sensors where macaddress='00.11.22.33.44.04'"));
        }

        [Fact]
        public void SensorWithFirmwareTooOldForTheCloudIsTurnedAway()
        {
            Start("--mac", "00.11.22.33.44.05", "--product", "P0102", "--fw", "2.50");
            w.homepage.cloudbut.PerformClick();
            Until(() => Messages.Count > 0, 60000);
            Pump(500);

            Assert.Contains("firmware is incompatible with the Cloud", Messages[0]);
            Assert.Empty(w.pages);
            Assert.False(DeviceState().ContainsKey("PS"));
        }
    }
}
