/*
 * Builds the start page in code: a title and four large buttons in one row. Each button is wired
 * to one outerwin method, so choosing a job hands control to outerwin; the form keeps only its
 * parent and the buttons.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WiFi_TH
{
    /// <summary>
    /// The home page: one entry for each job the pages offer. Each entry asks outerwin for the first
    /// page of its flow.
    /// </summary>
    public class home : Form
    {
        private outerwin m_parent;
        public Button setupbut, cloudbut, usbbut, viewbut;

        public home(outerwin outr)
        {
            m_parent = outr;
            this.BackColor = Color.FromArgb(65, 65, 65);
            this.ClientSize = new Size(800, 489);
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            // Manual means the form does not place itself, and its Location is whatever the caller
            // sets.
            this.StartPosition = FormStartPosition.Manual;
            this.Name = "home";
            this.Text = Config.softwarename;

            Label title = new Label();
            title.Text = Config.getTrans("home", "", Config.softwarename);
            title.ForeColor = Color.White;
            title.Font = new Font("Franklin Gothic Medium", 20F);
            title.SetBounds(40, 30, 720, 50);
            this.Controls.Add(title);

            setupbut = entry(Config.getTrans("home", "", "Set up a sensor (USB)"), "setupoff", 0);
            setupbut.Click += delegate { m_parent.showconnect(""); };
            cloudbut = entry(Config.getTrans("home", "", "Set up a cloud sensor"), "cloudsignin", 1);
            cloudbut.Click += delegate { m_parent.showconnectcloud(); };
            usbbut = entry(Config.getTrans("home", "", "Download a sensor's data (USB)"), "usbout", 2);
            // The same method starts both the set-up and the download flows; the argument "" or
            // "usb" is the only difference.
            usbbut.Click += delegate { m_parent.showconnect("usb"); };
            viewbut = entry(Config.getTrans("home", "", "View sensors"), "viewoff", 3);
            viewbut.Click += delegate { m_parent.showexisting(); };
        }

        private Button entry(string text, string img, int no)
        {
            Button b = new Button();
            // The image key also becomes the button's Name, for example "setupoff".
            b.Name = img;
            b.Text = text;
            b.ForeColor = Color.White;
            b.BackColor = Config.getColour();
            b.FlatStyle = FlatStyle.Flat;
            b.Font = new Font("Franklin Gothic Medium", 12F);
            b.Image = Config.getImg(img);
            b.TextImageRelation = TextImageRelation.ImageAboveText;
            // For no 0 to 3, x is 40, 225, 410 and 595. The last button ends at 760, leaving the
            // same 40 px margin on the right of the 800 px client area as on the left.
            b.SetBounds(40 + no * 185, 150, 165, 190);
            this.Controls.Add(b);
            return b;
        }
    }
}
