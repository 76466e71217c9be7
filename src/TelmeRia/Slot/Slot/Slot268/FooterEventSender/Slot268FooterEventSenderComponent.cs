/*
 * Publishes a Win event on the shared event aggregator whenever the game state machine takes one
 * of the transitions or enters one of the states listed in SubscribeWinAmount. The Stop-to-Jackpot
 * transition and the respin condition are looked up by name in the constructor, so both must
 * already be registered when the component is built. During respin phases the collapsing win
 * amount is reported in place of the regular win amount.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Shared.Slot.SlotEventSenders;
using Monosyne.Events;
using Monosyne.Fsm;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot268.FooterEventSender
{
    internal class Slot268FooterEventSenderComponent : FooterEventSenderComponent
    {
        private readonly IGameStateMachine<SpinResponse> _stm;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        private readonly ConditionalResponseTransition<SpinResponse> _stopToJackpot;
        private readonly ICondition _isReSpinsStartOrReSpins;

        public Slot268FooterEventSenderComponent(IGameStateMachine<SpinResponse> stm, IConditionProvider conditionProvider, IResponseProvider<SpinResponse> responseProvider)
        {
            _stm = stm;
            _responseProvider = responseProvider;
            _stopToJackpot = stm.GetTransition<ConditionalResponseTransition<SpinResponse>>("Stop", "Jackpot");
            // Despite the field name, this holds the condition registered as
            // IsReSpinsStartOrEndOrReSpins, which is also true when respins end.
            _isReSpinsStartOrReSpins = conditionProvider.GetCondition<ICondition>("IsReSpinsStartOrEndOrReSpins");
        }

        /// <summary>
        /// Every handler added here has a matching removal in UnSubscribeWinAmount with the same
        /// delegate; adding one without the other keeps the component receiving events after it is
        /// unsubscribed. Entering respins uses the parameterless SendWinInfo, while the scatter
        /// state's ParamedEntered and the transitions use SendWinMessage.
        /// </summary>
        protected override void SubscribeWinAmount()
        {
            _stm.GetStopToRegularSpin().Triggered += SendWinMessage;
            _stm.GetStopToBigWin().Triggered += SendWinMessage;
            _stm.GetStopToMegaWin().Triggered += SendWinMessage;
            _stm.GetStopToRespins().Triggered += SendWinMessage;
            _stm.GetReSpins().Entered += SendWinInfo;
            _stm.GetStopToBeginRespins().Triggered += SendWinMessage;
            _stm.GetEndOfReSpinsToIdle().Triggered += SendWinMessage;
            _stm.GetEndReSpinsToBigWin().Triggered += SendWinMessage;
            _stm.GetEndReSpinsToMegaWin().Triggered += SendWinMessage;
            _stm.GetScatter().ParamedEntered += SendWinMessage;
            _stopToJackpot.Triggered += SendWinMessage;
            _stm.GetStopToFreeSpin().Triggered += SendWinMessage;
            _stm.GetStopToEndFreeSpin().Triggered += SendWinMessage;
        }

        protected override void UnSubscribeWinAmount()
        {
            _stm.GetStopToRegularSpin().Triggered -= SendWinMessage;
            _stm.GetStopToBigWin().Triggered -= SendWinMessage;
            _stm.GetStopToMegaWin().Triggered -= SendWinMessage;
            _stm.GetStopToRespins().Triggered -= SendWinMessage;
            _stm.GetReSpins().Entered -= SendWinInfo;
            _stm.GetStopToBeginRespins().Triggered -= SendWinMessage;
            _stm.GetEndOfReSpinsToIdle().Triggered -= SendWinMessage;
            _stm.GetEndReSpinsToBigWin().Triggered -= SendWinMessage;
            _stm.GetEndReSpinsToMegaWin().Triggered -= SendWinMessage;
            _stm.GetScatter().ParamedEntered -= SendWinMessage;
            _stopToJackpot.Triggered -= SendWinMessage;
            _stm.GetStopToFreeSpin().Triggered -= SendWinMessage;
            _stm.GetStopToEndFreeSpin().Triggered -= SendWinMessage;
        }

        /// <summary>
        /// Discards the event argument so the transition handlers share the same send logic.
        /// </summary>
        private void SendWinMessage(Event e)
        {
            SendWinInfo();
        }

        /// <summary>
        /// The amount is chosen by the respin condition at the moment of sending: while a respin
        /// phase is active CollapsingWinAmount is sent, otherwise WinAmount. FreeSpinsAmount is
        /// sent in both cases.
        /// </summary>
        private void SendWinInfo()
        {
            var response = _responseProvider.Current;
            var messageBus = MachineEnvironment.EventAggregator;

            if (_isReSpinsStartOrReSpins.IsSatisfied())
            {
                messageBus.SendMessage(new SlotEvents.Win(response.CollapsingWinAmount, response.FreeSpinsAmount));
            }
            else
            {
                messageBus.SendMessage(new SlotEvents.Win(response.WinAmount, response.FreeSpinsAmount));
            }
        }
    }
}
