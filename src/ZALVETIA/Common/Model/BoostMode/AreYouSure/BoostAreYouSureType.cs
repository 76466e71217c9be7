/*
 * Outcomes of a boost are-you-sure prompt; None is zero and therefore the default.
 */
namespace ZALVETIA.Common.Model.BoostMode.AreYouSure
{
    public enum BoostAreYouSureType
    {
        None,
        ToBoostedState,
        ToBoostedStateThroughBoostMe,
        Continue,
        NotDoAnything
    }
}
