/*
 * Plays the reel-multiplier animation after each spin and keeps the multiplier displays in step
 * with the bet. On the first entry into the init-game state it loads the multiplier objects and
 * refreshes them, and each of the three bet events refreshes them again. Run does nothing when the
 * current or previous response has respins. Otherwise it plays the free-spin animation while free
 * spins are active, or else the regular one, and holds the runner's awaiter until the animation's
 * Done fires.
 */
using System;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotCommon.Slot262.Config;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.FeatureBet;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.FreeSpins;
using TelmeRia.Slot.Slot.Slot221;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Ext.Utils;
using Slots.Common;
using Slots.Common.RuntimeExceptions;

namespace TelmeRia.Slot.Slot.Slot262.ReelMultiplier
{
    internal class Slot262ReelMultiplierComponent : ListenerSlotComponent, IRunnerComponent,
        IListener<BetChanged>,
        IListener<FeatureBetEvents.BetChanged>,
        IListener<Slot221Events.BetFeatureSelected>
    {
        private readonly ISlot262RegularConfig _config;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ISlot262ReelMultiplierController _multiplierController;
        private readonly IGameStateMachine<SpinResponse> _stateMachine;
        
        private readonly ActionActivator _actionActivator;
        private readonly IActivityFreeSpinsDetector _fsDetector = new FreeSpinsActivityEngineDetector();
        
        public Slot262ReelMultiplierComponent(
            ISlot262RegularConfig config,
            IResponseProvider<SpinResponse> responseProvider,
            ISlot262ReelMultiplierController multiplierController,
            IGameStateMachine<SpinResponse> stateMachine,
            IFramePulse framePulse)
        {
            _config = config;
            _responseProvider = responseProvider;
            _multiplierController = multiplierController;
            _stateMachine = stateMachine;
            // Runs one action at a time on the frame pulse; Run replaces its action on every spin.
            _actionActivator = new ActionActivator(framePulse, null);
        }
        
        
        public override void Subscribe()
        {
            base.Subscribe();
            
            _stateMachine.GetInitGame().Entered += OnInitialize;
        }

        /// <summary>
        /// Unsubscribes first, so the load runs only on the first init entry. The object count is
        /// reels times lines: 5 reels and 3 lines load 15. A cancelled load ends quietly and skips
        /// the refresh.
        /// </summary>
        private async void OnInitialize()
        {
            _stateMachine.GetInitGame().Entered -= OnInitialize;
            try
            {
                await
                    _multiplierController.LoadRegularMultipliersObjectsAsync(_config.ReelCount * _config.LineCount);
                _multiplierController.UpdateAll();
            }
            catch (OperationCanceledException)
            {
                
            }
        }

        public void Handle(BetChanged e)
        {
            _multiplierController.UpdateAll();
        }

        public void Handle(FeatureBetEvents.BetChanged e)
        {
            _multiplierController.UpdateAll();
        }

        public void Handle(Slot221Events.BetFeatureSelected e)
        {
            _multiplierController.UpdateAll();
        }

        public void Run(Awaiter<bool> awaiter)
        {
            var response = _responseProvider.Current;
            var prevResponse = _responseProvider.Previous;
            
            // No multiplier animation runs while a respin round is active or has just ended. The
            // awaiter is never taken here, so the runner carries on at once.
            if (response.ReSpinCount > 0 || prevResponse.ReSpinCount > 0)
            {
                return;
            }
            
            if (_fsDetector.IsActive(null, response, prevResponse))
            {
                // The flag from IsLastFreeSpin is passed on to the controller, which builds the
                // matching free-spin animation.
                var animation = _multiplierController.GetFreeSpinsMultiplierAnimation(
                    _fsDetector.IsLastFreeSpin(response, prevResponse));
                // The reference is taken before the animation starts and released once on Done, so
                // the runner waits until the animation finishes.
                awaiter.AddRef();
                EventUtils.SubscribeFireOnceEvent(
                    a => animation.Done += a,
                    a => animation.Done -= a,
                    () =>
                    {
                        awaiter.Release();
                    });
                // Stopping first drops any action still running before the new one is assigned and
                // started.
                _actionActivator.Stop();
                _actionActivator.Action = animation;
                _actionActivator.Start();
                return;
            }
            {
                // Reached only when neither respins nor free spins apply: the base-game multiplier
                // animation, handled in the same way.
                var animation = _multiplierController.GetRegularMultiplierAnimation();
                awaiter.AddRef();
                EventUtils.SubscribeFireOnceEvent(
                    a => animation.Done += a,
                    a => animation.Done -= a,
                    () =>
                    {
                        awaiter.Release();
                    });
                _actionActivator.Stop();
                _actionActivator.Action = animation;
                _actionActivator.Start();
            }
        }
    }
}
