using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Lansano.Library.Component.ErrorLog
{
    /// <summary>
    /// IErrorLog
    /// </summary>
    public interface IErrorLog
    {
        /// <summary>
        /// It is possible that one or more messages have been set to the error log that have not
        /// been saved.  This indicates how many that have not been saved.
        /// </summary>
        int Count { get; }

        /// <summary>
        /// Returns the total number of errors between application startup and shutdown.
        /// </summary>
        int Errors { get; }

        /// <summary>
        /// Returns the total number of warnings between application startup and shutdown.
        /// </summary>
        int Warnings { get; }

        /// <summary>
        /// Returns the total number of messages between application startup and shutdown.
        /// Multiple messages per common transaction can be considerred excessive and avoided.
        /// </summary>
        int Messages { get; }

        /// <summary>
        /// When true the log is set up to notify observers to pick up the last message/warning/error that has
        /// been sent to it.   The default value is true.
        /// </summary>
        bool Notify { set; get; }

        /// <summary>
        /// Adds a message to the error log.
        /// </summary>
        /// <param name="text"></param>
        void Message(string text);

        /// <summary>
        /// Adds a message to the error log.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="notify"></param>
        void Message(string text, bool notify);

        /// <summary>
        /// Adds an error to the error log.
        /// </summary>
        /// <param name="text"></param>
        void Error(string text);

        /// <summary>
        /// Adds an error to the error log.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="notify"></param>
        void Error(string text, bool notify);

        /// <summary>
        /// Adds a warning to the error log.
        /// </summary>
        /// <param name="text"></param>
        void Warning(string text);

        /// <summary>
        /// Adds a warning to the error log.
        /// </summary>
        /// <param name="text"></param>
        /// <param name="notify"></param>
        void Warning(string text, bool notify);

        /// <summary>
        /// Returns the entire log.
        /// </summary>
        /// <returns></returns>
        List<LogEntry> GetLog();

        /// <summary>
        /// Returns all Messages currently in the log.
        /// </summary>
        /// <returns></returns>
        List<LogEntry> GetMessages();

        /// <summary>
        /// Returns all warnings currently in the log.
        /// </summary>
        /// <returns></returns>
        List<LogEntry> GetWarnings();

        /// <summary>
        /// Returns all errors currently in the log.
        /// </summary>
        /// <returns></returns>
        List<LogEntry> GetErrors();


        /// <summary>
        /// Used to return the last entry in the log.
        /// </summary>
        /// <returns></returns>
        LogEntry GetLastEntry();

        /// <summary>
        /// Returns the last message added to the error log.
        /// </summary>
        /// <returns></returns>
        LogEntry GetLastMessage();

        /// <summary>
        /// Returns the last warning added to the error log.
        /// </summary>
        /// <returns></returns>
        LogEntry GetLastWarning();

        /// <summary>
        /// Returns the last error added to the error log.
        /// </summary>
        /// <returns></returns>
        LogEntry GetLastError();

        /// <summary>
        /// Returns the entire log.
        /// </summary>
        /// <returns></returns>
        ObservableCollection<LogEntry> GetLogCollection();

        /// <summary>
        /// Returns all errors currently in the log.
        /// </summary>
        /// <returns></returns>
        ObservableCollection<LogEntry> GetErrorCollection();

        /// <summary>
        /// Returns all warnings currently in the log.
        /// </summary>
        /// <returns></returns>
        ObservableCollection<LogEntry> GetWarningCollection();

        /// <summary>
        /// Returns all Messages currently in the log.
        /// </summary>
        /// <returns></returns>
        ObservableCollection<LogEntry> GetMessageCollection();

        /// <summary>
        /// Clears the current log of entries but does not reset the total errors, warnings and messages
        /// since the application has started.
        /// </summary>
        void Clear();

    }
}
