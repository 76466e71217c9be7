/*
 * Reads a move step's target id and optional starting element id from XML, and turns the step into
 * one move action executor for each scene component that a listed element id matches.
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
    /// Moves each element to the target element over the step's duration, first putting it where
    /// the from element stands when one is named.
    /// </summary>
    public class MoveExecuteContainer : ActionExecuteContainer
    {
        private const string TargetIdAttribute = "targetId";
        private const string FromIdAttribute = "fromId";

        public string TargetId;
        public string FromId;

        public MoveExecuteContainer()
            : base(ExecuteType.MoveElementAction)
        {
        }

        public override void Load(XmlNode element)
        {
            base.Load(element);
            TargetId = element.GetAttributeAsString(TargetIdAttribute);
            FromId = element.GetAttributeAsString(FromIdAttribute);
        }

        protected override IEnumerable<IOnceExecute> GetExecutorCore(GameComponent scene, List<string> elements, MessageContext context)
        {
            // Being an iterator, this body, lookups included, runs only as the result is
            // enumerated, and runs again on each new enumeration.
            var target = scene.FindByUniqueId(context.EvalAsString(TargetId));
            // When FromId is empty the from lookup is skipped; both ids are evaluated through the
            // message context before the scene is searched.
            var from = string.IsNullOrEmpty(FromId) ? null : scene.FindByUniqueId(context.EvalAsString(FromId));
            foreach (var element in elements)
            {
                // Each element id may match several components; for example, ids a and b, with a
                // matching two components, give three executors.
                foreach (var source in scene.FindAllByUniqueId(element))
                {
                    var action = from == null ? new MoveToObject(source, target) : new MoveFromToObject(source, from, target);
                    action.DurationInMilliseconds = ActionDuration;
                    yield return CreateActionExecutor(action, scene);
                }
            }
        }
    }
}
