/*
 * A tooltip shown for a given number of benefits and hidden on demand; it exposes its visibility,
 * its holder nodes and a HideTriggered event.
 */
using System;
using System.Collections.Generic;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.BenefitIcons
{
	public interface IBenefitTooltipUiControl
	{
		event Action HideTriggered;
		
		bool IsVisible { get; }
		IList<ContainerNode> TooltipHolders { get; }
		
		void ShowTooltip(int benefitsCount);
		void HideTooltip();
	}
}
