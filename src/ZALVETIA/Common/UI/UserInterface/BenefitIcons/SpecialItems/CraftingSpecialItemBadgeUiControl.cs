/*
 * Badge control that switches its itemCrafting node between a special and a regular look by
 * sending events to the node's state machine. InitializeComponents must run before either switch
 * method, because it finds the node. Until then _itemCrafting is null.
 */
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Visuals;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.BenefitIcons.SpecialItems {
	[NotUniquePerMoment(20)]
	[DynamicSceneResource("BenefitIcons/SpecialItems/itemCrafting.object")]
	public class CraftingSpecialItemBadgeUiControl : LayoutElementUiControl {
		public static class States {
			public const string Special = "special";
			public const string Regular = "regular";
		}

		protected ControlNode _itemCrafting;

		public CraftingSpecialItemBadgeUiControl(BoundsLayoutElementNode rootNode) : base(rootNode) {
		}

		public void ItemCrafting_Special() {
			_itemCrafting.StateMachine.SendEvent(States.Special);
		}
		public void ItemCrafting_Regular() {
			_itemCrafting.StateMachine.SendEvent(States.Regular);
		}
		
		protected override void InitializeComponents() {
			_itemCrafting = _sceneObject.FindById<ControlNode>("itemCrafting");
			base.InitializeComponents();
		}
	}
}
