/*
 * Wraps a burning spot whose burning control node has a state machine with default and fire
 * states. BurnAsync posts the fire event and completes when that post completes. The two other
 * methods send events without waiting.
 */
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Fsm;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.Model.DragonRun.Tiles
{
	[NotUniquePerMoment(3)]
	[SceneResource("DragonRun/TimePressureGame/burningSpot.object", SceneAspect.Default)]
	public class DragonRunBurningSpotUiControl : UiControl
	{
		protected Monosyne.Scene.V3.ControlNode _burning;

		public DragonRunBurningSpotUiControl(Monosyne.Scene.V3.AbstractNode root) : base(root) { }

		public Task BurnAsync(System.Threading.CancellationToken token) => _burning.PostStateMachineEventAsync(States.Fire, token);

		public void Burning_Default() => _burning.StateMachine.SendEvent(States.Default);
		public void Burning_Fire() => _burning.StateMachine.SendEvent(States.Fire);

		protected override void InitializeComponents()
		{
			// Assigned before the base call, so _burning is already set when base initialization
			// runs.
			_burning = _sceneObject.FindById<Monosyne.Scene.V3.ControlNode>("burning");
			base.InitializeComponents();
		}

		public static class States
		{
			public const string Default = "default";
			public const string Fire = "fire";
		}
	}
}
