/*
 * One in-app message: its id, title, URL, priority, view count, content type, and data that holds
 * a second title.
 */
namespace Slots.Common.API.Model.LobbyService.InApp
{
    public class UserMessage
    {
        public MessageContentType ContentType { get; set; }
        public UserMessageData Data { get; set; }
        public long Id { get; set; }
        public int Priority { get; set; }
        public string Title { get; set; }
        public string Url { get; set; }
        public int ViewCount { get; set; }
    }
}
