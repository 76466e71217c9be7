/*
 * Runs big-win and mega-win handling on demand, each as a task.
 */
using System.Threading.Tasks;

namespace TelmeRia.Shared.Slot.ExtraWinsComponents
{
    public interface IManualExtraWinController
    {
        Task ProcessBigWinAsync();

        Task ProcessMegaWinAsync();
    }
}
