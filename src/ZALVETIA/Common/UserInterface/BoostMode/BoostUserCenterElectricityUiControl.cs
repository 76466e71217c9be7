/*
 * Drives the boost-mode electricity panel of the user center by sending string events to two node
 * state machines. The outer electricityUserCenter node takes show and hide, and its nested
 * boostType node takes boosted or ultra_boosted. InitializeComponents finds both nodes in the
 * loaded scene object, the child under the outer node, so every other method needs it to have run
 * first. SetBoostModeState turns a BoostType from the model into one of the two boost-type events.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using ZALVETIA.Common.Model.BoostMode.Model;

namespace ZALVETIA.Common.UserInterface.BoostMode
{
    [SceneResource("BoostMode/BoostUserCenter/BoostUserCenterElectricity.object", SceneAspect.HDPI)]
    public class BoostUserCenterElectricityUiControl : UiControl
    {
        /// <summary>
        /// The methods below send these same strings as literals, so a renamed event has to be
        /// changed in both places.
        /// </summary>
        public static class States
        {
            public const string Hide = "hide";
            public const string Show = "show";
            public const string Boosted = "boosted";
            public const string UltraBoosted = "ultra_boosted";
            
        }
        
        protected ControlNode _electricityUserCenter;
        protected ControlNode _boostType;
        
        public BoostUserCenterElectricityUiControl(AbstractNode root)
            : base(root) { }
        
        public void SetBoostModeState(BoostType boostType)
        {
            // A BoostType other than Boost or UltraBoost matches no case and sends no event, so
            // boostType keeps whatever state it had.
            switch (boostType)
            {
                case BoostType.Boost:
                    BoostType_Boosted();
                    break;
                case BoostType.UltraBoost:
                    BoostType_UltraBoosted();
                    break;
            }
        }        
        
        public void ElectricityUserCenter_Hide()
        {
            _electricityUserCenter.StateMachine.SendEvent("hide");
        }
        
        public void ElectricityUserCenter_Show()
        {
            _electricityUserCenter.StateMachine.SendEvent("show");
        }        
        
        public void BoostType_Boosted()
        {
            _boostType.StateMachine.SendEvent("boosted");
        }
        
        public void BoostType_UltraBoosted()
        {
            _boostType.StateMachine.SendEvent("ultra_boosted");
        }
        
        protected override void InitializeComponents()
        {
            _electricityUserCenter = _sceneObject.FindById<ControlNode>("electricityUserCenter");
            // boostType is looked up from the electricityUserCenter node, so the outer node must
            // be found first or this line fails.
            _boostType = _electricityUserCenter.FindById<ControlNode>("boostType");
            
            base.InitializeComponents();
        }
    }
}
