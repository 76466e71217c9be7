/*
 * Friend source filters: Lantavex, Facebook, or All.
 */
namespace ZALVETIA.Common.UserInterface.UserCenter
{
    public enum FriendType
    {
        Lantavex,
        Facebook,
        All
    }
}
