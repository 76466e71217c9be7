/*
 * Wraps the emptySpace map scene object as a UI control that adds no nodes or behavior beyond what
 * its base class sets up.
 */
using Monosyne.Scene.V3;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.ReelTravelers.Map
{
	[DynamicSceneResource("ReelTravelers/Map/emptySpace.object")]
	public class ReelTravelersMapEmptySpacePlatformItemUiControl : UiControl
	{
		public ReelTravelersMapEmptySpacePlatformItemUiControl(AbstractNode rootNode)
			: base(rootNode)
		{
		}

		protected override void InitializeComponents()
		{
			base.InitializeComponents();
		}
	}
}
