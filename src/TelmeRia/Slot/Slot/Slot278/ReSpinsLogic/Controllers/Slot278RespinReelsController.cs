/*
 * Moves the "respin_reels" node between states: "show" in an awaitable or fire-and-forget form,
 * "static" to restore and "default" to hide. The node is looked up on the first call.
 */
using TelmeRia.Slot.Scene;
using Monosyne.Ext;
using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot278.ReSpinsLogic.Controllers {
    public class Slot278RespinReelsController
    {
        private readonly Lazy<ControlNode> _reels;
		
        public Slot278RespinReelsController(ISlotSceneProvider slotSceneProvider) {
            _reels = new Lazy<ControlNode>(() => slotSceneProvider.SlotScene.FindById<ControlNode>("respin_reels"));
        }

        public Task ShowAsync(CancellationToken token) {
            // The returned task follows the "show" transition and receives the token.
            return _reels.Value.PostStateMachineEventAsync("show", token);
        }
        
        public void Show() {
            _reels.Value.PostStateMachineEvent("show");
        }
        
        public void Restore() {
            _reels.Value.PostStateMachineEvent("static");
        }

        public void Hide() {
            _reels.Value.PostStateMachineEvent("default");
        }
    }
}
