/*
 * Creates one flying-item control for a feature and registers it with the icon movement controller
 * at a reel position. Removal goes through the same movement controller, either at one position or
 * for all icons.
 */
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared;
using TelmeRia.Shared.Slot.Components.MovableIcons;
using Core.Utils;
using Slots.Common.Helpers;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot276.Progressive
{
    public class Slot276StickyIconController
    {
        private readonly SlotUiControlFactory _uiControlFactory;
        private readonly IIconMovementController _iconMovementController;

        public Slot276StickyIconController(SlotUiControlFactory uiControlFactory,
            IIconMovementController iconMovementController)
        {
            _uiControlFactory = uiControlFactory;
            _iconMovementController = iconMovementController;
        }

        public async Task<Slot276FlyingItemUiControl> StickIconAsync(int featureId, Point position, CancellationToken token)
        {
            var uiControl =
                await _uiControlFactory.CreateAndInitializeAsync<Slot276FlyingItemUiControl>(token, 
                        featureId.ToString())
                    .WithCancellation(token);
            uiControl.CurrentPosition = position;
            uiControl.FeatureId = featureId;
            // The position and FeatureId are set before registration. They are read later, by the
            // fly step and by RemoveIcon.
            _iconMovementController.AddIcon(uiControl, position);
            return uiControl;
        }

        public void RemoveIcons()
        {
            _iconMovementController.RemoveIcons();
        }

        /// <summary>
        /// The control is found by the position it was registered at, so callers must pass the same
        /// Point they used to create it.
        /// </summary>
        public void RemoveIcon(Point position)
        {
            _iconMovementController.RemoveIcon(position);
        }
    }
}
