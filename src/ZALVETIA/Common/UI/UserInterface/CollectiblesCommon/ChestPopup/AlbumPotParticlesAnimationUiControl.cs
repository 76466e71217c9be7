/*
 * Wraps the particle animation scene object and plays or stops it by sending "show" or "hide"
 * events to its particleStates node's state machine.
 */
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using static Monosyne.Fsm.BaseStateExtension;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.ChestPopup
{
    [DynamicSceneResource("{LantavexJourney}/PotPopup/particleAnimation.object")]
    public class AlbumPotParticlesAnimationUiControl : UiControl
    {
        protected ControlNode _particleStates;

        public static class States
        {
            /// <summary>
            /// Event names for the particleStates state machine; they match the literals that
            /// ParticleStates_Show and ParticleStates_Hide send.
            /// </summary>
            public const string Show = "show";
            public const string Hide = "hide";
        }

        public AlbumPotParticlesAnimationUiControl(AbstractNode rootNode) : base(rootNode)
        {
        }

        public void ParticleStates_Show()
        {
            // Needs InitializeComponents to have run first, since _particleStates is dereferenced
            // without a check.
            _particleStates.StateMachine.SendEvent("show");
        }

        public void ParticleStates_Hide()
        {
            _particleStates.StateMachine.SendEvent("hide");
        }

        protected override void InitializeComponents()
        {
            // Finds the node by id in the loaded scene object; this is the only place the field is
            // set.
            _particleStates = _sceneObject.FindById<ControlNode>("particleStates");
            base.InitializeComponents();
        }
    }
}
