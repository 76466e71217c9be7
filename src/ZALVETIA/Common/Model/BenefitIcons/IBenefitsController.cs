/*
 * Disposable contract that lays benefit icon states into a container node and reports tooltip
 * clicks.
 */
using ZALVETIA.Common.Model.BenefitIcons.IconStateModels;
using System;
using System.Collections.Generic;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.Model.BenefitIcons
{
    public interface IBenefitsController : IDisposable
    { 
        event Action ShowTooltipClicked;
        /// <summary>
        /// The title is shown by default, and iconsLimit defaults to int.MaxValue, which sets no
        /// practical cap.
        /// </summary>
        void ShowBenefits(IList<IBenefitIconState> benefits, ContainerNode holder, bool withTitle = true, int iconsLimit = int.MaxValue);
    }
}
