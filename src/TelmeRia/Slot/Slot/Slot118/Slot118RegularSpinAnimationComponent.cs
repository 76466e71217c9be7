/*
 * Builds the post-spin animation for the Slot118 multi-engine reels, including mini-slot win
 * handling and the handoff to an engine switch. When the main engine stays active for this spin
 * and the next, it uses the base line animation. Otherwise it runs a series made of an optional
 * mini-slot win animation, a jackpot payout step, a one-second pause and a
 * SwitchEngineAllowedEvent. Slot118ReelEngineComponent handles that event by resuming the state
 * machine. Stop actions are built per engine with Slot118-specific anticipation.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.MultiEngine;
using TelmeRia.Slot.MultiEngine.Actions.Lines;
using TelmeRia.Shared.Slot;
using TelmeRia.Slot.Slot.Slot118.Events;
 using Monosyne.Components;
 using Monosyne.Actions;
 using Monosyne.Actions.Interval;
 using Monosyne.Events;
using Monosyne.Ext.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
 using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot118
{
    internal class Slot118RegularSpinAnimationComponent : MultiEngineRegularSpinAnimationComponent
    {
        private readonly Slot118Config _customGameConfig;
        private readonly Slot118MiniSlotAnimator _miniSlotWinAnimator;
        private readonly Slot118MiniSlotWinManager _miniSlotWinManager;
        private readonly Slot118GameZoneManager _gameZoneManager;
        private readonly IList<ILandingAnimator> _landingAnimators;
        private Slot118GameStateMachine<SpinResponse> _stateMachine;

        public Slot118RegularSpinAnimationComponent(Slot118Config customGameConfig, Slot118MiniSlotAnimator
                miniSlotWinAnimator, Slot118MiniSlotWinManager miniSlotWinManager,
            Slot118GameZoneManager gameZoneManager, IList<ILandingAnimator> landingAnimators)
        {
            _customGameConfig = customGameConfig;
            _miniSlotWinAnimator = miniSlotWinAnimator;
            _miniSlotWinManager = miniSlotWinManager;
            _gameZoneManager = gameZoneManager;
            _landingAnimators = landingAnimators;
        }

        protected override Core.BaseGame.GameStateMachine.IGameStateMachine<SpinResponse> GetStateMachineInternal()
            => _stateMachine = MachineEnvironment.GetGameStateMachine<Slot118GameStateMachine<SpinResponse>>();

        public override void Initialize()
        {
            base.Initialize();
            // The switch-to-idle transition builds its animation from the response at trigger
            // time, always using the regular sound model.
            _stateMachine.SwitchEngineToIdle.SetLazyAnimation(r => GetLineAnimation(r, GetRegularSoundModel()));
        }

        protected override AbstractIntervalAction CreateLineAnimation(SpinResponse response,
            IReelSoundModel soundModelFactory)
        {
            var activeGameZone = _reelEngines.IndexOf(_reelEngines.FirstOrDefault(x => x.Active));
            // Returns an empty action when no engine is active, and also during regular free
            // spins. The auto-spin path below checks only the first case.
            if (activeGameZone == -1 || _slotState.IsRegularFreespins)
                return new EmptyIntervalAction(0);

            if (_gameZoneManager.IsMainEngineActiveForCurrentAndNextSpin)
            {
                return base.CreateLineAnimation(response, MachineEnvironment.RegularSpinSoundModel);
            }

            // The zone comes from the zone manager, while the engine index comes from the active
            // flag on the reel engines; both are passed on.
            return GetSwitchEngineAction(response, soundModelFactory, _gameZoneManager.ActiveGameZone, activeGameZone);
        }

        protected override AbstractIntervalAction CreateAutoSpinsLineAnimation(SpinResponse response,
            IReelSoundModel soundModelFactory)
        {
            var activeGameZone = _reelEngines.IndexOf(_reelEngines.FirstOrDefault(x => x.Active));
            if (activeGameZone == -1)
                return new EmptyIntervalAction(0);

            if (_gameZoneManager.IsMainEngineActiveForCurrentAndNextSpin)
            {
                return base.CreateAutoSpinsLineAnimation(response, soundModelFactory);
            }

            return GetSwitchEngineAction(response, soundModelFactory, _gameZoneManager.ActiveGameZone, activeGameZone);
        }

        private AbstractIntervalAction GetSwitchEngineAction(SpinResponse response, IReelSoundModel soundModelFactory,
            int activeGameZone, int activeEngineIndex)
        {
            var actions = new List<AbstractIntervalAction>();
            /*
               Has mini-slot
             */
            if (activeGameZone > 0)
            {
                // activeEngineIndex selects the sub-view reels and the jackpot icon; GetWinType
                // gives None for engine 0.
                var winType = _miniSlotWinManager.GetWinType(activeEngineIndex, response,
                    _responseHolder.SubViewReels[activeEngineIndex]);
                // A jackpot shows the panel value, converted to a 0-based index: zone 2 reads
                // entry 1. Any other result shows the spin's win amount.
                var winAmt = winType == MiniSlotWinType.Jackpot
                    ? _miniSlotWinManager.GetJackpotValue(activeGameZone - 1)
                    : response.WinAmount;
                // The base auto-spin line animation is used here as the inner win animation on
                // both the regular and the auto-spin path.
                actions.Add(_miniSlotWinAnimator.GetMiniSlotWinningAction(activeGameZone,
                    base.CreateAutoSpinsLineAnimation(response, soundModelFactory), activeEngineIndex, winAmt, winType));
                // The jackpot is won by this step of the series, once the win animation has
                // finished.
                actions.Add(new FuncIntervalAction(() =>
                {
                    if (winType == MiniSlotWinType.Jackpot)
                    {
                        _miniSlotWinManager.WinJackpot(activeGameZone);
                    }
                }, true));
            }

            // A one-second pause before the switch is allowed, in both the mini-slot and the
            // non-mini-slot case.
            actions.Add(new EmptyIntervalAction(1000));
            actions.Add(new FuncIntervalAction(() =>
            {
                MachineEnvironment.EventAggregator.SendMessage(new Slot118Events.SwitchEngineAllowedEvent());
            }, true));
            return new SeriesAction(actions);
        }

        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse r)
        {
            // Landing animators are prepared from the stop response before the stop actions that
            // use them are built.
            Components.LandingAnimator.BaseLandingAnimator.ProcessResponse(GameStateMachine.Stop, _landingAnimators);
            // One stop action per engine, each with that engine's view reels, spin config,
            // anticipation config and an anticipation helper sized to its reel count.
            return _reelEngines.CreateAnticipationAllEnginesSeriesAction(_gameConfigs, i =>
                new Slot118SlotStopAction(i, _reelEngines[i],
                    _responseHolder.SubViewReels[i],
                    _slotState.GetSpinConfig(_gameConfigs[i]),
                    _gameConfigs[i].AnticipationConfig,
                    GetRegularSoundModel(),
                    MachineEnvironment.AnticipatorActivator[i],
                    _landingAnimators,
                    new Slot118AnticipationHelper(_reelEngines[i].ReelConfig.ReelCount, _customGameConfig)));
        }
    }
}
