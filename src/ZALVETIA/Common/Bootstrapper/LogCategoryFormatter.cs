using XLog.Categories;

namespace ZALVETIA.Common.Bootstrapper
{
    /// <summary>
    /// Writes a log category by the name it was registered under; unnamed categories are left out.
    /// </summary>
    public class LogCategoryFormatter : ICategoryFormatter
    {
        private readonly CategoryRegistrar _categoryRegistrar;

        public LogCategoryFormatter(CategoryRegistrar categoryRegistrar)
        {
            _categoryRegistrar = categoryRegistrar;
        }

        public string GetString(long category)
        {
            return _categoryRegistrar.GetName(category) ?? string.Empty;
        }
    }
}
