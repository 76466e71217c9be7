/*
 * Contract for checking whether an attribute name is custom and reading its string value from a
 * container.
 */
using Monosyne.Core;

namespace AutomationApi.Navigator.Container.CustomAttributes
{
    interface ICustomAttributeProvider
    {
        string GetValue(IGameComponentContainer obj, string attribute);
        bool IsCustomAttribute(string attribute);
    }
}
