/*
 * Feature-choice popup with no behaviour of its own; its resource attribute loads the scene that
 * the selector configures for listed mini games.
 */
using TelmeRia.Shared.Slot.ScatterGameSelector.Popup;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot178.Scatter
{
    [Slots.Common.Scene.Resources.Slot.SlotResource("slot/popups/choosefeature/scene.object")]
    internal class Slot178SelectFeatureScatterPopup : ScatterGameSelectorPopup
    {
        public Slot178SelectFeatureScatterPopup(ContainerNode node)
            : base(node)
        {
        }
    }
}
