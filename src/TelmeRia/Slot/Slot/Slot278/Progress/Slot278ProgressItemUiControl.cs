/*
 * Switches a single progress item node between the "active" and "default" states. SetActive always
 * posts the event. SetActiveAsync posts only when the node is not already in the target state, and
 * returns a completed task otherwise.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Helpers;

namespace TelmeRia.Slot.Slot.Slot278.Progress
{
    public class Slot278ProgressItemUiControl
    {
        private readonly ControlNode _itemNode;
        
        public Slot278ProgressItemUiControl(ControlNode itemNode)
        {
            _itemNode = itemNode;
        }

        public void SetActive(bool isActive)
        {
            _itemNode.PostStateMachineEvent(GetActiveState(isActive));
        }
        
        public Task SetActiveAsync(bool isActive, CancellationToken token) {
            var state = GetActiveState(isActive);
            
            // Skipping here keeps an item that is already in the target state from replaying its
            // transition.
            if(_itemNode.IsInState(state)) return Task.CompletedTask;
            
            return _itemNode.PostStateMachineEventAsync(state, token).WithCancellation(token);
        }

        private string GetActiveState(bool isActive) {
            return isActive ? "active" : "default";
        }
    }
}
