/*
 * Builds the comma-separated fields list for a user query from field names.
 */
using System.Linq;

namespace Facebook.Common
{
    public static class UserFieldConverter
    {
        public static string ConvertToQueryParameter(string userField, int friendsLimit)
        {
            // Only the exact name "friends" is expanded. With a limit of 25, the list
            // ["id","friends"] becomes "id,friends.fields(id).limit(25).summary(true)".
            if (userField == "friends")
                return string.Format("{0}.fields(id).limit({1}).summary(true)", "friends", friendsLimit);
            return userField;
        }

        public static string ConvertToQueryParameter(string[] userFields, int friendsLimit)
        {
            return string.Join(",", userFields.Select(field => ConvertToQueryParameter(field, friendsLimit)));
        }
    }

}
