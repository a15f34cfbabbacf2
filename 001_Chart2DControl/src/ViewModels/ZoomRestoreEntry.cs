/*
 * Holds one saved set of x, y and second-y axis ranges, each as a minimum and a maximum.
 */
namespace Chart2DControl.ViewModels
{
	public struct ZoomRestoreEntry
	{
		public double		xMin, xMax;
		public double		yMin, yMax;
		public double		y2Min, y2Max;
		// Constructors.
		public ZoomRestoreEntry(double xMin, double xMax, double yMin, double yMax, double y2Min, double y2Max)
		{
			// Values are stored unchecked, so a minimum may exceed its maximum.
			this.xMin					= xMin;
			this.xMax					= xMax;
			this.yMin					= yMin;
			this.yMax					= yMax;
			this.y2Min					= y2Min;
			this.y2Max					= y2Max;
		}
	}	// End of ZoomRestoreEntry.
}	// End of namespace.
