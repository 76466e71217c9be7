/*
 * Wraps the scene object loaded from the toad animation resource and drives it by posting
 * state-machine events built from a position, such as "tongue_2_up" for position 2.
 */
using System.Threading;
using System.Threading.Tasks;
using ContentSystem.Scenes;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;
using Monosyne.Ext;

namespace TelmeRia.Slot.Slot.Slot205.Nudging.Animation
{
    [SlotResource("slot/animations/toad/scene.object")]
    public class Slot205NudgingAnimationControl : UiControl
    {
        private const string UpStatePatternId = "tongue_{0}_up";
        private const string DownStatePatternId = "tongue_{0}_down";

        public Slot205NudgingAnimationControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// The returned task is the one from posting the event, so a caller can await the animation
        /// step or cancel it with the token.
        /// </summary>
        public Task MoveUpAsync(int position, CancellationToken token)
        {
            return _sceneObject.PostStateMachineEventAsync(string.Format(UpStatePatternId, position), token);
        }

        public Task MoveDownAsync(int position, CancellationToken token)
        {
            return _sceneObject.PostStateMachineEventAsync(string.Format(DownStatePatternId, position), token);
        }
    }
}
