// Stands in for Java.Lang.IllegalArgumentException (java.lang.IllegalArgumentException).
namespace Java.Lang
{
    public class IllegalArgumentException : RuntimeException
    {
        public IllegalArgumentException()
        {
        }

        public IllegalArgumentException(string message) : base(message)
        {
        }
    }
}
