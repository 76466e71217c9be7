namespace Slots.Common.Lobby.Model.Payments
{
    public class CurrencyInfoBase
    {
    }
}
