namespace Welvevio.DataRecall.BusinessLayer.Logging
{
    /// <summary>
    /// The kind of a log entry.
    /// </summary>
    public enum EntryType
    {
        Info,
        Warning
    }

    /// <summary>
    /// Something that records log entries.
    /// </summary>
    public interface ILog
    {
        /// <summary>
        /// Add a message into a log.
        /// </summary>
        /// <param name="message">The message to add.</param>
        /// <param name="type">the type of message.</param>
        void Log(string message, EntryType type);
    }
}
