using Monosyne;
using Monosyne.Ext;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ExtraWinsComponents;

namespace TelmeRia.Shared.Popups.MegaWin
{
    /// <summary>
    /// Takes the place of RateUsComponent in machines that show the popup themselves: the first
    /// spin of the machine that ends with a big, mega or super win shows the rate-us popup, and
    /// the spin ends once it is closed.
    /// </summary>
    public class NewRateUsComponent : BaseExtraWinComponent
    {
        private readonly IMachineOpenPopupManager _popupManager;
        private bool _isAsked;

        public NewRateUsComponent(IMachineOpenPopupManager popupManager)
        {
            _popupManager = popupManager;
        }

        public override async void Run(Awaiter<bool> awaiter)
        {
            var winType = (_responseWrapper.SpinGameResponse?.winType ?? string.Empty).ParseValuedEnum(ExtraWinType.None);
            if (_isAsked || !winType.IsBigWinOrMegaWin())
                return;

            _isAsked = true;
            awaiter.AddRef();
            try
            {
                await _popupManager.OpenPopupAsync<ShowExtraWinPopupController<RateUsPopup>, Unit, Unit>(
                    Unit.Nothing, MachineEnvironment.CancellationTokenSource.Token);
            }
            finally
            {
                awaiter.Release();
            }
        }
    }
}
