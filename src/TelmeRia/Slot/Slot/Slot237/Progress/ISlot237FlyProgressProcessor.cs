/*
 * Moves progress from an icon to a target scene node in an awaitable, cancellable call.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core.BaseGame;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot237.Progress {
    public interface ISlot237FlyProgressProcessor {
        Task MoveProgressToAsync(IconIndex icon, AbstractNode target, CancellationToken token);
    }
}
