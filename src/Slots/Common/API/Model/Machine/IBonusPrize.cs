namespace Slots.Common.API.Model.Machine
{
    public interface IBonusPrize
    {
        double picks { get; }
    }
}
