/*
 * Reads a rotate step's target id from XML and turns the step into one rotate action executor for
 * each scene component that a listed element id matches, all aimed at the same target.
 */
using System.Collections.Generic;
using MinigameEngine.Infrastructure.Executor.CustomAction;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Executor.Message;
using MinigameEngine.Infrastructure.Executor.OnceExecute;
using Monosyne.Components;
using Monosyne.Xml;

namespace MinigameEngine.Infrastructure.Executor.Container
{
    /// <summary>
    /// Tilts each element toward the target element over the step's duration.
    /// </summary>
    public class RotateExecuteContainer : ActionExecuteContainer
    {
        private const string TargetIdAttribute = "targetId";

        public string TargetId;

        public RotateExecuteContainer()
            : base(ExecuteType.RotateElementAction)
        {
        }

        public override void Load(XmlNode element)
        {
            base.Load(element);
            TargetId = element.GetAttributeAsString(TargetIdAttribute);
        }

        protected override IEnumerable<IOnceExecute> GetExecutorCore(GameComponent scene, List<string> elements, MessageContext context)
        {
            // The target is found once per enumeration, after its id is evaluated through the
            // message context, and every action shares it; nothing here runs until the result is
            // enumerated.
            var target = scene.FindByUniqueId(context.EvalAsString(TargetId));
            foreach (var element in elements)
            {
                foreach (var source in scene.FindAllByUniqueId(element))
                {
                    // Each action takes the step's ActionDuration.
                    var action = new RotateToObject(source, target) { DurationInMilliseconds = ActionDuration };
                    yield return CreateActionExecutor(action, scene);
                }
            }
        }
    }
}
