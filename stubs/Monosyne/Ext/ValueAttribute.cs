// Stand-in for the engine's Monosyne.Ext.ValueAttribute: the outside (server) string of an enum member.
using System;

namespace Monosyne.Ext
{
    [AttributeUsage(AttributeTargets.Field)]
    public class ValueAttribute : Attribute
    {
        public ValueAttribute(string value)
        {
            Value = value;
        }

        public string Value { get; }
    }
}
