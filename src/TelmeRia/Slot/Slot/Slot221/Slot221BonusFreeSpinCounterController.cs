using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot221
{
    /// <summary>
    /// The free spins counter of the wheel bonus: its "value" text shows the count the bonus has won
    /// so far, and its state machine plays "show" (on each new count) and "hide".
    /// </summary>
    public class Slot221BonusFreeSpinCounterController
    {
        private readonly ControlNode _counter;

        public Slot221BonusFreeSpinCounterController(ControlNode counter)
        {
            _counter = counter;
        }

        public Task ShowFreeSpinsAsync(int freeSpinsCount)
        {
            _counter.FindById<AbstractTextRendererNode>("value").TextRenderer.Text = freeSpinsCount.ToString();
            return _counter.PostStateMachineEventAsync("show");
        }

        public void Hide()
        {
            _counter.PostStateMachineEvent("hide");
        }
    }
}
