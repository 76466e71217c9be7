/*
 * Typed reads of XML attributes on the engine's XmlNode.
 */
using Monosyne.Xml;
using System.Globalization;

namespace MinigameEngine.Infrastructure.Executor.Extensions
{
    public static class XExtensions
    {
        public static string GetAttributeAsString(this XmlNode element, string name)
        {
            return element.Attribute(name);
        }

        public static double GetAttributeAsDouble(this XmlNode element, string name, double defaultValue)
        {
            string value = element.Attribute(name);

            // Parsed with invariant culture and float styles, so "1.5" and "1e3" are accepted and
            // "1,5" is not; a missing or unparsable attribute gives defaultValue.
            if (value != null && double.TryParse(value, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double typedValue))
            {
                return typedValue;
            }

            return defaultValue;
        }
    }
}
