/*
 * Drives a coin reward icon. It binds the coin sprite and the amount text inside the scene's
 * controlRewards node, writes a shortened coin amount into that text, and plays the node's reward
 * state. The init and reward events can also be sent directly without waiting.
 */
using System.Threading.Tasks;
using Monosyne.Ext;
using Monosyne.Fsm;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.Utils;

namespace ZALVETIA.Common.UI.Model.DragonRun.Tiles
{
	[NotUniquePerMoment(39)]
	[SceneResource("DragonRun/Boards/coins.object", SceneAspect.Default)]
	public class CoinRewardIconUiControl : LayoutElementUiControl
	{
		protected Monosyne.Scene.V3.ControlNode _controlRewards;
		protected Monosyne.Scene.V3.SpriteNode _coin;
		protected Monosyne.Scene.V3.BitmapTextNode _coinsRewardTxt;

		public CoinRewardIconUiControl(Monosyne.Scene.V3.Layout.BoundsLayoutElementNode root) : base(root) { }

		/// <summary>
		/// The amount is written first so it shows while the reward state plays. The text is
		/// touched again only after the posted event's task completes.
		/// </summary>
		public async Task AnimateAsync(long coinsCount)
		{
			_coinsRewardTxt.TextRenderer.Text = coinsCount.ToShortenedString(4, 1, "#.#", Slots.Common.Utils.TypeExtensions.RoundingMode.Down);
			await _controlRewards.PostStateMachineEventAsync(States.Reward);
			_coinsRewardTxt.TextLineRenderer.Text = "";
		}

		public void ControlRewards_Init() => _controlRewards.StateMachine.SendEvent(States.Init);
		public void ControlRewards_Reward() => _controlRewards.StateMachine.SendEvent(States.Reward);

		protected override void InitializeComponents()
		{
			// controlRewards must be resolved first, because the coin and text nodes are looked up
			// beneath it.
			_controlRewards = _sceneObject.FindById<Monosyne.Scene.V3.ControlNode>("controlRewards");
			_coin = _controlRewards.FindById<Monosyne.Scene.V3.SpriteNode>("coin");
			_coinsRewardTxt = _controlRewards.FindById<Monosyne.Scene.V3.BitmapTextNode>("coinsRewardTxt");
			base.InitializeComponents();
		}

		public static class States
		{
			public const string Init = "init";
			public const string Reward = "reward";
		}
	}
}
