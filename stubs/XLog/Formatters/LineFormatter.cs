// Stand-in for the XLog logging library: the plain line format, time, level, tag, category, message, exception.
using XLog.Categories;

namespace XLog.Formatters
{
    public sealed class LineFormatter : IFormatter
    {
        private readonly ICategoryFormatter _categoryFormatter;

        public LineFormatter(ICategoryFormatter categoryFormatter = null)
        {
            _categoryFormatter = categoryFormatter;
        }

        public string Format(Entry entry)
        {
            var category = entry.Category != 0 && _categoryFormatter != null ? _categoryFormatter.GetString(entry.Category) : null;
            var line = $"{entry.Time:HH:mm:ss.fff} {entry.Level.ToString().ToUpperInvariant()} {entry.Tag}";
            if (category != null)
            {
                line += $" [{category}]";
            }
            line += ": " + entry.Message;
            return entry.Exception == null ? line : line + " " + entry.Exception;
        }
    }
}
