/*
 * Declares logging of exceptions and of plain information messages.
 */
using System;

namespace EvneZo.Interfaces
{
    public interface ILoggerService
    {
        void LogException(Exception ex);
        void LogInfo(string message);
    }
}
