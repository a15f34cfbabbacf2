namespace WiFi_TH {
	partial class networks {
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Panel Outerpanel;
	private System.Windows.Forms.Panel innerPanel;
	private CustomControls.CustomScrollbar customScrollbar1;
	private System.Windows.Forms.PictureBox pictureBox1;
	private System.Windows.Forms.PictureBox pictureBox2;
	private System.Windows.Forms.Label label1;
	private System.Windows.Forms.Label label2;
	private System.Windows.Forms.Panel securitypanel;
	private System.Windows.Forms.Label label3;
	private System.Windows.Forms.TextBox password;
	private System.Windows.Forms.PictureBox pictureBox3;
	private System.Windows.Forms.PictureBox connecton;
	private System.Windows.Forms.Panel connectpanel;
	private System.Windows.Forms.PictureBox connectoff;
	private System.Windows.Forms.Label sensorversions;
	private System.Windows.Forms.CheckBox testpass;
	private System.Windows.Forms.Timer fftimer;
	private System.Windows.Forms.Panel panel1;
	private System.Windows.Forms.TextBox realhostip;
	private System.Windows.Forms.Label label6;
	private System.Windows.Forms.TextBox subnet;
	private System.Windows.Forms.Label label5;
	private System.Windows.Forms.TextBox sensorip;
	private System.Windows.Forms.Label label4;
	private System.Windows.Forms.TextBox hostip;
	private System.Windows.Forms.TextBox keyno;
	private System.Windows.Forms.PictureBox keynobox;
	private System.Windows.Forms.Label keylabel;
	private System.Windows.Forms.Panel keynolist;
	private System.Windows.Forms.Label keynoopt3;
	private System.Windows.Forms.Label keynoopt2;
	private System.Windows.Forms.Label keynoopt1;
	private System.Windows.Forms.Timer droptimer;
	private System.Windows.Forms.CheckBox checkBox1;
	private System.Windows.Forms.CheckBox rememberpass;
	private System.Windows.Forms.Panel otherpanel;
	private System.Windows.Forms.CheckBox otherrememberpass;
	private System.Windows.Forms.CheckBox othershowchars;
	private System.Windows.Forms.TextBox otherpassword;
	private System.Windows.Forms.PictureBox pictureBox5;
	private System.Windows.Forms.Label label8;
	private System.Windows.Forms.TextBox otherssid;
	private System.Windows.Forms.PictureBox pictureBox4;
	private System.Windows.Forms.Label label7;
	private BlueActivity.Controls.AlphaGradientPanel warnpanel;
	private BlueActivity.Controls.ColorWithAlpha colorWithAlpha1;
	private System.Windows.Forms.Label label11;
	private System.Windows.Forms.LinkLabel linkLabel1;
	private System.Windows.Forms.Label label12;
	private System.Windows.Forms.Label label10;
	private System.Windows.Forms.TextBox othersecurity;
	private System.Windows.Forms.PictureBox lowAlarmDropDown;
	private System.Windows.Forms.Panel othersecPanel;
	private System.Windows.Forms.Label otherenterprise, othernone, otherwpa2, otherwpa, otherwep;
	private System.Windows.Forms.Label label9;
	private System.Windows.Forms.Label label13;
	private System.Windows.Forms.Panel enterprisepanel;
	private System.Windows.Forms.Label entauth_peap;
	private System.Windows.Forms.Label entauth_fast;
	private System.Windows.Forms.Label entauth_ttls;
	private System.Windows.Forms.TextBox ent_authentication;
	private System.Windows.Forms.PictureBox entauthcombobox;
	private System.Windows.Forms.Panel entauthpanel;
	private System.Windows.Forms.TextBox ent_username;
	private System.Windows.Forms.PictureBox pictureBox8;
	private System.Windows.Forms.Label label18;
	private System.Windows.Forms.CheckBox ent_rememberpass;
	private System.Windows.Forms.CheckBox ent_showchar;
	private System.Windows.Forms.TextBox ent_password;
	private System.Windows.Forms.PictureBox pictureBox9;
	private System.Windows.Forms.Label label19;
	private System.Windows.Forms.TextBox otherusername;
	private System.Windows.Forms.PictureBox pictureBox7;
	private System.Windows.Forms.Label label14;
	private System.Windows.Forms.Label label15;
	private System.Windows.Forms.TextBox otherauthentication;
	private System.Windows.Forms.PictureBox otherauthbox;
	private System.Windows.Forms.Panel otherauthpanel;
	private System.Windows.Forms.Label otherauthpeap;
	private System.Windows.Forms.Label otherauthfast;
	private System.Windows.Forms.Label otherauthttls;
	private System.Windows.Forms.Label label16;
	private System.Windows.Forms.CheckBox advanced;
    private System.Windows.Forms.Panel adaptorpanel;
    private System.Windows.Forms.ComboBox adaptor;
    private System.Windows.Forms.Label label17;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Panel canceloff;
    private System.Windows.Forms.Label cancelbutlab;
    private System.Windows.Forms.Panel nextoff;
    private System.Windows.Forms.Label nextbutlab;
    private System.Windows.Forms.Panel pictureBox6;
    private System.Windows.Forms.Label label20;

	protected override void Dispose(bool disposing) {
		if (disposing && components != null) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	#region Windows Form Designer generated code

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent() {
		this.components = new System.ComponentModel.Container();
		System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(networks));
		this.Outerpanel = new System.Windows.Forms.Panel();
		this.innerPanel = new System.Windows.Forms.Panel();
		this.label1 = new System.Windows.Forms.Label();
		this.label2 = new System.Windows.Forms.Label();
		this.securitypanel = new System.Windows.Forms.Panel();
		this.rememberpass = new System.Windows.Forms.CheckBox();
		this.keylabel = new System.Windows.Forms.Label();
		this.keyno = new System.Windows.Forms.TextBox();
		this.keynobox = new System.Windows.Forms.PictureBox();
		this.password = new System.Windows.Forms.TextBox();
		this.pictureBox3 = new System.Windows.Forms.PictureBox();
		this.label3 = new System.Windows.Forms.Label();
		this.checkBox1 = new System.Windows.Forms.CheckBox();
		this.connectpanel = new System.Windows.Forms.Panel();
		this.connectoff = new System.Windows.Forms.PictureBox();
		this.connecton = new System.Windows.Forms.PictureBox();
		this.testpass = new System.Windows.Forms.CheckBox();
		this.fftimer = new System.Windows.Forms.Timer(this.components);
		this.panel1 = new System.Windows.Forms.Panel();
		this.realhostip = new System.Windows.Forms.TextBox();
		this.label6 = new System.Windows.Forms.Label();
		this.subnet = new System.Windows.Forms.TextBox();
		this.label5 = new System.Windows.Forms.Label();
		this.sensorip = new System.Windows.Forms.TextBox();
		this.label4 = new System.Windows.Forms.Label();
		this.hostip = new System.Windows.Forms.TextBox();
		this.droptimer = new System.Windows.Forms.Timer(this.components);
		this.keynolist = new System.Windows.Forms.Panel();
		this.keynoopt3 = new System.Windows.Forms.Label();
		this.keynoopt2 = new System.Windows.Forms.Label();
		this.keynoopt1 = new System.Windows.Forms.Label();
		this.sensorversions = new System.Windows.Forms.Label();
		this.otherpanel = new System.Windows.Forms.Panel();
		this.label15 = new System.Windows.Forms.Label();
		this.otherauthpanel = new System.Windows.Forms.Panel();
		this.otherauthpeap = new System.Windows.Forms.Label();
		this.otherauthfast = new System.Windows.Forms.Label();
		this.otherauthttls = new System.Windows.Forms.Label();
		this.otherauthentication = new System.Windows.Forms.TextBox();
		this.otherauthbox = new System.Windows.Forms.PictureBox();
		this.otherusername = new System.Windows.Forms.TextBox();
		this.othersecPanel = new System.Windows.Forms.Panel();
		this.otherenterprise = new System.Windows.Forms.Label();
		this.othernone = new System.Windows.Forms.Label();
		this.otherwpa2 = new System.Windows.Forms.Label();
		this.otherwpa = new System.Windows.Forms.Label();
		this.otherwep = new System.Windows.Forms.Label();
		this.pictureBox7 = new System.Windows.Forms.PictureBox();
		this.label14 = new System.Windows.Forms.Label();
		this.label9 = new System.Windows.Forms.Label();
		this.othersecurity = new System.Windows.Forms.TextBox();
		this.lowAlarmDropDown = new System.Windows.Forms.PictureBox();
		this.otherssid = new System.Windows.Forms.TextBox();
		this.pictureBox4 = new System.Windows.Forms.PictureBox();
		this.label7 = new System.Windows.Forms.Label();
		this.otherrememberpass = new System.Windows.Forms.CheckBox();
		this.othershowchars = new System.Windows.Forms.CheckBox();
		this.otherpassword = new System.Windows.Forms.TextBox();
		this.pictureBox5 = new System.Windows.Forms.PictureBox();
		this.label8 = new System.Windows.Forms.Label();
		this.warnpanel = new BlueActivity.Controls.AlphaGradientPanel();
		this.colorWithAlpha1 = new BlueActivity.Controls.ColorWithAlpha();
		this.pictureBox6 = new System.Windows.Forms.Panel();
		this.label20 = new System.Windows.Forms.Label();
		this.label12 = new System.Windows.Forms.Label();
		this.label10 = new System.Windows.Forms.Label();
		this.linkLabel1 = new System.Windows.Forms.LinkLabel();
		this.label11 = new System.Windows.Forms.Label();
		this.pictureBox2 = new System.Windows.Forms.PictureBox();
		this.pictureBox1 = new System.Windows.Forms.PictureBox();
		this.customScrollbar1 = new CustomControls.CustomScrollbar();
		this.advanced = new System.Windows.Forms.CheckBox();
		this.enterprisepanel = new System.Windows.Forms.Panel();
		this.label13 = new System.Windows.Forms.Label();
		this.entauthpanel = new System.Windows.Forms.Panel();
		this.entauth_peap = new System.Windows.Forms.Label();
		this.entauth_fast = new System.Windows.Forms.Label();
		this.entauth_ttls = new System.Windows.Forms.Label();
		this.ent_authentication = new System.Windows.Forms.TextBox();
		this.entauthcombobox = new System.Windows.Forms.PictureBox();
		this.ent_username = new System.Windows.Forms.TextBox();
		this.pictureBox8 = new System.Windows.Forms.PictureBox();
		this.label18 = new System.Windows.Forms.Label();
		this.ent_rememberpass = new System.Windows.Forms.CheckBox();
		this.ent_showchar = new System.Windows.Forms.CheckBox();
		this.ent_password = new System.Windows.Forms.TextBox();
		this.pictureBox9 = new System.Windows.Forms.PictureBox();
		this.label19 = new System.Windows.Forms.Label();
		this.label16 = new System.Windows.Forms.Label();
        this.adaptorpanel = new System.Windows.Forms.Panel();
        this.label17 = new System.Windows.Forms.Label();
        this.adaptor = new System.Windows.Forms.ComboBox();
        this.panel2 = new System.Windows.Forms.Panel();
        this.canceloff = new System.Windows.Forms.Panel();
        this.cancelbutlab = new System.Windows.Forms.Label();
        this.nextoff = new System.Windows.Forms.Panel();
        this.nextbutlab = new System.Windows.Forms.Label();
		this.Outerpanel.SuspendLayout();
		this.securitypanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.keynobox)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).BeginInit();
		this.connectpanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.connectoff)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.connecton)).BeginInit();
		this.panel1.SuspendLayout();
		this.keynolist.SuspendLayout();
		this.otherpanel.SuspendLayout();
		this.otherauthpanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.otherauthbox)).BeginInit();
		this.othersecPanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.lowAlarmDropDown)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).BeginInit();
		this.warnpanel.SuspendLayout();
		this.pictureBox6.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
		this.enterprisepanel.SuspendLayout();
		this.entauthpanel.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)(this.entauthcombobox)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).BeginInit();
		((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).BeginInit();
        this.adaptorpanel.SuspendLayout();
        this.panel2.SuspendLayout();
        this.canceloff.SuspendLayout();
        this.nextoff.SuspendLayout();
        this.SuspendLayout();
        // 
        // Outerpanel
        // 
        this.Outerpanel.BackColor = System.Drawing.Color.Black;
        this.Outerpanel.Controls.Add(this.innerPanel);
        this.Outerpanel.Location = new System.Drawing.Point(150, 78);
        this.Outerpanel.Name = "Outerpanel";
        this.Outerpanel.Size = new System.Drawing.Size(480, 235);
        this.Outerpanel.TabIndex = 0;
        // 
        // innerPanel
        // 
        this.innerPanel.AutoScroll = true;
        this.innerPanel.BackColor = System.Drawing.Color.Black;
        this.innerPanel.Location = new System.Drawing.Point(0, 0);
        this.innerPanel.Name = "innerPanel";
        this.innerPanel.Size = new System.Drawing.Size(498, 233);
        this.innerPanel.TabIndex = 0;
        // 
        // label1
        // 
        this.label1.BackColor = System.Drawing.Color.Transparent;
        this.label1.Cursor = System.Windows.Forms.Cursors.Hand;
        this.label1.Font = new System.Drawing.Font("Franklin Gothic Medium", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label1.ForeColor = System.Drawing.Color.White;
        this.label1.Location = new System.Drawing.Point(709, 94);
        this.label1.Name = "label1";
        this.label1.Size = new System.Drawing.Size(69, 34);
        this.label1.TabIndex = 9;
        this.label1.Text = "Refresh Connections";
        this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        this.label1.Click += new System.EventHandler(this.pictureBox2_Click);
        // 
        // label2
        // 
        this.label2.AutoSize = true;
        this.label2.BackColor = System.Drawing.Color.Transparent;
        this.label2.Cursor = System.Windows.Forms.Cursors.Hand;
        this.label2.Font = new System.Drawing.Font("Franklin Gothic Medium", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label2.ForeColor = System.Drawing.Color.White;
        this.label2.Location = new System.Drawing.Point(148, 54);
        this.label2.Name = "label2";
        this.label2.Size = new System.Drawing.Size(312, 21);
        this.label2.TabIndex = 22;
        this.label2.Text = "Select a wireless network for your sensor:";
        // 
        // securitypanel
        // 
        this.securitypanel.BackColor = System.Drawing.Color.Transparent;
        this.securitypanel.Controls.Add(this.rememberpass);
        this.securitypanel.Controls.Add(this.keylabel);
        this.securitypanel.Controls.Add(this.keyno);
        this.securitypanel.Controls.Add(this.keynobox);
        this.securitypanel.Controls.Add(this.password);
        this.securitypanel.Controls.Add(this.pictureBox3);
        this.securitypanel.Controls.Add(this.label3);
        this.securitypanel.Controls.Add(this.checkBox1);
        this.securitypanel.Location = new System.Drawing.Point(152, 317);
        this.securitypanel.Name = "securitypanel";
        this.securitypanel.Size = new System.Drawing.Size(413, 63);
        this.securitypanel.TabIndex = 23;
        this.securitypanel.Visible = false;
        this.securitypanel.MouseEnter += new System.EventHandler(this.securitypanel_MouseEnter);
        // 
        // rememberpass
        // 
        this.rememberpass.AutoSize = true;
        this.rememberpass.Checked = true;
        this.rememberpass.CheckState = System.Windows.Forms.CheckState.Checked;
        this.rememberpass.ForeColor = System.Drawing.Color.White;
        this.rememberpass.Location = new System.Drawing.Point(178, 39);
        this.rememberpass.Name = "rememberpass";
        this.rememberpass.Size = new System.Drawing.Size(126, 17);
        this.rememberpass.TabIndex = 7;
        this.rememberpass.Text = "Remember Password";
        this.rememberpass.UseVisualStyleBackColor = true;
        // 
        // keylabel
        // 
        this.keylabel.AutoSize = true;
        this.keylabel.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
        this.keylabel.ForeColor = System.Drawing.Color.White;
        this.keylabel.Location = new System.Drawing.Point(305, 13);
        this.keylabel.Name = "keylabel";
        this.keylabel.Size = new System.Drawing.Size(31, 17);
        this.keylabel.TabIndex = 5;
        this.keylabel.Text = "Key:";
        // 
        // keyno
        // 
        this.keyno.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
        this.keyno.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.keyno.Cursor = System.Windows.Forms.Cursors.Hand;
        this.keyno.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
        this.keyno.ForeColor = System.Drawing.Color.White;
        this.keyno.Location = new System.Drawing.Point(345, 14);
        this.keyno.Name = "keyno";
        this.keyno.ReadOnly = true;
        this.keyno.Size = new System.Drawing.Size(20, 15);
        this.keyno.TabIndex = 4;
        this.keyno.Text = "1";
        this.keyno.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
        this.keyno.MouseEnter += new System.EventHandler(this.keynolist_MouseEnter);
        // 
        // keynobox
        // 
        this.keynobox.Image = global::WiFi_TH.Properties.Resources.dropDownShort;
        this.keynobox.Location = new System.Drawing.Point(341, 13);
        this.keynobox.Name = "keynobox";
        this.keynobox.Size = new System.Drawing.Size(66, 25);
        this.keynobox.TabIndex = 3;
        this.keynobox.TabStop = false;
        this.keynobox.Click += new System.EventHandler(this.keynobox_Click);
        this.keynobox.MouseEnter += new System.EventHandler(this.keynolist_MouseEnter);
        // 
        // password
        // 
        this.password.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
        this.password.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.password.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.password.ForeColor = System.Drawing.Color.White;
        this.password.Location = new System.Drawing.Point(69, 13);
        this.password.MaxLength = 64;
        this.password.Name = "password";
        this.password.Size = new System.Drawing.Size(207, 15);
        this.password.TabIndex = 2;
        this.password.TextChanged += new System.EventHandler(this.password_TextChanged);
        this.password.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.password_KeyPress);
        this.password.MouseEnter += new System.EventHandler(this.securitypanel_MouseEnter);
        // 
        // pictureBox3
        // 
        this.pictureBox3.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox3.Image")));
        this.pictureBox3.Location = new System.Drawing.Point(65, 8);
        this.pictureBox3.Name = "pictureBox3";
        this.pictureBox3.Size = new System.Drawing.Size(216, 25);
        this.pictureBox3.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pictureBox3.TabIndex = 1;
        this.pictureBox3.TabStop = false;
        // 
        // label3
        // 
        this.label3.AutoSize = true;
        this.label3.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label3.ForeColor = System.Drawing.Color.White;
        this.label3.Location = new System.Drawing.Point(-2, 13);
        this.label3.Name = "label3";
        this.label3.Size = new System.Drawing.Size(65, 17);
        this.label3.TabIndex = 0;
        this.label3.Text = "Password:";
        this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // checkBox1
        // 
        this.checkBox1.AutoSize = true;
        this.checkBox1.ForeColor = System.Drawing.Color.White;
        this.checkBox1.Location = new System.Drawing.Point(65, 39);
        this.checkBox1.Name = "checkBox1";
        this.checkBox1.Size = new System.Drawing.Size(107, 17);
        this.checkBox1.TabIndex = 6;
        this.checkBox1.Text = "Show Characters";
        this.checkBox1.UseVisualStyleBackColor = true;
        this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
        // 
        // connectpanel
        // 
        this.connectpanel.BackColor = System.Drawing.Color.Transparent;
        this.connectpanel.Controls.Add(this.connectoff);
        this.connectpanel.Controls.Add(this.connecton);
        this.connectpanel.Location = new System.Drawing.Point(567, 317);
        this.connectpanel.Name = "connectpanel";
        this.connectpanel.Size = new System.Drawing.Size(81, 48);
        this.connectpanel.TabIndex = 24;
        this.connectpanel.Visible = false;
        this.connectpanel.MouseEnter += new System.EventHandler(this.securitypanel_MouseEnter);
        // 
        // connectoff
        // 
        this.connectoff.Cursor = System.Windows.Forms.Cursors.Hand;
        this.connectoff.Image = global::WiFi_TH.Properties.Resources.connectoff;
        this.connectoff.Location = new System.Drawing.Point(0, 8);
        this.connectoff.Name = "connectoff";
        this.connectoff.Size = new System.Drawing.Size(75, 25);
        this.connectoff.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.connectoff.TabIndex = 4;
        this.connectoff.TabStop = false;
        this.connectoff.Click += new System.EventHandler(this.connectoff_Click);
        // 
        // connecton
        // 
        this.connecton.Cursor = System.Windows.Forms.Cursors.Hand;
        this.connecton.Image = global::WiFi_TH.Properties.Resources.connecton;
        this.connecton.Location = new System.Drawing.Point(0, 8);
        this.connecton.Name = "connecton";
        this.connecton.Size = new System.Drawing.Size(75, 25);
        this.connecton.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.connecton.TabIndex = 3;
        this.connecton.TabStop = false;
        // 
        // testpass
        // 
        this.testpass.AutoSize = true;
        this.testpass.BackColor = System.Drawing.Color.Transparent;
        this.testpass.ForeColor = System.Drawing.Color.White;
        this.testpass.Location = new System.Drawing.Point(636, 385);
        this.testpass.Name = "testpass";
        this.testpass.Size = new System.Drawing.Size(85, 17);
        this.testpass.TabIndex = 25;
        this.testpass.Text = "Passed Test";
        this.testpass.UseVisualStyleBackColor = false;
        this.testpass.Visible = false;
        // 
        // fftimer
        // 
        this.fftimer.Interval = 500;
        this.fftimer.Tick += new System.EventHandler(this.fftimer_Tick);
        // 
        // panel1
        // 
        this.panel1.BackColor = System.Drawing.Color.Transparent;
        this.panel1.Controls.Add(this.realhostip);
        this.panel1.Controls.Add(this.label6);
        this.panel1.Controls.Add(this.subnet);
        this.panel1.Controls.Add(this.label5);
        this.panel1.Controls.Add(this.sensorip);
        this.panel1.Controls.Add(this.label4);
        this.panel1.Controls.Add(this.hostip);
        this.panel1.Location = new System.Drawing.Point(11, 184);
        this.panel1.Name = "panel1";
        this.panel1.Size = new System.Drawing.Size(133, 94);
        this.panel1.TabIndex = 27;
        this.panel1.Visible = false;
        // 
        // realhostip
        // 
        this.realhostip.Location = new System.Drawing.Point(96, 13);
        this.realhostip.Name = "realhostip";
        this.realhostip.Size = new System.Drawing.Size(12, 20);
        this.realhostip.TabIndex = 6;
        // 
        // label6
        // 
        this.label6.AutoSize = true;
        this.label6.ForeColor = System.Drawing.Color.White;
        this.label6.Location = new System.Drawing.Point(27, 68);
        this.label6.Name = "label6";
        this.label6.Size = new System.Drawing.Size(44, 13);
        this.label6.TabIndex = 5;
        this.label6.Text = "Subnet:";
        // 
        // subnet
        // 
        this.subnet.Location = new System.Drawing.Point(78, 65);
        this.subnet.Name = "subnet";
        this.subnet.Size = new System.Drawing.Size(49, 20);
        this.subnet.TabIndex = 4;
        // 
        // label5
        // 
        this.label5.AutoSize = true;
        this.label5.ForeColor = System.Drawing.Color.White;
        this.label5.Location = new System.Drawing.Point(16, 42);
        this.label5.Name = "label5";
        this.label5.Size = new System.Drawing.Size(56, 13);
        this.label5.TabIndex = 3;
        this.label5.Text = "Sensor IP:";
        // 
        // sensorip
        // 
        this.sensorip.Location = new System.Drawing.Point(78, 39);
        this.sensorip.Name = "sensorip";
        this.sensorip.Size = new System.Drawing.Size(49, 20);
        this.sensorip.TabIndex = 2;
        // 
        // label4
        // 
        this.label4.AutoSize = true;
        this.label4.ForeColor = System.Drawing.Color.White;
        this.label4.Location = new System.Drawing.Point(27, 16);
        this.label4.Name = "label4";
        this.label4.Size = new System.Drawing.Size(45, 13);
        this.label4.TabIndex = 1;
        this.label4.Text = "Host IP:";
        // 
        // hostip
        // 
        this.hostip.Location = new System.Drawing.Point(78, 13);
        this.hostip.Name = "hostip";
        this.hostip.Size = new System.Drawing.Size(12, 20);
        this.hostip.TabIndex = 0;
        // 
        // droptimer
        // 
        this.droptimer.Interval = 1300;
        this.droptimer.Tick += new System.EventHandler(this.droptimer_Tick);
        // 
        // keynolist
        // 
        this.keynolist.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
        this.keynolist.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        this.keynolist.Controls.Add(this.keynoopt3);
        this.keynolist.Controls.Add(this.keynoopt2);
        this.keynolist.Controls.Add(this.keynoopt1);
        this.keynolist.Location = new System.Drawing.Point(493, 350);
        this.keynolist.Name = "keynolist";
        this.keynolist.Size = new System.Drawing.Size(60, 75);
        this.keynolist.TabIndex = 28;
        this.keynolist.Visible = false;
        this.keynolist.MouseEnter += new System.EventHandler(this.keynolist_MouseEnter);
        // 
        // keynoopt3
        // 
        this.keynoopt3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
        this.keynoopt3.Cursor = System.Windows.Forms.Cursors.Hand;
        this.keynoopt3.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
        this.keynoopt3.ForeColor = System.Drawing.Color.White;
        this.keynoopt3.Location = new System.Drawing.Point(5, 54);
        this.keynoopt3.Name = "keynoopt3";
        this.keynoopt3.Size = new System.Drawing.Size(20, 15);
        this.keynoopt3.TabIndex = 31;
        this.keynoopt3.Text = "1";
        this.keynoopt3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.keynoopt3.Click += new System.EventHandler(this.keynoopt1_TextChanged);
        this.keynoopt3.MouseEnter += new System.EventHandler(this.keynolist_MouseEnter);
        // 
        // keynoopt2
        // 
        this.keynoopt2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
        this.keynoopt2.Cursor = System.Windows.Forms.Cursors.Hand;
        this.keynoopt2.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
        this.keynoopt2.ForeColor = System.Drawing.Color.White;
        this.keynoopt2.Location = new System.Drawing.Point(5, 29);
        this.keynoopt2.Name = "keynoopt2";
        this.keynoopt2.Size = new System.Drawing.Size(20, 15);
        this.keynoopt2.TabIndex = 30;
        this.keynoopt2.Text = "1";
        this.keynoopt2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.keynoopt2.Click += new System.EventHandler(this.keynoopt1_TextChanged);
        this.keynoopt2.MouseEnter += new System.EventHandler(this.keynolist_MouseEnter);
        // 
        // keynoopt1
        // 
        this.keynoopt1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
        this.keynoopt1.Cursor = System.Windows.Forms.Cursors.Hand;
        this.keynoopt1.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
        this.keynoopt1.ForeColor = System.Drawing.Color.White;
        this.keynoopt1.Location = new System.Drawing.Point(5, 5);
        this.keynoopt1.Name = "keynoopt1";
        this.keynoopt1.Size = new System.Drawing.Size(20, 15);
        this.keynoopt1.TabIndex = 29;
        this.keynoopt1.Text = "1";
        this.keynoopt1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.keynoopt1.Click += new System.EventHandler(this.keynoopt1_TextChanged);
        this.keynoopt1.MouseEnter += new System.EventHandler(this.keynolist_MouseEnter);
        // 
        // sensorversions
        // 
        this.sensorversions.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
        this.sensorversions.BackColor = System.Drawing.Color.Transparent;
        this.sensorversions.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.sensorversions.ForeColor = System.Drawing.Color.White;
        this.sensorversions.Location = new System.Drawing.Point(4, 422);
        this.sensorversions.Name = "sensorversions";
        this.sensorversions.Size = new System.Drawing.Size(792, 17);
        this.sensorversions.TabIndex = 29;
        this.sensorversions.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        // 
        // otherpanel
        // 
        this.otherpanel.BackColor = System.Drawing.Color.Transparent;
        this.otherpanel.Controls.Add(this.label15);
        this.otherpanel.Controls.Add(this.otherauthpanel);
        this.otherpanel.Controls.Add(this.otherauthentication);
        this.otherpanel.Controls.Add(this.otherauthbox);
        this.otherpanel.Controls.Add(this.otherusername);
        this.otherpanel.Controls.Add(this.othersecPanel);
        this.otherpanel.Controls.Add(this.pictureBox7);
        this.otherpanel.Controls.Add(this.label14);
        this.otherpanel.Controls.Add(this.label9);
        this.otherpanel.Controls.Add(this.othersecurity);
        this.otherpanel.Controls.Add(this.lowAlarmDropDown);
        this.otherpanel.Controls.Add(this.otherssid);
        this.otherpanel.Controls.Add(this.pictureBox4);
        this.otherpanel.Controls.Add(this.label7);
        this.otherpanel.Controls.Add(this.otherrememberpass);
        this.otherpanel.Controls.Add(this.othershowchars);
        this.otherpanel.Controls.Add(this.otherpassword);
        this.otherpanel.Controls.Add(this.pictureBox5);
        this.otherpanel.Controls.Add(this.label8);
        this.otherpanel.Location = new System.Drawing.Point(134, 317);
        this.otherpanel.Name = "otherpanel";
        this.otherpanel.Size = new System.Drawing.Size(649, 120);
        this.otherpanel.TabIndex = 24;
        this.otherpanel.Visible = false;
        // 
        // label15
        // 
        this.label15.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label15.ForeColor = System.Drawing.Color.White;
        this.label15.Location = new System.Drawing.Point(423, 9);
        this.label15.Name = "label15";
        this.label15.Size = new System.Drawing.Size(99, 20);
        this.label15.TabIndex = 93;
        this.label15.Text = "Authentication:";
        this.label15.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.label15.Visible = false;
        // 
        // otherauthpanel
        // 
        this.otherauthpanel.AutoScroll = true;
        this.otherauthpanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
        this.otherauthpanel.Controls.Add(this.otherauthpeap);
        this.otherauthpanel.Controls.Add(this.otherauthfast);
        this.otherauthpanel.Controls.Add(this.otherauthttls);
        this.otherauthpanel.Location = new System.Drawing.Point(528, 29);
        this.otherauthpanel.Name = "otherauthpanel";
        this.otherauthpanel.Size = new System.Drawing.Size(85, 58);
        this.otherauthpanel.TabIndex = 92;
        this.otherauthpanel.Visible = false;
        // 
        // otherauthpeap
        // 
        this.otherauthpeap.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
        this.otherauthpeap.Cursor = System.Windows.Forms.Cursors.Hand;
        this.otherauthpeap.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
        this.otherauthpeap.ForeColor = System.Drawing.Color.White;
        this.otherauthpeap.Location = new System.Drawing.Point(4, 3);
        this.otherauthpeap.Name = "otherauthpeap";
        this.otherauthpeap.Size = new System.Drawing.Size(76, 15);
        this.otherauthpeap.TabIndex = 33;
        this.otherauthpeap.Text = "PEAP";
        this.otherauthpeap.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.otherauthpeap.Click += new System.EventHandler(this.otherAuthOpt_Click);
        // 
        // otherauthfast
        // 
        this.otherauthfast.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
        this.otherauthfast.Cursor = System.Windows.Forms.Cursors.Hand;
        this.otherauthfast.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
        this.otherauthfast.ForeColor = System.Drawing.Color.White;
        this.otherauthfast.Location = new System.Drawing.Point(4, 37);
        this.otherauthfast.Name = "otherauthfast";
        this.otherauthfast.Size = new System.Drawing.Size(76, 15);
        this.otherauthfast.TabIndex = 31;
        this.otherauthfast.Text = "FAST";
        this.otherauthfast.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.otherauthfast.Click += new System.EventHandler(this.otherAuthOpt_Click);
        // 
        // otherauthttls
        // 
        this.otherauthttls.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
        this.otherauthttls.Cursor = System.Windows.Forms.Cursors.Hand;
        this.otherauthttls.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
        this.otherauthttls.ForeColor = System.Drawing.Color.White;
        this.otherauthttls.Location = new System.Drawing.Point(4, 20);
        this.otherauthttls.Name = "otherauthttls";
        this.otherauthttls.Size = new System.Drawing.Size(76, 15);
        this.otherauthttls.TabIndex = 30;
        this.otherauthttls.Text = "TTLS";
        this.otherauthttls.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.otherauthttls.Click += new System.EventHandler(this.otherAuthOpt_Click);
        // 
        // otherauthentication
        // 
        this.otherauthentication.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
        this.otherauthentication.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.otherauthentication.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.otherauthentication.ForeColor = System.Drawing.Color.White;
        this.otherauthentication.Location = new System.Drawing.Point(532, 11);
        this.otherauthentication.MaxLength = 2;
        this.otherauthentication.Name = "otherauthentication";
        this.otherauthentication.ReadOnly = true;
        this.otherauthentication.Size = new System.Drawing.Size(55, 15);
        this.otherauthentication.TabIndex = 90;
        this.otherauthentication.Visible = false;
        this.otherauthentication.Click += new System.EventHandler(this.otherauthbox_Click);
        // 
        // otherauthbox
        // 
        this.otherauthbox.BackColor = System.Drawing.Color.Transparent;
        this.otherauthbox.Image = global::WiFi_TH.Properties.Resources.dropDownShort1;
        this.otherauthbox.Location = new System.Drawing.Point(528, 10);
        this.otherauthbox.Name = "otherauthbox";
        this.otherauthbox.Size = new System.Drawing.Size(85, 18);
        this.otherauthbox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.otherauthbox.TabIndex = 91;
        this.otherauthbox.TabStop = false;
        this.otherauthbox.Visible = false;
        this.otherauthbox.Click += new System.EventHandler(this.otherauthbox_Click);
        // 
        // otherusername
        // 
        this.otherusername.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
        this.otherusername.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.otherusername.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.otherusername.ForeColor = System.Drawing.Color.White;
        this.otherusername.Location = new System.Drawing.Point(87, 41);
        this.otherusername.MaxLength = 32;
        this.otherusername.Name = "otherusername";
        this.otherusername.Size = new System.Drawing.Size(138, 15);
        this.otherusername.TabIndex = 85;
        this.otherusername.Visible = false;
        // 
        // othersecPanel
        // 
        this.othersecPanel.AutoScroll = true;
        this.othersecPanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
        this.othersecPanel.Controls.Add(this.otherenterprise);
        this.othersecPanel.Controls.Add(this.othernone);
        this.othersecPanel.Controls.Add(this.otherwpa2);
        this.othersecPanel.Controls.Add(this.otherwpa);
        this.othersecPanel.Controls.Add(this.otherwep);
        this.othersecPanel.Location = new System.Drawing.Point(301, 28);
        this.othersecPanel.Name = "othersecPanel";
        this.othersecPanel.Size = new System.Drawing.Size(85, 91);
        this.othersecPanel.TabIndex = 81;
        // 
        // otherenterprise
        // 
        this.otherenterprise.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
        this.otherenterprise.Cursor = System.Windows.Forms.Cursors.Hand;
        this.otherenterprise.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
        this.otherenterprise.ForeColor = System.Drawing.Color.White;
        this.otherenterprise.Location = new System.Drawing.Point(4, 71);
        this.otherenterprise.Name = "otherenterprise";
        this.otherenterprise.Size = new System.Drawing.Size(77, 15);
        this.otherenterprise.TabIndex = 34;
        this.otherenterprise.Text = "ENTERPRISE";
        this.otherenterprise.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.otherenterprise.Click += new System.EventHandler(this.otherwep_Click);
        // 
        // othernone
        // 
        this.othernone.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
        this.othernone.Cursor = System.Windows.Forms.Cursors.Hand;
        this.othernone.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
        this.othernone.ForeColor = System.Drawing.Color.White;
        this.othernone.Location = new System.Drawing.Point(4, 3);
        this.othernone.Name = "othernone";
        this.othernone.Size = new System.Drawing.Size(76, 15);
        this.othernone.TabIndex = 33;
        this.othernone.Text = "NONE";
        this.othernone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.othernone.Click += new System.EventHandler(this.othernone_Click);
        // 
        // otherwpa2
        // 
        this.otherwpa2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
        this.otherwpa2.Cursor = System.Windows.Forms.Cursors.Hand;
        this.otherwpa2.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
        this.otherwpa2.ForeColor = System.Drawing.Color.White;
        this.otherwpa2.Location = new System.Drawing.Point(4, 54);
        this.otherwpa2.Name = "otherwpa2";
        this.otherwpa2.Size = new System.Drawing.Size(76, 15);
        this.otherwpa2.TabIndex = 32;
        this.otherwpa2.Text = "WPA2";
        this.otherwpa2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.otherwpa2.Click += new System.EventHandler(this.otherwep_Click);
        // 
        // otherwpa
        // 
        this.otherwpa.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
        this.otherwpa.Cursor = System.Windows.Forms.Cursors.Hand;
        this.otherwpa.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
        this.otherwpa.ForeColor = System.Drawing.Color.White;
        this.otherwpa.Location = new System.Drawing.Point(4, 37);
        this.otherwpa.Name = "otherwpa";
        this.otherwpa.Size = new System.Drawing.Size(76, 15);
        this.otherwpa.TabIndex = 31;
        this.otherwpa.Text = "WPA";
        this.otherwpa.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.otherwpa.Click += new System.EventHandler(this.otherwep_Click);
        // 
        // otherwep
        // 
        this.otherwep.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
        this.otherwep.Cursor = System.Windows.Forms.Cursors.Hand;
        this.otherwep.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
        this.otherwep.ForeColor = System.Drawing.Color.White;
        this.otherwep.Location = new System.Drawing.Point(4, 20);
        this.otherwep.Name = "otherwep";
        this.otherwep.Size = new System.Drawing.Size(76, 15);
        this.otherwep.TabIndex = 30;
        this.otherwep.Text = "WEP";
        this.otherwep.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.otherwep.Click += new System.EventHandler(this.otherwep_Click);
        // 
        // pictureBox7
        // 
        this.pictureBox7.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox7.Image")));
        this.pictureBox7.Location = new System.Drawing.Point(83, 36);
        this.pictureBox7.Name = "pictureBox7";
        this.pictureBox7.Size = new System.Drawing.Size(147, 25);
        this.pictureBox7.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pictureBox7.TabIndex = 84;
        this.pictureBox7.TabStop = false;
        this.pictureBox7.Visible = false;
        // 
        // label14
        // 
        this.label14.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label14.ForeColor = System.Drawing.Color.White;
        this.label14.Location = new System.Drawing.Point(-27, 37);
        this.label14.Name = "label14";
        this.label14.Size = new System.Drawing.Size(108, 20);
        this.label14.TabIndex = 83;
        this.label14.Text = "Username:";
        this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        this.label14.Visible = false;
        // 
        // label9
        // 
        this.label9.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label9.ForeColor = System.Drawing.Color.White;
        this.label9.Location = new System.Drawing.Point(228, 9);
        this.label9.Name = "label9";
        this.label9.Size = new System.Drawing.Size(66, 20);
        this.label9.TabIndex = 82;
        this.label9.Text = "Security:";
        this.label9.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // othersecurity
        // 
        this.othersecurity.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
        this.othersecurity.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.othersecurity.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.othersecurity.ForeColor = System.Drawing.Color.White;
        this.othersecurity.Location = new System.Drawing.Point(305, 10);
        this.othersecurity.MaxLength = 2;
        this.othersecurity.Name = "othersecurity";
        this.othersecurity.ReadOnly = true;
        this.othersecurity.Size = new System.Drawing.Size(78, 15);
        this.othersecurity.TabIndex = 79;
        this.othersecurity.Click += new System.EventHandler(this.lowAlarmDropDown_Click);
        // 
        // lowAlarmDropDown
        // 
        this.lowAlarmDropDown.BackColor = System.Drawing.Color.Transparent;
        this.lowAlarmDropDown.Image = global::WiFi_TH.Properties.Resources.dropDownShort1;
        this.lowAlarmDropDown.Location = new System.Drawing.Point(301, 9);
        this.lowAlarmDropDown.Name = "lowAlarmDropDown";
        this.lowAlarmDropDown.Size = new System.Drawing.Size(111, 18);
        this.lowAlarmDropDown.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.lowAlarmDropDown.TabIndex = 80;
        this.lowAlarmDropDown.TabStop = false;
        this.lowAlarmDropDown.Click += new System.EventHandler(this.lowAlarmDropDown_Click);
        // 
        // otherssid
        // 
        this.otherssid.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
        this.otherssid.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.otherssid.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.otherssid.ForeColor = System.Drawing.Color.White;
        this.otherssid.Location = new System.Drawing.Point(87, 12);
        this.otherssid.MaxLength = 32;
        this.otherssid.Name = "otherssid";
        this.otherssid.Size = new System.Drawing.Size(138, 15);
        this.otherssid.TabIndex = 10;
        // 
        // pictureBox4
        // 
        this.pictureBox4.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox4.Image")));
        this.pictureBox4.Location = new System.Drawing.Point(83, 7);
        this.pictureBox4.Name = "pictureBox4";
        this.pictureBox4.Size = new System.Drawing.Size(147, 25);
        this.pictureBox4.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pictureBox4.TabIndex = 9;
        this.pictureBox4.TabStop = false;
        // 
        // label7
        // 
        this.label7.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label7.ForeColor = System.Drawing.Color.White;
        this.label7.Location = new System.Drawing.Point(-5, 8);
        this.label7.Name = "label7";
        this.label7.Size = new System.Drawing.Size(86, 20);
        this.label7.TabIndex = 8;
        this.label7.Text = "Name (SSID):";
        this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // otherrememberpass
        // 
        this.otherrememberpass.AutoSize = true;
        this.otherrememberpass.Checked = true;
        this.otherrememberpass.CheckState = System.Windows.Forms.CheckState.Checked;
        this.otherrememberpass.ForeColor = System.Drawing.Color.White;
        this.otherrememberpass.Location = new System.Drawing.Point(207, 65);
        this.otherrememberpass.Name = "otherrememberpass";
        this.otherrememberpass.Size = new System.Drawing.Size(126, 17);
        this.otherrememberpass.TabIndex = 7;
        this.otherrememberpass.Text = "Remember Password";
        this.otherrememberpass.UseVisualStyleBackColor = true;
        // 
        // othershowchars
        // 
        this.othershowchars.AutoSize = true;
        this.othershowchars.ForeColor = System.Drawing.Color.White;
        this.othershowchars.Location = new System.Drawing.Point(83, 65);
        this.othershowchars.Name = "othershowchars";
        this.othershowchars.Size = new System.Drawing.Size(107, 17);
        this.othershowchars.TabIndex = 6;
        this.othershowchars.Text = "Show Characters";
        this.othershowchars.UseVisualStyleBackColor = true;
        this.othershowchars.CheckedChanged += new System.EventHandler(this.othershowchars_CheckedChanged);
        // 
        // otherpassword
        // 
        this.otherpassword.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(82)))), ((int)(((byte)(82)))));
        this.otherpassword.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.otherpassword.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.otherpassword.ForeColor = System.Drawing.Color.White;
        this.otherpassword.Location = new System.Drawing.Point(87, 41);
        this.otherpassword.MaxLength = 64;
        this.otherpassword.Name = "otherpassword";
        this.otherpassword.ReadOnly = true;
        this.otherpassword.Size = new System.Drawing.Size(136, 15);
        this.otherpassword.TabIndex = 2;
        // 
        // pictureBox5
        // 
        this.pictureBox5.Image = global::WiFi_TH.Properties.Resources.passworddis;
        this.pictureBox5.Location = new System.Drawing.Point(83, 36);
        this.pictureBox5.Name = "pictureBox5";
        this.pictureBox5.Size = new System.Drawing.Size(145, 25);
        this.pictureBox5.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pictureBox5.TabIndex = 1;
        this.pictureBox5.TabStop = false;
        // 
        // label8
        // 
        this.label8.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(82)))), ((int)(((byte)(82)))), ((int)(((byte)(82)))));
        this.label8.Location = new System.Drawing.Point(14, 39);
        this.label8.Name = "label8";
        this.label8.Size = new System.Drawing.Size(65, 17);
        this.label8.TabIndex = 0;
        this.label8.Text = "Password:";
        this.label8.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // warnpanel
        // 
        this.warnpanel.BackColor = System.Drawing.Color.Transparent;
        this.warnpanel.Border = true;
        this.warnpanel.BorderColor = System.Drawing.Color.Black;
        this.warnpanel.Colors.Add(this.colorWithAlpha1);
        this.warnpanel.ContentPadding = new System.Windows.Forms.Padding(0);
        this.warnpanel.Controls.Add(this.pictureBox6);
        this.warnpanel.Controls.Add(this.label12);
        this.warnpanel.Controls.Add(this.label10);
        this.warnpanel.Controls.Add(this.linkLabel1);
        this.warnpanel.Controls.Add(this.label11);
        this.warnpanel.CornerRadius = 10;
        this.warnpanel.Corners = ((BlueActivity.Controls.Corner)(((((BlueActivity.Controls.Corner.TopLeft | BlueActivity.Controls.Corner.TopRight) 
            | BlueActivity.Controls.Corner.BottomLeft) 
            | BlueActivity.Controls.Corner.BottomRight))));
        this.warnpanel.Gradient = false;
        this.warnpanel.GradientMode = System.Drawing.Drawing2D.LinearGradientMode.Vertical;
        this.warnpanel.GradientOffset = 1F;
        this.warnpanel.GradientSize = new System.Drawing.Size(0, 0);
        this.warnpanel.GradientWrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
        this.warnpanel.Grayscale = false;
        this.warnpanel.Image = null;
        this.warnpanel.ImageAlpha = 50;
        this.warnpanel.ImagePadding = new System.Windows.Forms.Padding(5);
        this.warnpanel.ImagePosition = BlueActivity.Controls.ImagePosition.BottomRight;
        this.warnpanel.ImageSize = new System.Drawing.Size(48, 48);
        this.warnpanel.Location = new System.Drawing.Point(139, 83);
        this.warnpanel.Name = "warnpanel";
        this.warnpanel.Rounded = true;
        this.warnpanel.Size = new System.Drawing.Size(523, 191);
        this.warnpanel.TabIndex = 198;
        this.warnpanel.Visible = false;
        // 
        // colorWithAlpha1
        // 
        this.colorWithAlpha1.Alpha = 255;
        this.colorWithAlpha1.Color = System.Drawing.Color.FromArgb(((int)(((byte)(244)))), ((int)(((byte)(244)))), ((int)(((byte)(244)))));
        this.colorWithAlpha1.Parent = this.warnpanel;
        // 
        // pictureBox6
        // 
        this.pictureBox6.BackgroundImage = global::WiFi_TH.Properties.Resources.new_ok_green;
        this.pictureBox6.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        this.pictureBox6.Controls.Add(this.label20);
        this.pictureBox6.Location = new System.Drawing.Point(218, 143);
        this.pictureBox6.Name = "pictureBox6";
        this.pictureBox6.Size = new System.Drawing.Size(86, 28);
        this.pictureBox6.TabIndex = 97;
        this.pictureBox6.Click += new System.EventHandler(this.pictureBox6_Click);
        // 
        // label20
        // 
        this.label20.Cursor = System.Windows.Forms.Cursors.Hand;
        this.label20.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.25F);
        this.label20.ForeColor = System.Drawing.Color.White;
        this.label20.Location = new System.Drawing.Point(0, 0);
        this.label20.Name = "label20";
        this.label20.Size = new System.Drawing.Size(86, 28);
        this.label20.TabIndex = 1;
        this.label20.Text = "OK";
        this.label20.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
        this.label20.Click += new System.EventHandler(this.pictureBox6_Click);
        // 
        // label12
        // 
        this.label12.AutoSize = true;
        this.label12.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label12.Location = new System.Drawing.Point(126, 104);
        this.label12.Name = "label12";
        this.label12.Size = new System.Drawing.Size(72, 17);
        this.label12.TabIndex = 96;
        this.label12.Text = "Need Help?";
        this.label12.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // label10
        // 
        this.label10.AutoSize = true;
        this.label10.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label10.Location = new System.Drawing.Point(119, 67);
        this.label10.Name = "label10";
        this.label10.Size = new System.Drawing.Size(284, 17);
        this.label10.TabIndex = 95;
        this.label10.Text = "The SytaVan WiFi software accepts only a Passkey";
        this.label10.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // linkLabel1
        // 
        this.linkLabel1.ActiveLinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(137)))), ((int)(((byte)(17)))));
        this.linkLabel1.AutoSize = true;
        this.linkLabel1.BackColor = System.Drawing.Color.Transparent;
        this.linkLabel1.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
        this.linkLabel1.LinkColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(137)))), ((int)(((byte)(17)))));
        this.linkLabel1.Location = new System.Drawing.Point(199, 104);
        this.linkLabel1.Name = "linkLabel1";
        this.linkLabel1.Size = new System.Drawing.Size(203, 17);
        this.linkLabel1.TabIndex = 94;
        this.linkLabel1.TabStop = true;
        this.linkLabel1.Text = "http://www.loggerportal.example/wep";
        this.linkLabel1.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabel1_LinkClicked);
        // 
        // label11
        // 
        this.label11.AutoSize = true;
        this.label11.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label11.Location = new System.Drawing.Point(36, 11);
        this.label11.Name = "label11";
        this.label11.Size = new System.Drawing.Size(450, 34);
        this.label11.TabIndex = 1;
        this.label11.Text = "If you have a wireless network which uses WEP security, the password you use to\r\na" +
            "ccess your network will be in one of two formats a Passkey or Passphrase.";
        this.label11.TextAlign = System.Drawing.ContentAlignment.TopCenter;
        // 
        // pictureBox2
        // 
        this.pictureBox2.BackColor = System.Drawing.Color.Transparent;
        this.pictureBox2.Cursor = System.Windows.Forms.Cursors.Hand;
        this.pictureBox2.Image = global::WiFi_TH.Properties.Resources.refresh;
        this.pictureBox2.Location = new System.Drawing.Point(708, 22);
        this.pictureBox2.Name = "pictureBox2";
        this.pictureBox2.Size = new System.Drawing.Size(70, 68);
        this.pictureBox2.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pictureBox2.TabIndex = 3;
        this.pictureBox2.TabStop = false;
        this.pictureBox2.Click += new System.EventHandler(this.pictureBox2_Click);
        // 
        // pictureBox1
        // 
        this.pictureBox1.BackColor = System.Drawing.Color.Transparent;
        this.pictureBox1.Image = global::WiFi_TH.Properties.Resources.wireless;
        this.pictureBox1.Location = new System.Drawing.Point(22, 22);
        this.pictureBox1.Name = "pictureBox1";
        this.pictureBox1.Size = new System.Drawing.Size(79, 122);
        this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pictureBox1.TabIndex = 2;
        this.pictureBox1.TabStop = false;
        this.pictureBox1.Click += new System.EventHandler(this.pictureBox1_Click);
        // 
        // customScrollbar1
        // 
        this.customScrollbar1.ChannelColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
        this.customScrollbar1.DownArrowImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.DownArrowImage")));
        this.customScrollbar1.LargeChange = 10;
        this.customScrollbar1.Location = new System.Drawing.Point(629, 78);
        this.customScrollbar1.Maximum = 100;
        this.customScrollbar1.Minimum = 0;
        this.customScrollbar1.MinimumSize = new System.Drawing.Size(19, 92);
        this.customScrollbar1.Name = "customScrollbar1";
        this.customScrollbar1.Size = new System.Drawing.Size(19, 235);
        this.customScrollbar1.SmallChange = 1;
        this.customScrollbar1.TabIndex = 1;
        this.customScrollbar1.ThumbBottomImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.ThumbBottomImage")));
        this.customScrollbar1.ThumbBottomSpanImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.ThumbBottomSpanImage")));
        this.customScrollbar1.ThumbMiddleImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.ThumbMiddleImage")));
        this.customScrollbar1.ThumbTopImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.ThumbTopImage")));
        this.customScrollbar1.ThumbTopSpanImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.ThumbTopSpanImage")));
        this.customScrollbar1.UpArrowImage = ((System.Drawing.Image)(resources.GetObject("customScrollbar1.UpArrowImage")));
        this.customScrollbar1.Value = 0;
        this.customScrollbar1.Scroll += new System.EventHandler(this.customScrollbar1_Scroll);
        // 
        // advanced
        // 
        this.advanced.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.advanced.AutoSize = true;
        this.advanced.BackColor = System.Drawing.Color.Transparent;
        this.advanced.ForeColor = System.Drawing.Color.White;
        this.advanced.Location = new System.Drawing.Point(9, 12);
        this.advanced.Name = "advanced";
        this.advanced.Size = new System.Drawing.Size(15, 14);
        this.advanced.TabIndex = 199;
        this.advanced.UseVisualStyleBackColor = false;
        this.advanced.Visible = false;
        // 
        // enterprisepanel
        // 
        this.enterprisepanel.BackColor = System.Drawing.Color.Transparent;
        this.enterprisepanel.Controls.Add(this.label13);
        this.enterprisepanel.Controls.Add(this.entauthpanel);
        this.enterprisepanel.Controls.Add(this.ent_authentication);
        this.enterprisepanel.Controls.Add(this.entauthcombobox);
        this.enterprisepanel.Controls.Add(this.ent_username);
        this.enterprisepanel.Controls.Add(this.pictureBox8);
        this.enterprisepanel.Controls.Add(this.label18);
        this.enterprisepanel.Controls.Add(this.ent_rememberpass);
        this.enterprisepanel.Controls.Add(this.ent_showchar);
        this.enterprisepanel.Controls.Add(this.ent_password);
        this.enterprisepanel.Controls.Add(this.pictureBox9);
        this.enterprisepanel.Controls.Add(this.label19);
        this.enterprisepanel.Location = new System.Drawing.Point(134, 317);
        this.enterprisepanel.Name = "enterprisepanel";
        this.enterprisepanel.Size = new System.Drawing.Size(431, 90);
        this.enterprisepanel.TabIndex = 83;
        this.enterprisepanel.Visible = false;
        // 
        // label13
        // 
        this.label13.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label13.ForeColor = System.Drawing.Color.White;
        this.label13.Location = new System.Drawing.Point(232, 8);
        this.label13.Name = "label13";
        this.label13.Size = new System.Drawing.Size(99, 20);
        this.label13.TabIndex = 82;
        this.label13.Text = "Authentication:";
        this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // entauthpanel
        // 
        this.entauthpanel.AutoScroll = true;
        this.entauthpanel.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
        this.entauthpanel.Controls.Add(this.entauth_peap);
        this.entauthpanel.Controls.Add(this.entauth_fast);
        this.entauthpanel.Controls.Add(this.entauth_ttls);
        this.entauthpanel.Location = new System.Drawing.Point(337, 28);
        this.entauthpanel.Name = "entauthpanel";
        this.entauthpanel.Size = new System.Drawing.Size(85, 58);
        this.entauthpanel.TabIndex = 81;
        // 
        // entauth_peap
        // 
        this.entauth_peap.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
        this.entauth_peap.Cursor = System.Windows.Forms.Cursors.Hand;
        this.entauth_peap.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
        this.entauth_peap.ForeColor = System.Drawing.Color.White;
        this.entauth_peap.Location = new System.Drawing.Point(4, 3);
        this.entauth_peap.Name = "entauth_peap";
        this.entauth_peap.Size = new System.Drawing.Size(76, 15);
        this.entauth_peap.TabIndex = 33;
        this.entauth_peap.Text = "PEAP";
        this.entauth_peap.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.entauth_peap.Click += new System.EventHandler(this.entAuthOpt_Click);
        // 
        // entauth_fast
        // 
        this.entauth_fast.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
        this.entauth_fast.Cursor = System.Windows.Forms.Cursors.Hand;
        this.entauth_fast.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
        this.entauth_fast.ForeColor = System.Drawing.Color.White;
        this.entauth_fast.Location = new System.Drawing.Point(4, 37);
        this.entauth_fast.Name = "entauth_fast";
        this.entauth_fast.Size = new System.Drawing.Size(76, 15);
        this.entauth_fast.TabIndex = 31;
        this.entauth_fast.Text = "FAST";
        this.entauth_fast.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.entauth_fast.Click += new System.EventHandler(this.entAuthOpt_Click);
        // 
        // entauth_ttls
        // 
        this.entauth_ttls.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(35)))), ((int)(((byte)(31)))), ((int)(((byte)(32)))));
        this.entauth_ttls.Cursor = System.Windows.Forms.Cursors.Hand;
        this.entauth_ttls.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F);
        this.entauth_ttls.ForeColor = System.Drawing.Color.White;
        this.entauth_ttls.Location = new System.Drawing.Point(4, 20);
        this.entauth_ttls.Name = "entauth_ttls";
        this.entauth_ttls.Size = new System.Drawing.Size(76, 15);
        this.entauth_ttls.TabIndex = 30;
        this.entauth_ttls.Text = "TTLS";
        this.entauth_ttls.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        this.entauth_ttls.Click += new System.EventHandler(this.entAuthOpt_Click);
        // 
        // ent_authentication
        // 
        this.ent_authentication.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
        this.ent_authentication.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.ent_authentication.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ent_authentication.ForeColor = System.Drawing.Color.White;
        this.ent_authentication.Location = new System.Drawing.Point(341, 10);
        this.ent_authentication.MaxLength = 2;
        this.ent_authentication.Name = "ent_authentication";
        this.ent_authentication.ReadOnly = true;
        this.ent_authentication.Size = new System.Drawing.Size(55, 15);
        this.ent_authentication.TabIndex = 2;
        // 
        // entauthcombobox
        // 
        this.entauthcombobox.BackColor = System.Drawing.Color.Transparent;
        this.entauthcombobox.Image = global::WiFi_TH.Properties.Resources.dropDownShort1;
        this.entauthcombobox.Location = new System.Drawing.Point(337, 9);
        this.entauthcombobox.Name = "entauthcombobox";
        this.entauthcombobox.Size = new System.Drawing.Size(85, 18);
        this.entauthcombobox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.entauthcombobox.TabIndex = 80;
        this.entauthcombobox.TabStop = false;
        this.entauthcombobox.Click += new System.EventHandler(this.entauthcombobox_Click);
        // 
        // ent_username
        // 
        this.ent_username.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
        this.ent_username.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.ent_username.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ent_username.ForeColor = System.Drawing.Color.White;
        this.ent_username.Location = new System.Drawing.Point(87, 12);
        this.ent_username.MaxLength = 32;
        this.ent_username.Name = "ent_username";
        this.ent_username.Size = new System.Drawing.Size(129, 15);
        this.ent_username.TabIndex = 0;
        // 
        // pictureBox8
        // 
        this.pictureBox8.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox8.Image")));
        this.pictureBox8.Location = new System.Drawing.Point(83, 7);
        this.pictureBox8.Name = "pictureBox8";
        this.pictureBox8.Size = new System.Drawing.Size(138, 25);
        this.pictureBox8.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pictureBox8.TabIndex = 9;
        this.pictureBox8.TabStop = false;
        // 
        // label18
        // 
        this.label18.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label18.ForeColor = System.Drawing.Color.White;
        this.label18.Location = new System.Drawing.Point(-5, 8);
        this.label18.Name = "label18";
        this.label18.Size = new System.Drawing.Size(86, 20);
        this.label18.TabIndex = 8;
        this.label18.Text = "Username:";
        this.label18.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // ent_rememberpass
        // 
        this.ent_rememberpass.AutoSize = true;
        this.ent_rememberpass.Checked = true;
        this.ent_rememberpass.CheckState = System.Windows.Forms.CheckState.Checked;
        this.ent_rememberpass.ForeColor = System.Drawing.Color.White;
        this.ent_rememberpass.Location = new System.Drawing.Point(241, 52);
        this.ent_rememberpass.Name = "ent_rememberpass";
        this.ent_rememberpass.Size = new System.Drawing.Size(126, 17);
        this.ent_rememberpass.TabIndex = 7;
        this.ent_rememberpass.Text = "Remember Password";
        this.ent_rememberpass.UseVisualStyleBackColor = true;
        // 
        // ent_showchar
        // 
        this.ent_showchar.AutoSize = true;
        this.ent_showchar.ForeColor = System.Drawing.Color.White;
        this.ent_showchar.Location = new System.Drawing.Point(241, 33);
        this.ent_showchar.Name = "ent_showchar";
        this.ent_showchar.Size = new System.Drawing.Size(107, 17);
        this.ent_showchar.TabIndex = 6;
        this.ent_showchar.Text = "Show Characters";
        this.ent_showchar.UseVisualStyleBackColor = true;
        this.ent_showchar.CheckedChanged += new System.EventHandler(this.ent_showchar_CheckedChanged);
        // 
        // ent_password
        // 
        this.ent_password.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(43)))), ((int)(((byte)(43)))));
        this.ent_password.BorderStyle = System.Windows.Forms.BorderStyle.None;
        this.ent_password.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.ent_password.ForeColor = System.Drawing.Color.White;
        this.ent_password.Location = new System.Drawing.Point(87, 43);
        this.ent_password.MaxLength = 32;
        this.ent_password.Name = "ent_password";
        this.ent_password.Size = new System.Drawing.Size(129, 15);
        this.ent_password.TabIndex = 1;
        // 
        // pictureBox9
        // 
        this.pictureBox9.Image = global::WiFi_TH.Properties.Resources.password;
        this.pictureBox9.Location = new System.Drawing.Point(83, 38);
        this.pictureBox9.Name = "pictureBox9";
        this.pictureBox9.Size = new System.Drawing.Size(138, 25);
        this.pictureBox9.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
        this.pictureBox9.TabIndex = 1;
        this.pictureBox9.TabStop = false;
        // 
        // label19
        // 
        this.label19.Font = new System.Drawing.Font("Franklin Gothic Medium", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label19.ForeColor = System.Drawing.Color.White;
        this.label19.Location = new System.Drawing.Point(14, 41);
        this.label19.Name = "label19";
        this.label19.Size = new System.Drawing.Size(65, 17);
        this.label19.TabIndex = 0;
        this.label19.Text = "Password:";
        this.label19.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // label16
        // 
        this.label16.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.label16.AutoSize = true;
        this.label16.BackColor = System.Drawing.Color.Transparent;
        this.label16.ForeColor = System.Drawing.Color.White;
        this.label16.Location = new System.Drawing.Point(30, 12);
        this.label16.Name = "label16";
        this.label16.Size = new System.Drawing.Size(191, 13);
        this.label16.TabIndex = 200;
        this.label16.Text = "Enter Advanced Network Options Next";
        this.label16.Visible = false;
        // 
        // adaptorpanel
        // 
        this.adaptorpanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
        this.adaptorpanel.BackColor = System.Drawing.Color.Transparent;
        this.adaptorpanel.Controls.Add(this.label17);
        this.adaptorpanel.Controls.Add(this.adaptor);
        this.adaptorpanel.Location = new System.Drawing.Point(9, 445);
        this.adaptorpanel.Name = "adaptorpanel";
        this.adaptorpanel.Size = new System.Drawing.Size(350, 34);
        this.adaptorpanel.TabIndex = 201;
        this.adaptorpanel.Visible = false;
        // 
        // label17
        // 
        this.label17.AutoSize = true;
        this.label17.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        this.label17.ForeColor = System.Drawing.Color.White;
        this.label17.Location = new System.Drawing.Point(18, 7);
        this.label17.Name = "label17";
        this.label17.Size = new System.Drawing.Size(47, 13);
        this.label17.TabIndex = 84;
        this.label17.Text = "Adaptor:";
        this.label17.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
        // 
        // adaptor
        // 
        this.adaptor.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        this.adaptor.FormattingEnabled = true;
        this.adaptor.Location = new System.Drawing.Point(71, 4);
        this.adaptor.Name = "adaptor";
        this.adaptor.Size = new System.Drawing.Size(270, 21);
        this.adaptor.TabIndex = 0;
        this.adaptor.SelectedIndexChanged += new System.EventHandler(this.adaptor_SelectedIndexChanged);
        // 
        // panel2
        // 
        this.panel2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.panel2.BackColor = System.Drawing.Color.Transparent;
        this.panel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        this.panel2.Controls.Add(this.canceloff);
        this.panel2.Controls.Add(this.nextoff);
        this.panel2.Controls.Add(this.label16);
        this.panel2.Controls.Add(this.advanced);
        this.panel2.Location = new System.Drawing.Point(371, 439);
        this.panel2.Name = "panel2";
        this.panel2.Size = new System.Drawing.Size(420, 35);
        this.panel2.TabIndex = 202;
        // 
        // canceloff
        // 
        this.canceloff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.canceloff.BackColor = System.Drawing.Color.Transparent;
        this.canceloff.BackgroundImage = global::WiFi_TH.Properties.Resources.new_cancel;
        this.canceloff.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        this.canceloff.Controls.Add(this.cancelbutlab);
        this.canceloff.Cursor = System.Windows.Forms.Cursors.Hand;
        this.canceloff.Location = new System.Drawing.Point(228, 4);
        this.canceloff.Name = "canceloff";
        this.canceloff.Size = new System.Drawing.Size(91, 29);
        this.canceloff.TabIndex = 204;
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
        // nextoff
        // 
        this.nextoff.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
        this.nextoff.BackColor = System.Drawing.Color.Transparent;
        this.nextoff.BackgroundImage = global::WiFi_TH.Properties.Resources.new_next;
        this.nextoff.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        this.nextoff.Controls.Add(this.nextbutlab);
        this.nextoff.Cursor = System.Windows.Forms.Cursors.Hand;
        this.nextoff.Location = new System.Drawing.Point(321, 4);
        this.nextoff.Name = "nextoff";
        this.nextoff.Size = new System.Drawing.Size(91, 29);
        this.nextoff.TabIndex = 203;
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
        // networks
        // 
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
        this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
        this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
        this.ClientSize = new System.Drawing.Size(800, 489);
        this.ControlBox = false;
        this.Controls.Add(this.otherpanel);
        this.Controls.Add(this.panel2);
        this.Controls.Add(this.adaptorpanel);
        this.Controls.Add(this.warnpanel);
        this.Controls.Add(this.keynolist);
        this.Controls.Add(this.panel1);
        this.Controls.Add(this.testpass);
        this.Controls.Add(this.connectpanel);
        this.Controls.Add(this.label2);
        this.Controls.Add(this.label1);
        this.Controls.Add(this.pictureBox2);
        this.Controls.Add(this.pictureBox1);
        this.Controls.Add(this.customScrollbar1);
        this.Controls.Add(this.Outerpanel);
        this.Controls.Add(this.sensorversions);
        this.Controls.Add(this.securitypanel);
        this.Controls.Add(this.enterprisepanel);
        this.DoubleBuffered = true;
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.MaximizeBox = false;
        this.MinimizeBox = false;
        this.Name = "networks";
        this.ShowIcon = false;
        this.ShowInTaskbar = false;
        this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
        this.Text = "networks";
        this.Load += new System.EventHandler(this.networks_Load);
        this.Shown += new System.EventHandler(this.networks_Shown);
        this.Click += new System.EventHandler(this.networks_Click);
        this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.networks_KeyDown);
        this.MouseEnter += new System.EventHandler(this.securitypanel_MouseEnter);
        this.Outerpanel.ResumeLayout(false);
        this.securitypanel.ResumeLayout(false);
        this.securitypanel.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.keynobox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox3)).EndInit();
        this.connectpanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.connectoff)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.connecton)).EndInit();
        this.panel1.ResumeLayout(false);
        this.panel1.PerformLayout();
        this.keynolist.ResumeLayout(false);
        this.otherpanel.ResumeLayout(false);
        this.otherpanel.PerformLayout();
        this.otherauthpanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.otherauthbox)).EndInit();
        this.othersecPanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox7)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.lowAlarmDropDown)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox4)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox5)).EndInit();
        this.warnpanel.ResumeLayout(false);
        this.warnpanel.PerformLayout();
        this.pictureBox6.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox2)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
        this.enterprisepanel.ResumeLayout(false);
        this.enterprisepanel.PerformLayout();
        this.entauthpanel.ResumeLayout(false);
        ((System.ComponentModel.ISupportInitialize)(this.entauthcombobox)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox8)).EndInit();
        ((System.ComponentModel.ISupportInitialize)(this.pictureBox9)).EndInit();
        this.adaptorpanel.ResumeLayout(false);
        this.adaptorpanel.PerformLayout();
        this.panel2.ResumeLayout(false);
        this.panel2.PerformLayout();
        this.canceloff.ResumeLayout(false);
        this.nextoff.ResumeLayout(false);
        this.ResumeLayout(false);
        this.PerformLayout();

	}
	#endregion
	}
}
