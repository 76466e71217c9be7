/*
 * Plain friend record, filled by ToFriend from a FriendDto.
 */
namespace Facebook.Common.Model
{
    public class FacebookFriend
    {
        public string FirstName;

        public string LastName;

        public string FullName;

        public string Id;

        public bool IsAppUser;

        public string PictureUrl;

        /// <summary>
        /// Shows name and id, for example "FacebookFriend Ana Lopez #123".
        /// </summary>
        public override string ToString()
        {
            return string.Format("FacebookFriend {0} #{1}", FullName, Id);
        }
    }
}
