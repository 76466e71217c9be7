using System.Collections.Generic;
using System.Linq;
using Monosyne.Xml;

namespace MinigameEngine.Infrastructure.Parameters
{
    /// <summary>
    /// Reads the Parameter children of a Parameters section in file order; a Parameter without a
    /// name is skipped.
    /// </summary>
    public static class ParametersParser
    {
        private const string ParameterNodeName = "Parameter";
        private const string NameAttribute = "name";
        private const string ValueAttribute = "value";

        public static IEnumerable<ParameterConfiguration> Load(XmlNode parameters)
        {
            return parameters.Elements(ParameterNodeName)
                .Where(p => !string.IsNullOrEmpty(p.Attribute(NameAttribute)))
                .Select(p => new ParameterConfiguration(p.Attribute(NameAttribute), p.Attribute(ValueAttribute)))
                .ToList();
        }
    }
}
