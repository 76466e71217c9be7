/*
 * Turns org.json objects from Graph API responses into FacebookUser, FacebookFriend and image-uri
 * values. ToUser reads the embedded "friends" block for the total count, the size of the first
 * page and the paging cursor, then passes the nested "permissions" object to GetPermissions, which
 * the Android API class also calls on the me/permissions response. Each converter throws
 * ArgumentNullException on a null object, Get* lookups throw on a missing key, and Opt* lookups
 * fall back to a default.
 */
using System;
using System.Collections.Generic;
using Facebook.Common.Model;
using Org.Json;

namespace Facebook.XA
{
    public static class DataExtensions
    {
        /// <summary>
        /// The "permissions" key locates the nested object inside the user; inside that object,
        /// GetPermissions reads the list under the "data" key.
        /// </summary>
        private const string JsonKeySummary = "summary";
        private const string JsonKeyFriendsTotalCount = "total_count";
        private const string JsonKeyData = "data";
        private const string JsonKeyPaging = "paging";
        private const string JsonKeyPermissions = "permissions";
        private const string JsonKeyStatus = "status";
        private const string JsonKeyPermission = "permission";

        /// <summary>
        /// Requires "name", "first_name", "id" and a "permissions" object; the JSON getters throw
        /// when any of them is missing.
        /// </summary>
        public static FacebookUser ToUser(this JSONObject map)
        {
            if (map == null)
            {
                throw new ArgumentNullException("map");
            }
            var friendsCount = 0;
            var friendsInApp = 0;
            // Stays empty unless paging has a non-blank "next" link and a cursors object with
            // "after".
            var afterCursor = string.Empty;
            var friends = map.OptJSONObject("friends");
            if (friends != null)
            {
                var summary = friends.OptJSONObject(JsonKeySummary);
                if (summary != null)
                {
                    // total_count is the full friend total from the summary, so it can exceed
                    // FriendsInAppCount; GetInt throws if a summary object lacks total_count.
                    friendsCount = summary.GetInt(JsonKeyFriendsTotalCount);
                }

                var data = friends.OptJSONArray(JsonKeyData);
                if (data != null)
                {
                    // Counts only the friends returned on this page, not the full total.
                    friendsInApp = data.Length();
                }

                var paging = friends.OptJSONObject(JsonKeyPaging);
                // Has runs before GetString so that a missing "next" skips the block instead of
                // throwing; for example, "next": "" with a cursors object still leaves afterCursor
                // empty.
                if (paging != null && paging.Has("next") && paging.Has("cursors") && !string.IsNullOrWhiteSpace(paging.GetString("next")))
                {
                    var cursors = paging.OptJSONObject("cursors");
                    if (cursors != null && cursors.Has("after"))
                    {
                        afterCursor = cursors.GetString("after");
                    }
                }
            }

            var gender = map.OptString("gender");
            var likesArray = new List<string>();
            var likesObject = map.OptJSONObject("likes");
            if (likesObject != null)
            {
                var data = likesObject.OptJSONArray("data");
                if (data != null)
                {
                    for (var i = 0; i < data.Length(); i++)
                    {
                        // Each like entry must be a JSON object with an "id", otherwise the
                        // getters throw and the whole conversion fails.
                        likesArray.Add(data.GetJSONObject(i).GetString("id"));
                    }
                }
            }

            var permissions = GetPermissions(map.GetJSONObject(JsonKeyPermissions));

            const string male = "male";
            const string female = "female";

            // Gender matching ignores case, so "Male" maps to Gender.Male; a missing gender
            // becomes an empty string through OptString and maps to Gender.Other.
            var user = new FacebookUser
            {
                Name = map.GetString("name"),
                FirstName = map.GetString("first_name"),
                LastName = map.OptString("last_name", string.Empty),
                Id = map.GetString("id"),
                Email = map.OptString("email"),
                Gender = string.Equals(gender, male, StringComparison.OrdinalIgnoreCase) ? Gender.Male : string.Equals(gender, female, StringComparison.OrdinalIgnoreCase) ? Gender.Female : Gender.Other,
                FriendsCount = friendsCount,
                FriendsInAppCount = friendsInApp,
                LikedPages = likesArray.ToArray(),
                Permissions = permissions.ToArray(),
                AfterCursor=afterCursor
            };
            return user;
        }

        /// <summary>
        /// Keeps only entries whose status is exactly "granted". An entry that is not a JSON object
        /// makes pair null and the call throws.
        /// </summary>
        public static List<string> GetPermissions(JSONObject map)
        {
            var temp = new List<string>();
            // A null map or a map without a "data" array throws here, before any entry is read.
            var permissions = map.GetJSONArray(JsonKeyData);
            for (var i = 0; i < permissions.Length(); i++)
            {
                var pair = permissions.Get(i) as JSONObject;
                if (pair.GetString(JsonKeyStatus) == "granted")
                {
                    temp.Add(pair.GetString(JsonKeyPermission));
                }
            }

            return temp;
        }

        public static FacebookFriend ToFriend(this JSONObject map)
        {
            if (map == null)
            {
                throw new ArgumentNullException("map");
            }

            // The picture URL is read from picture.data.url and is null when either nested object
            // is absent; "installed" defaults to false, so a friend without it counts as a
            // non-user.
            var result = new FacebookFriend
            {
                FullName = map.GetString("name"),
                FirstName = map.GetString("first_name"),
                LastName = map.OptString("last_name", string.Empty),
                Id = map.GetString("id"),
                IsAppUser = map.OptBoolean("installed", false),
                PictureUrl = map.OptJSONObject("picture") != null
                        ? map.OptJSONObject("picture").OptJSONObject("data") != null
                                ? map.OptJSONObject("picture").OptJSONObject("data").OptString("url")
                                : null
                        : null
            };
            return result;
        }

        public static string ToImageUri(this JSONObject map)
        {
            if (map == null)
            {
                throw new ArgumentNullException("map");
            }

            // Returns null rather than throwing when "uri" is absent, unlike the Get* lookups
            // elsewhere.
            return map.OptString("uri", null);
        }
    }
}
