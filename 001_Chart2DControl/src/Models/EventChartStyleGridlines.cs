/*
 * Draws the y-axis gridlines and labels for event charts. For Count series it uses the base tick
 * marks. For any other event type it draws exactly two lines, at y = 0 and y = 1, labelled "low"
 * and "high". It also holds a helper that trims a time string to one decimal place.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using Lansano.Library.Component.LogFile;

namespace Chart2DControl.Models
{
	public class EventChartStyleGridlines : ChartStyleGridlines2Y
	{
		protected override void CreateYAxisTickMarks()
		{
			// When IsYGrid is false, no y gridlines or labels are drawn at all.
			if (IsYGrid == true)
			{
				if (this.DataCollection.LogEventType == LogEventType.Count)
				{
					base.CreateYAxisTickMarks();
				}
				else
				{	
					// The loop runs for i = 0 and i = 1, so ctr is 0 and then 1, and both passes
					// draw.
					int ctr = 0;
					for (long i = 0; i <= 1; ++i)
					{
						m_dy = i;
						if (ctr++ < 2)
						{
							m_gridline = new Line();

							AddLinePattern();

							m_gridline.X1 = NormalizePoint(new Point(Xmin, m_dy)).X;
							m_gridline.Y1 = NormalizePoint(new Point(Xmin, m_dy)).Y;
							m_gridline.X2 = NormalizePoint(new Point(Xmax, m_dy)).X;
							m_gridline.Y2 = NormalizePoint(new Point(Xmax, m_dy)).Y;
							ChartCanvas.Children.Add(m_gridline);
							m_pt = NormalizePoint(new Point(Xmin, m_dy));

							TextBlock tb = new TextBlock();
							// A level of 1 is labelled "high" and a level of 0 is labelled "low".
							tb.Text = m_dy.ToString() == "1" ? "high" : "low";

							// The block is measured first so that m_size holds its desired size
							// before it is placed.
							tb.Measure(new Size(Double.PositiveInfinity, Double.PositiveInfinity));
							m_size = tb.DesiredSize;

							TextCanvas.Children.Add(tb);
							// The label is right-aligned just left of the chart area:
							// ChartCanvas.Width + m_rightOffset + 5 from the right edge of
							// TextCanvas, with its top at the gridline's y.
							Canvas.SetRight(tb, ChartCanvas.Width + m_rightOffset + 5);
							Canvas.SetTop(tb, m_pt.Y);
						}
					}
				}
			}
		}
		/// <summary>
		/// Keeps one digit after the first period, for example "12.345" becomes "12.3", and appends
		/// ".0" when there is no period, so "12" becomes "12.0".
		/// </summary>
		private string TimeDisplayFormat(string time)
		{
			string retTime = "";
			try
			{
				int period = time.IndexOf('.');
				if (period != -1)
				{
					// If the period is the last character, period + 2 runs past the end and
					// Substring throws; the catch then returns the empty string.
					time = time.Substring(0, period + 2);
				}
				else
				{ //add a period mark if not found
					time = time + ".0";
				}
				retTime = time;
			}
			catch (Exception)
			{ }
			return retTime;
		}
	}
}
