/*
 * Sets the iteration's win multiplier on each icon that the iteration lists as removed, so each
 * removed icon's shown prize and later payout use that multiplier. Each icon is fetched from the
 * movement controller by its index and cast to the Slot245 icon type. The work is synchronous, so
 * the method returns an already completed task.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.Components.MovableIcons;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons.IterationProcessors
{
    public class Slot245ApplyWinMultiplierProcessor : ISlot245FallenIconsIterationProcessor
    {
        #region Fields

        private readonly IIconMovementController _movementController;

        #endregion

        #region Ctors

        public Slot245ApplyWinMultiplierProcessor ( IIconMovementController movementController )
        {
            _movementController = movementController;
        }

        #endregion

        #region Methods

        public Task ProcessAsync ( Slot245FallenIconsItemModel iteration, CancellationToken token )
        {
            token.ThrowIfCancellationRequested ( );

            // An iteration with no removed icons leaves every icon unchanged.
            if ( iteration.FallenIcons.HasRemovedIcons )
                foreach ( var index in iteration.FallenIcons.RemovedIcons )
                {
                    var icon = (ISlot245FallenIcon) _movementController.GetIcon (index.AsPoint ( ));
                    icon.WinMultiplier = iteration.WinMultiplier;
                }

            return Task.CompletedTask;
        }

        #endregion
    }
}
