// Stand-in for the engine's Monosyne.Ext.EnumExtensions: the outside string of an enum member.
using System;
using System.Reflection;

namespace Monosyne.Ext
{
    public static class EnumExtensions
    {
        /// <summary>The member's [Value]; its name when it has none.</summary>
        public static string String(this Enum value)
        {
            var name = value.ToString();
            var field = value.GetType().GetField(name, BindingFlags.Public | BindingFlags.Static);
            return field?.GetCustomAttribute<ValueAttribute>()?.Value ?? name;
        }
    }
}
