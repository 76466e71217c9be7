/*
 * Resets the footer's total win display to zero as an immediate worker step; no response data is
 * read.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.WorkersInfra.Workers;

namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Workers
{
    using TelmeRia.Slot.Footer;

    public class Slot278TotalWinResetWorker : IWorker
    {
        private readonly ISpinStopFooter _footer;

        public Slot278TotalWinResetWorker(ISpinStopFooter footer)
        {
            _footer = footer;
        }
        
        public Task DoWorkAsync(CancellationToken token)
        {
            _footer.SetTotalWin(0);
            return Task.CompletedTask;
        }
    }
}
