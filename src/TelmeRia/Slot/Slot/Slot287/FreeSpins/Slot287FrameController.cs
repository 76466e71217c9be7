using System;
using Monosyne.Scene.V3;
using TelmeRia.Slot.Scene;

namespace TelmeRia.Slot.Slot.Slot287.FreeSpins
{
    /// <summary>
    /// Slot287's reels frame: its state machine shows the free-spins frame while respins run inside
    /// free spins and the regular one after them (the respin frame workers drive it).
    /// </summary>
    public class Slot287FrameController
    {
        private readonly Lazy<ControlNode> _frame;

        public Slot287FrameController(ISlotSceneProvider slotSceneProvider)
        {
            _frame = new Lazy<ControlNode>(() => slotSceneProvider.SlotScene.FindById<ControlNode>("frame"));
        }

        public void SetRegularMode()
        {
            _frame.Value.PostStateMachineEvent("regular");
        }

        public void SetFreeSpinMode()
        {
            _frame.Value.PostStateMachineEvent("free_spins");
        }
    }
}
