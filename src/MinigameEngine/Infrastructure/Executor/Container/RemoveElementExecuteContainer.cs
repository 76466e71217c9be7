using System;
using MinigameEngine.Infrastructure.Executor.Extensions;
using MinigameEngine.Infrastructure.Executor.Message;
using Monosyne.Ext;
using Monosyne.Components;

namespace MinigameEngine.Infrastructure.Executor.Container
{
    /// <summary>
    /// Takes an element out of the scene: it is looked for under the target, or under the whole
    /// scene when no target is named; an element that is not there is skipped.
    /// </summary>
    public class RemoveElementExecuteContainer : TargetExecuteContainer
    {
        public RemoveElementExecuteContainer()
            : base(ExecuteType.RemoveComponentAction)
        {
        }

        protected override Action GetAction(GameComponent scene, string element, string targetId, MessageContext context)
        {
            return () =>
            {
                var parent = string.IsNullOrEmpty(targetId) ? scene : scene.FindByUniqueId(context.EvalAsString(targetId)) ?? scene;
                var elementComponent = parent.FindByUniqueId(element);
                if (elementComponent != null)
                {
                    elementComponent.GetParent()?.RemoveSceneInUiThread(elementComponent, ComponentRemoveMode.Dispose);
                }
            };
        }
    }
}
