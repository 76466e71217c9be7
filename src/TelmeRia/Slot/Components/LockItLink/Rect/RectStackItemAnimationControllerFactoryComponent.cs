/*
 * Builds animation controllers for rectangular lock-it-link stacks. Initialize reads the
 * multi-engine environment and finds the lock_it_link_holder node in the game scene. CreateAsync
 * then awaits a bundle sized to the stack's bounds from the resource manager and wraps it with the
 * reel config and that holder. It initializes the controller, which attaches it under the holder
 * before it is returned. Initialize must run before CreateAsync.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.MultiEngine;
using Monosyne;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Components.LockItLink.Rect
{
    internal class RectStackItemAnimationControllerFactoryComponent : SlotComponent, IRectStackItemAnimationControllerFactory
    {
        private readonly RectBoundleResourceManager _resourceManager;
        private MultiEngineMachineEnvironment _machineEnvironment;
        private AbstractNode _stacksHolder;

        public RectStackItemAnimationControllerFactoryComponent(RectBoundleResourceManager resourceManager)
        {
            _resourceManager = resourceManager;
        }

        public override void Initialize()
        {
            base.Initialize();
            _machineEnvironment = (MultiEngineMachineEnvironment)MachineEnvironment;

            _stacksHolder = _machineEnvironment.GameScene.FindById<AbstractNode>("lock_it_link_holder");
        }

        public async Task<IRectStackItemAnimationController> CreateAsync(RectLockItLinkStackItem item, CancellationToken token)
        {
            // Bundles are requested by the width and height of the stack's bounds, for example 2
            // by 2 for a four-cell square stack.
            var boundle = await _resourceManager.TakeAsync(item.Bounds.Size(), token);
            var controller = new RectStackItemAnimationController(boundle, item, _machineEnvironment.ReelEngine.ReelConfig, _stacksHolder);
            controller.Initialize();

            return controller;
        }
    }
}
