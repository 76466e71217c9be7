namespace Slots.Common.StagesBase
{
    /// <summary>
    /// A stage holder whose current stage is known to be of a given kind (e.g. a slot stage).
    /// </summary>
    public interface IStageHolder<out TStage> : IStageHolder where TStage : IStage
    {
        new TStage CurrentStage { get; }
    }
}
