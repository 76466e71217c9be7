using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.PetCommon.WashMe
{
    /// <summary>
    /// The stars overlay that PetCharacterUiControl shows over the pet while it waits to be washed; the
    /// starsAnimation node's event of the same name plays the stars, as the sibling WashMe controls name theirs.
    /// </summary>
    public class PetWashMeCharacterOverlayUiControl : UiControl
    {
        public static class States
        {
            public const string StarsAnimation = "starsAnimation";
        }

        protected ControlNode _starsAnimation;

        public PetWashMeCharacterOverlayUiControl(AbstractNode rootNode) : base(rootNode) { }

        public void StarsAnimation_StarsAnimation()
        {
            _starsAnimation.StateMachine.SendEvent(States.StarsAnimation);
        }

        protected override void InitializeComponents()
        {
            _starsAnimation = _sceneObject.FindById<ControlNode>("starsAnimation");

            base.InitializeComponents();
        }
    }
}
