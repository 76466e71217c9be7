/*
 * Base for rolling offer popups that yield a bool result, with content and background placeholder
 * containers, a buy event, a timer slot and benefit controllers.
 */
using System;
using ZALVETIA.Common.UI.UserInterface.BenefitIcons;
using ZALVETIA.Common.UI.UserInterface.Progress;
using ZALVETIA.Common.Model.BenefitIcons;
using ZALVETIA.Common.UI.UserInterface.StaminaV2.NoStaminaPopup;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.StagesBase;
using System.Collections.Generic;

namespace ZALVETIA.Common.UI.UserInterface.RollingOfferPP
{
    public interface IRollingOfferBase: IContentViewWithResult<bool>
    {
    	ContainerNode PopupContent { get; }

        event Action BuyBtnClicked;
        
        ContainerNode GetBgPlaceholder();

        void AddTimer(RollingOfferTimerUiControl timer);    
		
		/// <summary>
		/// Benefit and tooltip controllers arrive as two separate lists.
		/// </summary>
		void AddBenefitControllers(IList<IBenefitsController> benefitsControllers,
            IList<IBenefitsTooltipController> tooltipControllers);
    }
}
