/*
 * A random feature item that returns the wheel prize at a given index.
 */
using TelmeRia.Slot.Components.RandomFeature;

namespace TelmeRia.Slot.Slot.Slot197.WheelFeature
{
    internal interface IWheelFeatureItem : IRandomFeatureItem
    {
        Slots.Common.API.Model.Machine.WheelPrize GetPrize(int index);
    }
}
