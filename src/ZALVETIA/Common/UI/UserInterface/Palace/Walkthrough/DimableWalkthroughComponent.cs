using System.Threading;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UI.UserInterface.Palace.Walkthrough
{
    /// <summary>
    /// UI part that a palace walkthrough can dim, undim and highlight.
    /// </summary>
    public interface IDimableWalkthroughComponent
    {
        Task DimUiComponent(CancellationToken token);
        Task UndimUiComponent(CancellationToken token);
        void HighlightComponent();
        void UnhighlightComponent();
    }

    // Extension for the leaves panel in the Lobby
    // Also, must be implemented in the UI Control of the leaves panel
    public interface ILeavesDimableWalkthroughComponent : IDimableWalkthroughComponent
    {
        /// <summary>
        /// Dims and undims at once, unlike the awaited DimUiComponent and UndimUiComponent.
        /// </summary>
        void FastDim();
        void FastUndim();
    }
}
