using System;
using System.Drawing;
using System.Windows.Forms;

namespace WiFi_TH
{
    /// <summary>
    /// A question box in the program's colours (connect.cs:383, connect_cloud.cs:390): the message,
    /// a title and up to three buttons. buttons 0 gives OK; 1 OK and Cancel; 2 the archive choice
    /// for a sensor already set up on this PC: Archive (OK: archive to the default folder, then
    /// delete), Archive To Folder (Retry: also copy to a chosen folder) and Cancel. The three
    /// strings, when not empty, replace the buttons' captions, left to right.
    /// </summary>
    public class errorBox : Form
    {
        public Label msglab;

        public errorBox(string msg, string title, string but1, string but2, string but3, int w, int h, int buttons)
        {
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.StartPosition = FormStartPosition.CenterScreen;
            this.ShowInTaskbar = false;
            this.MinimizeBox = false;
            this.MaximizeBox = false;
            this.ControlBox = false;
            this.BackColor = Config.getBGColour();
            this.Text = Config.getTrans("msgboxlabel", "", title);
            this.Name = "errorBox";
            this.ClientSize = new Size(w, h + 50);

            msglab = new Label();
            msglab.Name = "msglab";
            msglab.Text = msg;
            msglab.ForeColor = Color.White;
            msglab.Font = new Font("Franklin Gothic Medium", 9.75F);
            msglab.SetBounds(12, 12, w - 24, h - 12);
            this.Controls.Add(msglab);

            string[] caps;
            DialogResult[] results;
            if (buttons == 2)
            {
                caps = new string[] { "Archive", "Archive To Folder", "Cancel" };
                results = new DialogResult[] { DialogResult.OK, DialogResult.Retry, DialogResult.Cancel };
            }
            else if (buttons == 1)
            {
                caps = new string[] { "OK", "Cancel" };
                results = new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
            }
            else
            {
                caps = new string[] { "OK" };
                results = new DialogResult[] { DialogResult.OK };
            }
            string[] given = { but1, but2, but3 };
            int bw = 120;
            int left = w - caps.Length * (bw + 8) - 4;
            for (int i = 0; i < caps.Length; i++)
            {
                Button b = new Button();
                b.Name = "button" + (i + 1).ToString();
                b.Text = Config.getTrans("misc", "", given[i] != null && given[i] != "" ? given[i] : caps[i]);
                b.DialogResult = results[i];
                b.FlatStyle = FlatStyle.Flat;
                b.ForeColor = Color.White;
                b.BackColor = Config.getColour();
                b.SetBounds(left + i * (bw + 8), h + 8, bw, 32);
                this.Controls.Add(b);
                if (results[i] == DialogResult.Cancel)
                    this.CancelButton = b;
            }
        }
    }
}
