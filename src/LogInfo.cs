/*
 * Holds one log entry in readonly fields that only the constructor sets. The four other overloads
 * chain to the first one, filling in an empty message, error code 0 or level CMD where they take
 * none. The sender is stored as its ToString text, or as null when sender is null. The Exception
 * overload stores ex.ToString() with ErrorCode.EXCEPTION and level ERROR, and throws
 * NullReferenceException when ex is null.
 */
using System;

namespace ElvaVia
{
    /// <summary>
    /// 로그 정보. One entry of the Log queue: who sent it, which call, its message, the error code
    /// (negative means error) and its level.
    /// </summary>
    public class LogInfo
    {
        public readonly string sender;
        public readonly string function;
        public readonly string message;
        public readonly int errorCode;
        public readonly LogLevel logLevel;

        public LogInfo(object sender, string function, string message, int errorCode = 0, LogLevel logLevel = LogLevel.CMD)
        {
            this.sender = sender?.ToString();
            this.function = function;
            this.message = message;
            this.errorCode = errorCode;
            this.logLevel = logLevel;
        }

        public LogInfo(object sender, string function, string message, LogLevel logLevel)
            : this(sender, function, message, 0, logLevel)
        {
        }

        public LogInfo(object sender, string function, int errorCode, LogLevel logLevel)
            : this(sender, function, string.Empty, errorCode, logLevel)
        {
        }

        public LogInfo(object sender, string function, LogLevel logLevel)
            : this(sender, function, string.Empty, 0, logLevel)
        {
        }

        public LogInfo(object sender, string function, Exception ex)
            : this(sender, function, ex.ToString(), (int)ErrorCode.EXCEPTION, LogLevel.ERROR)
        {
        }
    }
}
