namespace Lansano.Library.Component.ErrorLog
{
    /// <summary>
    /// When an event is detected a priority is assigned to it.  The highest priority is Error and
    /// the lowest Message. Invalid is used to determine of a command is being assigned a priority.
    /// </summary>
    public enum LogPriority
    {
        /// <summary>
        /// When an event is detected a priority is assigned to it.  The highest is Error.
        /// </summary>
        Error,

        /// <summary>
        /// When an event is detected a priority is assigned to it.  The next highest is Warning.
        /// </summary>
        Warning,

        /// <summary>
        /// When an event is detected a priority is assigned to it.  The lowest is Message.
        /// </summary>
        Message,

        /// <summary>
        /// When an event is detected a priority is assigned to it except when it has'nt been determined yet.
        /// This is the Invalid placeholder.
        /// </summary>
        Invalid

    }
}
