/*
 * Fixed slot position holding a local X, one per wheel item, recorded by the scene.
 */
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel.DirectionHelpers
{
    public class HolderItem
    {
        public float X { get; set; }
    }
}
