/*
 * Declares no members, so an instance holds no data.
 */
namespace Slots.Common.API.Model.Coupons
{
    public class CouponType
    {
    }
}
