// Stand-in for the Umeng analytics service's C# entry points (Analytics, GA): a plain recorder that
// prints every call it receives with its data, one line each, e.g. "[Umeng] Event id=start label=lv1".
using System;
using System.Collections.Generic;
using System.Text;

namespace Umeng
{
    public static class Analytics
    {
        internal static void Print(string aLine)
        {
            Console.WriteLine("[Umeng] " + aLine);
        }

        internal static string Format(Dictionary<string, string> aAttributes)
        {
            if (aAttributes == null)
            {
                return "null";
            }
            StringBuilder sb = new StringBuilder("{");
            foreach (KeyValuePair<string, string> pair in aAttributes)
            {
                if (sb.Length > 1)
                {
                    sb.Append(", ");
                }
                sb.Append(pair.Key).Append('=').Append(pair.Value);
            }
            return sb.Append('}').ToString();
        }

        public static void Start()
        {
            Print("Start");
        }

        public static void SetLogEnabled(bool value)
        {
            Print("SetLogEnabled value=" + (value ? "true" : "false"));
        }

        public static void Event(string eventId)
        {
            Print("Event id=" + eventId);
        }

        public static void Event(string eventId, string label)
        {
            Print("Event id=" + eventId + " label=" + label);
        }

        public static void Event(string eventId, Dictionary<string, string> attributes)
        {
            Print("Event id=" + eventId + " attributes=" + Format(attributes));
        }

        public static void Event(string eventId, Dictionary<string, string> attributes, int value)
        {
            Print("Event id=" + eventId + " attributes=" + Format(attributes) + " value=" + value);
        }

        public static void onPause()
        {
            Print("onPause");
        }

        public static void onResume()
        {
            Print("onResume");
        }

        public static void onKillProcess()
        {
            Print("onKillProcess");
        }
    }

    /// <summary>
    /// Level tracking calls of the same stand-in.
    /// </summary>
    public static class GA
    {
        public static void StartLevel(string level)
        {
            Analytics.Print("StartLevel level=" + level);
        }

        public static void FinishLevel(string level)
        {
            Analytics.Print("FinishLevel level=" + level);
        }

        public static void FailLevel(string level)
        {
            Analytics.Print("FailLevel level=" + level);
        }
    }
}
