using System;
using System.Drawing;
using System.Windows.Forms;

namespace WiFi_TH
{
	// Local class that temporarely "hides" a form
	// using a frozen image of it.
	// Note that it allows nested Freeze()/Unfreeze() loops.
	// When wrapped inside a using block, Unfreeze() is mapped to IDispose.Dispose(),
	// i.e. it will be called at the end of the using's scope.
	public class FormFreezer : IDisposable
	{
		// Private data fields
		private Form form;
		/// <summary>
		/// The snapshot is taken from form but shown on outerform.
		/// </summary>
		private Form outerform;
		private PictureBox pictureBox;
		private int FreezeCount;

		// Constructor
		public FormFreezer (Form form,Form form2, bool freezeIt)
		{
			this.form = form;
            this.outerform = form2;
			if (freezeIt)
				Freeze();
		}
		/// <summary>
		/// Only valid while frozen; pictureBox is null otherwise.
		/// </summary>
		public void showPic()
		{
			pictureBox.BringToFront();
		}
		public void hidePic()
		{
			pictureBox.SendToBack();
		}
		// Make form looking frozen
		public void Freeze()
		{
			// Only the outermost call takes the snapshot; nested calls just count, so each needs a
			// matching Unfreeze.
			if (++FreezeCount > 1)
				return; // allow multiple calls (just to be safe)

			// First make image out of form
			pictureBox = new PictureBox();
			pictureBox.SizeMode = PictureBoxSizeMode.AutoSize;
			Graphics gfx = form.CreateGraphics();
			Rectangle rc = form.ClientRectangle;
			pictureBox.Image = new Bitmap (rc.Width,rc.Height,gfx);
			gfx.Dispose();
			Graphics g = Graphics.FromImage (pictureBox.Image);
			// Copies whatever is on screen over the client area, including windows overlapping it.
			g.CopyFromScreen (form.PointToScreen(new Point(rc.Left,rc.Top)),new Point(0,0),new Size (rc.Width,rc.Height));
			g.Dispose();

			// Then put the image on top of the form...
			outerform.Controls.Add (pictureBox);
			pictureBox.Left = 2;
			pictureBox.Top = 2;
			pictureBox.BringToFront();
		}

		// Reactivate form from freeze
		public void Unfreeze (bool force)
		{
			// Extra Unfreeze calls are ignored, keeping the count at zero or above.
			if (FreezeCount == 0)
				return;
			FreezeCount--;
			// Force drops every nesting level so the snapshot goes at once.
			if (force)
				FreezeCount = 0;
			if (FreezeCount > 0)
				return;
			// remove image from form's surface
			pictureBox.Controls.Remove (pictureBox);
			pictureBox.Dispose();
			pictureBox = null;
		}

		// Check if form is frozen
		public bool IsFrozen
		{
			get { return FreezeCount > 0; }
		}

		// IDisposable
		void IDisposable.Dispose()
		{
			Unfreeze (true);
		}
	} // end of class FormFreezer
} // end of namespace
