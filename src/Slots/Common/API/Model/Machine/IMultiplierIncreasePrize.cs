namespace Slots.Common.API.Model.Machine
{
    public interface IMultiplierIncreasePrize
    {
        double amount { get; }
    }
}
