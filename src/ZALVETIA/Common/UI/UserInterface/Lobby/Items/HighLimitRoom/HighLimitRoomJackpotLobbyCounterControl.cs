/*
 * Jackpot counter control built from a canvas scene resource. It looks up a container, a symbol
 * holder and two bitmap text nodes by id, and exposes them through the overrides declared by its
 * base class.
 */
namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.HighLimitRoom
{
	using Jackpot.HighLimitRoom;
	using Monosyne.Scene.V3;
	using Slots.Common.Scene.Resources;

	[SceneResource("FeaturesIcons/HighRollersLoungeIcon/jackpot.object", SceneAspect.Canvas), NotUniquePerMoment(2)]
	public class HighLimitRoomJackpotLobbyCounterControl : HighLimitRoomJackpotCounterControlBase
	{
		#region Nodes
		protected ContainerNode _any_jackpot_0;
		protected ContainerNode _symbol_holder;
		protected BitmapTextNode _digital_txt;
		protected BitmapTextNode _symbol_txt;
		#endregion

		public override BitmapTextNode DigitalText => _digital_txt;
		public override BitmapTextNode SymbolText => _symbol_txt;

		public override ContainerNode SymbolHolder => _symbol_holder;

		public HighLimitRoomJackpotLobbyCounterControl(AbstractNode rootNode) : base(rootNode) {}

		protected override void InitializeComponents()
		{
			// The other three nodes are searched inside any_jackpot_0, so that node must resolve
			// first; base initialization runs last, so anything it reads through the overrides is
			// already assigned.
			_any_jackpot_0 = _sceneObject.FindById<ContainerNode>("any_jackpot_0");
			_symbol_holder = _any_jackpot_0.FindById<ContainerNode>("symbol_holder");
			_digital_txt = _any_jackpot_0.FindById<BitmapTextNode>("digital_txt");
			_symbol_txt = _any_jackpot_0.FindById<BitmapTextNode>("symbol_txt");

			base.InitializeComponents();
		}
	}
}
