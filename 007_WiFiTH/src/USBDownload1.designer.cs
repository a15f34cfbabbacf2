namespace WiFi_TH
{
    partial class USBDownload1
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(USBDownload1));
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.savetopc = new System.Windows.Forms.PictureBox();
            this.savetopc_chk = new System.Windows.Forms.CheckBox();
            this.pcOptions = new System.Windows.Forms.Panel();
            this.pictureBox4 = new System.Windows.Forms.PictureBox();
            this.pictureBox6 = new System.Windows.Forms.PictureBox();
            this.selectedTempLab = new System.Windows.Forms.Label();
            this.selectedTemp = new System.Windows.Forms.TextBox();
            this.timetext = new System.Windows.Forms.TextBox();
            this.timePanel = new System.Windows.Forms.Panel();
            this.timeLbl_utc = new System.Windows.Forms.Label();
            this.timeLbl_pc = new System.Windows.Forms.Label();
            this.delayDropDown = new System.Windows.Forms.PictureBox();
            this.label6 = new System.Windows.Forms.Label();
            this.pictureBox3 = new System.Windows.Forms.PictureBox();
            this.label5 = new System.Windows.Forms.Label();
            this.tempf_off = new System.Windows.Forms.PictureBox();
            this.tempc_off = new System.Windows.Forms.PictureBox();
            this.pictureBox2 = new System.Windows.Forms.PictureBox();
            this.nextoff = new System.Windows.Forms.Panel();
            this.nextbutlab = new System.Windows.Forms.Label();
            this.canceloff = new System.Windows.Forms.Panel();
            this.cancelbutlab = new System.Windows.Forms.Label();
            this.sensorversions = new System.Windows.Forms.Label();
            this.DownloadPanel = new System.Windows.Forms.Panel();
            this.browseBtn = new System.Windows.Forms.Panel();
            this.browseBtnLbl = new System.Windows.Forms.Label();
            this.pictureBox7 = new System.Windows.Forms.PictureBox();
            this.saveToFolder = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.pictureBox5 = new System.Windows.Forms.PictureBox();
            this.savetocloud = new System.Windows.Forms.PictureBox();
            this.pcDownloadOption = new System.Windows.Forms.Panel();
            this.savetocloud_chk = new System.Windows.Forms.CheckBox();
            this.label8 = new System.Windows.Forms.Label();
            this.resetChk = new System.Windows.Forms.CheckBox();
            this.resetCheck = new System.Windows.Forms.PictureBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.savetopc)).BeginInit();
            this.pcOptions.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).BeginInit();
            this.timePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.delayDropDown)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempf_off)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempc_off)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
            this.nextoff.SuspendLayout();
            this.canceloff.SuspendLayout();
            this.DownloadPanel.SuspendLayout();
            this.browseBtn.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.savetocloud)).BeginInit();
            this.pcDownloadOption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resetCheck)).BeginInit();
            this.SuspendLayout();
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.BackColor = System.Drawing.Color.Transparent;
            this.label4.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.White;
            this.label4.Location = new System.Drawing.Point(149, 75);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(133, 17);
            this.label4.TabIndex = 81;
            this.label4.Text = "Sync Data to the Cloud";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.BackColor = System.Drawing.Color.Transparent;
            this.label3.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(149, 119);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(119, 17);
            this.label3.TabIndex = 82;
            this.label3.Text = "Sync Data to this PC";
            // 
            // savetopc
            // 
            this.savetopc.BackColor = System.Drawing.Color.Transparent;
            this.savetopc.Image = global::WiFi_TH.Properties.Resources.tickbox_off;
            this.savetopc.Location = new System.Drawing.Point(630, 112);
            this.savetopc.Name = "savetopc";
            this.savetopc.Size = new System.Drawing.Size(26, 24);
            this.savetopc.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.savetopc.TabIndex = 84;
            this.savetopc.TabStop = false;
            this.savetopc.Click += new System.EventHandler(this.savetopc_Click);
            // 
            // savetopc_chk
            // 
            this.savetopc_chk.AutoSize = true;
            this.savetopc_chk.Location = new System.Drawing.Point(682, 116);
            this.savetopc_chk.Name = "savetopc_chk";
            this.savetopc_chk.Size = new System.Drawing.Size(40, 17);
            this.savetopc_chk.TabIndex = 86;
            this.savetopc_chk.Text = "PC";
            this.savetopc_chk.UseVisualStyleBackColor = true;
            this.savetopc_chk.Visible = false;
            this.savetopc_chk.CheckedChanged += new System.EventHandler(this.savetopc_chk_CheckedChanged);
            // 
            // pcOptions
            // 
            this.pcOptions.BackColor = System.Drawing.Color.Transparent;
            this.pcOptions.Controls.Add(this.pictureBox4);
            this.pcOptions.Controls.Add(this.pictureBox6);
            this.pcOptions.Controls.Add(this.selectedTempLab);
            this.pcOptions.Controls.Add(this.selectedTemp);
            this.pcOptions.Controls.Add(this.timetext);
            this.pcOptions.Controls.Add(this.timePanel);
            this.pcOptions.Controls.Add(this.delayDropDown);
            this.pcOptions.Controls.Add(this.label6);
            this.pcOptions.Controls.Add(this.pictureBox3);
            this.pcOptions.Controls.Add(this.label5);
            this.pcOptions.Controls.Add(this.tempf_off);
            this.pcOptions.Controls.Add(this.tempc_off);
            this.pcOptions.Controls.Add(this.pictureBox2);
            this.pcOptions.Location = new System.Drawing.Point(12, 144);
            this.pcOptions.Name = "pcOptions";
            this.pcOptions.Size = new System.Drawing.Size(776, 259);
            this.pcOptions.TabIndex = 87;
            // 
            // pictureBox4
            // 
            this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
            this.pictureBox4.Location = new System.Drawing.Point(49, 3);
            this.pictureBox4.Name = "pictureBox4";
            this.pictureBox4.Size = new System.Drawing.Size(678, 2);
            this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox4.TabIndex = 134;
            this.pictureBox4.TabStop = false;
            // 
            // pictureBox6
            // 
            this.pictureBox6.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox6.Image")));
            this.pictureBox6.Location = new System.Drawing.Point(49, 128);
            this.pictureBox6.Name = "pictureBox6";
            this.pictureBox6.Size = new System.Drawing.Size(678, 2);
            this.pictureBox6.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox6.TabIndex = 133;
            this.pictureBox6.TabStop = false;
            // 
            // selectedTempLab
            // 
            this.selectedTempLab.AutoSize = true;
            this.selectedTempLab.BackColor = System.Drawing.Color.Transparent;
            this.selectedTempLab.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.selectedTempLab.ForeColor = System.Drawing.Color.White;
            this.selectedTempLab.Location = new System.Drawing.Point(83, 91);
            this.selectedTempLab.Name = "selectedTempLab";
            this.selectedTempLab.Size = new System.Drawing.Size(24, 17);
            this.selectedTempLab.TabIndex = 132;
            this.selectedTempLab.Text = "°C";
            // 
            // selectedTemp
            // 
            this.selectedTemp.Location = new System.Drawing.Point(722, 52);
            this.selectedTemp.Name = "selectedTemp";
            this.selectedTemp.Size = new System.Drawing.Size(29, 20);
            this.selectedTemp.TabIndex = 131;
            this.selectedTemp.Text = "C";
            this.selectedTemp.Visible = false;
            // 
            // timetext
            // 
            this.timetext.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
            this.timetext.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.timetext.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.timetext.ForeColor = System.Drawing.Color.White;
            this.timetext.Location = new System.Drawing.Point(408, 169);
            this.timetext.MaxLength = 2;
            this.timetext.Name = "timetext";
            this.timetext.ReadOnly = true;
            this.timetext.Size = new System.Drawing.Size(267, 15);
            this.timetext.TabIndex = 129;
            this.timetext.TabStop = false;
            this.timetext.Text = "(UTC) Coordinated Universal Time";
            this.timetext.Click += new System.EventHandler(this.delayDropDown_Click);
            // 
            // timePanel
            // 
            this.timePanel.AutoScroll = true;
            this.timePanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
            this.timePanel.Controls.Add(this.timeLbl_utc);
            this.timePanel.Controls.Add(this.timeLbl_pc);
            this.timePanel.Location = new System.Drawing.Point(402, 187);
            this.timePanel.Name = "timePanel";
            this.timePanel.Size = new System.Drawing.Size(300, 45);
            this.timePanel.TabIndex = 130;
            this.timePanel.Visible = false;
            // 
            // timeLbl_utc
            // 
            this.timeLbl_utc.Cursor = System.Windows.Forms.Cursors.Hand;
            this.timeLbl_utc.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
            this.timeLbl_utc.ForeColor = System.Drawing.Color.White;
            this.timeLbl_utc.Location = new System.Drawing.Point(3, 3);
            this.timeLbl_utc.Name = "timeLbl_utc";
            this.timeLbl_utc.Size = new System.Drawing.Size(294, 17);
            this.timeLbl_utc.TabIndex = 13;
            this.timeLbl_utc.Text = "(UTC) Coordinated Universal Time";
            this.timeLbl_utc.Click += new System.EventHandler(this.timeLbl_utc_Click);
            // 
            // timeLbl_pc
            // 
            this.timeLbl_pc.Cursor = System.Windows.Forms.Cursors.Hand;
            this.timeLbl_pc.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
            this.timeLbl_pc.ForeColor = System.Drawing.Color.White;
            this.timeLbl_pc.Location = new System.Drawing.Point(3, 22);
            this.timeLbl_pc.Name = "timeLbl_pc";
            this.timeLbl_pc.Size = new System.Drawing.Size(294, 17);
            this.timeLbl_pc.TabIndex = 5;
            this.timeLbl_pc.Text = "PC Time";
            this.timeLbl_pc.Click += new System.EventHandler(this.timeLbl_utc_Click);
            // 
            // delayDropDown
            // 
            this.delayDropDown.BackColor = System.Drawing.Color.Transparent;
            this.delayDropDown.Image = global::WiFi_TH.Properties.Resources.dropDownBig;
            this.delayDropDown.Location = new System.Drawing.Point(402, 168);
            this.delayDropDown.Name = "delayDropDown";
            this.delayDropDown.Size = new System.Drawing.Size(300, 19);
            this.delayDropDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.delayDropDown.TabIndex = 127;
            this.delayDropDown.TabStop = false;
            this.delayDropDown.Click += new System.EventHandler(this.delayDropDown_Click);
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.BackColor = System.Drawing.Color.Transparent;
            this.label6.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.White;
            this.label6.Location = new System.Drawing.Point(137, 168);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(172, 51);
            this.label6.TabIndex = 90;
            this.label6.Text = "Your data can either be saved\r\nas UTC time or the time zone\r\non this PC";
            // 
            // pictureBox3
            // 
            this.pictureBox3.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox3.Image = global::WiFi_TH.Properties.Resources.clock;
            this.pictureBox3.Location = new System.Drawing.Point(19, 147);
            this.pictureBox3.Name = "pictureBox3";
            this.pictureBox3.Size = new System.Drawing.Size(89, 89);
            this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox3.TabIndex = 89;
            this.pictureBox3.TabStop = false;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.BackColor = System.Drawing.Color.Transparent;
            this.label5.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.White;
            this.label5.Location = new System.Drawing.Point(137, 38);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(176, 34);
            this.label5.TabIndex = 88;
            this.label5.Text = "Select what temperature scale\r\nyour data is saved in";
            // 
            // tempf_off
            // 
            this.tempf_off.BackColor = System.Drawing.Color.Transparent;
            this.tempf_off.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tempf_off.Image = global::WiFi_TH.Properties.Resources.temp2off;
            this.tempf_off.Location = new System.Drawing.Point(665, 36);
            this.tempf_off.Name = "tempf_off";
            this.tempf_off.Size = new System.Drawing.Size(37, 37);
            this.tempf_off.TabIndex = 41;
            this.tempf_off.TabStop = false;
            this.tempf_off.Click += new System.EventHandler(this.tempf_off_Click);
            // 
            // tempc_off
            // 
            this.tempc_off.BackColor = System.Drawing.Color.Transparent;
            this.tempc_off.Cursor = System.Windows.Forms.Cursors.Hand;
            this.tempc_off.Image = global::WiFi_TH.Properties.Resources.temp1on;
            this.tempc_off.Location = new System.Drawing.Point(618, 36);
            this.tempc_off.Name = "tempc_off";
            this.tempc_off.Size = new System.Drawing.Size(37, 37);
            this.tempc_off.TabIndex = 40;
            this.tempc_off.TabStop = false;
            this.tempc_off.Click += new System.EventHandler(this.tempc_off_Click);
            // 
            // pictureBox2
            // 
            this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
            this.pictureBox2.Location = new System.Drawing.Point(37, 11);
            this.pictureBox2.Name = "pictureBox2";
            this.pictureBox2.Size = new System.Drawing.Size(40, 97);
            this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox2.TabIndex = 39;
            this.pictureBox2.TabStop = false;
            // 
            // nextoff
            // 
            this.nextoff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.nextoff.BackColor = System.Drawing.Color.Transparent;
            this.nextoff.BackgroundImage = global::WiFi_TH.Properties.Resources.new_next;
            this.nextoff.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.nextoff.Controls.Add(this.nextbutlab);
            this.nextoff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.nextoff.Location = new System.Drawing.Point(697, 448);
            this.nextoff.Name = "nextoff";
            this.nextoff.Size = new System.Drawing.Size(91, 29);
            this.nextoff.TabIndex = 93;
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
            this.nextbutlab.Size = new System.Drawing.Size(91, 29);
            this.nextbutlab.TabIndex = 0;
            this.nextbutlab.Text = "Next";
            this.nextbutlab.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.nextbutlab.Click += new System.EventHandler(this.nextbutlab_Click);
            // 
            // canceloff
            // 
            this.canceloff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.canceloff.BackColor = System.Drawing.Color.Transparent;
            this.canceloff.BackgroundImage = global::WiFi_TH.Properties.Resources.new_cancel;
            this.canceloff.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.canceloff.Controls.Add(this.cancelbutlab);
            this.canceloff.Cursor = System.Windows.Forms.Cursors.Hand;
            this.canceloff.Location = new System.Drawing.Point(604, 448);
            this.canceloff.Name = "canceloff";
            this.canceloff.Size = new System.Drawing.Size(91, 29);
            this.canceloff.TabIndex = 92;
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
            // sensorversions
            // 
            this.sensorversions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.sensorversions.BackColor = System.Drawing.Color.Transparent;
            this.sensorversions.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.sensorversions.ForeColor = System.Drawing.Color.White;
            this.sensorversions.Location = new System.Drawing.Point(4, 426);
            this.sensorversions.Name = "sensorversions";
            this.sensorversions.Size = new System.Drawing.Size(792, 17);
            this.sensorversions.TabIndex = 94;
            this.sensorversions.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // DownloadPanel
            // 
            this.DownloadPanel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.DownloadPanel.BackColor = System.Drawing.Color.Transparent;
            this.DownloadPanel.Controls.Add(this.pictureBox5);
            this.DownloadPanel.Controls.Add(this.pcDownloadOption);
            this.DownloadPanel.Location = new System.Drawing.Point(0, 0);
            this.DownloadPanel.Name = "DownloadPanel";
            this.DownloadPanel.Size = new System.Drawing.Size(800, 403);
            this.DownloadPanel.TabIndex = 95;
            this.DownloadPanel.Visible = false;
            // 
            // browseBtn
            // 
            this.browseBtn.BackgroundImage = global::WiFi_TH.Properties.Resources.browse_off;
            this.browseBtn.Controls.Add(this.browseBtnLbl);
            this.browseBtn.Location = new System.Drawing.Point(551, 85);
            this.browseBtn.Name = "browseBtn";
            this.browseBtn.Size = new System.Drawing.Size(86, 28);
            this.browseBtn.TabIndex = 92;
            this.browseBtn.Click += new System.EventHandler(this.browseBtn_Click);
            // 
            // browseBtnLbl
            // 
            this.browseBtnLbl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.browseBtnLbl.Cursor = System.Windows.Forms.Cursors.Hand;
            this.browseBtnLbl.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.25F);
            this.browseBtnLbl.ForeColor = System.Drawing.Color.White;
            this.browseBtnLbl.Location = new System.Drawing.Point(0, 0);
            this.browseBtnLbl.Name = "browseBtnLbl";
            this.browseBtnLbl.Size = new System.Drawing.Size(86, 28);
            this.browseBtnLbl.TabIndex = 1;
            this.browseBtnLbl.Text = "Browse";
            this.browseBtnLbl.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.browseBtnLbl.Click += new System.EventHandler(this.browseBtn_Click);
            // 
            // pictureBox7
            // 
            this.pictureBox7.BackColor = System.Drawing.Color.Transparent;
            this.pictureBox7.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox7.Image")));
            this.pictureBox7.Location = new System.Drawing.Point(107, 86);
            this.pictureBox7.Name = "pictureBox7";
            this.pictureBox7.Size = new System.Drawing.Size(442, 28);
            this.pictureBox7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox7.TabIndex = 90;
            this.pictureBox7.TabStop = false;
            // 
            // saveToFolder
            // 
            this.saveToFolder.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
            this.saveToFolder.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.saveToFolder.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
            this.saveToFolder.ForeColor = System.Drawing.Color.White;
            this.saveToFolder.Location = new System.Drawing.Point(112, 92);
            this.saveToFolder.MaxLength = 12;
            this.saveToFolder.Name = "saveToFolder";
            this.saveToFolder.ReadOnly = true;
            this.saveToFolder.Size = new System.Drawing.Size(430, 15);
            this.saveToFolder.TabIndex = 91;
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.BackColor = System.Drawing.Color.Transparent;
            this.label9.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label9.ForeColor = System.Drawing.Color.White;
            this.label9.Location = new System.Drawing.Point(104, 66);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(147, 17);
            this.label9.TabIndex = 89;
            this.label9.Text = "Select Destination Folder";
            // 
            // pictureBox5
            // 
            this.pictureBox5.Image = global::WiFi_TH.Properties.Resources.usbdownload;
            this.pictureBox5.Location = new System.Drawing.Point(132, 63);
            this.pictureBox5.Name = "pictureBox5";
            this.pictureBox5.Size = new System.Drawing.Size(535, 175);
            this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pictureBox5.TabIndex = 1;
            this.pictureBox5.TabStop = false;
            // 
            // savetocloud
            // 
            this.savetocloud.BackColor = System.Drawing.Color.Transparent;
            this.savetocloud.Image = global::WiFi_TH.Properties.Resources.tickbox_off;
            this.savetocloud.Location = new System.Drawing.Point(630, 68);
            this.savetocloud.Name = "savetocloud";
            this.savetocloud.Size = new System.Drawing.Size(26, 24);
            this.savetocloud.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.savetocloud.TabIndex = 83;
            this.savetocloud.TabStop = false;
            this.savetocloud.Click += new System.EventHandler(this.savetocloud_Click);
            // 
            // pcDownloadOption
            // 
            this.pcDownloadOption.Controls.Add(this.browseBtn);
            this.pcDownloadOption.Controls.Add(this.saveToFolder);
            this.pcDownloadOption.Controls.Add(this.pictureBox7);
            this.pcDownloadOption.Controls.Add(this.label9);
            this.pcDownloadOption.Location = new System.Drawing.Point(10, 256);
            this.pcDownloadOption.Name = "pcDownloadOption";
            this.pcDownloadOption.Size = new System.Drawing.Size(778, 132);
            this.pcDownloadOption.TabIndex = 0;
            // 
            // savetocloud_chk
            // 
            this.savetocloud_chk.AutoSize = true;
            this.savetocloud_chk.Location = new System.Drawing.Point(682, 76);
            this.savetocloud_chk.Name = "savetocloud_chk";
            this.savetocloud_chk.Size = new System.Drawing.Size(53, 17);
            this.savetocloud_chk.TabIndex = 85;
            this.savetocloud_chk.Text = "Cloud";
            this.savetocloud_chk.UseVisualStyleBackColor = true;
            this.savetocloud_chk.Visible = false;
            this.savetocloud_chk.CheckedChanged += new System.EventHandler(this.savetocloud_chk_CheckedChanged);
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.BackColor = System.Drawing.Color.Transparent;
            this.label8.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label8.ForeColor = System.Drawing.Color.White;
            this.label8.Location = new System.Drawing.Point(101, 402);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(238, 17);
            this.label8.TabIndex = 98;
            this.label8.Text = "Reset and clear my device after download";
            // 
            // resetChk
            // 
            this.resetChk.AutoSize = true;
            this.resetChk.Location = new System.Drawing.Point(49, 404);
            this.resetChk.Name = "resetChk";
            this.resetChk.Size = new System.Drawing.Size(15, 14);
            this.resetChk.TabIndex = 97;
            this.resetChk.UseVisualStyleBackColor = true;
            this.resetChk.Visible = false;
            this.resetChk.CheckedChanged += new System.EventHandler(this.resetChk_CheckedChanged);
            // 
            // resetCheck
            // 
            this.resetCheck.BackColor = System.Drawing.Color.Transparent;
            this.resetCheck.Image = global::WiFi_TH.Properties.Resources.tickbox_off;
            this.resetCheck.Location = new System.Drawing.Point(73, 394);
            this.resetCheck.Name = "resetCheck";
            this.resetCheck.Size = new System.Drawing.Size(26, 24);
            this.resetCheck.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.resetCheck.TabIndex = 96;
            this.resetCheck.TabStop = false;
            this.resetCheck.Click += new System.EventHandler(this.resetCheck_Click);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.BackColor = System.Drawing.Color.Transparent;
            this.label2.Cursor = System.Windows.Forms.Cursors.Default;
            this.label2.Font = new System.Drawing.Font("Franklin Gothic Medium", 14.25F);
            this.label2.ForeColor = System.Drawing.Color.White;
            this.label2.Location = new System.Drawing.Point(12, 12);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(129, 24);
            this.label2.TabIndex = 99;
            this.label2.Text = "USB Download";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.BackColor = System.Drawing.Color.Transparent;
            this.label1.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.White;
            this.label1.Location = new System.Drawing.Point(149, 93);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(133, 17);
            this.label1.TabIndex = 100;
            this.label1.Text = "Sync Data to the Cloud";
            this.label1.Visible = false;
            // 
            // USBDownload1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.ClientSize = new System.Drawing.Size(800, 489);
            this.ControlBox = false;
            this.Controls.Add(this.DownloadPanel);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.resetChk);
            this.Controls.Add(this.resetCheck);
            this.Controls.Add(this.sensorversions);
            this.Controls.Add(this.nextoff);
            this.Controls.Add(this.canceloff);
            this.Controls.Add(this.pcOptions);
            this.Controls.Add(this.savetopc_chk);
            this.Controls.Add(this.savetocloud_chk);
            this.Controls.Add(this.savetopc);
            this.Controls.Add(this.savetocloud);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label4);
            this.DoubleBuffered = true;
            this.ForeColor = System.Drawing.Color.White;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Name = "USBDownload1";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "USBDownload1";
            this.Load += new System.EventHandler(this.USBDownload1_Load);
            this.Shown += new System.EventHandler(this.USBDownload1_Shown);
            this.Click += new System.EventHandler(this.USBDownload1_Click);
            ((System.ComponentModel.ISupportInitialize)(this.savetopc)).EndInit();
            this.pcOptions.ResumeLayout(false);
            this.pcOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox6)).EndInit();
            this.timePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.delayDropDown)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempf_off)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.tempc_off)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
            this.nextoff.ResumeLayout(false);
            this.canceloff.ResumeLayout(false);
            this.DownloadPanel.ResumeLayout(false);
            this.browseBtn.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.savetocloud)).EndInit();
            this.pcDownloadOption.ResumeLayout(false);
            this.pcDownloadOption.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.resetCheck)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.PictureBox savetopc;
        private System.Windows.Forms.CheckBox savetopc_chk;
        private System.Windows.Forms.Panel pcOptions;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.PictureBox tempf_off;
        private System.Windows.Forms.PictureBox tempc_off;
        private System.Windows.Forms.PictureBox pictureBox2;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.PictureBox pictureBox3;
        private System.Windows.Forms.PictureBox delayDropDown;
        private System.Windows.Forms.TextBox timetext;
        private System.Windows.Forms.Panel timePanel;
        private System.Windows.Forms.Label timeLbl_utc;
        private System.Windows.Forms.Label timeLbl_pc;
        private System.Windows.Forms.TextBox selectedTemp;
        private System.Windows.Forms.Label selectedTempLab;
        private System.Windows.Forms.PictureBox pictureBox4;
        private System.Windows.Forms.PictureBox pictureBox6;
        private System.Windows.Forms.Panel nextoff;
        private System.Windows.Forms.Label nextbutlab;
        private System.Windows.Forms.Panel canceloff;
        private System.Windows.Forms.Label cancelbutlab;
        private System.Windows.Forms.Label sensorversions;
        private System.Windows.Forms.Panel DownloadPanel;
        private System.Windows.Forms.Panel pcDownloadOption;
        private System.Windows.Forms.PictureBox pictureBox5;
        private System.Windows.Forms.PictureBox savetocloud;
        private System.Windows.Forms.CheckBox savetocloud_chk;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.TextBox saveToFolder;
        private System.Windows.Forms.PictureBox pictureBox7;
        private System.Windows.Forms.Panel browseBtn;
        private System.Windows.Forms.Label browseBtnLbl;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.CheckBox resetChk;
        private System.Windows.Forms.PictureBox resetCheck;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;

    }
}
