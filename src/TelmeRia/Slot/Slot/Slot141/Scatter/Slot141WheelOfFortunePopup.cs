using Monosyne.Scene.V3;
using TelmeRia.Slot.Slot.Slot134.Scatter;

namespace TelmeRia.Slot.Slot.Slot141.Scatter
{
    /// <summary>
    /// Slot 141's wheel of fortune popup: Slot134's wheel (its config extends Slot134's), from the
    /// machine's own scatter popup scene.
    /// </summary>
    internal class Slot141WheelOfFortunePopup : Slot134WheelOfFortunePopup
    {
        public Slot141WheelOfFortunePopup(ContainerNode node) : base(node)
        {
        }
    }
}
