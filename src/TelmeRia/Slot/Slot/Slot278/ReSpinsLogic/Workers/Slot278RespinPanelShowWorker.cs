/*
 * Fills in and shows the respin counter panel. The counter is set to the 1-based current respin
 * number, TotalReSpins minus ReSpinCount plus one, and the maximum is set to TotalReSpins.
 */
namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Workers
{
    using System.Threading;
    using System.Threading.Tasks;
    using Controllers;
    using Shared.Slot.WorkersInfra.Workers;
    using TelmeRia.Core.ReelNetAPI;

    public class Slot278RespinPanelShowWorker : IWorker
    {
        private readonly Slot278RespinPanelController _respinPanel;
        private readonly IResponseProvider<SpinResponse> _response;

        public Slot278RespinPanelShowWorker(
            Slot278RespinPanelController respinPanel,
            IResponseProvider<SpinResponse> response)
        {
            _respinPanel = respinPanel;
            _response = response;
        }
        
        public Task DoWorkAsync(CancellationToken token)
        {
            // Unlike in the respin worker, this value is not clamped. For example, TotalReSpins 3
            // with ReSpinCount 0 would show 4.
            _respinPanel.UpdateCounter(_response.Current.TotalReSpins - _response.Current.ReSpinCount + 1);
            _respinPanel.UpdateMaxCount(_response.Current.TotalReSpins);
            _respinPanel.Show();
            return Task.CompletedTask;
        }
    }
}
