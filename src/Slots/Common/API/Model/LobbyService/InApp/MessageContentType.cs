/*
 * Has no members; UserMessage.ContentType is of this type.
 */
namespace Slots.Common.API.Model.LobbyService.InApp
{
    public class MessageContentType
    {
    }
}
