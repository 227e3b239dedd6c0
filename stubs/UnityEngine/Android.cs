// Stand-in for the phone's Java bridge (AndroidJavaClass, AndroidJavaObject). There is no phone
// here: each object keeps the calls made on it, and startActivity prints the intent it is given.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;
        readonly List<string> calls = new List<string>();

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        /// <summary>Kept; an object asked for answers itself, as the intent's builder methods do.</summary>
        public T Call<T>(string methodName, params object[] args)
        {
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
            return this is T ? (T)(object)this : default(T);
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "startActivity")
                Console.WriteLine(className + " started " + args[0]);
            calls.Add(methodName + "(" + string.Join(", ", args) + ")");
        }

        public override string ToString()
        {
            return className + (calls.Count > 0 ? " " + string.Join(" ", calls) : "");
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        /// <summary>A string field answers its qualified name; an object field, an object of that name.</summary>
        public T GetStatic<T>(string fieldName)
        {
            string qualified = className + "." + fieldName;
            return typeof(T) == typeof(string) ? (T)(object)qualified : (T)(object)new AndroidJavaObject(qualified);
        }

        /// <summary>A static factory answers a new object that keeps the call, such as Uri.parse(text).</summary>
        public T CallStatic<T>(string methodName, params object[] args)
        {
            return (T)(object)new AndroidJavaObject(className + "." + methodName + "(" + string.Join(", ", args) + ")");
        }
    }
}
