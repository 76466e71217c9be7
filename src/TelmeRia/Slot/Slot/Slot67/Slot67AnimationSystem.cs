/*
 * Plays and stops named icon animations for this slot, adding the icon model's state-machine nodes
 * to the base animation system. Starting or stopping an entity's animation finds its scene icon
 * from the entity's reel and drawable indexes and raises the matching event. When the icon has an
 * action under that name, it shows or hides the icon's state machine around the base start or stop
 * call. It then adds or removes the entity's DrawAnimation component.
 */
using Monosyne;
using Monosyne.Actions;
using Monosyne.Components;
using Monosyne.Entities;
using Monosyne.Actions.Interval;
using ReelsEngine;
using ReelsEngine.EntityTools;
using ReelsEngine.Systems;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot67
{
	public class Slot67AnimationSystem : AnimationSystem
    {
        private readonly Slot67IconModel _iconModel; 

		public event System.Action<Entity> OnAnimationStarted;
		public event System.Action<Entity> OnAnimationStopped;

        public Slot67AnimationSystem(Engine engine, IIconModel iconModel, EntityComponentCollection components) : base(engine, iconModel, components)
        {
            // The cast throws InvalidCastException for any icon model that is not a
            // Slot67IconModel.
            _iconModel = (Slot67IconModel)iconModel;
        }

        protected ControlNode GetSceneIcon(int reelIndex, int drawIndex)
        {
            // A render-target icon for the drawable index takes priority over the model's per-reel
            // icon. A node that is not a ControlNode gives null, and the callers then skip the
            // animation.
            return (_iconModel.GetComplexRenderTargetIcon(drawIndex) ?? _iconModel.Icon(reelIndex, drawIndex, true)) as ControlNode;
		}

        public override void StartAnimation(Entity entity, string animation, System.Action onAnimEnded = null)
		{
		    var drawIndex = entity.Get<int>(Components.DrawableIndex);
            var reelIndex = entity.Get<int>(Components.ReelIndex);
            var sceneIcon = GetSceneIcon(reelIndex, drawIndex);

			// Subscribers hear of every start request, even when no action of that name is found
			// below.
			if (OnAnimationStarted != null)
			{
				OnAnimationStarted(entity);
			}

			AbstractAction action;
			if(sceneIcon != null && sceneIcon.Actions.TryGetValue(animation, out action))
			{
				// The as cast gives null when the stored action is not an interval action; that
				// null is still passed on and stored on the entity.
				var intervalAction = action as AbstractIntervalAction;
                var processingEntities = ProcessAnimationEntities.Array;
                StartAnimations(sceneIcon, processingEntities, intervalAction);
				entity.Add(Components.DrawAnimation, intervalAction);
			}

		}

		protected void StartAnimations(AbstractNode sceneIcon, Entity[] entities, AbstractIntervalAction action)
		{
			AbstractNode stateMachine;
            // Only icons registered in StateMachines get their state machine shown; the base start
            // runs either way.
            if (sceneIcon != null && _iconModel.StateMachines.TryGetValue(sceneIcon, out stateMachine))
			{
                _iconModel.StateMachines[sceneIcon].Visible = true;
			}
            base.StartAnimations(entities, action);
		}

        /// <summary>
        /// Stops and hides every state machine the model knows, not only those shown here, before
        /// the base stops the remaining animations.
        /// </summary>
        public override void StopAllAnimations()
        {
			foreach (var anim in _iconModel.StateMachines.Values)
			{
                var component = ((GameComponent)anim);
				component.PostStateMachineEvent("stop");
                component.Visible = false;
			}
            base.StopAllAnimations();
        }

		public override void StopAnimation(Entity entity, string animation)
		{
		    var drawIndex = entity.Get<int>(Components.DrawableIndex);
            var reelIndex = entity.Get<int>(Components.ReelIndex);
            var sceneIcon = GetSceneIcon(reelIndex, drawIndex);

			// Subscribers hear of every stop request, even when the icon has no action of that
			// name.
			if (OnAnimationStopped != null)
			{
				OnAnimationStopped(entity);
			}

			AbstractAction action;
			if(sceneIcon != null && sceneIcon.Actions.TryGetValue(animation, out action))
			{
				var intervalAction = action as AbstractIntervalAction;
                var processingEntities = ProcessAnimationEntities.Array;
                StopAnimations(sceneIcon, processingEntities, intervalAction);
				entity.Remove(Components.DrawAnimation);
			}
		}

        /// <summary>
        /// Mirrors StartAnimations: the icon's state machine receives the stop event and is hidden
        /// before the base stops the entities.
        /// </summary>
        protected void StopAnimations(AbstractNode sceneIcon, Entity[] entities, AbstractIntervalAction action)
        {
            AbstractNode stateMachine;
            if (sceneIcon != null && _iconModel.StateMachines.TryGetValue(sceneIcon, out stateMachine))
			{
                var component = ((GameComponent)_iconModel.StateMachines[sceneIcon]);
				component.PostStateMachineEvent("stop");
                component.Visible = false;
			}
            base.StopAnimations(entities, action);
        }
    }
}
