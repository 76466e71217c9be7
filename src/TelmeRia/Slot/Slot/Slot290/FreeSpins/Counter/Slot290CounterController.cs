using System;
using Monosyne.Scene.V3;
using TelmeRia.Slot.Scene;

namespace TelmeRia.Slot.Slot.Slot290.FreeSpins.Counter
{
    /// <summary>
    /// Slot290's counter of the free spin being played: its "value" text shows the spin's ordinal
    /// and its state machine plays "show" and "hide" (the counter components and init worker drive it).
    /// </summary>
    public class Slot290CounterController
    {
        private readonly Lazy<ControlNode> _counter;

        public Slot290CounterController(ISlotSceneProvider slotSceneProvider)
        {
            _counter = new Lazy<ControlNode>(() => slotSceneProvider.SlotScene.FindById<ControlNode>("free_spins_counter"));
        }

        public void UpdateCurrentSpins(int currentSpin)
        {
            _counter.Value.FindById<AbstractTextRendererNode>("value").TextRenderer.Text = currentSpin.ToString();
            _counter.Value.PostStateMachineEvent("show");
        }

        public void Hide()
        {
            _counter.Value.PostStateMachineEvent("hide");
        }

        public void ClearCounter()
        {
            _counter.Value.FindById<AbstractTextRendererNode>("value").TextRenderer.Text = string.Empty;
        }
    }
}
