/*
 * Asynchronously and cancellably creates a fly object control for an icon, given origin and target
 * transform models.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Slot.Slot237.Progress.Resources;
using Monosyne.Models;

namespace TelmeRia.Slot.Slot.Slot237.Progress {
    public interface ISlot237FlyProgressFactory {
        Task<IFlyObjectControl> CreateAsync(IconIndex icon, TransformModel origin, TransformModel target, CancellationToken token);
    }
}
