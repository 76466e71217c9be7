/*
 * Has no members, so an instance carries no data.
 */
namespace Slots.Common.Models
{
    public class RollingOfferV2DataDto
    {
    }
}
