/*
 * Hands out loggers that write through log4net, keeping one per type in a concurrent dictionary so
 * repeated or simultaneous requests for a type get the same instance. Each logger checks its own
 * IsLoggingEnabled switch before every write. It also appends an optional status code to the
 * message text.
 */
using System;
using System.Collections.Concurrent;

namespace Zebra.NGE.API
{
    /// <summary>
    /// Hands out the layer's loggers, written through log4net. One logger is kept per type, so
    /// every class that asks for typeof(NGEApi) shares it, and its IsLoggingEnabled switch.
    /// </summary>
    public static class LogManager
    {
        private static readonly ConcurrentDictionary<Type, ILogger> loggers = new ConcurrentDictionary<Type, ILogger>();

        public static ILogger GetLogger(Type type)
        {
            // Under a race the factory may run more than once, but only one logger is stored and
            // every caller gets that one.
            return loggers.GetOrAdd(type, t => new Log4NetLogger(log4net.LogManager.GetLogger(t)));
        }

        private class Log4NetLogger : ILogger
        {
            private readonly log4net.ILog log;

            public Log4NetLogger(log4net.ILog log)
            {
                this.log = log;
                // Loggers start enabled, and turning the switch off on the shared instance
                // silences every class that asked for that type.
                IsLoggingEnabled = true;
            }

            public bool IsLoggingEnabled { get; set; }

            public void Debug(object message, object statusCode = null, Exception ex = null)
            {
                if (IsLoggingEnabled) log.Debug(Text(message, statusCode), ex);
            }

            public void Info(object message, object statusCode = null, Exception ex = null)
            {
                if (IsLoggingEnabled) log.Info(Text(message, statusCode), ex);
            }

            public void Warn(object message, object statusCode = null, Exception ex = null)
            {
                if (IsLoggingEnabled) log.Warn(Text(message, statusCode), ex);
            }

            public void Error(object message, object statusCode = null, Exception ex = null)
            {
                if (IsLoggingEnabled) log.Error(Text(message, statusCode), ex);
            }

            public void Fatal(object message, object statusCode = null, Exception ex = null)
            {
                if (IsLoggingEnabled) log.Fatal(Text(message, statusCode), ex);
            }

            private static string Text(object message, object statusCode)
            {
                // A message of "Open failed" with status 5 gives "Open failed 5"; with no status a
                // null message becomes an empty string.
                return statusCode == null ? Convert.ToString(message) : message + " " + statusCode;
            }
        }
    }
}
