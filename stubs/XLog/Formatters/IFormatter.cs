// Stand-in for the XLog logging library: turns an entry into a line of text.
namespace XLog.Formatters
{
    public interface IFormatter
    {
        string Format(Entry entry);
    }
}
