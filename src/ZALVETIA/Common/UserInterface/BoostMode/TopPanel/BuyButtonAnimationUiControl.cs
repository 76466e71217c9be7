/*
 * Animates the boost buy button. The BuyButtonAnimation node's state machine takes init and show
 * events, and its nested boostType node takes boosted or ultra_boosted. SetBoostModeState turns a
 * BoostType from the model into one of those two events. Every method uses nodes found in
 * InitializeComponents, so that has to run first.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using ZALVETIA.Common.Model.BoostMode.Model;

namespace ZALVETIA.Common.UserInterface.BoostMode.TopPanel
{
    [SceneResource("BoostMode/BoostBuyButton/BoostBuyButton.object", SceneAspect.HDPI)]
    public class BuyButtonAnimationUiControl : UiControl
    {
        /// <summary>
        /// These constants repeat the literals passed to SendEvent below, so a changed event name
        /// has to be updated in both places.
        /// </summary>
        public static class States
        {
            public const string Init = "init";
            public const string Show = "show";
            
            public const string Boosted = "boosted";
            public const string UltraBoosted = "ultra_boosted";
        }
        
        protected ControlNode _buyButtonAnimation;
        protected ControlNode _boostType;
        
        public BuyButtonAnimationUiControl(AbstractNode root)
            : base(root) { }
        
        public void SetBoostModeState(BoostType boostType)
        {
            // BoostType values other than Boost and UltraBoost send nothing, which leaves
            // boostType in its previous state.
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
        
        public void BuyButtonAnimation_Init()
        {
            _buyButtonAnimation.StateMachine.SendEvent("init");
        }
        
        public void BuyButtonAnimation_Show()
        {
            _buyButtonAnimation.StateMachine.SendEvent("show");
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
            _buyButtonAnimation = _sceneObject.FindById<ControlNode>("BuyButtonAnimation");
            // boostType is looked up from the BuyButtonAnimation node, so it needs that node to be
            // found first.
            _boostType = _buyButtonAnimation.FindById<ControlNode>("boostType");
            
            base.InitializeComponents();
        }
    }
}
