/*
 * Wraps a scene object that shows one album item: a placeholder node for the item's card, a
 * star-rating state machine and a badge state machine. InitializeComponents looks up the named
 * nodes. After that, SetRareness and UpdateBadge turn plain values into events for those machines,
 * and CardContainer and GetContainerWidth expose the placeholder. Every public member relies on
 * the lookups having run first.
 */
namespace ZALVETIA.Common.UI.UserInterface.Contests.Panels.WidgetSidebar.Album
{
    using ZALVETIA.Common.UI.UserInterface.Contests.Panels.WidgetSidebar.Album;
    using Monosyne.Ext;
    using Monosyne.Fsm;
    using Monosyne.Scene.V3;
    using Monosyne.Scene.V3.Layout;
    using Monosyne.Scene.V3.Widgets;
    using Monosyne.Scene.V3.BlendModes;
    using Monosyne.Scene.V3.Experimental;
    using Monosyne.Scene.V3.Animations;
    using Monosyne.Scene.V3.DisplayList;
    using Monosyne.Scene.V3.Stencil;
    using Monosyne.Scene.V3.MaterialSystem;
    using Slots.Common.Screen;
    using Slots.Common.Scene.Resources;

    /// <summary>
    /// UI wrapper for "WidgetSidebar/Widgets/items.object" scene resource.
    /// </summary>
    [NotUniquePerMoment(20)]
    [SceneResource("WidgetSidebar/Widgets/items.object")]
    public class AlbumImageContainerUiControl : LayoutElementUiControl
    {
        /// <summary>
        /// Names of the events the state methods send; the methods use their own string literals
        /// rather than these constants, so renaming an event in the scene means updating both
        /// places.
        /// </summary>
        public static class States
        {
            public const string N1star = "1star";
            public const string N2stars = "2stars";
            public const string N3stars = "3stars";
            public const string N4stars = "4stars";
            public const string N5stars = "5stars";
            public const string Hide = "hide";
            public const string BadgeLoop = "badgeLoop";
        }

        protected ControlNode _itemImageHolder;
        protected ControlNode _starStates;
        protected ControlNode _badgeStates;
        protected ControlNode _itemPlaceholder;

        /// <summary>
        /// Exposes the same placeholder node whose width GetContainerWidth reports, typed as
        /// ContainerNode so callers see only its container role.
        /// </summary>
        public ContainerNode CardContainer => _itemPlaceholder;

        public AlbumImageContainerUiControl(BoundsLayoutElementNode rootNode) : base(rootNode)
        {
        }

        /// <summary>
        /// Maps a star count to the matching event on the star machine, e.g. 3 sends "3stars". Any
        /// value outside 1 to 5, including 0 or negatives, matches no case and sends nothing, so
        /// the previous star state stays.
        /// </summary>
        public void SetRareness(int value)
        {
            switch (value)
            {
                case 1:
                    StarStates_1star();
                    break;
                case 2:
                    StarStates_2stars();
                    break;
                case 3:
                    StarStates_3stars();
                    break;
                case 4:
                    StarStates_4stars();
                    break;
                case 5:
                    StarStates_5stars();
                    break;
            }
        }

        /// <summary>
        /// True starts the badge loop and returns early so the hide event is not also sent; false
        /// sends only "hide".
        /// </summary>
        public void UpdateBadge(bool isNew)
        {
            if (isNew)
            {
                BadgeStates_BadgeLoop();
                return;
            }

            BadgeStates_Hide();
        }

        public int GetContainerWidth()
        {
            // Width of the placeholder's bounding rectangle, read at call time rather than cached.
            return _itemPlaceholder.BoundingRect.Width;
        }

        #region State support code (generated automatically)
        /// <summary>
        /// Sends "1star" event to StarStates
        /// </summary>
        public void StarStates_1star()
        {
            this._starStates.StateMachine.SendEvent("1star");
        }
        
        /// <summary>
        /// Sends "2stars" event to StarStates
        /// </summary>
        public void StarStates_2stars()
        {
            this._starStates.StateMachine.SendEvent("2stars");
        }
        
        /// <summary>
        /// Sends "3stars" event to StarStates
        /// </summary>
        public void StarStates_3stars()
        {
            this._starStates.StateMachine.SendEvent("3stars");
        }
        
        /// <summary>
        /// Sends "4stars" event to StarStates
        /// </summary>
        public void StarStates_4stars()
        {
            this._starStates.StateMachine.SendEvent("4stars");
        }
        
        /// <summary>
        /// Sends "5stars" event to StarStates
        /// </summary>
        public void StarStates_5stars()
        {
            this._starStates.StateMachine.SendEvent("5stars");
        }
        
        /// <summary>
        /// Sends "hide" event to BadgeStates
        /// </summary>
        public void BadgeStates_Hide()
        {
            this._badgeStates.StateMachine.SendEvent("hide");
        }
        
        /// <summary>
        /// Sends "badgeLoop" event to BadgeStates
        /// </summary>
        public void BadgeStates_BadgeLoop()
        {
            this._badgeStates.StateMachine.SendEvent("badgeLoop");
        }
        #endregion

        #region Display tree support code (generated automatically)
        protected override void InitializeComponents()
        {
            // These first three nodes are looked up directly on the scene root.
            _itemImageHolder = _sceneObject.FindById<ControlNode>("itemImageHolder");
            _starStates = _sceneObject.FindById<ControlNode>("starStates");
            _badgeStates = _sceneObject.FindById<ControlNode>("badgeStates");
            // Looked up inside itemImageHolder, so this must come after that field is assigned.
            _itemPlaceholder = _itemImageHolder.FindById<ControlNode>("itemPlaceholder");

            // Base initialization runs only after all of this class's node fields are assigned.
            base.InitializeComponents();
        }
        #endregion
    }
}
