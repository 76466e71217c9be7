/*
 * Mega-win presentation that suppresses one run after a bonus request. Entering MakeRequest with a
 * bonus response sets a flag, and the following Run returns early instead of calling the base
 * presentation, resetting the flag.
 */
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ExtraWinsComponents;
using System;

namespace TelmeRia.Slot.Slot.Slot171.BigMegaWin
{
    internal class Slot171MegaWinComponent : MegaWinComponent
    {
        /// <summary>
        /// This is raised by OnMakeRequest and lowered by the one Run it blocks, so any number of
        /// bonus requests before a Run still block just one.
        /// </summary>
        private bool _isSkip;

        public Slot171MegaWinComponent() 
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
            // No base work and no awaiter handling happen on this path.
            if (_isSkip)
            {
                _isSkip = false;
                return;
            }

            base.Run(awaiter);
        }
    }
}
