/*
 * Writes the total and current free-spin numbers into the counter's two text nodes. The counter
 * node is looked up in the slot scene by its configured name, and the text nodes are then looked
 * up inside it. All three lookups are deferred until the first update.
 */
using System;
using TelmeRia.Shared.Slot.SlotCommon.Slot273.FreeSpins;

namespace TelmeRia.Slot.Slot.Slot273.FreeSpins
{
    public class Slot273FreeSpinsAccumulatorController
    {
        private readonly Slot273FreeSpinsConfig _config;

        private readonly Lazy<Monosyne.Scene.V3.AbstractTextRendererNode> _currentFreeSpinsAmountTextObject;
        private readonly Lazy<Monosyne.Scene.V3.AbstractNode> _freeSpinsCounter;
        private readonly Lazy<Monosyne.Scene.V3.AbstractTextRendererNode> _totalFreeSpinsAmountTextObject;

        public Slot273FreeSpinsAccumulatorController(
            Scene.ISlotSceneProvider slotSceneProvider,
            Slot273FreeSpinsConfig config)
        {
            _config = config;
            _freeSpinsCounter = new Lazy<Monosyne.Scene.V3.AbstractNode>(() => slotSceneProvider.SlotScene.FindById<Monosyne.Scene.V3.AbstractNode>(_config.CounterComponentName));
            // Resolving either text node forces the counter lookup first, since both are searched
            // under the counter node.
            _currentFreeSpinsAmountTextObject = new Lazy<Monosyne.Scene.V3.AbstractTextRendererNode>(() => _freeSpinsCounter.Value.FindById<Monosyne.Scene.V3.AbstractTextRendererNode>(_config.CounterTextNodeCurrent));
            _totalFreeSpinsAmountTextObject = new Lazy<Monosyne.Scene.V3.AbstractTextRendererNode>(() => _freeSpinsCounter.Value.FindById<Monosyne.Scene.V3.AbstractTextRendererNode>(_config.CounterTextNodeTotal));
        }

        public void UpdateFreeSpinsWinAmount(string totalFreeSpinsAmountText, string currentFreeSpinsAmountText)
        {
            // The total is written before the current number; both texts are replaced on each
            // call.
            _totalFreeSpinsAmountTextObject.Value.TextRenderer.Text = totalFreeSpinsAmountText;
            _currentFreeSpinsAmountTextObject.Value.TextRenderer.Text = currentFreeSpinsAmountText;
        }
    }
}
