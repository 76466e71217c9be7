/*
 * Reads the end-of-respins popup values from the current spin response on every call, without
 * caching them.
 */
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Slot.Slot268.ReSpinsPopups
{
    public class Slot268ReSpinsPopupDataProvider
    {
        private readonly IResponseProvider<SpinResponse> _responseProvider;

        public Slot268ReSpinsPopupDataProvider(IResponseProvider<SpinResponse> responseProvider)
        {
            _responseProvider = responseProvider;
        }

        public long GetCollapsingWinAmount()
        {
            return _responseProvider.Current.CollapsingWinAmount;
        }

        public string GetReSpinsNumber()
        {
            var reSpinCounter = _responseProvider.Current.GetAscendingReSpinCountFeature();

            // Returns an empty string when the response lacks the ascending respin counter
            // feature, so the popup shows blank text instead of a number.
            return reSpinCounter != null ? reSpinCounter.CurrentReSpinNumber.ToString() : string.Empty;
        }
    }
}
