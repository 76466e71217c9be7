/*
 * Boost levels; None is zero, so a default value and a failed parse both map to it.
 */
namespace ZALVETIA.Common.Model.BoostMode.Model
{
    public enum BoostType
    {
        None,
        Boost,
        UltraBoost
    }
}
