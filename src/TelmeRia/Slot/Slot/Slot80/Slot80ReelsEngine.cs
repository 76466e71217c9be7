/*
 * Replaces the base engine's animation, render and command systems with slot-specific ones,
 * keeping each system's update order.
 */
using TelmeRia.Core;
using TelmeRia.Slot.Common;
using Monosyne;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.Systems;

namespace TelmeRia.Slot.Slot.Slot80
{
    class Slot80ReelsEngine : ReelEngine
    {
        public Slot80ReelsEngine(Game game, IReelsIconsObject iconRenderObject, IReelsIconsObject animIconRenderObject,
            IIconModel iconModel, IReelsConfig config, IIconEnumerator iconEnumerator, bool fixFirstLineShift)
            : base(game, iconRenderObject, animIconRenderObject, iconModel, config, iconEnumerator, fixFirstLineShift)
        {
        }

        protected override void CreateSystems()
        {
            base.CreateSystems();

            // Each replaced system's update order is cached before it is unregistered, then given
            // to its replacement.
            var cachedUpdateOrder = AnimationSystem.UpdateOrder;
            AnimationSystem.Unregister();
            var animationSystem = new Slot80AnimationSystem(EntitiesEngine, IconModel, EntityComponents);
            // The new animation system's start and stop events are wired to the engine's handlers,
            // which the replaced system had been raising.
            animationSystem.OnAnimationStarted += OnAnimationStarted;
            animationSystem.OnAnimationStopped += OnAnimationStopped;
            AnimationSystem = animationSystem;
            AnimationSystem.UpdateOrder = cachedUpdateOrder;
            cachedUpdateOrder = RenderSystem.UpdateOrder;
            RenderSystem.Unregister();
            RenderSystem = new Slot80UpdateRenderSystem(EntitiesEngine, IconModel, IconRenderObject,
                    AnimationIconRenderObject, EntityComponents) {UpdateOrder = cachedUpdateOrder};
            cachedUpdateOrder = CommandSystem.UpdateOrder;
            CommandSystem.Unregister();
            // The command system is rebuilt last because it is constructed with the animation and
            // render systems. Built earlier, it would hold the replaced instances.
            CommandSystem = new CommandSystem(EntitiesEngine, AnimationSystem, BrakingSystem,
                    AccelerationSystem, RenderSystem) {UpdateOrder = cachedUpdateOrder};

            // The new systems are registered only after all three are built.
            RenderSystem.Register();
            CommandSystem.Register();
            AnimationSystem.Register();
        }
    }
}
