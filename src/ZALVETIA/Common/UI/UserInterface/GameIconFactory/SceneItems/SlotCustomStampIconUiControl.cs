/*
 * Wraps the promotion overlay scene object as a UI control with two visual states and a container
 * for a loaded icon. InitializeComponents resolves the IconStates control node and the iconHolder
 * container inside it. After that, callers switch the state machine with IconStates_Default or
 * IconStates_Icon and can attach content to DownloadedIconHolder. The lookups must run before any
 * of those members are used, because both fields stay null until then.
 */
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.GameIconFactory.SceneItems
{
    [NotUniquePerMoment(280)]
    [SceneResource("Lobby/OverlayIcons/overlayPromotion.object")]
    public class SlotCustomStampIconUiControl : UiControl
    {
        #region Fields

        protected ControlNode _iconStates;
        protected ContainerNode _iconHolder;

        #endregion

        #region Public Properties

        /// <summary>
        /// Returns the same node as _iconHolder, so it is null until InitializeComponents has run.
        /// </summary>
        public ContainerNode DownloadedIconHolder => _iconHolder;

        #endregion

        #region Constructors and Destructors

        public SlotCustomStampIconUiControl(AbstractNode rootNode)
            : base(rootNode)
        {
        }


        /// <summary>
        /// Event names sent to the IconStates state machine; they must match the state names
        /// defined in the scene file.
        /// </summary>
        public static class States
        {
            public const string Default = "default";

            public const string Icon = "icon";
        }

        #endregion

        #region StateMachine
        public void IconStates_Default()
        {
            _iconStates.StateMachine.SendEvent(States.Default);
        }

        public void IconStates_Icon()
        {
            _iconStates.StateMachine.SendEvent(States.Icon);
        }
        #endregion

        #region InitializeComponents
        protected override void InitializeComponents()
        {
            _iconStates = _sceneObject.FindById<ControlNode>("IconStates");
            // The holder is searched inside IconStates, not the scene root, so IconStates must be
            // resolved first.
            _iconHolder = _iconStates.FindById<ContainerNode>("iconHolder");
            base.InitializeComponents();
        }
        #endregion
    }
}
