/*
 * Turns nested response shapes into the app's model types. The DTO classes use snake_case field
 * names, and DataWrapperDto<T> groups a data payload with optional summary and paging blocks.
 * ToUser and ToFriend read those shapes to build FacebookUser and FacebookFriend. Wherever a
 * nested part is null they fall back to zero, an empty array, an empty string or null.
 */
using System;
using System.Linq;
using Facebook.Common.Model;

namespace Facebook.Common.DTO
{
    public static class DataExtensions
    {
        public static FacebookUser ToUser(this UserDto dto)
        {
            if (dto == null)
                throw new ArgumentNullException("dto");

            // NextUrl is set only when friends.paging has both a non-blank next link and a
            // non-blank after cursor. A next link without an after cursor is ignored, and NextUrl
            // stays empty.
            var nextUrl = string.Empty;
            if (dto.friends != null)
            {
                if (dto.friends.paging != null && dto.friends.paging.cursors != null)
                {
                    if (!string.IsNullOrWhiteSpace(dto.friends.paging.next))
                    {
                        if (!string.IsNullOrWhiteSpace(dto.friends.paging.cursors.after))
                        {
                            nextUrl = dto.friends.paging.next;
                        }
                    }
                }
            }

            // Gender is matched case-insensitively, so "Male" gives Male while null or any other
            // text gives Other. FriendsCount comes from summary.total_count, but FriendsInAppCount
            // is only the length of the returned data page, so they can differ (300 against 25).
            // Permissions keeps only entries whose status equals "granted".
            return new FacebookUser
            {
                Name = dto.name,
                FirstName = dto.first_name,
                LastName = dto.last_name,
                Id = dto.id,
                Email = dto.email,
                Gender = string.Equals(dto.gender, "male", StringComparison.OrdinalIgnoreCase)
                    ? Gender.Male
                    : string.Equals(dto.gender, "female", StringComparison.OrdinalIgnoreCase)
                        ? Gender.Female
                        : Gender.Other,
                FriendsCount = dto.friends != null && dto.friends.summary != null ? dto.friends.summary.total_count : 0,
                FriendsInAppCount = dto.friends != null && dto.friends.data != null ? dto.friends.data.Length : 0,
                Permissions = dto.permissions != null && dto.permissions.data != null ? dto.permissions.data.Where(p => p.status == PermissionDto.Granted).Select(p => p.permission).ToArray() : new string[0],
                LikedPages = dto.likes != null && dto.likes.data != null ? dto.likes.data.Select(l => l.id).ToArray() : new string[0],
                NextUrl = nextUrl,
            };
        }

        /// <summary>
        /// Fields are copied as they are, and PictureUrl is null when picture or picture.data is
        /// missing.
        /// </summary>
        public static FacebookFriend ToFriend(this FriendDto dto)
        {
            if (dto == null)
                throw new ArgumentNullException("dto");

            var friend = new FacebookFriend
            {
                Id = dto.id,
                FullName = dto.name,
                FirstName = dto.first_name,
                LastName = dto.last_name,
                IsAppUser = dto.installed,
                PictureUrl = (dto.picture != null && dto.picture.data != null) ? dto.picture.data.url : null
            };

            // Special case where Facebook sends us just a name and no first_/lastname.
            if (dto.first_name == null && dto.last_name == null)
            {
                // The split runs only when both first_name and last_name are null and happens at
                // the first space. "Ana Maria Lopez" gives FirstName "Ana" and LastName "Maria
                // Lopez", a name without a space leaves LastName null, and a null name gives
                // FirstName "".
                var name = dto.name ?? string.Empty;
                var index = name.IndexOf(' ');
                if (index != -1)
                {
                    friend.FirstName = name.Substring(0, index);
                    friend.LastName = name.Substring(index + 1);
                }
                else
                    friend.FirstName = name;
            }
            
            return friend;
        }
    }

    /// <summary>
    /// Shared envelope: data holds the payload, and summary and paging may be null. ToUser checks
    /// each one before reading it.
    /// </summary>
    public class DataWrapperDto<T>
    {
        public T data;
        public SummaryDto summary;
        public PagingDto paging;
    }

    public class SummaryDto
    {
        public int total_count;
    }

    public class PagingDto
    {
        public CursorsDto cursors;
        public string next;
    }

    public class CursorsDto
    {
        public string after;
        public string before;
    }

    public class ErrorDto
    {
        public string message;
        public string type;
        public int code;
        public int error_subcode;
    }

    public class ErrorWrapperDto
    {
        public ErrorDto error;
    }

    public class FriendDto
    {
        public string first_name;
        public string last_name;
        public string name;
        public string id;
        /// <summary>
        /// Copied into FacebookFriend.IsAppUser.
        /// </summary>
        public bool installed;
        /// <summary>
        /// Uses the same envelope, so the picture URL is read from picture.data.url.
        /// </summary>
        public DataWrapperDto<PictureDataDto> picture;
    }

    public class PictureDataDto
    {
        public string url;
    }

    public class PageDto
    {
        public string id { get; set; }
    }

    public class PermissionDto
    {
        /// <summary>
        /// ToUser compares status to this with ==, so only the exact lowercase text counts.
        /// </summary>
        public const string Granted = "granted";

        public string permission { get; set; }
        public string status { get; set; }
    }

    public class PublishedImageDto
    {
        public string uri;
    }

    public class PublishResultDto
    {
        public string id { get; set; }
    }

    public class TokenInfoDto
    {
        public int expires_in;
    }
    public class UserDto
    {
        public string name;
        public string last_name;
        public string first_name;
        public string id;
        public string email;
        public string gender;
        /// <summary>
        /// Friend entries stay untyped because ToUser only counts them and never reads their
        /// fields.
        /// </summary>
        public DataWrapperDto<object[]> friends;
        public DataWrapperDto<LikeDto[]> likes;
        public DataWrapperDto<PermissionDto[]> permissions;
    }
    public class LikeDto
    {
        public string id;
    }
}
