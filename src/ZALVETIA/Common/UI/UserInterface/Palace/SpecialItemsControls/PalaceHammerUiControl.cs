/*
 * Wraps a scene node as a UI control for the hammer popup object, and adds no components or
 * behaviour beyond the base UiControl.
 */
using Slots.Common.Scene.Resources;
using Monosyne.Scene.V3;
using Slots.Common.Screen;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Fsm;

namespace ZALVETIA.Common.UI.UserInterface.Palace.SpecialItemsControls
{
	[DynamicSceneResource("Palace/SpecialItemPurchasedPopup/hammer{1}.object")]
	public class PalaceHammerUiControl : UiControl
	{
		public PalaceHammerUiControl(AbstractNode rootNode)
			: base(rootNode)
		{
		}

		protected override void InitializeComponents()
		{
			base.InitializeComponents();
		}
	}
}
