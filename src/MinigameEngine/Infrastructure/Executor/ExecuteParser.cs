using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Infrastructure.Configuration;
using MinigameEngine.Infrastructure.Executor.Container;
using Monosyne.Xml;

namespace MinigameEngine.Infrastructure.Executor
{
    /// <summary>
    /// Reads an Execute section: each Element names a method the round can run, with the rounds it
    /// is shared with (sharedArea) and its steps in order. A Group is one step whose data entries
    /// run together; each data entry is one container of the given type, awaited unless it says
    /// initial="false". An Element with a template attribute runs that template's steps.
    /// </summary>
    public static class ExecuteParser
    {
        private const string ElementNode = "Element";
        private const string GroupNode = "Group";
        private const string DataNode = "data";
        private const string NameAttribute = "name";
        private const string TemplateAttribute = "template";
        private const string SharedAreaAttribute = "sharedArea";
        private const string TypeAttribute = "type";
        private const string InitialAttribute = "initial";

        public static Dictionary<string, Tuple<string, List<List<IExecuteContainer>>>> Load(XmlNode configuration,
            IDictionary<string, Tuple<string, List<List<IExecuteContainer>>>> templates = null)
        {
            var result = new Dictionary<string, Tuple<string, List<List<IExecuteContainer>>>>();
            foreach (var element in configuration.Elements(ElementNode))
            {
                var area = element.Attribute(SharedAreaAttribute);
                var templateName = element.Attribute(TemplateAttribute);
                List<List<IExecuteContainer>> groups;
                if (templateName != null)
                {
                    var template = templates[templateName];
                    groups = template.Item2;
                    area = area ?? template.Item1;
                }
                else
                {
                    groups = element.Elements(GroupNode).Select(g => g.Elements(DataNode).Select(LoadContainer).ToList()).ToList();
                }
                result[element.Attribute(NameAttribute)] = Tuple.Create(area, groups);
            }
            return result;
        }

        private static IExecuteContainer LoadContainer(XmlNode data)
        {
            var container = ExecuteFactory.CreateContainer(ConfigurationValue.ToEnum<ExecuteType>(data.Attribute(TypeAttribute)));
            container.IsInitial = data.Attribute(InitialAttribute) != "false";
            container.Load(data);
            return container;
        }
    }
}
