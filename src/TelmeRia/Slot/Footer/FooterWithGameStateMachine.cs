/*
 * Extends the footer so it consults the game state machine's stop responses. After the base
 * Decelerate clears SkipIdle, it raises the flag again when the spin enters or leaves free spins,
 * or lands on a bonus or scatter. The following reel stop then keeps the button busy. Stop presses
 * are also forwarded to the state machine. Slot close keeps the footer busy, and bonus finish
 * clears the flag. The generic subclass sets the big-button footer type and creates a footer of a
 * given type.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using Slots.Common;
using Slots.Common.SlotUi.Footer;
using SlotEvents = TelmeRia.Shared.Slot.Events.SlotEvents;

namespace TelmeRia.Slot.Footer {
    public class FooterWithGameStateMachine: FooterComponent,
        IListener<SlotEvents.SlotClosed>,
        IListener<SlotEvents.BonusFinished>
    {
        protected BaseReelsGame _reelsGame;

        public override void Load(SlotCommon.LoadContext context) {
            base.Load(context);
            _reelsGame = context.ReelsGame;
        }

        /// <summary>
        /// Both responses are needed to detect a transition. For example, a previous count of 3
        /// free spins with a current count of 0 means free spins just ended, so the flag is set and
        /// the bonus or scatter check is skipped. When only the current response exists, just the
        /// bonus or scatter check applies.
        /// </summary>
        public override void Handle(Events.ReelsEvents.Decelerate message) {
            base.Handle(message);
            
            SpinResponse current = GameStateMachine?.Stop?.CurrentResponse;
            SpinResponse previous = GameStateMachine?.Stop?.PreviousResponse;
            
            if (current != null && previous != null) {
                if (current.FreeSpins.Count == 0 && previous.FreeSpins.Count > 0 ||
                    current.FreeSpins.Count > 0 && previous.FreeSpins.Count == 0) {
                    SkipIdle = true;
                    return;
                }
            }
            
            if (current != null) {
                if (current.IsBonus || current.IsScatter) {
                    SkipIdle = true;
                }
            }
        }

        public void Handle(SlotEvents.BonusFinished message) {
            SkipIdle = false;
        }

        public override void Unload(SlotCommon.LoadContext context) {
            base.Unload(context);
            _reelsGame = null;
        }

        /// <summary>
        /// The base handler switches the footer to busy stop first, then the state machine, if
        /// present, is asked to stop.
        /// </summary>
        public override void Handle(Events.FooterEvents.StopPressed message) {
            base.Handle(message);
            GameStateMachine?.DoStop();
        }

        public void Handle(SlotEvents.SlotClosed message) {
            _footer.ToBusySpin();
            SkipIdle = true;
        }
    }
    /// <summary>
    /// TFooter needs a public constructor taking (bool, IEventAggregator); otherwise
    /// Activator.CreateInstance throws at load.
    /// </summary>
    public class FooterWithGameStateMachine<TFooter>: FooterWithGameStateMachine where TFooter: SpinStopFooter
    {
        protected override SpinStopFooter CreateFooter(SlotCommon.LoadContext context, ISlotFooter footerScene)
        {
            // This writes the shared SlotParams, not just this component, so loading it switches
            // the machine's footer type to big buttons.
            MachineEnvironment.SlotParams.FooterType = SlotCommon.FooterType.BigButtons;
            return PririTix.PostConstructionFactory.Create<TFooter, ISlotFooter>(
                () => (TFooter)System.Activator.CreateInstance(typeof(TFooter), context.ResponseWrapper.AutoSpinEnabled, context.EventAggregator), footerScene);
        }
    }

}
