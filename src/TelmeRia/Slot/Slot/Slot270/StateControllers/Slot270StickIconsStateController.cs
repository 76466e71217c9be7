/*
 * Builds the enter action for the StickIcons state: watermarks are removed from the reels, and
 * then the sticky watermark indicator's progress upgrade plays.
 */
using TelmeRia.Shared.Slot.SlotCommon.GameStateMachine.State;
using TelmeRia.Slot.Slot.Slot270.StickyWatermarks;
using TelmeRia.Slot.Slot.Slot270.Watermark;
using Monosyne.Actions;

namespace TelmeRia.Slot.Slot.Slot270.StateControllers
{
    using Monosyne.Actions.Interval;

    internal class Slot270StickIconsStateController : StateMachineStateControllerBase
    {
        private readonly IStickyWatermarkController _stickyWatermarkController;
        private readonly Slot270WatermarkController _watermarkController;
        protected override string StateName => "StickIcons";

        public Slot270StickIconsStateController(IStickyWatermarkController stickyWatermarkController, Slot270WatermarkController watermarkController)
        {
            _stickyWatermarkController = stickyWatermarkController;
            _watermarkController = watermarkController;
        }

        internal override AbstractIntervalAction GetStateEnterAction()
        {
            // Wrapped in a FuncIntervalAction so the removal happens when the action reaches this
            // step, not while it is being built.
            var removeWatermarks = new FuncIntervalAction(() => _watermarkController.RemoveWatermarksFromReels());
            var upgradeIndicator = _stickyWatermarkController.GetUpgradeProgressAction();
            // Removal is placed first, ahead of the progress upgrade.
            return new SeriesAction(removeWatermarks, upgradeIndicator);
        }
    }
}
