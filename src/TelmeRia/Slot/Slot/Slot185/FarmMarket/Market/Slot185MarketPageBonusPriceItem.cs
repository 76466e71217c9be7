/*
 * A single veggie price box on the market page. It shows a price in its num_eggplant text node
 * and, through IIdleStatedItem, plays an idle state chosen by the page.
 */
namespace TelmeRia.Slot.Slot.Slot185.FarmMarket.Market
{
    using Monosyne.Renderers;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Widgets;
    using Shared.Slot.SlotMarket;
    using Slots.Common.UI;

    public class Slot185MarketPageBonusPriceItem : AbstractSlotStoreItem, IIdleStatedItem
    {
        private string _idleStateName;

        public Slot185MarketPageBonusPriceItem(int id) : base(id)
        {
        }

        /// <summary>
        /// The market page sets this to active_idle or free_idle according to the child's state.
        /// </summary>
        public void SetIdleStateName(string name)
        {
            _idleStateName = name;
        }

        /// <summary>
        /// Posts the stored name as a state-machine event.
        /// </summary>
        public void StartIdleState()
        {
            PostItemStateMachineEvent(_idleStateName);
        }

        public void StopIdleState()
        {
        }

        protected override ITextRenderer GetPriceText(ControlNode rootSceneObject)
        {
            return rootSceneObject.FindById<AbstractTextRendererNode>("num_eggplant").TextRenderer;
        }

        protected override ControlNode GetItemSide(ControlNode rootSceneObject)
        {
            return rootSceneObject;
        }

        protected override AbstractNode GetFlyHolder(ControlNode rootSceneObject)
        {
            return null;
        }

        /// <summary>
        /// With no fly holder and no action button, the box only displays its price and state.
        /// </summary>
        protected override ButtonNode GetActionButton(ControlNode rootSceneObject)
        {
            return null;
        }
    }
}
