// Stand-in for Unity's AndroidJavaClass / AndroidJavaObject: a Java class name maps to the C# class of the same full name.
using System;
using System.Reflection;

namespace UnityEngine
{
    public class AndroidJavaException : Exception
    {
        public AndroidJavaException(string message) : base(message) { }
    }

    /// <summary>Calls reach the C# class (found in the loaded assemblies) by reflection: methods by name and argument
    /// count, else a property or field of that name. AndroidJavaObject arguments are passed as the objects they wrap,
    /// and a result asked for as AndroidJavaObject is wrapped.</summary>
    public class AndroidJavaObject : IDisposable
    {
        const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic;
        internal readonly Type type;
        internal readonly object instance;

        public AndroidJavaObject(string className, params object[] args)
        {
            type = FindClass(className);
            instance = Activator.CreateInstance(type, Unwrap(args));
        }

        internal AndroidJavaObject(Type type, object instance)
        {
            this.type = type;
            this.instance = instance;
        }

        internal static Type FindClass(string className)
        {
            string name = className.Replace('/', '.').Replace('$', '+');
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type t = assembly.GetType(name);
                if (t != null) return t;
            }
            throw new AndroidJavaException("java.lang.ClassNotFoundException: " + className);
        }

        public T Call<T>(string methodName, params object[] args) { return Convert<T>(Invoke(methodName, BindingFlags.Instance, args)); }
        public void Call(string methodName, params object[] args) { Invoke(methodName, BindingFlags.Instance, args); }
        public T CallStatic<T>(string methodName, params object[] args) { return Convert<T>(Invoke(methodName, BindingFlags.Static, args)); }
        public void CallStatic(string methodName, params object[] args) { Invoke(methodName, BindingFlags.Static, args); }
        /// <summary>
        /// GetStatic also matches a parameterless static method or a static property of that name,
        /// where Unity reads only a static field.
        /// </summary>
        public T GetStatic<T>(string fieldName) { return Convert<T>(Invoke(fieldName, BindingFlags.Static, new object[0])); }

        /// <summary>
        /// Releases nothing, unlike Unity, where Dispose frees the reference to the Java object.
        /// </summary>
        public void Dispose() { }

        object Invoke(string name, BindingFlags kind, object[] args)
        {
            object target = kind == BindingFlags.Instance ? instance : null;
            object[] values = Unwrap(args);
            // The first method with this name and argument count is called, whatever the argument
            // types, where Unity picks the Java method by a signature built from the arguments'
            // types.
            foreach (MethodInfo m in type.GetMethods(Any | kind))
                if (m.Name == name && m.GetParameters().Length == values.Length)
                    return m.Invoke(target, values);
            PropertyInfo p = type.GetProperty(name, Any | kind);
            if (p != null && values.Length == 0) return p.GetValue(target);
            FieldInfo f = type.GetField(name, Any | kind);
            if (f != null && values.Length == 0) return f.GetValue(target);
            throw new AndroidJavaException("java.lang.NoSuchMethodError: no method '" + name + "' in " + type.FullName);
        }

        static object[] Unwrap(object[] args)
        {
            args = args ?? new object[0];
            var values = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                var ajo = args[i] as AndroidJavaObject;
                values[i] = ajo != null ? ajo.instance : args[i];
            }
            return values;
        }

        static T Convert<T>(object result)
        {
            if (result == null) return default(T);
            if (typeof(T) == typeof(AndroidJavaObject) && !(result is AndroidJavaObject))
                return (T)(object)new AndroidJavaObject(result.GetType(), result);
            return (T)result;
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(FindClass(className), null) { }
    }
}
