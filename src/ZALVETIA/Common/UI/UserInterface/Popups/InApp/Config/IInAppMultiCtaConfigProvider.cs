/*
 * Asynchronously supplies an in-app layout config for a given CTA count.
 */
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.Popups.InApp.Config
{
    public interface IInAppMultiCtaConfigProvider
    {
        Task<InAppLayoutConfig> GetMultiCtaLayoutAsync(int ctaAmount);
    }
}
