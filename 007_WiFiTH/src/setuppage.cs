using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace WiFi_TH
{
    /// <summary>
    /// The look the set-up pages share (settings.Designer.cs): an 800 x 489 borderless page on the
    /// stretched background, a green title at the top left and image buttons at the bottom right.
    /// netadvanced and success, and the WiFi settings pages wifisettings and wifialertsettings, are
    /// built on it. The page's Shown releases the snapshot the page before left on outerwin.
    /// </summary>
    public class setuppage : Form
    {
        protected outerwin m_parent;
        protected Label title;

        public setuppage(outerwin outr, string name, string heading)
        {
            m_parent = outr;
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.Name = name;
            this.Text = name;
            this.AutoScaleMode = AutoScaleMode.None;
            this.ClientSize = new Size(800, 489);
            this.FormBorderStyle = FormBorderStyle.None;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.Manual;
            this.BackColor = Color.FromArgb(43, 43, 43);
            this.BackgroundImage = new Bitmap(Properties.Resources.backgroundbig);
            this.BackgroundImageLayout = ImageLayout.Stretch;
            title = label(Config.getTrans(name, "", heading), 57, 9, 600, 28);
            title.Font = new Font("Microsoft Sans Serif", 14.25F);
            title.ForeColor = Color.FromArgb(35, 137, 17);
            this.Shown += delegate
            {
                if (m_parent.ff != null)
                {
                    m_parent.ff.Unfreeze(true);
                    m_parent.ff = null;
                }
                m_parent.Cursor = Cursors.Default;
            };
        }

        protected Label label(string text, int x, int y, int w, int h)
        {
            Label l = new Label();
            l.BackColor = Color.Transparent;
            l.ForeColor = Color.White;
            l.Font = new Font("Franklin Gothic Medium", 9.75F);
            l.Text = text;
            l.SetBounds(x, y, w, h);
            this.Controls.Add(l);
            return l;
        }

        /// <summary>A button as the pages draw them: a panel with the button image and a label.</summary>
        protected Panel button(string name, Bitmap img, Bitmap imgon, string text, int x, EventHandler click)
        {
            Panel p = new Panel();
            p.Name = name;
            p.BackColor = Color.Transparent;
            p.BackgroundImage = img;
            p.BackgroundImageLayout = ImageLayout.Stretch;
            p.Cursor = Cursors.Hand;
            p.SetBounds(x, 443, 90, 29);
            Label l = new Label();
            l.Name = name + "lab";
            l.Dock = DockStyle.Fill;
            l.BackColor = Color.Transparent;
            l.ForeColor = Color.White;
            l.Font = new Font("Franklin Gothic Medium", 8.5F);
            l.Text = Config.getTrans("misc", name + "lab", text);
            l.TextAlign = ContentAlignment.MiddleCenter;
            p.Controls.Add(l);
            EventHandler press = delegate (object s, EventArgs e)
            {
                // The pressed image shows for 200 ms before the page acts, as on the other pages.
                p.BackgroundImage = imgon;
                this.Refresh();
                Thread.Sleep(200);
                p.BackgroundImage = img;
                click(s, e);
            };
            p.Click += press;
            l.Click += press;
            this.Controls.Add(p);
            return p;
        }
    }
}
