/*
 * Debug and Info both write through Debug.Log and Error writes through Debug.LogError. The only
 * work added is an optional stack trace appended after a newline.
 */
namespace OBRANOR.Util
{
    /// <summary>The game's log: writes through Unity's Debug, with the call stack when asked.</summary>
    public static class LoggerHelper
    {
        public static void Debug(string msg, bool withStack = false)
        {
            UnityEngine.Debug.Log(WithStack(msg, withStack));
        }

        public static void Info(string msg, bool withStack = false)
        {
            UnityEngine.Debug.Log(WithStack(msg, withStack));
        }

        public static void Error(string msg, bool withStack = false)
        {
            UnityEngine.Debug.LogError(WithStack(msg, withStack));
        }

        private static string WithStack(string msg, bool withStack)
        {
            // Skipping two frames drops WithStack and the Debug, Info or Error method that called
            // it, so the trace starts at the caller of the log method.
            return withStack ? msg + "\n" + new System.Diagnostics.StackTrace(2, true) : msg;
        }
    }
}
