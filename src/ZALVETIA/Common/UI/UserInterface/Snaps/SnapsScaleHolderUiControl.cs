/*
 * Wraps a scene object loaded from a resource and switches its look by sending named events to the
 * state machine of one control node. The Set* methods and SmallPrizeGlow forward to the matching
 * MilestoneScaleHolderStates_* method, which sends the event. InitializeComponents resolves that
 * state node and three holder nodes by id, so all of these calls rely on it having run first,
 * since the fields stay null until then.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using System.Linq;

namespace ZALVETIA.Common.UI.UserInterface.Snaps
{
	[NotUniquePerMoment(MultiplicityModifier.ForStatic)]
	[SceneResource("Snaps/SidePanel/milestoneScaleHolder.object")]
	public class SnapsScaleHolderUiControl : Slots.Common.Screen.UiControl
	{
		#region Inner Types
		/// <summary>
		/// Each value is passed unchanged to SendEvent, so it has to match an event name the
		/// scene's state machine knows.
		/// </summary>
		public static class States
        {
            public const string SpecialMilestone = "specialMilestone";
            public const string SmallPrize = "smallPrize";
            public const string RegularMilestone = "regularMilestone";
            public const string Empty = "empty";
            public const string SmallPrizeEffect = "smallPrizeEffect";
        }

        protected ControlNode _milestoneScaleHolderStates;
        protected ContainerNode _specialMilestoneHolder;
        protected LinearLayoutGroupNode _smallPrizeHolder;
        protected LinearLayoutGroupNode _regularMilestoneHolder;

		public LinearLayoutGroupNode SmallPrizeHolder => _smallPrizeHolder;
		public LinearLayoutGroupNode RegularMilestoneHolder => _regularMilestoneHolder;
		public ContainerNode SpecialMilestoneHolder => _specialMilestoneHolder;
        #endregion
        #region Public_API
        public void SetSmallPrizeState()
        {
            MilestoneScaleHolderStates_SmallPrize();
        }

        public void SetRegularMilestoneState()
        {
            MilestoneScaleHolderStates_RegularMilestone();
        }

        public void SetSpecialMilestoneState()
        {
            MilestoneScaleHolderStates_SpecialMilestone();
        }

		public void SmallPrizeGlow()
        {
            MilestoneScaleHolderStates_SmallPrizeEffect();
        }
		#endregion
		/// <summary>
		/// Reads only the first child of the regular-milestone holder and yields null when there
		/// are no children or the first child is of another type.
		/// </summary>
		public SnapsPickingSignUiControl PickingSign => RegularMilestoneHolder.Children.FirstOrDefault() as SnapsPickingSignUiControl;

		public SnapsScaleHolderUiControl(AbstractNode rootNode)
			: base(rootNode)
		{
		}

		public void MilestoneScaleHolderStates_SpecialMilestone()
		{
			_milestoneScaleHolderStates.StateMachine.SendEvent(States.SpecialMilestone);
		}

		public void MilestoneScaleHolderStates_SmallPrize()
		{
			_milestoneScaleHolderStates.StateMachine.SendEvent(States.SmallPrize);
		}

		public void MilestoneScaleHolderStates_RegularMilestone()
		{
			_milestoneScaleHolderStates.StateMachine.SendEvent(States.RegularMilestone);
		}

		/// <summary>
		/// Empty has no Set* wrapper, so this is the only public way to send that event.
		/// </summary>
		public void MilestoneScaleHolderStates_Empty()
		{
			_milestoneScaleHolderStates.StateMachine.SendEvent(States.Empty);
		}

        public void MilestoneScaleHolderStates_SmallPrizeEffect()
        {
            _milestoneScaleHolderStates.StateMachine.SendEvent(States.SmallPrizeEffect);
        }

		/// <summary>
		/// The holders are searched under the state node rather than the whole scene object, so
		/// each must sit inside it; the base call comes after all four fields are assigned.
		/// </summary>
		protected override void InitializeComponents()
		{
			_milestoneScaleHolderStates = _sceneObject.FindById<ControlNode>("milestoneScaleHolderStates");
			_specialMilestoneHolder = _milestoneScaleHolderStates.FindById<ContainerNode>("specialMilestoneHolder");
			_smallPrizeHolder = _milestoneScaleHolderStates.FindById<LinearLayoutGroupNode>("smallPrizeHolder");
			_regularMilestoneHolder = _milestoneScaleHolderStates.FindById<LinearLayoutGroupNode>("regularMilestoneHolder");

			base.InitializeComponents();
		}
	}
}
