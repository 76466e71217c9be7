/*
 * Wraps the scene node of one book card. It turns clicks on that card's "Button" child into the
 * Selected event, carrying the card's Id. It also drives the card's state machine and its "prize"
 * child. The prize events are "prize_0" for coins (with the amount written into the "Value" text
 * first), "prize_1" for free spins and "prize_2" for pick again. The async variants return tasks
 * from the node, so callers can wait for an animation before continuing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot270.Book.Popups
{
    public class Slot270ButtonUiControl
    {
        private readonly AbstractNode _node;
        
        public event Action<int> Selected;
        
        public int Id { get; }
        public bool IsEnabled { get; set; }
        
        /// <summary>
        /// The click handler is attached once, here, for the lifetime of the instance; nothing in
        /// this class detaches it.
        /// </summary>
        public Slot270ButtonUiControl(AbstractNode node, int id)
        {
            _node = node;
            Id = id;
            SubscribeOnClicked();
        }


        private void OnItemClicked()
        {
            Selected?.Invoke(Id);
        }
        
        
        private void SubscribeOnClicked()
        {
            _node.FindById<AbstractButtonNode>("Button").Clicked += OnItemClicked;
        }


        public Task UnlockItemAsync(CancellationToken token)
        {
            return _node.PostStateMachineEventAsync("unlockAnim", token);
        }
        
        
        public void SetFreeSpinItemState()
        {
            _node.FindById<AbstractNode>("prize").PostStateMachineEvent("prize_1");
        }


        public void SetItemState(string state)
        {
            _node.PostStateMachineEvent(state);
        }
        
        
        public Task SetItemStateAsync(string state, CancellationToken token)
        {
            return _node.PostStateMachineEventAsync(state, token);
        }
        
        
        public void SetCoinsWinItemState(double winAmount)
        {
            var itemPrizeNode = _node.FindById<AbstractNode>("prize");
            var valueText = itemPrizeNode.FindById<AbstractTextRendererNode>("Value");
            valueText.TextRenderer.Text = winAmount.ToShortenedStringEx();
            itemPrizeNode.PostStateMachineEvent("prize_0");
        }


        public void SetPicAgainItemState()
        {
            _node.FindById<AbstractNode>("prize").PostStateMachineEvent("prize_2");
        }
        
        
        public void ShowNotEnoughWatermarksTooltip()
        {
            _node.FindById<AbstractNode>("tooltip").PostStateMachineEvent("anim");
        }
        
        
        /// <summary>
        /// Several "Value" text nodes can exist under the card, and only the first active one
        /// receives the price, so the price lands in whichever variant is currently shown.
        /// </summary>
        public void SetItemPrice(int price)
        {
            _node.FindAllById<AbstractTextRendererNode>("Value").Find(el => el.Active).TextRenderer.Text = price.ToString();
        }


        /// <summary>
        /// Posts "selected" to both the card and its prize child, then picks the prize look from
        /// CardType. A type that parses to Undefined, or matches none of the cases, leaves the card
        /// in the plain selected state with no prize event.
        /// </summary>
        public void SetItemState(Slot270BookItem prize)
        {
            _node.PostStateMachineEvent("selected");
            var prizeDetails = _node.FindById<AbstractNode>("prize");
            
            prizeDetails.PostStateMachineEvent("selected");
            switch (prize.CardType.ParseValuedEnum(BookPrizeDetailsType.Undefined))
            {
                case BookPrizeDetailsType.Coins:
                    prizeDetails.FindById<AbstractTextRendererNode>("Value").TextRenderer.Text = prize.CardValue.ToShortenedStringEx();
                    prizeDetails.PostStateMachineEvent("prize_0");
                    break;
                case BookPrizeDetailsType.FreeSpins:
                    prizeDetails.PostStateMachineEvent("prize_1");
                    break;
                case BookPrizeDetailsType.PickAgain:
                    prizeDetails.PostStateMachineEvent("prize_2");
                    break; 
            }
        }
    }
}
