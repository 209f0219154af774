// Stand-in for Unity's Application and its Android bridge: addresses and intents are printed,
// not opened, and kept for the host to read.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Application
    {
        public static string identifier;       // a setting of the host
        public static string openedURL;        // the last address opened

        public static void OpenURL(string url)
        {
            openedURL = url;
            Console.WriteLine("open " + url);
        }
    }

    // a Java object that records the calls made on it
    public class AndroidJavaObject
    {
        private static AndroidJavaObject currentActivity = new AndroidJavaObject("android.app.Activity");
        public readonly string className;
        public readonly List<KeyValuePair<string, object[]>> calls = new List<KeyValuePair<string, object[]>>();

        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
        }

        public void Call(string methodName, params object[] args)
        {
            calls.Add(new KeyValuePair<string, object[]>(methodName, args));
            if (methodName == "startActivity")
                Console.WriteLine("startActivity " + args[0]);
        }

        // a builder's call gives the object itself back
        public T Call<T>(string methodName, params object[] args)
        {
            Call(methodName, args);
            return this is T ? (T)(object)this : default(T);
        }

        // the current activity, or an Intent constant such as ACTION_SEND
        public T GetStatic<T>(string fieldName)
        {
            if (fieldName == "currentActivity")
                return (T)(object)currentActivity;
            int i = fieldName.IndexOf('_');
            return (T)(object)("android.intent." + fieldName.Substring(0, i).ToLower() + "." + fieldName.Substring(i + 1));
        }

        public override string ToString()
        {
            return className + string.Concat(calls.Select(c => "\n  " + c.Key + "(" + string.Join(", ", c.Value) + ")"));
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }
    }
}
