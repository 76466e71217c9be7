// Stands in for Android.Content.ComponentName: a package and a class within it.
using System;

namespace Android.Content
{
    public class ComponentName : Java.Lang.Object
    {
        public ComponentName(string pkg, string cls)
        {
            PackageName = pkg;
            ClassName = cls;
        }

        public ComponentName(Context pkg, Type cls) : this(pkg.PackageName, cls.FullName)
        {
        }

        public string PackageName { get; }

        public string ClassName { get; }
    }
}
