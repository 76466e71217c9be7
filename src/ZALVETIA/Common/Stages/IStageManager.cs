using Slots.Common.StagesBase;

namespace ZALVETIA.Common.Stages
{
    /// <summary>
    /// Moves the game between its stages (lobby, machine); its users here only need the stage
    /// the game is in now.
    /// </summary>
    public interface IStageManager : IStageHolder
    {
    }
}
