namespace WiFi_TH
{
    partial class connect
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.label1 = new System.Windows.Forms.Label();
            this.fftimer = new System.Windows.Forms.Timer(this.components);
            this.contimer = new System.Windows.Forms.Timer(this.components);
            this.readingval = new System.Windows.Forms.TextBox();
            this.checktimer = new System.Windows.Forms.Timer(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.tick = new System.Windows.Forms.PictureBox();
            this.comport = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.timer1 = new System.Windows.Forms.Timer(this.components);
            this.warnlab = new System.Windows.Forms.Label();
            this.backbutsgl = new System.Windows.Forms.Panel();
            this.backbutlab = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tick)).BeginInit();
            this.backbutsgl.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Cursor = System.Windows.Forms.Cursors.Default;
            this.label1.Font = new System.Drawing.Font("Franklin Gothic Medium", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(159, 77);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(483, 21);
            this.label1.TabIndex = 8;
            this.label1.Text = "Please connect your sensor to the PC with the USB cable provided";
            // 
            // fftimer
            // 
            this.fftimer.Interval = 500;
            this.fftimer.Tick += new System.EventHandler(this.fftimer_Tick);
            // 
            // contimer
            // 
            this.contimer.Interval = 1000;
            this.contimer.Tick += new System.EventHandler(this.contimer_Tick);
            // 
            // readingval
            // 
            this.readingval.Location = new System.Drawing.Point(12, 12);
            this.readingval.Multiline = true;
            this.readingval.Name = "readingval";
            this.readingval.Size = new System.Drawing.Size(132, 40);
            this.readingval.TabIndex = 15;
            this.readingval.Visible = false;
            // 
            // checktimer
            // 
            this.checktimer.Interval = 1000;
            this.checktimer.Tick += new System.EventHandler(this.checktimer_Tick);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.Transparent;
            this.panel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel1.Controls.Add(this.tick);
            this.panel1.Location = new System.Drawing.Point(118, 155);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(565, 178);
            this.panel1.TabIndex = 17;
            // 
            // tick
            // 
            this.tick.BackColor = System.Drawing.Color.Transparent;
            this.tick.Image = global::WiFi_TH.Properties.Resources.tick;
            this.tick.Location = new System.Drawing.Point(41, 46);
            this.tick.Name = "tick";
            this.tick.Size = new System.Drawing.Size(75, 72);
            this.tick.TabIndex = 16;
            this.tick.TabStop = false;
            this.tick.Visible = false;
            // 
            // comport
            // 
            this.comport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comport.FormattingEnabled = true;
            this.comport.Location = new System.Drawing.Point(196, 451);
            this.comport.Name = "comport";
            this.comport.Size = new System.Drawing.Size(89, 21);
            this.comport.TabIndex = 18;
            this.comport.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Location = new System.Drawing.Point(12, 454);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(178, 13);
            this.label2.TabIndex = 19;
            this.label2.Text = "Unable to detect port, please select:";
            this.label2.Visible = false;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Location = new System.Drawing.Point(12, 426);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(0, 13);
            this.label3.TabIndex = 20;
            // 
            // timer1
            // 
            this.timer1.Interval = 20000;
            this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
            // 
            // warnlab
            // 
            this.warnlab.AutoSize = true;
            this.warnlab.BackColor = System.Drawing.Color.Transparent;
            this.warnlab.Font = new System.Drawing.Font("Franklin Gothic Medium", 12.75F);
            this.warnlab.ForeColor = System.Drawing.Color.Red;
            this.warnlab.Location = new System.Drawing.Point(200, 397);
            this.warnlab.Name = "warnlab";
            this.warnlab.Size = new System.Drawing.Size(399, 21);
            this.warnlab.TabIndex = 196;
            this.warnlab.Text = "No device detected, please check the USB connection ";
            this.warnlab.Visible = false;
            // 
            // backbutsgl
            // 
            this.backbutsgl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.backbutsgl.BackColor = System.Drawing.Color.Transparent;
            this.backbutsgl.BackgroundImage = global::WiFi_TH.Properties.Resources.new_back2;
            this.backbutsgl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.backbutsgl.Controls.Add(this.backbutlab);
            this.backbutsgl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.backbutsgl.Location = new System.Drawing.Point(691, 443);
            this.backbutsgl.Name = "backbutsgl";
            this.backbutsgl.Size = new System.Drawing.Size(92, 30);
            this.backbutsgl.TabIndex = 197;
            this.backbutsgl.Click += new System.EventHandler(this.backbut_Click);
            // 
            // backbutlab
            // 
            this.backbutlab.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.backbutlab.Cursor = System.Windows.Forms.Cursors.Hand;
            this.backbutlab.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.25F);
            this.backbutlab.ForeColor = System.Drawing.Color.White;
            this.backbutlab.Location = new System.Drawing.Point(0, 0);
            this.backbutlab.Name = "backbutlab";
            this.backbutlab.Size = new System.Drawing.Size(92, 30);
            this.backbutlab.TabIndex = 0;
            this.backbutlab.Text = "Back";
            this.backbutlab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.backbutlab.Click += new System.EventHandler(this.backbut_Click);
            // 
            // connect
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(800, 489);
            this.ControlBox = false;
            this.Controls.Add(this.backbutsgl);
            this.Controls.Add(this.warnlab);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.comport);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.readingval);
            this.Controls.Add(this.label1);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "connect";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "connect";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.connect_FormClosing);
            this.Load += new System.EventHandler(this.connect_Load);
            this.Shown += new System.EventHandler(this.connect_Shown);
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tick)).EndInit();
            this.backbutsgl.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Timer fftimer;
        private System.Windows.Forms.Timer contimer;
        private System.Windows.Forms.TextBox readingval;
        private System.Windows.Forms.Timer checktimer;
        private System.Windows.Forms.PictureBox tick;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.ComboBox comport;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.Label warnlab;
        private System.Windows.Forms.Panel backbutsgl;
        private System.Windows.Forms.Label backbutlab;
    }
}
