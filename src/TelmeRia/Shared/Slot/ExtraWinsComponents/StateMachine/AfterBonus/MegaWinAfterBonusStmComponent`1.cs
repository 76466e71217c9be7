using Slots.Common;
using TelmeRia.Core.BaseGame.GenericStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;

namespace TelmeRia.Shared.Slot.ExtraWinsComponents.StateMachine.AfterBonus
{
    /// <summary>
    /// The mega win of MegaWinStmComponent, also after a bonus round. Besides the state, the win a bonus round ends with (the last BonusExtraWin
    /// of the round) is sent when the bonus, or its recovery, is left.
    /// </summary>
    public class MegaWinAfterBonusStmComponent<TResponse> : MegaWinStmComponent<TResponse>, IListener<SlotEvents.BonusExtraWin>
        where TResponse : SpinResponse
    {
        private ExtraWinType _bonusWinType;

        public MegaWinAfterBonusStmComponent(IGameStateMachine<TResponse> stm) : base(stm)
        {
        }

        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.EventAggregator.AddListener(this);
            GameStateMachine.Bonus.ParamedExited += OnBonusExited;
            GameStateMachine.BonusRecovery.ParamedExited += OnBonusExited;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                MachineEnvironment.EventAggregator.RemoveListener(this);
                GameStateMachine.Bonus.ParamedExited -= OnBonusExited;
                GameStateMachine.BonusRecovery.ParamedExited -= OnBonusExited;
            }

            base.Unsubscribe();
        }

        public void Handle(SlotEvents.BonusExtraWin message)
        {
            _bonusWinType = message.WinType;
        }

        private void OnBonusExited(SpinResponse current, SpinResponse previous)
        {
            var winType = _bonusWinType;
            _bonusWinType = ExtraWinType.None;
            if (IsWinType(winType))
                SendWinAsync();
        }
    }
}
