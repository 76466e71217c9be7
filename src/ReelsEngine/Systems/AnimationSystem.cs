/*
 * Runs named symbol animations held as interval actions. It tracks two entity sets: entities with
 * a ProcessAnimation collection, which Update steps every frame, and symbol entities whose
 * DrawAnimation component holds the action currently shown on them. Starting an animation looks
 * the action up on the symbol's icon by drawable and reel index, registers it in each process
 * collection and tags the symbol with it; stopping reverses both steps. Update removes finished
 * actions from the process collections and clears DrawAnimation from every symbol holding that
 * same action instance. Subclasses can use the protected helpers to run one action across several
 * entities.
 */
using System;
using System.Linq;

using ReelsEngine.EntityTools;
using ReelsEngine.V2ToV3Migration;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Entities;
using Monosyne.Scene.V3;
using Monosyne.Utils;

namespace ReelsEngine.Systems
{
    public class AnimationSystem : AbstractSystem
    {
        #region Members
        private readonly Filter _processAnimationFilter;
        private readonly Filter _drawAnimationFilter;

        // whole entities in process
        protected readonly IArrayHolder<Entity> ProcessAnimationEntities;
        // current entities with anim
        private readonly IArrayHolder<Entity> _drawAnimationSymbols;
        /// <summary>
        /// Resolves icons by drawable index and reel index; both StartAnimation and StopAnimation
        /// pass true as the second argument.
        /// </summary>
        private readonly IIconModel _iconModel;
        
        protected readonly EntityComponentCollection Components;
        
        public event Action<Entity> OnAnimStarted;
        public event Action<Entity> OnAnimStopped;
        #endregion

        #region Constructors

        public AnimationSystem(Engine engine, IIconModel iconModel, EntityComponentCollection components) : base(engine)
        {
            _iconModel = iconModel;
            Components = components;
            _processAnimationFilter = engine.GetFilterByIndex(Components.ProcessAnimation);
            ProcessAnimationEntities = engine.GetEntities(_processAnimationFilter);

            _drawAnimationFilter = engine.GetFilterByIndex(Components.DrawAnimation);
            _drawAnimationSymbols = engine.GetEntities(_drawAnimationFilter);
        }
        #endregion

        #region Functions
        // starts animation on symbol
        public virtual void StartAnimation(Entity entity, string animation, Action onAnimEnded)
        {
            int entityIndex = entity.Get(Components.DrawableIndex);
            int reelIndex = entity.Get(Components.ReelIndex);
            var symbol = _iconModel.Icon(entityIndex, true, reelIndex);

            // A missing icon or an unknown animation name makes the call return with no component
            // change and no event.
            if (symbol != null)
            {
                AbstractIntervalAction action;

                if (symbol.GetActions().TryGetValue(animation, out action))
                {
                    bool subscribed = false;
                    // Begin is called only when a collection's Add returns true. With no process
                    // entities the loop body never runs, so the callback is not attached and the
                    // action is not begun, yet DrawAnimation is still added and OnAnimStarted
                    // still fires.
                    foreach (var e in ProcessAnimationEntities.Array)
                    {
                        // The handler is attached only once, however many process entities exist.
                        if (onAnimEnded != null && !subscribed)
                        {
                            // adds a copy of delegate to action that unsubscribes itself when done
                            Action onDone = null;
                            // onDone is assigned null first so that the lambda can refer to itself
                            // when it unsubscribes; as a result onAnimEnded runs on the first Done
                            // only.
                            onDone = () =>
                            {
                                onAnimEnded();
                                action.Done -= onDone;
                            };

                            action.Done += onDone;
                            subscribed = true;
                        }

                        // adds animation to game loop and starts it
                        if (e.Get(Components.ProcessAnimation).Add(action))
                            action.Begin();
                    }

                    // add to current symbol animations
                    entity.Add(Components.DrawAnimation, action);
                    // OnAnimStarted fires after DrawAnimation is set, so handlers can read the
                    // action from the entity.
                    OnAnimStarted?.Invoke(entity);
                }
            }
        }

        // this should be used only in children to start synchronized animations
        protected virtual void StartAnimations(Entity[] entities, AbstractIntervalAction action)
        {
            // Each entity's collection receives the same action instance, and Begin is called for
            // every entity whose Add returns true.
            foreach (var e in entities)
            {
                if (e.Get(Components.ProcessAnimation).Add(action))
                    action.Begin();
            }
        }

        // stops all animations immediately
        public virtual void StopAllAnimations()
        {
            // Each drawn action is ended and its DrawAnimation removed before OnAnimStopped fires,
            // so handlers see the entity without the component.
            var drawAnimSymbols = _drawAnimationSymbols.Array;
            for (var i = 0; i < drawAnimSymbols.Length; i++)
            {
                drawAnimSymbols[i].Get(Components.DrawAnimation).End();
                drawAnimSymbols[i].Remove(Components.DrawAnimation);
                OnAnimStopped?.Invoke(drawAnimSymbols[i]);
            }

            // Clearing the process collections drops every running action, including any that no
            // symbol is tagged with.
            foreach (var e in ProcessAnimationEntities.Array)
                e.Get(Components.ProcessAnimation).Clear();
        }

        // stops animation on symbol
        public virtual void StopAnimation(Entity entity, string animation)
        {
            int entityIndex = entity.Get(Components.DrawableIndex);
            int reelIndex = entity.Get(Components.ReelIndex);
            var symbol = _iconModel.Icon(entityIndex,true, reelIndex);

            if (symbol != null)
            {
                AbstractIntervalAction action;

                if (symbol.GetActions().TryGetValue(animation, out action))
                {
                    // removes animation from game loop and ends it
                    foreach (var e in ProcessAnimationEntities.Array)
                    {
                        // End runs inside the loop, so it is called once per process entity; with
                        // none, the action is not ended, but DrawAnimation is still removed from
                        // the entity, whichever action it held.
                        e.Get(Components.ProcessAnimation).Remove(action);
                        action.End();
                    }

                    // and from symbols
                    entity.Remove(Components.DrawAnimation);
                    OnAnimStopped?.Invoke(entity);
                }
            }
        }

        // stops anim in all entities
        protected virtual void StopAnimations(Entity[] entities, AbstractIntervalAction action)
        {
            // Mirrors StartAnimations: the action is removed from each entity's collection, and
            // End is called once per entity.
            foreach (var e in entities)
            {
                e.Get(Components.ProcessAnimation).Remove(action);
                action.End();
            }
        }

        // iterates throught all active animations (IntervalActions) and changes states if done
        public override void Update(GameTime time)
        {
            foreach (var e in ProcessAnimationEntities.Array)
            {
                var animationArray = e.Get(Components.ProcessAnimation);
                for (int i = 0; i < animationArray.Array.Length; i++)
                {
                    var animation = animationArray.Array[i];
                    // Actions advance by time.ElapsedTime.Milliseconds each frame, unlike
                    // AcceleratingSystem, which steps by a fixed 1.
                    animation.Step(time.ElapsedTime.Milliseconds);
                    if (animation.IsDone)
                    {
                        animationArray.Remove(animation);

                        var curEntities = _drawAnimationSymbols.Array;
                        for (int j = 0, lj = _drawAnimationSymbols.Array.Length; j < lj; j++)
                        {
                            // Matching is by reference, so every symbol showing this action
                            // instance loses DrawAnimation; OnAnimStopped is not raised on this
                            // path.
                            if (curEntities[j].Get(Components.DrawAnimation) == animation)
                                curEntities[j].Remove(Components.DrawAnimation);
                        }
                    }
                }
            }
        }
        #endregion
    }
}
