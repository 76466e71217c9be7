using System.Threading.Tasks;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.Stages
{
    /// <summary>
    /// Moves the game between its stages (login, lobby, machine) and knows the stage it is in now.
    /// </summary>
    public interface IStageManager : IStageHolder
    {
        /// <summary>
        /// Leaves the current stage and enters the given one; completes when the new stage's entry is done.
        /// </summary>
        Task GoToAsync(StageBase stage);
    }
}
