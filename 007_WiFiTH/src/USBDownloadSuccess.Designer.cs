namespace WiFi_TH
{
    partial class USBDownloadSuccess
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
            this.fftimer = new System.Windows.Forms.Timer(this.components);
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pcimage = new System.Windows.Forms.PictureBox();
            this.cloudtext = new System.Windows.Forms.Label();
            this.cloudimage = new System.Windows.Forms.PictureBox();
            this.pctext = new System.Windows.Forms.Label();
            this.nextoff = new System.Windows.Forms.Panel();
            this.nextbutlab = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcimage)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cloudimage)).BeginInit();
            this.nextoff.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(137)))), ((int)(((byte)(17)))));
            this.label1.Location = new System.Drawing.Point(285, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(230, 24);
            this.label1.TabIndex = 28;
            this.label1.Text = "DOWNLOAD COMPLETE";
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = global::WiFi_TH.Properties.Resources.finaldown;
            this.pictureBox1.Location = new System.Drawing.Point(250, 79);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(300, 178);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 29;
            this.pictureBox1.TabStop = false;
            // 
            // pcimage
            // 
            this.pcimage.BackColor = System.Drawing.Color.Transparent;
            this.pcimage.Image = global::WiFi_TH.Properties.Resources.usbmessage1;
            this.pcimage.Location = new System.Drawing.Point(45, 310);
            this.pcimage.Name = "pcimage";
            this.pcimage.Size = new System.Drawing.Size(380, 155);
            this.pcimage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pcimage.TabIndex = 91;
            this.pcimage.TabStop = false;
            this.pcimage.Visible = false;
            // 
            // cloudtext
            // 
            this.cloudtext.AutoSize = true;
            this.cloudtext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(14)))), ((int)(((byte)(14)))), ((int)(((byte)(14)))));
            this.cloudtext.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cloudtext.ForeColor = System.Drawing.Color.White;
            this.cloudtext.Location = new System.Drawing.Point(52, 342);
            this.cloudtext.Name = "cloudtext";
            this.cloudtext.Size = new System.Drawing.Size(136, 68);
            this.cloudtext.TabIndex = 93;
            this.cloudtext.Text = "To see this data on the\r\nWifi cloud\r\nclick View Devices, and\r\nselect On The Cloud.";
            this.cloudtext.Visible = false;
            // 
            // cloudimage
            // 
            this.cloudimage.BackColor = System.Drawing.Color.Transparent;
            this.cloudimage.Image = global::WiFi_TH.Properties.Resources.cloudmessage1;
            this.cloudimage.Location = new System.Drawing.Point(45, 310);
            this.cloudimage.Name = "cloudimage";
            this.cloudimage.Size = new System.Drawing.Size(380, 133);
            this.cloudimage.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.cloudimage.TabIndex = 92;
            this.cloudimage.TabStop = false;
            this.cloudimage.Visible = false;
            // 
            // pctext
            // 
            this.pctext.AutoSize = true;
            this.pctext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(14)))), ((int)(((byte)(14)))), ((int)(((byte)(14)))));
            this.pctext.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pctext.ForeColor = System.Drawing.Color.White;
            this.pctext.Location = new System.Drawing.Point(53, 381);
            this.pctext.Name = "pctext";
            this.pctext.Size = new System.Drawing.Size(123, 68);
            this.pctext.TabIndex = 94;
            this.pctext.Text = "To view the data\r\nclick advanced\r\ntools and then select\r\nview data";
            this.pctext.Visible = false;
            // 
            // nextoff
            // 
            this.nextoff.BackColor = System.Drawing.Color.Transparent;
            this.nextoff.BackgroundImage = global::WiFi_TH.Properties.Resources.new_back2;
            this.nextoff.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.nextoff.Controls.Add(this.nextbutlab);
            this.nextoff.Location = new System.Drawing.Point(696, 447);
            this.nextoff.Name = "nextoff";
            this.nextoff.Size = new System.Drawing.Size(92, 30);
            this.nextoff.TabIndex = 96;
            this.nextoff.Click += new System.EventHandler(this.nextbutlab_Click);
            // 
            // nextbutlab
            // 
            this.nextbutlab.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.nextbutlab.Cursor = System.Windows.Forms.Cursors.Hand;
            this.nextbutlab.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.25F);
            this.nextbutlab.ForeColor = System.Drawing.Color.White;
            this.nextbutlab.Location = new System.Drawing.Point(0, 0);
            this.nextbutlab.Name = "nextbutlab";
            this.nextbutlab.Size = new System.Drawing.Size(92, 30);
            this.nextbutlab.TabIndex = 1;
            this.nextbutlab.Text = "Finish";
            this.nextbutlab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.nextbutlab.Click += new System.EventHandler(this.nextbutlab_Click);
            // 
            // USBDownloadSuccess
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(800, 489);
            this.ControlBox = false;
            this.Controls.Add(this.nextoff);
            this.Controls.Add(this.pctext);
            this.Controls.Add(this.cloudtext);
            this.Controls.Add(this.cloudimage);
            this.Controls.Add(this.pcimage);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label1);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "USBDownloadSuccess";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "USBDownloadSuccess";
            this.Load += new System.EventHandler(this.connect_Load);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pcimage)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cloudimage)).EndInit();
            this.nextoff.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private System.Windows.Forms.Timer fftimer;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.PictureBox pcimage;
        private System.Windows.Forms.Label cloudtext;
        private System.Windows.Forms.PictureBox cloudimage;
        private System.Windows.Forms.Label pctext;
        private System.Windows.Forms.Panel nextoff;
        private System.Windows.Forms.Label nextbutlab;
    }
}
