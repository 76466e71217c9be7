/*
 * An empty type with no members; its instances carry no data.
 */
namespace Slots.Common.API.Model.TelraniaSocialNetwork
{
    public class FriendSource
    {
    }
}
