/*
 * Finds the surprise monkey node once at construction and exposes its show and hide animations as
 * tasks that callers can await.
 */
using System.Threading.Tasks;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot188.Bingo
{
    internal class MonkeyController
    {
        private const string MonkeyId = "surprise_monkey";
        private readonly ControlNode _monkey;

        public MonkeyController(GameComponent scene)
        {
            _monkey = scene.FindById<ControlNode>(MonkeyId);
        }

        public Task ShowMonkeyAsync()
        {
            return _monkey.PostStateMachineEventAsync("show");
        }

        public Task HideMonkeyAsync()
        {
            return _monkey.PostStateMachineEventAsync("hide");
        }
    }
}
