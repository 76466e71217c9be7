/*
 * Farm page of the Slot185 store. It builds a Slot185FarmPageItem for each scene button named
 * "bed_<iteration>" and keeps each bed's visuals in line with its Slot185FarmPageItemInfo. After
 * the base update, the typed UpdatePageItemState sets the reward text, moves bought beds to their
 * progress state and queues bought and buyable beds in the shared QueuedIdleStateAnimator. The
 * queue is restarted after every full page update. UpdateAvailabilityToBuy turns each item state
 * into a state-machine event. CollectItem plays a bed's harvest sequence and flies the prize to
 * the matching header slot.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Shared.Slot.SlotMarket;
using TelmeRia.Slot.Slot.Slot185.FarmMarket;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.UI;
using Monosyne.Ext.Utils;

namespace TelmeRia.Slot.Slot.Slot185.FarmMarket.Farm
{
    public class Slot185FarmPage : AbstractSlotStorePage
    {
        private readonly QueuedIdleStateAnimator _idleStateAnimator;
        private readonly ControlNode _idleSound;

        public Slot185FarmPage(
            int pageId,
            QueuedIdleStateAnimator idleStateAnimator,
            ControlNode idleSound)
            : base(pageId)
        {
            _idleStateAnimator = idleStateAnimator;
            _idleSound = idleSound;
        }

        public void CollectItem(
            Slot185FarmPageItemInfo itemInfo,
            CollectStoreItemBalanceUpdateAnimator animator,
            ControlNode farmMarket,
            Action action)
        {
            // Precondition: itemInfo.ItemId must already be a key in PageItems. Otherwise viewItem
            // stays null, and the next line's CanAnimIdle access throws NullReferenceException.
            PageItems.TryGetValue(itemInfo.ItemId, out var viewItem);
            // Throws InvalidCastException if the stored item is not a Slot185FarmPageItem.
            var pageItem = (Slot185FarmPageItem) viewItem;
            pageItem.CanAnimIdle = true;

            pageItem.SetPriceText(itemInfo.ItemPrice.ToCommaSeparatedString());
            // The callback checks availability again only once the item's restore state finishes,
            // so the bed's "dis"/"up"/"static" event comes after the harvest animation.
            pageItem.RunCollectAndRestoreFlow(
                itemInfo.Type.String(),
                () => UpdateAvailabilityToBuy(pageItem, itemInfo));
            // The bar and counter are hidden at once. The item's collect flow shows the counter
            // again when its "<type>_3" state ends.
            pageItem.Button.FindById("progress_bar").PostStateMachineEvent("hide");
            pageItem.Button.FindById("veggie_counter").Hidden = true;

            // The prize flies from the bed's RewardFlyHolder to "fly_holder_<type>" inside
            // "veggie_header", both in world coordinates; action is passed straight on to the
            // animator.
            animator.UpdateItemBalance(
                itemInfo.PrizeValue,
                itemInfo.Type.String(),
                pageItem.RewardFlyHolder.TransformModel.WorldTransform.Position,
                farmMarket.FindById("veggie_header")
                    .FindById("fly_holder_" + itemInfo.Type.String())
                    .TransformModel.WorldTransform.Position, action);
        }

        public override void UpdatePageItemsState(List<SlotStoreItemInfo> itemsInfo)
        {
            base.UpdatePageItemsState(itemsInfo);
            // Restarts the idle queue with the argument 3000 after the base has refreshed every
            // item, so beds added during this update are included.
            _idleStateAnimator.StartAnimationQueue(3000);
        }

        protected override void UpdatePageItemState(AbstractSlotStoreItem item, SlotStoreItemInfo itemInfo)
        {
            base.UpdatePageItemState(item, itemInfo);

            // Both casts throw InvalidCastException if the base passes items or infos that are not
            // the Slot185 farm types.
            var slotStoreItem = (Slot185FarmPageItem) item;
            var slotStoreItemInfo = (Slot185FarmPageItemInfo) itemInfo;
            UpdatePageItemState(slotStoreItem, slotStoreItemInfo);
        }

        protected override void BuyItem(AbstractSlotStoreItem item, SlotStoreItemInfo itemInfo)
        {
            base.BuyItem(item, itemInfo);

            var slotStoreItem = (Slot185FarmPageItem) item;
            var slotStoreItemInfo = (Slot185FarmPageItemInfo) itemInfo;
            UpdatePageItemState(slotStoreItem, slotStoreItemInfo);
        }

        protected override AbstractSlotStoreItem GetNextItem(AbstractNode rootSceneObject, int iteration)
        {
            // Returns null when no button exists for this iteration number, and otherwise builds
            // and initializes a new bed item with the shared idle sound node.
            var itemButton = rootSceneObject.FindById<ButtonNode>($"bed_{iteration}");
            if (itemButton == null)
            {
                return null;
            }

            var storeItem = new Slot185FarmPageItem(iteration, itemButton, _idleSound);
            storeItem.InitComponent(itemButton);

            return storeItem;
        }

        /// <summary>
        /// CanNotBuy has no case here: its reward text is set, but it is not added to the idle
        /// queue.
        /// </summary>
        private void UpdatePageItemState(Slot185FarmPageItem item, Slot185FarmPageItemInfo itemInfo)
        {
            item.SetRewardText(itemInfo.PrizeValue.ToCommaSeparatedString());

            switch (itemInfo.ItemState)
            {
                case StoreItemState.WasBought:
                    item.CanAnimIdle = false;
                    item.SetProgress(itemInfo.ProgressState, itemInfo.Type, itemInfo.Progress,
                        itemInfo.ChangeOfStateWasShown);
                    // After the first update the flag stays true. Later updates then pass true to
                    // SetProgress, which jumps the bed to the "_end" form of its state instead of
                    // replaying the change.
                    itemInfo.ChangeOfStateWasShown = true;
                    _idleStateAnimator.AddItem(item);
                    break;
                case StoreItemState.CanBuy:
                    item.CanAnimIdle = true;
                    _idleStateAnimator.AddItem(item);
                    break;
            }
        }

        protected override void UpdateAvailabilityToBuy(AbstractSlotStoreItem item, SlotStoreItemInfo itemInfo)
        {
            switch (itemInfo.ItemState)
            {
                // Disabled beds stay touchable, stop idling and are taken out of the idle queue.
                case StoreItemState.CanNotBuy:
                    item.PostItemStateMachineEvent("dis");
                    item.SetItemTouchable(true);
                    item.CanAnimIdle = false;
                    _idleStateAnimator.RemoveItem(item);
                    break;
                case StoreItemState.CanBuy:
                    item.PostItemStateMachineEvent("up");
                    break;
                case StoreItemState.WasBought:
                    item.PostItemStateMachineEvent("static");
                    break;
            }
        }
    }
}
