namespace Slots.Common.API.Model.Machine
{
    public class TotalBetMultiplierItem
    {
    }
}
