namespace Slots.Common.StagesBase
{
    /// <summary>
    /// Knows the stage the game is in now.
    /// </summary>
    public interface IStageHolder
    {
        IStage CurrentStage { get; }
    }
}
