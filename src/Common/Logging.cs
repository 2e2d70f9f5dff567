using System;

namespace Ellalin.Metrology.Common.Logging
{
    /// <summary>
    /// A logger for one type.
    /// </summary>
    public interface ILog
    {
    }

    public static class LogManager
    {
        public static ILog GetLogger(Type type)
        {
            return new Logger();
        }

        private sealed class Logger : ILog
        {
        }
    }
}
