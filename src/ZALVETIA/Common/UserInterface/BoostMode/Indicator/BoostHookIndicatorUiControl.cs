/*
 * Hook-style boost indicator that maps the base class's Show, Hide and Transition calls onto
 * events of the BoostIndicator node's state machine. It also sets boosted or ultra_boosted on the
 * nested boostType node. InitializeComponents finds BoostIndicator in the scene, boostType under
 * it, and every HookText bitmap text under boostType. That collection reaches the base class
 * through MultiplierTextCollection, and it is already assigned by the time
 * base.InitializeComponents is called.
 */
using System.Collections.Generic;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.BoostMode.Indicator
{
    [SceneResource("BoostMode/BoostIndicator/BoostHookIndicator.object", SceneAspect.HDPI)]
    public class BoostHookIndicatorUiControl : BoostIndicatorBaseUiControl
    {
        public static class States
        {
            public const string Show = "show";
            public const string Transition = "transition";
            public const string Hide = "hide";
            public const string Boosted = "boosted";
            public const string UltraBoosted = "ultra_boosted";
        }
        
        protected ControlNode _boostIndicator;
        protected ControlNode _boostType;
        protected IReadOnlyCollection<BitmapTextNode> _boostTypeHookText;
        /// <summary>
        /// Hands the HookText nodes to the base class as its multiplier texts; the value is null
        /// until InitializeComponents has run.
        /// </summary>
        protected override IReadOnlyCollection<BitmapTextNode> MultiplierTextCollection => _boostTypeHookText;

        public BoostHookIndicatorUiControl(AbstractNode root)
            : base(root) { }
        
        /// <summary>
        /// Each override forwards to the matching event sender, so code holding the base type
        /// drives this node's state machine.
        /// </summary>
        public override void Show()
        {
            BoostIndicator_Show();
        }
        
        public override void Hide()
        {
            BoostIndicator_Hide();
        }
        
        public override void Transition()
        {
            BoostIndicator_Transition();
        }
        
        
        public void BoostIndicator_Show()
        {
            _boostIndicator.StateMachine.SendEvent("show");
        }
        
        public void BoostIndicator_Transition()
        {
            _boostIndicator.StateMachine.SendEvent("transition");
        }
        
        public void BoostIndicator_Hide()
        {
            _boostIndicator.StateMachine.SendEvent("hide");
        }
        
        /// <summary>
        /// No BoostType switch exists here; the caller chooses which of the two boost events to
        /// send.
        /// </summary>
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
            _boostIndicator = _sceneObject.FindById<ControlNode>("BoostIndicator");
            _boostType = _boostIndicator.FindById<ControlNode>("boostType");
            // FindAllById collects every HookText under boostType, so several texts can be updated
            // as one group.
            _boostTypeHookText = _boostType.FindAllById<BitmapTextNode>("HookText");
            
            base.InitializeComponents();
        }
    }
}
