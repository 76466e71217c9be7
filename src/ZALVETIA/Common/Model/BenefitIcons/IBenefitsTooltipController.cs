/*
 * Disposable contract that shows a tooltip for a list of benefit icon states inside a container
 * node, and hides it again.
 */
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;
using System;
using System.Collections.Generic;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.Model.BenefitIcons
{
    public interface IBenefitsTooltipController: IDisposable
    {
        void ShowTooltip(IList<IBenefitIconState> benefits, ContainerNode holder);
        void HideTooltip();
    }
}
