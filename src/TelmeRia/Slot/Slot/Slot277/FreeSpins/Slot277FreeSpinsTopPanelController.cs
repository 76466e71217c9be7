/*
 * Switches the free-spins top panel between the state its data provider picks for the current mode
 * and a fixed "hide" state. It posts these state ids through the panel screen.
 */
namespace TelmeRia.Slot.Slot.Slot277.FreeSpins
{
    public class Slot277FreeSpinsTopPanelController 
    {
        private readonly Slot277FreeSpinsTopPanelDataProvider _dataProvider;
        private readonly Slot277FreeSpinsTopPanelScreen _topPanelScreen;

        public Slot277FreeSpinsTopPanelController(Slot277FreeSpinsTopPanelDataProvider dataProvider,
            Slot277FreeSpinsTopPanelScreen topPanelScreen)
        {
            _dataProvider = dataProvider;
            _topPanelScreen = topPanelScreen;
        }

        public void Show()
        {
            _topPanelScreen.SetPanelState(_dataProvider.GetTopPanelState());
        }

        public void Hide()
        {
            _topPanelScreen.SetPanelState("hide");
        }
    }
}
