/*
 * Wraps the craft page background scene and switches it between a found and a not-found visual
 * state, depending on whether an image node is supplied. InitializeComponents looks up the content
 * node first, then finds the image holder and the not-found sprite inside it, before base
 * initialisation runs. SetBackgroundImage then either sends the found event and attaches the image
 * under the holder, or sends the not-found event.
 */
namespace ZALVETIA.Common.UI.UserInterface.Crafting {
	using Monosyne;
	using Monosyne.Fsm;
	using Monosyne.Scene.V3;
	using Monosyne.Scene.V3.Widgets;
	using Slots.Common.Scene.Resources;
	using Slots.Common.Models;


	[SceneResource("Crafting/CraftPage/background.object")]
	public class CraftingCraftPageBackgroundUiControl : Slots.Common.Screen.UiControl {
		#region Screen Objects

		protected ControlNode _backgroundContent;

		protected ContainerNode _backgroundImgHolder;

		protected SpriteNode _backgroundImgNotFound;
		#endregion

		#region Constructor

		public CraftingCraftPageBackgroundUiControl(AbstractNode rootNode) : base(rootNode) {
		}
		#endregion

		#region Events
		/// <summary>
		/// A null node selects the not-found state. Otherwise the state switches to found before
		/// the image is added as a child of the holder.
		/// </summary>
		internal void SetBackgroundImage(WebImageNode imgNode) {
			if ( imgNode != null ) {
				BackgroundContent_Found();
				_backgroundImgHolder.AddChild(imgNode);
			} else {
				BackgroundContent_NotFound();
			}
		}
		#endregion Events

		#region FSM

		///Generated:FSMHandlerFieldDeclaration
		#region States
		public static class States {
			public const string Found = "found";
			public const string NotFound = "notFound";
		}
		#endregion
		public void BackgroundContent_Found() { _backgroundContent.StateMachine.SendEvent("found"); }
		public void BackgroundContent_NotFound() { _backgroundContent.StateMachine.SendEvent("notFound"); }

		#endregion FSM

		protected override void InitializeComponents() {
			_backgroundContent = _sceneObject.FindById<ControlNode>("backgroundContent");

			_backgroundImgHolder = _backgroundContent.FindById<ContainerNode>("backgroundImgHolder");

			_backgroundImgNotFound = _backgroundContent.FindById<SpriteNode>("backgroundImgNotFound");


			base.InitializeComponents();
		}
	}
}
