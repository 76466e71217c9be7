/*
 * Drives the Slot112 footer's epic-streak mode and its win display from game state transitions and
 * spin messages. It resolves and caches the Slot112 state machine and builds the footer through
 * the post-construction factory, keeping a typed reference for the mode switch. Handlers turn the
 * mode on when the current response has a nonzero ReSpinCount, or after a short timer wait.
 * Another handler turns it off and restores free-spins mode when needed. A flag raised by one
 * transition and cleared by two others suppresses win updates, and Stop and Decelerate fall back
 * to base handling only for the respin counts checked below.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Slot.Events.RespinEvents;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot112.ProgressPanel;
using TelmeRia.Slot.SlotCommon;
using TelmeRia.Core.ReelNetAPI;
using static TelmeRia.Shared.Slot.Events.SlotEvents;

using Monosyne;
using Monosyne.Events;

using ReelsEngine;
using TelmeRia.PririTix;
using ReelsEngine.V2ToV3Migration;

using Slots.Common.SlotUi.Footer;

namespace TelmeRia.Slot.Slot.Slot112.Footer
{
    class Slot112FooterComponent : FooterWithTotalWinComponent
    {
        /// <summary>
        /// Delay passed to GameTimer.Wait before the epic-streak mode is switched on.
        /// </summary>
        private const int PauseBeforeTurnEpicStreak = 300;
        
        private Slot112GameStateMachine<SpinResponse> _stateMachine;

        private Slot112Footer _slot112Footer;

        /// <summary>
        /// Set by the silent-respin transition and cleared by either transition into MakeRequest;
        /// Handle(Win) reads it.
        /// </summary>
        private bool _suspendWinAmountUpdate;

        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            // The assignment also caches the typed machine, which the handlers and Handle(Win)
            // read later.
            return _stateMachine = MachineEnvironment.GetGameStateMachine<Slot112GameStateMachine<SpinResponse>>();
        }
        
        
        private void OnStopToImmediatelyStopTriggered(Event obj)
        {
            if (_stateMachine.InitGame.CurrentResponse.ReSpinCount != 0)
                SetEpicStreakMode(true);
        }

        private void OnFreeSpinToMakeRequestTriggered(Event obj)
        {
            _suspendWinAmountUpdate = false;
        }

        private void OnIdleToMakeRequestTriggered(Event obj)
        {
            _suspendWinAmountUpdate = false;
        }

        private void OnStopToSilentRespinTriggered(Event obj)
        {
            _suspendWinAmountUpdate = true;
        }

        private void OnIdleEntering()
        {
            Footer.ToIdleSpin();
        }

        private void OnMakeRequestToEndRespinsFinished()
        {
            SetEpicStreakMode(false);
            // Turning the epic streak off also clears base scatter mode, so free-spins mode is
            // re-applied when the footer is still in free spins.
            if (Footer.IsFreeSpins)
                SetFreeSpinsMode(true);
        }

        private async void OnMakeRequestToStopBeginRespinsFinished()
        {
            await GameTimer.Wait(PauseBeforeTurnEpicStreak);

            SetEpicStreakMode(true);
        }

        private void OnInitGameExited()
        {
            if (_stateMachine.InitGame.CurrentResponse.ReSpinCount != 0)
                SetEpicStreakMode(true);
        }

        private void SetEpicStreakMode(bool enable)
        {
            _slot112Footer.SetEpicStreakBorderMode(enable);
        }
        
        protected override SpinStopFooter CreateFooter(LoadContext context, ISlotFooter footerScene)
        {
            _slot112Footer = PostConstructionFactory.Create(() => new Slot112Footer(context.ResponseWrapper.AutoSpinEnabled, context.EventAggregator, MachineEnvironment), footerScene);
            return _slot112Footer;
        }

        public override void Handle(Win message)
        {
            // Вот эта часть для того, чтобы не обновлялась сумма выигрыша пока едут эпические Эпики
            var prevResponse = _stateMachine.Stop.PreviousResponse;
            var currentResponse = _stateMachine.Stop.CurrentResponse;
            // A win is dropped only while the flag is set and the responses go from miniGameId 12
            // to 13; a null previous response never suppresses.
            if (_suspendWinAmountUpdate && prevResponse != null && prevResponse.miniGameId == 12 && currentResponse.miniGameId == 13)
                return;

            // The cast to long truncates any fractional part of FreeSpinsAmount.
            _footer.SetWin(message.Count, (long)message.FreeSpinsAmount);
        }

        public override void Handle(Stop message)
        {
            var responseReSpinCount = GameStateMachine.Stop.CurrentResponse.ReSpinCount;

            // With any respins left, the base stop handling is replaced by switching the footer to
            // busy spin.
            if(responseReSpinCount == 0)
            {
                base.Handle(message);
                return;
            }

            _footer.ToBusySpin();
        }

        public override void Handle(Decelerate message)
        {
            var responseReSpinCount = GameStateMachine.Stop.CurrentResponse.ReSpinCount;
            // PreviousResponse may be null on the first spin; it then counts as no respin.
            var prevResponseReSpinCount = GameStateMachine.Stop.PreviousResponse?.ReSpinCount ?? 0;

            // The && binds tighter than ||, so base handling runs when the current count is 1 or
            // both counts are 0. For example, previous 0 and current 3 goes to busy stop, and
            // previous 2 and current 0 also goes to busy stop.
            if (responseReSpinCount == 1 || prevResponseReSpinCount == 0 && responseReSpinCount == 0)
            {
                base.Handle(message);
                return;
            }

            _footer.ToBusyStop();
        }
    }
}
