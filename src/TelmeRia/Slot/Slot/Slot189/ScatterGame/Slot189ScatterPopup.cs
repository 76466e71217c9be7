/*
 * Scatter game selector popup loaded from the attributed slot resource; it holds back the base
 * final animation for a fixed wait.
 */
using System;
using TelmeRia.Shared.Slot.ScatterGameSelector.Popup;
using Monosyne;
using TelmeRia.Slot.ScatterGameSelector;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;

namespace TelmeRia.Slot.Slot.Slot189.ScatterGame
{
    [SlotResource("slot/popups/scatter/scene.object")]
    internal class Slot189ScatterPopup : ScatterGameSelectorPopup
    {
        public Slot189ScatterPopup(ContainerNode node) : base(node)
        {
        }

        /// <summary>
        /// As async void it returns to the caller at once, and the base final animation starts only
        /// after GameTimer.Wait(2000) finishes.
        /// </summary>
        public override async void ShowFinalAnimation(GameSelected gameSelected)
        {
            await GameTimer.Wait(2000);
            base.ShowFinalAnimation(gameSelected);
        }
    }
}
