/*
 * Jackpot popup for this slot, bound to its scene resource and using the inherited skippable inner
 * jackpot behaviour unchanged.
 */
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using ContentSystem.Scenes;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot249
{
    [SlotResource("slot/popups/jackpot/scene.object")]
    public class Slot249JackpotPopup : InnerJackpotPopupWithSkipV3
    {
        public Slot249JackpotPopup(ContainerNode node) : base(node)
        {
        }
    }
}
