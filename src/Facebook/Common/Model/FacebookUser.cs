namespace Facebook.Common.Model
{
    /// <summary>
    /// User profile built by DataExtensions.ToUser. Token fields, UserPicUrl, City, Country and
    /// AfterCursor are not set there.
    /// </summary>
    public class FacebookUser
    {
        public Gender Gender;
        public string Id;
        public AccessToken AccessToken;
        public AuthToken AuthToken;
        public string Name;
        public string FirstName;
        public string LastName;
        public string UserPicUrl;
        public string Email;
        public string City;
        public string Country;

        /// <summary>
        /// Total number of friends as reported by the friends summary
        /// </summary>
        public int FriendsCount;

        /// <summary>
        /// Number of friends returned in the friends list
        /// </summary>
        public int FriendsInAppCount;

        /// <summary>
        /// Pointer to a part of the friends list loaded following <see cref="NextUrl"/>
        /// </summary>
        public string AfterCursor;

        /// <summary>
        /// Url of next part of the friends list
        /// </summary>
        public string NextUrl;

        /// <summary>
        /// Pages ids the user currently likes (Liked pages)
        /// </summary>
        public string[] LikedPages;

        /// <summary>
        /// Holds only permissions whose status is "granted". ToUser sets an empty array when none
        /// are present.
        /// </summary>
        public string[] Permissions;

        public override string ToString()
        {
            // Permissions may be null on instances not built by ToUser.
            return string.Format("FacebookUser Username: {0}, Id: {1}, Permissions: {2}", Name, Id, string.Join(",", Permissions ?? new string[0]));
        }
    }
}
