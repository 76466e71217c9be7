/*
 * Asynchronously replaces the country flag inside a given ControlNode container for a country
 * code.
 */
using System.Threading.Tasks;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.Model.UserCenter.UserProfile
{
    public interface ICountryFlagProvider
    {
        Task ReplaceCountryFlagAsync(ControlNode container, string countryCode);
    }
}
