/*
 * Lays out the pet page as a set of empty holder nodes that other controls are placed into:
 * background, walkthrough layers, top panel, pet, progress bar, happiness meter, bubble chat and
 * overlay. It resolves each holder by id from the scene root and exposes it through a read-only
 * property. It has no state or events of its own.
 */
#region

using Monosyne.Scene.V3;

using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

#endregion

namespace ZALVETIA.Common.UI.UserInterface.Pet
{
    [SceneResource("Pet/MainPage/pageContainer.object")]
    [NotUniquePerMoment]
    public class PetPageContainerUiControl : UiControl
    {
        protected ControlNode _backgroundHolder;

        protected ControlNode _backgroundWalkthroughFadeHolder;

        protected ControlNode _backgroundWalkthroughHolder;

        protected ControlNode _topPanelHolder;

        /// <summary>
        /// Found by id "petlHolder" and exposed as CharacterHolder.
        /// </summary>
        protected ControlNode _petlHolder;

        protected ControlNode _progressBarHolder;

        protected ControlNode _happinessHolder;

        protected ControlNode _bubbleChatHolder;

        protected ControlNode _overlayHolder;

        /// <summary>
        /// Holders are exposed as ContainerNode, except BackgroundHolder, which stays a
        /// ControlNode.
        /// </summary>
        public ContainerNode TopPanelHolder => _topPanelHolder;

        public ContainerNode ProgressPanelHolder => _progressBarHolder;

        public ContainerNode CharacterHolder => _petlHolder;

        public ContainerNode BubbleChatHolder => _bubbleChatHolder;

        public ControlNode BackgroundHolder => _backgroundHolder;

        /// <summary>
        /// The walkthrough uses three separate holders: overlay, background and background fade.
        /// </summary>
        public ContainerNode WalkthroughOverlayHolder => _overlayHolder;

        public ContainerNode WalkthroughBackgroundHolder => _backgroundWalkthroughHolder;

        public ContainerNode WalkthroughBackgroundFadeHolder => _backgroundWalkthroughFadeHolder;

        public ContainerNode HappinessMeterHolder => _happinessHolder;

        public PetPageContainerUiControl(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        /// <summary>
        /// Every lookup starts from the scene root, so unlike the nested lookups in the other
        /// controls, their order does not matter. base.InitializeComponents runs last.
        /// </summary>
        protected override void InitializeComponents()
        {
            _backgroundHolder = _sceneObject.FindById<ControlNode>("backgroundHolder");
            _backgroundWalkthroughFadeHolder = _sceneObject.FindById<ControlNode>("backgroundWalkthroughFadeHolder");
            _backgroundWalkthroughHolder = _sceneObject.FindById<ControlNode>("backgroundWalkthroughHolder");
            _topPanelHolder = _sceneObject.FindById<ControlNode>("topPanelHolder");
            _petlHolder = _sceneObject.FindById<ControlNode>("petlHolder");
            _progressBarHolder = _sceneObject.FindById<ControlNode>("progressBarHolder");
            _happinessHolder = _sceneObject.FindById<ControlNode>("happinessHolder");
            _bubbleChatHolder = _sceneObject.FindById<ControlNode>("bubbleChatHolder");
            _overlayHolder = _sceneObject.FindById<ControlNode>("overlayHolder");
            base.InitializeComponents();
        }
    }
}
