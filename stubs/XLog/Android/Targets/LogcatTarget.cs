// Stand-in for the XLog logging library's Android logcat target: there is no logcat here, so the lines go to the console under the tag.
using XLog.Formatters;
using XLog.Targets;

namespace XLog.Android.Targets
{
    public sealed class LogcatTarget : Target
    {
        private readonly string _tag;

        public LogcatTarget(IFormatter formatter, string tag) : base(formatter)
        {
            _tag = tag;
        }

        public override void Write(Entry entry)
        {
            System.Console.Out.WriteLine(_tag + " " + Formatter.Format(entry));
        }
    }
}
