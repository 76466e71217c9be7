/*
 * Parses the shared template configuration nodes once, at construction, into execute templates and
 * parameter definitions, and exposes them as read-only properties.
 */
#region Usings

using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using MinigameEngine.Infrastructure;
using MinigameEngine.Infrastructure.Configuration;
using MinigameEngine.Infrastructure.Executor;
using MinigameEngine.Infrastructure.Executor.Container;
using MinigameEngine.Infrastructure.Parameters;

using Monosyne.Xml;

#endregion

namespace MinigameEngine.Core
{
    public class TemplateHolder
    {
        #region Constructors

        public TemplateHolder(TemplateConfiguration configuration)
        {
            TemplateExecute = ParseExecute(configuration.TemplateExecution);
            Parameters = ParseParameters(configuration.TemplateParameters);
        }

        #endregion

        #region Properties

        public IEnumerable<ParameterConfiguration> Parameters { get; private set; }

        public IDictionary<string, System.Tuple<string, List<List<IExecuteContainer>>>> TemplateExecute
        {
            get;
            private set;
        }

        #endregion

        #region Methods

        private IDictionary<string, System.Tuple<string, List<List<IExecuteContainer>>>> ParseExecute(XmlNode configuration)
        {
            // A missing Execute node leaves TemplateExecute null, whereas a missing Parameters
            // node gives an empty sequence, so callers must check TemplateExecute for null.
            if (configuration == null)
            {
                return null;
            }

            // The ReadOnlyDictionary wrapper blocks adding or removing templates through this
            // property, but the tuples' inner lists can still be changed.
            return new ReadOnlyDictionary<string, System.Tuple<string, List<List<IExecuteContainer>>>>(ExecuteParser.Load(configuration));
        }

        private IEnumerable<ParameterConfiguration> ParseParameters(XmlNode root)
        {
            if (root == null)
            {
                return Enumerable.Empty<ParameterConfiguration>();
            }

            return ParametersParser.Load(root);
        }

        #endregion
    }
}
