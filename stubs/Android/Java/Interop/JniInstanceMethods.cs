// Stands in for JniPeerMembers.JniInstanceMethods: constructors and instance methods of a bound Java class.
// A binding's call runs the Java code of the method: the managed side has already chosen the override.
using System;
using Android.Runtime;

namespace Java.Interop
{
    public sealed class JniInstanceMethods
    {
        private readonly JniPeerMembers _members;

        internal JniInstanceMethods(JniPeerMembers members)
        {
            _members = members;
        }

        public unsafe JniObjectReference StartCreateInstance(string constructorSignature, Type declaringType, JniArgumentValue* parameters)
        {
            // Always allocates without running a constructor and ignores constructorSignature and
            // parameters; the real class runs the constructor here through NewObject when
            // declaringType is the peer's own type.
            return new JniObjectReference(JavaVm.NewRef(JavaVm.Create(declaringType)));
        }

        public unsafe void FinishCreateInstance(string constructorSignature, IJavaObject self, JniArgumentValue* parameters)
        {
            // Always runs the constructor, whereas the real class runs one here only when
            // StartCreateInstance merely allocated the object.
            JavaVm.Construct(JavaVm.Deref(self.Handle), constructorSignature, JavaVm.ReadArgs(constructorSignature, parameters));
        }

        private unsafe object Invoke(string encodedMember, IJavaObject self, JniArgumentValue* parameters)
        {
            var name = JavaVm.Split(encodedMember, out var signature);
            return JavaVm.Invoke(JavaVm.Deref(self.Handle), name, signature, JavaVm.ReadArgs(signature, parameters), false);
        }

        public unsafe void InvokeVirtualVoidMethod(string encodedMember, IJavaObject self, JniArgumentValue* parameters)
        {
            Invoke(encodedMember, self, parameters);
        }

        public unsafe bool InvokeVirtualBooleanMethod(string encodedMember, IJavaObject self, JniArgumentValue* parameters)
        {
            return (bool) Invoke(encodedMember, self, parameters);
        }

        public unsafe int InvokeVirtualInt32Method(string encodedMember, IJavaObject self, JniArgumentValue* parameters)
        {
            return (int) Invoke(encodedMember, self, parameters);
        }

        public unsafe JniObjectReference InvokeVirtualObjectMethod(string encodedMember, IJavaObject self, JniArgumentValue* parameters)
        {
            return new JniObjectReference(JavaVm.NewRef((JavaVmObject) Invoke(encodedMember, self, parameters)));
        }

        public unsafe JniObjectReference InvokeAbstractObjectMethod(string encodedMember, IJavaObject self, JniArgumentValue* parameters)
        {
            var name = JavaVm.Split(encodedMember, out var signature);
            var result = JavaVm.Invoke(JavaVm.Deref(self.Handle), name, signature, JavaVm.ReadArgs(signature, parameters), true);
            return new JniObjectReference(JavaVm.NewRef((JavaVmObject) result));
        }
    }
}
