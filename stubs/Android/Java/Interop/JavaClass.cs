// Part of the stand-in for the Java VM: a Java class whose code is written here in C#, for the Java side of the
// Android API and of vendor SDKs. Methods are keyed "name.signature"; constructors are named "<init>".
using System;
using System.Collections.Generic;

namespace Java.Interop
{
    internal sealed class JavaClass
    {
        public JavaClass(string name, string superName = "java/lang/Object")
        {
            Name = name;
            SuperName = name == "java/lang/Object" ? null : superName;
        }

        public string Name { get; }

        public string SuperName { get; }

        public Dictionary<string, Func<JavaVmObject, object[], object>> Methods { get; } =
            new Dictionary<string, Func<JavaVmObject, object[], object>>();

        public Dictionary<string, object> StaticFields { get; } = new Dictionary<string, object>();
    }
}
