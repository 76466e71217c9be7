using System.Threading.Tasks;

namespace Slots.Common.AppsFlyer
{
    /// <summary>
    /// Install and event attribution through AppsFlyer.
    /// </summary>
    public interface IAppsFlyerService
    {
        /// <summary>Starts the SDK and tracking; the install is tracked from here.</summary>
        Task Initialize();
    }
}
