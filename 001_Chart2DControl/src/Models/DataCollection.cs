/*
 * Holds what the chart's data collections share: the series list, the log's sampling frequency,
 * record count, start and end times, and the symbol and event switches. Subclasses supply clearing
 * and the drawing of visual lines, lines and alarms. Initialise only stores the frequency and
 * record count for them to use.
 */
using System;
using System.Collections.Generic;
using Lansano.Library.Component.LogFile;

namespace Chart2DControl.Models
{
    /// <summary>
    /// Base of the chart's data collections: the series list, the log's timing and the
    /// symbol/event switches. DataCollection2Y and EventDataCollection do the drawing.
    /// </summary>
    public abstract class DataCollection
    {
        protected List<DataSeries> m_dataList = new List<DataSeries>();
        protected int m_recordCount;
        protected double m_frequency;
        protected DateTime m_startTime;
        protected bool m_isEventLogger;

        public List<DataSeries> DataList { get { return m_dataList; } }
        public DateTime StartTime { get { return m_startTime; } set { m_startTime = value; } }
        public DateTime EndTime { get; set; }
        public bool IsEvents { get; set; }
        public bool IsSymbols { get; set; }
        /// <summary>
        /// Read-only here; only a subclass can set the backing field.
        /// </summary>
        public bool IsEventLogger { get { return m_isEventLogger; } }
        public LogEventType LogEventType { get; set; }
        /// <summary>
        /// False by default; the view model turns on Y2 gridlines only when a collection overrides
        /// this to true.
        /// </summary>
        public virtual bool IsY2Axis { get { return false; } }

        public virtual void Initialise(double frequency, int recordCount)
        {
            m_frequency = frequency;
            m_recordCount = recordCount;
        }

        public abstract void Clear();
        public abstract void AddVisualLines();
        public abstract void AddLines();
        public abstract void AddAlarms();
    }
}
