// Stand-in for the XLog logging library: turns a category number into its name.
namespace XLog.Categories
{
    public interface ICategoryFormatter
    {
        string GetString(long category);
    }
}
