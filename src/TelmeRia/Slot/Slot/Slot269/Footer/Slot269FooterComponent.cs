/*
 * Adapts the shared total-win footer to respins through two named conditions, which are fetched in
 * Initialize; Initialize must therefore run before any handler fires. Each time the state machine
 * enters MakeRequest during respins, the footer is put into busy-stop mode. Per-spin win updates
 * are dropped once the respin-end condition holds, and decelerate handling is skipped while
 * respins run. SetTotalWin lets outside code write a total directly.
 */
using TelmeRia.Slot.Slot.Slot253.Footer;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Shared.Slot.SlotCommon;
using TelmeRia.Slot.Events.RespinEvents;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.Conditions;
using System;

namespace TelmeRia.Slot.Slot.Slot269.Footer
{
    internal class Slot269FooterComponent : FooterWithTotalWinComponent<Slot269Footer>, ITotalWinController
    {
        private readonly IConditionProvider _conditions;
        private readonly IGameStateMachine<SpinResponse> _stm;

        private ICondition _respinCondition;
        private ICondition _respinEndCondition;

        public Slot269FooterComponent(IConditionProvider conditions, IGameStateMachine<SpinResponse> stm)
        {
            _conditions = conditions;
            _stm = stm;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // Unsubscribe removes this handler before calling base, which reverses the order used
            // here.
            _stm.GetMakeRequest().Entered += CheckRespins;
        }

        public override void Unsubscribe()
        {
            _stm.GetMakeRequest().Entered -= CheckRespins;
            base.Unsubscribe();
        }

        public override void Initialize()
        {
            base.Initialize();
            _respinCondition = _conditions.GetCondition<ICondition>("IsReSpins");
            _respinEndCondition = _conditions.GetCondition<ICondition>("IsReSpinsEnd");
        }

        private void CheckRespins()
        {
            if (_respinCondition.IsSatisfied())
            {
                _footer.ToBusyStop();
            }
        }

        protected override void SetWin(long count, long winAmount)
        {
            // Once the respin-end condition holds, this path leaves the footer's win figure
            // unchanged.
            if (!_respinEndCondition.IsSatisfied())
            {
                _footer.SetWin(count, winAmount);
            }
        }

        public void SetTotalWin(long value)
        {
            // The total is passed as both the count and the amount, so both show the same value.
            Footer.SetWin(value, value);
        }

        public override void Handle(TelmeRia.Slot.Events.ReelsEvents.Decelerate message)
        {
            if (!_respinCondition.IsSatisfied())
            {
                base.Handle(message);
            }
        }
    }
}
