/*
 * The clickable bonus tile of the market page: its root node is cast to ButtonNode to serve as the
 * action button, it has no price text or fly holder, and its idle state posts the idle event.
 */
namespace TelmeRia.Slot.Slot.Slot185.FarmMarket.Market
{
    using Monosyne.Renderers;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Widgets;
    using Shared.Slot.SlotMarket;

    public class Slot185MarketPageItem : AbstractSlotStoreItem
    {
        public Slot185MarketPageItem(int id) : base(id)
        {
        }

        public override void StartIdleState()
        {
            PostItemStateMachineEvent("idle");
        }

        public override void StopIdleState()
        {
        }

        protected override ITextRenderer GetPriceText(ControlNode rootSceneObject)
        {
            return null;
        }

        protected override ControlNode GetItemSide(ControlNode rootSceneObject)
        {
            return rootSceneObject;
        }

        protected override AbstractNode GetFlyHolder(ControlNode rootSceneObject)
        {
            return null;
        }

        protected override ButtonNode GetActionButton(ControlNode rootSceneObject)
        {
            // The cast throws InvalidCastException if the bound node is not a ButtonNode.
            return (ButtonNode)rootSceneObject;
        }
    }
}
