/*
 * Permission name constants, plus helpers that split a permission list into read and write sets by
 * whether an entry equals Publish.
 */
using System.Linq;

namespace Facebook.Common
{
    public static class Permissions
    {
        public const string Friends = "user_friends";

        public const string PublicProfile = "public_profile";

        public const string Email = "email";

        public const string Publish = "publish_actions";

        public const string Likes = "user_likes";

        public const string Gender = "user_gender";

        public static readonly string[] Technical = { "installed", "basic_info" };

        public static string[] GetRead(string[] permissions)
        {
            // Order and duplicates are kept: {"email", "publish_actions"} gives {"email"} here and
            // {"publish_actions"} from GetWrite, and a null array throws ArgumentNullException.
            return permissions.Where(p => p != Publish).ToArray();
        }

        public static string[] GetWrite(string[] permissions)
        {
            return permissions.Where(p => p == Publish).ToArray();
        }
    }
}
