/*
 * Sets the footer total win to the current response's WinAmount and completes synchronously. This
 * is the same footer value that the reset worker zeroes and the re-spin worker fills with
 * CollapsingWinAmount, so run order decides which figure stays.
 */
namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Workers
{
    using System.Threading;
    using System.Threading.Tasks;
    using TelmeRia.Slot.Footer;
    using Shared.Slot.WorkersInfra.Workers;
    using TelmeRia.Core.ReelNetAPI;

    /// <summary>
    /// Shows the response's win amount in the footer, not the collapsing total.
    /// </summary>
    public class Slot278TotalWinUpdateWorker : IWorker
    {
        private readonly IResponseProvider<SpinResponse> _response;
        private readonly ISpinStopFooter _footer;

        public Slot278TotalWinUpdateWorker(IResponseProvider<SpinResponse> response, ISpinStopFooter footer)
        {
            _response = response;
            _footer = footer;
        }
        
        public Task DoWorkAsync(CancellationToken token)
        {
            // The value is read from the response at call time, so this must run after the
            // response for the spin is current.
            _footer.SetTotalWin(_response.Current.WinAmount);
            return Task.CompletedTask;
        }
    }
}
