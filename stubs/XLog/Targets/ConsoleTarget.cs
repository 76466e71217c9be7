// Stand-in for the XLog logging library: writes each line to the console.
namespace XLog.Targets
{
    public sealed class ConsoleTarget : Target
    {
        private static readonly object Sync = new object();

        public ConsoleTarget(Formatters.IFormatter formatter) : base(formatter)
        {
        }

        public override void Write(Entry entry)
        {
            var line = Formatter.Format(entry);
            lock (Sync)
            {
                System.Console.Out.WriteLine(line);
            }
        }
    }
}
