/*
 * Big-win presentation that skips one run after a bonus spin. When the state machine enters
 * MakeRequest with a bonus response, a flag is raised. The next Run returns without reaching the
 * base presentation and clears the flag.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ExtraWinsComponents;

namespace TelmeRia.Slot.Slot.Slot171.BigMegaWin
{
    internal class Slot171BigWinComponent : BigWinComponent
    {
        /// <summary>
        /// Only OnMakeRequest sets this, and the skipped Run clears it. Several bonus requests
        /// before one Run still skip only that single run.
        /// </summary>
        private bool _isSkip;

        public Slot171BigWinComponent()
            : base(null)
        {
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequest;
        }

        public override void Unsubscribe()
        {
            GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequest;
            base.Unsubscribe();
        }

        private void OnMakeRequest(SpinResponse current, SpinResponse previous)
        {
            if (current.IsBonus)
                _isSkip = true;
        }

        public override void Run(Awaiter<bool> awaiter)
        {
            // The awaiter is not touched on this path.
            if (_isSkip)
            {
                _isSkip = false;
                return;
            }

            base.Run(awaiter);
        }
    }
}
