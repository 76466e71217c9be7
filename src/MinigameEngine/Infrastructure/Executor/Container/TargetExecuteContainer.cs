using System;
using System.Collections.Generic;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Executor.Message;
using MinigameEngine.Infrastructure.Executor.OnceExecute;
using Monosyne.Components;
using Monosyne.Xml;

namespace MinigameEngine.Infrastructure.Executor.Container
{
    /// <summary>
    /// Base of the steps that do one thing at once to each element and a target element, such as
    /// adding an element under the target.
    /// </summary>
    public abstract class TargetExecuteContainer : ElementExecuteContainer
    {
        private const string TargetIdAttribute = "targetId";

        public string TargetId;

        protected TargetExecuteContainer(ExecuteType type) : base(type)
        {
        }

        protected abstract Action GetAction(GameComponent scene, string element, string targetId, MessageContext context);

        protected override IEnumerable<IOnceExecute> GetExecutorCore(GameComponent scene, List<string> elements, MessageContext context)
        {
            foreach (var element in elements)
            {
                yield return new SimpleActionOnceExecute(GetAction(scene, element, TargetId, context), IsInitial);
            }
        }

        public override void Load(XmlNode element)
        {
            base.Load(element);
            TargetId = element.GetAttributeAsString(TargetIdAttribute);
        }
    }
}
