/*
 * Holds one log record as a mutable id, priority and text.
 */
namespace Lansano.Library.Component.ErrorLog
{
	public class LogEntry
    {
        public LogEntry(int id, LogPriority priority, string description)
        {
            Id = id;
            Priority = priority;
            Description = description;
        }

        public LogPriority Priority { get; set; }
        /// <summary>
        /// Numbered from 1 as entries are added; 0 marks the empty-log placeholder.
        /// </summary>
        public int Id { get; set; }
        public string Description { get; set; }
    }
}
