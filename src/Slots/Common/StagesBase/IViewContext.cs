using System.Threading;
using System.Threading.Tasks;
using Slots.Common.Scene.Components;

namespace Slots.Common.StagesBase
{
    /// <summary>
    /// A place popups are shown in. Each call completes with the popup's result when it closes.
    /// </summary>
    public interface IViewContext
    {
        /// <summary>
        /// Shows the popup over the others; input below it is blocked until it closes. The builder, when
        /// given, makes its showing animations in place of the default ones.
        /// </summary>
        Task<T> ShowModalPopupV3Async<T>(IContentViewWithResult<T> popup, CancellationToken cancellationToken, INodeShowingProcessorsBuilder builder = null);

        Task<T> ShowPopupV3Async<T>(IContentViewWithResult<T> popup, CancellationToken cancellationToken);
    }
}
