using TelmeRia.Slot.Components.RandomFeature;
using TelmeRia.Slot.Components.RandomFeature.Holder;

namespace TelmeRia.Slot.Slot.Slot197.WheelFeature
{
    /// <summary>
    /// Wheel holder that can make a given index visible.
    /// </summary>
    internal interface IWheelFeatureHolder<TFeatureItem> : IRandomFeatureHolder<TFeatureItem>
        where TFeatureItem : IRandomFeatureItem
    {
        /// <summary>
        /// Set current index to be visible
        /// </summary>
        void SetIndex(int index);
    }
}
