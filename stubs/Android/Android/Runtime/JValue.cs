// Stands in for Android.Runtime.JValue: the older form of one Java call argument.
using System;
using Java.Interop;

namespace Android.Runtime
{
    public struct JValue
    {
        private JniArgumentValue _value;

        public JValue(bool value) { _value = new JniArgumentValue(value); }
        /// <summary>
        /// An sbyte, char or short argument lands in the int constructor here, while
        /// Xamarin.Android's JValue has a constructor for each.
        /// </summary>
        public JValue(int value) { _value = new JniArgumentValue(value); }
        public JValue(long value) { _value = new JniArgumentValue(value); }
        public JValue(float value) { _value = new JniArgumentValue(value); }
        public JValue(double value) { _value = new JniArgumentValue(value); }
        public JValue(IntPtr value) { _value = new JniArgumentValue(value); }
        public JValue(IJavaObject value) { _value = new JniArgumentValue(value == null ? IntPtr.Zero : value.Handle); }

        internal JniArgumentValue Value => _value;
    }
}
