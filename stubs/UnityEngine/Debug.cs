// Stand-in for the Unity engine (UnityEngine.Debug): writes to the console.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        /// <summary>Debug.logger.logEnabled switches the log off and on.</summary>
        public static readonly Logger logger = new Logger();

        public static void Log(object message)
        {
            // A null message prints an empty line here, where Unity logs the text Null.
            if (logger.logEnabled)
                Console.WriteLine(message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Log(string.Format(format, args));
        }

        public static void LogWarning(object message)
        {
            if (logger.logEnabled)
                Console.WriteLine("Warning: " + message);
        }

        public static void LogError(object message)
        {
            if (logger.logEnabled)
                Console.Error.WriteLine("Error: " + message);
        }

        public static void LogErrorFormat(string format, params object[] args)
        {
            LogError(string.Format(format, args));
        }

        public static void LogException(Exception exception)
        {
            if (logger.logEnabled)
                Console.Error.WriteLine("Exception: " + exception);
        }
    }

    public class Logger
    {
        public bool logEnabled = true;
    }
}
