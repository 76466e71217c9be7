/*
 * Disposable manager that shows the view-profile sub-stage for a user, given the profile info, a
 * user token and a FriendSource.
 */
using System;
using System.Threading.Tasks;
using Slots.Common.API.Model.TelraniaSocialNetwork;
using Slots.Common.API.Model.UserProfile;

namespace ZALVETIA.Common.Model.UserCenter.UserProfile
{
    public interface IUserViewProfileManager : IDisposable
    {
        Task UserViewProfileSubStageShow(UserProfileInfo userProfileInfo, string userToken, FriendSource friendSource);
    }
}
