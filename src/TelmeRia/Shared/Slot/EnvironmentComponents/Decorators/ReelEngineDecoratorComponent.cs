/*
 * Implements IReelEngine by reading MachineEnvironment.ReelEngine on every use and forwarding each
 * event, property and method to it. Event add and remove go to the engine present at that moment,
 * so subscribing needs the engine to exist. A handler attached to one engine stays there even if
 * the environment later holds another. Values and tasks are the engine's own, returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Slot.EnvironmentComponents;
using Monosyne;
using Monosyne.Entities;
using ReelsEngine;
using ReelsEngine.EntityTools;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Decorators
{
    /// <summary>
    /// Gives the machine's reel engine as IReelEngine: every member goes to the engine the environment holds
    /// when it is called, so components can take the interface before the engine is built.
    /// </summary>
    public class ReelEngineDecoratorComponent : EnvironmentComponent, IReelEngine
    {
        /// <summary>
        /// Protected so a subclass can reach the concrete engine; like every member, it is read on
        /// each access.
        /// </summary>
        protected ReelEngine Engine => MachineEnvironment.ReelEngine;

        /// <summary>
        /// Each accessor binds to the engine current at that moment. A remove made after the
        /// environment's engine changes goes to the new engine and leaves the old subscription in
        /// place.
        /// </summary>
        public event Action<int> ReelStoped { add => Engine.ReelStoped += value; remove => Engine.ReelStoped -= value; }
        public event Action SlotsStoped { add => Engine.SlotsStoped += value; remove => Engine.SlotsStoped -= value; }
        public event Action<int> ReelAccelerated { add => Engine.ReelAccelerated += value; remove => Engine.ReelAccelerated -= value; }
        public event Action SlotsAccelerated { add => Engine.SlotsAccelerated += value; remove => Engine.SlotsAccelerated -= value; }
        public event Action<Entity> EntityAccelerated { add => Engine.EntityAccelerated += value; remove => Engine.EntityAccelerated -= value; }
        public event Action<Entity> EntityStoped { add => Engine.EntityStoped += value; remove => Engine.EntityStoped -= value; }
        public event Action<Entity> AnimationStarted { add => Engine.AnimationStarted += value; remove => Engine.AnimationStarted -= value; }
        public event Action<Entity> AnimationStopped { add => Engine.AnimationStopped += value; remove => Engine.AnimationStopped -= value; }
        public event Action<int> ReelDirectionChange { add => Engine.ReelDirectionChange += value; remove => Engine.ReelDirectionChange -= value; }
        public event Action<ReelEngine> ActiveChanged { add => Engine.ActiveChanged += value; remove => Engine.ActiveChanged -= value; }

        public InternalReelsConfig InternalConfig => Engine.InternalConfig;
        public IReelsIconsObject IconRenderObject => Engine.IconRenderObject;
        public IReelsIconsObject AnimationIconRenderObject => Engine.AnimationIconRenderObject;
        public IReelsConfig ReelConfig => Engine.ReelConfig;
        public IIconModel IconModel => Engine.IconModel;
        public IEntityCache EntityCache => Engine.EntityCache;
        public Monosyne.Entities.Engine EntitiesEngine => Engine.EntitiesEngine;

        public bool Active
        {
            get => Engine.Active;
            // The assignment goes straight to the engine; the decorator keeps no copy of the flag.
            set => Engine.Active = value;
        }

        public EntityComponentCollection EntityComponents => Engine.EntityComponents;
        public IEntityFactory EntityFactory => Engine.EntityFactory;
        public IIconEnumerator IconEnumerator => Engine.IconEnumerator;

        /// <summary>
        /// Returns whatever ReelEngine the engine's Initialize returns, so calls chained on the
        /// result reach that object directly, not this decorator.
        /// </summary>
        public ReelEngine Initialize() => Engine.Initialize();
        public void Start(int reelIndex, Vector2D velocity, float time) => Engine.Start(reelIndex, velocity, time);
        public void ChangeVelocity(int reelIndex, Vector2D velocity, float time) => Engine.ChangeVelocity(reelIndex, velocity, time);
        public void Stop(int reelIndex, IEnumerable<int> winTapes) => Engine.Stop(reelIndex, winTapes);
        public void StartEntity(int reel, int line, Vector2D velocity, float time) => Engine.StartEntity(reel, line, velocity, time);
        public void StopEntity(int reel, int line, int winIndex) => Engine.StopEntity(reel, line, winIndex);
        public void SetVisible(Entity entity, bool isVisible) => Engine.SetVisible(entity, isVisible);
        /// <summary>
        /// The callback, null by default, is passed to the engine untouched.
        /// </summary>
        public void StartAnimation(Entity entity, string animation, Action onAnimEnded = null) => Engine.StartAnimation(entity, animation, onAnimEnded);
        /// <summary>
        /// The token and the returned task are the engine's own; cancelling the token acts on the
        /// engine's animation.
        /// </summary>
        public Task StartAnimationAsync(Entity entity, string animation, CancellationToken token) => Engine.StartAnimationAsync(entity, animation, token);
        public void StopAnimation(Entity entity, string animation) => Engine.StopAnimation(entity, animation);
        public void StopAllAnimations() => Engine.StopAllAnimations();
        public Entity GetStopedEntity(int reelIndex, int lineIndex) => Engine.GetStopedEntity(reelIndex, lineIndex);
        public Entity GetForceStopedEntity(int reelIndex, int lineIndex) => Engine.GetForceStopedEntity(reelIndex, lineIndex);
        public int GetStopedIconIndex(int reelIndex, int lineIndex) => Engine.GetStopedIconIndex(reelIndex, lineIndex);
        public void NudgeReel(int reel, uint offset, IList<int> winTape, Vector2D velocity) => Engine.NudgeReel(reel, offset, winTape, velocity);
        /// <summary>
        /// The per-frame update goes to the current engine, so only that engine advances through
        /// this call.
        /// </summary>
        public void Update(GameTime time) => Engine.Update(time);

        /// <summary>
        /// Disposing through the interface disposes the engine; disposing the component (as the slot does with
        /// all its components) leaves the engine to its owner.
        /// </summary>
        void IReelEngine.Dispose() => Engine.Dispose();
    }
}
