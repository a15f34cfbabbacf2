/*
 * Runs one check on the UI thread and shows its outcome. Load fills eight progress frames and
 * starts two timers: contimer swaps the frame every 600 ms, and tryconnect fires once after 1000
 * ms to call runcheck from inside its tick. The result then either starts closetimer, which closes
 * the form with OK or failresult, or shows the OK button and waits. Subclasses supply runcheck and
 * failtext, may change the three status texts and failresult, and must set sportfrm before Cancel
 * can be pressed.
 */
using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace WiFi_TH
{
    /// <summary>
    /// The progress dialog the set-up pages open over themselves while the sensor works: it runs one
    /// check of the hidden serialportform once, shows the outcome and closes itself. Built from
    /// 003_FieldUpdate's plugintest (same layout); plugintest, plugintestcloud, getnetworks and
    /// connecttest are its checks. Success closes with OK, failure with Cancel (after OK when it has
    /// a message to read), Cancel pressed with Abort.
    /// </summary>
    public class testdialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set by tryconnect_Tick from runcheck and read by closetimer_Tick to choose OK or
        /// failresult.
        /// </summary>
        private bool result = false;
        /// <summary>
        /// Set by the Cancel click, so tryconnect_Tick leaves the form alone once runcheck returns.
        /// </summary>
        private bool cancelled = false;
        /// <summary>
        /// The eight animation frames, filled in Load; poson indexes them and stays in 0..7.
        /// </summary>
        private Bitmap[] pics = new Bitmap[8];
        private int poson = 0;
        protected outerwin m_parent;
        protected serialportform sportfrm;
        /// <summary>
        /// Each status text is looked up through Config.getTrans in the misc section, with the text
        /// itself as the fallback.
        /// </summary>
        protected string checking = "CONNECTING";
        protected string passed = "CONNECTED";
        protected string failed = "NOT CONNECTED";
        /// <summary>How a failure closes: Cancel (the page may try again) or Abort (it gives up).</summary>
        protected DialogResult failresult = DialogResult.Cancel;

        public testdialog()
        {
            InitializeComponent();
            // Double buffering keeps the frame swaps and forced Refresh calls from flickering.
            this.SetStyle(ControlStyles.UserPaint |
                            ControlStyles.AllPaintingInWmPaint |
                            ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>The work of the dialog; true when it passed.</summary>
        protected virtual bool runcheck() { return false; }

        /// <summary>Text shown under a failure; when there is some, the dialog waits for OK.</summary>
        protected virtual string failtext() { return ""; }

        private void contimer_Tick(object sender, System.EventArgs e)
        {
            // Wraps after the last frame: poson 7 becomes 8, then resets to 0, so the frames cycle
            // 0..7, 0, 1 and so on.
            poson++;
            if (poson > 7) { poson = 0; }
            progress.Image = pics[poson];
            Refresh();
        }

        private void testdialog_Load(object sender, System.EventArgs e)
        {
            statuslab.Text = Config.getTrans("misc", "", checking);
            pics[0] = new Bitmap(Properties.Resources.progress1);
            pics[1] = new Bitmap(Properties.Resources.progress2);
            pics[2] = new Bitmap(Properties.Resources.progress3);
            pics[3] = new Bitmap(Properties.Resources.progress4);
            pics[4] = new Bitmap(Properties.Resources.progress5);
            pics[5] = new Bitmap(Properties.Resources.progress6);
            pics[6] = new Bitmap(Properties.Resources.progress7);
            pics[7] = new Bitmap(Properties.Resources.progress8);
            cancelbutlab.Text = Config.getTrans("misc", "cancelbutlab", "Cancel");
            canceloff.Visible = true;

            progress.Image = pics[0];
            Refresh();
            // tryconnect first fires after its 1000 ms interval, so the dialog is painted before
            // the check begins.
            contimer.Enabled = true;
            tryconnect.Enabled = true;
        }

        private void tryconnect_Tick(object sender, System.EventArgs e)
        {
            // Disabled before the check runs, because a WinForms timer repeats and runcheck must
            // run only once.
            tryconnect.Enabled = false;
            result = runcheck();
            // After a cancel the form is already closing with Abort.
            if (cancelled) return;
            // The animation stops and Cancel is hidden, since the check is over.
            contimer.Enabled = false;
            canceloff.Visible = false;
            if (result)
            {
                progress.Image = new Bitmap(Properties.Resources.progressyes);
                statuslab.Text = Config.getTrans("misc", "", passed);
                statuslab.ForeColor = Color.Green;
                closetimer.Enabled = true;
            }
            else
            {
                progress.Image = new Bitmap(Properties.Resources.progressno);
                statuslab.Text = Config.getTrans("misc", "", failed);
                statuslab.ForeColor = Color.Red;
                detaillab.Text = failtext().Trim();
                // A failure with detail text, or one that closes with Abort, waits for OK so it
                // can be read. Any other failure closes itself after 500 ms.
                if (detaillab.Text != "" || failresult == DialogResult.Abort)
                {
                    okbut.Visible = true;
                }
                else
                {
                    // Shortened from the 2000 ms that a success keeps.
                    closetimer.Interval = 500;
                    closetimer.Enabled = true;
                }
            }
        }

        private void canceloff_Click(object sender, System.EventArgs e)
        {
            canceloff.BackgroundImage = Properties.Resources.new_cancel_red_on;
            canceloff.Refresh();
            Refresh();
            // The short pause lets the pressed Cancel image show before the form closes.
            Thread.Sleep(200);
            // The serial form's cancelit box stops the command it is waiting on.
            CheckBox cb = (CheckBox)sportfrm.Controls["cancelit"];
            cb.Checked = true;
            cancelled = true;
            // Abort, whatever failresult is, tells the opening page that the user stopped the
            // check.
            DialogResult = DialogResult.Abort;
            Close();
        }

        private void closetimer_Tick(object sender, EventArgs e)
        {
            // Disabled first so the close happens once. This method is also the OK button's close
            // path.
            closetimer.Enabled = false;
            // Example: a failure with failresult Abort closes with Abort, and a success always
            // closes with OK.
            DialogResult = result ? DialogResult.OK : failresult;
            Close();
        }

        private void okbut_Click(object sender, EventArgs e)
        {
            okbut.BackgroundImage = Properties.Resources.new_ok_green_on;
            okbut.Refresh();
            Thread.Sleep(200);
            // Calls the timer handler directly, which closes the form with the same result.
            closetimer_Tick(null, null);
        }

        private void canceloff_MouseEnter(object sender, EventArgs e)
        {
            canceloff.BackgroundImage = Properties.Resources.new_cancel_red_on;
        }

        private void canceloff_MouseLeave(object sender, EventArgs e)
        {
            canceloff.BackgroundImage = Properties.Resources.new_cancel_red;
        }

        private void okbut_MouseEnter(object sender, EventArgs e)
        {
            okbut.BackgroundImage = Properties.Resources.new_ok_green_on;
        }

        private void okbut_MouseLeave(object sender, EventArgs e)
        {
            okbut.BackgroundImage = Properties.Resources.new_ok_green;
        }

        /// <summary>
        /// Owns the four timers created in InitializeComponent, so Dispose releases them.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.p1 = new BlueActivity.Controls.AlphaGradientPanel();
            this.colorWithAlpha1 = new BlueActivity.Controls.ColorWithAlpha();
            this.okbut = new System.Windows.Forms.Panel();
            this.okbutlab = new System.Windows.Forms.Label();
            this.canceloff = new System.Windows.Forms.Panel();
            this.cancelbutlab = new System.Windows.Forms.Label();
            this.readingval = new System.Windows.Forms.TextBox();
            this.secure = new System.Windows.Forms.CheckBox();
            this.progress = new System.Windows.Forms.PictureBox();
            this.statuslab = new System.Windows.Forms.Label();
            this.detaillab = new System.Windows.Forms.Label();
            this.contimer = new System.Windows.Forms.Timer(this.components);
            this.tryconnect = new System.Windows.Forms.Timer(this.components);
            this.closetimer = new System.Windows.Forms.Timer(this.components);
            this.findiptimer = new System.Windows.Forms.Timer(this.components);
            this.p1.SuspendLayout();
            this.okbut.SuspendLayout();
            this.canceloff.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.progress)).BeginInit();
            this.SuspendLayout();
            // 
            // p1
            // 
            this.p1.BackColor = System.Drawing.Color.Transparent;
            this.p1.Border = true;
            this.p1.BorderColor = System.Drawing.Color.Black;
            this.p1.Colors.Add(this.colorWithAlpha1);
            this.p1.ContentPadding = new System.Windows.Forms.Padding(0);
            this.p1.Controls.Add(this.okbut);
            this.p1.Controls.Add(this.canceloff);
            this.p1.Controls.Add(this.readingval);
            this.p1.Controls.Add(this.secure);
            this.p1.Controls.Add(this.progress);
            this.p1.Controls.Add(this.statuslab);
            this.p1.Controls.Add(this.detaillab);
            this.p1.CornerRadius = 10;
            this.p1.Corners = BlueActivity.Controls.Corner.All;
            this.p1.Gradient = false;
            this.p1.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
            this.p1.GradientOffset = 1F;
            this.p1.GradientSize = new System.Drawing.Size(0, 0);
            this.p1.GradientWrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
            this.p1.Grayscale = false;
            this.p1.Image = null;
            this.p1.ImageAlpha = 75;
            this.p1.ImagePadding = new System.Windows.Forms.Padding(5);
            this.p1.ImagePosition = BlueActivity.Controls.ImagePosition.Center;
            this.p1.ImageSize = new System.Drawing.Size(48, 48);
            this.p1.Location = new System.Drawing.Point(0, 0);
            this.p1.Name = "p1";
            this.p1.Rounded = true;
            this.p1.Size = new System.Drawing.Size(463, 281);
            this.p1.TabIndex = 0;
            // 
            // colorWithAlpha1
            // 
            this.colorWithAlpha1.Alpha = 180;
            this.colorWithAlpha1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
            this.colorWithAlpha1.Parent = this.p1;
            // 
            // okbut
            // 
            this.okbut.BackgroundImage = global::WiFi_TH.Properties.Resources.new_ok_green;
            this.okbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.okbut.Controls.Add(this.okbutlab);
            this.okbut.Location = new System.Drawing.Point(184, 224);
            this.okbut.Name = "okbut";
            this.okbut.Size = new System.Drawing.Size(95, 32);
            this.okbut.TabIndex = 9;
            this.okbut.Visible = false;
            // 
            // okbutlab
            // 
            this.okbutlab.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.okbutlab.Cursor = System.Windows.Forms.Cursors.Hand;
            this.okbutlab.Font = new System.Drawing.Font("Franklin Gothic Medium", 8.5F);
            this.okbutlab.ForeColor = System.Drawing.Color.White;
            this.okbutlab.Location = new System.Drawing.Point(0, 0);
            this.okbutlab.Name = "okbutlab";
            this.okbutlab.Size = new System.Drawing.Size(95, 32);
            this.okbutlab.TabIndex = 1;
            this.okbutlab.Text = "OK";
            this.okbutlab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.okbutlab.Click += new System.EventHandler(this.okbut_Click);
            this.okbutlab.MouseEnter += new System.EventHandler(this.okbut_MouseEnter);
            this.okbutlab.MouseLeave += new System.EventHandler(this.okbut_MouseLeave);
            // 
            // canceloff
            // 
            this.canceloff.BackgroundImage = global::WiFi_TH.Properties.Resources.new_cancel_red;
            this.canceloff.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.canceloff.Controls.Add(this.cancelbutlab);
            this.canceloff.Location = new System.Drawing.Point(184, 224);
            this.canceloff.Name = "canceloff";
            this.canceloff.Size = new System.Drawing.Size(95, 32);
            this.canceloff.TabIndex = 8;
            this.canceloff.Visible = false;
            // 
            // cancelbutlab
            // 
            this.cancelbutlab.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelbutlab.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cancelbutlab.Font = new System.Drawing.Font("Franklin Gothic Medium", 8.5F);
            this.cancelbutlab.ForeColor = System.Drawing.Color.White;
            this.cancelbutlab.Location = new System.Drawing.Point(0, 0);
            this.cancelbutlab.Name = "cancelbutlab";
            this.cancelbutlab.Size = new System.Drawing.Size(95, 32);
            this.cancelbutlab.TabIndex = 1;
            this.cancelbutlab.Text = "CANCEL";
            this.cancelbutlab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cancelbutlab.Click += new System.EventHandler(this.canceloff_Click);
            this.cancelbutlab.MouseEnter += new System.EventHandler(this.canceloff_MouseEnter);
            this.cancelbutlab.MouseLeave += new System.EventHandler(this.canceloff_MouseLeave);
            // 
            // readingval
            // 
            this.readingval.Location = new System.Drawing.Point(22, 12);
            this.readingval.Multiline = true;
            this.readingval.Name = "readingval";
            this.readingval.Size = new System.Drawing.Size(100, 257);
            this.readingval.TabIndex = 6;
            this.readingval.Visible = false;
            // 
            // secure
            // 
            this.secure.AutoSize = true;
            this.secure.Location = new System.Drawing.Point(371, 252);
            this.secure.Name = "secure";
            this.secure.Size = new System.Drawing.Size(60, 17);
            this.secure.TabIndex = 5;
            this.secure.Text = "Secure";
            this.secure.UseVisualStyleBackColor = true;
            this.secure.Visible = false;
            // 
            // progress
            // 
            this.progress.Location = new System.Drawing.Point(155, 28);
            this.progress.Name = "progress";
            this.progress.Size = new System.Drawing.Size(162, 130);
            this.progress.TabIndex = 1;
            this.progress.TabStop = false;
            // 
            // statuslab
            // 
            this.statuslab.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.statuslab.ForeColor = System.Drawing.Color.Black;
            this.statuslab.Location = new System.Drawing.Point(12, 160);
            this.statuslab.Name = "statuslab";
            this.statuslab.Size = new System.Drawing.Size(439, 31);
            this.statuslab.TabIndex = 0;
            this.statuslab.Text = "CONNECTING";
            this.statuslab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // detaillab
            // 
            this.detaillab.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.detaillab.ForeColor = System.Drawing.Color.Black;
            this.detaillab.Location = new System.Drawing.Point(12, 192);
            this.detaillab.Name = "detaillab";
            this.detaillab.Size = new System.Drawing.Size(439, 30);
            this.detaillab.TabIndex = 10;
            this.detaillab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // contimer
            // 
            this.contimer.Interval = 600;
            this.contimer.Tick += new System.EventHandler(this.contimer_Tick);
            // 
            // tryconnect
            // 
            this.tryconnect.Interval = 1000;
            this.tryconnect.Tick += new System.EventHandler(this.tryconnect_Tick);
            // 
            // closetimer
            // 
            this.closetimer.Interval = 2000;
            this.closetimer.Tick += new System.EventHandler(this.closetimer_Tick);
            // 
            // findiptimer
            // 
            this.findiptimer.Interval = 1000;
            // 
            // plugintest
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.ClientSize = new System.Drawing.Size(463, 281);
            this.Controls.Add(this.p1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "testdialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "testdialog";
            this.Load += new System.EventHandler(this.testdialog_Load);
            this.p1.ResumeLayout(false);
            this.p1.PerformLayout();
            this.okbut.ResumeLayout(false);
            this.canceloff.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.progress)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private BlueActivity.Controls.AlphaGradientPanel p1;
        private BlueActivity.Controls.ColorWithAlpha colorWithAlpha1;
        private System.Windows.Forms.Label statuslab;
        private System.Windows.Forms.Label detaillab;
        private System.Windows.Forms.PictureBox progress;
        private System.Windows.Forms.Timer contimer;
        private System.Windows.Forms.Timer tryconnect;
        /// <summary>
        /// Protected, unlike the other controls, so subclasses can use it. The designer creates it
        /// hidden.
        /// </summary>
        protected System.Windows.Forms.CheckBox secure;
        private System.Windows.Forms.Timer closetimer;
        private System.Windows.Forms.TextBox readingval;
        private System.Windows.Forms.Timer findiptimer;
        private System.Windows.Forms.Panel canceloff;
        private System.Windows.Forms.Label cancelbutlab;
        private System.Windows.Forms.Panel okbut;
        private System.Windows.Forms.Label okbutlab;
    }
}
