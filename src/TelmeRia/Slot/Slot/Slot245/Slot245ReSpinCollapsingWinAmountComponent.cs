/*
 * Passes re-spin lifecycle events on to the footer. Start turns the collapsing-win display on with
 * a zero win. Recovery turns it on with the current response's collapsing win amount. End turns it
 * off and shows that amount. In every case the same amount goes to both the footer win and the
 * free-spins total-win controller, so the two agree. The handlers need the footer that Initialize
 * casts, so Initialize must run before any event arrives. Listening starts in Subscribe and stops
 * in Unsubscribe.
 */
using TelmeRia.Core.EventArgs.Engine;
using TelmeRia.Core.EventArgs.ReSpins;
using TelmeRia.Shared.Slot.Footer;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot245.Footer;
using Slots.Common;
using System;

namespace TelmeRia.Slot.Slot.Slot245
{

    public class Slot245ReSpinCollapsingWinAmountComponent : SlotComponent, 
        IListener<Start>,
        IListener<End>,
        IListener<Recovery>
    {
        readonly IEventAggregator _eventAggregator;
        readonly IFooterFreeSpinsTotalWinController _controller;

        Slot245Footer _footer;

        public Slot245ReSpinCollapsingWinAmountComponent(IEventAggregator eventAggregator, IFooterFreeSpinsTotalWinController controller)
        {
            _eventAggregator = eventAggregator;
            _controller = controller;
        }

        public override void Subscribe()
        {
            base.Subscribe();
            _eventAggregator.AddListener(this);
        }

        public override void Unsubscribe()
        {
            _eventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        public override void Initialize()
        {
            base.Initialize();
            // This direct cast throws InvalidCastException if the environment's footer is not a
            // Slot245Footer.
            _footer = (Slot245Footer)MachineEnvironment.Footer;
        }

        public void Handle(Start message)
        {
            SetCollapsingWinAmount(true, 0);
        }

        public void Handle(End message)
        {
            SetCollapsingWinAmount(false, CurrentResponse.CollapsingWinAmount);
        }

        public void Handle(Recovery message)
        {
            SetCollapsingWinAmount(true, CurrentResponse.CollapsingWinAmount);
        }

        /// <summary>
        /// The value flag turns the footer's collapsing-win mode on or off. The amount is written
        /// to the footer win and to the controller's total so both show the same figure.
        /// </summary>
        void SetCollapsingWinAmount(bool value, long winAmount)
        {
            _footer.SetWin(winAmount, 0);
            _controller.CurrentTotalWin = winAmount;
            _footer.SetCollapsingWinAmount(value);
        }
    }
}
