/*
 * An expandable history row for one chest. It shows the chest's name, date, time, trigger label
 * and spare count. A show/hide button switches the row's height between MinSize and MaxSize and
 * raises OnSizeChanged so the owner can re-lay out. SetItems attaches a horizontal scroll area of
 * cards, which the arrow buttons page by three item widths. The arrows' enabled states are
 * refreshed whenever a scroll finishes. Nodes are resolved in InitializeComponents, then
 * OnInitialize wires the buttons and measures heights. SetItems must run before the arrows are
 * clicked, because they read the scroll area it stores.
 */
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using System;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.History
{
    [SceneResource("CollectiblesCommon/RecentChests/historyElement.object")]
    [NotUniquePerMoment(10)]
    public class CollectiblesHistoryChestItem : LayoutElementUiControl
    {
        /// <summary>
        /// Set only by SetItems. The arrow handlers, GetItemWidth and SetArrowsState all
        /// dereference it.
        /// </summary>
        private ScrollAreaNode _cardsObject;
        /// <summary>
        /// Raised only by the show and hide button clicks. Calling ShowDetails or HideDetails
        /// directly does not raise it.
        /// </summary>
        public event Action<CollectiblesHistoryChestItem> OnSizeChanged;

        protected ControlNode _historyElementsStates;
        protected ContainerNode _chestHolder;
        protected MultilineBitmapTextNode _nameText;
        protected BitmapTextNode _dateText;
        protected BitmapTextNode _timeText;
        protected BitmapTextNode _triggerTypeText;
        protected ControlNode _spareTxt;
        protected ControlNode _chestButton;
        protected ContainerNode _itemsMenu;
        protected BitmapTextNode _sparesTxt;
        protected BitmapTextNode _sparesNum;
        protected ButtonNode _showBtn;
        protected ButtonNode _hideBtn;
        protected MultiMaskTextureNode _itemsMask;
        protected ButtonNode _rightArrowBtn;
        protected ButtonNode _leftArrowBtn;
        protected LinearLayoutGroupNode _itemsHolder;
        
        public LinearLayoutGroupNode ItemsHolder => _itemsHolder;
        public ContainerNode ChestHolder => _chestHolder;
        public ControlNode Element { get; private set; }
        /// <summary>
        /// MinSize and MaxSize are measured once in OnInitialize. For example, a state node 120
        /// high with an items menu 200 high gives MinSize 120 and MaxSize 320.
        /// </summary>
        public int MinSize { get; private set; }
        public int MaxSize { get; private set; }
        public bool IsDetailed { get; private set; }
        public int ChestNumber { get; set; }

        public string ChestName
        {
            set { _nameText.TextRenderer.Text = value; }
        }
        /// <summary>
        /// Write-only. A count of 1 shows "Spare" and 3 shows "Spares". A count of 0 or less
        /// switches to sparesWithoutLine but leaves the last number and text in place.
        /// </summary>
        public int Spares
        {
            set
            {
                if (value > 0)
                {
                    _sparesNum.TextRenderer.Number = value;
                    _sparesTxt.TextRenderer.Text = value > 1 ? "Spares" : "Spare";
                    SpareTxt_SparesLine();
                }
                else
                {
                    SpareTxt_SparesWithoutLine();
                }
            }
        }
        public string TriggerType
        {
            set { _triggerTypeText.TextRenderer.Text = value; }
        }
        public string Date
        {
            set { _dateText.TextRenderer.Text = value; }
        }
        public string Time
        {
            set { _timeText.TextRenderer.Text = value; }
        }
        
        public CollectiblesHistoryChestItem(BoundsLayoutElementNode node) : base(node)
        {

        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            _showBtn.Clicked += ShowBtnOnClicked;
            _hideBtn.Clicked += HideBtnOnClicked;
            _rightArrowBtn.Clicked += ScrollItemsRight;
            _leftArrowBtn.Clicked += ScrollItemsLeft;

            Element = _historyElementsStates;
            // Heights are read from the scene at this moment. Later changes to the items menu's
            // height do not update MinSize or MaxSize.
            MinSize = Element.BoundingRect.Height;
            MaxSize = Element.BoundingRect.Height + _itemsMenu.BoundingRect.Height;
            BoundingRect = _historyElementsStates.BoundingRect;
        }

        private void ScrollItemsRight()
        {

            var itemWidth = GetItemWidth();

            // Snaps the current offset down to a whole item, then moves three items right. With
            // itemWidth 100 and offset 250, (int)2.5 gives 2, so left is 200 + 300 = 500.
            var left = (int)(_cardsObject.ContentOffset.X / itemWidth) * itemWidth + itemWidth * 3;
            // This clamps to the largest offset that still fills the viewport. With content 800
            // and viewport 400, left 500 becomes 400.
            if (left > _cardsObject.ContentSize.Width - _itemsHolder.BoundingRect.Width)
            {
                left = _cardsObject.ContentSize.Width - _itemsHolder.BoundingRect.Width;
            }
            _cardsObject.ScrollTo(new Vector2D(left, 0));
        }
        private void ScrollItemsLeft()
        {
            var itemWidth = GetItemWidth();

            // Rounds the offset up to a whole item, then moves three items left. An offset of 450
            // gives ceiling 5, so left is 500 - 300 = 200. An offset of 250 gives 300 - 300 = 0.
            var left = (int)Math.Ceiling(_cardsObject.ContentOffset.X / itemWidth) * itemWidth - itemWidth * 3;
            if (left < 0)
            {
                left = 0;
            }
            _cardsObject.ScrollTo(new Vector2D(left, 0));
        }

        /// <summary>
        /// The paging step is the width of the first child of the nested node at
        /// Children[0].Children[0], plus its second child if one exists. For example, widths 90 and
        /// 10 give 100. If that nested node has no children, the index access throws.
        /// </summary>
        private float GetItemWidth()
        {
            int width = 0;
            var lines = _cardsObject.Children[0].Children[0];
            width += lines.Children[0].BoundingRect.Width;
            if (lines.Children.Count > 1)
                width += lines.Children[1].BoundingRect.Width;

            return width;
        }

        /// <summary>
        /// Expand and Collapse change the state node's height, then copy its rectangle into
        /// BoundingRect so the layout sees the new size.
        /// </summary>
        private void Expand()
        {
            Element.BoundingRect.Height = MaxSize;
            BoundingRect = Element.BoundingRect;
        }
        private void Collapse()
        {
            Element.BoundingRect.Height = MinSize;
            BoundingRect = Element.BoundingRect;
        }

        /// <summary>
        /// Sets the flag, resizes, shows the hide button and plays the open state. Owners can call
        /// it to restore a row without raising OnSizeChanged.
        /// </summary>
        public void ShowDetails()
        {
            IsDetailed = true;
            Expand();
            ChestButton_HideBtnState();
            HistoryElementsStates_Open();
        }
        public void HideDetails()
        {
            IsDetailed = false;
            Collapse();
            ChestButton_ShowBtnState();
            HistoryElementsStates_Close();
        }

        /// <summary>
        /// The event fires after resizing, so handlers already read the new BoundingRect.
        /// </summary>
        private void ShowBtnOnClicked()
        {
            ShowDetails();
            OnSizeChanged?.Invoke(this);
        }
        private void HideBtnOnClicked()
        {
            HideDetails();
            OnSizeChanged?.Invoke(this);
        }

        public void SetItems(ScrollAreaNode cardsObject)
        {
            // The previous scroll area is unsubscribed first, so it no longer drives this row's
            // arrows.
            if (_cardsObject != null)
            {
                _cardsObject.ScrollToBehaviour.ScrollFinished -= SetArrowsState;
                _cardsObject.ScrollBehaviour.ScrollFinished -= SetArrowsState;
            }
            _cardsObject = cardsObject;
            // Both behaviours are hooked: ScrollToBehaviour finishes after the arrow-driven
            // ScrollTo calls, and ScrollBehaviour after the other scrolls.
            _cardsObject.ScrollToBehaviour.ScrollFinished += SetArrowsState;
            _cardsObject.ScrollBehaviour.ScrollFinished += SetArrowsState;

            _rightArrowBtn.Hidden = _leftArrowBtn.Hidden = false;
            // When the cards fit, the scroll area is centred. With a viewport of 400 and content
            // of 300, PositionX becomes 50, and both arrows are hidden.
            if (_itemsHolder.BoundingRect.Width >= cardsObject.ContentSize.Width)
            {
                cardsObject.TransformModel.PositionX = (_itemsHolder.BoundingRect.Width - cardsObject.ContentSize.Width) / 2;
                _rightArrowBtn.Hidden = _leftArrowBtn.Hidden = true;
            }
            _itemsHolder.SetSingleChild(cardsObject);
            // The arrow states are set immediately, because no scroll has finished yet to trigger
            // the update.
            SetArrowsState();
        }
        /// <summary>
        /// The offset is truncated to an int. The left arrow is disabled at 0 or below. The right
        /// arrow is disabled once offset plus viewport reaches the content width, for example 400 +
        /// 400 - 800 = 0. Both run even while the arrows are hidden.
        /// </summary>
        private void SetArrowsState()
        {
            if ((int)_cardsObject.ContentOffset.X <= 0)
                LeftArrowBtn_Disabled();
            else
                LeftArrowBtn_Up();
            if ((int)_cardsObject.ContentOffset.X + _itemsHolder.BoundingRect.Width - _cardsObject.ContentSize.Width >= 0)
                RightArrowBtn_Disabled();
            else
                RightArrowBtn_Up();
        }


        /// <summary>
        /// These constants mirror the literals sent below. The methods do not read them.
        /// </summary>
        public static class States
        {
            public const string Close = "close";
            public const string Open = "open";
            public const string SparesLine = "sparesLine";
            public const string SparesWithoutLine = "sparesWithoutLine";
            public const string ShowBtnState = "showBtnState";
            public const string HideBtnState = "hideBtnState";
            public const string Up = "up";
            public const string Disabled = "disabled";
        }
        public void HistoryElementsStates_Close()
        {
            this._historyElementsStates.StateMachine.SendEvent("close");
        }
        public void HistoryElementsStates_Open()
        {
            this._historyElementsStates.StateMachine.SendEvent("open");
        }
        public void SpareTxt_SparesLine()
        {
            this._spareTxt.StateMachine.SendEvent("sparesLine");
        }
        public void SpareTxt_SparesWithoutLine()
        {
            this._spareTxt.StateMachine.SendEvent("sparesWithoutLine");
        }
        public void ChestButton_ShowBtnState()
        {
            this._chestButton.StateMachine.SendEvent("showBtnState");
        }
        public void ChestButton_HideBtnState()
        {
            this._chestButton.StateMachine.SendEvent("hideBtnState");
        }
        public void ShowBtn_Up()
        {
            this._showBtn.StateMachine.SendEvent("up");
        }
        public void HideBtn_Up()
        {
            this._hideBtn.StateMachine.SendEvent("up");
        }
        /// <summary>
        /// The arrow "up" and "disabled" events are sent by SetArrowsState after every attach and
        /// every finished scroll.
        /// </summary>
        public void RightArrowBtn_Up()
        {
            this._rightArrowBtn.StateMachine.SendEvent("up");
        }
        public void RightArrowBtn_Disabled()
        {
            this._rightArrowBtn.StateMachine.SendEvent("disabled");
        }
        public void LeftArrowBtn_Up()
        {
            this._leftArrowBtn.StateMachine.SendEvent("up");
        }
        public void LeftArrowBtn_Disabled()
        {
            this._leftArrowBtn.StateMachine.SendEvent("disabled");
        }

        protected override void InitializeComponents()
        {
            // The lookups are chained under earlier results. itemsHolder is found under the mask,
            // so it is the viewport whose width the scroll and arrow code compare against.
            _historyElementsStates = _sceneObject.FindById<ControlNode>("historyElementsStates");
            _chestHolder = _historyElementsStates.FindById<ContainerNode>("chestHolder");
            _nameText = _historyElementsStates.FindById<MultilineBitmapTextNode>("nameText");
            _dateText = _historyElementsStates.FindById<BitmapTextNode>("dateText");
            _timeText = _historyElementsStates.FindById<BitmapTextNode>("timeText");
            _triggerTypeText = _historyElementsStates.FindById<BitmapTextNode>("triggerTypeText");
            _spareTxt = _historyElementsStates.FindById<ControlNode>("spareTxt");
            _chestButton = _historyElementsStates.FindById<ControlNode>("chestButton");
            _itemsMenu = _historyElementsStates.FindById<ContainerNode>("itemsMenu");
            _sparesTxt = _spareTxt.FindById<BitmapTextNode>("sparesTxt");
            _sparesNum = _spareTxt.FindById<BitmapTextNode>("sparesNum");
            _showBtn = _chestButton.FindById<ButtonNode>("showBtn");
            _hideBtn = _chestButton.FindById<ButtonNode>("hideBtn");
            _itemsMask = _itemsMenu.FindById<MultiMaskTextureNode>("itemsMask");
            _rightArrowBtn = _itemsMenu.FindById<ButtonNode>("rightArrowBtn");
            _leftArrowBtn = _itemsMenu.FindById<ButtonNode>("leftArrowBtn");
            _itemsHolder = _itemsMask.FindById<LinearLayoutGroupNode>("itemsHolder");
            
            base.InitializeComponents();
        }
    }
}
