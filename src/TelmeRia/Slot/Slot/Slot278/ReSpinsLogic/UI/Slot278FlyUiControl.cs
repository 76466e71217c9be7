/*
 * Wraps the fly scene object and drives its state machine: "fly" while travelling, "win" as an
 * awaitable win animation, and "default" to hide it.
 */
namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.UI
{
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;
using Monosyne.Scene.V3;
using System.Threading.Tasks;
using System.Threading;
using Monosyne.Ext;

    [SlotResource("slot/prize_grid/fly.object")]
    [NotUniquePerMoment(15)]
    class Slot278FlyUiControl : UiControl
    {
        private ControlNode _root;
        public Slot278FlyUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _root = (ControlNode)_sceneObject;
        }

        public void Show()
        {
            _root.PostStateMachineEvent("fly");
        }

        public void Hide()
        {
            _root.PostStateMachineEvent("default");
        }

        public Task ShowWinAsync(CancellationToken token)
        {
            return _root.PostStateMachineEventAsync("win", token);
        }
    }
}
