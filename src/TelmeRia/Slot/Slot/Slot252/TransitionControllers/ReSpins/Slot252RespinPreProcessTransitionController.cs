/*
 * Builds the action played on the Respins to MakeRequest transition, before each respin is
 * requested. It reads the current response for the active zone and the next zone feature, both
 * looked up from the configured first-unlocked zone id. From those it decides whether the black
 * pearl win and zone unlock animations play or become empty actions. All parts run in one
 * sequence: the zone animations, the jackpot win, the counter update, and finally the start-respin
 * action from the action provider. The next respin therefore starts only after the animations
 * before it in the sequence have run.
 */
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Components;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.Transitions;
using TelmeRia.Slot.RespinsSlot.Transitions;
using TelmeRia.Slot.Slot.Slot137;
using TelmeRia.Slot.Slot.Slot252.Animations;
using TelmeRia.Slot.Slot.Slot252.RespinAnimation;
using TelmeRia.Slot.Slot.Slot252.StickyIcons;
using TelmeRia.Slot.SlotCommon.Slot252;
using Monosyne.Actions.Interval;
using System.Diagnostics.CodeAnalysis;
using Monosyne.Actions;

namespace TelmeRia.Slot.Slot.Slot252.TransitionControllers.ReSpins
{
    /// <summary>
    /// Runs before each respin request: plays any zone advance and jackpot win earned on the last
    /// spin, then starts the next respin.
    /// </summary>
    [ExcludeFromCodeCoverage]
    internal class Slot252RespinPreProcessTransitionController : TransitionControllerBase
    {
        private readonly Slot252Config _config;
        private readonly ISlot252SlotActionProvider _startActionProvider;
        private readonly ISlot137RespinCounterPanel _counterPanel;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ISlot252StickyController _stickyController;
        private readonly ISlot252RespinAnimationController _respinAnimationController;

        public Slot252RespinPreProcessTransitionController(
            Slot252Config config,
            ISlot252SlotActionProvider startActionProvider,
            ISlot137RespinCounterPanel counterPanel,
            IResponseProvider<SpinResponse> responseProvider,
            ISlot252StickyController stickyController,
            ISlot252RespinAnimationController respinAnimationController)
        {
            _config = config;
            _startActionProvider = startActionProvider;
            _counterPanel = counterPanel;
            _responseProvider = responseProvider;
            _stickyController = stickyController;
            _respinAnimationController = respinAnimationController;
        }

        internal override AbstractIntervalAction BuildTransitionAction()
        {
            // Zones are compared as ordered values. For example, active zone 1 and next zone 2
            // play both animations, while equal values play neither.
            var activeZone = _responseProvider.Current.GetActiveGameZone(_config.Respins.RespinFirstUnLockedZoneId);
            var nextZone = _responseProvider.Current.GetNextGameZoneFeature(_config.Respins.RespinFirstUnLockedZoneId);

            // Same zone rule as the end of respins: animations play only when the next zone is
            // above the active one.
            var blackPearlsWinAnimation = nextZone > activeZone
                                              ? _stickyController.GetBlackPearlsWinAnimation(activeZone)
                                              : new EmptyIntervalAction();

            // The black pearl win is built for the active zone, and the unlock for the next zone,
            // the one the response moves into.
            var zoneUnlockAnimation = nextZone > activeZone
                                          ? _respinAnimationController.GetZoneUnlockAnimation(nextZone)
                                          : new EmptyIntervalAction();

            // Built eagerly here, unlike the lazy factory used at the end of the round, so its
            // state is read before the zone animations run.
            var showJackpotWinAction = _stickyController.GetShowJackpotWinAnimation();

            // The counter shows ReSpinCount minus one, with sound. A response with 3 respins shows
            // 2, because the count already drops for the respin about to start. The lambda reads
            // Current when that step runs, not when the sequence is built.
            return new SequenceInterval(
                blackPearlsWinAnimation,
                zoneUnlockAnimation,
                showJackpotWinAction,
                new FuncIntervalAction(() => _counterPanel.ManualUpdate(_responseProvider.Current.ReSpinCount - 1, playSound: true)),
                _startActionProvider.GetStartRespinAction());
        }

        protected override TransitionIndex GetTransitionIndex()
        {
            // Unlike the other transitions here, RespinsToMakeRequest is not generic over
            // SpinResponse.
            return TransitionIndex.FromType<RespinsToMakeRequest>("Respins", "MakeRequest");
        }
    }
}
