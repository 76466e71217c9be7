/*
 * Defers commands to the animation, braking, accelerating and render systems by queueing closures
 * instead of calling those systems at once. Each public method captures its arguments in a lambda
 * and enqueues it. Update then runs the queued actions in the order they were added. As a result,
 * a command takes effect only when this system's Update runs, not at the moment the method is
 * called.
 */
using Monosyne;
using Monosyne.Entities;
using Monosyne.Scene.V2;
using System;
using System.Collections.Generic;

namespace ReelsEngine.Systems
{
    public class CommandSystem : AbstractSystem
    {
        /// <summary>
        /// First-in, first-out list of pending commands, filled by the public methods and emptied
        /// only by Update.
        /// </summary>
        private Queue<Action> routineQueue;
        private AnimationSystem animationSystem;
        private BrakingSystem brakingSystem;
        private AcceleratingSystem acceleratingSystem;
        private UpdateRenderSystem renderSystem;

        public CommandSystem(Engine engine, 
            AnimationSystem animationSystem,
            BrakingSystem brakingSystem,
            AcceleratingSystem acceleratingSystem,
            UpdateRenderSystem renderSystem) : base(engine)
        {
            this.animationSystem = animationSystem;
            this.brakingSystem = brakingSystem;
            this.acceleratingSystem = acceleratingSystem;
            this.renderSystem = renderSystem;
            routineQueue = new Queue<Action>();
        }

        public void Start(int reel, Monosyne.Vector2D velocity, float time)
        {
            // The lambda captures reel, velocity and time as they are when Start is called, so the
            // queued call uses those values even though it runs later.
            Action action = () => acceleratingSystem.StartReel(reel, velocity, time);
            routineQueue.Enqueue(action);
        }

        public void StartEntity(int reel, int line, Monosyne.Vector2D velocity, float time)
        {
            Action action = () => acceleratingSystem.StartEntity(reel, line, velocity, time);
            routineQueue.Enqueue(action);
        }
        public void ChangeVelocity(int reel, Monosyne.Vector2D velocity, float time)
        {
            Action action = () => acceleratingSystem.AccelerateReel(reel, velocity, time);
            routineQueue.Enqueue(action);
        }

        public void Stop(int reel)
        {
            Action action = () => brakingSystem.StopReel(reel);
            routineQueue.Enqueue(action);
        }

        public void StopEntity(int reel, int line)
        {
            Action action = () => brakingSystem.StopEntity(reel, line);
            routineQueue.Enqueue(action);
        }

        public void SetVisible(Entity entity, bool isVisible)
        {
            routineQueue.Enqueue(() => renderSystem.SetVisible(entity, isVisible));
        }

        public void StartAnimation(Entity entity, String animation, Action onAnimEnded)
        {
            Action action = () => animationSystem.StartAnimation(entity, animation, onAnimEnded);
            routineQueue.Enqueue(action);
        }

        public void StopAnimation(Entity entity, String animation) 
        {
            Action action = () => animationSystem.StopAnimation(entity, animation);
            routineQueue.Enqueue(action);
        }

        public void StopAllAnimations()
        {
            Action action = () => animationSystem.StopAllAnimations();
            routineQueue.Enqueue(action);
        }

        /// <summary>
        /// Lets callers queue any action, which then runs in sequence with the other queued
        /// commands.
        /// </summary>
        public void Execute(Action routine) {
            routineQueue.Enqueue(routine);
        }

        public override void Update(GameTime time)
        {
            // Count is checked on every pass, so an action that enqueues another during Update has
            // that new action run in the same call. An action that keeps re-enqueueing itself
            // would keep this loop running. Each action is dequeued before it is invoked, so if
            // one throws, it is gone and the remaining actions stay queued for the next Update.
            while (routineQueue.Count > 0)
            {
                routineQueue.Dequeue()();
            }
        }
    }
}
