namespace WiFi_TH
{
  partial class sensorset_tc
  {
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose( bool disposing )
    {
      if( disposing && ( components != null ) )
        components.Dispose();

      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(sensorset_tc));
      this.label1 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.lowalarmval = new System.Windows.Forms.TextBox();
      this.label2 = new System.Windows.Forms.Label();
      this.highalarmval = new System.Windows.Forms.TextBox();
      this.label9 = new System.Windows.Forms.Label();
      this.label10 = new System.Windows.Forms.Label();
      this.label13 = new System.Windows.Forms.Label();
      this.label14 = new System.Windows.Forms.Label();
      this.label15 = new System.Windows.Forms.Label();
      this.label16 = new System.Windows.Forms.Label();
      this.label17 = new System.Windows.Forms.Label();
      this.fftimer = new System.Windows.Forms.Timer(this.components);
      this.hold = new System.Windows.Forms.CheckBox();
      this.holddis = new System.Windows.Forms.CheckBox();
      this.highAlarmDropDown = new System.Windows.Forms.PictureBox();
      this.lowAlarmDropDown = new System.Windows.Forms.PictureBox();
      this.holdoff = new System.Windows.Forms.PictureBox();
      this.holdon = new System.Windows.Forms.PictureBox();
      this.lowalarmoff = new System.Windows.Forms.PictureBox();
      this.lowalarmon = new System.Windows.Forms.PictureBox();
      this.pictureBox2 = new System.Windows.Forms.PictureBox();
      this.pictureBox1 = new System.Windows.Forms.PictureBox();
      this.probetype = new System.Windows.Forms.TextBox();
      this.probetypeDropDown = new System.Windows.Forms.PictureBox();
      this.pictureBox3 = new System.Windows.Forms.PictureBox();
      this.probeTypePanel = new System.Windows.Forms.Panel();
      this.probetype_dis = new System.Windows.Forms.Label();
      this.probetype_2 = new System.Windows.Forms.Label();
      this.probetype_0 = new System.Windows.Forms.Label();
      this.probetype_4 = new System.Windows.Forms.Label();
      this.probetype_3 = new System.Windows.Forms.Label();
      this.probetype_1 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.highalarmon = new System.Windows.Forms.PictureBox();
      this.highalarmoff = new System.Windows.Forms.PictureBox();
      this.label12 = new System.Windows.Forms.Label();
      this.label11 = new System.Windows.Forms.Label();
      this.pictureBox4 = new System.Windows.Forms.PictureBox();
      this.pictureBox5 = new System.Windows.Forms.PictureBox();
      this.label3 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.label7 = new System.Windows.Forms.Label();
      this.label8 = new System.Windows.Forms.Label();
      this.label18 = new System.Windows.Forms.Label();
      this.label19 = new System.Windows.Forms.Label();
      this.auditoff = new System.Windows.Forms.PictureBox();
      this.auditon = new System.Windows.Forms.PictureBox();
      this.label20 = new System.Windows.Forms.Label();
      this.delayPanel = new System.Windows.Forms.Panel();
      this.delayLbl_0 = new System.Windows.Forms.Label();
      this.delayLbl_43200 = new System.Windows.Forms.Label();
      this.delayLbl_21600 = new System.Windows.Forms.Label();
      this.delayLbl_3600 = new System.Windows.Forms.Label();
      this.delayLbl_30 = new System.Windows.Forms.Label();
      this.delayLbl_1800 = new System.Windows.Forms.Label();
      this.delayLbl_300 = new System.Windows.Forms.Label();
      this.delayLbl_60 = new System.Windows.Forms.Label();
      this.delayLbl_10 = new System.Windows.Forms.Label();
      this.delayDropDown = new System.Windows.Forms.PictureBox();
      this.delaytext = new System.Windows.Forms.TextBox();
      this.label21 = new System.Windows.Forms.Label();
      this.auditdis = new System.Windows.Forms.CheckBox();
      this.audit = new System.Windows.Forms.CheckBox();
      this.tempunit1 = new System.Windows.Forms.Label();
      this.tempunit2 = new System.Windows.Forms.Label();
      this.label22 = new System.Windows.Forms.Label();
      this.alarmlimittext = new System.Windows.Forms.Label();
      this.chnumber = new System.Windows.Forms.PictureBox();
      this.chline = new System.Windows.Forms.PictureBox();
      this.chlabel = new System.Windows.Forms.Label();
      this.chnamelab = new System.Windows.Forms.Label();
      this.chname = new System.Windows.Forms.TextBox();
      this.chnamebg = new System.Windows.Forms.PictureBox();
      this.probeTypeScrollBar = new CustomControls.CustomScrollbarSmallThumb();
      this.tp_probeTypePanel = new System.Windows.Forms.Panel();
      this.nextoff = new System.Windows.Forms.Panel();
      this.nextbutlab = new System.Windows.Forms.Label();
      this.backoff = new System.Windows.Forms.Panel();
      this.backbutlab = new System.Windows.Forms.Label();
      this.canceloff = new System.Windows.Forms.Panel();
      this.cancelbutlab = new System.Windows.Forms.Label();
      ((System.ComponentModel.ISupportInitialize)(this.highAlarmDropDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lowAlarmDropDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.holdoff)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.holdon)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lowalarmoff)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.lowalarmon)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.probetypeDropDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
      this.probeTypePanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.highalarmon)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.highalarmoff)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.auditoff)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.auditon)).BeginInit();
      this.delayPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.delayDropDown)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chnumber)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chline)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.chnamebg)).BeginInit();
      this.nextoff.SuspendLayout();
      this.backoff.SuspendLayout();
      this.canceloff.SuspendLayout();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.BackColor = System.Drawing.Color.Transparent;
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(137)))), ((int)(((byte)(17)))));
      this.label1.Location = new System.Drawing.Point(62, 52);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(235, 24);
      this.label1.TabIndex = 33;
      this.label1.Text = "TEMPERATURE ALARMS";
      this.label1.Click += new System.EventHandler(this.sensorset_Click);
      // 
      // label5
      // 
      this.label5.AutoSize = true;
      this.label5.BackColor = System.Drawing.Color.Transparent;
      this.label5.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label5.ForeColor = System.Drawing.Color.White;
      this.label5.Location = new System.Drawing.Point(108, 219);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(156, 17);
      this.label5.TabIndex = 43;
      this.label5.Text = "Select high and low alarms";
      this.label5.Click += new System.EventHandler(this.sensorset_Click);
      // 
      // lowalarmval
      // 
      this.lowalarmval.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
      this.lowalarmval.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.lowalarmval.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lowalarmval.ForeColor = System.Drawing.Color.White;
      this.lowalarmval.Location = new System.Drawing.Point(405, 175);
      this.lowalarmval.MaxLength = 6;
      this.lowalarmval.Name = "lowalarmval";
      this.lowalarmval.Size = new System.Drawing.Size(80, 15);
      this.lowalarmval.TabIndex = 58;
      this.lowalarmval.Text = "0.0";
      this.lowalarmval.TextChanged += new System.EventHandler(this.lowalarmval_TextChanged);
      this.lowalarmval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
      this.lowalarmval.Leave += new System.EventHandler(this.lowalarmval_Leave);
      // 
      // label2
      // 
      this.label2.AutoSize = true;
      this.label2.BackColor = System.Drawing.Color.Transparent;
      this.label2.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label2.ForeColor = System.Drawing.Color.White;
      this.label2.Location = new System.Drawing.Point(398, 153);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(66, 17);
      this.label2.TabIndex = 54;
      this.label2.Text = "Low Alarm";
      // 
      // highalarmval
      // 
      this.highalarmval.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
      this.highalarmval.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.highalarmval.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.highalarmval.ForeColor = System.Drawing.Color.White;
      this.highalarmval.Location = new System.Drawing.Point(627, 176);
      this.highalarmval.MaxLength = 6;
      this.highalarmval.Name = "highalarmval";
      this.highalarmval.Size = new System.Drawing.Size(80, 15);
      this.highalarmval.TabIndex = 58;
      this.highalarmval.Text = "20.0";
      this.highalarmval.TextChanged += new System.EventHandler(this.highalarmval_TextChanged);
      this.highalarmval.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBox_KeyPress);
      this.highalarmval.Leave += new System.EventHandler(this.highalarmval_Leave);
      // 
      // label9
      // 
      this.label9.AutoSize = true;
      this.label9.BackColor = System.Drawing.Color.Transparent;
      this.label9.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label9.ForeColor = System.Drawing.Color.White;
      this.label9.Location = new System.Drawing.Point(469, 138);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(17, 12);
      this.label9.TabIndex = 61;
      this.label9.Text = "On";
      this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // label10
      // 
      this.label10.AutoSize = true;
      this.label10.BackColor = System.Drawing.Color.Transparent;
      this.label10.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label10.ForeColor = System.Drawing.Color.White;
      this.label10.Location = new System.Drawing.Point(494, 138);
      this.label10.Name = "label10";
      this.label10.Size = new System.Drawing.Size(18, 12);
      this.label10.TabIndex = 62;
      this.label10.Text = "Off";
      this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // label13
      // 
      this.label13.AutoSize = true;
      this.label13.BackColor = System.Drawing.Color.Transparent;
      this.label13.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label13.ForeColor = System.Drawing.Color.White;
      this.label13.Location = new System.Drawing.Point(62, 314);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(384, 17);
      this.label13.TabIndex = 67;
      this.label13.Text = "The alarm icon will appear on the sensor when the alarm is triggered";
      this.label13.Click += new System.EventHandler(this.sensorset_Click);
      // 
      // label14
      // 
      this.label14.AutoSize = true;
      this.label14.BackColor = System.Drawing.Color.Transparent;
      this.label14.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label14.ForeColor = System.Drawing.Color.White;
      this.label14.Location = new System.Drawing.Point(711, 332);
      this.label14.Name = "label14";
      this.label14.Size = new System.Drawing.Size(18, 12);
      this.label14.TabIndex = 72;
      this.label14.Text = "Off";
      this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // label15
      // 
      this.label15.AutoSize = true;
      this.label15.BackColor = System.Drawing.Color.Transparent;
      this.label15.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label15.ForeColor = System.Drawing.Color.White;
      this.label15.Location = new System.Drawing.Point(671, 332);
      this.label15.Name = "label15";
      this.label15.Size = new System.Drawing.Size(17, 12);
      this.label15.TabIndex = 71;
      this.label15.Text = "On";
      this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // label16
      // 
      this.label16.AutoSize = true;
      this.label16.BackColor = System.Drawing.Color.Transparent;
      this.label16.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label16.ForeColor = System.Drawing.Color.White;
      this.label16.Location = new System.Drawing.Point(597, 348);
      this.label16.Name = "label16";
      this.label16.Size = new System.Drawing.Size(69, 17);
      this.label16.TabIndex = 68;
      this.label16.Text = "Alarm Hold";
      // 
      // label17
      // 
      this.label17.BackColor = System.Drawing.Color.Transparent;
      this.label17.Font = new System.Drawing.Font("Franklin Gothic Medium", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label17.ForeColor = System.Drawing.Color.White;
      this.label17.Location = new System.Drawing.Point(54, 335);
      this.label17.Name = "label17";
      this.label17.Size = new System.Drawing.Size(395, 40);
      this.label17.TabIndex = 73;
      this.label17.Text = "NOTE: If the hold option is selected the alarm icon will remain on the sensor scr" +
          "een until alarm history is cleared manually or via software";
      this.label17.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      this.label17.Click += new System.EventHandler(this.sensorset_Click);
      // 
      // fftimer
      // 
      this.fftimer.Tick += new System.EventHandler(this.fftimer_Tick);
      // 
      // hold
      // 
      this.hold.AutoSize = true;
      this.hold.Location = new System.Drawing.Point(523, 347);
      this.hold.Name = "hold";
      this.hold.Size = new System.Drawing.Size(15, 14);
      this.hold.TabIndex = 74;
      this.hold.UseVisualStyleBackColor = true;
      this.hold.Visible = false;
      // 
      // holddis
      // 
      this.holddis.AutoSize = true;
      this.holddis.Location = new System.Drawing.Point(555, 347);
      this.holddis.Name = "holddis";
      this.holddis.Size = new System.Drawing.Size(15, 14);
      this.holddis.TabIndex = 75;
      this.holddis.UseVisualStyleBackColor = true;
      this.holddis.Visible = false;
      // 
      // highAlarmDropDown
      // 
      this.highAlarmDropDown.BackColor = System.Drawing.Color.Transparent;
      this.highAlarmDropDown.Image = ((System.Drawing.Image)(resources.GetObject("highAlarmDropDown.Image")));
      this.highAlarmDropDown.Location = new System.Drawing.Point(623, 175);
      this.highAlarmDropDown.Name = "highAlarmDropDown";
      this.highAlarmDropDown.Size = new System.Drawing.Size(110, 22);
      this.highAlarmDropDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.highAlarmDropDown.TabIndex = 77;
      this.highAlarmDropDown.TabStop = false;
      // 
      // lowAlarmDropDown
      // 
      this.lowAlarmDropDown.BackColor = System.Drawing.Color.Transparent;
      this.lowAlarmDropDown.Image = ((System.Drawing.Image)(resources.GetObject("lowAlarmDropDown.Image")));
      this.lowAlarmDropDown.Location = new System.Drawing.Point(401, 174);
      this.lowAlarmDropDown.Name = "lowAlarmDropDown";
      this.lowAlarmDropDown.Size = new System.Drawing.Size(110, 22);
      this.lowAlarmDropDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.lowAlarmDropDown.TabIndex = 76;
      this.lowAlarmDropDown.TabStop = false;
      // 
      // holdoff
      // 
      this.holdoff.BackColor = System.Drawing.Color.Transparent;
      this.holdoff.Cursor = System.Windows.Forms.Cursors.Hand;
      this.holdoff.Image = global::WiFi_TH.Properties.Resources.checkoff;
      this.holdoff.Location = new System.Drawing.Point(710, 347);
      this.holdoff.Name = "holdoff";
      this.holdoff.Size = new System.Drawing.Size(18, 18);
      this.holdoff.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.holdoff.TabIndex = 70;
      this.holdoff.TabStop = false;
      this.holdoff.Click += new System.EventHandler(this.holdoff_Click);
      // 
      // holdon
      // 
      this.holdon.BackColor = System.Drawing.Color.Transparent;
      this.holdon.Cursor = System.Windows.Forms.Cursors.Hand;
      this.holdon.Image = global::WiFi_TH.Properties.Resources.checkon;
      this.holdon.Location = new System.Drawing.Point(671, 347);
      this.holdon.Name = "holdon";
      this.holdon.Size = new System.Drawing.Size(18, 18);
      this.holdon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.holdon.TabIndex = 69;
      this.holdon.TabStop = false;
      this.holdon.Click += new System.EventHandler(this.holdon_Click);
      // 
      // lowalarmoff
      // 
      this.lowalarmoff.BackColor = System.Drawing.Color.Transparent;
      this.lowalarmoff.Cursor = System.Windows.Forms.Cursors.Hand;
      this.lowalarmoff.Image = global::WiFi_TH.Properties.Resources.checkoff;
      this.lowalarmoff.Location = new System.Drawing.Point(493, 153);
      this.lowalarmoff.Name = "lowalarmoff";
      this.lowalarmoff.Size = new System.Drawing.Size(18, 18);
      this.lowalarmoff.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.lowalarmoff.TabIndex = 60;
      this.lowalarmoff.TabStop = false;
      this.lowalarmoff.Click += new System.EventHandler(this.lowalarmoff_Click);
      // 
      // lowalarmon
      // 
      this.lowalarmon.BackColor = System.Drawing.Color.Transparent;
      this.lowalarmon.Cursor = System.Windows.Forms.Cursors.Hand;
      this.lowalarmon.Image = global::WiFi_TH.Properties.Resources.checkon;
      this.lowalarmon.Location = new System.Drawing.Point(469, 153);
      this.lowalarmon.Name = "lowalarmon";
      this.lowalarmon.Size = new System.Drawing.Size(18, 18);
      this.lowalarmon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.lowalarmon.TabIndex = 59;
      this.lowalarmon.TabStop = false;
      this.lowalarmon.Click += new System.EventHandler(this.lowalarmon_Click);
      // 
      // pictureBox2
      // 
      this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
      this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
      this.pictureBox2.Location = new System.Drawing.Point(141, 84);
      this.pictureBox2.Name = "pictureBox2";
      this.pictureBox2.Size = new System.Drawing.Size(98, 130);
      this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pictureBox2.TabIndex = 35;
      this.pictureBox2.TabStop = false;
      this.pictureBox2.Click += new System.EventHandler(this.sensorset_Click);
      // 
      // pictureBox1
      // 
      this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
      this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
      this.pictureBox1.Location = new System.Drawing.Point(61, 241);
      this.pictureBox1.Name = "pictureBox1";
      this.pictureBox1.Size = new System.Drawing.Size(678, 2);
      this.pictureBox1.TabIndex = 34;
      this.pictureBox1.TabStop = false;
      // 
      // probetype
      // 
      this.probetype.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
      this.probetype.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.probetype.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.probetype.ForeColor = System.Drawing.Color.White;
      this.probetype.Location = new System.Drawing.Point(530, 61);
      this.probetype.MaxLength = 2;
      this.probetype.Name = "probetype";
      this.probetype.ReadOnly = true;
      this.probetype.Size = new System.Drawing.Size(55, 15);
      this.probetype.TabIndex = 77;
      this.probetype.Text = "K";
      // 
      // probetypeDropDown
      // 
      this.probetypeDropDown.BackColor = System.Drawing.Color.Transparent;
      this.probetypeDropDown.Image = global::WiFi_TH.Properties.Resources.dropDownShort1;
      this.probetypeDropDown.Location = new System.Drawing.Point(526, 60);
      this.probetypeDropDown.Name = "probetypeDropDown";
      this.probetypeDropDown.Size = new System.Drawing.Size(85, 19);
      this.probetypeDropDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.probetypeDropDown.TabIndex = 78;
      this.probetypeDropDown.TabStop = false;
      this.probetypeDropDown.Click += new System.EventHandler(this.probetypeDropDown_Click);
      // 
      // pictureBox3
      // 
      this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
      this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
      this.pictureBox3.Location = new System.Drawing.Point(61, 306);
      this.pictureBox3.Name = "pictureBox3";
      this.pictureBox3.Size = new System.Drawing.Size(678, 2);
      this.pictureBox3.TabIndex = 74;
      this.pictureBox3.TabStop = false;
      // 
      // probeTypePanel
      // 
      this.probeTypePanel.AutoScroll = true;
      this.probeTypePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
      this.probeTypePanel.Controls.Add(this.probetype_dis);
      this.probeTypePanel.Controls.Add(this.probetype_2);
      this.probeTypePanel.Controls.Add(this.probetype_0);
      this.probeTypePanel.Controls.Add(this.probetype_4);
      this.probeTypePanel.Controls.Add(this.probetype_3);
      this.probeTypePanel.Controls.Add(this.probetype_1);
      this.probeTypePanel.Location = new System.Drawing.Point(526, 80);
      this.probeTypePanel.Name = "probeTypePanel";
      this.probeTypePanel.Size = new System.Drawing.Size(67, 108);
      this.probeTypePanel.TabIndex = 83;
      this.probeTypePanel.Visible = false;
      // 
      // probetype_dis
      // 
      this.probetype_dis.Cursor = System.Windows.Forms.Cursors.Hand;
      this.probetype_dis.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
      this.probetype_dis.ForeColor = System.Drawing.Color.White;
      this.probetype_dis.Location = new System.Drawing.Point(3, 86);
      this.probetype_dis.Name = "probetype_dis";
      this.probetype_dis.Size = new System.Drawing.Size(58, 17);
      this.probetype_dis.TabIndex = 5;
      this.probetype_dis.Text = "Disabled";
      this.probetype_dis.Visible = false;
      this.probetype_dis.Click += new System.EventHandler(this.probeTypeItem_Click);
      // 
      // probetype_2
      // 
      this.probetype_2.Cursor = System.Windows.Forms.Cursors.Hand;
      this.probetype_2.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
      this.probetype_2.ForeColor = System.Drawing.Color.White;
      this.probetype_2.Location = new System.Drawing.Point(3, 23);
      this.probetype_2.Name = "probetype_2";
      this.probetype_2.Size = new System.Drawing.Size(58, 17);
      this.probetype_2.TabIndex = 4;
      this.probetype_2.Text = "J";
      this.probetype_2.Click += new System.EventHandler(this.probeTypeItem_Click);
      // 
      // probetype_0
      // 
      this.probetype_0.Cursor = System.Windows.Forms.Cursors.Hand;
      this.probetype_0.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
      this.probetype_0.ForeColor = System.Drawing.Color.White;
      this.probetype_0.Location = new System.Drawing.Point(2, 85);
      this.probetype_0.Name = "probetype_0";
      this.probetype_0.Size = new System.Drawing.Size(1, 1);
      this.probetype_0.TabIndex = 3;
      this.probetype_0.Text = "Unknown";
      this.probetype_0.Visible = false;
      this.probetype_0.Click += new System.EventHandler(this.probeTypeItem_Click);
      // 
      // probetype_4
      // 
      this.probetype_4.Cursor = System.Windows.Forms.Cursors.Hand;
      this.probetype_4.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
      this.probetype_4.ForeColor = System.Drawing.Color.White;
      this.probetype_4.Location = new System.Drawing.Point(3, 65);
      this.probetype_4.Name = "probetype_4";
      this.probetype_4.Size = new System.Drawing.Size(58, 17);
      this.probetype_4.TabIndex = 2;
      this.probetype_4.Text = "T";
      this.probetype_4.Click += new System.EventHandler(this.probeTypeItem_Click);
      // 
      // probetype_3
      // 
      this.probetype_3.Cursor = System.Windows.Forms.Cursors.Hand;
      this.probetype_3.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
      this.probetype_3.ForeColor = System.Drawing.Color.White;
      this.probetype_3.Location = new System.Drawing.Point(3, 45);
      this.probetype_3.Name = "probetype_3";
      this.probetype_3.Size = new System.Drawing.Size(58, 17);
      this.probetype_3.TabIndex = 1;
      this.probetype_3.Text = "N";
      this.probetype_3.Click += new System.EventHandler(this.probeTypeItem_Click);
      // 
      // probetype_1
      // 
      this.probetype_1.Cursor = System.Windows.Forms.Cursors.Hand;
      this.probetype_1.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
      this.probetype_1.ForeColor = System.Drawing.Color.White;
      this.probetype_1.Location = new System.Drawing.Point(3, 4);
      this.probetype_1.Name = "probetype_1";
      this.probetype_1.Size = new System.Drawing.Size(58, 17);
      this.probetype_1.TabIndex = 0;
      this.probetype_1.Text = "K";
      this.probetype_1.Click += new System.EventHandler(this.probeTypeItem_Click);
      // 
      // label4
      // 
      this.label4.AutoSize = true;
      this.label4.BackColor = System.Drawing.Color.Transparent;
      this.label4.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label4.ForeColor = System.Drawing.Color.White;
      this.label4.Location = new System.Drawing.Point(621, 154);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(69, 17);
      this.label4.TabIndex = 54;
      this.label4.Text = "High Alarm";
      // 
      // highalarmon
      // 
      this.highalarmon.BackColor = System.Drawing.Color.Transparent;
      this.highalarmon.Cursor = System.Windows.Forms.Cursors.Hand;
      this.highalarmon.Image = global::WiFi_TH.Properties.Resources.checkon;
      this.highalarmon.Location = new System.Drawing.Point(692, 153);
      this.highalarmon.Name = "highalarmon";
      this.highalarmon.Size = new System.Drawing.Size(18, 18);
      this.highalarmon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.highalarmon.TabIndex = 63;
      this.highalarmon.TabStop = false;
      this.highalarmon.Click += new System.EventHandler(this.highalarmon_Click);
      // 
      // highalarmoff
      // 
      this.highalarmoff.BackColor = System.Drawing.Color.Transparent;
      this.highalarmoff.Cursor = System.Windows.Forms.Cursors.Hand;
      this.highalarmoff.Image = global::WiFi_TH.Properties.Resources.checkoff;
      this.highalarmoff.Location = new System.Drawing.Point(716, 153);
      this.highalarmoff.Name = "highalarmoff";
      this.highalarmoff.Size = new System.Drawing.Size(18, 18);
      this.highalarmoff.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.highalarmoff.TabIndex = 64;
      this.highalarmoff.TabStop = false;
      this.highalarmoff.Click += new System.EventHandler(this.highalarmoff_Click);
      // 
      // label12
      // 
      this.label12.AutoSize = true;
      this.label12.BackColor = System.Drawing.Color.Transparent;
      this.label12.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label12.ForeColor = System.Drawing.Color.White;
      this.label12.Location = new System.Drawing.Point(692, 138);
      this.label12.Name = "label12";
      this.label12.Size = new System.Drawing.Size(17, 12);
      this.label12.TabIndex = 65;
      this.label12.Text = "On";
      this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // label11
      // 
      this.label11.AutoSize = true;
      this.label11.BackColor = System.Drawing.Color.Transparent;
      this.label11.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label11.ForeColor = System.Drawing.Color.White;
      this.label11.Location = new System.Drawing.Point(717, 138);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(18, 12);
      this.label11.TabIndex = 66;
      this.label11.Text = "Off";
      this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // pictureBox4
      // 
      this.pictureBox4.BackColor = System.Drawing.Color.Transparent;
      this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
      this.pictureBox4.Location = new System.Drawing.Point(314, 99);
      this.pictureBox4.Name = "pictureBox4";
      this.pictureBox4.Size = new System.Drawing.Size(425, 2);
      this.pictureBox4.TabIndex = 85;
      this.pictureBox4.TabStop = false;
      // 
      // pictureBox5
      // 
      this.pictureBox5.BackColor = System.Drawing.Color.Transparent;
      this.pictureBox5.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox5.Image")));
      this.pictureBox5.Location = new System.Drawing.Point(61, 378);
      this.pictureBox5.Name = "pictureBox5";
      this.pictureBox5.Size = new System.Drawing.Size(678, 2);
      this.pictureBox5.TabIndex = 86;
      this.pictureBox5.TabStop = false;
      // 
      // label3
      // 
      this.label3.AutoSize = true;
      this.label3.BackColor = System.Drawing.Color.Transparent;
      this.label3.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label3.ForeColor = System.Drawing.Color.White;
      this.label3.Location = new System.Drawing.Point(62, 384);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(75, 17);
      this.label3.TabIndex = 87;
      this.label3.Text = "Audit Check";
      // 
      // label6
      // 
      this.label6.BackColor = System.Drawing.Color.Transparent;
      this.label6.Font = new System.Drawing.Font("Franklin Gothic Medium", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label6.ForeColor = System.Drawing.Color.White;
      this.label6.Location = new System.Drawing.Point(62, 407);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(409, 42);
      this.label6.TabIndex = 88;
      this.label6.Text = "An Audit Check is acknowledged by pressing the button on the sensor for 3 seconds" +
          " (until the LCD blinks). This event is recorded and displayed on the graph";
      // 
      // label7
      // 
      this.label7.AutoSize = true;
      this.label7.BackColor = System.Drawing.Color.Transparent;
      this.label7.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label7.ForeColor = System.Drawing.Color.White;
      this.label7.Location = new System.Drawing.Point(63, 246);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(159, 17);
      this.label7.TabIndex = 89;
      this.label7.Text = "Filter Out Unwanted Alarms";
      // 
      // label8
      // 
      this.label8.BackColor = System.Drawing.Color.Transparent;
      this.label8.Font = new System.Drawing.Font("Franklin Gothic Medium", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label8.ForeColor = System.Drawing.Color.White;
      this.label8.Location = new System.Drawing.Point(63, 269);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(312, 42);
      this.label8.TabIndex = 90;
      this.label8.Text = "For example, briefly opening the door of a chiller should not cause an alarm, but" +
          " leaving the door open will!";
      // 
      // label18
      // 
      this.label18.AutoSize = true;
      this.label18.BackColor = System.Drawing.Color.Transparent;
      this.label18.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label18.ForeColor = System.Drawing.Color.White;
      this.label18.Location = new System.Drawing.Point(704, 395);
      this.label18.Name = "label18";
      this.label18.Size = new System.Drawing.Size(36, 12);
      this.label18.TabIndex = 95;
      this.label18.Text = "Disable";
      this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // label19
      // 
      this.label19.AutoSize = true;
      this.label19.BackColor = System.Drawing.Color.Transparent;
      this.label19.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label19.ForeColor = System.Drawing.Color.White;
      this.label19.Location = new System.Drawing.Point(664, 395);
      this.label19.Name = "label19";
      this.label19.Size = new System.Drawing.Size(33, 12);
      this.label19.TabIndex = 94;
      this.label19.Text = "Enable";
      this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // auditoff
      // 
      this.auditoff.BackColor = System.Drawing.Color.Transparent;
      this.auditoff.Cursor = System.Windows.Forms.Cursors.Hand;
      this.auditoff.Image = global::WiFi_TH.Properties.Resources.checkoff;
      this.auditoff.Location = new System.Drawing.Point(710, 410);
      this.auditoff.Name = "auditoff";
      this.auditoff.Size = new System.Drawing.Size(18, 18);
      this.auditoff.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.auditoff.TabIndex = 93;
      this.auditoff.TabStop = false;
      this.auditoff.Click += new System.EventHandler(this.auditoff_Click);
      // 
      // auditon
      // 
      this.auditon.BackColor = System.Drawing.Color.Transparent;
      this.auditon.Cursor = System.Windows.Forms.Cursors.Hand;
      this.auditon.Image = global::WiFi_TH.Properties.Resources.checkon;
      this.auditon.Location = new System.Drawing.Point(671, 410);
      this.auditon.Name = "auditon";
      this.auditon.Size = new System.Drawing.Size(18, 18);
      this.auditon.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.auditon.TabIndex = 92;
      this.auditon.TabStop = false;
      this.auditon.Click += new System.EventHandler(this.auditon_Click);
      // 
      // label20
      // 
      this.label20.AutoSize = true;
      this.label20.BackColor = System.Drawing.Color.Transparent;
      this.label20.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label20.ForeColor = System.Drawing.Color.White;
      this.label20.Location = new System.Drawing.Point(597, 411);
      this.label20.Name = "label20";
      this.label20.Size = new System.Drawing.Size(75, 17);
      this.label20.TabIndex = 91;
      this.label20.Text = "Audit Check";
      // 
      // delayPanel
      // 
      this.delayPanel.AutoScroll = true;
      this.delayPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
      this.delayPanel.Controls.Add(this.delayLbl_0);
      this.delayPanel.Controls.Add(this.delayLbl_43200);
      this.delayPanel.Controls.Add(this.delayLbl_21600);
      this.delayPanel.Controls.Add(this.delayLbl_3600);
      this.delayPanel.Controls.Add(this.delayLbl_30);
      this.delayPanel.Controls.Add(this.delayLbl_1800);
      this.delayPanel.Controls.Add(this.delayLbl_300);
      this.delayPanel.Controls.Add(this.delayLbl_60);
      this.delayPanel.Controls.Add(this.delayLbl_10);
      this.delayPanel.Location = new System.Drawing.Point(624, 289);
      this.delayPanel.Name = "delayPanel";
      this.delayPanel.Size = new System.Drawing.Size(107, 183);
      this.delayPanel.TabIndex = 97;
      this.delayPanel.Visible = false;
      // 
      // delayLbl_0
      // 
      this.delayLbl_0.Cursor = System.Windows.Forms.Cursors.Hand;
      this.delayLbl_0.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
      this.delayLbl_0.ForeColor = System.Drawing.Color.White;
      this.delayLbl_0.Location = new System.Drawing.Point(3, 3);
      this.delayLbl_0.Name = "delayLbl_0";
      this.delayLbl_0.Size = new System.Drawing.Size(98, 17);
      this.delayLbl_0.TabIndex = 13;
      this.delayLbl_0.Text = "No Delay";
      this.delayLbl_0.Click += new System.EventHandler(this.delayItem_Click);
      // 
      // delayLbl_43200
      // 
      this.delayLbl_43200.Cursor = System.Windows.Forms.Cursors.Hand;
      this.delayLbl_43200.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
      this.delayLbl_43200.ForeColor = System.Drawing.Color.White;
      this.delayLbl_43200.Location = new System.Drawing.Point(2, 162);
      this.delayLbl_43200.Name = "delayLbl_43200";
      this.delayLbl_43200.Size = new System.Drawing.Size(100, 17);
      this.delayLbl_43200.TabIndex = 12;
      this.delayLbl_43200.Text = "12 Hours";
      this.delayLbl_43200.Click += new System.EventHandler(this.delayItem_Click);
      // 
      // delayLbl_21600
      // 
      this.delayLbl_21600.Cursor = System.Windows.Forms.Cursors.Hand;
      this.delayLbl_21600.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
      this.delayLbl_21600.ForeColor = System.Drawing.Color.White;
      this.delayLbl_21600.Location = new System.Drawing.Point(3, 142);
      this.delayLbl_21600.Name = "delayLbl_21600";
      this.delayLbl_21600.Size = new System.Drawing.Size(98, 17);
      this.delayLbl_21600.TabIndex = 11;
      this.delayLbl_21600.Text = "6 Hours";
      this.delayLbl_21600.Click += new System.EventHandler(this.delayItem_Click);
      // 
      // delayLbl_3600
      // 
      this.delayLbl_3600.Cursor = System.Windows.Forms.Cursors.Hand;
      this.delayLbl_3600.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
      this.delayLbl_3600.ForeColor = System.Drawing.Color.White;
      this.delayLbl_3600.Location = new System.Drawing.Point(3, 122);
      this.delayLbl_3600.Name = "delayLbl_3600";
      this.delayLbl_3600.Size = new System.Drawing.Size(98, 17);
      this.delayLbl_3600.TabIndex = 10;
      this.delayLbl_3600.Text = "1 Hour";
      this.delayLbl_3600.Click += new System.EventHandler(this.delayItem_Click);
      // 
      // delayLbl_30
      // 
      this.delayLbl_30.Cursor = System.Windows.Forms.Cursors.Hand;
      this.delayLbl_30.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
      this.delayLbl_30.ForeColor = System.Drawing.Color.White;
      this.delayLbl_30.Location = new System.Drawing.Point(3, 42);
      this.delayLbl_30.Name = "delayLbl_30";
      this.delayLbl_30.Size = new System.Drawing.Size(98, 17);
      this.delayLbl_30.TabIndex = 9;
      this.delayLbl_30.Text = "30 Seconds";
      this.delayLbl_30.Click += new System.EventHandler(this.delayItem_Click);
      // 
      // delayLbl_1800
      // 
      this.delayLbl_1800.Cursor = System.Windows.Forms.Cursors.Hand;
      this.delayLbl_1800.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
      this.delayLbl_1800.ForeColor = System.Drawing.Color.White;
      this.delayLbl_1800.Location = new System.Drawing.Point(2, 102);
      this.delayLbl_1800.Name = "delayLbl_1800";
      this.delayLbl_1800.Size = new System.Drawing.Size(100, 17);
      this.delayLbl_1800.TabIndex = 8;
      this.delayLbl_1800.Text = "30 Minutes";
      this.delayLbl_1800.Click += new System.EventHandler(this.delayItem_Click);
      // 
      // delayLbl_300
      // 
      this.delayLbl_300.Cursor = System.Windows.Forms.Cursors.Hand;
      this.delayLbl_300.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
      this.delayLbl_300.ForeColor = System.Drawing.Color.White;
      this.delayLbl_300.Location = new System.Drawing.Point(3, 82);
      this.delayLbl_300.Name = "delayLbl_300";
      this.delayLbl_300.Size = new System.Drawing.Size(98, 17);
      this.delayLbl_300.TabIndex = 7;
      this.delayLbl_300.Text = "5 Minutes";
      this.delayLbl_300.Click += new System.EventHandler(this.delayItem_Click);
      // 
      // delayLbl_60
      // 
      this.delayLbl_60.Cursor = System.Windows.Forms.Cursors.Hand;
      this.delayLbl_60.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
      this.delayLbl_60.ForeColor = System.Drawing.Color.White;
      this.delayLbl_60.Location = new System.Drawing.Point(3, 62);
      this.delayLbl_60.Name = "delayLbl_60";
      this.delayLbl_60.Size = new System.Drawing.Size(98, 17);
      this.delayLbl_60.TabIndex = 6;
      this.delayLbl_60.Text = "1 Minute";
      this.delayLbl_60.Click += new System.EventHandler(this.delayItem_Click);
      // 
      // delayLbl_10
      // 
      this.delayLbl_10.Cursor = System.Windows.Forms.Cursors.Hand;
      this.delayLbl_10.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
      this.delayLbl_10.ForeColor = System.Drawing.Color.White;
      this.delayLbl_10.Location = new System.Drawing.Point(3, 22);
      this.delayLbl_10.Name = "delayLbl_10";
      this.delayLbl_10.Size = new System.Drawing.Size(98, 17);
      this.delayLbl_10.TabIndex = 5;
      this.delayLbl_10.Text = "10 Seconds";
      this.delayLbl_10.Click += new System.EventHandler(this.delayItem_Click);
      // 
      // delayDropDown
      // 
      this.delayDropDown.BackColor = System.Drawing.Color.Transparent;
      this.delayDropDown.Image = global::WiFi_TH.Properties.Resources.dropDownShort1;
      this.delayDropDown.Location = new System.Drawing.Point(624, 269);
      this.delayDropDown.Name = "delayDropDown";
      this.delayDropDown.Size = new System.Drawing.Size(109, 19);
      this.delayDropDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.delayDropDown.TabIndex = 96;
      this.delayDropDown.TabStop = false;
      this.delayDropDown.Click += new System.EventHandler(this.delayDropDown_Click);
      // 
      // delaytext
      // 
      this.delaytext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
      this.delaytext.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.delaytext.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.delaytext.ForeColor = System.Drawing.Color.White;
      this.delaytext.Location = new System.Drawing.Point(627, 270);
      this.delaytext.MaxLength = 2;
      this.delaytext.Name = "delaytext";
      this.delaytext.ReadOnly = true;
      this.delaytext.Size = new System.Drawing.Size(77, 15);
      this.delaytext.TabIndex = 99;
      this.delaytext.Text = "No Delay";
      // 
      // label21
      // 
      this.label21.AutoSize = true;
      this.label21.BackColor = System.Drawing.Color.Transparent;
      this.label21.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label21.ForeColor = System.Drawing.Color.White;
      this.label21.Location = new System.Drawing.Point(490, 270);
      this.label21.Name = "label21";
      this.label21.Size = new System.Drawing.Size(128, 17);
      this.label21.TabIndex = 100;
      this.label21.Text = "Delay alarm trigger by";
      // 
      // auditdis
      // 
      this.auditdis.AutoSize = true;
      this.auditdis.Location = new System.Drawing.Point(555, 413);
      this.auditdis.Name = "auditdis";
      this.auditdis.Size = new System.Drawing.Size(15, 14);
      this.auditdis.TabIndex = 102;
      this.auditdis.UseVisualStyleBackColor = true;
      this.auditdis.Visible = false;
      // 
      // audit
      // 
      this.audit.AutoSize = true;
      this.audit.Checked = true;
      this.audit.CheckState = System.Windows.Forms.CheckState.Checked;
      this.audit.Location = new System.Drawing.Point(523, 413);
      this.audit.Name = "audit";
      this.audit.Size = new System.Drawing.Size(15, 14);
      this.audit.TabIndex = 101;
      this.audit.UseVisualStyleBackColor = true;
      this.audit.Visible = false;
      // 
      // tempunit1
      // 
      this.tempunit1.AutoSize = true;
      this.tempunit1.BackColor = System.Drawing.Color.Black;
      this.tempunit1.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.tempunit1.ForeColor = System.Drawing.Color.White;
      this.tempunit1.Location = new System.Drawing.Point(491, 179);
      this.tempunit1.Name = "tempunit1";
      this.tempunit1.Size = new System.Drawing.Size(16, 12);
      this.tempunit1.TabIndex = 103;
      this.tempunit1.Text = "°C";
      this.tempunit1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.tempunit1.Visible = false;
      // 
      // tempunit2
      // 
      this.tempunit2.AutoSize = true;
      this.tempunit2.BackColor = System.Drawing.Color.Black;
      this.tempunit2.Font = new System.Drawing.Font("Microsoft Sans Serif", 6.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.tempunit2.ForeColor = System.Drawing.Color.White;
      this.tempunit2.Location = new System.Drawing.Point(713, 180);
      this.tempunit2.Name = "tempunit2";
      this.tempunit2.Size = new System.Drawing.Size(16, 12);
      this.tempunit2.TabIndex = 104;
      this.tempunit2.Text = "°C";
      this.tempunit2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      this.tempunit2.Visible = false;
      // 
      // label22
      // 
      this.label22.AutoSize = true;
      this.label22.BackColor = System.Drawing.Color.Transparent;
      this.label22.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.label22.ForeColor = System.Drawing.Color.White;
      this.label22.Location = new System.Drawing.Point(448, 62);
      this.label22.Name = "label22";
      this.label22.Size = new System.Drawing.Size(72, 17);
      this.label22.TabIndex = 105;
      this.label22.Text = "Probe Type:";
      // 
      // alarmlimittext
      // 
      this.alarmlimittext.BackColor = System.Drawing.Color.Transparent;
      this.alarmlimittext.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
      this.alarmlimittext.ForeColor = System.Drawing.Color.White;
      this.alarmlimittext.Location = new System.Drawing.Point(348, 201);
      this.alarmlimittext.Name = "alarmlimittext";
      this.alarmlimittext.Size = new System.Drawing.Size(440, 17);
      this.alarmlimittext.TabIndex = 106;
      this.alarmlimittext.Text = "Alarm values must be between xxx°C and xxx°C";
      this.alarmlimittext.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // chnumber
      // 
      this.chnumber.BackColor = System.Drawing.Color.Transparent;
      this.chnumber.Image = global::WiFi_TH.Properties.Resources.channel1;
      this.chnumber.Location = new System.Drawing.Point(464, 14);
      this.chnumber.Name = "chnumber";
      this.chnumber.Size = new System.Drawing.Size(22, 22);
      this.chnumber.TabIndex = 107;
      this.chnumber.TabStop = false;
      // 
      // chline
      // 
      this.chline.BackColor = System.Drawing.Color.Transparent;
      this.chline.Image = ((System.Drawing.Image)(resources.GetObject("chline.Image")));
      this.chline.Location = new System.Drawing.Point(315, 42);
      this.chline.Name = "chline";
      this.chline.Size = new System.Drawing.Size(425, 2);
      this.chline.TabIndex = 108;
      this.chline.TabStop = false;
      // 
      // chlabel
      // 
      this.chlabel.AutoSize = true;
      this.chlabel.BackColor = System.Drawing.Color.Transparent;
      this.chlabel.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.chlabel.ForeColor = System.Drawing.Color.White;
      this.chlabel.Location = new System.Drawing.Point(401, 16);
      this.chlabel.Name = "chlabel";
      this.chlabel.Size = new System.Drawing.Size(61, 17);
      this.chlabel.TabIndex = 109;
      this.chlabel.Text = "CHANNEL";
      // 
      // chnamelab
      // 
      this.chnamelab.AutoSize = true;
      this.chnamelab.BackColor = System.Drawing.Color.Transparent;
      this.chnamelab.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.chnamelab.ForeColor = System.Drawing.Color.White;
      this.chnamelab.Location = new System.Drawing.Point(499, 16);
      this.chnamelab.Name = "chnamelab";
      this.chnamelab.Size = new System.Drawing.Size(44, 17);
      this.chnamelab.TabIndex = 110;
      this.chnamelab.Text = "NAME:";
      // 
      // chname
      // 
      this.chname.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
      this.chname.BorderStyle = System.Windows.Forms.BorderStyle.None;
      this.chname.ForeColor = System.Drawing.Color.White;
      this.chname.Location = new System.Drawing.Point(549, 18);
      this.chname.MaxLength = 20;
      this.chname.Name = "chname";
      this.chname.Size = new System.Drawing.Size(165, 13);
      this.chname.TabIndex = 112;
      // 
      // chnamebg
      // 
      this.chnamebg.BackColor = System.Drawing.Color.Transparent;
      this.chnamebg.Image = ((System.Drawing.Image)(resources.GetObject("chnamebg.Image")));
      this.chnamebg.Location = new System.Drawing.Point(544, 12);
      this.chnamebg.Name = "chnamebg";
      this.chnamebg.Size = new System.Drawing.Size(177, 25);
      this.chnamebg.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.chnamebg.TabIndex = 111;
      this.chnamebg.TabStop = false;
      // 
      // probeTypeScrollBar
      // 
      this.probeTypeScrollBar.ChannelColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
      this.probeTypeScrollBar.DownArrowImage = ((System.Drawing.Image)(resources.GetObject("probeTypeScrollBar.DownArrowImage")));
      this.probeTypeScrollBar.FineAdjust = 0;
      this.probeTypeScrollBar.LargeChange = 10;
      this.probeTypeScrollBar.Location = new System.Drawing.Point(592, 80);
      this.probeTypeScrollBar.Maximum = 100;
      this.probeTypeScrollBar.Minimum = 0;
      this.probeTypeScrollBar.MinimumSize = new System.Drawing.Size(19, 66);
      this.probeTypeScrollBar.Name = "probeTypeScrollBar";
      this.probeTypeScrollBar.Size = new System.Drawing.Size(19, 88);
      this.probeTypeScrollBar.SmallChange = 1;
      this.probeTypeScrollBar.TabIndex = 132;
      this.probeTypeScrollBar.ThumbBottomImage = ((System.Drawing.Image)(resources.GetObject("probeTypeScrollBar.ThumbBottomImage")));
      this.probeTypeScrollBar.ThumbBottomSpanImage = ((System.Drawing.Image)(resources.GetObject("probeTypeScrollBar.ThumbBottomSpanImage")));
      this.probeTypeScrollBar.ThumbMiddleImage = ((System.Drawing.Image)(resources.GetObject("probeTypeScrollBar.ThumbMiddleImage")));
      this.probeTypeScrollBar.ThumbTopImage = ((System.Drawing.Image)(resources.GetObject("probeTypeScrollBar.ThumbTopImage")));
      this.probeTypeScrollBar.ThumbTopSpanImage = ((System.Drawing.Image)(resources.GetObject("probeTypeScrollBar.ThumbTopSpanImage")));
      this.probeTypeScrollBar.UpArrowImage = ((System.Drawing.Image)(resources.GetObject("probeTypeScrollBar.UpArrowImage")));
      this.probeTypeScrollBar.Value = 0;
      this.probeTypeScrollBar.Visible = false;
      // 
      // tp_probeTypePanel
      // 
      this.tp_probeTypePanel.AutoScroll = true;
      this.tp_probeTypePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
      this.tp_probeTypePanel.Location = new System.Drawing.Point(526, 80);
      this.tp_probeTypePanel.Name = "tp_probeTypePanel";
      this.tp_probeTypePanel.Size = new System.Drawing.Size(85, 88);
      this.tp_probeTypePanel.TabIndex = 131;
      this.tp_probeTypePanel.Visible = false;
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
      this.nextoff.TabIndex = 136;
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
      this.backoff.TabIndex = 135;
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
      this.canceloff.TabIndex = 134;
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
      // sensorset_tc
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
      this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.ClientSize = new System.Drawing.Size(800, 489);
      this.ControlBox = false;
      this.Controls.Add(this.nextoff);
      this.Controls.Add(this.canceloff);
      this.Controls.Add(this.probeTypeScrollBar);
      this.Controls.Add(this.tp_probeTypePanel);
      this.Controls.Add(this.chname);
      this.Controls.Add(this.chnamebg);
      this.Controls.Add(this.chnamelab);
      this.Controls.Add(this.chnumber);
      this.Controls.Add(this.chlabel);
      this.Controls.Add(this.chline);
      this.Controls.Add(this.alarmlimittext);
      this.Controls.Add(this.label22);
      this.Controls.Add(this.tempunit2);
      this.Controls.Add(this.tempunit1);
      this.Controls.Add(this.auditdis);
      this.Controls.Add(this.audit);
      this.Controls.Add(this.label21);
      this.Controls.Add(this.delaytext);
      this.Controls.Add(this.delayDropDown);
      this.Controls.Add(this.label18);
      this.Controls.Add(this.label19);
      this.Controls.Add(this.auditoff);
      this.Controls.Add(this.auditon);
      this.Controls.Add(this.label20);
      this.Controls.Add(this.pictureBox3);
      this.Controls.Add(this.label7);
      this.Controls.Add(this.label8);
      this.Controls.Add(this.label3);
      this.Controls.Add(this.label6);
      this.Controls.Add(this.pictureBox5);
      this.Controls.Add(this.label13);
      this.Controls.Add(this.probeTypePanel);
      this.Controls.Add(this.pictureBox4);
      this.Controls.Add(this.probetype);
      this.Controls.Add(this.probetypeDropDown);
      this.Controls.Add(this.highalarmval);
      this.Controls.Add(this.lowalarmval);
      this.Controls.Add(this.highAlarmDropDown);
      this.Controls.Add(this.lowAlarmDropDown);
      this.Controls.Add(this.holddis);
      this.Controls.Add(this.hold);
      this.Controls.Add(this.label17);
      this.Controls.Add(this.label14);
      this.Controls.Add(this.label15);
      this.Controls.Add(this.holdoff);
      this.Controls.Add(this.holdon);
      this.Controls.Add(this.label16);
      this.Controls.Add(this.label11);
      this.Controls.Add(this.label12);
      this.Controls.Add(this.highalarmoff);
      this.Controls.Add(this.highalarmon);
      this.Controls.Add(this.label10);
      this.Controls.Add(this.label9);
      this.Controls.Add(this.lowalarmoff);
      this.Controls.Add(this.lowalarmon);
      this.Controls.Add(this.label4);
      this.Controls.Add(this.label2);
      this.Controls.Add(this.label5);
      this.Controls.Add(this.pictureBox2);
      this.Controls.Add(this.pictureBox1);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.backoff);
      this.Controls.Add(this.delayPanel);
      this.DoubleBuffered = true;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "sensorset_tc";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "sensorset_tc";
      this.Load += new System.EventHandler(this.startpage_Load);
      this.Shown += new System.EventHandler(this.sensorset_Shown);
      this.Click += new System.EventHandler(this.sensorset_Click);
      ((System.ComponentModel.ISupportInitialize)(this.highAlarmDropDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lowAlarmDropDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.holdoff)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.holdon)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lowalarmoff)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.lowalarmon)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.probetypeDropDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
      this.probeTypePanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.highalarmon)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.highalarmoff)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.auditoff)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.auditon)).EndInit();
      this.delayPanel.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.delayDropDown)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chnumber)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chline)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.chnamebg)).EndInit();
      this.nextoff.ResumeLayout(false);
      this.backoff.ResumeLayout(false);
      this.canceloff.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

		private outerwin m_parent = null;
		private int currentLowAlarmIndex = -40;
		private int currentHighAlarmIndex = -40;
		private bool ignoreme = false;
		private int LOWESTALARMVAL = -20;
		private int HIGHESTALARMVAL = 70;
		private string tempUnit = "°C";
        private int channelon = 1;
		private int tminalarm = globalclass.tempminalarm;
		private double tminalarmval = globalclass.tempmin;
		private int tmaxalarm = globalclass.tempmaxalarm;
        private double tmaxalarmval = globalclass.tempmax;
        private int alarmdel = globalclass.alarmdelay;
        private int probe = globalclass.probetype;
        private int alhold = globalclass.tempalarmhold;
        private System.Collections.Generic.List<string> lowAlarmList;
        private System.Collections.Generic.List<string> highAlarmList;
        private string[] letters = new string[] { "", "A", "B", "C", "D", "E", "F", "G", "H", "I", "J", "K", "L", "M", "N", "O", "P", "Q", "R", "S", "T", "U", "V", "W", "X", "Y", "Z" };
        private bool dontupdate = false;
		
		private System.Windows.Forms.PictureBox highalarmoff;
		private System.Windows.Forms.PictureBox highalarmon;
		private System.Windows.Forms.PictureBox lowalarmoff;
		private System.Windows.Forms.PictureBox lowalarmon;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox holdoff;
		private System.Windows.Forms.PictureBox holdon;
		private System.Windows.Forms.PictureBox lowAlarmDropDown;
		private System.Windows.Forms.PictureBox highAlarmDropDown;
		private System.Windows.Forms.CheckBox hold;
		private System.Windows.Forms.CheckBox holddis;
		
		private System.Windows.Forms.PictureBox probetypeDropDown;
		private System.Windows.Forms.PictureBox auditoff;
		private System.Windows.Forms.PictureBox auditon;
		private System.Windows.Forms.Label label20;
		private System.Windows.Forms.PictureBox delayDropDown;
        private System.Windows.Forms.Panel delayPanel;
		private System.Windows.Forms.CheckBox auditdis;
		private System.Windows.Forms.CheckBox audit;
		private System.Windows.Forms.Panel probeTypePanel;
		private System.Windows.Forms.Label label22;
        private System.Windows.Forms.TextBox delaytext;
        private System.Windows.Forms.Label label21;
        private System.Windows.Forms.Label tempunit1;
        private System.Windows.Forms.Label tempunit2;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.Label label11;
		private System.Windows.Forms.Label label12;
		private System.Windows.Forms.Label label13;
		private System.Windows.Forms.Label label14;
		private System.Windows.Forms.Label label15;
		private System.Windows.Forms.Label label16;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.Timer fftimer;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label19;
        private System.Windows.Forms.Label delayLbl_0;
        private System.Windows.Forms.Label delayLbl_43200;
        private System.Windows.Forms.Label delayLbl_21600;
        private System.Windows.Forms.Label delayLbl_3600;
        private System.Windows.Forms.Label delayLbl_30;
        private System.Windows.Forms.Label delayLbl_1800;
        private System.Windows.Forms.Label delayLbl_300;
        private System.Windows.Forms.Label delayLbl_60;
        private System.Windows.Forms.Label delayLbl_10;
		private System.Windows.Forms.Label probetype_dis;
		private System.Windows.Forms.Label probetype_0;
		private System.Windows.Forms.Label probetype_4;
		private System.Windows.Forms.Label probetype_3;
		private System.Windows.Forms.Label probetype_1;
		private System.Windows.Forms.Label probetype_2;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.PictureBox pictureBox3;
		private System.Windows.Forms.PictureBox pictureBox4;
		private System.Windows.Forms.PictureBox pictureBox5;
		private System.Windows.Forms.TextBox probetype;
		private System.Windows.Forms.TextBox highalarmval;
		private System.Windows.Forms.TextBox lowalarmval;
		private System.Windows.Forms.Label alarmlimittext;
		private System.Windows.Forms.PictureBox chnumber;
		private System.Windows.Forms.PictureBox chline;
		private System.Windows.Forms.Label chlabel;
		private System.Windows.Forms.Label chnamelab;
		private System.Windows.Forms.TextBox chname;
		private System.Windows.Forms.PictureBox chnamebg;
		private CustomControls.CustomScrollbarSmallThumb probeTypeScrollBar;
        private System.Windows.Forms.Panel tp_probeTypePanel;
        private System.Windows.Forms.Panel nextoff;
        private System.Windows.Forms.Label nextbutlab;
        private System.Windows.Forms.Panel backoff;
        private System.Windows.Forms.Label backbutlab;
        private System.Windows.Forms.Panel canceloff;
        private System.Windows.Forms.Label cancelbutlab;
  }
}
