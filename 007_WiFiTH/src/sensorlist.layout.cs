/*
 * Handles the sensor list form's select-all toggle and its switch between list, grid and normal
 * views. Each sensor row in the dataset is matched to its controls by the value in column 4,
 * looked up as "sensor_" plus that value inside innerPanel. Each view handler follows the same
 * order: record connection text into cons, set which view buttons and headings show, store the
 * view in globalclass.sensorview and save the config, then rebuild with populatesensors(0). Only a
 * successful rebuild resets the scrollbar and restarts readtimer.
 */
#region Using directives


using System;
using System.Data;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;

#endregion

namespace WiFi_TH
{
	public partial class sensorlist : System.Windows.Forms.Form
	{
		#region Event_Handlers
		
		void selall_Click(object sender, System.EventArgs e)
		{
			PictureBox pb;
			// The all checkbox holds the current state, so each click flips it and repaints every
			// row to match.
			if (all.Checked == true)
			{
				selall.Image = (Image) Config.getImg("radio_off");
				this.all.Checked = false;
				// A zero in selectsensor marks a slot as unselected, so clearing the whole array
				// drops every selection.
				for (int counter = 0; counter < selectsensor.Length; counter++)
				{
					selectsensor[counter] = 0;
				}
				foreach (DataRow tables in this.ds.Tables[0].Rows)
				{
					pb = (System.Windows.Forms.PictureBox) innerPanel.Controls["sensor_" + tables[4].ToString()].Controls["selected_" + tables[4].ToString()];
					Panel p = (System.Windows.Forms.Panel) innerPanel.Controls["sensor_" + tables[4].ToString()];
					pb.Image = (Image) Config.getImg("radio_off");
					p.BackColor = Color.FromArgb(61,59,60);
				}
			}
			else
			{
				selall.Image = (Image) Config.getImg("radio_on");
				this.all.Checked = true;
				// Starts at -1 so the first row writes slot 0; selectsensor needs at least as many
				// slots as the table has rows.
				int ctr = -1;
				foreach (DataRow tables in this.ds.Tables[0].Rows)
				{
					ctr++;
					// The column 4 value is stored in row order, so slot n holds the id of row n.
					selectsensor[ctr] = Convert.ToInt32(tables[4]);
					pb = (System.Windows.Forms.PictureBox) innerPanel.Controls["sensor_" + tables[4].ToString()].Controls["selected_" + tables[4].ToString()];
					Panel p = (System.Windows.Forms.Panel) innerPanel.Controls["sensor_" + tables[4].ToString()];
					pb.Image = (Image) Config.getImg("radio_on");
					p.BackColor = Color.FromArgb(45,45,45);
				}
			}
		}
		
		void listviewoff_Click(object sender, EventArgs e)
		{
			// Each entry is "id,text", taken from the connect_ control of each sensor panel before
			// populatesensors(0) is called.
			cons.Clear();
			foreach(DataRow tables in ds.Tables[0].Rows)
			{
				cons.Add(tables[4].ToString() + "," + innerPanel.Controls["sensor_" + tables[4].ToString()].Controls["connect_" + tables[4].ToString()].Text);
			}
			this.gridviewoff.Visible = true;
			this.normalviewoff.Visible = true;
			this.listviewoff.Visible = false;
			this.normalheadings.Visible = true;
			this.listhead.Visible = true;
			this.buttonpanel.Visible = true;
			// The button for the view now showing is hidden, and the other two stay visible.
			globalclass.sensorview = "list";
			databits d = new databits();
			d.saveconfig();
			if(populatesensors(0)==true)
			{
				Point panelborder = new Point(innerPanel.AutoScrollPosition.X, innerPanel.AutoScrollPosition.Y);
				customScrollbar1.Minimum = 0;
				// The scrollbar range follows the panel's full scrollable height.
				customScrollbar1.Maximum = innerPanel.DisplayRectangle.Height;
				// Integer division: with Maximum 1200 and a 300 pixel scrollbar this gives 4, plus
				// the visible panel height.
				customScrollbar1.LargeChange = (customScrollbar1.Maximum / customScrollbar1.Height) + innerPanel.Height;
				customScrollbar1.SmallChange = 15;
				// AutoScrollPosition.Y is negative once the panel is scrolled, so its absolute
				// value gives the scroll offset.
				customScrollbar1.Value = Math.Abs(innerPanel.AutoScrollPosition.Y);
				// Clearing gotdata and setting norows to the row count comes before readtimer is
				// started again.
				gotdata = false;
				norows = ds.Tables[0].Rows.Count;
				readtimer.Enabled = true;
			}
			else
			{
				// When populatesensors(0) returns false the custom scrollbar is hidden and the
				// timer is not started.
				this.customScrollbar1.Visible =  false;
			}
			this.label9.Visible = false;
			this.label14.Visible =  true;
			this.label13.Visible =  true;
		}
		
		void gridviewoff_Click(object sender, EventArgs e)
		{
			cons.Clear();
			foreach (DataRow tables in ds.Tables[0].Rows)
			{
				cons.Add(tables[4].ToString() + "," + innerPanel.Controls["sensor_" + tables[4].ToString()].Controls["connect_" + tables[4].ToString()].Text);
			}
			this.gridviewoff.Visible = false;
			this.normalviewoff.Visible = true;
			this.listviewoff.Visible = true;
			this.normalheadings.Visible = false;
			this.listhead.Visible = false;
			// Grid view shows neither heading bar and leaves buttonpanel and the three labels
			// unchanged.
			globalclass.sensorview = "grid";
			databits d = new databits();
			d.saveconfig();
			if(populatesensors(0)==true)
			{
				Point panelborder = new Point(innerPanel.AutoScrollPosition.X, innerPanel.AutoScrollPosition.Y);
				customScrollbar1.Minimum = 0;
				customScrollbar1.Maximum = innerPanel.DisplayRectangle.Height;
				customScrollbar1.LargeChange = (customScrollbar1.Maximum / customScrollbar1.Height) + innerPanel.Height;
				customScrollbar1.SmallChange = 15;
				customScrollbar1.Value = Math.Abs(innerPanel.AutoScrollPosition.Y);
				gotdata = false;
				norows = ds.Tables[0].Rows.Count;
				readtimer.Enabled = true;
			}
			else
			{
				this.customScrollbar1.Visible =  false;
			}
		}
		
		void normalviewoff_Click(object sender, EventArgs e)
		{
			cons.Clear();
			foreach (DataRow tables in ds.Tables[0].Rows)
			{
				cons.Add(tables[4].ToString() + "," + innerPanel.Controls["sensor_" + tables[4].ToString()].Controls["connect_" + tables[4].ToString()].Text);
			}
			this.gridviewoff.Visible = true;
			this.normalviewoff.Visible = false;
			this.listviewoff.Visible = true;
			this.normalheadings.Visible = true;
			this.listhead.Visible = true;
			this.buttonpanel.Visible = true;
			globalclass.sensorview = "normal";
			databits d = new databits();
			d.saveconfig();
			if(populatesensors(0)==true)
			{
				Point panelborder = new Point(innerPanel.AutoScrollPosition.X, innerPanel.AutoScrollPosition.Y);
				customScrollbar1.Minimum = 0;
				customScrollbar1.Maximum = innerPanel.DisplayRectangle.Height;
				customScrollbar1.LargeChange = (customScrollbar1.Maximum / customScrollbar1.Height) + innerPanel.Height;
				customScrollbar1.SmallChange = 15;
				customScrollbar1.Value = Math.Abs(innerPanel.AutoScrollPosition.Y);
				gotdata = false;
				norows = ds.Tables[0].Rows.Count;
				readtimer.Enabled = true;
			}
			else
			{
				this.customScrollbar1.Visible =  false;
			}
			// Normal view shows label9 and hides label13 and label14, the reverse of list view.
			this.label9.Visible = true;
			this.label14.Visible =  false;
			this.label13.Visible =  false;
		}
		
		#endregion
	}
}
