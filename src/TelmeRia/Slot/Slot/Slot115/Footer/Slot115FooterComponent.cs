/*
 * Links Slot115Footer to free-spin events. A Win that arrives before the free-spin texts are
 * active is stored as the starting total. Start waits for its awaiter, switches the footer into
 * free-spin mode and shows the counter, balance and that stored total. Recovery writes its amount
 * directly. End sends a fresh Win carrying the spin result's free-spins amount.
 */
using System.Threading.Tasks;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.PririTix;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.SlotCommon;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using Monosyne.Ext;
using Slots.Common;
using Slots.Common.SlotUi.Footer;

namespace TelmeRia.Slot.Slot.Slot115.Footer
{
    class Slot115FooterComponent : TelmeRia.Slot.Footer.FooterComponent
    {
        protected long _startFreespinsAmount;
        private Slot115Footer _slot115footer;

        protected override SpinStopFooter CreateFooter(LoadContext context, ISlotFooter footerScene)
        {
            // A typed reference is kept so IsActiveFreeSpinsTexts can be read later; the same
            // instance is also stored in _footer.
            _slot115footer = PostConstructionFactory.Create<Slot115Footer, ISlotFooter>(() =>
            {
                return new Slot115Footer(context.ResponseWrapper, context.EventAggregator);

            }, footerScene);
            return _footer = _slot115footer;
        }

        public override async void Handle(Start message)
        {
            // SkipIdle is set before the await. If cancellation is requested afterwards, the
            // method returns with the footer still in its earlier mode.
            SkipIdle = true;
            await message.Awaiter.Task;
            if(MachineEnvironment.CancellationTokenSource.IsCancellationRequested)
            {
                return;
            }
            _footer.SetFreeSpinMode(true);
            // This resets the total text to "0" before SetTotalWin. A stored start amount of 0
            // therefore leaves "0" showing, because SetTotalWin ignores zero.
            _footer.SetAdditionalFreeSpinsMode(true);
            _footer.SetBalance(_gameSession.CurrentCoins);
            _footer.SetFreeSpinsCounter((int)message.FreeSpinsAmount, message.TotalFreeSpins);
            _footer.SetTotalWin(_startFreespinsAmount);
        }

        public override void Handle(Win message)
        {
            base.Handle(message);
            // Only when free spins and the Slot115 texts are both active does a Win reach the
            // display; any other Win overwrites the amount kept for the next Start.
            if(_footer.IsFreeSpins && _slot115footer.IsActiveFreeSpinsTexts)
            {
                _footer.SetTotalWin((long)message.FreeSpinsAmount);
            }
            else
            {
                _startFreespinsAmount = (long)message.FreeSpinsAmount;
            }
        }

        public override void Handle(Recovery message)
        {
            base.Handle(message);
            _footer.SetTotalWin((long)message.FreeSpinsAmount);
        }

        public override void Handle(End message)
        {
            base.Handle(message);
            SlotStateOnBeforeStopFreeSpins();
        }

        private void SlotStateOnBeforeStopFreeSpins()
        {
            // The final free-spins amount is sent as both values of a Win through the event
            // aggregator, without waiting for delivery.
            long freespinsAmount = (long)MachineEnvironment.ResponseWrapper.SpinResult.freeSpinsAmount;
            MachineEnvironment.EventAggregator.SendMessageAsync(new Win(freespinsAmount, freespinsAmount));
        }
    }
}
