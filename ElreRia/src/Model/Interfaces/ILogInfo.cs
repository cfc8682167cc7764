/*
 * Read-only log entry: number, level, source and message as strings, plus its local time.
 */
using System;

namespace ElreRia.Model.Interfaces
{
    public interface ILogInfo
    {
        string Number { get; }
        DateTime LocalDateTime { get; }
        string LogLevel { get; }
        string InfoSource { get; }
        string Message { get; }
    }
}
