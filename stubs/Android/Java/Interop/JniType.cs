// Stands in for Java.Interop.JniType: a Java class, reached through its class reference.
namespace Java.Interop
{
    public sealed class JniType
    {
        public JniType(string name)
        {
            Name = name;
            PeerReference = new JniObjectReference(JavaVm.ClassRef(name));
        }

        public string Name { get; }

        public JniObjectReference PeerReference { get; }
    }
}
