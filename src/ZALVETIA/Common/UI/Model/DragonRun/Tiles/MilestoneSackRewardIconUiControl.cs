/*
 * Controls a small milestone reward icon placed as a layout element. Its controlRewards node
 * switches between default and reward states, either awaited through AnimateAsync or sent without
 * waiting through the two event methods.
 */
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Fsm;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.Model.DragonRun.Tiles
{
	[SceneResource("DragonRun/Boards/smallReward.object", SceneAspect.Default)]
	public class MilestoneSackRewardIconUiControl : LayoutElementUiControl
	{
		protected Monosyne.Scene.V3.ControlNode _controlRewards;

		public MilestoneSackRewardIconUiControl(Monosyne.Scene.V3.Layout.BoundsLayoutElementNode rootNode) : base(rootNode) { }

		/// <summary>
		/// Returns the posted event's task without awaiting it, so the caller decides whether to
		/// wait for the reward state.
		/// </summary>
		public Task AnimateAsync() => _controlRewards.PostStateMachineEventAsync(States.Reward);

		public void ControlRewards_Default() => _controlRewards.StateMachine.SendEvent(States.Default);
		public void ControlRewards_Reward() => _controlRewards.StateMachine.SendEvent(States.Reward);

		protected override void InitializeComponents()
		{
			_controlRewards = _sceneObject.FindById<Monosyne.Scene.V3.ControlNode>("controlRewards");
			base.InitializeComponents();
		}

		public static class States
		{
			public const string Default = "default";
			public const string Reward = "reward";
		}
	}
}
