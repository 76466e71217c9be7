/*
 * Default boost indicator, loaded from its own scene resource. It implements the base indicator's
 * visibility and boost-level hooks on two state machines. The BoostIndicator node takes show,
 * transition and hide, and its child boostType node takes boosted and ultra_boosted. All
 * multiplier texts under boostType are exposed to the base class through MultiplierTextCollection.
 */
using System.Collections.Generic;
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UserInterface.BoostMode.Indicator
{
    [SceneResource("BoostMode/BoostIndicator/BoostIndicator.object")]
    public class BoostIndicatorUiControl :BoostIndicatorBaseUiControl
    {
        /// <summary>
        /// Event names for the two state machines, with visibility events for the indicator node
        /// and boost-level events for the boost type node.
        /// </summary>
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
        protected IReadOnlyCollection<BitmapTextNode> _boostTypeMultiplierText;
        /// <summary>
        /// Null until InitializeComponents has run; it then holds every MultiplierText node below
        /// boostType.
        /// </summary>
        protected override IReadOnlyCollection<BitmapTextNode> MultiplierTextCollection
        {
            get { return _boostTypeMultiplierText; }
        }

        public BoostIndicatorUiControl(AbstractNode root) : base(root)
        {
        }

        public override void Show()
        {
            BoostIndicator_Show();
        }

        public override void Hide()
        {
            BoostIndicator_Hide();
        }

        /// <summary>
        /// The boost-level hooks change only the boostType node and leave the indicator's
        /// visibility alone.
        /// </summary>
        protected override void BoostState()
        {
            BoostType_Boosted();
        }

        protected override void UltraBoostState()
        {
            BoostType_UltraBoosted();
        }
        
        public override void Transition()
        {
            BoostIndicator_Transition();
        }

        public void BoostIndicator_Show()
        {
            _boostIndicator.StateMachine.SendEvent(States.Show);
        }

        public void BoostIndicator_Transition()
        {
            _boostIndicator.StateMachine.SendEvent(States.Transition);
        }

        public void BoostIndicator_Hide()
        {
            _boostIndicator.StateMachine.SendEvent(States.Hide);
        }

        public void BoostType_Boosted()
        {
            _boostType.StateMachine.SendEvent(States.Boosted);
        }

        public void BoostType_UltraBoosted()
        {
            _boostType.StateMachine.SendEvent(States.UltraBoosted);
        }

        /// <summary>
        /// Each lookup searches inside the node found just before it, so the order matters. The
        /// base initialization runs after the fields are set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _boostIndicator = _sceneObject.FindById<ControlNode>("BoostIndicator");
            _boostType = _boostIndicator.FindById<ControlNode>("boostType");
            _boostTypeMultiplierText = _boostType.FindAllById<BitmapTextNode>("MultiplierText");
            base.InitializeComponents();
        }
    }
}
