/*
 * User relation kinds, each paired through Value with an upper-case, underscore-separated string;
 * None is 0 and maps to "NONE", separate from NoRelation, which maps to "NO_RELATION".
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.Model.UserCenter.UserProfile
{
    public enum UserRelationType
    {
        [Value("NONE")]
        None,

        [Value("FRIEND")]
        Friend,

        [Value("DECLINED_FRIEND")]
        DeclinedFriend,

        [Value("PENDING_FRIEND")]
        PendingFriend,

        [Value("NO_RELATION")]
        NoRelation,

        [Value("ADD_ME_DISABLED")]
        AddMeDisabled,

        [Value("UNFRIEND_DISABLED")]
        UnFriendDisabled,

        [Value("LIMITED")]
        Limited,
    }
}
