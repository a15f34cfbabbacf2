/*
 * Event chart style that adds nothing to the base ChartStyle.
 */
using System.Windows;

namespace Chart2DControl.Models
{
	public class EventChartStyle : ChartStyle
	{
		public EventChartStyle()
		{}
	}
}
