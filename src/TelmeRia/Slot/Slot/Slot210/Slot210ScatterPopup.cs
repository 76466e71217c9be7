/*
 * Feature-choice popup loaded from the choosefeature scene. SetPayTable passes the paytable and
 * this popup's scene object to Slot210Helper.UpdateFreeSpinsCount.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.ScatterGameSelector.Popup;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot210
{
    [SlotResource("slot/popups/choosefeature/scene.object")]
    internal class Slot210ScatterPopup : ScatterGameSelectorPopup
    {
        public Slot210ScatterPopup(ContainerNode node) : base(node)
        {
        }

        public void SetPayTable(IReadOnlyDictionary<int, PayTableItem> paytable)
        {
            Slot210Helper.UpdateFreeSpinsCount(_sceneObject, paytable);
        }
    }
}
