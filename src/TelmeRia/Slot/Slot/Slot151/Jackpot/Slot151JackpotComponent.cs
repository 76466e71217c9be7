using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel.Item;
using TelmeRia.Slot.Slot.Slot151.Config;

namespace TelmeRia.Slot.Slot.Slot151.Jackpot
{
    /// <summary>
    /// Jackpot panel of slot 151 on its one reel engine: a won jackpot's icons play for the config's
    /// JackpotWinAnimationDuration, then the jackpot popup shows the win.
    /// </summary>
    internal class Slot151JackpotComponent : BaseSingleEngineJackpotComponent
    {
        private const string PopupPath = "slot/popups/jackpot/scene.object";

        private readonly Slot151Config _config;

        public Slot151JackpotComponent(IBaseJackpotHelper helper, Slot151Config config) : base(helper)
        {
            _config = config;
        }

        protected override int GetWinAnimationTime()
        {
            return _config.JackpotWinAnimationDuration;
        }

        protected override async Task ShowPopupAsync(JackpotPanelItem item)
        {
            var popup = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<InnerJackpotPopupV3>(PopupPath);
            popup.SetWin(item.WinAmount);
            await PopupController.ShowAsyncV3(popup);
        }
    }
}
