/*
 * Plays the Slot58 phoenix wild sequence as a runner step after a spin stops. If the last reel of
 * the current response holds icon 2, it shows the "wild_phoenix" scene and sends a popup-opened
 * message. It then enters the scene's "anim" state and times a wild animation plan from
 * Slot58ActionPlanBuilder against that state, releasing the awaiter when the plan ends. Load has
 * to come before Initialize, because Initialize reads the game environment that Load stores.
 * Subscribe hooks a reset of the phoenix scene to every entry into MakeRequest.
 */
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Events;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.ContentResources;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot58
{
    internal class Slot58WildActivatorComponent : CommonWildActivatorComponent, IRunnerComponent
    {
        private IGameConfig _gameConfig;
        private ControlNode _phoenixScene;
        private Slot58ActionPlanBuilder _actionPlanBuilder;
        private GameEnvironment _gameEnvironment;
        /// <summary>
        /// Holds the plan started by the most recent Run. It stays set between runs and is cleared
        /// only on Unload.
        /// </summary>
        private ActionActivator _actionActivator;

        public Slot58WildActivatorComponent(int slotColumns, IEnumerable<IconDescr> wildIndexes)
            : base(slotColumns, wildIndexes, SymbolPriority.Wild, null, null)
        {
        }

        public override void Load(SlotCommon.LoadContext context)
        {
            base.Load(context);
            _gameConfig = context.ReelsGame.GameConfig;
            _gameEnvironment = context.GameEnvironment;
        }

        public override void Unload(SlotCommon.LoadContext context)
        {
            base.Unload(context);
            _actionActivator = null;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // Each new request returns the phoenix scene to its "empty" state and deinitializes
            // it. Run initializes it again when a phoenix lands.
            GameStateMachine.MakeRequest.Entering += ResetPhoenixScene;
        }

        public override void Unsubscribe()
        {
            GameStateMachine.MakeRequest.Entering -= ResetPhoenixScene;
            base.Unsubscribe();
        }

        public override void Initialize()
        {
            base.Initialize();
            _phoenixScene = _scene.FindById<ControlNode>("wild_phoenix");
            _actionPlanBuilder = _gameEnvironment.GetActionPlanBuilder<Slot58ActionPlanBuilder>();
        }

        private void ResetPhoenixScene()
        {
            _phoenixScene.StateMachine.SendEvent(new ParamEvent<string>("empty"));
            _phoenixScene.Deinitialize();
        }

        protected override IReelAnimationActivator CreateWildActivator(GameEnvironment gameEnvironment, Monosyne.Components.GameComponent[][] wilds,
            Monosyne.Components.GameComponent animIconHolder, IReelAnimationNameConvention nameConvention = null)
        {
            // Any convention passed in is replaced, so Slot58 wilds always use the phoenix names.
            nameConvention = new PhoenixWildNameConvention();
            return new Slot58WildActivator(wilds, gameEnvironment.ReelConfig.SymbolSize, animIconHolder, _wildIndexes, nameConvention);
        }

        public void Run(Awaiter<bool> awaiter)
        {
            // Without a response the awaiter is neither referenced nor released.
            var response = GameStateMachine.Stop.CurrentResponse;
            if (response != null)
            {
                // The reference taken here has to be released once, either by the plan's Done
                // event or by the check after the loop.
                awaiter.AddRef();
                var phoenixWild = 2;
                var viewReels = GameStateMachine.Stop.CurrentResponse.ViewReels;
                // Only the last reel is searched, and the loop stops at the first match.
                var lastReel = viewReels[viewReels.Count - 1];
                foreach (var icon in lastReel)
                {
                    if (icon == phoenixWild)
                    {
                        _phoenixScene.Initialize();
                        MachineEnvironment.EventAggregator.SendMessageAsync<SlotEvents.PopupIsOpened>();
                        var currentState = _phoenixScene.StateMachine.FindStateById<Monosyne.Fsm.AbstractState>("anim");
                        // The response's own ViewReels are passed in, so any reels the builder
                        // fills with wilds are changed in the response too.
                        var syncWildActionPlan =
                            _actionPlanBuilder.BuildWildAnimation(response.WinLines, response.ViewReels, _gameConfig.RegularSpinConfig, _gameEnvironment.RegularSpinSoundModel);
                        // The delay starts as the duration of the "anim" state's enter action.
                        // When the wild plan has any duration, the delay is halved. For example,
                        // an 1000 ms enter action with an 800 ms plan gives a 500 ms delay, so the
                        // wilds begin midway through the phoenix animation.
                        var delay = new EmptyIntervalAction(0)
                        {
                            DurationInMilliseconds = currentState.EnterAction.DurationInMilliseconds
                        };
                        var action = new SequenceInterval(delay, syncWildActionPlan);
                        if (syncWildActionPlan.DurationInMilliseconds > 0)
                        {
                            delay.DurationInMilliseconds = delay.DurationInMilliseconds / 2;
                        }

                        action.Done += awaiter.Release;
                        _actionActivator = new ActionActivator(_scene.GetFramePulse(), action);
                        _actionActivator.Start();
                        _phoenixScene.StateMachine.SendEvent(new ParamEvent<string>(currentState.Id));
                        break;
                    }
                }

                // This releases the awaiter when no activator has been started yet, or when the
                // stored activator's action has already finished, as it has after a previous run
                // when no phoenix landed this time.
                if (_actionActivator == null || _actionActivator.Action.IsDone)
                {
                    awaiter.Release();
                }
            }
        }
    }
}
