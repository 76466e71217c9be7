/*
 * Declares an awaitable intro animation that takes two flags named after intro animations and a
 * token for cancelling it.
 */
using System.Threading;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.Crafting.Interfaces
{
    public interface IIterativeIntroElement
    {
        Task PlayIterativeAnimationAsync(bool playFreddyRecommendIntroAnimation, bool playPantrySelectIntroAnimation, CancellationToken disposeToken);
    }
}
