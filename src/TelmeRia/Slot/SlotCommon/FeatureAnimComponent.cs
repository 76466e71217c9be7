/*
 * Base for environment components that run feature animations over the reels. Load caches the
 * response wrapper, game scene, scene and resource factory. ProcessEnvironment then adds the reel
 * config and icon renderer from MachineEnvironment. Unload drops most of these references, and
 * Dispose releases the feature holder if one is set. OnAnimStart and OnAnimDone are empty hooks
 * that derived components can override.
 */
using Monosyne;
using Monosyne.Components;
using Monosyne.Prefabs;
using Monosyne.Scene.V3;
using Slots.Common.Machines;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Core.Icons;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using TelmeRia.Slot.Cards.Machine.SVAD;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.GameMechanics.Logic;
using TelmeRia.Core;
using TelmeRia.Slot.Common.SuperStack;
using TelmeRia.Core.BaseGame.GameStateMachine.Component;
using TelmeRia.Core.ReelsSceneObjects;
using ReelsEngine;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Machines.Slot15;
using TelmeRia.Can.EnvironmentComponents;

namespace TelmeRia.Slot.SlotCommon
{
    internal class FeatureAnimComponent : EnvironmentComponent
    {
        protected SlotFeatureHolder _featureHolder;
        protected ResponseWrapper _responseWrapper;
        protected GraphicsSlotGame _gameScene;
        protected GameComponent _iconRendererObject;
        protected IReelsConfig _reelConfig;
        protected IResourceFactory _resourceFactory;
        protected GameComponent _scene;

        public override void ProcessEnvironment()
        {
            // Read here rather than in Load, from MachineEnvironment; members that use the reel
            // config or icon renderer need ProcessEnvironment to have run.
            _reelConfig = MachineEnvironment.ReelEngine.ReelConfig;
            _iconRendererObject = MachineEnvironment.IconRenderObject.GameComponent;
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _responseWrapper = context.ResponseWrapper;
            // The as cast yields null when the scene is not a GraphicsSlotGame, so code using
            // _gameScene has to allow for null.
            _gameScene = context.GameScene as GraphicsSlotGame;
            _scene = context.Scene;
            _resourceFactory = context.ResourceFactory;
        }

        public override void Unload(LoadContext context)
        {
            // References are cleared before base.Unload runs.
            _responseWrapper = null;
            _gameScene = null;
            _iconRendererObject = null;
            _reelConfig = null;
            _scene = null;
            base.Unload(context);
        }

        protected virtual void OnAnimStart(GameComponent holder)
        {
        }

        protected virtual void OnAnimDone(GameComponent holder)
        {
        }

        public override void Dispose()
        {
            if (_featureHolder != null)
            {
                _featureHolder.Dispose();
                // Set to null after disposal, so a second Dispose call does not dispose the holder
                // again.
                _featureHolder = null;
            }
            base.Dispose();
        }
    }
}
