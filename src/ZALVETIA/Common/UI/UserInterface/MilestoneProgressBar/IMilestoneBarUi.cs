/*
 * Milestone bar contract with an instant setter and an awaitable setter that takes a
 * CancellationToken, both for the same float progress, plus a checkpoint holder.
 */
using Monosyne.Scene.V3.Layout;
using System.Threading.Tasks;
using System.Threading;

namespace ZALVETIA.Common.UI.UserInterface.MilestoneProgressBar
{
    public interface IMilestoneBarUi
    {
        LinearLayoutGroupNode CheckPointHolder { get; }
        void SetProgressWithoutAnimation(float value);
        Task SetProgressAnimated(float value, CancellationToken token);
    }
}
