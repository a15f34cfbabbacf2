/*
 * Waits for the user to plug the sensor in over USB, then hands control to the firmware step once
 * a matching serial port shows up. When the form loads, popTrans swaps control texts for database
 * translations, then two timers start: timer1 shows a warning after 20 seconds and contimer polls
 * WMI every second for serial ports. On a match, contimer_Tick saves a screenshot of the form's
 * centre to a temp bitmap and opens a plugintest dialog over it with that image as background. An
 * OK result calls the parent's showFirm; any other result restarts polling. restartCon clears the
 * shared globalclass.commport so polling searches again, and the static getpossibles separately
 * scans the USB registry tree for port names.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data.OleDb;
using System.IO;
using System.Management;
using Microsoft.Win32;



namespace FieldUpdate
{
	public class connect : System.Windows.Forms.Form
	{
		// *************************
		// * VARIABLES & STRUCTURS *
		// *************************

		private int checkit = 0;		// used to see which commands need to be responded too on the serial port
										// 1 for AK:OK
										// 2 for AK:ERROR
										// 3 for CS:OK
										// 4 for CS:ERROR

		private int retrycnt = 0;

		private int concnt=0;			// connection count ensures the timer only ticks once

		private bool dontshow = false;  // is used to ensure only one port check program is run at any one time


		/// <summary>
		/// Parent window: its cursor is reset on Shown, its position places the overlay dialog, and
		/// its showFirm and hideconnect move the user on or back.
		/// </summary>
		private outerwin m_parent;
		/// <summary>
		/// Serial port form, handed on unchanged to each plugintest dialog.
		/// </summary>
		private serialportform sportfrm;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Timer fftimer;
		private System.Windows.Forms.Timer contimer;
		/// <summary>
		/// Hidden multiline box whose text checktimer_Tick searches for device replies; each
		/// matched reply is cleared so the next tick cannot read it again.
		/// </summary>
		private System.Windows.Forms.TextBox readingval;
		private System.Windows.Forms.Timer checktimer;
		private System.Windows.Forms.PictureBox tick;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ComboBox comport;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
    /// <summary>
    /// Fires once after 20000 ms and makes warnlab visible; it is disabled as soon as a matching
    /// port is found.
    /// </summary>
    private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.Label warnlab;
    private BlueActivity.Controls.ColorWithAlpha colorWithAlpha1;
    private System.Windows.Forms.Panel backbutsgl;
    private System.Windows.Forms.Label backbutlab;
    private System.Windows.Forms.PictureBox pictureBox11;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.IContainer components = null;


    public delegate void myDelegate();

		/// <summary>
		/// Sets up the form for the given parent and serial port form; translation and the timers
		/// wait until Load.
		/// </summary>
		public connect(outerwin outr,serialportform sport)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Setup styles to ensure all components are drawn using double-buffering - to eliminate flicker during drawing //

			this.SetStyle(ControlStyles.UserPaint, true);
			// These styles, together with UserPaint, make every paint go through one buffered
			// WM_PAINT pass.
			this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
			this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);

			// Setup variables passed to form //

			m_parent = outr;
			this.sportfrm = sport;

			// Setup bitmaps on form and its controls //

			this.BackgroundImage = new Bitmap(Properties.Resources.backgroundbig);
  		panel1.BackgroundImage = new Bitmap(Properties.Resources.connectscreen);

			// Modify languange strings for the sensor being connected to //

			label1.Text=label1.Text.Replace("sensor",Config.sensorname);
			// The replace is case-sensitive, so only the lowercase word is swapped. popTrans runs
			// later in Load, so a translation row for label1 or warnlab overwrites this
			// substituted text.
			warnlab.Text=warnlab.Text.Replace("sensor",Config.sensorname);


		}

    // Translation //

    private void popTrans()
    {
      // Translation runs only when a language database connection exists; otherwise the designer
      // texts stay.
      if(globalclass.lanconn != null)
      {

        OleDbCommand dbcom = new OleDbCommand();
        OleDbDataAdapter dbda = new OleDbDataAdapter();
        DataSet dbds = new DataSet();
        DataTable dbdt = new DataTable();
        Control c1 = null;
        Control c2 = null;
        Control c3 = null;
        Control c4 = null;

        // Takes rows for this form plus 'misc' rows that name a label, ordered by parent chain so
        // rows for the same container are grouped.
        dbcom = new OleDbCommand("select [label],[translation],[parent1],[parent2],[parent3],[parent4] from [translation] where ([form] = 'connect' or ([form] = 'misc' and label is not null)) order by [parent1],[parent2],[parent3],[parent4],[label]", globalclass.lanconn);
        dbcom.CommandType = CommandType.Text;
        dbda.SelectCommand = dbcom;
        try
        {
          // If the query fails, the user sees the error and the method returns with no text
          // changed.
          dbda.Fill(dbds);
        }
        catch (Exception exp)
        {
          MessageBox.Show(Config.getTrans("msgbox","","An error occured translating the form, the raw error message follows:") + System.Environment.NewLine + System.Environment.NewLine + exp.Message,Config.getTrans("msgboxlabel","","Error"));
          dbds.Dispose();
          dbdt.Dispose();
          return;
        }

        dbda.Dispose();
        dbcom.Dispose();
        dbdt = dbds.Tables[0];


        try
        {
          foreach (DataRow dbdr in dbdt.Rows)
          {
            c1 = null;
            c2 = null;
            c3 = null;
            c4 = null;
            // A row with no translation is skipped; parent1 to parent4 name a chain of nested
            // containers, each looked up by name in the previous level's Controls.
            if (dbdr["translation"] != DBNull.Value)
            {
              if (dbdr["parent1"] != DBNull.Value)
              {
                try
                {
                  // Looking up a name that is not found gives null rather than throwing, so a bad
                  // parent name fails at the next lookup, which is caught and skips the row.
                  c1 = this.Controls[dbdr["parent1"].ToString()];
                }
                catch
                {
                  continue;
                }
                if (dbdr["parent2"] != DBNull.Value)
                {
                  try
                  {
                    c2 = c1.Controls[dbdr["parent2"].ToString()];
                  }
                  catch
                  {
                    continue;
                  }
                  if (dbdr["parent3"] != DBNull.Value)
                  {
                    try
                    {
                      c3 = c2.Controls[dbdr["parent3"].ToString()];
                    }
                    catch
                    {
                      continue;
                    }
                    if (dbdr["parent4"] != DBNull.Value)
                    {
                      try
                      {
                        c4 = c3.Controls[dbdr["parent4"].ToString()];
                      }
                      catch
                      {
                        continue;
                      }
                      try
                      {
                        c4.Controls[dbdr["label"].ToString()].Text = dbdr["translation"].ToString();
                      }
                      catch
                      {
                        System.Console.WriteLine("Unable to set translation to " + dbdr["translation"].ToString() + " for label " + dbdr["label"].ToString());
                      }
                    }
                    else
                    {
                      try
                      {
                        c3.Controls[dbdr["label"].ToString()].Text = dbdr["translation"].ToString();
                      }
                      catch
                      {
                        System.Console.WriteLine("Unable to set translation to " + dbdr["translation"].ToString() + " for label " + dbdr["label"].ToString());
                      }
                    }
                  }
                  else
                  {
                    try
                    {
                      c2.Controls[dbdr["label"].ToString()].Text = dbdr["translation"].ToString();
                    }
                    catch
                    {
                      System.Console.WriteLine("Unable to set translation to " + dbdr["translation"].ToString() + " for label " + dbdr["label"].ToString());
                    }
                  }
                }
                else
                {
                  try
                  {
                    // Example: parent1 "panel1", parent2 null, label "tick" sets
                    // panel1.Controls["tick"].Text to the translation.
                    c1.Controls[dbdr["label"].ToString()].Text = dbdr["translation"].ToString();
                  }
                  catch
                  {
                    System.Console.WriteLine("Unable to set translation to " + dbdr["translation"].ToString() + " for label " + dbdr["label"].ToString());
                  }
                }
              }
              else
              {
                try
                {
                  this.Controls[dbdr["label"].ToString()].Text = dbdr["translation"].ToString();
                }
                catch
                {
                  System.Console.WriteLine("Unable to set translation to " + dbdr["translation"].ToString() + " for label " + dbdr["label"].ToString());
                } 
              }
            }
          }
        }
        catch (Exception exp)
        {
          System.Console.WriteLine("Overall translation catch error:" + exp.Message);
        }
      }
    }

		/// <summary>
		/// Translate before the timers start so the texts are final before the warning or any
		/// dialog appears.
		/// </summary>
		private void connect_Load(object sender, System.EventArgs e)
		{
      popTrans();
			timer1.Enabled = true;
			contimer.Enabled = true;
		}

		private bool getcoms()
		{
			// not currently used //

			string[] sports = System.IO.Ports.SerialPort.GetPortNames();
			for(int i=0;i<sports.Length;i++)
			{
				comport.Items.Add(sports[i]);
			}
			return true;
		}

		private void nextoff_Click(object sender, System.EventArgs e)
		{

		}

		private void fftimer_Tick(object sender, System.EventArgs e)
		{
			// not currently used //
			fftimer.Enabled = false;
		}

		/// <summary>
		/// Puts the parent's cursor back to the default once this form is visible.
		/// </summary>
		private void connect_Shown(object sender, System.EventArgs e)
		{
			m_parent.Cursor = System.Windows.Forms.Cursors.Default;
		}
		/// <summary>
		/// The timer disables itself for the whole scan, so a modal dialog opened here cannot cause
		/// overlapping ticks.
		/// </summary>
		private void contimer_Tick(object sender, System.EventArgs e)
		{
			// automatically detect all com ports on the PC //
			contimer.Enabled = false;

			ManagementObjectSearcher searcher = new ManagementObjectSearcher("select * from Win32_SerialPort");


			// Searches only while no port is stored; otherwise the timer is just re-armed at the
			// end.
			if(globalclass.commport == null || globalclass.commport == "")
			{
				String portname = "";

				foreach (ManagementObject port in searcher.Get())
				{
					try
					{
						// Uses the WMI Name property, falling back to the object's string form if
						// reading it throws.
						portname = port["Name"].ToString();
					}
					catch
					{
						portname = port.ToString();
					}

					// The first match is case-sensitive; the second lowercases the name before
					// comparing.
					if (portname.Contains("STMicroelectronics") || portname.ToLower().Contains("martel usb to serial"))
					{
						// Check port and form components //

						globalclass.doingfinal = false;
						timer1.Enabled = false;
						warnlab.Visible = false;
						// Takes the text after the first "(" with ")" removed, e.g. "USB Serial
						// Device (COM5)" gives "COM5"; with no "(" IndexOf is -1, so the whole
						// name is kept.
						string port2=portname.Substring(portname.IndexOf("(")+1).Replace(")","").Trim();

						// Get current coordinates of this form and the firmware form, then take screen shot of this form before preceeding //

						this.Refresh();
						// Centres a 463x281 area: with an 800x489 borderless form, x = 400-231 =
						// 169 and y = 244-140 = 104.
						int x = this.Width/2-231;
						int y = this.Height/2-140;
						Graphics g = this.CreateGraphics();
						Rectangle bounds = new Rectangle(x , y, 463, 281);
						PictureBox capture = new PictureBox();
						capture.Image = new Bitmap(bounds.Width,bounds.Height,g);
						Graphics g2 = Graphics.FromImage(capture.Image);
						// Copies whatever is on screen at that spot, converted from form to screen
						// coordinates, into the bitmap.
						g2.CopyFromScreen(this.PointToScreen(new Point(x,y)),new Point(0,0),new System.Drawing.Size(463,281));
						g2.Dispose();
						try
						{
							// A failure here is ignored; the save below then fails and is retried.
							System.IO.Directory.CreateDirectory(globalclass.temppath);
						}
						catch
						{
						}
						int saver=0;
						int ifnd=0;
						while(true)
						{
							// Random sequence so doesn't conflict with any other information that might be in this folder
							Random ran = new Random();
							// Picks a number from 10 to 998, since Next excludes its upper bound,
							// for the temp file name.
							ifnd = ran.Next(10,999);
							try
							{
								capture.Image.Save(globalclass.temppath + "\\" + "nets" + ifnd + ".bmp",System.Drawing.Imaging.ImageFormat.Bmp);
								break;
							}
							catch
							{
								saver++;
								// After 20 failed saves the user is told and the application
								// restarts.
								if(saver >= 20)
								{
                                  MessageBox.Show(Config.getTrans("msgbox","","Error saving information, the software will now restart"), Config.getTrans("msgboxlabel","","Error Saving"), MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
									Application.Restart();
									break;
								}
								else
								{
									continue;
								}
							}
						}

						if(dontshow == false)
						{
							// show message form as overlay of this form with background as screendump of form originally //

							plugintest pi = new plugintest(m_parent,port2,sportfrm);
							// The saved screenshot becomes the dialog's background so it looks
							// drawn over this form.
							pi.BackgroundImage=new Bitmap(globalclass.temppath + "\\" + "nets" + ifnd + ".bmp");
						  // Adds the parent's border width and title bar height plus a 2-pixel
						  // offset so the dialog lines up with the captured area.
						  pi.Left = m_parent.Left + globalclass.bwidth + x +2;
						  pi.Top = m_parent.Top + globalclass.tbar + y + 2;
							pi.ShowDialog();
							// On OK, return without re-arming contimer, so polling stops while the
							// firmware step runs.
							if(pi.DialogResult == DialogResult.OK)
							{
								// searching for device ended, so now open firmcheck module //
								warnlab.Visible = false;
								m_parent.showFirm();
								searcher.Dispose();
								pi.Dispose();
								return;
							}
							else
							{
								// restart searching for device //
								timer1.Enabled = true;
								contimer.Enabled=true;
								searcher.Dispose();
								pi.Dispose();
								return;
							}
						}
					}
				}
				// Reached when no port matched; the timer is re-armed below to scan again a second
				// later.
				searcher.Dispose();

			}
			contimer.Enabled=true;
		}
		/// <summary>
		/// Two-phase reply check, one tick at a time. retrycnt is incremented first, so phase one
		/// (checkit 0) reads "#AK:" replies only on the first tick and forces 2 on any later tick.
		/// Any nonzero checkit reads "#CS:" replies until retrycnt reaches 5, then forces 4.
		/// Example: "#AK:OK" on tick 1 and "#CS:OK" on tick 3 leave checkit at 3.
		/// </summary>
		private void checktimer_Tick(object sender, System.EventArgs e)
		{
			retrycnt++;
			if(checkit < 1)
			{
				if(retrycnt < 2)
				{
					if(readingval.Text.Contains("#AK:OK"))
					{
						checkit = 1;
						readingval.Text = null;
					}
					else
					{
						if(readingval.Text.Contains("#AK:ERROR"))
						{
							checkit = 2;
							readingval.Text = null;
						}
					}
				}
				else
				{
					checkit = 2;
					readingval.Text = null;
				}
			}
			else
			{
				if(retrycnt < 5)
				{
					if(readingval.Text.Contains("#CS:OK"))
					{
						checkit = 3;
						readingval.Text = null;
					}
					else
					{
						if(readingval.Text.Contains("#CS:ERROR"))
						{
							checkit = 4;
							readingval.Text = null;
						}
					}
				}
				else
				{
					checkit = 4;
					readingval.Text = null;
				}
			}
		}

		/// <summary>
		/// Lists COM port names of USB devices whose registry key contains the VID_04D8 vendor id.
		/// The result holds up to 100 names in order with null after the last one, or is null if
		/// none were found.
		/// </summary>
		public static string[] getpossibles()
		{
			// A bit over zealous at 100 entries but will work with it! Usually would be 2 //

			string[] setval = new string[100];
			int portcnt=-1;

			// start with USB registry key //

			RegistryKey rk = Microsoft.Win32.Registry.LocalMachine;
			rk = rk.OpenSubKey("SYSTEM\\CurrentControlSet\\Enum\\USB",false);

			// Next get the subkeys of each, we are looking for Vendor and Product Ids in the string //

			string[] subkeyNames = rk.GetSubKeyNames();
			if(subkeyNames[0] != null && subkeyNames[0] != "")
			{
				for(int i=0;i<subkeyNames.Length;i++)
				{
					// Each matching key has one subkey per device instance, and each instance's
					// "Device Parameters" may carry a PortName value.
					if(subkeyNames[i].Contains("VID_04D8"))
					{
						RegistryKey sk = Microsoft.Win32.Registry.LocalMachine;
						sk = sk.OpenSubKey("SYSTEM\\CurrentControlSet\\Enum\\USB\\" + subkeyNames[i],false);

						// Now next level into the device key, always called Device paramters - which is whne we find the comm port //

						String[] skn2 = sk.GetSubKeyNames();
						if(skn2[0] != null && skn2[0] != "")
						{
							for(int i2=0;i2<skn2.Length;i2++)
							{
								try
								{
									// A missing subkey or PortName value throws and the instance
									// is skipped.
									string portname = Microsoft.Win32.Registry.LocalMachine.OpenSubKey("SYSTEM\\CurrentControlSet\\Enum\\USB\\" + subkeyNames[i] + "\\" + skn2[i2] + "\\Device Parameters",false).GetValue("PortName").ToString();

									// Store all the substrings containing the Vendor and Product ids in an array //
									portcnt++;
									setval[portcnt]=portname;
								}
								catch
								{
								}
							}
						}
					}
				}
			}
			else
			{
				MessageBox.Show("No USB registry keys found");
				return null;
			}
			// An empty first slot means no port was found, so the caller gets null rather than an
			// array of nulls.
			if(setval[0] != null)
			{
				return setval;
			}
			else
			{
				return null;
			}
		}

		private void connect_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
		{
			// Closing sets the error state for the acknowledgement step.
			checkit = 2;
		}

		/// <summary>
		/// Clearing commport is what makes contimer_Tick search again, since it scans only while no
		/// port is stored.
		/// </summary>
		public void restartCon()
		{
			timer1.Enabled = true;
			warnlab.Visible = false;
			globalclass.commport = null;
			contimer.Enabled=true;
		}

    /// <summary>
    /// Shows the pressed image, repaints and pauses 200 ms so the press is visible before the
    /// parent hides this form.
    /// </summary>
    private void backbut_Click(object sender, EventArgs e)
    {
      backbutsgl.BackgroundImage = global::FieldUpdate.Properties.Resources.new_back2_on;
      this.Refresh();
      System.Threading.Thread.Sleep(200);
      m_parent.hideconnect();
    }

    /// <summary>
    /// Reached only if 20 seconds pass without timer1 being stopped by a found device.
    /// </summary>
    private void timer1_Tick(object sender, EventArgs e)
    {
      warnlab.Visible = true;
    }

    /// <summary>
    /// Highlights the icon while the help PDF is opened through the shell from the startup folder,
    /// then restores the icon whether or not the open succeeded.
    /// </summary>
    private void pictureBox11_Click(object sender, EventArgs e)
    {
      pictureBox11.Image = Config.getImg("infoon");
      this.Refresh();
      System.Threading.Thread.Sleep(200);
      try
      {
        System.Diagnostics.Process.Start(Application.StartupPath + "\\firmhelp.pdf");
      }
      catch
      {
        MessageBox.Show(Config.getTrans("msgbox","","Unable to open firmhelp.pdf, please contact us to obtain this file"), Config.getTrans("msgboxlabel","","Missing File"), MessageBoxButtons.OK,MessageBoxIcon.Exclamation);
      }
      pictureBox11.Image = Config.getImg("info");
      this.Refresh();

    }

		// *******************
		// * Dispose Routine *
		// *******************

		protected override void Dispose( bool disposing )
		{
			// Disposes the designer container, which owns the timers created with it.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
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
      this.colorWithAlpha1 = new BlueActivity.Controls.ColorWithAlpha();
      this.backbutsgl = new System.Windows.Forms.Panel();
      this.backbutlab = new System.Windows.Forms.Label();
      this.pictureBox11 = new System.Windows.Forms.PictureBox();
      this.panel1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.tick)).BeginInit();
      this.backbutsgl.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).BeginInit();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.BackColor = System.Drawing.Color.Transparent;
      this.label1.Cursor = System.Windows.Forms.Cursors.Default;
      this.label1.Font = new System.Drawing.Font("Franklin Gothic Medium", 12.75F);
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
      this.tick.Image = global::FieldUpdate.Properties.Resources.tick;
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
      this.warnlab.Size = new System.Drawing.Size(401, 21);
      this.warnlab.TabIndex = 196;
      this.warnlab.Text = "No sensor detected, please check the USB connection ";
      this.warnlab.Visible = false;
      // 
      // colorWithAlpha1
      // 
      this.colorWithAlpha1.Alpha = ((byte)(255));
      this.colorWithAlpha1.Color = System.Drawing.Color.Gray;
      this.colorWithAlpha1.Parent = null;
      // 
      // backbutsgl
      // 
      this.backbutsgl.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.backbutsgl.BackColor = System.Drawing.Color.Transparent;
      this.backbutsgl.BackgroundImage = global::FieldUpdate.Properties.Resources.new_back2;
      this.backbutsgl.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.backbutsgl.Controls.Add(this.backbutlab);
      this.backbutsgl.Cursor = System.Windows.Forms.Cursors.Hand;
      this.backbutsgl.Location = new System.Drawing.Point(696, 447);
      this.backbutsgl.Name = "backbutsgl";
      this.backbutsgl.Size = new System.Drawing.Size(92, 30);
      this.backbutsgl.TabIndex = 198;
      // 
      // backbutlab
      // 
      this.backbutlab.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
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
      // pictureBox11
      // 
      this.pictureBox11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.pictureBox11.BackColor = System.Drawing.Color.Transparent;
      this.pictureBox11.Image = global::FieldUpdate.Properties.Resources.info;
      this.pictureBox11.Location = new System.Drawing.Point(743, 12);
      this.pictureBox11.Name = "pictureBox11";
      this.pictureBox11.Size = new System.Drawing.Size(45, 45);
      this.pictureBox11.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pictureBox11.TabIndex = 199;
      this.pictureBox11.TabStop = false;
      this.pictureBox11.Click += new System.EventHandler(this.pictureBox11_Click);
      // 
      // connect
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(65)))), ((int)(((byte)(65)))), ((int)(((byte)(65)))));
      this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.ClientSize = new System.Drawing.Size(800, 489);
      this.ControlBox = false;
      this.Controls.Add(this.pictureBox11);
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
      ((System.ComponentModel.ISupportInitialize)(this.pictureBox11)).EndInit();
      this.ResumeLayout(false);
      this.PerformLayout();

		}
		#endregion
	}
}
