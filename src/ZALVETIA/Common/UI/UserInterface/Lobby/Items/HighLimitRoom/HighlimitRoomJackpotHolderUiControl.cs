/*
 * Control built from a canvas scene resource that exposes one nested node, HlrJackpotHolder, as
 * Holder for jackpot content to be attached to.
 */
namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.HighLimitRoom
{
	using Monosyne.Scene.V3;
	using Slots.Common.Scene.Resources;
	using Slots.Common.Screen;

    [SceneResource("Lobby/HlrJackpotHolder.object", SceneAspect.Canvas)]
	public class HighlimitRoomJackpotHolderUiControl : UiControl
	{
		#region Nodes
		protected ProjectionBoundsNode _hlrJackpotHolderRoot;
		protected ControlNode _hlrJackpotHolder; 
		#endregion

		public ControlNode Holder => _hlrJackpotHolder;

		public HighlimitRoomJackpotHolderUiControl(AbstractNode rootNode) : base(rootNode) {}

		protected override void InitializeComponents()
		{
			// The holder is found under the projection-bounds root, so the root resolves first,
			// and both fields are set before base initialization.
			_hlrJackpotHolderRoot = _sceneObject.FindById<ProjectionBoundsNode>("HlrJackpotHolderRoot");
			_hlrJackpotHolder = _hlrJackpotHolderRoot.FindById<ControlNode>("HlrJackpotHolder");

			base.InitializeComponents();
		}
	}
}
