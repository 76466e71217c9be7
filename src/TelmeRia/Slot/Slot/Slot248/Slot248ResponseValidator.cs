/*
 * Response validator that sends `SlotCanceled` when the respin detector reports the last respin
 * and the current response has no wheel feature.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.MultiEngine.ActivityDetectors.ReSpins;
using TelmeRia.Slot.Slot.Slot270.ResponseValidator;
using Monosyne.Ext;
using Slots.Common;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot248
{
    public class Slot248ResponseValidator : IResponseValidator
    {
        private readonly IActivityReSpinDetector _respinsDetector;
        private readonly IEventAggregator _eventAggregator;

        public Slot248ResponseValidator(IActivityReSpinDetector respinsDetector, IEventAggregator eventAggregator)
        {
            _respinsDetector = respinsDetector;
            _eventAggregator = eventAggregator;
        }

        public void Validate(SpinResponse current, SpinResponse previous)
        {
            // Both conditions must hold. A null or empty wheel feature counts as none, and any
            // wheel feature keeps the slot running.
            if (_respinsDetector.IsLastReSpin(current, previous) && current.GetWheelFeature().IsNullOrEmpty())
            {
                _eventAggregator.SendMessage<SlotEvents.SlotCanceled>();
            }
        }
    }
}
