using MinigameEngine.Infrastructure.Executor.Extensions;
using Monosyne.Xml;

namespace MinigameEngine.Infrastructure.Executor.Container
{
    /// <summary>
    /// Base of the timed steps that run from a start value to an end value; both may be round-data
    /// expressions.
    /// </summary>
    public abstract class StartEndExecuteContainer : ActionExecuteContainer
    {
        private const string StartAttribute = "start";
        private const string EndAttribute = "end";

        public string StartValue;
        public string EndValue;

        protected StartEndExecuteContainer(ExecuteType type) : base(type)
        {
        }

        public override void Load(XmlNode element)
        {
            base.Load(element);
            StartValue = element.GetAttributeAsString(StartAttribute);
            EndValue = element.GetAttributeAsString(EndAttribute);
        }
    }
}
