/*
 * Builds an IReelAnticipator as a task from one reel's anticipation result, taking a cancellation
 * token.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Shared.Slot.Anticipation.ReelAnticipator
{
    public interface IReelAnticipatorFactory
    {
        Task<IReelAnticipator> CreateAsync(IReelAnticipationResult result, CancellationToken token);
    }
}
