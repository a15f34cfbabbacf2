/*
 * Turns the first event series into a step-shaped time plot. Initialise sets the x range from the
 * collection's start and end times. AddLines builds a Polyline on ChartCanvas. AddVisualLines
 * renders the same kind of shape as a PathGeometry into a DrawingVisual on DrawingSurface,
 * dropping points that fall closer together than m_delta. Both paths loop over consecutive pairs
 * of event times and dispatch on the series' event type. They share m_end, m_eventCount and
 * m_percentage, and report the result through m_parent.SetPercentage. The visual path also writes
 * chart settings into Application.Current.Properties.
 */
using System;
using System.Windows;
using System.Windows.Shapes;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Chart2DControl.ViewModels;
using Lansano.Library.Component.LogFile;

namespace Chart2DControl.Models
{
    public class EventDataCollection : DataCollection2Y
    {
        /// <summary>
        /// True once the visual PathFigure has its StartPoint during the current AddVisualLines
        /// pass; it is reset at the start of each pass.
        /// </summary>
        private bool m_startPoint;
        /// <summary>
        /// Exclusive upper bound of the drawing loops; the interval methods treat index == m_end -
        /// 1 as the final interval and extend it to Xmax.
        /// </summary>
        private int m_end;
        /// <summary>
        /// Running total for EventCount, reset at the start of each drawing pass. Edge and state
        /// series add one per interval; count series add the truncated Y value.
        /// </summary>
        private int m_eventCount;
        /// <summary>
        /// Number of edge events actually added to the visual path, so thinned or off-range events
        /// are not included.
        /// </summary>
        private int m_visualCount;
        /// <summary>
        /// Seconds spent at the high level. It is only reset and accumulated while Xmin is 0.
        /// </summary>
        private double m_percentage;
        /// <summary>
        /// Normalized x of the last drawn point in the visual path; a new point is skipped when it
        /// falls within m_delta of this value.
        /// </summary>
        private double m_tempX;
        private double m_xMin;
        private double m_xMax;
        private double m_xNormMin;
        private double m_xNormMax;
        /// <summary>
        /// Last drawn normalized point for count series. It starts at (-1, 0) so that the first
        /// point is never thinned.
        /// </summary>
        private Point m_tempPoint;

        /// <summary>
        /// Get the EventCount of the collection
        /// </summary>
        public int EventCount
        {
            get
            {
                return m_eventCount;
            }
        }

        /// <summary>
        /// Minimum spacing, in normalized x units, between successive drawn points in the visual
        /// path. For example, with m_tempX = 100.2 a point at 100.5 is skipped because it is less
        /// than 100.7.
        /// </summary>
        private double m_delta = 0.5;

        public EventDataCollection(Chart2DViewModel parent, ChartStyleGridlines2Y cs)
            : base(parent, cs)
        {
            m_isEventLogger = true;
        }

        /// <summary>
        /// Initialise settings
        /// </summary>
        public override void Initialise(double frequency, int recordCount)
        {
            m_recordCount = recordCount;
            // Event modification
            // We need to go back by at least 1 second.  Because if user pressed
            // button for example at 2s, an event will create at 2s the same time, which will create
            // problem when we am looking at event from 2s-7s.  Then we will be
            // adding 1 second to get back easily...
            if (this.LogEventType == LogEventType.Count)
            { 
               // The cast truncates, so a frequency of 2.7 moves StartTime back by 2 seconds.
               // Every later x is measured from this shifted start, so an event at the old start
               // plots at x = 2.
               StartTime = StartTime - new TimeSpan(0, 0, (int)frequency);
			}

            TimeSpan totalTime = EndTime - StartTime;
            // Pads Xmax by one fiftieth of the span, so a 100 s span gives Xmax = 102. Count
            // series get no padding.
            double offset = (totalTime.TotalSeconds) / 50;

            if (offset == 0)
                offset = totalTime.TotalSeconds / 25;
            if (offset == 0)
                offset = totalTime.TotalSeconds / 10;
            if (offset == 0)
                offset = totalTime.TotalSeconds / 5;
            if (LogEventType == LogEventType.Count)
            {
                offset = 0;
            }

            // Only Xmax is set here; Xmin is left as it is.
            m_cs2Y.Xmax = totalTime.TotalSeconds + offset;
        }

        /// <summary>
        /// 6. This function will create polylines that can be added to a canvas
        /// </summary>
        public override void AddLines()
        {
            // Only the first series in DataList is drawn, and it must be an EventDataSeries or the
            // cast throws.
            EventDataSeries eds = (EventDataSeries)DataList[0];

            if (!eds.Visible)
                return;

            if (eds.SeriesName == "Default Name")
            {
                eds.SeriesName = "DataSeries0";
            }

            eds.AddLinePattern();

            Polyline lines = new Polyline();
            lines.Stroke = eds.LineSeries.Stroke;
            lines.StrokeThickness = eds.LineSeries.StrokeThickness;

            int offset = 0;
            m_eventCount = 0;

            // The high-time total restarts only when the view begins at 0, so zoomed views keep
            // the previous total.
            if (m_cs2Y.Xmin == 0)
            {
                m_percentage = 0;
            }

            // Don't do last point as we will then miss the last lines
            m_end = eds.LineSeries.Points.Count - 1;

            // Each pass draws the interval between event i and event i + 1. With fewer than two
            // points m_end is 0 or less, the loop does not run, and an empty polyline is added.
            for (int i = offset; i < m_end; i++)
            {
                switch (eds.EventType)
                {
                    case LogEventType.State:
                        DrawStateLines(eds, lines, i);
                        break;
                    case LogEventType.RisingEdge:
                        DrawRisingLines(eds, lines, i);
                        break;
                    case LogEventType.FallingEdge:
                        DrawFallingLines(eds, lines, i);
                        break;
                    case LogEventType.Count:
                        DrawCountLines(eds, lines, i);
                        break;
                    default:
                        break;
                }
            }

            // void function in viewmodel
            m_parent.SetPercentage(
                m_cs2Y.Xmax - m_cs2Y.Xmin,
                m_percentage,
                m_cs2Y.Xmin == 0.0);

            // DataStart records the child index that the polyline is about to take on ChartCanvas.
            m_parent.DataStart = m_cs2Y.ChartCanvas.Children.Count;
            m_cs2Y.ChartCanvas.Children.Add(lines);
        }

		/// <summary>
		/// For a high point (Y == 1) draws high from t[i] to t[i+1] and then drops to 0. For a low
		/// point it draws low and then rises to 1. For example, times 2 s and 5 s with Y = 1 give
		/// (2,1), (5,1), (5,0) and add 3 s to m_percentage. On the final interval the ending level
		/// is carried on to Xmax, and a high tail also adds Xmax − t to m_percentage.
		/// </summary>
		private void DrawStateLines(EventDataSeries ds, Polyline lines, int index)
		{
			DateTime eventTime;
			TimeSpan deltaTime;
			bool isInBounds = false;
			bool isPrevInBounds = false;

			double timeStart = 0;
            double timeEnd = 0;

			Point pt2, pt3, pt4;

			double chartMin = m_cs2Y.Xmin;
			double chartMax = m_cs2Y.Xmax;

			if (ds.LineSeries.Points[index].Y == 1)
			{
				eventTime = ds.GetEventTime(index);
				deltaTime = eventTime - StartTime;
				timeStart = deltaTime.TotalSeconds;
				pt2 = new Point(timeStart, 1);
                pt2 = m_cs2Y.NormalizePoint(pt2);

				eventTime = ds.GetEventTime(index + 1);
				deltaTime = eventTime - StartTime;
				timeEnd = deltaTime.TotalSeconds;
				pt3 = new Point(timeEnd, 1);
                pt3 = m_cs2Y.NormalizePoint(pt3, ref isInBounds);
				
				pt4 = new Point(deltaTime.TotalSeconds, 0);
				pt4 = m_cs2Y.NormalizePoint(pt4, ref isPrevInBounds);

				// AddPoint is used here so that the shared corner between neighbouring intervals
				// is not added twice.
				AddPoint(lines, pt2);
				AddPoint(lines, pt3);
				AddPoint(lines, pt4);

				if (m_cs2Y.Xmin == 0)
				{
					m_percentage += (timeEnd - timeStart);
				}
				m_eventCount++;
				if (index == m_end - 1)
				{
					pt2 = new Point(deltaTime.TotalSeconds, 0);
                    pt2 = m_cs2Y.NormalizePoint(pt2);
					pt3 = new Point(m_cs2Y.Xmax, 0);
                    pt3 = m_cs2Y.NormalizePoint(pt3);
					
					AddPoint(lines, pt2);
					AddPoint(lines, pt3);					
				}
			}
			else
			{
				eventTime = ds.GetEventTime(index);
				deltaTime = eventTime - StartTime;
				pt2 = new Point(deltaTime.TotalSeconds, 0);
                pt2 = m_cs2Y.NormalizePoint(pt2);

				eventTime = ds.GetEventTime(index + 1);
				deltaTime = eventTime - StartTime;
				pt3 = new Point(deltaTime.TotalSeconds, 0);
                pt3 = m_cs2Y.NormalizePoint(pt3, ref isPrevInBounds);
				
				pt4 = new Point(deltaTime.TotalSeconds, 1);
                pt4 = m_cs2Y.NormalizePoint(pt4, ref isInBounds);
				
				AddPoint(lines, pt2);
				AddPoint(lines, pt3);
				AddPoint(lines, pt4);

				m_eventCount++;
				if (index == m_end - 1)
				{
					timeStart = deltaTime.TotalSeconds;
					pt2 = new Point(timeStart, 1);
                    pt2 = m_cs2Y.NormalizePoint(pt2);
									
					timeEnd = m_cs2Y.Xmax;
					pt3 = new Point(timeEnd, 1);
                    pt3 = m_cs2Y.NormalizePoint(pt3);
					
					AddPoint(lines, pt2);
					AddPoint(lines, pt3);

					if (m_cs2Y.Xmin == 0)
					{
						m_percentage += (timeEnd - timeStart);
					}
				}
			}
		}
        /// <summary>
        /// Appends a point unless it equals the last point already in the polyline. For example, an
        /// interval that ends at (5,0) followed by a low interval that starts at (5,0) adds that
        /// corner only once.
        /// </summary>
        private void AddPoint(Polyline lines, Point pt)
        {
            int count = lines.Points.Count;
            if (count > 0)
            {
                if (lines.Points[count - 1] != pt)
                {
                    lines.Points.Add(pt);
                }
            }
            else
            {
                lines.Points.Add(pt);
            }
        }

		/// <summary>
		/// Draws a low line from t[i] to t[i+1] and then up to 1 at t[i+1]. The next interval's
		/// first point, (t[i+1], 0), brings the line back down, so each event appears as a vertical
		/// spike. On the final interval the line drops back to 0 and continues to Xmax.
		/// </summary>
		private void DrawRisingLines(EventDataSeries ds, Polyline lines, int index)
		{
			DateTime eventTime;
			TimeSpan deltaTime;
			bool inBounds = false;

			eventTime = ds.GetEventTime(index);
			deltaTime = eventTime - StartTime;
			Point pt = new Point(deltaTime.TotalSeconds, 0);
            lines.Points.Add(m_cs2Y.NormalizePoint(pt, ref inBounds));

			eventTime = ds.GetEventTime(index + 1);
			deltaTime = eventTime - StartTime;
			pt = new Point(deltaTime.TotalSeconds, 0);
            lines.Points.Add(m_cs2Y.NormalizePoint(pt, ref inBounds));

			pt = new Point(deltaTime.TotalSeconds, 1);
            lines.Points.Add(m_cs2Y.NormalizePoint(pt, ref inBounds));
			

			if (index == m_end - 1)
			{
				pt = new Point(deltaTime.TotalSeconds, 0);
                lines.Points.Add(m_cs2Y.NormalizePoint(pt));
				pt = new Point(m_cs2Y.Xmax, 0);
                lines.Points.Add(m_cs2Y.NormalizePoint(pt));
			}
			// The event is counted only when inBounds is true after these normalizations.
			if (inBounds)
			{
			   m_eventCount++;
			}
		}

		/// <summary>
		/// Mirror of DrawRisingLines: the line stays at 1 and dips to 0 at each falling-edge time,
		/// and on the final interval it returns to 1 and runs to Xmax.
		/// </summary>
		private void DrawFallingLines(EventDataSeries ds, Polyline lines, int index)
		{
			DateTime eventTime;
			TimeSpan deltaTime;
			bool inBounds = false;

			eventTime = ds.GetEventTime(index);
			deltaTime = eventTime - StartTime;
			Point pt = new Point(deltaTime.TotalSeconds, 1);
            lines.Points.Add(m_cs2Y.NormalizePoint(pt, ref inBounds));

			eventTime = ds.GetEventTime(index + 1);
			deltaTime = eventTime - StartTime;
			pt = new Point(deltaTime.TotalSeconds, 1);
            lines.Points.Add(m_cs2Y.NormalizePoint(pt, ref inBounds));

			pt = new Point(deltaTime.TotalSeconds, 0);
            lines.Points.Add(m_cs2Y.NormalizePoint(pt, ref inBounds));
			
			if (index == m_end - 1)
			{
				pt = new Point(deltaTime.TotalSeconds, 1);
                lines.Points.Add(m_cs2Y.NormalizePoint(pt));
				pt = new Point(m_cs2Y.Xmax, 1);
                lines.Points.Add(m_cs2Y.NormalizePoint(pt));
			}
			if (inBounds)
			{
			    m_eventCount++;
			}
		}

		/// <summary>
		/// Draws a bar at height val = Y[i] from t[i] to t[i+1] and then drops to 0. The next
		/// interval starts at its own height, which makes the rising side. For example, val 3
		/// between 4 s and 6 s gives (4,3), (6,3), (6,0).
		/// </summary>
		private void DrawCountLines(EventDataSeries ds, Polyline lines, int index)
		{
			DateTime eventTime;
			TimeSpan deltaTime;
			bool inBounds = false;
			bool nextInBounds = false;

			eventTime = ds.GetEventTime(index);
			deltaTime = eventTime - StartTime;
			double val = ds.LineSeries.Points[index].Y;
			Point pt = new Point(deltaTime.TotalSeconds, val);
            lines.Points.Add(m_cs2Y.NormalizePoint(pt, ref inBounds));

			eventTime = ds.GetEventTime(index + 1);
			deltaTime = eventTime - StartTime;
			pt = new Point(deltaTime.TotalSeconds, val);
            lines.Points.Add(m_cs2Y.NormalizePoint(pt, ref nextInBounds));

			pt = new Point(deltaTime.TotalSeconds, 0);
            lines.Points.Add(m_cs2Y.NormalizePoint(pt));			
			
			// The count adds the truncated value only when both ends of the bar are in bounds; a
			// value of 2.9 adds 2.
			if (inBounds & nextInBounds)
			{
				m_eventCount += (int)val;
			}
		}



        public override void AddVisualLines()
        {
            // Don't draw if no custom property.  This typically happens when the page first
            // loads.
            if (m_cs2Y.ChartCanvas.Width.ToString() == "NaN")
                return;
            
            // Resets the thinning state so that each pass starts with no previously drawn point.
            m_tempX = -1;
            m_tempPoint = new Point(-1, 0);
            m_startPoint = false;

            EventDataSeries eds = (EventDataSeries)DataList[0];


            // Deleting and then adding keeps exactly one instance of this series' visual on the
            // surface.
            m_cs2Y.DrawingSurface.DeleteVisual(eds.VisualLine);
            m_cs2Y.DrawingSurface.AddVisual(eds.VisualLine);
            
            m_cs2Y.DrawingSurface.Width = m_cs2Y.ChartCanvas.Width;
            m_cs2Y.DrawingSurface.Height = m_cs2Y.ChartCanvas.Height;

            // RenderOpen replaces the visual's previous drawing. When the series is hidden,
            // closing the context with nothing drawn leaves the visual empty.
            using (DrawingContext dc = eds.VisualLine.RenderOpen())
            {
                if (!eds.Visible)
                {
                    dc.Close();
                    return;
                }

                if (eds.SeriesName == "Default Name")
                {
                    eds.SeriesName = "DataSeries0";
                }

                eds.AddLinePattern();

                PathFigure pathFigure = new PathFigure();
                pathFigure.IsClosed = false;

                int offset = 0;
                m_eventCount = 0;

                if (m_cs2Y.Xmin == 0)
                {
                    m_percentage = 0;
                }
                
                // Convert to normalized double:
                m_xMin = m_cs2Y.Xmin;
                m_xMax = m_cs2Y.Xmax;
                // The range bounds are also kept in normalized units; the interval methods compare
                // the unnormalized times against m_xMin and m_xMax.
                m_xNormMin = m_cs2Y.NormalizeVisualPoint(new Point(m_xMin, 0)).X;
                m_xNormMax = m_cs2Y.NormalizeVisualPoint(new Point(m_xMax, 0)).X;

                m_visualCount = 0;

                // Don't do last point as we will then miss the last lines
                m_end = eds.LineSeries.Points.Count - 1;


                // Count series look back to index − 1 instead of forward to index + 1, so the
                // bound is raised to visit every point, including the last one.
                if (eds.EventType == LogEventType.Count)
                    m_end++;
                for (int i = offset; i < m_end; i++)
                {
                    switch (eds.EventType)
                    {
                        case LogEventType.State:
                            DrawVisualStateLines(eds, pathFigure, i);
                            break;
                        case LogEventType.RisingEdge:
                            DrawVisualRisingLines(eds, pathFigure, i);
                            break;
                        case LogEventType.FallingEdge:
                            try
                            {
                                // Each falling-edge interval stores the "falling" flag under
                                // KEY_FLAG; if the indexer assignment throws, the value is added
                                // instead.
                                Application.Current.Properties[StringTable.KEY_FLAG] = "falling";
                            }
                            catch
                            {
                                Application.Current.Properties.Add(StringTable.KEY_FLAG, "falling");
                            }
                            DrawVisualFallingLines(eds, pathFigure, i);
                            break;
                        case LogEventType.Count:
                            DrawVisualCountLines(eds, pathFigure, i);
                            break;
                    }
                }

                // For passing to the comment dropper
                try
                {
                    // On the first pass the keys are added. On later passes Add throws for a key
                    // that already exists, and the catch writes all six values through the indexer
                    // instead.
                    Application.Current.Properties.Add(StringTable.KEY_FREQUENCY, m_frequency);
                    Application.Current.Properties.Add(StringTable.KEY_STARTTIME, m_startTime);
                    Application.Current.Properties.Add(StringTable.KEY_XMIN, m_cs2Y.Xmin);
                    Application.Current.Properties.Add(StringTable.KEY_XMAX, m_cs2Y.Xmax);
                    Application.Current.Properties.Add(StringTable.KEY_VISUAL_STATUS, "newdata");
                    // The value stored is the number of drawn edge events plus one.
                    Application.Current.Properties.Add(StringTable.KEY_VISUAL_COUNT, m_visualCount + 1);
                }
                catch
                {
                    Application.Current.Properties[StringTable.KEY_FREQUENCY] = m_frequency;
                    Application.Current.Properties[StringTable.KEY_STARTTIME] = m_startTime;
                    Application.Current.Properties[StringTable.KEY_XMIN] = m_cs2Y.Xmin;
                    Application.Current.Properties[StringTable.KEY_XMAX] = m_cs2Y.Xmax;
                    Application.Current.Properties[StringTable.KEY_VISUAL_STATUS] = "newdata";
                    Application.Current.Properties[StringTable.KEY_VISUAL_COUNT] = m_visualCount + 1;
                }



                Console.WriteLine("Rising count = " + m_visualCount.ToString());

                // void function in viewmodel
                m_parent.SetPercentage(
                    m_cs2Y.Xmax - m_cs2Y.Xmin,
                    m_percentage,
                    m_cs2Y.Xmin == 0.0);

                // DataStart is set to the current child count of ChartCanvas, because the visual
                // path adds no child to that canvas.
                m_parent.DataStart = m_cs2Y.ChartCanvas.Children.Count;

                PathGeometry pg = new PathGeometry();
                pg.Figures.Add(pathFigure);

                // Freezing makes the finished geometry read-only before it is drawn.
                if (pg.CanFreeze)
                    pg.Freeze();


                Pen pn = new Pen(eds.LineSeries.Stroke, eds.LineSeries.StrokeThickness);
                pn.MiterLimit = 0;
                
                // The transparent brush fills the open figure with nothing, so only the stroked
                // path shows.
                dc.DrawGeometry(Brushes.Transparent, pn, pg);
            }
        }

		/// <summary>
		/// Visual version of the state drawing. Intervals that lie wholly before Xmin or after Xmax
		/// are skipped, and intervals that end within m_delta of the last drawn one are thinned
		/// out. The first drawn interval sets the figure's StartPoint. The final interval is always
		/// drawn when it is in range and is extended to Xmax.
		/// </summary>
		private void DrawVisualStateLines(EventDataSeries ds, PathFigure pf, int index)
		{
			DateTime eventTime;
			TimeSpan deltaTime;
			double timeStart = 0.0;
            double timeEnd = 0.0;

			Point pt2, pt3, pt4;
			Point nPt2, nPt3, nPt4;

			double chartMin = m_cs2Y.Xmin;
			double chartMax = m_cs2Y.Xmax;

			if (ds.LineSeries.Points[index].Y == 1)
			{
				eventTime = ds.GetEventTime(index);
				deltaTime = eventTime - StartTime;
				timeStart = deltaTime.TotalSeconds;
                pt2 = new Point(timeStart, 1);

				eventTime = ds.GetEventTime(index + 1);
				deltaTime = eventTime - StartTime;
				timeEnd = deltaTime.TotalSeconds;
                pt3 = new Point(timeEnd, 1);
                nPt3 = m_cs2Y.NormalizePoint(pt3);

				pt4 = new Point(deltaTime.TotalSeconds, 0);

				if (m_cs2Y.Xmin == 0)
				{
					m_percentage += (timeEnd - timeStart);
				}
                // The final interval ignores thinning and draws its level change, then continues
                // at 0 to Xmax.
                if (index == m_end - 1)  // Real Time
                {
                    nPt2 = m_cs2Y.NormalizePoint(pt2);
                    nPt4 = m_cs2Y.NormalizePoint(pt4);

                    if ((pt2.X > m_xMax) || (pt3.X < m_xMin))
                    {
                    }
                    else
                    {
                        pf.Segments.Add(new LineSegment(nPt2, true));
                        pf.Segments.Add(new LineSegment(nPt3, true));
                        pf.Segments.Add(new LineSegment(nPt4, true));
                        Point tm = m_cs2Y.NormalizeVisualPoint(new Point(m_cs2Y.Xmax, 0));
                        pf.Segments.Add(new LineSegment(tm, true));
                    }

                    // The count uses strict bounds here, so an end exactly at Xmin or Xmax is not
                    // counted.
                    if (pt3.X > m_xMin && pt3.X < m_xMax)
                        m_eventCount++;
                }
                else
                {
                    // These tests compare times in chart seconds. An interval that starts after
                    // Xmax, or ends before Xmin, is not drawn or counted.
                    if (pt2.X > m_xMax)
                        return;
                    if (pt3.X < m_xMin)
                        return;

                    // Counting happens before thinning, so intervals that are skipped for spacing
                    // still add to EventCount.
                    if (pt3.X < m_xMax)
                        m_eventCount++;
                    if (m_startPoint)
                        if (nPt3.X < m_tempX + m_delta)
                            return;


                    // The end of the interval becomes the new reference point for thinning.
                    m_tempX  = nPt3.X;


                    nPt2 = m_cs2Y.NormalizePoint(pt2);
                    nPt4 = m_cs2Y.NormalizePoint(pt4);

                    // The first drawn interval starts the figure at its own start corner; later
                    // intervals connect to it with a segment.
                    if (! m_startPoint)
                    {
                        pf.StartPoint = nPt2;
                        pf.Segments.Add(new LineSegment(nPt3, true));
                        pf.Segments.Add(new LineSegment(nPt4, true));
                        m_startPoint = true;
                    }
                    else
                    {
                        pf.Segments.Add(new LineSegment(nPt2, true));
                        pf.Segments.Add(new LineSegment(nPt3, true));
                        pf.Segments.Add(new LineSegment(nPt4, true));
                    }
                }
            }
			else
			{
				eventTime = ds.GetEventTime(index);
				deltaTime = eventTime - StartTime;
				pt2 = new Point(deltaTime.TotalSeconds, 0);

				eventTime = ds.GetEventTime(index + 1);
				deltaTime = eventTime - StartTime;
				pt3 = new Point(deltaTime.TotalSeconds, 0);
				nPt3 = m_cs2Y.NormalizePoint(pt3);

				pt4 = new Point(deltaTime.TotalSeconds, 1);

                // Final low interval: it rises to 1 and carries the high level to Xmax, and that
                // tail is added to m_percentage when Xmin is 0.
                if (index == m_end - 1)  // Real Time
                {
                    nPt2 = m_cs2Y.NormalizePoint(pt2);
                    nPt4 = m_cs2Y.NormalizePoint(pt4);

                    if ((pt2.X > m_xMax) || (pt3.X < m_xMin))
                    {
                    }
                    else
                    {
                        pf.Segments.Add(new LineSegment(nPt2, true));
                        pf.Segments.Add(new LineSegment(nPt3, true));
                        pf.Segments.Add(new LineSegment(nPt4, true));
                        Point tm = m_cs2Y.NormalizeVisualPoint(new Point(m_cs2Y.Xmax, 1));
                        pf.Segments.Add(new LineSegment(tm, true));
                    }

                    if (m_cs2Y.Xmin == 0)
                    {
                        m_percentage += (m_cs2Y.Xmax - pt3.X);
                    }

                    // Unlike the high branch, this branch counts an end that lies exactly on Xmin
                    // or Xmax.
                    if ((pt3.X >= m_xMin) && (pt3.X <= m_xMax))
                        m_eventCount++;
                }
                else
                {
                    // Same range skip, counting and thinning as the high branch above.
                    if( pt2.X > m_xMax)
                        return;
                    if (pt3.X < m_xMin)
                        return;

                    if (pt3.X < m_xMax)
                        m_eventCount++;
                    if (m_startPoint)
                        if (nPt3.X < m_tempX + m_delta)
                            return;
                    m_tempX = nPt3.X;


                    nPt2 = m_cs2Y.NormalizePoint(pt2);
                    nPt4 = m_cs2Y.NormalizePoint(pt4);

                    if(! m_startPoint)
                   {
                       pf.StartPoint = nPt2;
                       pf.Segments.Add(new LineSegment(nPt3, true));
                       pf.Segments.Add(new LineSegment(nPt4, true));
                       m_startPoint = true;
                   }
                   else
                   {
                       pf.Segments.Add(new LineSegment(nPt2, true));
                       pf.Segments.Add(new LineSegment(nPt3, true));
                       pf.Segments.Add(new LineSegment(nPt4, true));
                   }
                }
			}
		}

		/// <summary>
		/// Draws rising edges as ticks on a baseline. The first drawn event starts the figure at
		/// (Xmin, 0) and strokes the whole baseline to Xmax at once. Each event then moves,
		/// unstroked, to (t, 0) and strokes up to (t, 1). On the final interval the line comes back
		/// down and runs to Xmax.
		/// </summary>
		private void DrawVisualRisingLines(EventDataSeries ds, PathFigure pf, int index)
		{
			bool inBounds = false;

            DateTime eventTime;
            TimeSpan deltaTime;
			eventTime = ds.GetEventTime(index);
			deltaTime = eventTime - StartTime;
            Point pt = new Point(deltaTime.TotalSeconds, 0);


			eventTime = ds.GetEventTime(index + 1);
			deltaTime = eventTime - StartTime;
            Point pt2 = new Point(deltaTime.TotalSeconds, 0);

            ///////////////////////////////////////////////////////////
            if( pt.X > m_xMax)
                return;
            if (pt2.X < m_xMin)
                return;
            ///////////////////////////////////////////////////////////
            Point npt2 = m_cs2Y.NormalizeVisualPoint(pt2, ref inBounds);
			// The count depends on the in-bounds flag from normalizing the event time, and it is
			// taken before thinning.
			if (inBounds)
			{
				m_eventCount++;
			}
            
            if (m_startPoint)
                if (npt2.X < m_tempX + m_delta )
                    return;
            m_tempX = npt2.X;

            Point npt3 = m_cs2Y.NormalizeVisualPoint(new Point(deltaTime.TotalSeconds, 1));

            if (!m_startPoint)
            {
                // Start from previous Y, otherwise we'll see dots at the start
                // of every visual point
                pf.StartPoint = m_cs2Y.NormalizePoint(new Point(m_cs2Y.Xmin, 0));
                m_startPoint = true;

                Point tm = new Point(m_cs2Y.Xmax, 0);
                pf.Segments.Add(new LineSegment(m_cs2Y.NormalizeVisualPoint(tm), true));
            }
            // The false argument leaves the move to the event's base unstroked, so each event adds
            // only a vertical tick.
            pf.Segments.Add(new LineSegment(npt2, false));
            pf.Segments.Add(new LineSegment(npt3, true));
			
			if (index == m_end - 1)
			{
                Point tm = new Point(deltaTime.TotalSeconds, 0);
                pf.Segments.Add(new LineSegment(m_cs2Y.NormalizeVisualPoint(tm), true));

                tm = new Point(m_cs2Y.Xmax, 0);
                pf.Segments.Add(new LineSegment(m_cs2Y.NormalizeVisualPoint(tm), true));
			}

                // Only events that survive the range and spacing checks reach this line.
                m_visualCount++;
		}

		/// <summary>
		/// Mirror of DrawVisualRisingLines: the baseline runs at 1 and each falling edge strokes a
		/// tick down to 0.
		/// </summary>
		private void DrawVisualFallingLines(EventDataSeries ds, PathFigure pf, int index)
		{
			bool inBounds = false;

            DateTime eventTime;
            TimeSpan deltaTime;
			eventTime = ds.GetEventTime(index);
			deltaTime = eventTime - StartTime;
            Point pt = new Point(deltaTime.TotalSeconds, 1);


			eventTime = ds.GetEventTime(index + 1);
			deltaTime = eventTime - StartTime;
            Point pt2 = new Point(deltaTime.TotalSeconds, 1);

            ///////////////////////////////////////////////////////////
            if (pt.X > m_xMax)
                return;
            if (pt2.X < m_xMin)
                return;
            ///////////////////////////////////////////////////////////
            Point npt2 = m_cs2Y.NormalizeVisualPoint(pt2, ref inBounds);
			if (inBounds)
			{
				m_eventCount++;
			}

            if (m_startPoint)
                if (npt2.X < m_tempX + m_delta)
                    return;
            m_tempX = npt2.X;

            Point npt3 = m_cs2Y.NormalizeVisualPoint(new Point( deltaTime.TotalSeconds, 0));

            if (!m_startPoint)
            {
                // Start from previous Y, otherwise we'll see dots at the start
                // of every visual point
                pf.StartPoint = m_cs2Y.NormalizePoint(new Point(m_cs2Y.Xmin, 1));
                m_startPoint = true;

                Point tm = new Point(m_cs2Y.Xmax, 1);
                pf.Segments.Add(new LineSegment(m_cs2Y.NormalizeVisualPoint(tm), true));
            }
            pf.Segments.Add(new LineSegment(npt2, false));
            pf.Segments.Add(new LineSegment(npt3, true));

            if (index == m_end - 1)
			{
                Point tm = new Point(deltaTime.TotalSeconds, 1);
                pf.Segments.Add(new LineSegment(m_cs2Y.NormalizeVisualPoint(tm), true));

                tm = new Point(m_cs2Y.Xmax, 1);
                pf.Segments.Add(new LineSegment(m_cs2Y.NormalizeVisualPoint(tm), true));
			}

            m_visualCount++;
		}
        
		/// <summary>
		/// Draws each count as a bar that runs from the previous event time (or Xmin for the first
		/// point) to this event's time at height val, then drops to 0. For example, times 4 s and 6
		/// s with val 3 at index 1 give a line to (4,3), then (6,3), then (6,0).
		/// </summary>
		private void DrawVisualCountLines(EventDataSeries ds, PathFigure pf, int index)
		{
			DateTime eventTime;
			TimeSpan deltaTime;
            Point prevPt;

			double val = ds.LineSeries.Points[index].Y;

			eventTime = ds.GetEventTime(index);
			deltaTime = eventTime - StartTime;
            Point pt = new Point(deltaTime.TotalSeconds, val);
            if (index < 1)
            {
                prevPt = new Point(m_cs2Y.Xmin, val);
            }
            else
            {
                eventTime = ds.GetEventTime(index - 1);
                deltaTime = eventTime - StartTime;
                prevPt = new Point(deltaTime.TotalSeconds, val);
            }

            ///////////////////////////////////////////////////////////
            if (prevPt.X > m_xMax)
                return;
            if (pt.X < m_xMin)
                return;
            ///////////////////////////////////////////////////////////
			Point npt = m_cs2Y.NormalizePoint(pt);

            // The truncated value is added before the spacing check, so thinned bars still count.
            m_eventCount += (int)val;

            // A bar is thinned only when it is within m_delta of the last drawn point in x and its
            // normalized Y is not smaller than that point's.
            if (npt.X < m_tempPoint.X + m_delta && npt.Y >= m_tempPoint.Y)
                return;
            m_tempPoint = npt;

            // Will only happen on first iteration of loop
            if (!m_startPoint)
            {
                Point npt0 = m_cs2Y.NormalizePoint(new Point(m_cs2Y.Xmin, val));
                pf.StartPoint = npt0;
                m_startPoint = true;
            }
            else
            {
                // Later bars connect from the previous drop point to the start of the bar at its
                // own height, which forms the rising side.
                pf.Segments.Add(new LineSegment(m_cs2Y.NormalizePoint(prevPt), true));
            }

			pf.Segments.Add(new LineSegment(npt, true));

            Point npt2 = new Point(pt.X, 0);
            pf.Segments.Add(new LineSegment(m_cs2Y.NormalizePoint(npt2), true));
            
            m_tempX = npt.X;
		}

    }
}
