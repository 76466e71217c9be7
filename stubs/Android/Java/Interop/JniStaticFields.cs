// Stands in for JniPeerMembers.JniStaticFields: static fields of a bound Java class, such as enum constants.
namespace Java.Interop
{
    public sealed class JniStaticFields
    {
        private readonly JniPeerMembers _members;

        internal JniStaticFields(JniPeerMembers members)
        {
            _members = members;
        }

        public JniObjectReference GetObjectValue(string encodedMember)
        {
            var value = (JavaVmObject) JavaVm.GetStaticField(_members.JniPeerTypeName, encodedMember);
            return new JniObjectReference(JavaVm.NewRef(value));
        }
    }
}
