/*
 * Exposes two nodes of the platform map scene object. ImageHolder gives the holder as a
 * ContainerNode, and ItemHolder gives the item holder as a ControlNode. Both are looked up before
 * the base setup runs.
 */
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.ReelTravelers.Map
{
	[NotUniquePerMoment(13), DynamicSceneResource("ReelTravelers/Map/platform.object")]
	public class ReelTravelersMapPlatformItemUiControl : UiControl
	{
		public ContainerNode ImageHolder => _holder;
		public ControlNode ItemHolder => _itemHolder;
		protected ControlNode _holder;
		protected ControlNode _itemHolder;

		public ReelTravelersMapPlatformItemUiControl(AbstractNode rootNode)
			: base(rootNode)
		{
		}

		protected override void InitializeComponents()
		{
			_holder = _sceneObject.FindById<ControlNode>("holder");
			_itemHolder = _sceneObject.FindById<ControlNode>("itemHolder");

			base.InitializeComponents();
		}
	}
}
