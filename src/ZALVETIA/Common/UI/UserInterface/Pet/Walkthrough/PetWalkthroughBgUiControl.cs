/*
 * Wraps the walkthrough background scene object and forwards fixed event names to two
 * state-machine nodes inside it. InitializeComponents looks both nodes up once. The nodes are
 * _backgroundStates, which takes default, show and shadow, and _bg, which takes static,
 * show_shadow and hide_shadow. The fields start out null, so InitializeComponents must run before
 * any event method is called.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Pet.Walkthrough
{
    [DynamicSceneResource("{Pet}/Walkthrough/Background.object", SceneAspect.V3)]
    public class PetWalkthroughBgUiControl : UiControl
    {
        /// <summary>
        /// The methods below pass string literals equal to these constants rather than the
        /// constants themselves, so a renamed event must be changed in both places.
        /// </summary>
        public static class States
        {
            public const string Default = "default";
            public const string Show = "show";
            public const string Shadow = "shadow";
            public const string Static = "static";
            public const string ShowShadow = "show_shadow";
            public const string HideShadow = "hide_shadow";
        }

        /// <summary>
        /// Found from the scene root by the id "backgroundStates".
        /// </summary>
        protected ControlNode _backgroundStates;
        /// <summary>
        /// Found beneath _backgroundStates, not from the scene root, so an id "bg" elsewhere in the
        /// scene is not matched.
        /// </summary>
        protected ControlNode _bg;

        public PetWalkthroughBgUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        public void BackgroundStates_Default()
        {
            _backgroundStates.StateMachine.SendEvent("default");
        }

        public void BackgroundStates_Show()
        {
            _backgroundStates.StateMachine.SendEvent("show");
        }

        public void BackgroundStates_Shadow()
        {
            _backgroundStates.StateMachine.SendEvent("shadow");
        }

        public void Bg_Static()
        {
            _bg.StateMachine.SendEvent("static");
        }

        public void Bg_ShowShadow()
        {
            _bg.StateMachine.SendEvent("show_shadow");
        }

        public void Bg_HideShadow()
        {
            _bg.StateMachine.SendEvent("hide_shadow");
        }

        protected override void InitializeComponents()
        {
            _backgroundStates = _sceneObject.FindById<ControlNode>("backgroundStates");
            // Must follow the lookup above, because it searches inside the node that line assigns.
            _bg = _backgroundStates.FindById<ControlNode>("bg");
            // Both fields are assigned before the base initialization runs.
            base.InitializeComponents();
        }
    }
}
