/*
 * Tracks movable icons by grid Point. It adds, looks up, tests, removes one or all icons, and
 * moves an icon from source to target as a cancellable task. ExistingPositions lists the stored
 * positions, and the controller is disposable.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;

namespace TelmeRia.Shared.Slot.Components.MovableIcons
{
    public interface IIconMovementController : IDisposable
    {
        IList<Point> ExistingPositions { get; }
        
        void AddIcon(IMovableIcon icon, Point position);

        IMovableIcon GetIcon(Point position);

        bool IsExists(Point position);

        Task MoveAsync(Point source, Point target, CancellationToken token);

        void RemoveIcon(Point position);

        void RemoveIcons();
    }
}
