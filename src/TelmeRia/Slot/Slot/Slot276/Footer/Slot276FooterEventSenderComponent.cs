/*
 * Sends footer win messages for slot 276 whenever the game state machine enters the regular-spin,
 * big-win, mega-win or "Progressive" state. Each message uses the current and previous spin
 * responses from the response provider. Before the base sender runs, two conditions are checked,
 * and the message is dropped if either is satisfied. Subscribing and unsubscribing must cover the
 * same four states so that no handler stays attached.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Events;
using TelmeRia.Slot.SlotCommon.GameStateMachine;
using Monosyne.Content.MTState;
using TelmeRia.Core.BaseGame.Configuration;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Core.BaseGame.StateMachine.DungeonStateMachine;
using TelmeRia.Core.BaseGame.StateMachine.DungeonStateMachine.States;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using Monosyne.Fsm;
using TelmeRia.Core.BaseGame.GameStateMachine.States;

namespace TelmeRia.Slot.Slot.Slot276.Footer
{
    internal class Slot276FooterEventSenderComponent : FooterEventSenderComponent
    {
        private readonly IGameStateMachine<SpinResponse> _stm;
        private readonly IResponseProvider<SpinResponse> _responseProvider;
        /// <summary>
        /// Both conditions are resolved once, in the constructor, and are queried again on every
        /// win message.
        /// </summary>
        private readonly ICondition _isFsEnd;
        private readonly ICondition _isMultipleFeatureEnd;

        public Slot276FooterEventSenderComponent(IGameStateMachine<SpinResponse> stm,
                                                 IConditionProvider conditionProvider,
                                                 IResponseProvider<SpinResponse> responseProvider)
        {
            _stm = stm;
            _responseProvider = responseProvider;
            _isMultipleFeatureEnd = conditionProvider.GetCondition<ICondition>("IsMultipleFeatureEnd");
            _isFsEnd = conditionProvider.GetCondition<ICondition>("IsMultipleFeatureEnd");
        }

        /// <summary>
        /// The three win states raise ParamedEntered and the Progressive state raises Entered, and
        /// all four route to the parameterless SendWinMessage. UnSubscribeWinAmount must mirror
        /// this list exactly, because an extra += would send the message twice.
        /// </summary>
        protected override void SubscribeWinAmount()
        {
            _stm.GetRegularSpin().ParamedEntered += SendWinMessage;

            _stm.GetBigWin().ParamedEntered += SendWinMessage;

            _stm.GetMegaWin().ParamedEntered += SendWinMessage;

            _stm.GetState<ResponseState<SpinResponse>>("Progressive").Entered += SendWinMessage;
        }

        protected override void UnSubscribeWinAmount()
        {
            _stm.GetRegularSpin().ParamedEntered -= SendWinMessage;

            _stm.GetBigWin().ParamedEntered -= SendWinMessage;

            _stm.GetMegaWin().ParamedEntered -= SendWinMessage;

            _stm.GetState<ResponseState<SpinResponse>>("Progressive").Entered -= SendWinMessage;
        }

        /// <summary>
        /// Adapts state-entry events to the response-based overload by reading the responses at the
        /// moment the state is entered.
        /// </summary>
        private void SendWinMessage()
        {
            SendWinMessage(_responseProvider.Current, _responseProvider?.Previous);
        }

        protected override void SendWinMessage(SpinResponse current, SpinResponse previous)
        {
            // If either condition holds on this state entry, the method returns and no win message
            // is sent; otherwise the base sender handles it.
            if (_isMultipleFeatureEnd.IsSatisfied() || _isFsEnd.IsSatisfied())
            {
                return;
            }

            base.SendWinMessage(current, previous);
        }

        private void SendDecelerateMessage(Event e)
        {
            SendDecelerateMessage();
        }


    }
}
