/*
 * Extends the reel animation system so a named animation can be started and stopped on a single
 * reel entity. Both methods find the scene icon for the entity's reel and drawable index through
 * the icon model, then look up the animation by name in that icon's actions. The action is then
 * added to or removed from the ProcessAnimation set of every process-animation entity. The
 * entity's DrawAnimation component mirrors the running action, and OnAnimationStarted or
 * OnAnimationStopped fires after each successful start or stop.
 */
namespace TelmeRia.Slot.Slot.Slot80
{
    using System;

    using Monosyne.Actions;
    using Monosyne.Scene.V3;

    using ReelsEngine;
    using ReelsEngine.EntityTools;
    using ReelsEngine.Systems;

    using Monosyne.Entities;
    using Monosyne.Actions.Interval;

    /// <inheritdoc />
    /// <summary>
    /// In addition he provides the possibility of start/stop animation by hand.
    /// </summary>
    public class Slot80AnimationSystem : AnimationSystem
    {
        private readonly IIconModel _iconModel;

        public Slot80AnimationSystem(
            Engine engine,
            IIconModel iconModel,
            EntityComponentCollection components)
            : base(engine, iconModel, components)
        {
            _iconModel = iconModel;
        }

        public event Action<Entity> OnAnimationStarted;
        public event Action<Entity> OnAnimationStopped;

        protected ControlNode GetSceneIcon(int reelIndex, int drawIndex)
        {
            // Returns null when the icon model's node is not a ControlNode, which makes
            // StartAnimation and StopAnimation return early.
            return _iconModel.Icon(drawIndex, true, reelIndex) as ControlNode;
        }

        public override void StartAnimation(Entity entity, string animation, Action onAnimEnded = null)
        {
            if (entity == null)
            {
                return;
            }

            var drawIndex = entity.Get<int>(Components.DrawableIndex);
            var reelIndex = entity.Get<int>(Components.ReelIndex);
            var icon = GetSceneIcon(reelIndex, drawIndex);

            AbstractAction abstractAction;

            // If any piece is missing (no scene icon, no name, or no action by that name), the
            // entity stays unchanged and no event is raised.
            if (icon == null 
                || animation == null 
                || !icon.Actions.TryGetValue(animation, out abstractAction))
            {
                return;
            }

            var intervalAction = abstractAction as AbstractIntervalAction;
            foreach (var processEntity in ProcessAnimationEntities.Array)
            {
                // Begin is called only when Add reports the action as new to that set, so an
                // action already being processed is not restarted.
                if (processEntity.Get<Monosyne.Utils.SetArray<AbstractIntervalAction>>(
                        Components.ProcessAnimation).Add(intervalAction))
                {
                    intervalAction.Begin();
                }
            }

            // Records the running action on the entity so later stop or draw steps can find it.
            entity.Add(Components.DrawAnimation, intervalAction);

            OnAnimationStarted?.Invoke(entity);
        }

        public override void StopAnimation(Entity entity, string animation)
        {
            var drawIndex = entity.Get<int>(Components.DrawableIndex);
            var reelIndex = entity.Get<int>(Components.ReelIndex);
            var icon = GetSceneIcon(reelIndex, drawIndex);

            AbstractAction abstractAction;

            // A missing icon or action name makes the stop a no-op that raises no event.
            if (icon == null || !icon.Actions.TryGetValue(animation, out abstractAction))
            {
                return;
            }

            var intervalAction = abstractAction as AbstractIntervalAction;
            foreach (var processEntity in ProcessAnimationEntities.Array)
            {
                processEntity.Get<Monosyne.Utils.SetArray<AbstractIntervalAction>>(Components.ProcessAnimation)
                             .Remove(intervalAction);
                // End is called once per process entity, after the action is taken out of that
                // entity's set.
                intervalAction.End();
            }

            entity.Remove<AbstractIntervalAction>(Components.DrawAnimation);

            OnAnimationStopped?.Invoke(entity);
        }
    }
}
