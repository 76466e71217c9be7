/*
 * A swipeable offers banner for the sticky MCA scene. It finds the banner, the place item with its
 * slots p1, p2 and p3, and the swipe area, then turns touches on the swipe area into OnSwiped and
 * OnClicked events. PostInitialize builds one page indicator per offer, and
 * SwipeControlElementsToCurrent lights the indicator at the current index and dims the rest.
 * Placement calls send center, left and right events to the place item's state machine, and
 * OnInitialize caches the left and right states. Dispose tears down the created indicators and
 * detaches the control from its parent.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Slots.Common.API.Model.LobbyService.InApp;
using ZALVETIA.Common.UserInterface.Buttons.Extension;
using Monosyne.Components;
using Monosyne.Events;
using Monosyne.Fsm;
using Monosyne.Input;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.Panels.Mca
{
    [SceneResource("Panels/MCA/stickyMCA.object")]
    public class LobbyMcaUiControl : UiControl, IMcaUiControl
    {
        private int _itemsCount;
        protected ControlNode _banner;
        protected ControlNode _placeItem;
        protected BitmapTextNode _price;
        protected BitmapTextNode _coins;
        protected MultilineBitmapTextNode _tRSPoints;
        protected LinearLayoutGroupNode _indicatorContainer;
        /// <summary>
        /// Indicators are kept in item order, so list index i matches item index i; the list is set
        /// to null once disposed.
        /// </summary>
        private List<MCAIndicatorUiControl> _indicators = new List<MCAIndicatorUiControl>();
        protected WidgetNode _swipeArea;
        protected ContainerNode _p3;
        protected ContainerNode _p2;
        protected ContainerNode _p1;
        public ContainerNode RootObject => this;
        /// <summary>
        /// The centre slot p2 is the main item, flanked by p1 on the left and p3 on the right.
        /// </summary>
        public ContainerNode PlaceItem => _p2;
        public ContainerNode LeftPlaceItem => _p1;
        public ContainerNode RightPlaceItem => _p3;


        public BitmapTextNode Coins => _coins;
        public BitmapTextNode Price => _price;
        public MultilineBitmapTextNode TrsPoints => _tRSPoints;

        public event Action<SwipeDirection> OnSwiped;
        public event Action OnClicked;
        public AbstractState RightState { get; set; }
        
        public AbstractState LeftState { get; set; }
        
        public LobbyMcaUiControl(AbstractNode node) : base(node)
        { 
        }

        public Task SwipeControlElementsToCurrent(int currentItemIndex)
        {
            // With a single item, or before PostInitialize, there are no indicators to switch.
            if (_indicators == null || _indicators.Count == 0)
            {
                return Task.CompletedTask;
            }
            
            // Example: with four indicators and index 2, indicator 2 turns on and indicators 0, 1
            // and 3 turn off; an index outside the range turns all of them off.
            for (int i = 0; i < _indicators.Count; i++)
            {
                if (i == currentItemIndex)
                {
                    _indicators[i].Indicator_On();
                }
                else
                {
                    _indicators[i].Indicator_Off();
                }
            }
            return Task.CompletedTask;
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            
            // The control takes the centre slot's bounds as its own.
            BoundingRect = _p2.BoundingRect;
            _swipeArea.TouchEvent += (s,e) =>
            {
                // Only swipes and taps are acted on: a tap is marked accepted before OnClicked
                // fires, and other touch events are left alone.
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
            // Cached from the place item's state machine under the same ids that PlaceItem_Left
            // and PlaceItem_Right send as events.
            LeftState = _placeItem.StateMachine.FindStateById(States.Left);
            RightState = _placeItem.StateMachine.FindStateById(States.Right);
        }
        public async Task PostInitialize(List<UserMessage> items, IUiControlFactory controlFactory)
        {
            _itemsCount = items.Count;
            // A single offer needs no indicators, so none are created and the list stays empty.
            if(_itemsCount == 1)
            {
                return;
            }
            for (int i = 0; i < _itemsCount; i++)
            {
                // Indicators are created one at a time and awaited, so they are added in item
                // order. Each one's layout is detached from the parent the factory gave it and
                // added to the indicator container, which then lays it out.
                var indicator = await controlFactory.CreateAndInitializeAsync<MCAIndicatorUiControl>();
                ((indicator.BoundsLayout.Parent as ContainerNode)).RemoveChild(indicator.BoundsLayout, ComponentRemoveMode.ByReparent);
                _indicatorContainer.AddLayoutElementAsChild(indicator.BoundsLayout);
                _indicators.Add(indicator);
            }
        }
        protected override void Dispose(bool disposing)
        {
            // After the first dispose the list is null, so a repeated call skips the teardown.
            if (_indicators != null)
            {
                foreach (var indicator in _indicators)
                {
                    _indicatorContainer.RemoveChild(indicator.BoundsLayout, ComponentRemoveMode.Dispose);
                    indicator.Dispose();
                }
                _indicators = null;
                (Parent as ContainerNode)?.RemoveChild(this);
            }

            base.Dispose(disposing);
        }

        public void HideTitle()
        {
            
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

        #region SceneUtils

        public void PlaceItem_Center()
        {
            _placeItem.StateMachine.SendEvent(States.Center);
        }
        public void PlaceItem_Left()
        {
            _placeItem.StateMachine.SendEvent(States.Left);
        }
        public void PlaceItem_Right()
        {
            _placeItem.StateMachine.SendEvent(States.Right);
        }
        
        #endregion
        
        protected override void InitializeComponents()
        {
            _banner = _sceneObject.FindById<ControlNode>("Banner");
            // The place item, texts and indicator container are searched under the banner, while
            // the swipe area and the three slots are searched under the place item, so the order
            // of these lookups matters.
            _placeItem = _banner.FindById<ControlNode>("PlaceItem");
            _price = _banner.FindById<BitmapTextNode>("Price");
            _coins = _banner.FindById<BitmapTextNode>("Coins");
            _tRSPoints = _banner.FindById<MultilineBitmapTextNode>("TRSPoints");
            _indicatorContainer = _banner.FindById<LinearLayoutGroupNode>("IndicatorContainer");
            _swipeArea = _placeItem.FindById<WidgetNode>("SwipeArea");
            _p3 = _placeItem.FindById<ContainerNode>("p3");
            _p2 = _placeItem.FindById<ContainerNode>("p2");
            _p1 = _placeItem.FindById<ContainerNode>("p1");

            base.InitializeComponents();
        }
        
        #region States

        public static class States
        {
            public const string Center = "center";
            public const string Left = "left";
            public const string Right = "right";
        }

        #endregion
    }
}
