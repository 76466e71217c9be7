/*
 * Contract that maps any source object to a string name.
 */
using Monosyne.Core;

using AutomationApi.XPath;

namespace AutomationApi.Navigator.Mapping
{
    internal interface ISceneTypeNameMapping
    {
        string GetName(object source);
    }
}
