/*
 * Wraps the album scene as a popup. Its "item_{n}" nodes become Slot270ButtonUiControl items whose
 * ids are their positions, and it also holds back/next page buttons and a text counter inside the
 * "pages" node. User input is only forwarded: item clicks raise Selected with the item id, and the
 * page buttons raise NextPageClicked or PreviousPageClicked, leaving every decision to
 * subscribers. The other public methods change visuals, either by posting named state-machine
 * events to the page and button nodes or by delegating to the item control found by card id.
 * InitializeComponents must run before any other member, because it fills the item list and the
 * node fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Popups;
using TelmeRia.Slot.Slot.Slot270.Book.Popups;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources.Slot;
using TelmeRia.Shared;
using Monosyne;

namespace TelmeRia.Slot.Slot.Slot270.Book
{
    [SlotResource("album/scene.object")]
    public class Slot270BookPopup : PopupV3Layout<Unit>
    {
        /// <summary>
        /// Controls are kept in discovery order, and each id equals its index, which
        /// GetButtonUiControl and SetItemsPrice depend on.
        /// </summary>
        private readonly List<Slot270ButtonUiControl> _chooseButtonsUiList = new List<Slot270ButtonUiControl>();
        
        private AbstractButtonNode _prevPageButton;
        private AbstractButtonNode _nextPageButton;
        private AbstractNode _pagesObject;
        private AbstractTextRendererNode _totalWatermarksCounterObject;

        public event Action NextPageClicked;
        public event Action PreviousPageClicked; 
        public event Action<int> Selected;  

        public Slot270BookPopup(ContainerNode node)
            : base(node)
        {
        }

        public void SetWatermarkCount(int count)
        {
            _totalWatermarksCounterObject.TextRenderer.Text = count.ToString();
        }

        protected override void InitializeComponents()
        {
            base.InitializeComponents();

            _prevPageButton = _sceneObject.FindById<AbstractButtonNode>("back_button");
            _nextPageButton = _sceneObject.FindById<AbstractButtonNode>("next_button");
            // Each node's position in the returned list becomes its control's id in the loop
            // below.
            var itemsList = _sceneObject.FindAllByPattern<AbstractNode>("item_{0}");
            _pagesObject = _sceneObject.FindById<AbstractNode>("pages");
            // The counter is looked up under the "pages" node rather than in the whole scene.
            _totalWatermarksCounterObject = _pagesObject.FindById<AbstractTextRendererNode>("totalValueText");

            for (int i = 0; i < itemsList.Count; i++)
            {
                var uiControl = new Slot270ButtonUiControl(itemsList[i], i);
                uiControl.Selected += OnItemClicked;
                _chooseButtonsUiList.Add(uiControl);
            }
            
            SubscribeButtonsClicked();
        }

        private void SubscribeButtonsClicked()
        {
            _nextPageButton.Clicked += OnNextPageClicked;
            _prevPageButton.Clicked += OnPreviousPageClicked;
        }

        private void OnItemClicked(int id) => Selected?.Invoke(id);

        private void OnNextPageClicked() => NextPageClicked?.Invoke();

        private void OnPreviousPageClicked() => PreviousPageClicked?.Invoke();

        /// <summary>
        /// The item's unlock animation is awaited with the popup's _cancelationToken.
        /// </summary>
        public Task UnlockItemAsync(int cardId) => GetButtonUiControl(cardId).UnlockItemAsync(_cancelationToken);

        /// <summary>
        /// On the first page back is disabled and next enabled, on the last next is disabled and
        /// back enabled; a single-page book (0 == pagesCount) takes the first-page branch.
        /// </summary>
        public void InitializeNavigateButtons(int currentPageIndex, int pagesCount)
        {
            if (currentPageIndex == 0)
            {
                _prevPageButton.PostStateMachineEvent("dis");
                _nextPageButton.PostStateMachineEvent("up");
            }
            else if (currentPageIndex == pagesCount)
            {
                _nextPageButton.PostStateMachineEvent("dis");
                _prevPageButton.PostStateMachineEvent("up");
            }
            else
            {
                // Any index other than 0 and pagesCount is a middle page, so both buttons are
                // enabled with "up".
                _nextPageButton.PostStateMachineEvent("up");
                _prevPageButton.PostStateMachineEvent("up");
            }
        }

        public void InitializePageState(int currentPageId, bool locked, bool pageCompleted)
        {
            // Every item gets the same state. The page node is then switched by id, so
            // currentPageId 2 posts "page2".
            string state = locked ? "locked" : "unlocked_0";

            _chooseButtonsUiList.ForEach(i => i.SetItemState(state));
            _pagesObject.PostStateMachineEvent($"page{currentPageId}");

            if (pageCompleted)
            {
                // This targets the first active node with id "item" under "pages"; LINQ First
                // throws if none is active.
                _pagesObject.FindAllById<AbstractNode>("item")
                    .First(i => i.Active)
                    .PostStateMachineEvent("unlocked");
            }
        }

        public void SetFreeSpinItemState(int cardId) => GetButtonUiControl(cardId).SetFreeSpinItemState();

        public void SetCoinsWinItemState(int cardId, double winAmount) =>
            GetButtonUiControl(cardId).SetCoinsWinItemState(winAmount);

        public void SetPicAgainItemState(int cardId) => GetButtonUiControl(cardId).SetPicAgainItemState();

        public void SetItemsState(IList<Slot270BookItem> prizeMessages)
        {
            // Each message updates only the control whose id matches its CardId.
            foreach (var prizeMessage in prizeMessages)
            {
                GetButtonUiControl(prizeMessage.CardId).SetItemState(prizeMessage);
            }
        }

        public void ShowNotEnoughWatermarksTooltip(int cardId) => GetButtonUiControl(cardId).ShowNotEnoughWatermarksTooltip();

        public void SetItemsPrice(IList<int> cardPrices)
        {
            // Prices are matched by index, so [10, 20] gives item 0 a price of 10 and item 1 a
            // price of 20.
            for (int i = 0; i < cardPrices.Count; i++)
            {
                GetButtonUiControl(i).SetItemPrice(cardPrices[i]);
            }
        }

        public void SwitchPricesStateEnabled(List<int> selectedCardIds)
        {
            // Selected cards return to "unlocked_0", the same state InitializePageState uses for
            // an unlocked page.
            selectedCardIds.ForEach(i => { GetButtonUiControl(i).SetItemState("unlocked_0"); });
        }

        public void UnlockCards(List<int> unPickedCardIds)
        {
            // Only the listed card ids are moved to "unlocked_1"; UnlockAllCards does the same for
            // every item.
            unPickedCardIds.ForEach(i => { GetButtonUiControl(i).SetItemState("unlocked_1"); });
        }

        public void UnlockAllCards()
        {
            _chooseButtonsUiList.ForEach(i => i.SetItemState("unlocked_1"));
        }

        public Task RunCompletePageAnimationAsync()
        {
            // Uses the same active "item" node as InitializePageState, but awaits the "anim" event
            // instead of posting "unlocked".
            return _pagesObject.FindAllById<AbstractNode>("item")
                .First(i => i.Active)
                .PostStateMachineEventAsync("anim", _cancelationToken);

        }

        public Task SetItemStateAsync(int cardId, string state)
        {
            return GetButtonUiControl(cardId).SetItemStateAsync(state, _cancelationToken);
        }
 
        /// <summary>
        /// List.Find returns null when no control has the id.
        /// </summary>
        private Slot270ButtonUiControl GetButtonUiControl(int id) =>
            _chooseButtonsUiList.Find(i => i.Id == id);

        public bool IsItemEnabled(int cardId) => GetButtonUiControl(cardId).IsEnabled;

        /// <summary>
        /// Sets IsEnabled on every item, which IsItemEnabled then reports for each card.
        /// </summary>
        public void EnableItems() => _chooseButtonsUiList.ForEach(i => i.IsEnabled = true);
        
        public void DisableItems() => _chooseButtonsUiList.ForEach(i => i.IsEnabled = false);
    }
}
