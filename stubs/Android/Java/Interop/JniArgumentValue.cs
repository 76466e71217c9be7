// Stands in for Java.Interop.JniArgumentValue: one argument of a Java call, a union of the JNI value kinds.
using System;
using System.Runtime.InteropServices;

namespace Java.Interop
{
    [StructLayout(LayoutKind.Explicit)]
    public struct JniArgumentValue
    {
        [FieldOffset(0)] private bool z;
        [FieldOffset(0)] private int i;
        [FieldOffset(0)] private long j;
        [FieldOffset(0)] private float f;
        [FieldOffset(0)] private double d;
        [FieldOffset(0)] private IntPtr l;

        public JniArgumentValue(bool value) : this() { z = value; }
        public JniArgumentValue(int value) : this() { i = value; }
        public JniArgumentValue(long value) : this() { j = value; }
        public JniArgumentValue(float value) : this() { f = value; }
        public JniArgumentValue(double value) : this() { d = value; }
        public JniArgumentValue(IntPtr value) : this() { l = value; }
        public JniArgumentValue(JniObjectReference value) : this() { l = value.Handle; }

        /// <summary>Reads the value as the JNI type code of a signature (Z, I, J, F, D, or an object).</summary>
        internal object Read(char typeCode)
        {
            switch (typeCode)
            {
                case 'Z': return z;
                case 'B': case 'C': case 'S': case 'I': return i;
                case 'J': return j;
                case 'F': return f;
                case 'D': return d;
                default: return l;
            }
        }
    }
}
