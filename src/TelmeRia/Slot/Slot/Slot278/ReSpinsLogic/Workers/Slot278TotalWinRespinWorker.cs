/*
 * Sets the footer total win to the current response's CollapsingWinAmount and completes
 * synchronously. The reset and update workers write the same footer value with 0 and WinAmount, so
 * whichever runs last decides what is shown.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Workers
{
    using TelmeRia.Slot.Footer;
    using Core.ReelNetAPI;
    
    /// <summary>
    /// Shows the round's collapsing win in the footer total.
    /// </summary>
    public class Slot278TotalWinRespinWorker : IWorker
    {
        private readonly IResponseProvider<SpinResponse> _response;
        private readonly ISpinStopFooter _footer;

        public Slot278TotalWinRespinWorker(IResponseProvider<SpinResponse> response, ISpinStopFooter footer)
        {
            _response = response;
            _footer = footer;
        }
        
        public Task DoWorkAsync(CancellationToken token)
        {
            // The value replaces the footer total; it is not added to it.
            _footer.SetTotalWin(_response.Current.CollapsingWinAmount);
            return Task.CompletedTask;
        }
    }
}
