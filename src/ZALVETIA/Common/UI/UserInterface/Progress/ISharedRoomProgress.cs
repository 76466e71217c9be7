/*
 * Shared room item that also accepts progress info updates.
 */
using ZALVETIA.Common.UI.Model.Progress;
using ZALVETIA.Common.UI.UserInterface.Jackpot;

namespace ZALVETIA.Common.UI.UserInterface.Progress
{
    public interface ISharedRoomProgress : ISharedRoomItem
    {
        void UpdateProgress(ProgressInfo progress);
    }
}
