/*
 * Badge control bound to a dynamic scene object whose path contains placeholders. It adds no
 * behaviour of its own, and InitializeComponents only calls the base.
 */
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.BenefitIcons.SpecialItems {
	[NotUniquePerMoment(200)]
	[DynamicSceneResource("BenefitIcons/SpecialItems/item{LantavexJourney}{Big}.object")]
	public class AlbumSpecialItemBadgeUiControl : LayoutElementUiControl {
		public AlbumSpecialItemBadgeUiControl(BoundsLayoutElementNode rootNode) : base(rootNode) {
		}

		protected override void InitializeComponents() {
			base.InitializeComponents();
		}
	}
}
