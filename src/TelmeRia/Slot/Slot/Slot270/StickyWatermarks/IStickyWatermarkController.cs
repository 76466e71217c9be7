/*
 * Sticky watermark feature: loads objects for icons to stick, updates the progress indicator
 * asynchronously, supplies an upgrade progress action, and sets progress and enabled state.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Monosyne.Actions.Interval;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot270.StickyWatermarks
{
    public interface IStickyWatermarkController
    {
        Task LoadWatermarkObjectsAsync(IList<DynamicIcon> iconsToStick);
        
        Task UpdateIndicatorProgressAsync(int currentProgress);

        AbstractIntervalAction GetUpgradeProgressAction();
        
        void SetCurrentProgress(int progressValue);
        void SetFeatureState(bool isEnabled);
    }
}
