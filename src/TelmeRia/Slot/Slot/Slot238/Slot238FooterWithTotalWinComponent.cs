/*
 * Footer that shows the total bet as average bet times line count. It shows the bet manager's
 * total feature value instead when that product is not positive, or on the first update after End.
 */
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.MultiEngine;
using TelmeRia.Slot.Slot.Slot223;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot238
{
    internal class Slot238FooterWithTotalWinComponent : Slot223FooterComponent
    {
        private bool _isFinishPopupShowed;

        public override void Handle(End message)
        {
            _isFinishPopupShowed = true;
            base.Handle(message);
        }

        protected override void SetFooterBet(SpinResponse response)
        {
            var totalBet = response.GetAverageBet() * response.LinesCount;

            double valueToShow = totalBet > 0 && !_isFinishPopupShowed ? totalBet : MachineEnvironment.BetManager.TotalFeatureValue;

            _footer.SetTotalBet((long)valueToShow);

            // The flag is cleared after each update, so only the first footer update that follows
            // End shows the feature value.
            _isFinishPopupShowed = false;
            
        }
    }
}
