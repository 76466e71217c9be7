/*
 * A jackpot popup loaded from its scene resource. It chooses its show state from the jackpot id
 * and, once shown, sends the multiplier to a separate scene node.
 */
using Slots.Common.Scene.Resources.Slot;
using TelmeRia.Slot.Components.PopupsComponents;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot256
{
    [SlotResource("slot/popups/jackpot/scene.object")]
    public class Slot256JackpotPopup : JackpotPopupWithMultiplierV3
    {
        private ControlNode _multiplierNode;
        public Slot256JackpotPopup(ContainerNode node)
            : base(node) { }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            // Show posts to this node, so InitializeComponents must run before Show.
            _multiplierNode = _sceneNode.FindById<ControlNode>("multiplier");
        }

        protected override string GetShowState()
        {
            // For example, a JackpotId of 2 yields the state "win_2".
            return string.Format("win_{0}", JackpotId);
        }

        public override void Show()
        {
            base.Show();

            // The multiplier is posted after the base show. For example, a multiplier of 3 posts
            // "x3".
            _multiplierNode.PostStateMachineEvent(string.Format("x{0}", JackpotMultiplier));
        }
    }
}
