// Stand-in for Unity's Android bridge (AndroidJavaClass, AndroidJavaObject, AndroidJavaProxy).
// The device and its apps are not here: every call is written to the log, objects come back as
// stand-ins named after what returned them, and strings as that name.
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        readonly string javaName;

        public AndroidJavaObject(string className, params object[] args) : this(className, true)
        {
            Debug.Log("Android: new " + className + "(" + Args(args) + ")");
        }
        internal AndroidJavaObject(string javaName, bool quiet) { this.javaName = javaName; }

        public override string ToString() => javaName;

        static string Args(object[] args) => string.Join(", ", args.Select(a => a is string s ? "\"" + s + "\"" : a?.ToString() ?? "null"));

        T Answer<T>(string member, object[] args)
        {
            Debug.Log("Android: " + javaName + "." + member + "(" + Args(args) + ")");
            if (typeof(T) == typeof(string)) return (T)(object)(javaName + "." + member);
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(javaName + "." + member, true);
            return default;
        }

        public void Call(string methodName, params object[] args) => Answer<object>(methodName, args);
        public T Call<T>(string methodName, params object[] args) => Answer<T>(methodName, args);
        public T CallStatic<T>(string methodName, params object[] args) => Answer<T>(methodName, args);
        public T GetStatic<T>(string fieldName) => Answer<T>(fieldName, new object[0]);
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
    }

    public class AndroidJavaProxy
    {
        readonly string javaInterface;
        public AndroidJavaProxy(string javaInterface) { this.javaInterface = javaInterface; }
        public override string ToString() => javaInterface;
    }
}
