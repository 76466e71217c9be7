/*
 * Receives an AnticipationResult through Update and answers per reel index: whether that reel has
 * anticipation, its result, and an anticipator fetched as a task.
 */
using System.Threading;
using System.Threading.Tasks;

namespace TelmeRia.Shared.Slot.Anticipation
{
    public interface IAnticipationProvider
    {
        void Update(AnticipationResult data);

        Task<IReelAnticipator> GetAnticipationAsync(int reelIndex, CancellationToken token);
        
        bool HasAnticipation(int reelIndex);
        
        IReelAnticipationResult GetAnticipationResult(int reelIndex);
    }
}
