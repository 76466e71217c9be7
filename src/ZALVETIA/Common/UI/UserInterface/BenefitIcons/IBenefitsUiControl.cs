/*
 * Renders benefit icon states up to iconsLimit, optionally with a title, and exposes the icons,
 * number-state actions and a tooltip click event.
 */
using System;
using System.Collections.Generic;
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;
using ZALVETIA.Common.UserInterface.BenefitIcons;

namespace ZALVETIA.Common.UI.UserInterface.BenefitIcons
{
	public interface IBenefitsUiControl
	{
		event Action TooltipClicked;
		
		IList<IBenefitIcon> Icons { get; }
		IList<Action> SetIconsNumberStateActions { get; }
		
		void RenderBenefits(IList<IBenefitIconState> benefits, int iconsLimit, bool withTitle);
	}
}
