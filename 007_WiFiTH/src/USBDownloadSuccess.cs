/*
 * Shows the end screen of a USB download inside the parent window passed to the constructor. On
 * load it first relabels controls from the translation database, then shows either the cloud or
 * the PC hint overlay, depending on the flag given at construction. The Finish button hands
 * control back to the parent, which closes this screen.
 */
using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Threading;
using CustomControls;

namespace WiFi_TH
{
    public partial class USBDownloadSuccess : Form
    {
        private outerwin m_parent;
        private serialportform sportfrm;

        /// <summary>
        /// Set once in the constructor and read only in connect_Load; true picks the cloud overlay,
        /// false the PC overlay.
        /// </summary>
        private bool doCloud = false;

        public USBDownloadSuccess(outerwin outr,bool cloud)
        {
            InitializeComponent();
            // Turns on owner-drawn double buffering for the form, which paints a stretched
            // full-size background bitmap.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            m_parent = outr;
            doCloud = cloud;

            // Wraps the resource in a new Bitmap, so the form holds its own copy of the image.
            this.BackgroundImage = new Bitmap(Properties.Resources.backgroundbig);
            this.BackgroundImageLayout=ImageLayout.Stretch;



           
        }

        /// <summary>
        /// Reads translation rows for this form and writes each translated text into the named
        /// control, found by walking up to four levels of nested Controls collections.
        /// </summary>
        private void popTrans()
        {
            // With no language connection, the designer texts stay as they are.
            if (globalclass.lanconn == null)
            {
                return;
            }

            OleDbCommand lancmd = new OleDbCommand();
            OleDbDataAdapter landa = new OleDbDataAdapter();
            DataSet dslan = new DataSet();
            DataTable dtlan = new DataTable();

            // Each row names the target control in label; parent1 to parent4 give the container
            // path from the form down, and a null parent ends the path.
            lancmd = new OleDbCommand("select [label],[translation],[parent1],[parent2],[parent3],[parent4] from [translation] where [form] = 'USBDownloadSuccess' order by [parent1],[parent2],[parent3],[parent4],[label]", globalclass.lanconn);
            lancmd.CommandType = CommandType.Text;
            landa.SelectCommand = lancmd;
            try
            {
                // A failed query shows one translated error box and leaves the form untranslated.
                landa.Fill(dslan);
            }
            catch (Exception ex)
            {
                MessageBox.Show(Config.getTrans("msgbox", "", "An error occured translating the form, the raw error message follows:") + Environment.NewLine + Environment.NewLine + ex.Message, Config.getTrans("msgboxlabel", "", "Error"));
                dslan.Dispose();
                dtlan.Dispose();
                return;
            }
            landa.Dispose();
            lancmd.Dispose();

            // Fill puts the result of the single select into the first table.
            dtlan = dslan.Tables[0];

            Control c;
            Control c1;
            Control c2;
            Control c3;




            c = null;
            c1 = null;
            c2 = null;
            c3 = null;
            

            try { foreach (DataRow dr in dtlan.Rows)
            {


                 // Cleared per row so no lookup from an earlier row carries over.
                 c = null;
                 c1 = null;
                 c2 = null;
                 c3 = null;

                

                // Rows without a translation are skipped, keeping the designer text.
                if (dr["translation"] != DBNull.Value)
                {
                    if (dr["parent1"] != DBNull.Value)
                    {
                        try
                        {
                            // The string indexer of a ControlCollection returns null for an
                            // unknown name, so a wrong name shows up as an exception on the next
                            // lookup or on setting Text, and that step's catch skips or logs the
                            // row.
                            c = this.Controls[dr["parent1"].ToString()];
                        }
                        catch
                        {
                            continue;
                        }
                        // Example: parent1 "nextoff" with parent2 null and label "nextbutlab"
                        // takes the else branch below and renames the Finish label inside the
                        // button panel.
                        if (dr["parent2"] != DBNull.Value)
                        {
                            try
                            {
                                c1 = c.Controls[dr["parent2"].ToString()];
                            }
                            catch
                            {
                                continue;
                            }
                            if (dr["parent3"] != DBNull.Value)
                            {
                                try
                                {
                                    c2 = c1.Controls[dr["parent3"].ToString()];
                                }
                                catch
                                {
                                    continue;
                                }
                                if (dr["parent4"] != DBNull.Value)
                                {
                                    try
                                    {
                                        c3 = c2.Controls[dr["parent4"].ToString()];
                                    }
                                    catch
                                    {
                                        continue;
                                    }
                                    try
                                    {
                                        c3.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
                                    }
                                    catch
                                    {
                                        Console.WriteLine("Unable to set translation to " + dr["translation"].ToString() + " for label " + dr["label"].ToString());
                                    }
                                    continue;
                                }
                                else
                                {
                                    try
                                    {
                                        c2.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
                                    }
                                    catch
                                    {
                                        Console.WriteLine("Unable to set translation to " + dr["translation"].ToString() + " for label " + dr["label"].ToString());
                                    }
                                    continue;
                                }

                            }
                            else
                            {
                                try
                                {
                                    c1.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
                                }
                                catch
                                {
                                    Console.WriteLine("Unable to set translation to " + dr["translation"].ToString() + " for label " + dr["label"].ToString());
                                }
                                continue;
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
                            }
                            continue;
                        }
                    }
                    else
                    {
                        try
                        {
                            
                            // Rows with no parent name a control placed directly on the form, such
                            // as label1.
                            this.Controls[dr["label"].ToString()].Text = dr["translation"].ToString();
                        }
                        catch
                        {
                            Console.WriteLine("Unable to set translation to " + dr["translation"].ToString() + " for label " + dr["label"].ToString());
                        }
                    }

                }
                    
                 
                    
                
            } }

            
           catch (Exception e)
            {
                Console.WriteLine("Overall translation catch error:" + e.Message);
            }
       }

        /// <summary>
        /// Translation runs before the overlay is chosen; the overlay step only changes visibility
        /// and z-order, not Text.
        /// </summary>
        private void connect_Load(object sender, EventArgs e)
        {
            popTrans();

           


            // Both images sit at the same point (45,310), so only one pair is ever made visible.
            if (doCloud)
            {

                cloudimage.Visible = true;
                cloudtext.Visible = true;

                // Keeps the white text above the picture it overlaps.
                cloudtext.BringToFront();

               


            }
            else
            {
                pcimage.Visible = true;
                pctext.Visible = true;

                pctext.BringToFront();
            }

            

        }



        /// <summary>
        /// Wired to both the nextoff panel and the nextbutlab label that fills it, so a click
        /// anywhere on the button runs this once.
        /// </summary>
        private void nextbutlab_Click(object sender, EventArgs e)
        {
            nextoff.BackgroundImage = Properties.Resources.new_back2_on;
            // Forces the pressed image to paint now, since the Sleep below blocks the UI thread
            // and no paint would happen before closing.
            this.Refresh();
            m_parent.Cursor = Cursors.WaitCursor;
            Thread.Sleep(200);
            
            // Stored on the parent as ff, built from this form and the parent, right before the
            // parent's closeit call.
            m_parent.ff = new FormFreezer(this,m_parent,true);
           m_parent.closeit();
           // Puts back the normal button image.
           nextoff.BackgroundImage = Properties.Resources.new_back2;

        }
    }
}
