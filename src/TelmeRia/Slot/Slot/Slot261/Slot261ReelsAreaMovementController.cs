/*
 * Moves one icon in the reels area from one cell to another by animating its node on the frame
 * pulse, then registers it again in the shared _icons map under the target cell.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using TelmeRia.Slot.Scene;
using Monosyne;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot261
{
    public class Slot261ReelsAreaMovementController : ReelsAreaIconMovementController
    {
        public Slot261ReelsAreaMovementController(IFramePulse framePulse, IReelEngine reelEngine, ISlotSceneProvider slotSceneProvider, string containerName, int emptyIconId)
            : base(framePulse, reelEngine, slotSceneProvider, containerName, emptyIconId)
        {
        }

        public override async Task MoveAsync(Point source, Point target, CancellationToken token)
        {
            // With an already-cancelled token the icon stays in place and stays registered under
            // source.
            if (token.IsCancellationRequested)
                return;

            var icon = GetIcon(source);

            // If the token fires during the move, the icon is disposed; the registration is
            // removed when the method exits.
            using var registration = token.Register(() =>
            {
                icon.Dispose();
            });

            // Removed from source before the animation, so while it runs the icon is in the map
            // under neither cell.
            _icons.Remove(source);

            var targetPosition = GetIconPosition(target);

            await _framePulse.StartActionAsync(GetMoveAction(icon.Node, targetPosition), token);

            // Reached only if the awaited action returns without throwing; CurrentPosition is kept
            // equal to the map key.
            _icons.Add(target, icon);
            icon.CurrentPosition = target;
        }
    }
}
