/*
 * An empty type with no members; its instances hold no data.
 */
namespace Slots.Common.API.Model.Promocodes
{
    public class Promocode
    {
    }
}
