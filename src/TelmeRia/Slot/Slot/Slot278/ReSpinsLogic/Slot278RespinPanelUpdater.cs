/*
 * Shows the respin count on the panel. Start sets a base value, and each Update raises the shown
 * maximum by one, so it reaches the response's TotalReSpins after updatesCount calls. Actualize
 * jumps straight to the current total.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Controllers;

namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic
{
    public class Slot278RespinPanelUpdater
    {
        private readonly Slot278RespinPanelController _panel;
        private readonly IResponseProvider<SpinResponse> _response;
        private int _updatesUsed;
        private int _updatesStart;
        public Slot278RespinPanelUpdater(Slot278RespinPanelController panel,
            IResponseProvider<SpinResponse> response)
        {
            _panel = panel;
            _response = response;
        }

        public void Start(int updatesCount)
        {
            _updatesUsed = 0;
            // For example, TotalReSpins 8 and updatesCount 3 give a base of 5, and the three
            // updates show 6, 7 and 8.
            _updatesStart = _response.Current.TotalReSpins - updatesCount;
        }
        
        public void Update()
        {
            _updatesUsed++;
            _panel.UpdateMaxCount(_updatesStart + _updatesUsed);
        }

        public void Actualize()
        {
            _panel.UpdateWithoutAnimation(_response.Current.TotalReSpins);
        }
    }
}
