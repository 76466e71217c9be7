/*
 * Shows the re-spin start popup in one of two variants. The choice depends on whether the current
 * response's global progress equals the configured maximum. Both variants pass ReSpinCount as both
 * Init arguments. The super variant also sets its start state before Init.
 */
namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Workers
{
    using System.Threading;
    using System.Threading.Tasks;
    using ZALVETIA.Common.UI.UserInterface.Popups.ReSpin.Start.V3;
    using Components.PopupsComponents;
    using Configuration;
    using Shared.Slot.WorkersInfra.Workers;
    using TelmeRia.Core.ReelNetAPI;

    /// <summary>
    /// Shows the re-spin intro popup, in its super state when global progress is exactly at its
    /// maximum.
    /// </summary>
    public class Slot278StartRespinPopupWorker : IWorker
    {
        private readonly IResponseProvider<SpinResponse> _response;
        private readonly SlotStagePopupController _popups;
        private readonly ISlot278Config _config;

        public Slot278StartRespinPopupWorker(
            SlotStagePopupController popups,
            IResponseProvider<SpinResponse> response,
            ISlot278Config config)
        {
            _response = response;
            _popups = popups;
            _config = config;
        }
        
        public async Task DoWorkAsync(CancellationToken token)
        {
            // The test is exact equality. With a maximum of 10, a value of 10 takes the super
            // branch, while 9, or any value above 10, takes the plain branch.
            if (_response.Current.GetProgressValue(_config.ProgressConfig.GlobalProgressId) != _config.ProgressConfig.ProgressMaxSize)
            {
                await _popups.ShowNewPopupV3Async<StartReSpinPopup>(
                    p => p.Init(_response.Current.ReSpinCount, _response.Current.ReSpinCount),
                    token);
            }
            else
            {
                await _popups.ShowNewPopupV3Async<StartReSpinPopup>(p =>
                {
                    // The start state is set inside the same configure callback, before Init runs.
                    p.SetStartState("respins_super");
                    p.Init(_response.Current.ReSpinCount, _response.Current.ReSpinCount);
                }, token);
            }
        }
    }
}
