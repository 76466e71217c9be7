// Stand-in for the XLog logging library: the log manager. Until Init is called, Default writes to the console.
using System;
using XLog.Formatters;
using XLog.Targets;

namespace XLog
{
    public sealed class LogManager
    {
        private static LogManager _default = new LogManager(LogConfig.Console());

        public static LogManager Default => _default;

        public LogConfig Config { get; }

        private LogManager(LogConfig config)
        {
            Config = config;
        }

        public static void Init(LogConfig config)
        {
            _default = new LogManager(config);
        }

        public Logger GetLogger(string tag, long? category = null) => new Logger(this, tag, category ?? 0);

        internal void Write(LogLevel level, string tag, long category, string message, Exception ex)
        {
            if (!Config.IsEnabled || level < Config.MinLevel)
            {
                return;
            }

            var entry = new Entry(DateTime.Now, level, tag, category, message, ex);
            foreach (var rule in Config.Rules)
            {
                if (level >= rule.MinLevel && level <= rule.MaxLevel)
                {
                    rule.Target.Write(entry);
                }
            }
        }

        public void Flush()
        {
            foreach (var rule in Config.Rules)
            {
                rule.Target.Flush();
            }
        }
    }
}
