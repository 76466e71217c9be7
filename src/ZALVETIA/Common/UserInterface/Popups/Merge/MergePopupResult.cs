/*
 * Lists the two choices a merge popup returns: merge, or log in without merging.
 */
namespace ZALVETIA.Common.UserInterface.Popups.Merge
{
    public enum MergePopupResult
    {
        LoginWithoutMerge,
        Merge
    }

}
