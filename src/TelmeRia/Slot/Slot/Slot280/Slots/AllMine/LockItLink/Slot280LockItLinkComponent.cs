/*
 * Adapts the shared lock-it-link pieces to this slot's ReSpinsMode3. The component exposes
 * Activate, Deactivate and RecoveryAsync, so the re-spins controller switches lock-it-link on and
 * off. The animation controller factory places item animations under a scene holder node, using
 * the reel layout of the first ReSpinsMode3 engine. The shake effect plays the shake animation of
 * that mode's switcher holder node.
 */
using System;
using System.Linq;
using TelmeRia.Slot.Components.LockItLink;
using TelmeRia.Slot.Components.LockItLink.Rect;
using TelmeRia.Slot.Components.ReelsEffects;
using TelmeRia.Slot.Scene;
using TelmeRia.Slot.Slot.Slot190;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using Monosyne.Scene.V3;
using Slots.Common.StagesBase;
using Monosyne;
using ReelsEngine.V2ToV3Migration;
using System.Threading.Tasks;
using TelmeRia.Slot.Components.CommonInterfaces;

namespace TelmeRia.Slot.Slot.Slot280.Slots.AllMine.LockItLink
{
    internal class Slot280LockItLinkComponent : Slot190LockItLinkComponent, ISlot280LockItLinkActivator
    {
        public Slot280LockItLinkComponent(
            IStageHolder stageHolder,
            IStateController<RectLockItLinkStackItem> stateController,
            IStackItemConverter<RectLockItLinkStackItem> converter,
            IBonusLockItLinkAnimator<Size> animator,
            ILockItLinkConfig config,
            RectBoundleResourceManager boundleResourceManager,
            int reelCount)
            : base(stageHolder, stateController, converter, animator, config, boundleResourceManager, reelCount)
        {
        }

        /// <summary>
        /// ConditionalRecovery is detached from InitGame.Entered after the base subscriptions run,
        /// so entering the initial game state starts no recovery here; recovery happens when the
        /// re-spins controller calls RecoveryAsync after Activate.
        /// </summary>
        public override void Subscribe()
        {
            base.Subscribe();
            
            GameStateMachine.InitGame.Entered -= ConditionalRecovery;
        }

        public void Activate()
        {
            _stateController.IsActive = true;
        }

        /// <summary>
        /// Besides marking the state controller inactive, resets the animator and the bundle
        /// resource manager so the next re-spin session starts without leftover animations.
        /// </summary>
        public void Deactivate()
        {
            _stateController.IsActive = false;
            _animator.Reset();
            _boundleResourceManager.Reset();
        }

        public Task RecoveryAsync() => SynchronizeAsync();
    }
    
    internal class Slot280RectStackItemAnimationControllerFactory : IRectStackItemAnimationControllerFactory
    {
        private readonly RectBoundleResourceManager _resourceManager;
        private readonly Lazy<AbstractNode> _stacksHolder;
        private readonly Lazy<TelmeRia.Core.IReelEngine> _reelEngine;

        public Slot280RectStackItemAnimationControllerFactory(
            ISlotSceneProvider slotSceneProvider,
            Slot280SlotConfigurator slotConfigurator,
            RectBoundleResourceManager resourceManager)
        {
            _resourceManager = resourceManager;
            // Both lookups are deferred to the first CreateAsync, so the scene and engine list
            // only need to exist by then; First throws if no ReSpinsMode3 engine is configured.
            _stacksHolder = new Lazy<AbstractNode>(
              () => slotSceneProvider.SlotScene.FindById<AbstractNode>("lock_it_link_holder"));
            _reelEngine = new Lazy<TelmeRia.Core.IReelEngine>(
                () => slotConfigurator.GetEnginesByMode(Slot280GameMode.ReSpinsMode3).First());
        }

        public async Task<IRectStackItemAnimationController> CreateAsync(RectLockItLinkStackItem item, System.Threading.CancellationToken token)
        {
            // The bundle is requested for the size of the item's bounds and the wait honours the
            // token; Initialize runs before the controller is returned.
            var boundle = await _resourceManager.TakeAsync(item.Bounds.Size(), token);

            var animation = new RectStackItemAnimationController(
                boundle,
                item,
                _reelEngine.Value.ReelConfig,
                _stacksHolder.Value);

            animation.Initialize();

            return animation;
        }
    }
    
    internal class Slot280ShakeReelEffect : IReelsEffect
    {
        private const string ShakeStateName = "shake";
        
        private readonly Lazy<AbstractNode> _shakeEffectNode;

        public Slot280ShakeReelEffect(
            Slot280SlotConfigurator slotConfigurator, ISlotSceneProvider slotSceneProvider)
        {
            // The mode configuration is read eagerly, so a missing ReSpinsMode3 entry throws in
            // the constructor, while the node lookup by holder name waits until the first
            // GetEffectAction.
            var configuraion = slotConfigurator.SlotConfigurations
                .First(x => x.Mode == Slot280GameMode.ReSpinsMode3);

            var holderName = configuraion.SwitcherConfig.HolderName;

            _shakeEffectNode = new Lazy<AbstractNode>(
                () => slotSceneProvider.SlotScene.FindById<AbstractNode>(holderName));
        }

        public Monosyne.Actions.Interval.AbstractIntervalAction GetEffectAction()
        {
            return _shakeEffectNode.Value.GetAnimation(ShakeStateName);
        }
    }
}
