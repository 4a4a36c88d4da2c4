// Stand-in for UnityEngine's Android Java bridge (AndroidJavaClass, AndroidJavaObject,
// AndroidJavaProxy, AndroidJavaRunnable, AndroidJavaException). There is no Java here: a class name
// reaches a Java-side stand-in registered in AndroidJavaRegistry, and Java-side stand-ins call C#
// proxies back by method name. Everything runs on the calling (main) thread.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public delegate void AndroidJavaRunnable();

    public sealed class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message)
        {
        }
    }

    // Stand-in extra: the statics of one Java class.
    public abstract class JavaClassStandIn
    {
        public virtual object CallStatic(string method, object[] args)
        {
            throw new AndroidJavaException("java.lang.NoSuchMethodError: no static method " + method + " in " + GetType().Name);
        }

        public virtual object GetStatic(string field)
        {
            throw new AndroidJavaException("java.lang.NoSuchFieldError: no static field " + field + " in " + GetType().Name);
        }

        public virtual void SetStatic(string field, object value)
        {
            throw new AndroidJavaException("java.lang.NoSuchFieldError: no static field " + field + " in " + GetType().Name);
        }
    }

    // Stand-in extra: one Java object.
    public abstract class JavaObjectStandIn
    {
        public virtual object Call(string method, object[] args)
        {
            throw new AndroidJavaException("java.lang.NoSuchMethodError: no method " + method + " in " + GetType().Name);
        }
    }

    // Stand-in extra: Java-side stand-ins by class name.
    public static class AndroidJavaRegistry
    {
        private static readonly Dictionary<string, JavaClassStandIn> s_classes = new Dictionary<string, JavaClassStandIn>();

        public static void Register(string className, JavaClassStandIn standIn)
        {
            s_classes[className] = standIn;
        }

        internal static JavaClassStandIn Lookup(string className)
        {
            JavaClassStandIn standIn;
            if (className == null || !s_classes.TryGetValue(className, out standIn))
            {
                throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
            }
            return standIn;
        }

        // A Java value as the C# type asked for: objects are wrapped in AndroidJavaObject.
        internal static T Convert<T>(object value)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                if (value is JavaObjectStandIn target)
                {
                    return (T)(object)new AndroidJavaObject(target);
                }
                return (T)(value as AndroidJavaObject as object);
            }
            if (value == null)
            {
                return default(T);
            }
            if (value is T typed)
            {
                return typed;
            }
            return (T)System.Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
        }
    }

    public class AndroidJavaObject
    {
        // Stand-in extra: wraps a Java-side stand-in object.
        public AndroidJavaObject(JavaObjectStandIn target)
        {
            Target = target ?? throw new ArgumentNullException(nameof(target));
        }

        public JavaObjectStandIn Target { get; }

        public void Call(string methodName, params object[] args)
        {
            Target.Call(methodName, args ?? new object[0]);
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            return AndroidJavaRegistry.Convert<ReturnType>(Target.Call(methodName, args ?? new object[0]));
        }
    }

    public class AndroidJavaClass
    {
        private readonly JavaClassStandIn _class;

        // Throws AndroidJavaException when no stand-in has that name (a class missing on the device).
        public AndroidJavaClass(string className)
        {
            _class = AndroidJavaRegistry.Lookup(className);
        }

        public void CallStatic(string methodName, params object[] args)
        {
            _class.CallStatic(methodName, args ?? new object[0]);
        }

        public ReturnType CallStatic<ReturnType>(string methodName, params object[] args)
        {
            return AndroidJavaRegistry.Convert<ReturnType>(_class.CallStatic(methodName, args ?? new object[0]));
        }

        public FieldType GetStatic<FieldType>(string fieldName)
        {
            return AndroidJavaRegistry.Convert<FieldType>(_class.GetStatic(fieldName));
        }

        public void SetStatic<FieldType>(string fieldName, FieldType val)
        {
            _class.SetStatic(fieldName, val);
        }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = javaInterface;
        }

        // A call coming from Java: runs the C# method of that name (and argument count) on the proxy.
        public virtual object Invoke(string methodName, object[] args)
        {
            object[] actual = args ?? new object[0];
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            foreach (MethodInfo m in GetType().GetMethods(flags))
            {
                if (m.Name != methodName || m.GetParameters().Length != actual.Length || m.IsGenericMethodDefinition)
                {
                    continue;
                }
                try
                {
                    return m.Invoke(this, actual);
                }
                catch (TargetInvocationException e) when (e.InnerException != null)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    throw;
                }
            }
            throw new AndroidJavaException("No such proxy method: " + GetType().Name + "." + methodName + " with " + actual.Length + " arguments (" + javaInterface + ")");
        }
    }
}
