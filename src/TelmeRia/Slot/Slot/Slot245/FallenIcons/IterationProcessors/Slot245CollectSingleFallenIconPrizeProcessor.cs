/*
 * Pays out each icon removed in a fallen-icons iteration, one icon at a time. For every removed
 * position, the config maps its drawable index to a prize type and the provider supplies the
 * processor for that type. The live icon's own prize type is checked against the expected one
 * before processing. On a mismatch the player sees an error popup and the iteration ends with
 * OperationCanceledException.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Shared.Popups;
using TelmeRia.Shared.Popups.SomethingWentWrong;
using TelmeRia.Shared.Slot.Components.FallenIcons;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using Monosyne;
using Slots.Common.BlockingAction;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons.IterationProcessors
{
    public class Slot245CollectSingleFallenIconPrizeProcessor : ISlot245FallenIconsIterationProcessor
    {
        private readonly ISlot245FallenIconsConfig _config;
        private readonly IFallenIconPrizeProcessorProvider _prizeProcessorProvider;
        private readonly IIconMovementController _movementController;
        private readonly IMachineOpenPopupManager _popupManager;

        public Slot245CollectSingleFallenIconPrizeProcessor(ISlot245FallenIconsConfig config,
            IFallenIconPrizeProcessorProvider prizeProcessorProvider, IIconMovementController movementController,
            IMachineOpenPopupManager popupManager)
        {
            _config = config;
            _prizeProcessorProvider = prizeProcessorProvider;
            _movementController = movementController;
            _popupManager = popupManager;
        }

        public async Task ProcessAsync(Slot245FallenIconsItemModel iteration,
            System.Threading.CancellationToken token)
        {
            foreach (var removed in iteration.FallenIcons.RemovedIcons)
            {
                var type = _config.GetIconPrizeType(removed.DrawableIndex);
                var processor = _prizeProcessorProvider.GetProcessor(type);

                // The explicit cast throws if the icon stored at that point is not an IFallenIcon.
                var icon = (IFallenIcon)_movementController.GetIcon(removed.AsPoint());
                // Verification runs before the processor, so a mismatched icon is never paid.
                await VerifyIconPrizeAsync(type, icon);

                // Checked between icons, so cancellation stops the loop after the current icon
                // rather than mid-payout.
                token.ThrowIfCancellationRequested();

                await processor.ProcessAsync(icon, token);

                token.ThrowIfCancellationRequested();
            }
        }

        private async Task VerifyIconPrizeAsync(int prizeType, IFallenIcon existingIcon)
        {
            if (prizeType == existingIcon.PrizeType) return;

            // The popup is awaited with CancellationToken.None, so the iteration's token cannot
            // close it early.
            await _popupManager.OpenPopupAsync<SlotSomethingWentWrongPopupController, Unit, Unit>(Unit.Nothing, System.Threading.CancellationToken.None,
                 commandType: BlockingActionCommandType.IgnoreUser, true);

            // Thrown after the popup closes; inside the composite processor it ends the loop, so
            // no later processor runs for this iteration.
            throw new OperationCanceledException();
        }
    }
}
