// Stand-in for UnityEngine's Debug: log messages to standard output, one line each ("[Error] " and
// "[Exception] " mark the other kinds).
using System;

namespace UnityEngine
{
    public static class Debug
    {
        private static readonly object s_lock = new object();

        public static void Log(object message) => Write(string.Empty, message);

        public static void LogError(object message) => Write("[Error] ", message);

        // Used for exceptions thrown by scripts: the type, the message and where it was thrown.
        internal static void LogExceptionStandIn(Exception e)
        {
            string where = string.Empty;
            if (e.StackTrace != null)
            {
                string first = e.StackTrace.Split('\n')[0].Trim();
                where = " (" + first + ")";
            }
            Write("[Exception] ", e.GetType().Name + ": " + e.Message + where);
        }

        private static void Write(string prefix, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            text = text.Replace("\r\n", " | ").Replace("\n", " | ").Replace('\r', ' ');
            lock (s_lock)
            {
                Console.WriteLine(prefix + text);
            }
        }
    }
}
