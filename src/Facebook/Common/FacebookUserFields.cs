/*
 * Names of user profile fields as plain strings. All lists the nine of them in declaration order,
 * and it is what FacebookFacade.GetMeNoFriends requests.
 */
namespace Facebook.Common
{
    public static class FacebookUserFields
    {
        public const string Id = "id";
        public const string Name = "name";
        public const string Email = "email";
        public const string Gender = "gender";
        public const string LastName = "last_name";
        public const string FirstName = "first_name";
        public const string Likes = "likes";
        public const string Friends = "friends";
        public const string Permissions = "permissions";

        public static readonly string[] All = new[]
        {
            Id,
            Name,
            Email,
            Gender,
            LastName,
            FirstName,
            Likes,
            Friends,
            Permissions,
        };
    }
}
