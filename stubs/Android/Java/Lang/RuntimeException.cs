// Stands in for Java.Lang.RuntimeException (java.lang.RuntimeException).
namespace Java.Lang
{
    public class RuntimeException : Exception
    {
        public RuntimeException()
        {
        }

        public RuntimeException(string message) : base(message)
        {
        }
    }
}
