/*
 * Base for the slot's sticky wild components; it holds shared scene references and helpers. Load
 * keeps the slot scene and state listener. ProcessEnvironment caches the reel engine and symbol
 * size and builds the actions that send PopupIsOpened and Decelerate. OnGameSceneLoaded finds the
 * sticky holder and background sound, and Initialize adds an icon layer to that holder, so it
 * depends on those earlier steps. It hooks five stop transitions so subclasses can wrap their
 * animations through CreateAnimationActions, and forwards door, fade and sound animations to
 * Slot113DoorOpenerComponent.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.ReelsSceneObjects;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Shared.Slot.StickyIcons;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.SlotCommon;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.ActionParsers;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using XLog;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.BaseGame.GameStateMachine.States;

namespace TelmeRia.Slot.Slot.Slot113
{
    class Slot113BaseWildComponent : StickyIconComponent
    {
        private readonly Slot113DoorOpenerComponent _doorOpenerComponent;
        protected readonly Slot113Config Config;
        protected AbstractIntervalAction DisableControllsAction;
        protected AbstractIntervalAction EnableControllsAction;
        protected SlotStateListener SlotStateListener;
        protected ReelEngine ReelEngine;
        private GameComponent _slotScene;
        protected IconsNode StickyIconsScene;
        protected ContainerNode StickyHolder;
        protected AbstractNode StickyIcon;
        protected ISoundPlayerWrapper BgSound;
        protected Vector2D SymbolSize;

        public Slot113BaseWildComponent(Slot113Config config, Slot113DoorOpenerComponent doorOpenerComponent)
        {
            Config = config;
            _doorOpenerComponent = doorOpenerComponent;
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _slotScene = context.Scene;
            SlotStateListener = (context.GameScene as GraphicsSlotGame).SlotStateListener;
        }

        ActionActivator _actionActivator;

        /// <summary>
        /// Lazily creates one activator on the game's frame pulse. Later calls with an action swap
        /// its action; calls without one return the existing activator unchanged.
        /// </summary>
        protected ActionActivator GetActionActivator(AbstractAction action = null)
        {
            if (_actionActivator == null)
            {
                _actionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse, action);
            }
            else if(action != null)
            {
                _actionActivator.Action = action;
            }

            return _actionActivator;
        }

        public override void Unload(LoadContext context)
        {
            base.Unload(context);

            // Stopping and clearing the activator makes the next GetActionActivator call build a
            // fresh one.
            if (_actionActivator != null)
            {
                _actionActivator.Stop();
                _actionActivator = null;
            }
        }

        public override void ProcessEnvironment()
        {
            base.ProcessEnvironment();
            SymbolSize = MachineEnvironment.ReelConfig.SymbolSize;
            ReelEngine = MachineEnvironment.ReelEngine;
            // Both actions are created once and shared with subclasses through protected fields.
            // Each completes at once and only sends its message.
            DisableControllsAction = new FuncIntervalAction(() =>
            {
                MachineEnvironment.EventAggregator.SendMessage<PopupIsOpened>();
            }, true);


            EnableControllsAction = new FuncIntervalAction(() =>
            {
                MachineEnvironment.EventAggregator.SendMessage<Decelerate>();
            }, true);

        }

        public override void OnGameSceneLoaded(GameComponent scene)
        {
            base.OnGameSceneLoaded(scene);

            StickyHolder = scene.FindById<ContainerNode>("sticky_holder");

            BgSound = MachineEnvironment.SoundsScene.BfSearch<AbstractNode>("crab_bg").ToSoundWrapper();
        }

        public override void Initialize()
        {
            base.Initialize();

            // Each listed transition gets an animation built lazily from the Stop state's current
            // response.
            AddAnimationOnTransition(GameStateMachine.MakeRequestToStopRegularSpin);
            AddAnimationOnTransition(GameStateMachine.MakeRequestToStopBeginFreeSpin);
            AddAnimationOnTransition(GameStateMachine.MakeRequestToStopBonus);
            AddAnimationOnTransition(GameStateMachine.MakeRequestToStopFreeSpin);
            AddAnimationOnTransition(GameStateMachine.MakeRequestToStopScatter);

            // OnInitGameParamEntered unsubscribes itself; an override that skips the base call
            // leaves the handler subscribed.
            GameStateMachine.InitGame.ParamedEntered += OnInitGameParamEntered;

            // Needs StickyHolder from OnGameSceneLoaded and _slotScene from Load. The new layer
            // draws with DrawOrder 2 inside the holder.
            StickyIconsScene = new IconsNode(_slotScene.Game) { DrawOrder = 2 };
            StickyHolder.AddChild(StickyIconsScene);
            StickyIcon = ReelEngine.IconModel.Icon(15, false) as AbstractNode;
        }

        protected virtual void OnInitGameParamEntered(SpinResponse current, SpinResponse previous)
        {
            GameStateMachine.InitGame.ParamedEntered -= OnInitGameParamEntered;
        }

        protected AbstractIntervalAction GetShowFadeAnimation()
        {
            return _doorOpenerComponent.GetShowFadeAnimation();
        }

        protected AbstractIntervalAction GetHideFadeAnimation()
        {
            return _doorOpenerComponent.GetHideFadeAnimation();
        }

        protected AbstractIntervalAction GetDoorOpenAnimation()
        {
            return _doorOpenerComponent.GetDoorOpenAnimation();
        }

        protected AbstractIntervalAction GetDoorCloseAnimation()
        {
            return _doorOpenerComponent.GetDoorCloseAnimation();
        }

        protected void OpenDoor()
        {
            _doorOpenerComponent.OpenDoor();
        }

        protected void CloseDoor()
        {
            _doorOpenerComponent.CloseDoor();
        }

        protected AbstractIntervalAction GetPlaySoundAnimation()
        {
            return _doorOpenerComponent.GetPlaySoundAnimation();
        }

        protected AbstractIntervalAction GetMuteSoundAnimation()
        {
            return _doorOpenerComponent.GetMuteSoundAnimation();
        }

        /// <summary>
        /// The default returns the transition's original animation unchanged. Overrides receive the
        /// response and that original, so they can wrap it or replace it.
        /// </summary>
        protected virtual AbstractIntervalAction CreateAnimationActions(
            SpinResponse spinResponse,
            AbstractIntervalAction baseAnimation)
        {
            return baseAnimation;
        }

        /// <summary>
        /// The existing TransitionAction is captured before SetLazyAnimation, so
        /// CreateAnimationActions still gets the original after the transition's animation is
        /// replaced.
        /// </summary>
        private void AddAnimationOnTransition(IResponseTransition<SpinResponse> transition)
        {
            var baseAnimation = transition.TransitionAction;

            transition.SetLazyAnimation(() => CreateAnimationActions(GameStateMachine.Stop.CurrentResponse, baseAnimation));
        }
    }
}
