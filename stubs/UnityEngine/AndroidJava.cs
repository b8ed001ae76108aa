// Stand-in for the Unity engine's bridge to Java: calls by name on the Java side's objects, here the
// C# stand-ins in stubs/Android/ under the Java class names below, and proxies that it calls back.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly object javaObject;

        internal AndroidJavaObject(object javaObject)
        {
            this.javaObject = javaObject;
        }

        public void Call(string methodName, params object[] args)
        {
            Invoke(javaObject.GetType(), javaObject, methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Invoke(javaObject.GetType(), javaObject, methodName, args));
        }

        /// <summary>
        /// Does nothing here, whereas in Unity Dispose releases the Java reference.
        /// </summary>
        public void Dispose()
        {
        }

        internal static object Invoke(Type type, object target, string methodName, object[] args)
        {
            // Methods are matched by name, argument count and whether they are static, not by
            // argument types as Java calls are.
            MethodInfo method = type.GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == args.Length && m.IsStatic == (target == null));
            if (method == null)
            {
                throw new MissingMethodException(type.Name, methodName);
            }
            return method.Invoke(target, args.Select(a => a is AndroidJavaObject o ? o.javaObject : a).ToArray());
        }

        internal static T Wrap<T>(object result)
        {
            if (typeof(T) == typeof(AndroidJavaObject))
            {
                return (T)(object)(result == null ? null : new AndroidJavaObject(result));
            }
            return (T)result;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        /// <summary>
        /// The Java classes on this device.
        /// </summary>
        static readonly Dictionary<string, Type> classes = new Dictionary<string, Type>
        {
            { "com.unity3d.player.UnityPlayer", typeof(com.brirevio.stubs.UnityPlayer) },
            { "com.brirevio.sdk.BrirevioSDK", typeof(com.brirevio.stubs.BrirevioSDK) },
            { "com.brirevio.sdk.plugin.BrirevioAds", typeof(com.brirevio.stubs.BrirevioAds) },
            { "com.brirevio.ad.ADManager", typeof(com.brirevio.stubs.ADManager) }
        };

        readonly Type type;

        public AndroidJavaClass(string className) : base(null)
        {
            if (!classes.TryGetValue(className, out type))
            {
                // Unity throws AndroidJavaException for an unknown class, but this stub throws
                // TypeLoadException.
                throw new TypeLoadException("java.lang.ClassNotFoundException: " + className);
            }
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            return Wrap<T>(Invoke(type, null, methodName, args));
        }

        public T GetStatic<T>(string fieldName)
        {
            return Wrap<T>(type.GetField(fieldName).GetValue(null));
        }
    }

    public class AndroidJavaProxy
    {
        public readonly string javaInterface;

        public AndroidJavaProxy(string javaInterface)
        {
            this.javaInterface = javaInterface;
        }

        /// <summary>
        /// The Java side calls a method of the interface by name; its objects reach C# wrapped.
        /// </summary>
        public void Invoke(string methodName, params object[] args)
        {
            MethodInfo method = GetType().GetMethods().First(m => m.Name == methodName && m.GetParameters().Length == args.Length);
            ParameterInfo[] parameters = method.GetParameters();
            method.Invoke(this, args.Select((a, i) => parameters[i].ParameterType == typeof(AndroidJavaObject) ? new AndroidJavaObject(a) : a).ToArray());
        }
    }
}
