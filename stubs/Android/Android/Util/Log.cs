// Stands in for Android.Util.Log: the system log (logcat), which here is the console, as "I/tag: message".
namespace Android.Util
{
    public static class Log
    {
        public static int Info(string tag, string msg)
        {
            System.Console.Out.WriteLine($"I/{tag}: {msg}");
            return 0;
        }
    }
}
