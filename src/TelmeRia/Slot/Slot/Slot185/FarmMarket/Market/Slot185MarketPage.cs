/*
 * Drives the market page of the popup. For each bonus it binds the scene node fair_N and its three
 * price boxes, then turns the bonus state into state-machine events. GetNextItem must run for a
 * bonus before UpdatePageItemState handles it, because that is where the price boxes are
 * registered by id. Buyable bonuses are added to the shared idle animator and unbuyable ones are
 * removed, and the animator queue starts again after each full refresh.
 */
namespace TelmeRia.Slot.Slot.Slot185.FarmMarket.Market
{
    using System.Collections.Generic;

    using Monosyne.Scene.V3;
    using Shared.Slot.SlotMarket;
    using Slots.Common.UI;

    using Monosyne.Ext;

    public class Slot185MarketPage : AbstractSlotStorePage
    {
        private readonly Dictionary<int, Slot185MarketPageBonusPriceItem> _bonusPriceItems;
        private readonly QueuedIdleStateAnimator _idleStateAnimator;

        public Slot185MarketPage(int pageId, QueuedIdleStateAnimator idleStateAnimator) : base(pageId)
        {
            _idleStateAnimator = idleStateAnimator;
            _bonusPriceItems = new Dictionary<int, Slot185MarketPageBonusPriceItem>();
        }

        public override void UpdatePageItemsState(List<SlotStoreItemInfo> itemsInfo)
        {
            base.UpdatePageItemsState(itemsInfo);
            // The queue is started with the argument 2000 only after the base class has processed
            // the new item list.
            _idleStateAnimator.StartAnimationQueue(2000);
        }

        protected override void UpdatePageItemState(AbstractSlotStoreItem item, SlotStoreItemInfo itemInfo)
        {
            UpdatePageItemState((Slot185MarketPageItem)item, (Slot185MarketPageBonusInfo)itemInfo);
        }

        /// <summary>
        /// Returns null when no fair_{iteration} node exists. For bonus 2 it binds box_6, box_7 and
        /// box_8; Dictionary.Add throws if the same iteration is bound twice.
        /// </summary>
        protected override AbstractSlotStoreItem GetNextItem(AbstractNode rootSceneObject, int iteration)
        {
            var itemSceneObject = rootSceneObject.FindById<ControlNode>($"fair_{iteration}");
            if (itemSceneObject == null)
            {
                return null;
            }
            for (var j = 0; j < 3; j++)
            {
                var bonusPriceId = iteration * 3 + j;
                var bonusPriceSceneObject = rootSceneObject.FindById<ControlNode>($"box_{bonusPriceId}");
                var bonusPriceItem = new Slot185MarketPageBonusPriceItem(bonusPriceId);
                bonusPriceItem.InitComponent(bonusPriceSceneObject);
                _bonusPriceItems.Add(bonusPriceId, bonusPriceItem);
            }
            var item = new Slot185MarketPageItem(iteration);
            item.InitComponent(itemSceneObject);
            return item;
        }

        private void UpdatePageItemState(Slot185MarketPageItem bonusItem, Slot185MarketPageBonusInfo itemInfo)
        {
            // The suffix 2 selects the variant used once the change has been shown, so a buyable
            // bonus posts up the first time and up2 afterwards; the flag is set right after the
            // event is posted.
            var changeOfState = itemInfo.ChangeOfStateWasShown ? "2" : string.Empty;
            bonusItem.PostItemStateMachineEvent(itemInfo.ItemState == StoreItemState.CanBuy
                ? "up" + changeOfState
                : "dis" + changeOfState);
            itemInfo.ChangeOfStateWasShown = true;
            if (itemInfo.ItemState == StoreItemState.CanBuy)
            {
                bonusItem.SetItemTouchable(true);
                _idleStateAnimator.AddItem(bonusItem);
            }
            else
            {
                bonusItem.SetItemTouchable(false);
                _idleStateAnimator.RemoveItem(bonusItem);
            }
            itemInfo.ChildItemsInfo.ForEach(childItemInfo =>
            {
                Slot185MarketPageBonusPriceItem bonusPriceItem;
                // Each child's ItemId must equal a box id registered in GetNextItem; otherwise
                // TryGetValue leaves bonusPriceItem null.
                _bonusPriceItems.TryGetValue(childItemInfo.ItemId, out bonusPriceItem);
                bonusPriceItem.SetPriceText(childItemInfo.ItemPrice.ToCommaSeparatedString());
                // A child in any state other than CanNotBuy or CanBuy, such as a filler child,
                // falls to the default branch and idles as free_idle; a buyable child plays active
                // once and active_static afterwards.
                switch (childItemInfo.ItemState)
                {
                    case StoreItemState.CanNotBuy:
                        bonusPriceItem.PostItemStateMachineEvent("notenough");
                        break;
                    case StoreItemState.CanBuy:
                        bonusPriceItem.PostItemStateMachineEvent(
                            childItemInfo.ChangeOfStateWasShown ? "active_static" : "active");
                        childItemInfo.ChangeOfStateWasShown = true;
                        bonusPriceItem.SetIdleStateName("active_idle");
                        break;
                    default:
                        bonusPriceItem.PostItemStateMachineEvent("default");
                        bonusPriceItem.SetIdleStateName("free_idle");
                        break;
                }
            });
        }
    }
}
