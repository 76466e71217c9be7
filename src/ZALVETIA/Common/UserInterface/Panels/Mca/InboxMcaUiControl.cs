/*
 * An inbox-style banner that looks up its item slot, frame and text nodes under the "Inbox" button
 * of the MCA scene and forwards that button's click as OnClicked. InitializeComponents fills the
 * fields before OnInitialize attaches the click handler, and that handler relies on _inbox having
 * been found. The banner has a single item slot: the left and right slots and states are null.
 * Swipe, placement and PostInitialize calls do nothing and return completed tasks.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Slots.Common.API.Model.LobbyService.InApp;
using Monosyne.Fsm;
using Monosyne.Input;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UserInterface.Panels.Mca
{
    [SceneResource("Panels/MCA/sceneMCA.object")]
    public class InboxMcaUiControl : UiControl, IMcaUiControl
    {
        protected ButtonNode _inbox;
        protected ContainerNode _placeItem;
        protected ContainerNode _frame_btn;
        protected BitmapTextNode _price;
        protected BitmapTextNode _coins;
        protected MultilineBitmapTextNode _tRSPoints;
        public ContainerNode RootObject => this;
        public ContainerNode PlaceItem => _placeItem;

        public BitmapTextNode Coins => _coins;

        public BitmapTextNode Price => _price;
        
        public MultilineBitmapTextNode TrsPoints => _tRSPoints;

        public event Action<SwipeDirection> OnSwiped;
        public event Action OnClicked;
        public AbstractState RightState => null;

        public AbstractState LeftState => null;

        public ContainerNode RightPlaceItem => null;

        public ContainerNode LeftPlaceItem => null;

        public InboxMcaUiControl(AbstractNode node) : base(node)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            
            // Rebroadcasts the button click through this control's own event, so listeners
            // subscribe here instead of to the inner button; with no listeners the
            // null-conditional call does nothing.
            _inbox.Clicked += () => 
            { 
                OnClicked?.Invoke();
            };
        }
        
        public void HideTitle()
        {
            
        }
        /// <summary>
        /// There is no carousel here, so the index is ignored and the returned task is already
        /// complete.
        /// </summary>
        public Task SwipeControlElementsToCurrent(int currentItemIndex)
        {
            return Task.CompletedTask;
        }

        public void PlaceItemCenterState()
        {
        }

        public void PlaceItemRightState() { }

        public void PlaceItemLeftState() { }

        public Task PostInitialize(List<UserMessage> items, IUiControlFactory controlFactory)
        {
            return Task.CompletedTask;
        }

        /// <summary>
        /// Sends the "up" event held in States.Up to the inbox button's state machine.
        /// </summary>
        public void Inbox_Up()
        {
            _inbox.StateMachine.SendEvent(States.Up);
        }
        
        protected override void InitializeComponents()
        {
            // Every other node is searched for beneath the inbox button, so this lookup has to
            // come first.
            _inbox = _sceneObject.FindById<ButtonNode>("Inbox");
            _placeItem = _inbox.FindById<ContainerNode>("PlaceItem");
            _frame_btn = _inbox.FindById<ContainerNode>("frame_btn");
            _price = _inbox.FindById<BitmapTextNode>("Price");
            _coins = _inbox.FindById<BitmapTextNode>("Coins");
            _tRSPoints = _inbox.FindById<MultilineBitmapTextNode>("TRSPoints");

            base.InitializeComponents();
        }
        
        #region States

        public static class States
        {
            public const string Up = "up";
        }

        #endregion
    }
}
