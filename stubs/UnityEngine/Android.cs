// Stand-in for the Unity engine: AndroidJavaObject / AndroidJavaClass (each call is printed; results are defaults).
using System;
using System.Linq;

namespace UnityEngine
{
    public class AndroidJavaObject : IDisposable
    {
        internal readonly string className;

        internal AndroidJavaObject(string className, bool quiet)
        {
            this.className = className;
        }

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            Print("new " + className, args);
        }

        public void Call(string methodName, params object[] args)
        {
            Print(className + "." + methodName, args);
        }

        public T Call<T>(string methodName, params object[] args)
        {
            Print(className + "." + methodName, args);
            // Unity calls the Java method and returns its result. This stub only prints the call
            // and returns default(T), or an unprinted AndroidJavaObject named after the call when
            // T is AndroidJavaObject.
            return Result<T>(className + "." + methodName + "()");
        }

        public void CallStatic(string methodName, params object[] args)
        {
            Print(className + "." + methodName, args);
        }

        public T CallStatic<T>(string methodName, params object[] args)
        {
            Print(className + "." + methodName, args);
            return Result<T>(className + "." + methodName + "()");
        }

        public T GetStatic<T>(string fieldName)
        {
            Print(className + "." + fieldName, null);
            return Result<T>(className + "." + fieldName);
        }

        /// <summary>
        /// Does nothing here, whereas Unity's Dispose releases the Java reference.
        /// </summary>
        public void Dispose() { }

        public override string ToString() { return className; }

        // A Java object result is a stand-in object (so further calls are printed too); anything else is default.
        static T Result<T>(string what)
        {
            if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(what, true);
            return default(T);
        }

        static void Print(string what, object[] args)
        {
            string list = args == null ? "" : "(" + string.Join(", ", args.Select(a => a == null ? "null" : a.ToString())) + ")";
            Console.Out.WriteLine("Android: " + what + list);
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, true) { }
    }
}
