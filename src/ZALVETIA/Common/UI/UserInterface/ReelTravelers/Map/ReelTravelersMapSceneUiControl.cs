/*
 * Builds a scrolling map popup with parallax layers from a scene file. InitializeComponents finds
 * the named nodes. PostInitialize then moves the platform layer into a scroll area inside the tile
 * animator and attaches a parallax widget that moves the sky, back, front and foreground holders
 * at their own rates, bound to the platform's new parent. Public properties expose the layer
 * holders, buttons and prize line for other code to fill or hook, and the action methods send
 * event strings to node state machines. Dispose releases the parallax widget before the base
 * popup.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Components;
using Monosyne.Fsm;
using Monosyne.Scene;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Widgets;

namespace ZALVETIA.Common.UI.UserInterface.ReelTravelers.Map
{
    [SceneResource("ReelTravelers/Map/sceneMain.object")]
    public class ReelTravelersMapSceneUiControl : PopupV3Layout<bool>
    {
        /// <summary>
        /// Event names for the node state machines; the action methods below send the same strings
        /// as literals.
        /// </summary>
        public static class States
        {
            public const string Show = "show";
            public const string Hide = "hide";
            public const string Up = "up";
            public const string Days = "days";
            public const string Hours = "hours";
            public const string Shown = "shown";
            public const string BoosterOn = "booster_on";
            public const string BoosterOff = "booster_off";
        }

        // Custom Members
        private ParallaxWidget _parallaxWidget;
        /// <summary>
        /// Created in PostInitialize, where it takes the platform holder as its content and is
        /// added to the tile animator.
        /// </summary>
        private ScrollAreaNode _scrollAreaNode;

        // Controls
        protected ControlNode _rootStates;
        protected ContainerNode _tileAnimator;
        protected ButtonNode _infoBtn;
        protected ButtonNode _closeBtn;
        protected ControlNode _mapTimer;
        protected ContainerNode _logoHolder;
        protected BitmapTextNode _rewardDescriptionTxt;
        protected LinearLayoutGroupNode _prizeLine;
        protected ControlNode _speedBooster;
        protected ContainerNode _skyHolder;
        protected ContainerNode _backHolder;
        protected ContainerNode _frontHolder;
        protected ContainerNode _platformHolder;
        protected ContainerNode _foregroundHolder;
        protected ContainerNode _mapTimerBgHolder;
        protected BitmapTextNode _days;
        protected BitmapTextNode _seconds;
        protected BitmapTextNode _minutes;
        protected BitmapTextNode _hours;
        protected SpriteNode _default;
        protected ButtonNode _speedBoosterBtn;
        protected ContainerNode _speedBoosterTimer;
        protected SpriteNode _mapTimerBgHolderdefault;
        protected BitmapTextNode _speedBoosterTimerseconds;
        protected BitmapTextNode _speedBoosterTimerminutes;
        protected BitmapTextNode _speedBoosterTimerhours;

        /// <summary>
        /// Layer holders exposed so other code can place map content; once PostInitialize has run,
        /// PlatformHolder lives inside the scroll area.
        /// </summary>
        public ContainerNode BackgroundHolder => _backHolder;

        public ContainerNode ForegroundHolder => _foregroundHolder;

        public ContainerNode FrontHolder => _frontHolder;

        public ContainerNode PlatformHolder => _platformHolder;

        public ContainerNode SkyHolder => _skyHolder;
        public ButtonNode CloseButton => _closeBtn;
        public ButtonNode InfoButton => _infoBtn;
        public LinearLayoutGroupNode PrizeLine => _prizeLine;

        public ReelTravelersMapSceneUiControl(ContainerNode node) : base(node)
        {
        }

        /// <summary>
        /// Needs the nodes from InitializeComponents, because it reads the holders' bounding rects
        /// and reparents the platform holder.
        /// </summary>
        public void PostInitialize()
        {
            // add parallax for back holders
            _parallaxWidget = new ParallaxWidget(Game, ParallaxMovement.TopRightFront);

            // The rects are read here, before the platform holder moves, so they come from the
            // scene layout, and each layer gets its own rate.
            _parallaxWidget.AddLayout(_backHolder, _backHolder.BoundingRect, 0.716F);
            _parallaxWidget.AddLayout(_foregroundHolder, _foregroundHolder.BoundingRect, 1.195F);
            _parallaxWidget.AddLayout(_frontHolder, _frontHolder.BoundingRect, 0.836F);
            _parallaxWidget.AddLayout(_skyHolder, _skyHolder.BoundingRect, 0.38F);

            // The area is as wide as the platform layer with a height of zero, and touches are
            // taken over the tile animator's whole rect, so a drag anywhere on the map reaches the
            // scroll area.
            _scrollAreaNode = new ScrollAreaNode(Game, new Size(_platformHolder.BoundingRect.Width, 0))
            {
                TouchableArea = _tileAnimator.BoundingRect
            };
            // Copying the draw order keeps the platform at the depth it had before it was moved.
            _scrollAreaNode.DrawOrder = _platformHolder.DrawOrder;
            _scrollAreaNode.ScrollBehaviour = new BounceableScrollBehavior(FramePulse)
            {
                Resistance = 0f
            };

            ((ContainerNode)_platformHolder.Parent).RemoveChild(_platformHolder);
            // The platform holder is detached from its scene parent in the line above, then handed
            // to the scroll area as content so that it moves when the area scrolls.
            _scrollAreaNode.AddContent(_platformHolder);
            // The scroll area is added to the tile animator, which is the node that receives
            // touches.
            _tileAnimator.AddChild(_scrollAreaNode);

            // Parent is read after AddContent, so the parallax binds to the node that holds the
            // platform inside the scroll area; reading it before the move would bind it to the
            // original, unscrolled parent.
            _parallaxWidget.BindingNode = (ContainerNode)_platformHolder.Parent;

            // add parallax back holders
            _tileAnimator.AddChild(_parallaxWidget);
        }

        /// <summary>
        /// The parallax widget is disposed only on an explicit dispose, while the base class is
        /// disposed in both cases.
        /// </summary>
        protected override void Dispose(
            bool disposing)
        {
            if (disposing)
            {
                _parallaxWidget.Dispose();
            }
            base.Dispose(disposing);
        }

        // Actions

        public void RootStates_Show()
        {
            _rootStates.StateMachine.SendEvent("show");
        }

        public void RootStates_Hide()
        {
            _rootStates.StateMachine.SendEvent("hide");
        }

        public void InfoBtn_Up()
        {
            _infoBtn.StateMachine.SendEvent("up");
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent("up");
        }

        public void MapTimer_Days()
        {
            _mapTimer.StateMachine.SendEvent("days");
        }

        public void MapTimer_Hours()
        {
            _mapTimer.StateMachine.SendEvent("hours");
        }

        public void MapTimer_Hide()
        {
            _mapTimer.StateMachine.SendEvent("hide");
        }

        public void SpeedBooster_Show()
        {
            _speedBooster.StateMachine.SendEvent("show");
        }

        public void SpeedBooster_Shown()
        {
            _speedBooster.StateMachine.SendEvent("shown");
        }

        public void SpeedBooster_BoosterOn()
        {
            _speedBooster.StateMachine.SendEvent("booster_on");
        }

        public void SpeedBooster_BoosterOff()
        {
            _speedBooster.StateMachine.SendEvent("booster_off");
        }

        public void SpeedBooster_Hide()
        {
            _speedBooster.StateMachine.SendEvent("hide");
        }

        public void SpeedBoosterBtn_Up()
        {
            _speedBoosterBtn.StateMachine.SendEvent("up");
        }

        #region MonosyneSceneControl

        protected override void InitializeComponents()
        {
            // Most ids are camelCase, but the close button is found under the id CloseBtn with a
            // capital C.
            _rootStates = _sceneObject.FindById<ControlNode>("rootStates");
            _tileAnimator = _rootStates.FindById<ContainerNode>("tileAnimator");
            _infoBtn = _rootStates.FindById<ButtonNode>("infoBtn");
            _closeBtn = _rootStates.FindById<ButtonNode>("CloseBtn");
            _mapTimer = _rootStates.FindById<ControlNode>("mapTimer");
            _logoHolder = _rootStates.FindById<ContainerNode>("logoHolder");
            _rewardDescriptionTxt = _rootStates.FindById<BitmapTextNode>("rewardDescriptionTxt");
            _prizeLine = _rootStates.FindById<LinearLayoutGroupNode>("prizeLine");
            _speedBooster = _rootStates.FindById<ControlNode>("speedBooster");
            // The layer holders are searched under tileAnimator, so that node must be found first.
            _skyHolder = _tileAnimator.FindById<ContainerNode>("skyHolder");
            _backHolder = _tileAnimator.FindById<ContainerNode>("backHolder");
            _frontHolder = _tileAnimator.FindById<ContainerNode>("frontHolder");
            _platformHolder = _tileAnimator.FindById<ContainerNode>("platformHolder");
            _foregroundHolder = _tileAnimator.FindById<ContainerNode>("foregroundHolder");
            _mapTimerBgHolder = _mapTimer.FindById<ContainerNode>("mapTimerBgHolder");
            _days = _mapTimer.FindById<BitmapTextNode>("days");
            _seconds = _mapTimer.FindById<BitmapTextNode>("seconds");
            _minutes = _mapTimer.FindById<BitmapTextNode>("minutes");
            _hours = _mapTimer.FindById<BitmapTextNode>("hours");
            _default = _logoHolder.FindById<SpriteNode>("default");
            _speedBoosterBtn = _speedBooster.FindById<ButtonNode>("speedBoosterBtn");
            _speedBoosterTimer = _speedBooster.FindById<ContainerNode>("speedBoosterTimer");
            // Ids repeat in the scene: default sits under both logoHolder and mapTimerBgHolder,
            // and seconds, minutes and hours sit under both mapTimer and speedBoosterTimer.
            // Scoping each search to its parent keeps the nodes apart.
            _mapTimerBgHolderdefault = _mapTimerBgHolder.FindById<SpriteNode>("default");
            _speedBoosterTimerseconds = _speedBoosterTimer.FindById<BitmapTextNode>("seconds");
            _speedBoosterTimerminutes = _speedBoosterTimer.FindById<BitmapTextNode>("minutes");
            _speedBoosterTimerhours = _speedBoosterTimer.FindById<BitmapTextNode>("hours");
            // Base initialization runs only after every field has been assigned.
            base.InitializeComponents();
        }

        #endregion MonosyneSceneControl
    }
}
