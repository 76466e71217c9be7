/*
 * Keeps the spin footer in step with the dancer respin feature. CabaretRougeRespins Start and End
 * messages switch the footer's respin mode on and off. While that mode is on, the footer turns to
 * its skip control when a winning regular spin ends, and a stop-auto-spin press cuts short the win
 * presentation. Subscribe and Unsubscribe attach and detach the handler for leaving a regular
 * spin.
 */
using System;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Events.FooterEvents;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using Slots.Common.SlotUi.Footer;
using Monosyne.Events;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot94
{
    internal class CabaretRougeFooterComponent : FooterWithGameStateMachine, IListener<CabaretRougeRespins.Start>,
        IListener<CabaretRougeRespins.End>, IListener<StopAutoSpinPressed>
    {
        protected override SpinStopFooter CreateFooter(LoadContext context, ISlotFooter footerScene)
        {
            // The footer is built through PostConstructionFactory from the footer scene, with the
            // response's auto-spin flag and the machine's event aggregator.
            return PostConstructionFactory.Create(() => new CabaretFooter(context.ResponseWrapper.AutoSpinEnabled, MachineEnvironment.EventAggregator), footerScene);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.RegularSpin.ParamedExited += ToSkip;
        }

        public override void Unsubscribe()
        {
            base.Unsubscribe();
            // The null check lets Unsubscribe finish when no state machine is set;
            // base.Unsubscribe has already run by then.
            if (GameStateMachine != null)
            {
                GameStateMachine.RegularSpin.ParamedExited -= ToSkip;
            }
        }
        
        /// <summary>
        /// After a respin with at least one win line and no auto-spin, the footer switches to its
        /// skip control.
        /// </summary>
        private void ToSkip(SpinResponse response, SpinResponse previous)
        {
            // WinLines is null-checked before Count is read; an empty list leaves the footer's
            // current control unchanged.
            if (_footer.IsReSpins && response.WinLines != null && response.WinLines.Count > 0 && !_footer.IsAutoSpins)
            {
                _footer.ToSkip();
            }
        }

        public void Handle(CabaretRougeRespins.Start message)
        {
            // Start and End only flip the footer's respin mode; IsReSpins then gates both ToSkip
            // and the stop-auto-spin handling.
            _footer.SetReSpinMode(true);
        }

        public void Handle(CabaretRougeRespins.End message)
        {
            _footer.SetReSpinMode(false);
        }

        public void Handle(StopAutoSpinPressed message)
        {
            // Outside respins this message is ignored here.
            if (_footer.IsReSpins)
            {
                // Stopping auto-spin during respins ends a running win presentation at once, then
                // turns auto mode off.
                if (GameStateMachine.RegularSpinToIdle.TransitionAction != null && !GameStateMachine.RegularSpinToIdle.TransitionAction.IsDone)
                {
                    GameStateMachine.RegularSpinToIdle.TransitionAction.End();
                }
                _footer.SetAutoSpinMode(false);
            }
        }
    }
}
