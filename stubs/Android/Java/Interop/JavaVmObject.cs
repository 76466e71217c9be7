// Part of the stand-in for the Java VM behind Xamarin.Android: one object of the in-process Java heap.
using System.Collections.Generic;

namespace Java.Interop
{
    internal sealed class JavaVmObject
    {
        public JavaVmObject(string className, object value = null)
        {
            ClassName = className;
            Value = value;
        }

        /// <summary>The JNI name of the object's Java class, e.g. java/lang/String.</summary>
        public string ClassName { get; }

        /// <summary>What the object holds: a string, an array, or the class name of a class object.</summary>
        public object Value { get; set; }

        /// <summary>The managed object bound to this Java object, if any.</summary>
        public Android.Runtime.IJavaObject Peer { get; set; }

        /// <summary>The Java fields, keyed "name.signature".</summary>
        public Dictionary<string, object> Fields { get; } = new Dictionary<string, object>();

        /// <summary>The object's class and its superclasses and interfaces, most derived first.</summary>
        public List<string> Chain { get; } = new List<string>();
    }
}
