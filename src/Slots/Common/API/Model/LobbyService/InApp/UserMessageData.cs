/*
 * The message payload, holding only a title string.
 */
namespace Slots.Common.API.Model.LobbyService.InApp
{
    public class UserMessageData
    {
        public string Title { get; set; }
    }
}
