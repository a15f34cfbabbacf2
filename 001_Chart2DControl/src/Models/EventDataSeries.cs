/*
 * Holds one event series. Alongside the base line points it keeps an event type and a list of
 * event timestamps, and the chart code reads each time by the same index as the matching line
 * point. GetEventTime indexes the list directly, so an index outside the list throws
 * ArgumentOutOfRangeException. Times exposes the live list rather than a copy.
 */
using System;
using System.Collections.Generic;
using Lansano.Library.Component.LogFile;

namespace Chart2DControl.Models
{
	public class EventDataSeries : DataSeries2Y
    {
        /////////////////////////////////////////////////////////////////
        #region PROPERTIES

        public LogEventType EventType { get; set; }

        public List<DateTime> Times { get { return m_times; } }

        #endregion //PROPERTIES
        /////////////////////////////////////////////////////////////////

        private List<DateTime> m_times = null;

        public EventDataSeries()
        {
            m_times = new List<DateTime>();
        }

        public void AddEventTime(DateTime dt)
        {
            m_times.Add(dt);
        }

        public DateTime GetEventTime(int index)
        {
            return m_times[index];
        }

        public void ClearEventTimes()
        {
            m_times.Clear();
        }

    } // End of class
}
