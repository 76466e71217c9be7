using Monosyne;
using Monosyne.Ext;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ExtraWinsComponents;

namespace TelmeRia.Shared.Popups.MegaWin.FreeDoubleXp
{
    /// <summary>
    /// Takes the place of FreeDoubleXpComponent in machines that show the popup themselves: a spin
    /// whose win type is a free-XP big win shows the free double XP popup, and the spin ends once
    /// it is closed.
    /// </summary>
    public class ShowFreeDoubleXpComponent : BaseExtraWinComponent
    {
        private readonly IMachineOpenPopupManager _popupManager;

        public ShowFreeDoubleXpComponent(IMachineOpenPopupManager popupManager)
        {
            _popupManager = popupManager;
        }

        public override async void Run(Awaiter<bool> awaiter)
        {
            var winType = (_responseWrapper.SpinGameResponse?.winType ?? string.Empty).ParseValuedEnum(ExtraWinType.None);
            if (!winType.IsFreeXpBigWin())
                return;

            awaiter.AddRef();
            try
            {
                await _popupManager.OpenPopupAsync<ShowExtraWinPopupController<FreeDoubleXpPopup>, Unit, Unit>(
                    Unit.Nothing, MachineEnvironment.CancellationTokenSource.Token);
            }
            finally
            {
                awaiter.Release();
            }
        }
    }
}
