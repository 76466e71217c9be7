/*
 * Reduced counterpart of IFacebook with login, logout, GetMe, the dialog events and deferred app
 * link data. It has no friends, permission, sharing, app request or logging calls.
 */
using System;
using System.Threading.Tasks;
using Facebook.Common.Model;

namespace Facebook.Common
{
    public interface ILimitedFacebook
    {
        string Api { get; }

        Task<FacebookUser> Authenticate(string[] permissions = null, bool ignoreCachedToken = false);
        void UpdateDataProcessingOptions(DataProcessingOptions options);
        Task Logout();

        Task<FacebookUser> GetMe(string[] userFields = null);

        event Func<Task> DialogOpened;
        event Func<Task> DialogClosed;

        Task<string> FetchDeferredAppLinkData();

        string GetAuthenticatedUserPictureUri(string userId, int width, int height);
    }
}
