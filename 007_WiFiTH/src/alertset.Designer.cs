namespace WiFi_TH
{
    partial class alertset
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(alertset));
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.fftimer = new System.Windows.Forms.Timer(this.components);
            this.droptimer = new System.Windows.Forms.Timer(this.components);
            this.soundPanel = new System.Windows.Forms.Panel();
            this.audio9 = new System.Windows.Forms.Label();
            this.audio8 = new System.Windows.Forms.Label();
            this.audio7 = new System.Windows.Forms.Label();
            this.audio6 = new System.Windows.Forms.Label();
            this.audio5 = new System.Windows.Forms.Label();
            this.audio4 = new System.Windows.Forms.Label();
            this.audio3 = new System.Windows.Forms.Label();
            this.audio2 = new System.Windows.Forms.Label();
            this.audio1 = new System.Windows.Forms.Label();
            this.sound = new System.Windows.Forms.TextBox();
            this.label10 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label9 = new System.Windows.Forms.Label();
            this.volume = new System.Windows.Forms.TextBox();
            this.panel2 = new System.Windows.Forms.Panel();
            this.colorSlider2 = new MB.Controls.ColorSlider();
            this.soundListBox = new System.Windows.Forms.PictureBox();
            this.batlevel = new System.Windows.Forms.PictureBox();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.label4 = new System.Windows.Forms.Label();
            this.nextoff = new System.Windows.Forms.Panel();
            this.nextbutlab = new System.Windows.Forms.Label();
            this.backoff = new System.Windows.Forms.Panel();
            this.backbutlab = new System.Windows.Forms.Label();
            this.canceloff = new System.Windows.Forms.Panel();
            this.cancelbutlab = new System.Windows.Forms.Label();
            this.testbutlab = new System.Windows.Forms.Label();
            this.testbut = new System.Windows.Forms.Panel();
            this.soundPanel.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.soundListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.batlevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            this.nextoff.SuspendLayout();
            this.backoff.SuspendLayout();
            this.canceloff.SuspendLayout();
            this.testbut.SuspendLayout();
            this.SuspendLayout();
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(263, 91);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(86, 17);
            this.label5.TabIndex = 42;
            this.label5.Text = "Alarm Volume";
            this.label5.Click += new System.EventHandler(this.settings_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(263, 112);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(218, 17);
            this.label6.TabIndex = 44;
            this.label6.Text = "Adjust the volume of the Alert module";
            this.label6.Click += new System.EventHandler(this.settings_Click);
            // 
            // fftimer
            // 
            this.fftimer.Interval = 1500;
            this.fftimer.Tick += new System.EventHandler(this.fftimer_Tick);
            // 
            // soundPanel
            // 
            this.soundPanel.AutoScroll = true;
            this.soundPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
            this.soundPanel.Controls.Add(this.audio9);
            this.soundPanel.Controls.Add(this.audio8);
            this.soundPanel.Controls.Add(this.audio7);
            this.soundPanel.Controls.Add(this.audio6);
            this.soundPanel.Controls.Add(this.audio5);
            this.soundPanel.Controls.Add(this.audio4);
            this.soundPanel.Controls.Add(this.audio3);
            this.soundPanel.Controls.Add(this.audio2);
            this.soundPanel.Controls.Add(this.audio1);
            this.soundPanel.Location = new System.Drawing.Point(523, 284);
            this.soundPanel.Name = "soundPanel";
            this.soundPanel.Size = new System.Drawing.Size(116, 197);
            this.soundPanel.TabIndex = 73;
            this.soundPanel.Visible = false;
            // 
            // audio9
            // 
            this.audio9.Cursor = System.Windows.Forms.Cursors.Hand;
            this.audio9.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.audio9.ForeColor = System.Drawing.Color.White;
            this.audio9.Location = new System.Drawing.Point(6, 174);
            this.audio9.Name = "audio9";
            this.audio9.Size = new System.Drawing.Size(105, 17);
            this.audio9.TabIndex = 8;
            this.audio9.Text = "Three Step Tones";
            this.audio9.Click += new System.EventHandler(this.audio_Click);
            // 
            // audio8
            // 
            this.audio8.Cursor = System.Windows.Forms.Cursors.Hand;
            this.audio8.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.audio8.ForeColor = System.Drawing.Color.White;
            this.audio8.Location = new System.Drawing.Point(6, 153);
            this.audio8.Name = "audio8";
            this.audio8.Size = new System.Drawing.Size(105, 17);
            this.audio8.TabIndex = 7;
            this.audio8.Text = "Continuous Tone";
            this.audio8.Click += new System.EventHandler(this.audio_Click);
            // 
            // audio7
            // 
            this.audio7.Cursor = System.Windows.Forms.Cursors.Hand;
            this.audio7.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.audio7.ForeColor = System.Drawing.Color.White;
            this.audio7.Location = new System.Drawing.Point(6, 132);
            this.audio7.Name = "audio7";
            this.audio7.Size = new System.Drawing.Size(105, 17);
            this.audio7.TabIndex = 6;
            this.audio7.Text = "Old Phone";
            this.audio7.Click += new System.EventHandler(this.audio_Click);
            // 
            // audio6
            // 
            this.audio6.Cursor = System.Windows.Forms.Cursors.Hand;
            this.audio6.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.audio6.ForeColor = System.Drawing.Color.White;
            this.audio6.Location = new System.Drawing.Point(6, 111);
            this.audio6.Name = "audio6";
            this.audio6.Size = new System.Drawing.Size(105, 17);
            this.audio6.TabIndex = 5;
            this.audio6.Text = "Two Step Tones";
            this.audio6.Click += new System.EventHandler(this.audio_Click);
            // 
            // audio5
            // 
            this.audio5.Cursor = System.Windows.Forms.Cursors.Hand;
            this.audio5.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.audio5.ForeColor = System.Drawing.Color.White;
            this.audio5.Location = new System.Drawing.Point(6, 90);
            this.audio5.Name = "audio5";
            this.audio5.Size = new System.Drawing.Size(105, 17);
            this.audio5.TabIndex = 4;
            this.audio5.Text = "Blip";
            this.audio5.Click += new System.EventHandler(this.audio_Click);
            // 
            // audio4
            // 
            this.audio4.Cursor = System.Windows.Forms.Cursors.Hand;
            this.audio4.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.audio4.ForeColor = System.Drawing.Color.White;
            this.audio4.Location = new System.Drawing.Point(6, 69);
            this.audio4.Name = "audio4";
            this.audio4.Size = new System.Drawing.Size(105, 17);
            this.audio4.TabIndex = 3;
            this.audio4.Text = "Beeper";
            this.audio4.Click += new System.EventHandler(this.audio_Click);
            // 
            // audio3
            // 
            this.audio3.Cursor = System.Windows.Forms.Cursors.Hand;
            this.audio3.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.audio3.ForeColor = System.Drawing.Color.White;
            this.audio3.Location = new System.Drawing.Point(6, 48);
            this.audio3.Name = "audio3";
            this.audio3.Size = new System.Drawing.Size(105, 17);
            this.audio3.TabIndex = 2;
            this.audio3.Text = "Attack Alarm";
            this.audio3.Click += new System.EventHandler(this.audio_Click);
            // 
            // audio2
            // 
            this.audio2.Cursor = System.Windows.Forms.Cursors.Hand;
            this.audio2.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.audio2.ForeColor = System.Drawing.Color.White;
            this.audio2.Location = new System.Drawing.Point(6, 27);
            this.audio2.Name = "audio2";
            this.audio2.Size = new System.Drawing.Size(105, 17);
            this.audio2.TabIndex = 1;
            this.audio2.Text = "Fire Alarm";
            this.audio2.Click += new System.EventHandler(this.audio_Click);
            // 
            // audio1
            // 
            this.audio1.Cursor = System.Windows.Forms.Cursors.Hand;
            this.audio1.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.audio1.ForeColor = System.Drawing.Color.White;
            this.audio1.Location = new System.Drawing.Point(6, 6);
            this.audio1.Name = "audio1";
            this.audio1.Size = new System.Drawing.Size(105, 17);
            this.audio1.TabIndex = 0;
            this.audio1.Text = "Alarm Clock";
            this.audio1.Click += new System.EventHandler(this.audio_Click);
            // 
            // sound
            // 
            this.sound.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
            this.sound.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sound.Cursor = System.Windows.Forms.Cursors.Hand;
            this.sound.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sound.ForeColor = System.Drawing.Color.White;
            this.sound.Location = new System.Drawing.Point(528, 266);
            this.sound.Name = "sound";
            this.sound.ReadOnly = true;
            this.sound.Size = new System.Drawing.Size(87, 15);
            this.sound.TabIndex = 70;
            this.sound.TabStop = false;
            this.sound.Click += new System.EventHandler(this.soundListBox_Click);
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(137)))), ((int)(((byte)(17)))));
            this.label10.Location = new System.Drawing.Point(240, 88);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(26, 21);
            this.label10.TabIndex = 83;
            this.label10.Text = "1)";
            this.label10.Click += new System.EventHandler(this.settings_Click);
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(137)))), ((int)(((byte)(17)))));
            this.label12.Location = new System.Drawing.Point(240, 251);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(26, 21);
            this.label12.TabIndex = 85;
            this.label12.Text = "2)";
            this.label12.Click += new System.EventHandler(this.settings_Click);
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.ForeColor = System.Drawing.Color.White;
            this.label13.Location = new System.Drawing.Point(263, 254);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(79, 17);
            this.label13.TabIndex = 84;
            this.label13.Text = "Alarm Sound";
            this.label13.Click += new System.EventHandler(this.settings_Click);
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(438, 137);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(16, 17);
            this.label7.TabIndex = 111;
            this.label7.Text = "1";
            this.label7.Click += new System.EventHandler(this.settings_Click);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.Location = new System.Drawing.Point(708, 137);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(24, 17);
            this.label9.TabIndex = 112;
            this.label9.Text = "10";
            this.label9.Click += new System.EventHandler(this.settings_Click);
            // 
            // volume
            // 
            this.volume.Location = new System.Drawing.Point(770, 106);
            this.volume.Name = "volume";
            this.volume.Size = new System.Drawing.Size(13, 20);
            this.volume.TabIndex = 113;
            this.volume.Visible = false;
            this.volume.TextChanged += new System.EventHandler(this.volume_TextChanged);
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.Transparent;
            this.panel2.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel2.BackgroundImage")));
            this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.panel2.Controls.Add(this.colorSlider2);
            this.panel2.Location = new System.Drawing.Point(458, 96);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(247, 62);
            this.panel2.TabIndex = 110;
            this.panel2.Click += new System.EventHandler(this.settings_Click);
            // 
            // colorSlider2
            // 
            this.colorSlider2.BackColor = System.Drawing.Color.Transparent;
            this.colorSlider2.BarInnerColor = System.Drawing.Color.Transparent;
            this.colorSlider2.BarOuterColor = System.Drawing.Color.Transparent;
            this.colorSlider2.BarPenColor = System.Drawing.Color.Transparent;
            this.colorSlider2.BorderRoundRectSize = new System.Drawing.Size(8, 8);
            this.colorSlider2.DrawFocusRectangle = false;
            this.colorSlider2.ElapsedInnerColor = System.Drawing.Color.Transparent;
            this.colorSlider2.ElapsedOuterColor = System.Drawing.Color.Transparent;
            this.colorSlider2.LargeChange = ((uint)(1u));
            this.colorSlider2.Location = new System.Drawing.Point(4, 45);
            this.colorSlider2.Maximum = 10;
            this.colorSlider2.Minimum = 1;
            this.colorSlider2.MouseEffects = false;
            this.colorSlider2.Name = "colorSlider2";
            this.colorSlider2.Size = new System.Drawing.Size(243, 17);
            this.colorSlider2.SmallChange = ((uint)(1u));
            this.colorSlider2.TabIndex = 39;
            this.colorSlider2.Text = "colorSlider2";
            this.colorSlider2.ThumbInnerColor = System.Drawing.Color.Green;
            this.colorSlider2.ThumbOuterColor = System.Drawing.Color.Green;
            this.colorSlider2.ThumbPenColor = System.Drawing.Color.Green;
            this.colorSlider2.ThumbRoundRectSize = new System.Drawing.Size(1, 1);
            this.colorSlider2.ThumbSize = 2;
            this.colorSlider2.Value = 5;
            this.colorSlider2.ValueChanged += new System.EventHandler(this.colorSlider2_ValueChanged);
            // 
            // soundListBox
            // 
            this.soundListBox.BackColor = System.Drawing.Color.Transparent;
            this.soundListBox.Image = global::WiFi_TH.Properties.Resources.dropDown;
            this.soundListBox.Location = new System.Drawing.Point(524, 265);
            this.soundListBox.Name = "soundListBox";
            this.soundListBox.Size = new System.Drawing.Size(115, 19);
            this.soundListBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.soundListBox.TabIndex = 71;
            this.soundListBox.TabStop = false;
            this.soundListBox.Click += new System.EventHandler(this.soundListBox_Click);
            // 
            // batlevel
            // 
            this.batlevel.BackColor = System.Drawing.Color.Transparent;
            this.batlevel.Image = global::WiFi_TH.Properties.Resources.alarmsound;
            this.batlevel.Location = new System.Drawing.Point(67, 231);
            this.batlevel.Name = "batlevel";
            this.batlevel.Size = new System.Drawing.Size(148, 94);
            this.batlevel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.batlevel.TabIndex = 64;
            this.batlevel.TabStop = false;
            this.batlevel.Click += new System.EventHandler(this.settings_Click);
            // 
            // pictureBox6
            // 
            this.pictureBox6.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox6.Image")));
            this.pictureBox6.Location = new System.Drawing.Point(61, 199);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(678, 2);
            this.pictureBox6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox6.TabIndex = 56;
            this.pictureBox6.TabStop = false;
            this.pictureBox6.Click += new System.EventHandler(this.settings_Click);
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox3.Image = global::WiFi_TH.Properties.Resources.alarmvol;
            this.pictureBox3.Location = new System.Drawing.Point(90, 67);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(103, 111);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox3.TabIndex = 34;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Click += new System.EventHandler(this.settings_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(263, 277);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(408, 34);
            this.label4.TabIndex = 126;
            this.label4.Text = "Choose the Alarm sound\r\nClick on TEST to hear the selected Alarm Sound at the vol" +
    "ume set above.";
            // 
            // nextoff
            // 
            this.nextoff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.nextoff.BackColor = System.Drawing.Color.Transparent;
            this.nextoff.BackgroundImage = global::WiFi_TH.Properties.Resources.new_next;
            this.nextoff.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.nextoff.Controls.Add(this.nextbutlab);
            this.nextoff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.nextoff.Location = new System.Drawing.Point(692, 443);
            this.nextoff.Name = "nextoff";
            this.nextoff.Size = new System.Drawing.Size(91, 29);
            this.nextoff.TabIndex = 129;
            this.nextoff.Click += new System.EventHandler(this.nextoff_Click);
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
            this.nextbutlab.Size = new System.Drawing.Size(91, 29);
            this.nextbutlab.TabIndex = 0;
            this.nextbutlab.Text = "Next";
            this.nextbutlab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.nextbutlab.Click += new System.EventHandler(this.nextoff_Click);
            // 
            // backoff
            // 
            this.backoff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.backoff.BackColor = System.Drawing.Color.Transparent;
            this.backoff.BackgroundImage = global::WiFi_TH.Properties.Resources.new_back;
            this.backoff.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.backoff.Controls.Add(this.backbutlab);
            this.backoff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.backoff.Location = new System.Drawing.Point(601, 443);
            this.backoff.Name = "backoff";
            this.backoff.Size = new System.Drawing.Size(90, 29);
            this.backoff.TabIndex = 128;
            this.backoff.Click += new System.EventHandler(this.backoff_Click);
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
            this.backbutlab.Size = new System.Drawing.Size(90, 29);
            this.backbutlab.TabIndex = 0;
            this.backbutlab.Text = "Back";
            this.backbutlab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.backbutlab.Click += new System.EventHandler(this.backoff_Click);
            // 
            // canceloff
            // 
            this.canceloff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.canceloff.BackColor = System.Drawing.Color.Transparent;
            this.canceloff.BackgroundImage = global::WiFi_TH.Properties.Resources.new_cancel;
            this.canceloff.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.canceloff.Controls.Add(this.cancelbutlab);
            this.canceloff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.canceloff.Location = new System.Drawing.Point(509, 443);
            this.canceloff.Name = "canceloff";
            this.canceloff.Size = new System.Drawing.Size(91, 29);
            this.canceloff.TabIndex = 127;
            this.canceloff.Click += new System.EventHandler(this.canceloff_Click);
            // 
            // cancelbutlab
            // 
            this.cancelbutlab.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.cancelbutlab.Cursor = System.Windows.Forms.Cursors.Hand;
            this.cancelbutlab.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.25F);
            this.cancelbutlab.ForeColor = System.Drawing.Color.White;
            this.cancelbutlab.Location = new System.Drawing.Point(0, 0);
            this.cancelbutlab.Name = "cancelbutlab";
            this.cancelbutlab.Size = new System.Drawing.Size(91, 29);
            this.cancelbutlab.TabIndex = 0;
            this.cancelbutlab.Text = "Cancel";
            this.cancelbutlab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.cancelbutlab.Click += new System.EventHandler(this.canceloff_Click);
            // 
            // testbutlab
            // 
            this.testbutlab.Cursor = System.Windows.Forms.Cursors.Hand;
            this.testbutlab.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.25F);
            this.testbutlab.ForeColor = System.Drawing.Color.White;
            this.testbutlab.Location = new System.Drawing.Point(0, 0);
            this.testbutlab.Name = "testbutlab";
            this.testbutlab.Size = new System.Drawing.Size(86, 28);
            this.testbutlab.TabIndex = 1;
            this.testbutlab.Text = "TEST";
            this.testbutlab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.testbutlab.Click += new System.EventHandler(this.testbut_Click);
            // 
            // testbut
            // 
            this.testbut.BackColor = System.Drawing.Color.Transparent;
            this.testbut.BackgroundImage = global::WiFi_TH.Properties.Resources.new_ok_green;
            this.testbut.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.testbut.Controls.Add(this.testbutlab);
            this.testbut.Location = new System.Drawing.Point(653, 260);
            this.testbut.Name = "testbut";
            this.testbut.Size = new System.Drawing.Size(86, 28);
            this.testbut.TabIndex = 130;
            this.testbut.Click += new System.EventHandler(this.testbut_Click);
            // 
            // alertset
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(800, 489);
            this.ControlBox = false;
            this.Controls.Add(this.soundPanel);
            this.Controls.Add(this.testbut);
            this.Controls.Add(this.nextoff);
            this.Controls.Add(this.backoff);
            this.Controls.Add(this.canceloff);
            this.Controls.Add(this.volume);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.sound);
            this.Controls.Add(this.soundListBox);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.batlevel);
            this.Controls.Add(this.pictureBox6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.label4);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "alertset";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "alertset";
            this.Load += new System.EventHandler(this.startpage_Load);
            this.Shown += new System.EventHandler(this.settings_Shown);
            this.Click += new System.EventHandler(this.settings_Click);
            this.soundPanel.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.soundListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.batlevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            this.nextoff.ResumeLayout(false);
            this.backoff.ResumeLayout(false);
            this.canceloff.ResumeLayout(false);
            this.testbut.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Timer fftimer;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.Timer droptimer;
        private System.Windows.Forms.PictureBox batlevel;
        private System.Windows.Forms.TextBox sound;
        private System.Windows.Forms.Panel soundPanel;
        private System.Windows.Forms.PictureBox soundListBox;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label audio9;
        private System.Windows.Forms.Label audio8;
        private System.Windows.Forms.Label audio7;
        private System.Windows.Forms.Label audio6;
        private System.Windows.Forms.Label audio5;
        private System.Windows.Forms.Label audio4;
        private System.Windows.Forms.Label audio3;
        private System.Windows.Forms.Label audio2;
        private System.Windows.Forms.Label audio1;
        private System.Windows.Forms.Panel panel2;
        private MB.Controls.ColorSlider colorSlider2;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox volume;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel nextoff;
        private System.Windows.Forms.Label nextbutlab;
        private System.Windows.Forms.Panel backoff;
        private System.Windows.Forms.Label backbutlab;
        private System.Windows.Forms.Panel canceloff;
        private System.Windows.Forms.Label cancelbutlab;
        private System.Windows.Forms.Label testbutlab;
        private System.Windows.Forms.Panel testbut;

    }
}
