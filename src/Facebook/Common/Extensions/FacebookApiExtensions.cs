/*
 * Fetches the permissions of the given token and throws FacebookNoPermissionException naming the
 * single asserted permission when the result lacks it. Otherwise the task completes with no value.
 */
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Facebook.Common.Exceptions;

namespace Facebook.Common.Extensions
{
    public static class FacebookApiExtensions
    {
        public static async Task CheckRemotePermission(this IFacebookApi facebookApi, string accessToken, string permissionToAssert, CancellationToken token)
        {
            var permissions = await facebookApi.GetCurrentPermissions(accessToken, token);
            if (!permissions.Contains(permissionToAssert))
                throw new FacebookNoPermissionException(permissionToAssert);
        }
    }
}
