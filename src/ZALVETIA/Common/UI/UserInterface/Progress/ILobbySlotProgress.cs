/*
 * Lobby slot element that is updated with a ProgressInfo value.
 */
using ZALVETIA.Common.UI.Model.Progress;

namespace ZALVETIA.Common.UI.UserInterface.Progress
{
    public interface ILobbySlotProgress
    {
        void SetProgress(ProgressInfo progress);
    }
}
