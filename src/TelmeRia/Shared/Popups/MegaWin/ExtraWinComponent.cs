using Monosyne.Ext;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ExtraWinsComponents;
using TelmeRia.Slot.ExtraWinsComponents;

namespace TelmeRia.Shared.Popups.MegaWin
{
    /// <summary>
    /// Takes the place of the big and mega win components in machines that show the extra win
    /// popups themselves: at the end of a spin the extra win controller plays the popups of the
    /// spin's win type, and the spin ends once they are closed.
    /// </summary>
    public class ExtraWinComponent : BaseExtraWinComponent
    {
        private readonly IExtraWinController _extraWinController;

        public ExtraWinComponent(IExtraWinController extraWinController)
        {
            _extraWinController = extraWinController;
        }

        public override async void Run(Awaiter<bool> awaiter)
        {
            var winType = (_responseWrapper.SpinGameResponse?.winType ?? string.Empty).ParseValuedEnum(ExtraWinType.None);
            if (!winType.IsBigWinOrMegaWin())
                return;

            awaiter.AddRef();
            try
            {
                await _extraWinController.ProcessExtraWinAsync(winType, MachineEnvironment.CancellationTokenSource.Token);
            }
            finally
            {
                awaiter.Release();
            }
        }
    }
}
