using System;
using Monosyne.Renderers;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.UI;

namespace TelmeRia.Shared.Slot.SlotMarket
{
    /// <summary>
    /// One item of a slot store page: its scene node, the side that shows what it is, its price text,
    /// the holder a bought reward flies from and the button that buys it. A machine's item says where
    /// each of these is in its scene.
    /// </summary>
    public abstract class AbstractSlotStoreItem : IIdleStatedItem
    {
        private Action _clickAction;
        private bool _savedTouchable;

        public int Id { get; }

        /// <summary>
        /// Whether the item may play the common idle animation (a machine's item idles otherwise).
        /// </summary>
        public bool CanAnimIdle { get; set; }

        public ControlNode RootSceneObject { get; private set; }

        public ControlNode ItemSide { get; private set; }

        public AbstractNode RewardFlyHolder { get; private set; }

        protected ITextRenderer PriceText { get; private set; }

        protected ButtonNode ActionButton { get; private set; }

        protected AbstractSlotStoreItem(int id)
        {
            Id = id;
        }

        public virtual void InitComponent(ControlNode rootSceneObject)
        {
            RootSceneObject = rootSceneObject;
            PriceText = GetPriceText(rootSceneObject);
            ItemSide = GetItemSide(rootSceneObject);
            RewardFlyHolder = GetFlyHolder(rootSceneObject);
            ActionButton = GetActionButton(rootSceneObject);
        }

        public virtual void StartIdleState()
        {
            if (CanAnimIdle)
            {
                PostItemStateMachineEvent("idle");
            }
        }

        public virtual void StopIdleState()
        {
        }

        public void SetPriceText(string price)
        {
            PriceText.Text = price;
        }

        public void PostItemStateMachineEvent(string eventName)
        {
            RootSceneObject.PostStateMachineEvent(eventName);
        }

        public void PostItemSideStateMachineEvent(string eventName)
        {
            ItemSide.PostStateMachineEvent(eventName);
        }

        public void SetItemTouchable(bool touchable)
        {
            ActionButton.SetIsTouchable(touchable);
        }

        public void SaveTouchableState()
        {
            _savedTouchable = ActionButton.GetIsTouchable();
        }

        public void RestoreTouchableState()
        {
            ActionButton.SetIsTouchable(_savedTouchable);
        }

        /// <summary>
        /// Calls onClicked with the item when its button is clicked, until UnsubscribeItemClickAction.
        /// </summary>
        public void SubscribeItemClickAction<TItem>(TItem item, Action<TItem> onClicked) where TItem : AbstractSlotStoreItem
        {
            _clickAction = () => onClicked(item);
            SubscribeClickAction(_clickAction);
        }

        public void UnsubscribeItemClickAction()
        {
            UnSubscribeClickAction(_clickAction);
            _clickAction = null;
        }

        protected virtual void SubscribeClickAction(Action action)
        {
            ActionButton.Clicked += action;
        }

        protected virtual void UnSubscribeClickAction(Action action)
        {
            ActionButton.Clicked -= action;
        }

        protected abstract ITextRenderer GetPriceText(ControlNode rootSceneObject);

        protected abstract ControlNode GetItemSide(ControlNode rootSceneObject);

        protected abstract AbstractNode GetFlyHolder(ControlNode rootSceneObject);

        protected abstract ButtonNode GetActionButton(ControlNode rootSceneObject);
    }
}
