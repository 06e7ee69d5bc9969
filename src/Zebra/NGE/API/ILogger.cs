using System;

namespace Zebra.NGE.API
{
    /// <summary>
    /// A port emulator can use this to enable/disable logging or logging debug messages.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// A port emulator can get the status of whether the port emulator has enabled logging.
        /// It can also enable/disable logging.
        /// </summary>
        bool IsLoggingEnabled { get; set; }

        /// <summary>
        /// The NGE APIs can log debug information.
        /// The port emulator can decide how it logs the debug messages.
        /// </summary>
        /// <param name="message">Debug message.</param>
        /// <param name="statusCode">If the message is an error, put the status code here.</param>
        /// <param name="ex">If the message is an error, put the exception here.</param>
        void Debug(
            object message,
            object statusCode = null,
            Exception ex = null);

        /// <summary>
        /// The NGE APIs can log information messages.
        /// The port emulator can decide how it logs information messages.
        /// </summary>
        /// <param name="message">Information message.</param>
        /// <param name="statusCode">If the message is an error, put the status code here.</param>
        /// <param name="ex">If the message is an error, put the exception here.</param>
        void Info(
            object message,
            object statusCode = null,
            Exception ex = null);

        /// <summary>
        /// The NGE APIs can log warning messages.
        /// The port emulator can decide how it logs warning messages.
        /// </summary>
        /// <param name="message">Warning message.</param>
        /// <param name="statusCode">If the message is an error, put the status code here.</param>
        /// <param name="ex">If the message is an error, put the exception here.</param>
        void Warn(
            object message,
            object statusCode = null,
            Exception ex = null);

        /// <summary>
        /// The NGE APIs can log error messages.
        /// The port emulator can decide how it logs error messages.
        /// </summary>
        /// <param name="message">Error message.</param>
        /// <param name="statusCode">If the message is an error, put the status code here.</param>
        /// <param name="ex">If the message is an error, put the exception here.</param>
        void Error(
            object message,
            object statusCode = null,
            Exception ex = null);

        /// <summary>
        /// The NGE APIs can log fatal messages.
        /// The port emulator can decide how it logs fatal messages.
        /// </summary>
        /// <param name="message">Fatal message.</param>
        /// <param name="statusCode">If the message is an error, put the status code here.</param>
        /// <param name="ex">If the message is an error, put the exception here.</param>
        void Fatal(
            object message,
            object statusCode = null,
            Exception ex = null);
    }
}
