/*
 * Wraps the red sack scene object as a layout element that binds no child nodes of its own, so its
 * initialization only defers to the base.
 */
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.Model.DragonRun.TopPanel.Milestone
{
	[SceneResource("DragonRun/TimePressureGame/redSack.object", SceneAspect.Default)]
	public class DragonRunProgressBenefitRedSackUiControl : LayoutElementUiControl
	{
		public DragonRunProgressBenefitRedSackUiControl(Monosyne.Scene.V3.Layout.BoundsLayoutElementNode rootNode) : base(rootNode) { }

		protected override void InitializeComponents()
		{
			base.InitializeComponents();
		}
	}
}
