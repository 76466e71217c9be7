/*
 * Shows the crafting truck on the main page: each visual part of the truck is a scene node with
 * its own state machine, and the methods send style or state names from States to those machines.
 * SetData picks the styling of body, disk, cap and window for a truck key, then shows either an
 * open window or a closed crafting frame chosen by stage. Horizontal swipes on the swipe area
 * become a step of -1 or +1 raised through NavigationSwiped, while the async methods post truck
 * and window events and hand back their tasks. OnInitialize subscribes to _swipeArea, which
 * InitializeComponents assigns, and Dispose removes that subscription.
 */
namespace ZALVETIA.Common.UI.UserInterface.Crafting
{
    using System.Threading;
    using System.Threading.Tasks;

    using Monosyne.Ext;
    using Monosyne.Fsm;
    using Monosyne.Input;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Layout;
    using Monosyne.Scene.V3.Widgets;
    using Monosyne.Events;

    using Slots.Common.Scene.Resources;
    using Slots.Common.Screen;

    [SceneResource(
        "Crafting/MainPage/pageContent.object",
        SceneAspect.Landscape)]
    public class CraftingMainPageScrollingUiControl : UiControl
    {
        /// <summary>
        /// Root of the truck hierarchy; every other field is found beneath it in
        /// InitializeComponents.
        /// </summary>
        protected ControlNode _truckItem;
        protected ControlNode _truck;
        protected ContainerNode _wheels;
        protected ContainerNode _truck_body;
        /// <summary>
        /// The inner node with id "wheels" found inside _wheels; disk and cap are looked up in it.
        /// </summary>
        protected ContainerNode _wheelswheels;
        protected ControlNode _truck_body_type;
        /// <summary>
        /// Receives Closed, Open and Opened; SetData, PlayTruckIntroAsync,
        /// PlayTruckOpeningAnimationAsync and ShowStaticTruckWindow all drive it.
        /// </summary>
        protected ControlNode _windowOpenStates;
        protected ControlNode _disk;
        protected ControlNode _cap;
        /// <summary>
        /// Receives Open for an enabled truck or one of Closed1 to Closed3 for a disabled one, and
        /// contains the layout group exposed as ItemsPlaceholder.
        /// </summary>
        protected ControlNode _craftingFrameStates;
        /// <summary>
        /// Widget whose TouchEvent feeds OnNavigationSwipe and so NavigationSwiped.
        /// </summary>
        protected WidgetNode _swipeArea;
        /// <summary>
        /// Holds window_open, curtain and window_close_type, three of the nodes styled per truck
        /// key.
        /// </summary>
        protected ContainerNode _window_opening;
        protected LinearLayoutGroupNode _craftingContainer;
        protected ControlNode _window_open;
        protected ControlNode _curtain;
        protected ControlNode _window_close_type;

        /// <summary>
        /// Exposes the craftingContainer layout group found inside craftingFrameStates.
        /// </summary>
        public LinearLayoutGroupNode ItemsPlaceholder => _craftingContainer;

        public CraftingMainPageScrollingUiControl(
            AbstractNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Subscribes after base initialization; Dispose removes the same handler, so the two must
        /// stay paired.
        /// </summary>
        protected override void OnInitialize()
        {
            base.OnInitialize();
            _swipeArea.TouchEvent += OnNavigationSwipe;
        }

        /// <summary>
        /// Only SwipeEvent touches are handled; Left raises -1 and Right raises +1, while any other
        /// direction or touch type raises nothing, and nothing is raised when there are no
        /// subscribers.
        /// </summary>
        private void OnNavigationSwipe(
            AbstractNode? sceneObject,
            AbstractTouchEvent? touch)
        {
            var swipe = touch as SwipeEvent;

            if (swipe is null)
            {
                return;
            }

            if (swipe.Direction == SwipeDirection.Left)
            {
                NavigationSwiped?.Invoke(-1);
            }

            if (swipe.Direction == SwipeDirection.Right)
            {
                NavigationSwiped?.Invoke(+1);
            }
        }

        /// <summary>
        /// Carries the step from OnNavigationSwipe: -1 for a left swipe, +1 for a right swipe.
        /// </summary>
        public event System.Action<int>? NavigationSwiped;

        /// <summary>
        /// Styles the truck in two phases. First, truckKey 2 to 8 selects Mexican, Mediterranean,
        /// Italian, Indian, Japanese, French or Desserts for body type, disk, cap and window close
        /// type, and any other key, such as 0, 1 or 9, falls back to American. If isEnabled, the
        /// window gets Opened, the frame gets Open, and window open and curtain get the same style,
        /// returning before stageId is read. Otherwise the window gets Closed and stageId picks the
        /// frame: 3 gives Closed2, 4 gives Closed3, anything else Closed1.
        /// </summary>
        public void SetData(bool isEnabled, int truckKey, int stageId)
        {
            switch (truckKey)
            {
                case 2:
                    TruckBodyType_Mexican();
                    Disk_Mexican();
                    Cap_Mexican();
                    WindowCloseType_Mexican();

                    break;

                case 3:
                    TruckBodyType_Mediterranean();
                    Disk_Mediterranean();
                    Cap_Mediterranean();
                    WindowCloseType_Mediterranean();

                    break;

                case 4:
                    TruckBodyType_Italian();
                    Disk_Italian();
                    Cap_Italian();
                    WindowCloseType_Italian();

                    break;

                case 5:
                    TruckBodyType_Indian();
                    Disk_Indian();
                    Cap_Indian();
                    WindowCloseType_Indian();

                    break;

                case 6:
                    TruckBodyType_Japanese();
                    Disk_Japanese();
                    Cap_Japanese();
                    WindowCloseType_Japanese();

                    break;

                case 7:
                    TruckBodyType_French();
                    Disk_French();
                    Cap_French();
                    WindowCloseType_French();

                    break;

                case 8:
                    TruckBodyType_Desserts();
                    Disk_Desserts();
                    Cap_Desserts();
                    WindowCloseType_Desserts();

                    break;

                default:
                    TruckBodyType_American();
                    Disk_American();
                    Cap_American();
                    WindowCloseType_American();

                    break;
            }

            // Example: truckKey 5, isEnabled false, stageId 4 sends Indian to the four parts, then
            // Closed to the window and Closed3 to the frame; with isEnabled true it instead sends
            // Opened, Open, and Indian to window open and curtain.
            if (isEnabled)
            {
                WindowOpenStates_Opened();
                CraftingFrameStates_Open();

                // This switch repeats the truckKey mapping of the first one, so a new truck style
                // has to be added to both.
                switch (truckKey)
                {
                    case 2:
                        WindowOpen_Mexican();
                        Curtain_Mexican();

                        break;

                    case 3:
                        WindowOpen_Mediterranean();
                        Curtain_Mediterranean();

                        break;

                    case 4:
                        WindowOpen_Italian();
                        Curtain_Italian();

                        break;

                    case 5:
                        WindowOpen_Indian();
                        Curtain_Indian();

                        break;

                    case 6:
                        WindowOpen_Japanese();
                        Curtain_Japanese();

                        break;

                    case 7:
                        WindowOpen_French();
                        Curtain_French();

                        break;

                    case 8:
                        WindowOpen_Desserts();
                        Curtain_Desserts();

                        break;

                    default:
                        WindowOpen_American();
                        Curtain_American();

                        break;
                }

                // Returning here keeps the closed window and closed frame states from overriding
                // the open ones just sent.
                return;
            }

            WindowOpenStates_Closed();

            // stageId is only read when the truck is not enabled.
            switch (stageId)
            {
                case 3:
                    CraftingFrameStates_Closed2();
                    break;

                case 4:
                    CraftingFrameStates_Closed3();
                    break;

                default:
                    CraftingFrameStates_Closed1();
                    break;
            }
        }

        /// <summary>
        /// Posts Backward or Forward to the truck state machine and returns the task from that
        /// post, passing the token through unchanged.
        /// </summary>
        public Task PlayTruckNavigationAsync(
            bool isBackward,
            CancellationToken disposeToken)
        {
            return _truck.PostStateMachineEventAsync(
                isBackward
                    ? States.Backward
                    : States.Forward,
                disposeToken);
        }

        /// <summary>
        /// Sets the window to Closed synchronously first, then starts the forward truck movement;
        /// the returned task belongs to the forward post only.
        /// </summary>
        public Task PlayTruckIntroAsync(
            CancellationToken disposeToken)
        {
            WindowOpenStates_Closed();

            return PlayTruckNavigationAsync(
                isBackward: false,
                disposeToken);
        }

        /// <summary>
        /// Posts Open, which is a different event from the Opened that SetData and
        /// ShowStaticTruckWindow send.
        /// </summary>
        public Task PlayTruckOpeningAnimationAsync(
            CancellationToken disposeToken)
        {
            return _windowOpenStates.PostStateMachineEventAsync(
                States.Open,
                disposeToken);
        }

        /// <summary>
        /// Picks Opened or Closed as a delegate and invokes it at once, so the window is set
        /// directly with no task returned.
        /// </summary>
        public void ShowStaticTruckWindow(bool isEnabled)
        {
            var callback = isEnabled
                ? (System.Action)WindowOpenStates_Opened
                : WindowOpenStates_Closed;

            callback();
        }

        /// <summary>
        /// Detaches the swipe handler added in OnInitialize before base disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _swipeArea.TouchEvent -= OnNavigationSwipe;
            base.Dispose(disposing);
        }

        /// <summary>
        /// The Truck_ methods send the same movement events as PlayTruckNavigationAsync, plus
        /// Static, without returning a task.
        /// </summary>
        public void Truck_Static()
        {
            _truck.StateMachine.SendEvent(States.Static);
        }

        public void Truck_Forward()
        {
            _truck.StateMachine.SendEvent(States.Forward);
        }

        public void Truck_Backward()
        {
            _truck.StateMachine.SendEvent(States.Backward);
        }

        /// <summary>
        /// The Disk_, Cap_, TruckBodyType_, WindowOpen_, Curtain_ and WindowCloseType_ methods each
        /// send one style name from States to a single part's state machine; SetData calls one of
        /// each kind per truck key.
        /// </summary>
        public void Disk_American()
        {
            _disk.StateMachine.SendEvent(States.American);
        }

        public void Disk_Mexican()
        {
            _disk.StateMachine.SendEvent(States.Mexican);
        }

        public void Disk_Mediterranean()
        {
            _disk.StateMachine.SendEvent(States.Mediterranean);
        }

        public void Disk_Italian()
        {
            _disk.StateMachine.SendEvent(States.Italian);
        }

        public void Disk_Indian()
        {
            _disk.StateMachine.SendEvent(States.Indian);
        }

        public void Disk_Japanese()
        {
            _disk.StateMachine.SendEvent(States.Japanese);
        }

        public void Disk_French()
        {
            _disk.StateMachine.SendEvent(States.French);
        }

        public void Disk_Desserts()
        {
            _disk.StateMachine.SendEvent(States.Desserts);
        }

        public void Cap_American()
        {
            _cap.StateMachine.SendEvent(States.American);
        }

        public void Cap_Mexican()
        {
            _cap.StateMachine.SendEvent(States.Mexican);
        }

        public void Cap_Mediterranean()
        {
            _cap.StateMachine.SendEvent(States.Mediterranean);
        }

        public void Cap_Italian()
        {
            _cap.StateMachine.SendEvent(States.Italian);
        }

        public void Cap_Indian()
        {
            _cap.StateMachine.SendEvent(States.Indian);
        }

        public void Cap_Japanese()
        {
            _cap.StateMachine.SendEvent(States.Japanese);
        }

        public void Cap_French()
        {
            _cap.StateMachine.SendEvent(States.French);
        }

        public void Cap_Desserts()
        {
            _cap.StateMachine.SendEvent(States.Desserts);
        }

        public void TruckBodyType_American()
        {
            _truck_body_type.StateMachine.SendEvent(States.American);
        }

        public void TruckBodyType_Mexican()
        {
            _truck_body_type.StateMachine.SendEvent(States.Mexican);
        }

        public void TruckBodyType_Mediterranean()
        {
            _truck_body_type.StateMachine.SendEvent(States.Mediterranean);
        }

        public void TruckBodyType_Italian()
        {
            _truck_body_type.StateMachine.SendEvent(States.Italian);
        }

        public void TruckBodyType_Indian()
        {
            _truck_body_type.StateMachine.SendEvent(States.Indian);
        }

        public void TruckBodyType_Japanese()
        {
            _truck_body_type.StateMachine.SendEvent(States.Japanese);
        }

        public void TruckBodyType_French()
        {
            _truck_body_type.StateMachine.SendEvent(States.French);
        }

        public void TruckBodyType_Desserts()
        {
            _truck_body_type.StateMachine.SendEvent(States.Desserts);
        }

        /// <summary>
        /// SetData sends Open for an enabled truck and one of Closed1 to Closed3, chosen by
        /// stageId, for a disabled one.
        /// </summary>
        public void CraftingFrameStates_Open()
        {
            _craftingFrameStates.StateMachine.SendEvent(States.Open);
        }

        public void CraftingFrameStates_Closed1()
        {
            _craftingFrameStates.StateMachine.SendEvent(States.Closed1);
        }

        public void CraftingFrameStates_Closed2()
        {
            _craftingFrameStates.StateMachine.SendEvent(States.Closed2);
        }

        public void CraftingFrameStates_Closed3()
        {
            _craftingFrameStates.StateMachine.SendEvent(States.Closed3);
        }

        /// <summary>
        /// Closed and Opened set the window directly; Open is also posted asynchronously by
        /// PlayTruckOpeningAnimationAsync.
        /// </summary>
        public void WindowOpenStates_Closed()
        {
            _windowOpenStates.StateMachine.SendEvent(States.Closed);
        }

        public void WindowOpenStates_Open()
        {
            _windowOpenStates.StateMachine.SendEvent(States.Open);
        }

        public void WindowOpenStates_Opened()
        {
            _windowOpenStates.StateMachine.SendEvent(States.Opened);
        }

        public void WindowOpen_American()
        {
            _window_open.StateMachine.SendEvent(States.American);
        }

        public void WindowOpen_Mexican()
        {
            _window_open.StateMachine.SendEvent(States.Mexican);
        }

        public void WindowOpen_Mediterranean()
        {
            _window_open.StateMachine.SendEvent(States.Mediterranean);
        }

        public void WindowOpen_Italian()
        {
            _window_open.StateMachine.SendEvent(States.Italian);
        }

        public void WindowOpen_Indian()
        {
            _window_open.StateMachine.SendEvent(States.Indian);
        }

        public void WindowOpen_Japanese()
        {
            _window_open.StateMachine.SendEvent(States.Japanese);
        }

        public void WindowOpen_French()
        {
            _window_open.StateMachine.SendEvent(States.French);
        }

        public void WindowOpen_Desserts()
        {
            _window_open.StateMachine.SendEvent(States.Desserts);
        }

        public void Curtain_American()
        {
            _curtain.StateMachine.SendEvent(States.American);
        }

        public void Curtain_Mexican()
        {
            _curtain.StateMachine.SendEvent(States.Mexican);
        }

        public void Curtain_Mediterranean()
        {
            _curtain.StateMachine.SendEvent(States.Mediterranean);
        }

        public void Curtain_Italian()
        {
            _curtain.StateMachine.SendEvent(States.Italian);
        }

        public void Curtain_Indian()
        {
            _curtain.StateMachine.SendEvent(States.Indian);
        }

        public void Curtain_Japanese()
        {
            _curtain.StateMachine.SendEvent(States.Japanese);
        }

        public void Curtain_French()
        {
            _curtain.StateMachine.SendEvent(States.French);
        }

        public void Curtain_Desserts()
        {
            _curtain.StateMachine.SendEvent(States.Desserts);
        }

        public void WindowCloseType_American()
        {
            _window_close_type.StateMachine.SendEvent(States.American);
        }

        public void WindowCloseType_Mexican()
        {
            _window_close_type.StateMachine.SendEvent(States.Mexican);
        }

        public void WindowCloseType_Mediterranean()
        {
            _window_close_type.StateMachine.SendEvent(States.Mediterranean);
        }

        public void WindowCloseType_Italian()
        {
            _window_close_type.StateMachine.SendEvent(States.Italian);
        }

        public void WindowCloseType_Indian()
        {
            _window_close_type.StateMachine.SendEvent(States.Indian);
        }

        public void WindowCloseType_Japanese()
        {
            _window_close_type.StateMachine.SendEvent(States.Japanese);
        }

        public void WindowCloseType_French()
        {
            _window_close_type.StateMachine.SendEvent(States.French);
        }

        public void WindowCloseType_Desserts()
        {
            _window_close_type.StateMachine.SendEvent(States.Desserts);
        }

        /// <summary>
        /// Each lookup searches inside a node found by an earlier line, for example disk inside
        /// _wheelswheels inside _wheels inside _truck, so parents must stay above their children;
        /// base.InitializeComponents runs only after every field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _truckItem =
                _sceneObject.FindById<ControlNode>("truckItem");

            _truck =
                _truckItem.FindById<ControlNode>("truck");

            _wheels =
                _truck.FindById<ContainerNode>("wheels");

            _truck_body =
                _truck.FindById<ContainerNode>("truck_body");

            _wheelswheels =
                _wheels.FindById<ContainerNode>("wheels");

            _truck_body_type =
                _truck_body.FindById<ControlNode>("truck_body_type");

            _windowOpenStates =
                _truck_body.FindById<ControlNode>("windowOpenStates");

            _disk =
                _wheelswheels.FindById<ControlNode>("disk");

            _cap =
                _wheelswheels.FindById<ControlNode>("cap");

            _craftingFrameStates =
                _truck_body_type.FindById<ControlNode>("craftingFrameStates");

            _swipeArea =
                _truck_body_type.FindById<WidgetNode>("swipeArea");

            _window_opening =
                _windowOpenStates.FindById<ContainerNode>("window_opening");

            _craftingContainer =
                _craftingFrameStates.FindById<LinearLayoutGroupNode>("craftingContainer");

            _window_open =
                _window_opening.FindById<ControlNode>("window_open");

            _curtain =
                _window_opening.FindById<ControlNode>("curtain");

            _window_close_type =
                _window_opening.FindById<ControlNode>("window_close_type");

            base.InitializeComponents();
        }

        /// <summary>
        /// Event names sent to the part state machines: the style names are shared by body type,
        /// disk, cap, window open, curtain and window close type, Static, Forward and Backward go
        /// to the truck, Open, Closed and Opened to the window, and Open and Closed1 to Closed3 to
        /// the crafting frame.
        /// </summary>
        public static class States
        {
            public const string Static = "static";
            public const string Forward = "forward";
            public const string Backward = "backward";
            public const string American = "american";
            public const string Mexican = "mexican";
            public const string Mediterranean = "mediterranean";
            public const string Italian = "italian";
            public const string Indian = "indian";
            public const string Japanese = "japanese";
            public const string French = "french";
            public const string Desserts = "desserts";
            public const string Open = "open";
            public const string Closed1 = "closed1";
            public const string Closed2 = "closed2";
            public const string Closed3 = "closed3";
            public const string Closed = "closed";
            public const string Opened = "opened";
        }
    }
}
