// Stands in for JniPeerMembers.JniInstanceFields: the fields of a Java object, keyed "name.signature";
// a field never set reads as Java's default.
using Android.Runtime;

namespace Java.Interop
{
    public sealed class JniInstanceFields
    {
        private static object Get(string encodedMember, IJavaObject self)
        {
            // An encoded member that names no field reads as null here, so primitive getters give
            // Java's default, while the real class throws NoSuchFieldError when it looks the field
            // up.
            JavaVm.Deref(self.Handle).Fields.TryGetValue(encodedMember, out var value);
            return value;
        }

        private static void Set(string encodedMember, IJavaObject self, object value)
        {
            JavaVm.Deref(self.Handle).Fields[encodedMember] = value;
        }

        public JniObjectReference GetObjectValue(string encodedMember, IJavaObject self)
        {
            return new JniObjectReference(JavaVm.NewRef((JavaVmObject) Get(encodedMember, self)));
        }

        public bool GetBooleanValue(string encodedMember, IJavaObject self) => (bool) (Get(encodedMember, self) ?? false);

        public int GetInt32Value(string encodedMember, IJavaObject self) => (int) (Get(encodedMember, self) ?? 0);

        public float GetSingleValue(string encodedMember, IJavaObject self) => (float) (Get(encodedMember, self) ?? 0f);

        public void SetValue(string encodedMember, IJavaObject self, bool value) => Set(encodedMember, self, value);

        public void SetValue(string encodedMember, IJavaObject self, int value) => Set(encodedMember, self, value);

        public void SetValue(string encodedMember, IJavaObject self, float value) => Set(encodedMember, self, value);

        public void SetValue(string encodedMember, IJavaObject self, JniObjectReference value) =>
            Set(encodedMember, self, JavaVm.Deref(value.Handle));
    }
}
