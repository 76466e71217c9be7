namespace Slots.Common.API.Model.Payments
{
    public class ProductType
    {
    }
}
