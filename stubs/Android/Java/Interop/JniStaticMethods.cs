// Stands in for JniPeerMembers.JniStaticMethods: static methods of a bound Java class.
namespace Java.Interop
{
    public sealed class JniStaticMethods
    {
        private readonly JniPeerMembers _members;

        internal JniStaticMethods(JniPeerMembers members)
        {
            _members = members;
        }

        public unsafe JniObjectReference InvokeObjectMethod(string encodedMember, JniArgumentValue* parameters)
        {
            var name = JavaVm.Split(encodedMember, out var signature);
            var result = JavaVm.InvokeStatic(_members.JniPeerTypeName, name, signature, JavaVm.ReadArgs(signature, parameters));
            return new JniObjectReference(JavaVm.NewRef((JavaVmObject) result));
        }
    }
}
