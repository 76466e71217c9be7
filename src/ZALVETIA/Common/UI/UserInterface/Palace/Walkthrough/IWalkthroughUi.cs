/*
 * Shows or hides a walkthrough page by number; both calls are awaitable and take a
 * CancellationToken.
 */
using System.Threading;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.Palace.Walkthrough
{
    public interface IWalkthroughUi
    {
        Task ShowPageAsync(int pageNumber, CancellationToken token);
        Task HidePageAsync(int pageNumber, CancellationToken token);
    }
}
