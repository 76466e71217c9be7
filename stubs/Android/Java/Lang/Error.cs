// Stands in for Java.Lang.Error (java.lang.Error).
namespace Java.Lang
{
    public class Error : Throwable
    {
        public Error()
        {
        }

        public Error(string message) : base(message)
        {
        }
    }
}
