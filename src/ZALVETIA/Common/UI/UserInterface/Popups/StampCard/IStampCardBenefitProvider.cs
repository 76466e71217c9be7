/*
 * Fetches stamp card benefit status per feature type, can skip reloading, invalidates config and
 * signals config changes.
 */
using System;
using System.Threading.Tasks;
using Slots.Common.FeatureChecker;

namespace ZALVETIA.Common.UI.UserInterface.Popups.StampCard
{
    public interface IStampCardBenefitProvider
    {
        event Action ConfigurationUpdate;

        Task<StampCardBenefitStatus> GetStatusAsync(FeatureType benefitFeatureType, bool skipReload = false);

        void InvalidateConfig();
    }
}
