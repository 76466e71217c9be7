// Stands in for Java.Lang.NoSuchFieldError (java.lang.NoSuchFieldError: a Java field that the class lacks).
namespace Java.Lang
{
    public class NoSuchFieldError : Error
    {
        public NoSuchFieldError()
        {
        }

        public NoSuchFieldError(string message) : base(message)
        {
        }
    }
}
