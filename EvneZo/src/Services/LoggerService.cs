/*
 * Writes exceptions and messages to an NLog logger and does nothing when the logger passed in is
 * null. LogException logs the exception at error level and its stack trace at info level, then
 * each nested inner exception at error level, outermost first.
 */
using NLog;
using EvneZo.Interfaces;
using System;

namespace EvneZo.Services
{
    public sealed class LoggerService : ILoggerService
    {
        private readonly Logger logger;

        public LoggerService(Logger logger)
        {
            this.logger = logger;
        }

        public void LogException(Exception ex)
        {
            if (logger != null)
            {
                logger.Error(ex);
                logger.Info(ex.StackTrace);

                var temp = ex.InnerException;
                while (temp != null)
                {
                    logger.Error(temp);
                    temp = temp.InnerException;
                }
            }
        }

        public void LogInfo(string message)
        {
            if (logger != null)
            {
                logger.Info(message);
            }
        }
    }
}
