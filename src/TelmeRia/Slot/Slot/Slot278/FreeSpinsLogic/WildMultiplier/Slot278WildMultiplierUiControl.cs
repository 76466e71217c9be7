/*
 * UI control for one multiplier panel loaded from the listed resource and marked
 * NotUniquePerMoment(3). It moves the panel's state machine to a state named after the multiplier
 * value.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Helpers;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot278.FreeSpinsLogic.WildMultiplier
{
    [SlotResource("slot/freeSpins/multiplier_panel.object")]
    [NotUniquePerMoment(3)]
    public class Slot278WildMultiplierUiControl : UiControl
    {
        private ControlNode _sceneNode;

        public Slot278WildMultiplierUiControl(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();
            _sceneNode = (ControlNode)_sceneObject;
        }

        public Task SetMultiplierAsync(int multiplier, CancellationToken token)
        {
            // The state name is "x" followed by the number, so 3 gives "x3". If the node is
            // already in that state, the method returns a completed task instead of posting the
            // event again.
            string stateName = $"x{multiplier}";
            return _sceneNode.IsInState(stateName) == false
                ? _sceneNode.PostStateMachineEventAsync(stateName, token).WithCancellation(token)
                : Task.CompletedTask;
        }
    }
}
