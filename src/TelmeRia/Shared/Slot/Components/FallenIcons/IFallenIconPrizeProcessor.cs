/*
 * Handles fallen icon prizes as tasks; CanProcessType says whether an integer prize type is
 * handled.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Shared.Slot.Components.FallenIcons
{
    public interface IFallenIconPrizeProcessor
    {
        bool CanProcessType(int prizeType);

        Task ProcessAsync(IFallenIcon icon, CancellationToken token);
    }
}
