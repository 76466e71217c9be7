/*
 * UI control for a flying jackpot icon whose resource path has one placeholder; the shown id is
 * set by posting a "show_{id}" event to its scene object's state machine.
 */
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Screen;

namespace TelmeRia.Slot.Slot.Slot286.JackpotProgression
{
    [DynamicSlotResource("slot/stickyicons/icon_{0}.object")]
    public class IconFlyUiControl : UiControl
    {
        private const string ShowStateId = "show_{0}";

        public AbstractNode Node => this;

        public IconFlyUiControl(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        /// <summary>
        /// E.g. id 2 posts "show_2"; this form returns the event's task, while SetJackpotId posts
        /// without waiting.
        /// </summary>
        public Task SetJackpotIdAsync(int id, CancellationToken token)
        {
            return _sceneObject.PostStateMachineEventAsync(string.Format(ShowStateId, id), token);
        }

        public void SetJackpotId(int id)
        {
            _sceneObject.PostStateMachineEvent(string.Format(ShowStateId, id));
        }
    }
}
