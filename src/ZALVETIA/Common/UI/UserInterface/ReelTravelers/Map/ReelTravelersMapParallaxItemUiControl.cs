/*
 * Exposes the holder node of a parallax map scene object as ImageHolder, typed as ContainerNode.
 * InitializeComponents fills the holder before the base setup runs, so callers can add images to
 * it.
 */
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.ReelTravelers.Map
{

	[NotUniquePerMoment(30), DynamicSceneResource("ReelTravelers/Map/{sky}.object")]
	public class ReelTravelersMapParallaxItemUiControl : UiControl
	{
		public ContainerNode ImageHolder => _holder;
		protected ControlNode _holder;

		public ReelTravelersMapParallaxItemUiControl(AbstractNode rootNode)
			: base(rootNode)
		{
		}

		protected override void InitializeComponents()
		{
			_holder = _sceneObject.FindById<ControlNode>("holder");
			base.InitializeComponents();
		}
	}
}
