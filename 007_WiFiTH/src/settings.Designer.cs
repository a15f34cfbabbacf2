namespace WiFi_TH
{
    partial class settings : System.Windows.Forms.Form
    {
        outerwin m_parent = null;
        private int checkit = 0;
        private int retryval = 0;
        private int accun = 0;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private bool ignoreme = false;
        private serialportform sportfrm = null;
        private System.Collections.Generic.List<string> sampleRateStrings;
        private System.Collections.Generic.List<string> accRateStrings;
        private int currentSampleRateIndex = -1, currentAccIndex = -1;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(settings));
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.wifithname = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.fftimer = new System.Windows.Forms.Timer(this.components);
            this.droptimer = new System.Windows.Forms.Timer(this.components);
            this.selectedtemp = new System.Windows.Forms.Label();
            this.sampleListPanel = new System.Windows.Forms.Panel();
            this.sampleunit = new System.Windows.Forms.TextBox();
            this.accListPanel = new System.Windows.Forms.Panel();
            this.accunit = new System.Windows.Forms.TextBox();
            this.label8 = new System.Windows.Forms.Label();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.accListBox = new System.Windows.Forms.PictureBox();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.batlevel = new System.Windows.Forms.PictureBox();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.tempf_off = new System.Windows.Forms.PictureBox();
            this.tempc_off = new System.Windows.Forms.PictureBox();
            this.tempf_on = new System.Windows.Forms.PictureBox();
            this.tempc_on = new System.Windows.Forms.PictureBox();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.timelistbox = new System.Windows.Forms.PictureBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label13 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.canceloff = new System.Windows.Forms.Panel();
            this.cancelbutlab = new System.Windows.Forms.Label();
            this.backoff = new System.Windows.Forms.Panel();
            this.backbutlab = new System.Windows.Forms.Label();
            this.nextoff = new System.Windows.Forms.Panel();
            this.nextbutlab = new System.Windows.Forms.Label();
            this.sampleListScroll = new CustomControls.CustomScrollbar();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.accListBox)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.batlevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempf_off)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempc_off)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempf_on)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempc_on)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.timelistbox)).BeginInit();
            this.canceloff.SuspendLayout();
            this.backoff.SuspendLayout();
            this.nextoff.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(137)))), ((int)(((byte)(17)))));
            this.label1.Location = new System.Drawing.Point(57, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(198, 24);
            this.label1.TabIndex = 27;
            this.label1.Text = "GENERAL SETTINGS";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(194, 69);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(226, 17);
            this.label2.TabIndex = 28;
            this.label2.Text = "Name Sensor to give it a unique identity";
            this.label2.Click += new System.EventHandler(this.settings_Click);
            // 
            // wifithname
            // 
            this.wifithname.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
            this.wifithname.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.wifithname.ForeColor = System.Drawing.Color.White;
            this.wifithname.Location = new System.Drawing.Point(181, 98);
            this.wifithname.MaxLength = 12;
            this.wifithname.Name = "wifithname";
            this.wifithname.Size = new System.Drawing.Size(264, 13);
            this.wifithname.TabIndex = 30;
            this.wifithname.Click += new System.EventHandler(this.settings_Click);
            this.wifithname.TextChanged += new System.EventHandler(this.wifithname_TextChanged);
            this.wifithname.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.wifithname_KeyPress);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Franklin Gothic Medium", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(371, 120);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(81, 16);
            this.label3.TabIndex = 31;
            this.label3.Text = "(max 12 char.)";
            this.label3.Click += new System.EventHandler(this.settings_Click);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(593, 69);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(146, 17);
            this.label4.TabIndex = 33;
            this.label4.Text = "Select temperature scale";
            this.label4.Click += new System.EventHandler(this.settings_Click);
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(194, 215);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(111, 17);
            this.label5.TabIndex = 42;
            this.label5.Text = "Select sample rate";
            this.label5.Click += new System.EventHandler(this.settings_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(194, 243);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(312, 17);
            this.label6.TabIndex = 44;
            this.label6.Text = "NOTE: This will set how often the sensor takes readings";
            this.label6.Click += new System.EventHandler(this.settings_Click);
            // 
            // fftimer
            // 
            this.fftimer.Interval = 1500;
            this.fftimer.Tick += new System.EventHandler(this.fftimer_Tick);
            // 
            // droptimer
            // 
            this.droptimer.Interval = 1200;
            this.droptimer.Tick += new System.EventHandler(this.droptimer_Tick);
            // 
            // selectedtemp
            // 
            this.selectedtemp.AutoSize = true;
            this.selectedtemp.BackColor = System.Drawing.Color.Transparent;
            this.selectedtemp.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.selectedtemp.ForeColor = System.Drawing.Color.White;
            this.selectedtemp.Location = new System.Drawing.Point(542, 138);
            this.selectedtemp.Name = "selectedtemp";
            this.selectedtemp.Size = new System.Drawing.Size(24, 17);
            this.selectedtemp.TabIndex = 59;
            this.selectedtemp.Text = "°C";
            // 
            // sampleListPanel
            // 
            this.sampleListPanel.AutoScroll = true;
            this.sampleListPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
            this.sampleListPanel.Location = new System.Drawing.Point(651, 233);
            this.sampleListPanel.Name = "sampleListPanel";
            this.sampleListPanel.Size = new System.Drawing.Size(114, 237);
            this.sampleListPanel.TabIndex = 68;
            // 
            // sampleunit
            // 
            this.sampleunit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
            this.sampleunit.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.sampleunit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.sampleunit.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sampleunit.ForeColor = System.Drawing.Color.White;
            this.sampleunit.Location = new System.Drawing.Point(656, 215);
            this.sampleunit.Name = "sampleunit";
            this.sampleunit.ReadOnly = true;
            this.sampleunit.Size = new System.Drawing.Size(87, 15);
            this.sampleunit.TabIndex = 55;
            this.sampleunit.Click += new System.EventHandler(this.timelistbox_Click);
            // 
            // accListPanel
            // 
            this.accListPanel.AutoScroll = true;
            this.accListPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
            this.accListPanel.Location = new System.Drawing.Point(650, 131);
            this.accListPanel.Name = "accListPanel";
            this.accListPanel.Size = new System.Drawing.Size(116, 226);
            this.accListPanel.TabIndex = 73;
            // 
            // accunit
            // 
            this.accunit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
            this.accunit.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.accunit.Cursor = System.Windows.Forms.Cursors.Hand;
            this.accunit.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.accunit.ForeColor = System.Drawing.Color.White;
            this.accunit.Location = new System.Drawing.Point(655, 361);
            this.accunit.Name = "accunit";
            this.accunit.ReadOnly = true;
            this.accunit.Size = new System.Drawing.Size(87, 15);
            this.accunit.TabIndex = 70;
            this.accunit.Click += new System.EventHandler(this.acclistbox_Click);
            this.accunit.TextChanged += new System.EventHandler(this.accunit_TextChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(137)))), ((int)(((byte)(17)))));
            this.label8.Location = new System.Drawing.Point(171, 67);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(26, 21);
            this.label8.TabIndex = 80;
            this.label8.Text = "1)";
            // 
            // pictureBox5
            // 
            this.pictureBox5.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox5.InitialImage = global::WiFi_TH.Properties.Resources.vertdivide;
            this.pictureBox5.Location = new System.Drawing.Point(480, 29);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(2, 129);
            this.pictureBox5.TabIndex = 81;
            this.pictureBox5.TabStop = false;
            // 
            // pictureBox1
            // 
            this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
            this.pictureBox1.Location = new System.Drawing.Point(176, 92);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(276, 25);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox1.TabIndex = 29;
            this.pictureBox1.TabStop = false;
            // 
            // pictureBox7
            // 
            this.pictureBox7.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox7.Image = global::WiFi_TH.Properties.Resources.sensorname;
            this.pictureBox7.Location = new System.Drawing.Point(61, 67);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(126, 88);
            this.pictureBox7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox7.TabIndex = 79;
            this.pictureBox7.TabStop = false;
            this.pictureBox7.Click += new System.EventHandler(this.settings_Click);
            // 
            // accListBox
            // 
            this.accListBox.BackColor = System.Drawing.Color.Transparent;
            this.accListBox.Image = global::WiFi_TH.Properties.Resources.dropDown;
            this.accListBox.Location = new System.Drawing.Point(651, 360);
            this.accListBox.Name = "accListBox";
            this.accListBox.Size = new System.Drawing.Size(115, 19);
            this.accListBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.accListBox.TabIndex = 71;
            this.accListBox.TabStop = false;
            this.accListBox.Click += new System.EventHandler(this.acclistbox_Click);
            this.accListBox.MouseEnter += new System.EventHandler(this.acclistbox_MouseEnter);
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
            this.pictureBox4.Location = new System.Drawing.Point(61, 317);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(678, 2);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox4.TabIndex = 69;
            this.pictureBox4.TabStop = false;
            this.pictureBox4.Click += new System.EventHandler(this.settings_Click);
            // 
            // batlevel
            // 
            this.batlevel.BackColor = System.Drawing.Color.Transparent;
            this.batlevel.Image = global::WiFi_TH.Properties.Resources.batteryfull;
            this.batlevel.Location = new System.Drawing.Point(73, 338);
            this.batlevel.Name = "batlevel";
            this.batlevel.Size = new System.Drawing.Size(58, 98);
            this.batlevel.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.batlevel.TabIndex = 64;
            this.batlevel.TabStop = false;
            this.batlevel.Click += new System.EventHandler(this.settings_Click);
            // 
            // pictureBox6
            // 
            this.pictureBox6.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox6.Image")));
            this.pictureBox6.Location = new System.Drawing.Point(61, 169);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(678, 2);
            this.pictureBox6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox6.TabIndex = 56;
            this.pictureBox6.TabStop = false;
            this.pictureBox6.Click += new System.EventHandler(this.settings_Click);
            // 
            // tempf_off
            // 
            this.tempf_off.BackColor = System.Drawing.Color.Transparent;
            this.tempf_off.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tempf_off.Image = global::WiFi_TH.Properties.Resources.temp2off;
            this.tempf_off.Location = new System.Drawing.Point(670, 98);
            this.tempf_off.Name = "tempf_off";
            this.tempf_off.Size = new System.Drawing.Size(37, 37);
            this.tempf_off.TabIndex = 38;
            this.tempf_off.TabStop = false;
            this.tempf_off.Click += new System.EventHandler(this.tempf_off_Click);
            // 
            // tempc_off
            // 
            this.tempc_off.BackColor = System.Drawing.Color.Transparent;
            this.tempc_off.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tempc_off.Image = global::WiFi_TH.Properties.Resources.temp1off;
            this.tempc_off.Location = new System.Drawing.Point(623, 98);
            this.tempc_off.Name = "tempc_off";
            this.tempc_off.Size = new System.Drawing.Size(37, 37);
            this.tempc_off.TabIndex = 37;
            this.tempc_off.TabStop = false;
            this.tempc_off.Visible = false;
            this.tempc_off.Click += new System.EventHandler(this.tempc_off_Click);
            // 
            // tempf_on
            // 
            this.tempf_on.BackColor = System.Drawing.Color.Transparent;
            this.tempf_on.Image = global::WiFi_TH.Properties.Resources.temp2on;
            this.tempf_on.Location = new System.Drawing.Point(670, 98);
            this.tempf_on.Name = "tempf_on";
            this.tempf_on.Size = new System.Drawing.Size(37, 37);
            this.tempf_on.TabIndex = 36;
            this.tempf_on.TabStop = false;
            // 
            // tempc_on
            // 
            this.tempc_on.BackColor = System.Drawing.Color.Transparent;
            this.tempc_on.Image = global::WiFi_TH.Properties.Resources.temp1on;
            this.tempc_on.Location = new System.Drawing.Point(623, 98);
            this.tempc_on.Name = "tempc_on";
            this.tempc_on.Size = new System.Drawing.Size(37, 37);
            this.tempc_on.TabIndex = 35;
            this.tempc_on.TabStop = false;
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
            this.pictureBox3.Location = new System.Drawing.Point(61, 191);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(80, 89);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox3.TabIndex = 34;
            this.pictureBox3.TabStop = false;
            this.pictureBox3.Click += new System.EventHandler(this.settings_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(496, 58);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(40, 97);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 32;
            this.pictureBox2.TabStop = false;
            this.pictureBox2.Click += new System.EventHandler(this.settings_Click);
            // 
            // timelistbox
            // 
            this.timelistbox.BackColor = System.Drawing.Color.Transparent;
            this.timelistbox.Image = global::WiFi_TH.Properties.Resources.dropDown;
            this.timelistbox.Location = new System.Drawing.Point(652, 214);
            this.timelistbox.Name = "timelistbox";
            this.timelistbox.Size = new System.Drawing.Size(115, 19);
            this.timelistbox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.timelistbox.TabIndex = 58;
            this.timelistbox.TabStop = false;
            this.timelistbox.Click += new System.EventHandler(this.timelistbox_Click);
            this.timelistbox.MouseEnter += new System.EventHandler(this.timelistbox_MouseEnter);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(137)))), ((int)(((byte)(17)))));
            this.label9.Location = new System.Drawing.Point(569, 66);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(26, 21);
            this.label9.TabIndex = 82;
            this.label9.Text = "2)";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.BackColor = System.Drawing.Color.Transparent;
            this.label10.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label10.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(137)))), ((int)(((byte)(17)))));
            this.label10.Location = new System.Drawing.Point(171, 212);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(26, 21);
            this.label10.TabIndex = 83;
            this.label10.Text = "3)";
            // 
            // label12
            // 
            this.label12.AutoSize = true;
            this.label12.BackColor = System.Drawing.Color.Transparent;
            this.label12.Font = new System.Drawing.Font("Franklin Gothic Medium", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label12.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(137)))), ((int)(((byte)(17)))));
            this.label12.Location = new System.Drawing.Point(171, 352);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(26, 21);
            this.label12.TabIndex = 85;
            this.label12.Text = "4)";
            // 
            // label13
            // 
            this.label13.AutoSize = true;
            this.label13.BackColor = System.Drawing.Color.Transparent;
            this.label13.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label13.ForeColor = System.Drawing.Color.White;
            this.label13.Location = new System.Drawing.Point(194, 355);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(360, 34);
            this.label13.TabIndex = 84;
            this.label13.Text = "Select how often the sensor will communicate with the PC, each\r\ncommunication reduc" +
    "es battery life";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.BackColor = System.Drawing.Color.Transparent;
            this.label7.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label7.ForeColor = System.Drawing.Color.White;
            this.label7.Location = new System.Drawing.Point(62, 444);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(70, 17);
            this.label7.TabIndex = 86;
            this.label7.Text = "Battery Life";
            // 
            // canceloff
            // 
            this.canceloff.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
            this.canceloff.BackColor = System.Drawing.Color.Transparent;
            this.canceloff.BackgroundImage = global::WiFi_TH.Properties.Resources.new_cancel;
            this.canceloff.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.canceloff.Controls.Add(this.cancelbutlab);
            this.canceloff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.canceloff.Location = new System.Drawing.Point(509, 443);
            this.canceloff.Name = "canceloff";
            this.canceloff.Size = new System.Drawing.Size(91, 29);
            this.canceloff.TabIndex = 87;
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
            // backoff
            // 
            this.backoff.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
            this.backoff.BackColor = System.Drawing.Color.Transparent;
            this.backoff.BackgroundImage = global::WiFi_TH.Properties.Resources.new_back;
            this.backoff.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.backoff.Controls.Add(this.backbutlab);
            this.backoff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.backoff.Location = new System.Drawing.Point(601, 443);
            this.backoff.Name = "backoff";
            this.backoff.Size = new System.Drawing.Size(90, 29);
            this.backoff.TabIndex = 88;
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
            // nextoff
            // 
            this.nextoff.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right))));
            this.nextoff.BackColor = System.Drawing.Color.Transparent;
            this.nextoff.BackgroundImage = global::WiFi_TH.Properties.Resources.new_next;
            this.nextoff.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.nextoff.Controls.Add(this.nextbutlab);
            this.nextoff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.nextoff.Location = new System.Drawing.Point(692, 443);
            this.nextoff.Name = "nextoff";
            this.nextoff.Size = new System.Drawing.Size(91, 29);
            this.nextoff.TabIndex = 88;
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
            // sampleListScroll
            // 
            this.sampleListScroll.ChannelColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
            this.sampleListScroll.DownArrowImage = ((System.Drawing.Image)(resources.GetObject("sampleListScroll.DownArrowImage")));
            this.sampleListScroll.LargeChange = 10;
            this.sampleListScroll.Location = new System.Drawing.Point(748, 234);
            this.sampleListScroll.Maximum = 100;
            this.sampleListScroll.Minimum = 0;
            this.sampleListScroll.MinimumSize = new System.Drawing.Size(19, 92);
            this.sampleListScroll.Name = "sampleListScroll";
            this.sampleListScroll.Size = new System.Drawing.Size(19, 234);
            this.sampleListScroll.SmallChange = 1;
            this.sampleListScroll.TabIndex = 89;
            this.sampleListScroll.ThumbBottomImage = ((System.Drawing.Image)(resources.GetObject("sampleListScroll.ThumbBottomImage")));
            this.sampleListScroll.ThumbBottomSpanImage = ((System.Drawing.Image)(resources.GetObject("sampleListScroll.ThumbBottomSpanImage")));
            this.sampleListScroll.ThumbMiddleImage = ((System.Drawing.Image)(resources.GetObject("sampleListScroll.ThumbMiddleImage")));
            this.sampleListScroll.ThumbTopImage = ((System.Drawing.Image)(resources.GetObject("sampleListScroll.ThumbTopImage")));
            this.sampleListScroll.ThumbTopSpanImage = ((System.Drawing.Image)(resources.GetObject("sampleListScroll.ThumbTopSpanImage")));
            this.sampleListScroll.UpArrowImage = ((System.Drawing.Image)(resources.GetObject("sampleListScroll.UpArrowImage")));
            this.sampleListScroll.Value = 0;
            this.sampleListScroll.Visible = false;
            this.sampleListScroll.Scroll += new System.EventHandler(this.sampleListScroll_Scroll);
            // 
            // settings
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(800, 489);
            this.ControlBox = false;
            this.Controls.Add(this.sampleListScroll);
            this.Controls.Add(this.sampleListPanel);
            this.Controls.Add(this.nextoff);
            this.Controls.Add(this.backoff);
            this.Controls.Add(this.canceloff);
            this.Controls.Add(this.sampleunit);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.timelistbox);
            this.Controls.Add(this.label12);
            this.Controls.Add(this.label13);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.pictureBox5);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.wifithname);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.pictureBox7);
            this.Controls.Add(this.accunit);
            this.Controls.Add(this.accListBox);
            this.Controls.Add(this.pictureBox4);
            this.Controls.Add(this.batlevel);
            this.Controls.Add(this.selectedtemp);
            this.Controls.Add(this.pictureBox6);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.tempf_off);
            this.Controls.Add(this.tempc_off);
            this.Controls.Add(this.tempf_on);
            this.Controls.Add(this.tempc_on);
            this.Controls.Add(this.pictureBox3);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.pictureBox2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.accListPanel);
            this.DoubleBuffered = true;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "settings";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "settings";
            this.Load += new System.EventHandler(this.startpage_Load);
            this.Shown += new System.EventHandler(this.settings_Shown);
            this.Click += new System.EventHandler(this.settings_Click);
            this.MouseEnter += new System.EventHandler(this.settings_MouseEnter);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.accListBox)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.batlevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempf_off)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempc_off)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempf_on)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempc_on)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.timelistbox)).EndInit();
            this.canceloff.ResumeLayout(false);
            this.backoff.ResumeLayout(false);
            this.nextoff.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.PictureBox pictureBox1;
        private System.Windows.Forms.TextBox wifithname;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox tempc_on;
        private System.Windows.Forms.PictureBox tempf_on;
        private System.Windows.Forms.PictureBox tempf_off;
        private System.Windows.Forms.PictureBox tempc_off;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Timer fftimer;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.PictureBox timelistbox;
        private System.Windows.Forms.Timer droptimer;
        private System.Windows.Forms.Label selectedtemp;
        private System.Windows.Forms.PictureBox batlevel;
        private System.Windows.Forms.Panel sampleListPanel;
        private System.Windows.Forms.TextBox sampleunit;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.TextBox accunit;
        private System.Windows.Forms.Panel accListPanel;
        private System.Windows.Forms.PictureBox accListBox;
        private System.Windows.Forms.PictureBox pictureBox7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Panel canceloff;
        private System.Windows.Forms.Label cancelbutlab;
        private System.Windows.Forms.Panel backoff;
        private System.Windows.Forms.Label backbutlab;
        private System.Windows.Forms.Panel nextoff;
        private System.Windows.Forms.Label nextbutlab;
        private CustomControls.CustomScrollbar sampleListScroll; 
    }
}
