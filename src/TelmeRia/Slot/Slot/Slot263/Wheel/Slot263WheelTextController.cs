/*
 * Plays the "show" state of the scene node "wheel_awarded" in one of two ways. Show posts the
 * event and raises TextShowed when that state's action completes, while ShowAsync returns the
 * posting task instead. The node is looked up lazily on first use, so the scene must be loaded by
 * then.
 */
using System;
using System.Threading.Tasks;
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot263.Wheel
{
    public class Slot263WheelTextController
    {
        private readonly Lazy<ControlNode> _text;

        public Slot263WheelTextController(ISlotSceneProvider slotSceneProvider)
        {
            _text = new Lazy<ControlNode>(()=> slotSceneProvider.SlotScene.FindById<ControlNode>("wheel_awarded"));
        }

        public void Show()
        {
            _text.Value.PostStateMachineEvent("show");
            // The handler is attached after posting and OnDone detaches itself, so one completion
            // raises TextShowed once.
            _text.Value.GetStateMachineAction("show").Done += OnDone;
        }

        private void OnDone()
        {
            _text.Value.GetStateMachineAction("show").Done -= OnDone;
            TextShowed?.Invoke();
        }

        public Task ShowAsync()
        {
            return _text.Value.PostStateMachineEventAsync("show");
        }

        public event Action TextShowed;
    }
}
