// Stand-in for Unity's Java player class com.unity3d.player.UnityPlayer and its current activity:
// the activity runs UI-thread work at once.
using System;
using UnityEngine;

namespace JavaStandIns
{
    public sealed class UnityPlayerStandIn : JavaClassStandIn
    {
        public const string ClassName = "com.unity3d.player.UnityPlayer";

        private readonly PlayerActivityStandIn m_activity = new PlayerActivityStandIn();

        public override object GetStatic(string field)
        {
            if (field == "currentActivity")
            {
                return m_activity;
            }
            return base.GetStatic(field);
        }
    }

    public sealed class PlayerActivityStandIn : JavaObjectStandIn
    {
        public override object Call(string method, object[] args)
        {
            switch (method)
            {
                case "runOnUiThread":
                    // Everything runs on the one main thread here, so the work runs now.
                    RunNow(JavaArgs.Get<object>(args, 0, method));
                    return null;
                default:
                    return base.Call(method, args);
            }
        }

        private static void RunNow(object runnable)
        {
            AndroidJavaRunnable r = runnable as AndroidJavaRunnable;
            if (r != null)
            {
                r();
                return;
            }
            throw new ArgumentException("runOnUiThread needs a Runnable, got " + (runnable == null ? "null" : runnable.GetType().Name));
        }
    }

    /// <summary>
    /// Argument checks the way a Java method signature would reject a wrong call.
    /// </summary>
    internal static class JavaArgs
    {
        public static T Get<T>(object[] args, int index, string method)
        {
            if (args == null || index >= args.Length)
            {
                throw new ArgumentException(method + ": argument " + index + " is missing");
            }
            object value = args[index];
            if (value == null)
            {
                return default(T);
            }
            if (!(value is T))
            {
                throw new ArgumentException(method + ": argument " + index + " is a " + value.GetType().Name
                    + ", not a " + typeof(T).Name);
            }
            return (T)value;
        }
    }
}
