// Stand-in for UnityEngine's Android bridge (AndroidJavaClass, AndroidJavaObject): a device
// stand-in. An intent keeps its action, type and extras, and startActivity prints them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AndroidJavaObject
    {
        protected readonly string className;
        readonly Dictionary<string, string> extras = new Dictionary<string, string>();
        string action;
        string type;

        public AndroidJavaObject(string className)
        {
            this.className = className;
        }

        public ReturnType Call<ReturnType>(string methodName, params object[] args)
        {
            switch (methodName)
            {
                case "setAction":
                    action = (string)args[0];
                    break;
                case "setType":
                    type = (string)args[0];
                    break;
                case "putExtra":
                    extras[(string)args[0]] = (string)args[1];
                    break;
            }
            return (ReturnType)(object)this;
        }

        public void Call(string methodName, params object[] args)
        {
            if (methodName == "startActivity")
            {
                AndroidJavaObject intent = (AndroidJavaObject)args[0];
                Console.WriteLine("[intent] " + intent.action + " " + intent.type);
                foreach (KeyValuePair<string, string> extra in intent.extras)
                {
                    Console.WriteLine("[extra " + extra.Key + "] " + extra.Value);
                }
            }
        }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className)
        {
        }

        /// <summary>A constant's name stands for its value; an object field gives the current activity.</summary>
        public FieldType GetStatic<FieldType>(string fieldName)
        {
            if (typeof(FieldType) == typeof(string))
            {
                return (FieldType)(object)(className + "." + fieldName);
            }
            return (FieldType)(object)new AndroidJavaObject(className + "." + fieldName);
        }
    }
}
