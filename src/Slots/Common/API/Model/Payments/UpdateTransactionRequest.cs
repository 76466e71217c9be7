/*
 * An empty type with no members, so an instance carries nothing.
 */
namespace Slots.Common.API.Model.Payments
{
    public class UpdateTransactionRequest
    {
    }
}
