/*
 * Popup for the star store tutorial, which finds its root, pages placeholder and close button in
 * the scene. It shows the close button as up or off by sending events to the button's state
 * machine.
 */
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.StarStore.Tutorial
{
    [DynamicSceneResource("{RomanRiddle}/StarStoreTutorial/scene.object", SceneAspect.None)]
    public class StarStoreTutorialPopup : PopupV3Layout<Unit>
    {
        /// <summary>
        /// The pages placeholder and the close button are both found under this root.
        /// </summary>
        protected ProjectionBoundsNode _tutorialRoot;
        protected BoundsLayoutElementNode _pagesPlaceholder;
        protected ButtonNode _closeBtn;

        public StarStoreTutorialPopup(ContainerNode node) : base(node)
        {

        }


        // States
        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent(States.Up);
        }

        /// <summary>
        /// Puts the close button in its Off state; CloseBtn_Up returns it to Up.
        /// </summary>
        public void CloseBtn_Off()
        {
            _closeBtn.StateMachine.SendEvent(States.Off);
        }

        public static class States
        {
            public const string Up = "up";
            public const string Off = "off";
        }

        protected override void InitializeComponents()
        {
            _tutorialRoot = _sceneObject.FindById<ProjectionBoundsNode>("tutorialRoot");
            _pagesPlaceholder = _tutorialRoot.FindById<BoundsLayoutElementNode>("pagesPlaceholder");
            // The close button's id starts with a capital letter, unlike the other ids in this
            // file.
            _closeBtn = _tutorialRoot.FindById<ButtonNode>("CloseBtn");
            base.InitializeComponents();
        }
    }
}
