// Stand-in for the XLog logging library: which targets get which levels.
using System.Collections.Generic;
using XLog.Categories;
using XLog.Formatters;
using XLog.Targets;

namespace XLog
{
    public sealed class LogConfig
    {
        private readonly List<TargetRule> _rules = new List<TargetRule>();

        public LogConfig(IFormatter formatter = null, CategoryRegistrar categoryRegistrar = null)
        {
            Formatter = formatter ?? new LineFormatter();
            CategoryRegistrar = categoryRegistrar ?? new CategoryRegistrar();
        }

        public bool IsEnabled { get; set; } = true;
        public LogLevel MinLevel { get; set; } = LogLevel.Trace;
        public IFormatter Formatter { get; }
        public CategoryRegistrar CategoryRegistrar { get; }
        public IReadOnlyList<TargetRule> Rules => _rules;

        public void AddTarget(LogLevel minLevel, LogLevel maxLevel, Target target)
        {
            _rules.Add(new TargetRule(minLevel, maxLevel, target));
        }

        internal static LogConfig Console()
        {
            var config = new LogConfig();
            config.AddTarget(LogLevel.Info, LogLevel.Fatal, new ConsoleTarget(config.Formatter));
            return config;
        }
    }

    public sealed class TargetRule
    {
        public TargetRule(LogLevel minLevel, LogLevel maxLevel, Target target)
        {
            MinLevel = minLevel;
            MaxLevel = maxLevel;
            Target = target;
        }

        public LogLevel MinLevel { get; }
        public LogLevel MaxLevel { get; }
        public Target Target { get; }
    }
}
