/*
 * Shows a group of user messages as one swipeable banner. PostInitialize stores the messages. With
 * one message it only sets the title. Otherwise it shows the switch background, adds one indicator
 * control per message to the indicator layout and builds a GroupSwipeHelper over the two ribbon
 * title texts. Taps and swipes on the swipe area are passed on through OnClicked and OnSwiped.
 * Callers then call SwipeControlElementsToCurrent to light the matching indicator and animate the
 * title change. Dispose frees the indicators and takes the control out of its parent.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using ZALVETIA.Common.UserInterface.Panels.Mca;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Ext;
using Monosyne.Input;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.API.Model.LobbyService.InApp;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Panels.Mca
{
    [NotUniquePerMoment(4)]
    [SceneResource("Panels/MCA/stickyMCAFace.object")]
    public class FaceLiftStickyGroupUiControl : UiControl, IMcaUiControl
    {
        #region States

        public static class States
        {
            public const string Center = "center";
            public const string Left = "left";
            public const string Right = "right";

            public const string Show = "show";
            public const string Empty = "empty";

            public const string Static = "static";
            public const string Change = "change";

            public const string Hide = "hide";
        }

        #endregion

        #region Fields

        /// <summary>
        /// Set by PostInitialize, and this same list object is handed to GroupSwipeHelper.
        /// </summary>
        private List<UserMessage> _items;
        private GroupSwipeHelper _swipeHelper;
        /// <summary>
        /// Filled in message order, so indicator index i belongs to message i. It is null after
        /// Dispose.
        /// </summary>
        private List<FaceLiftIndicatorUiControl> _indicators = new List<FaceLiftIndicatorUiControl>();

        #endregion

        #region Constructors

        public FaceLiftStickyGroupUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        #endregion

        #region SceneObjects

        protected ControlNode _banner;

        protected ControlNode _shadowStates;
        protected ControlNode _placeItem;

        protected BitmapTextNode _price;
        protected BitmapTextNode _coins;

        protected MultilineBitmapTextNode _tRSPoints;

        protected LinearLayoutGroupNode _indicatorContainerFace;

        protected ControlNode _ribbonState;
        protected ControlNode _switchBg;

        protected WidgetNode _swipeArea;

        protected ContainerNode _p3;
        protected ContainerNode _p2;
        protected ContainerNode _p1;

        protected BitmapTextNode _currRibbonTitleTxt;
        protected BitmapTextNode _nextRibbonTitleTxt;

        protected ContainerNode _btnHolder;

        #endregion

        public ContainerNode RootObject => this;

        /// <summary>
        /// The centre slot is p2, the left is p1 and the right is p3.
        /// </summary>
        public ContainerNode PlaceItem => _p2;

        public ContainerNode LeftPlaceItem => _p1;

        public ContainerNode RightPlaceItem => _p3;

        public BitmapTextNode Coins => _coins;

        public BitmapTextNode Price => _price;

        public MultilineBitmapTextNode TrsPoints => _tRSPoints;

        /// <summary>
        /// Filled in OnInitialize from the PlaceItem state machine's left and right states.
        /// </summary>
        public Monosyne.Fsm.AbstractState RightState { get; set; }
        public Monosyne.Fsm.AbstractState LeftState { get; set; }

        public event Action<SwipeDirection> OnSwiped;
        public event Action OnClicked;

        public async Task PostInitialize(List<UserMessage> items, IUiControlFactory controlFactory)
        {
            _items = items;


            var itemsCount = items.Count;
            // With a single message the method returns here, so no indicators and no swipe helper
            // are made. SwipeControlElementsToCurrent then stops at its empty-indicator check.
            if (itemsCount == 1)
            {
                _currRibbonTitleTxt.TextRenderer.Text = _items[0].Title;
                return;
            }

            // With zero messages nothing is shown and the loop does not run, but the helper below
            // is still built over the empty list.
            if (itemsCount > 0)
            {
                SwitchBg_Show();
            }

            for (var i = 0; i < itemsCount; i++)
            {
                // The factory's control is taken out of the parent it was given and added to the
                // indicator layout group, so the indicators line up in message order.
                var faceLiftIndicatorUiControl =
                    await controlFactory.CreateAndInitializeAsync<FaceLiftIndicatorUiControl>();
                (faceLiftIndicatorUiControl.BoundsLayout.Parent as ContainerNode)
                    .RemoveChild(faceLiftIndicatorUiControl.BoundsLayout);
                _indicatorContainerFace.AddLayoutElementAsChild(faceLiftIndicatorUiControl.BoundsLayout);
                _indicators.Add(faceLiftIndicatorUiControl);
            }

            // The helper posts the change state to the ribbon state machine on each title swipe.
            _swipeHelper = new GroupSwipeHelper(_items, _currRibbonTitleTxt, _nextRibbonTitleTxt, _ribbonState,
                States.Change);
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The control's bounds are copied once from the centre slot, so later changes to p2
            // are not reflected.
            BoundingRect = _p2.BoundingRect;

            // Swipes are passed on with their direction and are not accepted. Taps are accepted
            // before OnClicked fires. Any other touch event is ignored.
            _swipeArea.TouchEvent += (s, e) =>
            {
                if (e is SwipeEvent swipeEvent)
                {
                    OnSwiped?.Invoke(swipeEvent.Direction);
                }
                else if (e is TapEvent)
                {
                    e.Accept();
                    OnClicked?.Invoke();
                }
            };

            // Price, coins and points text start hidden, and the item starts in the centre
            // placement.
            _coins.Visible = false;
            _price.Visible = false;
            _tRSPoints.Visible = false;
            PlaceItemCenterState();

            LeftState = _placeItem.StateMachine.FindStateById(States.Left);
            RightState = _placeItem.StateMachine.FindStateById(States.Right);
        }


        /// <summary>
        /// Returns early when there are no indicators. That covers a single-message group, a call
        /// made before PostInitialize and a call made after Dispose, and it keeps the swipe helper
        /// from being used when it was never built.
        /// </summary>
        public async Task SwipeControlElementsToCurrent(int currentBannerIndex)
        {
            if (_indicators == null || _indicators.Count == 0)
            {
                return;
            }

            // The indicator switches at once, and the method then waits for the title animation to
            // finish.
            IndicateCurrent(currentBannerIndex);
            await _swipeHelper.SwipeBannerTitleAsync(currentBannerIndex);
        }


        /// <summary>
        /// For example, with three indicators and index 1 the states become off, on, off. An index
        /// outside the range turns them all off.
        /// </summary>
        private void IndicateCurrent(int currentBannerIndex)
        {
            for (int i = 0; i < _indicators.Count; i++)
            {
                if (i == currentBannerIndex)
                {
                    _indicators[i].IndicatorFace_On();
                }
                else
                {
                    _indicators[i].IndicatorFace_Off();
                }
            }
        }

        public void HideTitle()
        {
            RibbonState_Hide();
        }

        public void PlaceItemCenterState()
        {
            PlaceItem_Center();
        }

        public void PlaceItemRightState()
        {
            PlaceItem_Right();
        }

        public void PlaceItemLeftState()
        {
            PlaceItem_Left();
        }


        /// <summary>
        /// The indicator list is disposed and set to null, so a second Dispose skips this block.
        /// The control also removes itself from its parent in dispose mode. This runs whatever the
        /// value of disposing.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_indicators != null)
            {
                foreach (var faceLiftIndicatorUiControl in _indicators)
                {
                    faceLiftIndicatorUiControl.Dispose();
                }

                _indicators = null;

                (Parent as ContainerNode)?.RemoveChild(this, ComponentRemoveMode.Dispose);
            }

            base.Dispose(disposing);
        }

        #region Logic

        public void PlaceItem_Center() => _placeItem.StateMachine.SendEvent("center");
        public void PlaceItem_Left() => _placeItem.StateMachine.SendEvent("left");
        public void PlaceItem_Right() => _placeItem.StateMachine.SendEvent("right");
        public void SwitchBg_Show() => _switchBg.StateMachine.SendEvent("show");
        public void SwitchBg_Empty() => _switchBg.StateMachine.SendEvent("empty");
        public void RibbonState_Static() => _ribbonState.StateMachine.SendEvent("static");
        public void RibbonState_Change() => _ribbonState.StateMachine.SendEvent("change");
        public void RibbonState_Hide() => _ribbonState.StateMachine.SendEvent("hide");
        public void ShadowStates_Hide() => _shadowStates.StateMachine.SendEvent("hide");
        public void ShadowStates_Show() => _shadowStates.StateMachine.SendEvent("show");

        #endregion

        /// <summary>
        /// Each lookup searches under a node found earlier: Banner before PlaceItem, PlaceItem
        /// before the slots, ribbonState before the titles, and p2 before btnHolder. The order
        /// therefore matters, and the base call comes last.
        /// </summary>
        protected override void InitializeComponents()
        {
            _banner = _sceneObject.FindById<ControlNode>("Banner");

            _shadowStates = _sceneObject.FindById<ControlNode>("shadowStates");
            _placeItem = _banner.FindById<ControlNode>("PlaceItem");

            _price = _banner.FindById<BitmapTextNode>("Price");
            _coins = _banner.FindById<BitmapTextNode>("Coins");

            _tRSPoints = _banner.FindById<MultilineBitmapTextNode>("TRSPoints");

            _indicatorContainerFace =
                _banner.FindById<LinearLayoutGroupNode>("IndicatorContainerFace");

            _ribbonState = _banner.FindById<ControlNode>("ribbonState");
            _switchBg = _placeItem.FindById<ControlNode>("switchBg");
            _swipeArea = _placeItem.FindById<WidgetNode>("SwipeArea");

            _p3 = _placeItem.FindById<ContainerNode>("p3");
            _p2 = _placeItem.FindById<ContainerNode>("p2");
            _p1 = _placeItem.FindById<ContainerNode>("p1");

            _currRibbonTitleTxt = _ribbonState.FindById<BitmapTextNode>("currRibbonTitleTxt");
            _nextRibbonTitleTxt = _ribbonState.FindById<BitmapTextNode>("nextRibbonTitleTxt");

            _btnHolder = _p2.FindById<ContainerNode>("btnHolder");

            base.InitializeComponents();
        }
    }
    /// <summary>
    /// Animates the ribbon title from the previous message's title to the current one.
    /// </summary>
    public class GroupSwipeHelper
    {
        private readonly string _state;
        private readonly List<UserMessage> _items;
        private readonly ControlNode _ribbonState;
        private readonly BitmapTextNode _currRibbonTitleTxt;
        private readonly BitmapTextNode _nextRibbonTitleTxt;

        public GroupSwipeHelper(List<UserMessage> items, BitmapTextNode currRibbonTitleTxt,
            BitmapTextNode nextRibbonTitleTxt,
            ControlNode ribbonState, string state)
        {
            _state = state;
            _items = items;
            _ribbonState = ribbonState;
            _currRibbonTitleTxt = currRibbonTitleTxt;
            _nextRibbonTitleTxt = nextRibbonTitleTxt;
        }

        /// <summary>
        /// Only the matching index does any work, and an index outside the range does nothing. For
        /// example, with three items and index 0, the current text shows item 2's title, wrapping
        /// from the end, and the next text shows item 0's title. With index 2 they show item 1's
        /// and item 2's titles.
        /// </summary>
        public async Task SwipeBannerTitleAsync(int currentBannerIndex)
        {
            for (int i = 0; i < _items.Count; i++)
            {
                if (i == currentBannerIndex)
                {
                    _currRibbonTitleTxt.TextRenderer.Text = i == 0 ? _items[_items.Count - 1].Title : _items[i - 1].Title;
                    _nextRibbonTitleTxt.TextRenderer.Text = _items[i].Title;
                    await _ribbonState.PostStateMachineEventAsync(_state);
                    // Once the state animation has finished, the current text is set to the new
                    // title, so the ribbon comes to rest on it.
                    _currRibbonTitleTxt.TextRenderer.Text = _items[i].Title;
                }
            }
        }
    }
}
