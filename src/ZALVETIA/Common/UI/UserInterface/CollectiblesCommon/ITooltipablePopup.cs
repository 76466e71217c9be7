/*
 * Popup that registers a show-tooltip action and exposes the container node holding its tooltip.
 */
using System;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon
{
    public interface ITooltipablePopup
    {
        void SubscribeShowTooltip(Action showAction);
        ContainerNode TooltipHolder { get; }
    }
}
