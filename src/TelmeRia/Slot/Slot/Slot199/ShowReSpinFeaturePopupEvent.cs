/*
 * Await event pairing an Awaiter with a feature id, both fixed at construction, for showing the
 * re-spin feature popup.
 */
using TelmeRia.Core;
using TelmeRia.Core.EventArgs;

namespace TelmeRia.Slot.Slot.Slot199
{
    public class ShowReSpinFeaturePopupEvent : IAwaitEvent
    {
        public Awaiter Awaiter { get; }
        public int FeatureId { get; }

        public ShowReSpinFeaturePopupEvent(Awaiter awaiter, int featureId)
        {
            Awaiter = awaiter;
            FeatureId = featureId;
        }
    }
}
