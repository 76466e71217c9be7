// Stand-in for the XLog logging library: appends each line to a file at once.
using System.IO;
using XLog.Formatters;
using XLog.Targets;

namespace XLog.NET.Targets
{
    public sealed class SyncFileTarget : Target
    {
        private readonly string _path;
        private readonly object _sync = new object();

        public SyncFileTarget(IFormatter formatter, string path) : base(formatter)
        {
            _path = path;
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
        }

        public override void Write(Entry entry)
        {
            var line = Formatter.Format(entry);
            lock (_sync)
            {
                File.AppendAllText(_path, line + System.Environment.NewLine);
            }
        }
    }
}
