/*
 * Remembers the win type from BonusExtraWin events. Whenever the Bonus or BonusRecovery state
 * exits, it passes that type to the extra win controller together with the machine's cancellation
 * token, then clears it. Subscribe must run before either exit, because it hooks the listener and
 * both exit handlers.
 */
using Slots.Common;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Slot.Components;

namespace TelmeRia.Shared.Popups.MegaWin
{
    /// <summary>
    /// The extra win a bonus round ends with: the last BonusExtraWin of the round is played by the
    /// extra win controller when the bonus, or its recovery, is left.
    /// </summary>
    public class ExtraWinAfterBonusComponent : SlotComponent, IListener<SlotEvents.BonusExtraWin>
    {
        private readonly IExtraWinController _extraWinController;
        /// <summary>
        /// Holds the latest BonusExtraWin type since the last bonus exit; a later event overwrites
        /// an earlier one.
        /// </summary>
        private ExtraWinType _bonusWinType;

        public ExtraWinAfterBonusComponent(IExtraWinController extraWinController)
        {
            _extraWinController = extraWinController;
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
            // Removal is skipped when GameStateMachine is null, while base.Unsubscribe runs in
            // either case.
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
            // Cleared before the controller call, so a later exit with no new event passes None
            // instead of repeating the previous win.
            _bonusWinType = ExtraWinType.None;
            _extraWinController.ProcessExtraWinAsync(winType, MachineEnvironment.CancellationTokenSource.Token);
        }
    }
}
