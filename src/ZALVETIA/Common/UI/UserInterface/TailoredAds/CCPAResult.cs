/*
 * Enumerates the outcome of a CCPA consent prompt, with Unknown as zero.
 */
namespace ZALVETIA.Common.UI.UserInterface.TailoredAds
{
    public enum CCPAResult
    {
        Unknown = 0,

        Accepted = 1,

        Rejected = 2
    }
}
