using System;
using Monosyne.Scene.V3;
using TelmeRia.Slot.Scene;

namespace TelmeRia.Slot.Slot.Slot287.Jackpot
{
    /// <summary>
    /// Slot287's jackpot panel: its state machine switches it between regular spins and respins and
    /// plays the win when the respins pay a jackpot (the respin frame and jackpot win workers drive it).
    /// </summary>
    public class Slot287JackpotController
    {
        private readonly Lazy<ControlNode> _panel;

        public Slot287JackpotController(ISlotSceneProvider slotSceneProvider)
        {
            _panel = new Lazy<ControlNode>(() => slotSceneProvider.SlotScene.FindById<ControlNode>("jackpot_panel"));
        }

        public void SetRegularSpinsMode()
        {
            _panel.Value.PostStateMachineEvent("regular");
        }

        public void SetReSpinsMode()
        {
            _panel.Value.PostStateMachineEvent("respins");
        }

        public void StartWinAnimation()
        {
            _panel.Value.PostStateMachineEvent("win");
        }
    }
}
