/*
 * Drives the wireless-network selection screen of the sensor setup wizard. Showing the form, or
 * clicking refresh, runs populatenetworks. That method opens the getnetworks dialog and then
 * builds one clickable row per entry in globalclass.networksfound, plus a final "Join Other
 * Network" row. Clicking a row fills the shared globalclass fields (ssid, channel, security,
 * selnet) and shows the matching credential panel: securitypanel, enterprisepanel or otherpanel.
 * Next or Connect then checks the visible panel, saves the remembered credentials, reads the host
 * IP and subnet with lookupips and opens the connecttest dialog through tryconnection. Across
 * calls, state is held in availnets, connumb, shownwep and several hidden text boxes.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Data.OleDb;
using System.Threading;
using System.Management;
using System.Net.NetworkInformation;
using System.Diagnostics;
using System.IO;

namespace WiFi_TH
{
	/// <summary>
	/// Its signature matches runTest (no arguments, no result), so it can wrap that method.
	/// </summary>
	public delegate void runTestDelegate();

	public partial class networks : Form
	{
		/// <summary>
		/// Owning window. It positions the dialogs, holds the shared ff reference (assigned a new
		/// FormFreezer and later Unfreeze'd), and moves the wizard on through showsettings,
		/// shownetadvanced and cancelit.
		/// </summary>
		private outerwin m_parent;

		/// <summary>
		/// Index of the clicked row, parsed from the clicked control's name. -1 until a click
		/// succeeds. The index equals availnets.Length for the "Join Other Network" row.
		/// </summary>
		int connumb = -1;

		/// <summary>
		/// Raw network entries from globalclass.networksfound. Each is a comma-separated string
		/// read by position: name, security, signal level, channel, MAC. Null when no networks were
		/// reported.
		/// </summary>
		private string[] availnets;
		private int checkit;
		Random rnd = new Random();
		/// <summary>
		/// Counts failed populatenetworks attempts in the refresh and Shown loops. It is reset to 0
		/// on success and after the third failure.
		/// </summary>
		private int retryval;

		private connect confrm;
		/// <summary>
		/// Passed on to the getnetworks and connecttest dialogs this form opens.
		/// </summary>
		private serialportform sportfrm;

		/// <summary>
		/// Set once the user presses OK on the WEP warning panel. After that, selecting a WEP
		/// network with no saved password goes straight to the password entry.
		/// </summary>
		private bool shownwep;


		/// <summary>
		/// Takes the owning window, the serial port form and the connect form. It lays out the
		/// designer controls and then replaces their images with the ones Config supplies.
		/// </summary>
		public networks(outerwin outr, serialportform sport, connect con)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
            

			// Turns on user painting and double buffering so the stretched background image and
			// the many row panels redraw without flicker.
			this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

			m_parent = outr;
			confrm = con;
			this.BackgroundImage = new Bitmap(WiFi_TH.Properties.Resources.backgroundbig);
			this.BackgroundImageLayout = ImageLayout.Stretch;

			sportfrm = sport;

			// Swaps the translated generic word for "sensor" in the heading for the configured
			// sensor name.
			label2.Text = label2.Text.Replace(Config.getTrans("misc", "", "sensor"), Config.sensorname);
			// Puts the configured software name into the WEP warning text in place of the product
			// name it was designed with.
			label10.Text = label10.Text.Replace("SytaVan WiFi", Config.softwarename);
            

			// Images come from Config.getImg, so a configuration can reskin the form. These
			// assignments override the resource images set in InitializeComponent.
			pictureBox1.Image = Config.getImg("wireless");
			pictureBox2.Image = Config.getImg("refresh");

				pictureBox6.BackgroundImage = Config.getImg("new_ok_green");
			
			connecton.Image = Config.getImg("connecton");
			connectoff.Image = Config.getImg("connectoff");

			lowAlarmDropDown.Image = Config.getImg("dropDownShort1");

			customScrollbar1.DownArrowImage = Config.getImg("scdownarrow");
			customScrollbar1.UpArrowImage = Config.getImg("scuparrow");
			customScrollbar1.ThumbBottomImage = Config.getImg("scThumbBottom");
			customScrollbar1.ThumbTopImage = Config.getImg("scThumbTop");
			customScrollbar1.ThumbBottomSpanImage = Config.getImg("scThumbSpanBottom");
			customScrollbar1.ThumbTopSpanImage = Config.getImg("scThumbSpanTop");
			customScrollbar1.ThumbMiddleImage = Config.getImg("scThumbMiddle");

			otherauthbox.Image = Config.getImg("dropDownShort1");

			
			label2.Text = label2.Text.Replace(Config.getTrans("misc", "", "sensor"), Config.sensorname);


			// When Config says section 0 is hidden, the "Need Help?" text and its link are removed
			// from the WEP warning panel.
			if (Config.hideSection(0))
			{
				label12.Visible = false;
				linkLabel1.Visible = false;
			}

		}


		/// <summary>
		/// Applies per-language text from the translation table to this form's controls. Each row
		/// names a control label and up to four parent containers. The lookup starts at the form
		/// and descends one container level per non-null parent column.
		/// </summary>
		private void popTrans()
		{


			// With no language database connection, the designer texts stay as they are.
			if (globalclass.lanconn == null)
			{
				return;
			}




			OleDbCommand lancomm = new OleDbCommand();

			// Only rows for the 'networks' form are read. Ordering by parents and then label
			// groups the rows by container.
			lancomm = new OleDbCommand("select [label],[translation],[parent1],[parent2],[parent3],[parent4] from [translation] where [form] = 'networks' order by [parent1],[parent2],[parent3],[parent4],[label]", globalclass.lanconn);

			lancomm.CommandType = CommandType.Text;

			OleDbDataAdapter ladap = new OleDbDataAdapter();
			ladap.SelectCommand = lancomm;

			DataSet tempds = new DataSet();
			System.Data.DataTable tempdt = new System.Data.DataTable();

			try
			{
				// On a query failure, the user sees the raw error text and the form keeps its
				// untranslated texts.
				ladap.Fill(tempds);
			}
			catch (Exception ex)
			{
				MessageBox.Show(Config.getTrans("msgbox", "", "An error occured translating the form, the raw error message follows:") + Environment.NewLine + Environment.NewLine + ex.Message, Config.getTrans("msgboxlabel", "", "Error"));
				tempds.Dispose();
				tempdt.Dispose();
				return;
			}


			ladap.Dispose();
			lancomm.Dispose();

			tempdt = tempds.Tables[0];

			Control c = null;
			Control d = null;
			Control e = null;
			Control f = null;


			try
			{
                
				// Each row is handled on its own. A failed lookup skips or logs only that row, so
				// one bad row never stops the rest from being applied.
				foreach (DataRow dr in tempdt.Rows)
				{
					c = null;
					d = null;
					e = null;
					f = null;

					// Rows with a null translation are ignored entirely.
					if (dr["translation"] != DBNull.Value)
					{
						if (dr["parent1"] != DBNull.Value)
						{
							try
							{
								// Controls[name] returns null for an unknown name. The miss then
								// surfaces as an exception on the next lookup or assignment, where
								// it is caught and the row is skipped or logged.
								c = this.Controls[dr["parent1"].ToString()];
							}
							catch
							{
								continue;
							}
							if (dr["parent2"] != DBNull.Value)
							{
								try
								{
									d = c.Controls[dr["parent2"].ToString()];
								}
								catch
								{
                                    continue;
								}
								if (dr["parent3"] != DBNull.Value)
								{
									try
									{
										e = d.Controls[dr["parent3"].ToString()];
									}
									catch
									{
                                        continue;
									}
									if (dr["parent4"] != DBNull.Value)
									{
                                        
										try
										{
											f = e.Controls[dr["parent4"].ToString()];
										}
										catch
										{
                                            continue;
										}
										try
										{
											// Deepest case: parent1 through parent4 are all set,
											// so the label is looked up inside the fourth-level
											// container.
											f.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
                                            
										}
										catch
										{
                                            
											Console.WriteLine("Unable to set translation to " + dr["translation"].ToString() + " for label " + dr["label"].ToString());
                                            continue;
                                        }
									}
									else
									{
                                        
										try 
										{
											e.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
										}
										catch
										{
                                            
											Console.WriteLine("Unable to set translation to " + dr["translation"].ToString() + " for label " + dr["label"].ToString());
                                            continue;
                                        }
									}
								}
								else
								{
                                    
									try
									{
										d.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
									}
									catch
									{
                                        
										Console.WriteLine("Unable to set translation to " + dr["translation"].ToString() + " for label " + dr["label"].ToString());
                                        continue;
                                    }
								}
							}
							else
							{
                                
								try
								{
									c.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
								}
								catch
								{
                                    
									Console.WriteLine("Unable to set translation to " + dr["translation"].ToString() + " for label " + dr["label"].ToString());
                                    continue;
                                }
							}
						}
						else
						{
                            
							try
							{
								// No parent1 means the label is a direct child of the form.
								this.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
							}
							catch
							{
                                
								Console.WriteLine("Unable to set translation to " + dr["translation"].ToString() + " for label " + dr["label"].ToString());
                            }
						}
					}
				}
			}
			catch (Exception ex)
			{
				Console.WriteLine("Overall translation catch error:" + ex.Message);
			}

			// For French, the password box is narrowed and moved so it starts 5 pixels right of
			// its label, which may now be longer.
			if (globalclass.isFrench)
			{
				// Example: if the translated label3 now ends at x=80 and pictureBox3 starts at 65,
				// lenDiff is 15. The box shrinks from 216 to 196 and moves to 85. The text box
				// then sits at 87 with width 192.
				int lenDiff = label3.Right - pictureBox3.Left;
				pictureBox3.Width = pictureBox3.Width - (lenDiff + 5);
				pictureBox3.Left = label3.Right + 5;
				password.Left = pictureBox3.Left + 2;
				password.Width = pictureBox3.Width - 4;
			}

		}




		/// <summary>
		/// Translation runs at load, before Shown builds the network rows, so it touches only the
		/// designer controls.
		/// </summary>
		private void networks_Load(object sender, EventArgs e)
		{

			popTrans();

		}



		/// <summary>
		/// The worker thread only calls Invoke, so lookupips still runs on the UI thread, and the
		/// worker blocks until it finishes.
		/// </summary>
		public void getmyips()
		{
			Thread comThr2;
			comThr2 = new Thread(delegate() { this.Invoke(new MethodInvoker(this.lookupips)); });
			comThr2.Start();
		}


		/// <summary>
		/// Fills hostip, realhostip and subnet from the first suitable IPv4 address. hostip and
		/// subnet get every octet zero-padded to three digits; realhostip keeps the unpadded
		/// address. If no interface qualifies, the boxes keep their earlier contents.
		/// </summary>
		public void lookupips()
		{

			bool found = false;

			NetworkInterface[] netInterfaces = NetworkInterface.GetAllNetworkInterfaces();



			foreach (NetworkInterface netInterface in netInterfaces)
			{
				// An empty networkadaptor means no adaptor was picked in the adaptor list, so any
				// interface that is up may be used.
				if (globalclass.networkadaptor == "")
				{
					if (netInterface.OperationalStatus == OperationalStatus.Up)
					{
						IPInterfaceProperties ipProps = netInterface.GetIPProperties();
						// Find IPv4 information

						foreach (UnicastIPAddressInformation item in ipProps.UnicastAddresses)
						{


							// Keeps only addresses with a real IPv4 mask on a non-loopback
							// interface.
							if ((item.IPv4Mask != null) && (item.IPv4Mask.ToString() != "0.0.0.0") && (netInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback))
							{
								string[] ipsplit = item.Address.ToString().Split('.');

								hostip.Text = Convert.ToInt32(ipsplit[0]).ToString("D3") + "." + Convert.ToInt32(ipsplit[1]).ToString("D3") + "." + Convert.ToInt32(ipsplit[2]).ToString("D3") + "." + Convert.ToInt32(ipsplit[3]).ToString("D3");
								realhostip.Text = item.Address.ToString();

								string[] subsplit = item.IPv4Mask.ToString().Split('.');

								subnet.Text = Convert.ToInt32(subsplit[0]).ToString("D3") + "." + Convert.ToInt32(subsplit[1]).ToString("D3") + "." + Convert.ToInt32(subsplit[2]).ToString("D3") + "." + Convert.ToInt32(subsplit[3]).ToString("D3");

								// Virtual and VPN interfaces still write their values to the
								// boxes, but found stays false. The break leaves only this
								// interface's address loop, so a later physical interface can
								// overwrite them. If none follows, the virtual interface's values
								// remain.
								if (netInterface.Description.ToLower().Contains("virtual") || netInterface.Description.ToLower().Contains("vpn"))
								{
									break;
								}

								found = true;

								break;
							}
						}
					}
				}
				else
				{

					// With an adaptor chosen, only an interface that is up and whose description
					// matches it (ignoring case and surrounding spaces) is used.
					if (netInterface.Description.ToLower().Trim() == globalclass.networkadaptor.ToLower().Trim() && netInterface.OperationalStatus == OperationalStatus.Up)
					{

						IPInterfaceProperties ipProps = netInterface.GetIPProperties();
						// Find IPv4 information

						foreach (UnicastIPAddressInformation item in ipProps.UnicastAddresses)
						{


							if ((item.IPv4Mask != null) && (item.IPv4Mask.ToString() != "0.0.0.0") && (netInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback))
							{
								string[] ipsplit = item.Address.ToString().Split('.');

								hostip.Text = Convert.ToInt32(ipsplit[0]).ToString("D3") + "." + Convert.ToInt32(ipsplit[1]).ToString("D3") + "." + Convert.ToInt32(ipsplit[2]).ToString("D3") + "." + Convert.ToInt32(ipsplit[3]).ToString("D3");
								realhostip.Text = item.Address.ToString();

								string[] subsplit = item.IPv4Mask.ToString().Split('.');

								subnet.Text = Convert.ToInt32(subsplit[0]).ToString("D3") + "." + Convert.ToInt32(subsplit[1]).ToString("D3") + "." + Convert.ToInt32(subsplit[2]).ToString("D3") + "." + Convert.ToInt32(subsplit[3]).ToString("D3");

								found = true;

								break;
							}
						}
					}
				}
				

				// Stops at the first interface that produced an accepted address.
				if (found)
				{
					break;
				}

			}
		}


		/// <summary>
		/// Maps the custom scrollbar's value straight onto the inner panel's scroll offset.
		/// DoEvents lets the panel repaint while the thumb is dragged.
		/// </summary>
		private void customScrollbar1_Scroll(object sender, System.EventArgs e)
		{
			innerPanel.AutoScrollPosition = new Point(0, customScrollbar1.Value);
			customScrollbar1.Invalidate();
			Application.DoEvents();
		}

		/// <summary>
		/// Shows the tick mark on one row and hides it on all the others.
		/// </summary>
		public void selectnetwork(int sensorin)
		{

			if (availnets != null)
			{
				// The loop bound includes availnets.Length because the extra "Join Other Network"
				// row is named with that index.
				for (int i = 0; i <= availnets.Length; i++)
				{
					innerPanel.Controls["connection_" + i.ToString()].Controls["nettick_" + i.ToString()].Visible = false;
				}
			}

			innerPanel.Controls["connection_" + sensorin.ToString()].Controls["nettick_" + sensorin.ToString()].Visible = true;

		}

		/// <summary>
		/// Hides every row's tick mark, including the tick on the "Join Other Network" row.
		/// </summary>
		public void clearnetwork()
		{

			if (availnets != null)
			{

				for (int i = 0; i <= availnets.Length; i++)
				{
					innerPanel.Controls["connection_" + i.ToString()].Controls["nettick_" + i.ToString()].Visible = false;

				}

			}

		}

		/// <summary>
		/// Shows the getnetworks dialog over a snapshot of this form, then builds the network rows
		/// inside innerPanel. It returns true only when the dialog closes with OK. Any other result
		/// clears the sensor version line and returns false.
		/// </summary>
		private bool populatenetworks()
		{

			// Clears the selection and hides the credential panels before a rescan, so a stale
			// choice cannot be submitted.
			globalclass.ssid = null;

			securitypanel.Visible = false;
			connectpanel.Visible = false;
			password.Text = "";


			int capLeft = 0;
			int capTop = 0;

			// Centres a 463×281 capture area. For an 800×489 form, that gives capLeft 169 and
			// capTop 104.
			capLeft = (this.Width / 2) - 231;
			capTop = (this.Height / 2) - 140;


            this.Refresh();

            Graphics g = this.CreateGraphics();

            Rectangle fromRectangle = new Rectangle(capLeft, capTop, 463, 281);

            PictureBox pic = new PictureBox();

            pic.Image = new Bitmap(fromRectangle.Width, fromRectangle.Height, g);



            Graphics temp_g = Graphics.FromImage(pic.Image);

            // Copies what is on screen under that area. The image becomes the dialog's background,
            // so the dialog appears to sit on top of this form.
            temp_g.CopyFromScreen(this.PointToScreen(new Point(capLeft, capTop)), new Point(0, 0), new Size(463, 281));
			temp_g.Dispose();




			try
			{
				// Makes sure the temp folder exists. Failures are ignored here.
				Directory.CreateDirectory(globalclass.temppath);
			}
			catch
			{
			}



			getnetworks gtne = new getnetworks(m_parent,sportfrm);

			gtne.BackgroundImage = pic.Image;
			// Converts the capture origin to screen coordinates using the parent's position plus
			// its border width and title bar height. The extra 2 pixels line the dialog up with
			// the captured image.
			gtne.Left = m_parent.Left + globalclass.bwidth + capLeft + 2;
			gtne.Top = m_parent.Top + globalclass.tbar + capTop + 2;

			// Modal. The dialog fills globalclass.networksfound and the sensor details read below.
			gtne.ShowDialog();




			// Top edge of the next row. Each row is 60 pixels tall plus a 2 pixel gap, so rows
			// start at 2, 64, 126 and so on.
			int p = 2;


			if (gtne.DialogResult == DialogResult.OK)
			{

                // Builds one status line with the sensor's MAC address, type and firmware version.
                // The type part is then rewritten below, depending on Config.softwarename.
                sensorversions.Text = Config.sensortitlename + " " + Config.getTrans("misc", "", "Mac Address") + ": " + globalclass.sensormac + "   " + Config.sensortitlename + " " + Config.getTrans("misc", "", "Type") + ": " + globalclass.sensortype + "   " + Config.sensortitlename + " " + Config.getTrans("misc", "", "Firmware Version") + ": " + globalclass.fullsensorfv;

				if (Config.softwarename != "WiFi Sensor Software")
				{
					if (Config.softwarename == "Wireless Setup")
					{
						sensorversions.Text = sensorversions.Text.Replace(globalclass.sensortype, "BrariTo");
					}
					else
					{
						sensorversions.Text = sensorversions.Text.Replace(globalclass.sensortype, Config.getSensorName(globalclass.sensortype));
					}

				}
				else
				{
					sensorversions.Text = sensorversions.Text.Replace(globalclass.sensortype, globalclass.sensortype.Replace("EL-", ""));
				}

				// Sensors with firmware below 3 that are not "alert" types get no advanced
				// options, and any saved static IP and locked AP MAC are cleared. The invariant
				// culture makes "2.5" parse as 2.5 under any locale.
				if (Convert.ToDouble(globalclass.sensorfv, System.Globalization.CultureInfo.InvariantCulture) < 3 && !(globalclass.sensortype.ToLower().Contains("alert")))
				{
					advanced.Checked = false;
					globalclass.staticipaddr = "";
					globalclass.lockapmac = "";

					advanced.Visible = false;
					label16.Visible = false;
				}
				else
				{
                    
					panel2.BackgroundImage = WiFi_TH.Properties.Resources.netback;
                    advanced.Visible = true;
					label16.Visible = true;


					if (globalclass.staticipaddr != "")
					{
						advanced.Checked = true;
					}
				}




				int i;

				availnets = globalclass.networksfound;

				if (availnets != null)
				{
					for (i = 0; i < availnets.Length; i++)
					{
						if (i < availnets.Length)
						{

							// Fields are taken by position: [0] name, [1] security, [2] signal
							// level, [3] channel, [4] MAC.
							string[] split = availnets[i].Split(new char[] { ',' });

							Panel connection = new Panel();
							connection.Width = innerPanel.Width - 23;
							connection.Height = 60;
							connection.BackColor = Config.getBGColour();
							connection.Left = 2;
							// Row names carry the index after an underscore. The click handlers
							// parse that index back out.
							connection.Top = p;
							connection.Name = "connection_" + i.ToString();
							p += 62;


							innerPanel.Controls.Add(connection);
							connection.Click += new System.EventHandler(network_Click);
							connection.Cursor = Cursors.Hand;


							Panel signal1 = new Panel();
							signal1.Width = 10;
							signal1.Height = 20;
							signal1.Left = connection.Width - 63;
							signal1.Top = 32;
							signal1.BorderStyle = BorderStyle.FixedSingle;
							// The first bar is green above 1, red at exactly 1 and white below.
							// Bars 2 to 5 are green when the level is at least their number.
							// Example: level 3 gives green, green, green, white, white.
							if (Convert.ToInt32(split[2]) > 1)
							{
								signal1.BackColor = Color.Green;
							}
							else if (Convert.ToInt32(split[2]) == 1)
							{
								signal1.BackColor = Color.Red;
							}
							else
							{
								signal1.BackColor = Color.White;
							}
							signal1.Cursor = Cursors.Hand;
							signal1.Name = "connection_" + i.ToString() + "_signal1";
							signal1.Click += new System.EventHandler(network_Click);
							connection.Controls.Add(signal1);


							Panel signal2 = new Panel();
							signal2.Width = 10;
							signal2.Height = 26;
							signal2.Left = connection.Width - 52;
							signal2.Top = 26;
							signal2.BorderStyle = BorderStyle.FixedSingle;
							if (Convert.ToInt32(split[2]) >= 2)
							{
								signal2.BackColor = Color.Green;
							}
							else
							{
								signal2.BackColor = Color.White;
							}
							signal2.Cursor = Cursors.Hand;
							signal2.Name = "connection_" + i.ToString() + "_signal2";
							signal2.Click += new System.EventHandler(network_Click);
							connection.Controls.Add(signal2);


							Panel signal3 = new Panel();
							signal3.Width = 10;
							signal3.Height = 32;
							signal3.Left = connection.Width - 41;
							signal3.Top = 20;
							signal3.BorderStyle = BorderStyle.FixedSingle;
							if (Convert.ToInt32(split[2]) >= 3)
							{
								signal3.BackColor = Color.Green;
							}
							else
							{
								signal3.BackColor = Color.White;
							}
							signal3.Cursor = Cursors.Hand;
							signal3.Name = "connection_" + i.ToString() + "_signal3";
							signal3.Click += new System.EventHandler(network_Click);
							connection.Controls.Add(signal3);


							Panel signal4 = new Panel();
							signal4.Width = 10;
							signal4.Height = 38;
							signal4.Left = connection.Width - 30;
							signal4.Top = 14;
							signal4.BorderStyle = BorderStyle.FixedSingle;
							if (Convert.ToInt32(split[2]) >= 4)
							{
								signal4.BackColor = Color.Green;
							}
							else
							{
								signal4.BackColor = Color.White;
							}
							signal4.Cursor = Cursors.Hand;
							signal4.Name = "connection_" + i.ToString() + "_signal4";
							signal4.Click += new System.EventHandler(network_Click);
							connection.Controls.Add(signal4);


							Panel signal5 = new Panel();
							signal5.Width = 10;
							signal5.Height = 44;
							signal5.Left = connection.Width - 19;
							signal5.Top = 8;
							signal5.BorderStyle = BorderStyle.FixedSingle;
							if (Convert.ToInt32(split[2]) >= 5)
							{
								signal5.BackColor = Color.Green;
							}
							else
							{
								signal5.BackColor = Color.White;
							}
							signal5.Cursor = Cursors.Hand;
							signal5.Name = "connection_" + i.ToString() + "_signal5";
							signal5.Click += new System.EventHandler(network_Click);
							connection.Controls.Add(signal5);





							PictureBox antenna = new PictureBox();
							antenna.Image = new Bitmap(Config.getImg("wirelesssignal"));
							antenna.Width = 28;
							antenna.Height = 50;
							antenna.Left = 10;
							antenna.Top = 5;
							antenna.Name = "antenna_" + i.ToString();
							antenna.Click += new System.EventHandler(network_Click);
							connection.Controls.Add(antenna);



							// Only secured networks get a padlock icon.
							if (split[1].ToLower() != "none")
							{
								PictureBox padlock = new PictureBox();
								padlock.Image = new Bitmap(WiFi_TH.Properties.Resources.padlock);
								padlock.Width = 23;
								padlock.Height = 30;
								padlock.Left = connection.Width - 99;
								padlock.Top = 22;
								padlock.Cursor = Cursors.Hand;
								padlock.Name = "padlock_" + i.ToString();
								padlock.Click += new System.EventHandler(network_Click);
								connection.Controls.Add(padlock);
							}

							// The tick is created hidden. selectnetwork decides which row shows
							// it.
							PictureBox nettick = new PictureBox();
							nettick.Image = new Bitmap(WiFi_TH.Properties.Resources.nettick);
							nettick.Width = 31;
							nettick.Height = 30;
							nettick.Left = connection.Width - 145;
							nettick.Top = 5;
							nettick.Name = "nettick_" + i.ToString();
							nettick.Click += new System.EventHandler(network_Click);
							nettick.Visible = false;
							connection.Controls.Add(nettick);



							Label conname = new Label();
							conname.Text = split[0].ToString();
							Font nameFont = new Font("Franklin Gothic Medium", 10);
							conname.Font = nameFont;
							conname.ForeColor = Color.Black;
							conname.AutoSize = true;
							conname.Top = 5;
							conname.Left = 45;
							conname.Name = "conname_" + i.ToString();
							conname.Click += new System.EventHandler(network_Click);
							connection.Controls.Add(conname);



							Label security = new Label();
							if (split[1].ToLower() == "none")
							{
								security.Text = Config.getTrans("misc", "", "Unsecured wireless network");
							}
							else
							{
								security.Text = Config.getTrans("misc", "", "Secured wireless network") + " (" + split[1].ToString() + ")";
							}

							Font secFont = new Font("Franklin Gothic Medium", 9);
							security.Font = secFont;
							security.ForeColor = Color.Black;
							security.AutoSize = true;
							security.Top = 35;
							security.Left = 45;
							security.Name = "security_" + i.ToString();
							security.Click += new System.EventHandler(network_Click);
							connection.Controls.Add(security);

							Label maccode = new Label();

							// An empty MAC field leaves the MAC label blank.
							if (split[4].ToString() != "")
							{
								maccode.Text = "MAC: " + split[4].ToString();
							}
							else
							{
								maccode.Text = "";
							}


							maccode.Font = secFont;
							maccode.ForeColor = Color.Black;
							maccode.AutoSize = true;
							maccode.Top = 35;
							maccode.Left = 240;
							maccode.Name = "maccode_" + i.ToString();
							maccode.Click += new System.EventHandler(network_Click);
							connection.Controls.Add(maccode);

						}
					}

					gtne.Dispose();
				}
				else
				{
					gtne.Dispose();
				}


				// With no networks reported, the extra row is named with index 1000 rather than
				// availnets.Length.
				int getout = 1000;
				if (availnets != null)
				{
					getout = availnets.Length;
				}


                
				Panel othercon = new Panel(); 
				othercon.Width = innerPanel.Width - 23;
				othercon.Height = 60;
				othercon.BackColor = Config.getBGColour();
				othercon.Left = 2;
				othercon.Top = p;
				// This row always comes last and is wired to othernetwork_Click rather than
				// network_Click.
				othercon.Name = "connection_" + getout.ToString();
				p += 62;
				innerPanel.Controls.Add(othercon);
				othercon.Click += new System.EventHandler(othernetwork_Click);
				othercon.Cursor = Cursors.Hand;

				Panel signal1b = new Panel();
				signal1b.Width = 10;
				signal1b.Height = 20;
				signal1b.Left = othercon.Width - 63;
				signal1b.Top = 32;
				signal1b.BorderStyle = BorderStyle.FixedSingle;
				signal1b.BackColor = Color.Transparent;
				signal1b.Cursor = Cursors.Hand;
				signal1b.Name = "connection_" + getout.ToString() + "_signal1";
				signal1b.Click += new System.EventHandler(othernetwork_Click);
				othercon.Controls.Add(signal1b);


				Panel signal2b = new Panel();
				signal2b.Width = 10;
				signal2b.Height = 26;
				signal2b.Left = othercon.Width - 52;
				signal2b.Top = 26;
				signal2b.BorderStyle = BorderStyle.FixedSingle;
				signal2b.BackColor = Color.Transparent;
				signal2b.Cursor = Cursors.Hand;
				signal2b.Name = "connection_" + getout.ToString() + "_signal2";
				signal2b.Click += new System.EventHandler(othernetwork_Click);
				othercon.Controls.Add(signal2b);


				Panel signal3b = new Panel();
				signal3b.Width = 10;
				signal3b.Height = 32;
				signal3b.Left = othercon.Width - 41;
				signal3b.Top = 20;
				signal3b.BorderStyle = BorderStyle.FixedSingle;
				signal3b.BackColor = Color.Transparent;
				signal3b.Cursor = Cursors.Hand;
				signal3b.Name = "connection_" + getout.ToString() + "_signal3";
				signal3b.Click += new System.EventHandler(othernetwork_Click);
				othercon.Controls.Add(signal3b);


				Panel signal4b = new Panel();
				signal4b.Width = 10;
				signal4b.Height = 38;
				signal4b.Left = othercon.Width - 30;
				signal4b.Top = 14;
				signal4b.BorderStyle = BorderStyle.FixedSingle;
				signal4b.BackColor = Color.Transparent;
				signal4b.Cursor = Cursors.Hand;
				signal4b.Name = "connection_" + getout.ToString() + "_signal4";
				signal4b.Click += new System.EventHandler(othernetwork_Click);
				othercon.Controls.Add(signal4b);


				Panel signal5b = new Panel();
				signal5b.Width = 10;
				signal5b.Height = 44;
				signal5b.Left = othercon.Width - 19;
				signal5b.Top = 8;
				signal5b.BorderStyle = BorderStyle.FixedSingle;
				signal5b.BackColor = Color.Transparent;
				signal5b.Cursor = Cursors.Hand;
				signal5b.Name = "connection_" + getout.ToString() + "_signal5";
				signal5b.Click += new System.EventHandler(othernetwork_Click);
				othercon.Controls.Add(signal5b);




				PictureBox antennab = new PictureBox();
				antennab.Image = new Bitmap(Config.getImg("wirelesssignal"));
				antennab.Width = 28;
				antennab.Height = 50;
				antennab.Left = 10;
				antennab.Top = 5;
				antennab.Name = "antenna_" + getout.ToString();
				antennab.Click += new System.EventHandler(othernetwork_Click);
				othercon.Controls.Add(antennab);


				PictureBox nettickb = new PictureBox();
				nettickb.Image = new Bitmap(WiFi_TH.Properties.Resources.nettick);
				nettickb.Width = 31;
				nettickb.Height = 30;
				nettickb.Left = othercon.Width - 145;
				nettickb.Top = 22;
				nettickb.Name = "nettick_" + getout.ToString();
				nettickb.Click += new System.EventHandler(othernetwork_Click);
				nettickb.Visible = false;
				othercon.Controls.Add(nettickb);




				Label conb = new Label();
				conb.Text = Config.getTrans("misc", "", "Join Other Network");
				Font nameFontb = new Font("Franklin Gothic Medium", 10);
				conb.Font = nameFontb;
				conb.ForeColor = Color.Black;
				conb.AutoSize = true;
				conb.Top = 5;
				conb.Left = 45;
				conb.Name = "conname_" + getout.ToString();
				conb.Click += new System.EventHandler(othernetwork_Click);
				othercon.Controls.Add(conb);

				othercon.Click += new System.EventHandler(othernetwork_Click);


                
				// Success path; the caller stops retrying.
				return true;
			}
			else
			{
				// A cancelled or failed scan leaves no sensor information on screen.
				sensorversions.Text = "";
            }

			gtne.Dispose();

			return false;
		}


		/// <summary>
		/// Selects a listed network. It highlights the row, prefills the saved credentials and
		/// opens the panel for its security type: the plain password panel, the enterprise panel,
		/// or the WEP warning first. It then publishes ssid, channel, security and selnet in
		/// globalclass.
		/// </summary>
		private void network_Click(object sender, EventArgs e)
		{
			// While the WEP warning is open, row clicks are ignored.
			if (warnpanel.Visible)
			{
				return;
			}


			hidePullDown();
            connumb = -1;
            testpass.Checked = false;


			try 
			{
				// The sender may be a Panel, Label or PictureBox. Each cast is tried in turn, and
				// a failed cast moves on to the next. Example: "padlock_3" and
				// "connection_3_signal2" both give 3.
				string[] bits = ((Panel)sender).Name.Split('_');
				connumb = Convert.ToInt16(bits[1]);
			}
			catch
			{

				try
				{
					string[] bits = ((Label)sender).Name.Split('_');
					connumb = Convert.ToInt16(bits[1]);
				}
				catch
				{

					try
					{
						string[] bits = ((PictureBox)sender).Name.Split('_');
						connumb = Convert.ToInt16(bits[1]);
					}
					catch
					{
					}
				}

			}
			


			// Resets every row's colour, then highlights the chosen row further down.
			if (availnets != null)
			{
				for (int i = 0; i <= availnets.Length; i++)
				{
					innerPanel.Controls["connection_" + i.ToString()].BackColor = Config.getBGColour();
				}
			}

			password.Text = null;

			securitypanel.Visible = false;
			otherpanel.Visible = false;
			connectpanel.Visible = false;
			enterprisepanel.Visible = false;

			// Reads the chosen entry's fields again for the security and channel checks below.
			string[] split = availnets[connumb].Split(new char[] { ',' });
           

			innerPanel.Controls["connection_" + connumb.ToString()].BackColor = Config.getBGSelColour();


			// Secured networks get the saved password prefilled into both the plain and the
			// enterprise password boxes.
			if (split[1].ToLower() != "none")
			{
				password.Text = globalclass.password;
				password.Focus();
				ent_password.Text = globalclass.password;

				if (split[1].ToLower() == "wep")
				{
					label3.Text = Config.getTrans("misc", "", "Passkey") + ":";
					rememberpass.Text = Config.getTrans("misc", "", "Remember Passkey");
					keylabel.Visible = false;
					keyno.Visible = false;
					keynobox.Visible = false;

                    // The WEP warning appears instead of the password panel only when no password
                    // is saved and it has not yet been acknowledged.
                    if (globalclass.password == "" && !shownwep)
					{
						warnpanel.Visible = true;
						warnpanel.BringToFront();
					}
					else
					{
                        connectpanel.Visible = false;
						securitypanel.Visible = true;

					}
				}
				else if (split[1].ToLower() == "enterprise")
				{
					
					enterprisepanel.Visible = true;
                    ent_username.Focus();

					// Saved authentication is applied only when present. The username is always
					// replaced, even with an empty saved value.
					if (globalclass.rementauthentication != "")
					{
						ent_authentication.Text = globalclass.rementauthentication;
					}
					ent_username.Text = globalclass.rementusername;
                   

				}
				else
				{
					connectpanel.Visible = false;
					securitypanel.Visible = true;

					label3.Text = Config.getTrans("misc", "", "Password") + ":";
					rememberpass.Text = Config.getTrans("misc", "", "Remember Password");
					keylabel.Visible = false;
					keyno.Visible = false;
					keynobox.Visible = false;
					password.Focus();

				}
			}
			else
			{
				connectpanel.Visible = false;

			}


            

			// These shared values are what tryconnection and later wizard pages act on.
			globalclass.ssid = split[0];
			// Round-tripping through an int drops leading zeros, so a channel field of "06"
			// becomes "6".
			globalclass.channel = Convert.ToInt32(split[3]).ToString();
			globalclass.security = split[1].ToLower();

			globalclass.selnet = connumb;

			// Row ticks are cleared on each new selection.
			clearnetwork();

		}

		/// <summary>
		/// Selects the "Join Other Network" row. It opens otherpanel with security preset to NONE
		/// and clears ssid, so nextoff_Click takes its otherpanel branch.
		/// </summary>
		private void othernetwork_Click(object sender, EventArgs e)
		{
			hidePullDown();
            connumb = -1;
            testpass.Checked = false;

			try 
			{
				string[] bits = ((Panel)sender).Name.Split('_');
				connumb = Convert.ToInt16(bits[1]);
			}
			catch
			{

				try
				{
					string[] bits = ((Label)sender).Name.Split('_');
					connumb = Convert.ToInt16(bits[1]);
				}
				catch
				{

					try
					{
						string[] bits = ((PictureBox)sender).Name.Split('_');
						connumb = Convert.ToInt16(bits[1]);
					}
					catch
					{
					}
				}

			}


			if (availnets != null)
			{
				for (int i = 0; i <= availnets.Length; i++)
				{
					innerPanel.Controls["connection_" + i.ToString()].BackColor = Config.getBGColour();
				}
			}

            innerPanel.Controls["connection_" + connumb.ToString()].BackColor = Config.getBGSelColour();

			password.Text = null;

			securitypanel.Visible = false;
			otherpanel.Visible = true;
			othersecurity.Text = Config.getTrans("misc", "", "NONE");

			// A null ssid is what routes nextoff_Click past the listed-network branch.
			globalclass.ssid = null;
			globalclass.channel = "0";
			globalclass.security = "none";

			globalclass.selnet = connumb;

			clearnetwork();

			connectpanel.Visible = false;

            sensorversions.BringToFront();
            
		}

		/// <summary>
		/// Shows the pressed image briefly, then asks the parent to cancel. If cancelit returns
		/// false, the button goes back to its normal image.
		/// </summary>
		private void canceloff_Click(object sender, System.EventArgs e)
		{
            hidePullDown();
            canceloff.BackgroundImage = WiFi_TH.Properties.Resources.new_cancel_on;
			this.Refresh();
			Thread.Sleep(200);


			// A new FormFreezer is stored on the parent before cancelit is called.
			m_parent.ff = new FormFreezer(this, m_parent, true);

			bool cancelresult = m_parent.cancelit();
			if (!cancelresult)
			{
				canceloff.BackgroundImage = WiFi_TH.Properties.Resources.new_cancel;
			}

		}

		/// <summary>
		/// Advances the wizard. A passed test without advanced options goes straight to settings.
		/// Otherwise the visible credential panel is checked, the remembered values are stored, the
		/// IPs are read, and the advanced page or the connection test follows.
		/// </summary>
		private void nextoff_Click(object sender, System.EventArgs e)
		{

            hidePullDown();


			// Unknown sensors, and the tpx type when not doing cloud setup, are refused before
			// anything else happens.
			if (globalclass.sensortype.ToLower() == "unknown" || (globalclass.sensortype.ToLower() == "el-wifi-tpx" && !globalclass.doingCloud))
			{
                MessageBox.Show(Config.getTrans("msgbox", "", "The connected sensor is not supported by this software version. Please check for updates."), Config.getTrans("msgboxlabel", "", "Sorry - Not Supported"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return;
			}

			nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next_on;
			this.Refresh();
			Thread.Sleep(200);




			// testpass is cleared whenever the password or the selection changes, so a checked box
			// here means the last test used the current details.
			if (testpass.Checked && !advanced.Checked)
			{
				m_parent.Cursor = Cursors.WaitCursor;
				m_parent.ff = new FormFreezer(this, m_parent, true);
                m_parent.showsettings();
			}
			else
			{
				// Enterprise credentials are reset each time and set again only by the enterprise
				// paths below.
				globalclass.entusername = "";
				globalclass.entpassword = "";
				globalclass.entauthentication = "";

				// A non-empty ssid means a listed network was clicked. Joining another network
				// sets ssid to null, so that case falls to the otherpanel branch.
				if (globalclass.ssid != "" && globalclass.ssid != null)
				{

					m_parent.ff = new FormFreezer(this, m_parent, true);

					connectoff.Visible = false;
					connectpanel.Refresh();
					Thread.Sleep(200);



					// Each missing field shows a warning, focuses that field, unfreezes the parent
					// and returns without testing.
					if (enterprisepanel.Visible)
					{

						if (ent_username.Text == null || ent_username.Text.Trim() == "")
						{
                            MessageBox.Show(Config.getTrans("msgbox", "", "You have not entered the username for the selected wireless network"), Config.getTrans("msgboxlabel", "", "Missing Username"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;
                            ent_username.Focus();
							m_parent.ff.Unfreeze(true);
							return;
						}

						if (ent_password.Text == null || ent_password.Text.Trim() == "")
						{
                            MessageBox.Show(Config.getTrans("msgbox", "", "You have not entered the password for the selected wireless network"), Config.getTrans("msgboxlabel", "", "Missing Password"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;
                            ent_password.Focus();
							password.Text = "";
							m_parent.ff.Unfreeze(true);
							return;
						}

						// The enterprise password is copied into the shared password box, so that
						// box holds the key on every path.
						password.Text = ent_password.Text;

						if (ent_authentication.Text == null || ent_authentication.Text.Trim() == "")
						{
                            MessageBox.Show(Config.getTrans("msgbox", "", "You have not selected the authentication for the selected wireless network"), Config.getTrans("msgboxlabel", "", "Missing Authentication"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
							nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;
                            ent_authentication.Focus();
							m_parent.ff.Unfreeze(true);
							return;
						}

						// Remember on stores the password, authentication and username for the
						// next visit. Remember off clears all three.
						if (ent_rememberpass.Checked)
						{
							globalclass.password = ent_password.Text;
							globalclass.rementauthentication = ent_authentication.Text;
							globalclass.rementusername = ent_username.Text;
						}
						else
						{
							globalclass.password = "";
							globalclass.rementauthentication = "";
							globalclass.rementusername = "";
						}


						globalclass.entusername = ent_username.Text;
						globalclass.entpassword = ent_password.Text;
						globalclass.entauthentication = ent_authentication.Text;

					}
					else
					{

						// Open networks show no security panel, so they skip the password check.
						if (securitypanel.Visible)
						{

							if (password.Text == null || password.Text.Trim() == "")
							{
                              MessageBox.Show(Config.getTrans("msgbox", "", "You have not entered the password for the selected wireless network"), Config.getTrans("msgboxlabel", "", "Missing Password"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;
								connectoff.Visible = true;
								password.Focus();
								m_parent.ff.Unfreeze(true);
								return;
							}



							// A plain password selection forgets any remembered enterprise
							// username and authentication.
							globalclass.rementauthentication = "";
							globalclass.rementusername = "";

							if (rememberpass.Checked)
							{
								globalclass.password = password.Text;
							}
							else
							{
								globalclass.password = "";
							}
						}

					} 

					// Refreshes the host IP and subnet just before they are copied out in getips.
					lookupips();
					connectoff.Visible = false;

					// With advanced checked, no test runs here; the parent's advanced page is
					// shown instead.
					if (advanced.Checked)
					{
						m_parent.shownetadvanced();
						nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;
						return;
					}

                    // tryconnection returns true whenever the test dialog was shown. testpass then
                    // tells whether the test passed.
                    if (tryconnection())
                    {
                        if (testpass.Checked)
                        {
                            m_parent.Cursor = Cursors.WaitCursor;
                            m_parent.showsettings();
                        }
                        else
                        {
                            // Clearing ssid after a failed or cancelled test means the
                            // listed-network branch is skipped until a row is clicked again.
                            globalclass.ssid = null;
							nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;
							m_parent.ff.Unfreeze(true);
                        }
                    }
                    else
                    {
                        globalclass.ssid = null;
						nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;
						m_parent.ff.Unfreeze(true);
                    }


				}
				else if (otherpanel.Visible)
				{

					// Same checks as the enterprise and password paths, but for a network the user
					// typed in.
					m_parent.ff = new FormFreezer(this, m_parent, true);



					if (otherssid.Text == null || otherssid.Text.Trim() == "")
					{
                        MessageBox.Show(Config.getTrans("msgbox", "", "You have not entered the name for the selected wireless network"), Config.getTrans("msgboxlabel", "", "Missing Name"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;
                        otherssid.Focus();
						m_parent.ff.Unfreeze(true);
						return;
					}

					globalclass.ssid = otherssid.Text;

					// Any security other than NONE needs a password. ENTERPRISE also needs a
					// username and an authentication choice.
					if (othersecurity.Text != "" && othersecurity.Text != null && othersecurity.Text != Config.getTrans("misc", "", "NONE"))
					{

                        if (othersecurity.Text == Config.getTrans("misc","","ENTERPRISE"))
                        {
                            if (otherusername.Text == null || otherusername.Text.Trim() == "")
                            {
                                MessageBox.Show(Config.getTrans("msgbox", "", "You have not entered the username for the selected wireless network"), Config.getTrans("msgboxlabel", "", "Missing Username"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;
                                otherusername.Focus();
                                m_parent.ff.Unfreeze(true);
                                return;
                            }

                            if (otherpassword.Text == null || otherpassword.Text.Trim() == "")
                            {
                                MessageBox.Show(Config.getTrans("msgbox", "", "You have not entered the password for the selected wireless network"), Config.getTrans("msgboxlabel", "", "Missing Password"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;
                                otherpassword.Focus();
                                password.Text = "";
                                m_parent.ff.Unfreeze(true);
                                return;
                            }


                            password.Text = otherpassword.Text;




                            if (otherauthentication.Text == null || otherauthentication.Text.Trim() == "")
                            {
                                MessageBox.Show(Config.getTrans("msgbox", "", "You have not selected the authentication for the selected wireless network"), Config.getTrans("msgboxlabel", "", "Missing Authentication"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;
                                otherauthentication.Focus();
                                m_parent.ff.Unfreeze(true);
                                return;
                            }

                            globalclass.entusername = otherusername.Text;
                            globalclass.entpassword = otherpassword.Text;
                            globalclass.entauthentication = otherauthentication.Text;

                        }
                        else
                        {
						    if (otherpassword.Text == null || otherpassword.Text.Trim() == "")
						    {
                                MessageBox.Show(Config.getTrans("msgbox", "", "You have not entered the password for the selected wireless network"), Config.getTrans("msgboxlabel", "", "Missing Password"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;
                                otherpassword.Focus();
							    password.Text = "";
							    m_parent.ff.Unfreeze(true);
							    return;
						    }


						    password.Text = otherpassword.Text;
                        }

					}
					else
					{
						password.Text = "";
					}

				

					// Remember on saves the typed password, plus the username and authentication
					// only for ENTERPRISE. Remember off clears all three.
					if (otherrememberpass.Checked)
					{
						globalclass.password = otherpassword.Text;

                        if (othersecurity.Text == Config.getTrans("misc","","ENTERPRISE"))
                        {
                            globalclass.rementauthentication = otherauthentication.Text;
                            globalclass.rementusername = otherusername.Text;
                        }
                        else
                        {
                            globalclass.rementauthentication = "";
                            globalclass.rementusername = "";
                        }
                    }
					else
					{
						globalclass.password = "";
                        globalclass.rementauthentication = "";
                        globalclass.rementusername = "";

					}

					
					// The security chosen in the drop-down, lower-cased, becomes the shared
					// security value.
					globalclass.security = othersecurity.Text.ToLower();


					lookupips();
					// Unlike the listed-network path, the connect image is shown again before
					// testing.
					connectoff.Visible = true;

					if (advanced.Checked)
					{
						m_parent.shownetadvanced();
						nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;
						return;
					}

                    if (tryconnection())
                    {
                        if (testpass.Checked)
                        {
                            m_parent.Cursor = Cursors.WaitCursor;
                            m_parent.showsettings();
                        }
                        else
                        {
                            globalclass.ssid = null;
							nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;
							m_parent.ff.Unfreeze(true);
                        }
                    }
                    else
                    {
                        globalclass.ssid = null;
						nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;
						m_parent.ff.Unfreeze(true);
                    }


				}
				else
				{
					// Reached when no row has been chosen.
					MessageBox.Show(Config.getTrans("msgbox", "", "Please select and connect to a wireless network before proceeding"), Config.getTrans("msgboxlabel", "", "No Valid Connection"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
				}
			
			}

			nextoff.BackgroundImage = WiFi_TH.Properties.Resources.new_next;
			

		}



		/// <summary>
		/// Runs the connection test from the connect image. It checks the same fields as Next,
		/// except for enterprise, and it neither unfreezes the parent nor moves the wizard on.
		/// </summary>
		private void connectoff_Click(object sender, System.EventArgs e)
		{
            hidePullDown();

			connectoff.Visible = false;
			connectpanel.Refresh();

			Thread.Sleep(200);


			if (otherpanel.Visible)
			{

				if (otherssid.Text == null || otherssid.Text.Trim() == "")
				{
                    MessageBox.Show(Config.getTrans("msgbox", "", "You have not entered the name for the selected wireless network"), Config.getTrans("msgboxlabel", "", "Missing Name"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    connectoff.Visible = true;
                    otherssid.Focus();
					return;
				}

				globalclass.ssid = otherssid.Text;

				if (othersecurity.Text != "" && othersecurity.Text != null && othersecurity.Text != Config.getTrans("misc", "", "NONE"))
				{
					if (otherpassword.Text == null || otherpassword.Text.Trim() == "")
					{
                        MessageBox.Show(Config.getTrans("msgbox", "", "You have not entered the password for the selected wireless network"), Config.getTrans("msgboxlabel", "", "Missing Password"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        connectoff.Visible = true;
						otherpassword.Focus();
						password.Text = "";
						return;
					}
					password.Text = otherpassword.Text;
				}
				else
				{
					password.Text = "";
				}


				if (otherrememberpass.Checked)
				{
					globalclass.password = otherpassword.Text;
				}
				else
				{
					globalclass.password = "";
				}

				globalclass.security = othersecurity.Text.ToLower();
			}
			else
			{

				if (securitypanel.Visible)
				{

					if (password.Text == null || password.Text.Trim() == "")
					{
                        MessageBox.Show(Config.getTrans("msgbox", "", "You have not entered the password for the selected wireless network"), Config.getTrans("msgboxlabel", "", "Missing Password"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        connectoff.Visible = true;
						password.Focus();
						return;
					}

					if (rememberpass.Checked)
					{
						globalclass.password = password.Text;
					}
					else
					{
						globalclass.password = "";
					}

				}
			}

			// The result is ignored; the connect image is shown again afterwards.
			lookupips();
			tryconnection();
			connectoff.Visible = true;
		}


		/// <summary>
		/// Shows the connecttest dialog over a screen snapshot. It returns false only when getips
		/// finds no host IP or subnet, and true once the dialog has closed.
		/// </summary>
		public bool tryconnection()
		{

			int capLeft = 0;
			int capTop = 0;

			capLeft = (this.Width / 2) - 231;
			// A taller 463×368 capture than in populatenetworks. For a 489 pixel form, capTop is
			// 244 - 184 = 60.
			capTop = (this.Height / 2) - 184;


            this.Refresh();

            Graphics g = this.CreateGraphics();

            Rectangle fromRectangle = new Rectangle(capLeft, capTop, 463, 368);

            PictureBox pic = new PictureBox();

            pic.Image = new Bitmap(fromRectangle.Width, fromRectangle.Height, g);



            Graphics temp_g = Graphics.FromImage(pic.Image);

            temp_g.CopyFromScreen(this.PointToScreen(new Point(capLeft, capTop)), new Point(0, 0), new Size(463, 368));
			temp_g.Dispose();




			try
			{
				Directory.CreateDirectory(globalclass.temppath);
			}
			catch
			{
			}



			// The test runs only if getips could publish the host IP and subnet.
			if (getips())
			{
				connecttest cont = new connecttest(m_parent, this, sportfrm);

				cont.BackgroundImage = pic.Image;
				cont.Left = m_parent.Left + globalclass.bwidth + capLeft + 2;
				cont.Top = m_parent.Top + globalclass.tbar + capTop + 2;


				// Reaches into the dialog's "p1" container for its "secure" box and tells the
				// dialog whether the network needs a key.
				CheckBox secure = (CheckBox)cont.Controls["p1"].Controls["secure"];


				// Secure means the plain password panel, an other network whose security is not
				// NONE, or the enterprise panel.
				if (securitypanel.Visible || (otherpanel.Visible && othersecurity.Text != "" && othersecurity.Text != null && othersecurity.Text != Config.getTrans("misc", "", "NONE")) || (enterprisepanel.Visible))
				{
					secure.Checked = true;
				}
				else
				{
					secure.Checked = false;
				}

				cont.ShowDialog();
				cont.Dispose();


				// True means the dialog was shown, not that the connection worked.
				return true;
				
			}

			return false;

		}

		/// <summary>
		/// Copies the hidden IP boxes into globalclass. If hostip or subnet is empty, it warns that
		/// there is no network and returns false.
		/// </summary>
		private bool getips()
		{
			if (hostip.Text == null || hostip.Text == "")
			{
                MessageBox.Show(Config.getTrans("msgbox", "", "Unable to connect to network, please check your network connection and router status"), Config.getTrans("msgboxlabel", "", "No Network"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
			}

			if (subnet.Text == null || subnet.Text == "")
			{
                MessageBox.Show(Config.getTrans("msgbox", "", "Unable to connect to network, please check your network connection and router status"), Config.getTrans("msgboxlabel", "", "No Network"), MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
			}



			// sensorip is copied as it stands.
			globalclass.hostip = hostip.Text;
			globalclass.realhostip = realhostip.Text;
			globalclass.sensorip = sensorip.Text;
			globalclass.subnet = subnet.Text;

			return true;
		}




		/// <summary>
		/// Refresh: clears the rows and rescans, trying up to three times.
		/// </summary>
		private void pictureBox2_Click(object sender, System.EventArgs e)
		{
            hidePullDown();


			do
			{
				// Removes the old rows before each attempt, so populatenetworks always rebuilds
				// from an empty panel.
				innerPanel.Controls.Clear();

				if (populatenetworks())
				{
					retryval = 0;
					customScrollbar1.Visible = true;
					customScrollbar1.Minimum = 0;
					customScrollbar1.Maximum = innerPanel.DisplayRectangle.Height;
					// Example: a content height of 620 and a scrollbar height of 235 give 620/235
					// = 2 by integer division. Adding innerPanel's height of 233 makes LargeChange
					// 235.
					customScrollbar1.LargeChange = (customScrollbar1.Maximum / customScrollbar1.Height) + (innerPanel.Height);
					customScrollbar1.SmallChange = 15;
					customScrollbar1.Value = Math.Abs(innerPanel.AutoScrollPosition.Y);
					break;
				}
				retryval++;
			}
			while (retryval < 3);

			// After three failed scans, the scrollbar is hidden.
			if (retryval == 3)
			{
				retryval = 0;
				customScrollbar1.Visible = false;
				customScrollbar1.Minimum = 0;
				customScrollbar1.Maximum = innerPanel.DisplayRectangle.Height;
				customScrollbar1.LargeChange = (customScrollbar1.Maximum / customScrollbar1.Height) + (innerPanel.Height);
				customScrollbar1.SmallChange = 15;
				customScrollbar1.Value = Math.Abs(innerPanel.AutoScrollPosition.Y);
			}
		}

		/// <summary>
		/// One-shot: the first tick disables the timer.
		/// </summary>
		private void fftimer_Tick(object sender, EventArgs e)
		{
			fftimer.Enabled = false;

		}

		/// <summary>
		/// Any password edit invalidates an earlier passed test.
		/// </summary>
		private void password_TextChanged(object sender, EventArgs e)
		{
			testpass.Checked = false;
        }

		/// <summary>
		/// First display. It releases any freeze left by the previous page, scans with the same
		/// three-try loop as refresh, then reads the IPs and applies the show-characters settings.
		/// </summary>
		private void networks_Shown(object sender, EventArgs e)
		{
			// The freeze is released and the reference cleared, so it is not released twice.
			if (m_parent.ff != null)
			{
				m_parent.ff.Unfreeze(true);
				m_parent.ff = null;
			}


			this.Cursor = Cursors.WaitCursor;

			// Unlike refresh, innerPanel is not cleared here, because the form has just been
			// shown.
			do
			{
				if (populatenetworks())
				{
					retryval = 0;
					customScrollbar1.Visible = true;
                    customScrollbar1.Minimum = 0;
                    customScrollbar1.Maximum = innerPanel.DisplayRectangle.Height;
                    customScrollbar1.LargeChange = (customScrollbar1.Maximum / customScrollbar1.Height) + (innerPanel.Height);
                    customScrollbar1.SmallChange = 15;
					customScrollbar1.Value = Math.Abs(innerPanel.AutoScrollPosition.Y);
					break;
				}
				retryval++;
			}
			while (retryval < 3);

			if (retryval == 3)
			{
				retryval = 0;
				customScrollbar1.Visible = false;
				customScrollbar1.Minimum = 0;
				customScrollbar1.Maximum = innerPanel.DisplayRectangle.Height;
				customScrollbar1.LargeChange = (customScrollbar1.Maximum / customScrollbar1.Height) + (innerPanel.Height);
				customScrollbar1.SmallChange = 15;
				customScrollbar1.Value = Math.Abs(innerPanel.AutoScrollPosition.Y);
			}

			this.Cursor = Cursors.Default;

			// Fills the hidden IP boxes once at start. nextoff_Click and connectoff_Click read
			// them again before use.
			lookupips();
			// Calling the handlers directly sets each password box's masking from its checkbox's
			// starting state.
			checkBox1_CheckedChanged(null, null);
			othershowchars_CheckedChanged(null, null);
			ent_showchar_CheckedChanged(null, null);


		}


		/// <summary>
		/// Toggles the key number list. The three options show the key numbers other than the
		/// current one. Example: with key 2 selected, the options read 1, 3, 4.
		/// </summary>
		private void keynobox_Click(object sender, EventArgs e)
		{
			if (!keynolist.Visible)
			{
                
				// Any value other than 1, 2 or 3 is treated like 4.
				if (keyno.Text == "1")
				{
					keynoopt1.Text = "2";
					keynoopt2.Text = "3";
					keynoopt3.Text = "4";
				}
				else if (keyno.Text == "2")
				{
					keynoopt1.Text = "1";
					keynoopt2.Text = "3";
					keynoopt3.Text = "4";
				}
				else if (keyno.Text == "3")
				{
					keynoopt1.Text = "1";
					keynoopt2.Text = "2";
					keynoopt3.Text = "4";
				}
				else
				{
					keynoopt1.Text = "1";
					keynoopt2.Text = "2";
					keynoopt3.Text = "3";
				}
				keynolist.Visible = true;
			}
			else
			{
				keynolist.Visible = false;
			}
		}

		/// <summary>
		/// Click handler for the key options. It copies the clicked option's text into keyno and
		/// closes the list; the pending auto-close timer is stopped first.
		/// </summary>
		private void keynoopt1_TextChanged(object sender, EventArgs e)
		{
            try
            {
                Label txt = (Label)sender;
                keyno.Text = txt.Text;

            }
            catch
            {
                TextBox txt = (TextBox)sender;
                keyno.Text = txt.Text;
            }
            
            droptimer.Enabled = false;
            keynolist.Visible = false;
		}

		/// <summary>
		/// Moving onto the surrounding panel while the key list is open starts the 1.3 second
		/// auto-close.
		/// </summary>
		private void securitypanel_MouseEnter(object sender, EventArgs e)
		{
			if (keynolist.Visible)
			{
				droptimer.Enabled = true;
			}
        }

		private void keynolist_MouseEnter(object sender, EventArgs e)
		{
			droptimer.Enabled = false;
        }

		/// <summary>
		/// Fires 1300 ms after the pointer left the list area and closes it.
		/// </summary>
		private void droptimer_Tick(object sender, EventArgs e)
		{
			keynolist.Visible = false;
			droptimer.Enabled = false;
        }

        private void password_KeyPress(object sender, KeyPressEventArgs e)
        {
        }

		/// <summary>
		/// A checked box shows the plain text; unchecked masks each character with '*'.
		/// </summary>
		private void checkBox1_CheckedChanged(object sender, EventArgs e)
		{
            if (checkBox1.Checked)
            {
                password.PasswordChar = '\0';
            }
            else
            {
                password.PasswordChar = '*';
            }
        }

		/// <summary>
		/// Handles the WEP, WPA, WPA2 and ENTERPRISE choices in the other-network security list. It
		/// lays out the password row, and for ENTERPRISE also the username and authentication
		/// fields, then enables password entry.
		/// </summary>
		private void otherwep_Click(object sender, EventArgs e)
		{

			// Returns the password row to its left position, which the ENTERPRISE layout below
			// moves.
			label8.Left = 14;
			pictureBox5.Left = 83;
			otherpassword.Left = 87;

			pictureBox7.Visible = false;
			otherusername.Visible = false;
			label14.Visible = false;
			otherauthbox.Visible = false;
			otherauthentication.Visible = false;
			otherauthpanel.Visible = false;
            label15.Visible = false;



			Label txt = (Label)sender;
			// The label's text, upper-cased, becomes the visible security value.
			othersecurity.Text = txt.Text.Replace("other", "").ToUpper();

			if (othersecurity.Text == "WEP")
			{
				label8.Text = Config.getTrans("misc", "", "Passkey") + ":";
				otherrememberpass.Text = Config.getTrans("misc", "", "Remember Passkey");
			}
            else if (othersecurity.Text == Config.getTrans("misc","","ENTERPRISE"))
            {
                label8.Text = Config.getTrans("misc", "", "Password") + ":";
                otherrememberpass.Text = Config.getTrans("misc", "", "Remember Password");

                // For ENTERPRISE, the password row moves right so the username can take its place
                // on the left.
                label8.Left = 234;
                pictureBox5.Left = 303;
                otherpassword.Left = 307;

                pictureBox7.Visible = true;
                otherusername.Visible = true;
                label14.Visible = true;
                otherusername.ReadOnly = false;

                otherusername.BringToFront();

                otherauthbox.Visible = true;
                otherauthentication.Visible = true;
                otherauthentication.BringToFront();
                otherauthpanel.Visible = false;

                label15.Visible = true;

                otherusername.Text = globalclass.rementusername;
                otherauthentication.Text = globalclass.rementauthentication;

            }
			else
			{
				label8.Text = Config.getTrans("misc", "", "Password") + ":";
				otherrememberpass.Text = Config.getTrans("misc", "", "Remember Password");
			}





			// Both password boxes are prefilled with the saved password.
			password.Text = globalclass.password;
			otherpassword.Text = globalclass.password;
            
            // As with listed networks, the WEP warning appears once while no password is saved.
            // otherpanel is disabled until it is acknowledged; ENTERPRISE skips the warning.
            if (password.Text == "" && !shownwep && othersecurity.Text != Config.getTrans("misc", "", "ENTERPRISE"))
			{
                warnpanel.Visible = true;
				otherpanel.Enabled = false;
			}
						
			// Switches the password box from its greyed look to the normal colour and makes it
			// editable.
			otherpassword.BackColor = Color.FromArgb(43, 43, 43);
			otherpassword.ReadOnly = false;

			othersecPanel.Visible = false;

			pictureBox5.Image = WiFi_TH.Properties.Resources.password;
			label8.ForeColor = Color.White;

		}

		/// <summary>
		/// NONE choice: clears both password boxes and greys out the password row.
		/// </summary>
		private void othernone_Click(object sender, EventArgs e)
		{

			label8.Left = 14;
			pictureBox5.Left = 83;
			otherpassword.Left = 87;

			pictureBox7.Visible = false;
			otherusername.Visible = false;
			label14.Visible = false;

			Label txt = (Label)sender;
			othersecurity.Text = txt.Text.Replace("other", "").ToUpper();

			otherpassword.Text = "";
			password.Text = "";
			// ReadOnly and the grey colour together mark the field as unused.
			otherpassword.ReadOnly = true;
			otherpassword.BackColor = Color.FromArgb(82, 82, 82);

			othersecPanel.Visible = false;

			pictureBox5.Image = WiFi_TH.Properties.Resources.passworddis;
			label8.ForeColor = Color.FromArgb(82, 82, 82);

		}

		/// <summary>
		/// Toggles the security list. It is brought to the front so it draws over the fields
		/// beneath it.
		/// </summary>
		private void lowAlarmDropDown_Click(object sender, EventArgs e)
		{
			if (!othersecPanel.Visible)
			{
				othersecPanel.BringToFront();
				othersecPanel.Visible = true;
			}
			else
			{
				othersecPanel.Visible = false;
			}
		}

		private void networks_Click(object sender, EventArgs e)
		{
			hidePullDown();
        }

        /// <summary>
        /// Closes all three drop-down lists. Clicks elsewhere on the form call this.
        /// </summary>
        private void hidePullDown()
        {
			othersecPanel.Visible = false;
			entauthpanel.Visible = false;
            otherauthpanel.Visible = false;
        }

        /// <summary>
        /// Clicking the wireless image toggles the adaptor chooser. Opening it reloads the list of
        /// adaptors.
        /// </summary>
        private void pictureBox1_Click(object sender, EventArgs e)
        {
            hidePullDown();

			if (!adaptorpanel.Visible)
			{
				getalladaptors();
				adaptorpanel.Visible = true;
			}
			else
			{
				// Index 0 is the empty entry, so closing the chooser also resets networkadaptor to
				// "" through adaptor_SelectedIndexChanged.
				adaptor.SelectedIndex = 0;
				adaptorpanel.Visible = false;
			}


		}

		private void othershowchars_CheckedChanged(object sender, EventArgs e)
		{
			if (othershowchars.Checked)
			{
				otherpassword.PasswordChar = '\0';
			}
			else
			{
				otherpassword.PasswordChar = '*';
			}
		}

		/// <summary>
		/// OK on the WEP warning. It shows the pressed image briefly, marks the warning as seen,
		/// and returns the user to whichever password field started it.
		/// </summary>
		private void pictureBox6_Click(object sender, EventArgs e)
		{

			pictureBox6.BackgroundImage = WiFi_TH.Properties.Resources.new_ok_green_on;

            pictureBox6.Refresh();
            Thread.Sleep(200);

            // Set before hiding, so the warning does not come back for later WEP selections.
            shownwep = true;
            warnpanel.Visible = false;

			if (!otherpanel.Visible)
			{
				securitypanel.Visible = true;
				connectpanel.Visible = false;

				password.Focus();
			}
			else
			{
				otherpanel.Enabled = true;
                otherpassword.Focus();
            }

		}

		/// <summary>
		/// Starts the link label's text with the shell's default handler.
		/// </summary>
		private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
		{
			System.Diagnostics.Process.Start(linkLabel1.Text);
		}

		/// <summary>
		/// Public re-test entry. It releases the parent's freeze, clears testpass and reruns the
		/// connection test. It moves to settings only if that test passes.
		/// </summary>
		public void runTest()
		{
			m_parent.ff.Unfreeze(true);
			testpass.Checked = false;
			Thread.Sleep(200);

			if (tryconnection())
			{
				if (testpass.Checked)
				{
					m_parent.Cursor = Cursors.WaitCursor;
					m_parent.showsettings();
				}
			}
		}


		/// <summary>
		/// Toggles the enterprise authentication list.
		/// </summary>
		private void entauthcombobox_Click(object sender, EventArgs e)
		{
			if (!entauthpanel.Visible)
			{
				entauthpanel.Visible = true;
			}
			else
			{
				entauthpanel.Visible = false;
			}
		}

		/// <summary>
		/// Copies the chosen method into the read-only enterprise authentication box and closes the
		/// list.
		/// </summary>
		private void entAuthOpt_Click(object sender, EventArgs e)
		{


			try
			{
				Label txt = (Label)sender;
				ent_authentication.Text = txt.Text;
			}
			catch
			{
			}

			entauthpanel.Visible = false;

		}

		private void ent_showchar_CheckedChanged(object sender, EventArgs e)
		{
			if (ent_showchar.Checked)
			{
				ent_password.PasswordChar = '\0';
			}
			else
			{
				ent_password.PasswordChar = '*';
			}
		}


		/// <summary>
		/// Toggles the other-network authentication list.
		/// </summary>
		private void otherauthbox_Click(object sender, EventArgs e)
		{
			if (!otherauthpanel.Visible)
			{
				otherauthpanel.Visible = true;
			}
			else
			{
				otherauthpanel.Visible = false;
			}
		}

		/// <summary>
		/// Copies the chosen method into otherauthentication and closes the list.
		/// </summary>
		private void otherAuthOpt_Click(object sender, EventArgs e)
		{


			try
			{
				Label txt = (Label)sender;
				otherauthentication.Text = txt.Text;
			}
			catch
			{
			}

			otherauthpanel.Visible = false;

		}

		private void networks_KeyDown(object sender, KeyEventArgs e)
		{

		}

		/// <summary>
		/// Lists the description of each interface that is up and has a non-loopback IPv4 address.
		/// Each interface is added at most once.
		/// </summary>
		private void getalladaptors()
		{
			adaptor.Items.Clear();
			// The leading empty entry means no adaptor is chosen.
			adaptor.Items.Add("");
			NetworkInterface[] netInterfaces = NetworkInterface.GetAllNetworkInterfaces();

			foreach (NetworkInterface netInterface in netInterfaces)
			{
				if (netInterface.OperationalStatus == OperationalStatus.Up)
				{
					IPInterfaceProperties ipProps = netInterface.GetIPProperties();
					// Find IPv4 information

					foreach (UnicastIPAddressInformation item in ipProps.UnicastAddresses)
					{

						Console.WriteLine("IP Address: " + item.IPv4Mask.ToString() + ", name: " + netInterface.NetworkInterfaceType.ToString());
						// Same filter as lookupips. The break stops after the first qualifying
						// address, so each interface is listed once.
						if ((item.IPv4Mask != null) && (item.IPv4Mask.ToString() != "0.0.0.0") && (netInterface.NetworkInterfaceType != NetworkInterfaceType.Loopback))
						{
							adaptor.Items.Add(netInterface.Description);
							break;
						}
					}
				}
			}



		}

		/// <summary>
		/// Stores the chosen description for lookupips to match against. Selecting the empty entry
		/// restores automatic selection.
		/// </summary>
		private void adaptor_SelectedIndexChanged(object sender, EventArgs e)
		{
			try
			{
				globalclass.networkadaptor = adaptor.SelectedItem.ToString();
			}
			catch
			{
			}
		}


	}
}
