using System;
using System.Drawing;
using System.Windows.Forms;

namespace WiFi_TH
{
    /// <summary>
    /// A grey, half-transparent overlay the sensor list lays over itself (sensorlist.handlers.cs sensor_Click)
    /// before it grabs the screen for the enlarged single-sensor view. The caller sets its bounds.
    /// </summary>
    public class modal : Form
    {
        public modal()
        {
            this.BackColor = Color.FromArgb(30, 30, 30);
            this.Opacity = 0.6;
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.ShowIcon = false;
            this.ControlBox = false;
            this.StartPosition = FormStartPosition.Manual;
            this.TopMost = true;
            this.Name = "modal";
            this.Text = "modal";
        }
    }
}
