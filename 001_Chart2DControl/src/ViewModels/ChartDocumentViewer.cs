 /*
  * Shows a document zoomed out two steps on load; its print command only sets an application-wide
  * property and does not print.
  */
 using System; 
 using System.Windows; 
 using System.Windows.Controls; 

namespace Chart2DControl.ViewModels 
 { 
	public class ChartDocumentViewer : DocumentViewer
	{
		protected override void OnInitialized(EventArgs e)
		{
			base.OnInitialized(e);
			DecreaseZoom();
			DecreaseZoom();
		}
		
		protected override void OnPrintCommand()
		{
			Application.Current.Properties[377] = 1;
		}
	}
}
