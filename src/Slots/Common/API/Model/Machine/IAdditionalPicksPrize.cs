namespace Slots.Common.API.Model.Machine
{
    public interface IAdditionalPicksPrize
    {
        double picksNumber { get; }
    }
}
