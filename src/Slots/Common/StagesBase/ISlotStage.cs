namespace Slots.Common.StagesBase
{
    /// <summary>
    /// The stage of a running slot machine.
    /// </summary>
    public interface ISlotStage : IStage
    {
    }
}
