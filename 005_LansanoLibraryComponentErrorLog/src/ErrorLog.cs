using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Lansano.Library.Component.Utils;

namespace Lansano.Library.Component.ErrorLog
{
    /// <summary>
    /// Implementaion of IErrorLog
    /// </summary>
    public class ErrorLog : IErrorLog, ISubject
    {
        #region Constructor

        /// <summary>
        /// Constructor.
        /// </summary>
        public ErrorLog()
        {
            // The log starts empty, with entry numbering and every total at zero.
            m_log = new List<LogEntry>();
        }
        #endregion

        #region ISubject

        /// <summary>
        /// Returns the current observable object state.
        /// </summary>
        public string State
        {
            /// <summary>
            /// Returns the observable object state.
            /// </summary>
            /// <returns>Returns the observable object state.</returns>
            get { return m_subjectState; }
        }

        public void Attach(IObserver observer)
        {
            // The observer list is created on first Attach, so Notify and Detach must allow for it
            // being null.
            if (m_observers == null)
            {
                m_observers = new List<IObserver>();
            }

            // Duplicates are not checked, so attaching the same observer twice makes it receive
            // every update twice.
            m_observers.Add(observer);
        }

        /// <summary>
        /// Removes the specified observer object from the observable collection.
        /// </summary>
        /// <param name="observer">The observer object that is to be removed from the observable collection.</param>
        public void Detach(IObserver observer)
        {
            // Detaching before any Attach is a no-op.
            m_observers?.Remove(observer);
        }

        /// <summary>
        /// Notifies each observer that an update has been received.
        /// </summary>
        /// <param name="state">
        /// A string param that can be used to distinguish different observable objects with what could otherwise
        /// be similar names (eg the processing "Finished" event).
        /// </param>
        public void Notify(string state)
        {
            // With no observer ever attached, State is left unchanged rather than updated to the
            // new value.
            if (m_observers == null)
                return;

            // Set the subject state to that of the updated / notified value.
            m_subjectState = state;

            // Iterate through the collection and call Update on each member object.
            foreach (var observer in m_observers)
            {
                // Some observers will need to know which observable object was the cause of the state update.
                // Most observver objects will have thme have no interest in the caller.
                observer.Subject = this;

                // Call the  Update method of each observer ion the observer collection.
                observer.Update();
            }
        }
        #endregion

        #region Data

        /// <summary>
        /// Used to keep track of total errors, warnings and messages saved to the error log.
        /// </summary>
        private int m_errors;

        /// <summary>
        /// Used to keep track of total errors, warnings and messages saved to the error log.
        /// </summary>
        private int m_warnings;

        /// <summary>
        /// Used to keep track of total errors, warnings and messages saved to the error log.
        /// </summary>
        private int m_messages;

        /// <summary>
        /// Used to keep track of entery number as the user sees them.
        /// </summary>
        private int m_count;

        /// <summary>
        /// Log storage object that is private.
        /// </summary>
        private List<LogEntry> m_log;

        /// <summary>
        /// Notify
        /// </summary>
        private bool m_notify = true;

        /// <summary>
        /// Its a dumb way of syncronising read and writes to the above collection.  There is probably a better
        /// way that results in a better implementation of this.
        /// </summary>
        private static object syncLock = new object();

        /// <summary>
        /// List that stores all of the observers attached to this log.
        /// </summary>
        private List<IObserver> m_observers = null;

        /// <summary>
        /// Holds the state for the Subject class that this log implements.
        /// </summary>
        private string m_subjectState = "";

        #endregion

        #region IErrorLogger Methods

        /// <summary>
        /// It is possible that one or more messages have been sent to the error log that have not
        /// been saved.  This indicates the count that have yet to be saved.
        /// </summary>
        int IErrorLog.Count => m_log.Count;

        /// <summary>
        /// Indicates the total number of errors that have been added to the error log.
        /// </summary>
        int IErrorLog.Errors => m_errors;

        /// <summary>
        /// Indicates the total number of warnings that have been added to the error log.
        /// </summary>
        int IErrorLog.Warnings => m_warnings;

        /// <summary>
        /// Indicates the total number of messages that have been added to the error log.
        /// </summary>
        int IErrorLog.Messages => m_messages;

        /// <summary>
        /// When true the log is set up to notify observers to pick up the last message/warning/error that has
        /// been sent to it.   The default value is true.
        /// </summary>
        bool IErrorLog.Notify { set => m_notify = value;
	        // Only sets the default used by the one-argument Message, Error and Warning calls; the
	        // two-argument overloads ignore it.
	        get => m_notify;
        }

        /// <summary>
        /// Adds a message to the error log.
        /// </summary>
        /// <param name="text">The message to save in the error log.</param>
        void IErrorLog.Message(string text) { Message(text, m_notify); }

        /// <summary>
        /// Adds an error to the error log.
        /// </summary>
        /// <param name="text">The error message to save in the error log.</param>
        void IErrorLog.Error(string text) { Error(text, m_notify); }

        /// <summary>
        /// Adds a warning to the error log.
        /// </summary>
        /// <param name="text">The warning to save in the error log.</param>
        void IErrorLog.Warning(string text) { Warning(text, m_notify); }

        /// <summary>
        /// Adds a message to the error log.
        /// </summary>
        /// <param name="text">The message to save in the error log.</param>
        /// <param name="notify">Overrides the general setting NotifyLastMessage.</param>
        void IErrorLog.Message(string text, bool notify) { Message(text, notify); }

        /// <summary>
        /// Adds an error to the error log.
        /// </summary>
        /// <param name="text">The error to save in the error log.</param>
        /// <param name="notify">Overrides the general setting NotifyLastMessage.</param>
        void IErrorLog.Error(string text, bool notify) { Error(text, notify); }

        /// <summary>
        /// Adds a warning to the error log.
        /// </summary>
        /// <param name="text">The warning to save in the error log.</param>
        /// <param name="notify">Overrides the general setting NotifyLastMessage.</param>
        void IErrorLog.Warning(string text, bool notify) { Warning(text, notify); }

        /// <summary>
        /// Returns all entries in the log.
        /// </summary>
        /// <returns>The log.</returns>
        ObservableCollection<LogEntry> IErrorLog.GetLogCollection() { return GetLogCollection(); }

        /// <summary>
        /// Returns all entries in the log.
        /// </summary>
        /// <returns>The log.</returns>
        List<LogEntry> IErrorLog.GetLog() { return GetLog(); }

        /// <summary>
        /// Returns all Messages currently in the log.
        /// </summary>
        /// <returns>The error log messages.</returns>
        ObservableCollection<LogEntry> IErrorLog.GetMessageCollection() { return GetMessageCollection(); }

        /// <summary>
        /// Returns all Messages currently in the log.
        /// </summary>
        /// <returns>The error log messages.</returns>
        List<LogEntry> IErrorLog.GetMessages() { return GetMessages(); }

        /// <summary>
        /// Returns all warnings currently in the log.
        /// </summary>
        /// <returns>The warning messages in the error log.</returns>
        ObservableCollection<LogEntry> IErrorLog.GetWarningCollection() { return GetWarningCollection(); }

        /// <summary>
        /// Returns all warnings currently in the log.
        /// </summary>
        /// <returns>The warning messages in the error log.</returns>
        List<LogEntry> IErrorLog.GetWarnings() { return GetWarnings(); }

        /// <summary>
        /// Returns all errors currently in the log.
        /// </summary>
        /// <returns>The error log.</returns>
        ObservableCollection<LogEntry> IErrorLog.GetErrorCollection() { return GetErrorCollection(); }

        /// <summary>
        /// Returns all errors currently in the log.
        /// </summary>
        /// <returns>The error log.</returns>
        List<LogEntry> IErrorLog.GetErrors() { return GetErrors(); }

		/// <summary>
		/// Returns last entery in the error log.
		/// </summary>
		/// <returns></returns>
		LogEntry IErrorLog.GetLastEntry() { return GetLastEntry(); }

        /// <summary>
        /// Returns the last message added to the error log.
        /// </summary>
        /// <returns></returns>
        LogEntry IErrorLog.GetLastMessage() { return GetMessages().LastOrDefault(); }

        /// <summary>
        /// Returns the last warning added to the error log.
        /// </summary>
        /// <returns>The last warning saved.</returns>
        LogEntry IErrorLog.GetLastWarning() { return GetWarnings().LastOrDefault(); }

        /// <summary>
        /// Returns the last error added to the error log.
        /// </summary>
        /// <returns>The last error saved.</returns>
        LogEntry IErrorLog.GetLastError() { return GetErrors().LastOrDefault(); }

        /// <summary>
        /// Clears the error log but does not reset the error, warning and message counters.
        /// </summary>
        void IErrorLog.Clear() { Clear(); }
        #endregion

        #region Methods

        /// <summary>
        /// Used to save a message to the error log.
        /// </summary>
        /// <param name="text"></param>
        private void Message(string text, bool notify)
        {
            // syncLock is static, so every ErrorLog instance shares one lock and adds to separate
            // logs still run one at a time.
            lock (syncLock)
            {
                // Id is taken from m_count + 1 and m_count is bumped inside the same lock, so two
                // threads adding at once never share an Id.
                m_log.Add(new LogEntry(m_count + 1, LogPriority.Message, text));
                m_count++;
                m_messages++;
            }

            // Notify runs after the lock is released so an observer that reads the log from Update
            // does not run while the lock is held.
            if (notify)
            {
                // The state string tells observers which kind of entry was just added; they read
                // it through State after Subject is set.
                Notify("MessageLogUpdate");
            }
        }

        /// <summary>
        /// Used to save an error to the error log.
        /// </summary>
        /// <param name="text"></param>
        private void Error(string text, bool notify)
        {
            lock (syncLock)
            {
                // Same numbering rule as Message: one shared counter across all priorities, so Ids
                // run 1, 2, 3 regardless of kind.
                m_log.Add(new LogEntry(m_count + 1, LogPriority.Error, text));
                m_count++;
                m_errors++;
            }

            if (notify)
            {
                // The state name "ErrorLogUpdate" must stay as it is for observers that compare
                // it.
                Notify("ErrorLogUpdate");
            }
        }

        /// <summary>
        /// Used to save a warning to the error log.
        /// </summary>
        /// <param name="text"></param>
        private void Warning(string text, bool notify)
        {
            lock (syncLock)
            {
                // Shares the counter with the other kinds; after a message as 1 and an error as 2,
                // this warning becomes 3.
                m_log.Add(new LogEntry(m_count + 1, LogPriority.Warning, text));
                m_count++;
                m_warnings++;
            }

            if (notify)
            {
                // The state name "WarningLogUpdate" must stay as it is for observers that compare
                // it.
                Notify("WarningLogUpdate");
            }
        }

        /// <summary>
        /// Returns all entries in the log.
        /// </summary>
        /// <returns></returns>
        private ObservableCollection<LogEntry> GetLogCollection()
        {
            // The full-log collection is built from copies; changes to it or its entries do not
            // reach the stored log.
            var count = 1;
            var log = new ObservableCollection<LogEntry>();

            lock (syncLock)
            {
                foreach (var entry in m_log)
                {
                    // The copy is renumbered from 1 in list order, so Ids here match the stored Ids
                    // only while nothing has been cleared from the log.
                    log.Add(new LogEntry(count++, entry.Priority, entry.Description));
                }
            }
            return log;
        }

        /// <summary>
        /// Returns all entries in the log.
        /// </summary>
        /// <returns>The log.</returns>
        private List<LogEntry> GetLog()
        {
            // Returns a new list holding the same entry objects, so callers can change the list
            // freely but edits to an entry change the log too.
            var log = new List<LogEntry>();
            lock (syncLock)
            {
                log.AddRange(m_log);
            }
            return log;
        }

        /// <summary>
        /// Returns all Messages currently in the log.
        /// </summary>
        /// <returns>The error log messages.</returns>
        private ObservableCollection<LogEntry> GetMessageCollection()
        {
            var count = 1;
            var log = new ObservableCollection<LogEntry>();

            lock (syncLock)
            {
                foreach (var entry in m_log)
                {
                    if (entry.Priority == LogPriority.Message)
                    {
                        // Filtered copies are numbered 1, 2, 3 within this priority, so an Id here
                        // differs from the same entry's Id in the full log.
                        log.Add(new LogEntry(count++, entry.Priority, entry.Description));
                    }
                }
            }
            return log;
        }

        /// <summary>
        /// Returns all Messages currently in the log.
        /// </summary>
        /// <returns>The error log messages.</returns>
        private List<LogEntry> GetMessages()
        {
            var log = new List<LogEntry>();

            // Keeps insertion order, so the last element is the most recently added message;
            // GetLastMessage depends on this.
            lock (syncLock)
            {
                foreach (var entry in m_log)
                {
                    if (entry.Priority == LogPriority.Message)
                        log.Add(entry);
                }
            }

            return log;
        }

        /// <summary>
        /// Returns all warnings currently in the log.
        /// </summary>
        /// <returns>The warning messages in the error log.</returns>
        private ObservableCollection<LogEntry> GetWarningCollection()
        {
            // Warnings are renumbered 1, 2, 3 among themselves, as in the other filtered
            // collections.
            var count = 1;
            var log = new ObservableCollection<LogEntry>();

            lock (syncLock)
            {
                foreach (var entry in m_log)
                {
                    if (entry.Priority == LogPriority.Warning)
                    {
                        log.Add(new LogEntry(count++, entry.Priority, entry.Description));
                    }
                }
            }

            return log;
        }

        /// <summary>
        /// Returns all warnings currently in the log.
        /// </summary>
        /// <returns>The warning messages in the error log.</returns>
        private List<LogEntry> GetWarnings()
        {
            var log = new List<LogEntry>();

            // Keeps insertion order, so the last element is the most recently added warning.
            lock (syncLock)
            {
                foreach (var entry in m_log)
                {
                    if (entry.Priority == LogPriority.Warning)
                        log.Add(entry);
                }
            }

            return log;
        }

        /// <summary>
        /// Returns all errors currently in the log.
        /// </summary>
        /// <returns>The error log.</returns>
        private ObservableCollection<LogEntry> GetErrorCollection()
        {
            // Errors are renumbered 1, 2, 3 among themselves, as in the other filtered
            // collections.
            var count = 1;
            var log = new ObservableCollection<LogEntry>();

            lock (syncLock)
            {
                foreach (var entry in m_log)
                {
                    if (entry.Priority == LogPriority.Error)
                    {
                        log.Add(new LogEntry(count++, entry.Priority, entry.Description));
                    }
                }
            }

            return log;
        }

        /// <summary>
        /// Returns all errors currently in the log.
        /// </summary>
        /// <returns>The error log.</returns>
        private List<LogEntry> GetErrors()
        {
            var log = new List<LogEntry>();

            // Keeps insertion order, so the last element is the most recently added error.
            lock (syncLock)
            {
                foreach (var entry in m_log)
                {
                    if (entry.Priority == LogPriority.Error)
                        log.Add(entry);
                }
            }

            return log;
        }

		/// <summary>
		/// Returns last entry in the error log.
		/// </summary>
		/// <returns></returns>
		private LogEntry GetLastEntry() { return (m_log.Count > 0) ? m_log[m_log.Count - 1] : new LogEntry(0, LogPriority.Invalid, ""); }

        /// <summary>
        /// Clears the error log but does not reset the error, warning and message counters.
        /// </summary>
        private void Clear()
        {
            // Only the entry numbering restarts at 1; the error, warning and message totals keep
            // counting across clears, so Errors can exceed the errors currently held.
            m_count = 0;
            // This runs outside syncLock, so a concurrent add can interleave with the reset of
            // m_count and the list.
            m_log.Clear();
        }
        #endregion
    }
}
