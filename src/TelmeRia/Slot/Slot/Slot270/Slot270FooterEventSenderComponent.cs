/*
 * Sends footer win messages when the StickIconsState1 state exits, instead of at the base class's
 * default point. The message is skipped when the free-spins-end condition holds.
 */
using TelmeRia.Core.Conditions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.SlotEventSenders;
using TelmeRia.Core.BaseGame.GenericStateMachine;

namespace TelmeRia.Slot.Slot.Slot270
{
    internal class Slot270FooterEventSenderComponent : FooterEventSenderComponent
    {
        private readonly IGameStateMachine<SpinResponse> _stm;
        private readonly IConditionProvider _conditionProvider;

        public Slot270FooterEventSenderComponent(
            IGameStateMachine<SpinResponse> stm,
            IConditionProvider conditionProvider)
        {
            _stm = stm;
            _conditionProvider = conditionProvider;
        }

        protected override void SubscribeWinAmount()
        {
            _stm.GetResponseState(StateNames.StickIconsState1).ParamedExited += SendWinMessage;
        }

        protected override void UnSubscribeFreeSpins()
        {
            // Detaches the same handler from the same state that SubscribeWinAmount attached it
            // to. The two must stay paired.
            _stm.GetResponseState(StateNames.StickIconsState1).ParamedExited -= SendWinMessage;
        }

        protected override void SendWinMessage(SpinResponse current, SpinResponse previous)
        {
            // At the end of free spins no win message is sent for this exit.
            if (_conditionProvider.GetCondition<ICondition>("IsFreeSpinsEnd").IsSatisfied())
            {
                return;
            }
            
            base.SendWinMessage(current, previous);
        }
    }
}
