// Stand-in for the engine's valued-enum helpers (Monosyne.Ext): read an enum from the string of its [Value].
using System;
using System.Reflection;

namespace Monosyne.Ext
{
    public static class ValuedEnumExtensions
    {
        /// <summary>The member whose [Value] is the text; the fallback when none is.</summary>
        public static TEnum ParseValuedEnum<TEnum>(this string text, TEnum fallback) where TEnum : struct, Enum
        {
            foreach (var field in typeof(TEnum).GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (field.GetCustomAttribute<ValueAttribute>()?.Value == text)
                {
                    return (TEnum)field.GetValue(null);
                }
            }

            return fallback;
        }
    }
}
