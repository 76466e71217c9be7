/*
 * Disposable contract: Initialize receives the icons scene, a TRS multiplier and the user level,
 * and SetBenefitIconsStateAsync applies a BenefitIconsStateParams set, with cancellation optional.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using ZALVETIA.Common.UserInterface.BenefitIcons;

namespace ZALVETIA.Common.Model.BenefitIcons
{
    public interface IBenefitIconsController : IDisposable
    {
        void Initialize(BenefitIconsUiControl benefitIconsScene, double trsMultiplier, int userLevel);
        Task SetBenefitIconsStateAsync(BenefitIconsStateParams parameters, CancellationToken cancellationToken = default);
        void HideTooltip();
    }
}
