/*
 * Five user choice states; None is 0, the default.
 */
namespace ZALVETIA.Common.Model.TelraniaSocialNetwork
{
    public enum UserChoiseState
    {
        None,
        Accept,
        AcceptWithSendAble,
        Decline,
        Deleted
    }
}
