using System;
using Microsoft.Extensions.Logging;

namespace PELDEBEX.Utils.Common
{
    /// <summary>
    /// Hands out loggers from one factory that writes to the console.
    /// </summary>
    internal static class AppLogger
    {
        private static readonly ILoggerFactory _factory = LoggerFactory.Create(builder => builder.AddConsole());

        public static ILogger CreateLogger(Type type)
        {
            return _factory.CreateLogger(type);
        }
    }
}
