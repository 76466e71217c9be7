using Monosyne.Scene.V3;
using Slots.Common.Screen;
using System.Collections.Generic;

namespace ZALVETIA.Common.UI.UserInterface.BenefitIcons {
	/// <summary>
	/// Base for controls that present ixrolix: data, main icon and an optional badge list.
	/// </summary>
	public abstract class RewardHolderUiControl : UiControl {

		/// <summary>
		/// Typed as object, so each subclass must cast to the data type it expects.
		/// </summary>
		public abstract void SetData(object dataObj);
		public abstract void SetIcon(UiControl icon);
		public abstract void SetBadges(List<UiControl> badges);

		protected RewardHolderUiControl(AbstractNode rootNode) : base(rootNode) {
		}
	}
}
