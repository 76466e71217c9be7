using Monosyne;
using Monosyne.MVC;
using Monosyne.Scene.V3;
using System.Threading.Tasks;

namespace ZALVETIA.Common.UserInterface.UserCenter
{
    /// <summary>
    /// Provides needed view scrolling to display UserCenter pages in "Scroll mode"
    /// </summary>
    public interface IUserCenterScrollArea
    {
        /// <summary>
        /// Gets container containing pages
        /// </summary>
        ContainerNode ContainerNode { get; }
        
        /// <summary>
        /// Returns id of left window
        /// </summary>
        int LeftId { get; }

        /// <summary>
        /// Returns id of center window
        /// </summary>
        int CentralId { get; }

        /// <summary>
        /// Returns id of right window
        /// </summary>
        int RightId { get; }

        /// <summary>
        /// Returns full size of item
        /// </summary>
        float ItemSize { get; }

        /// <summary>
        /// Sets page to corresponding view
        /// </summary>
        /// <param name="sceneObject">scene obj to put to the corresponding view</param>
        /// <param name="pageId">id of page (left, central, right)</param>
        void SetPage(ContainerNode sceneObject, int pageId);

        /// <summary>
        /// Clears placeholders to be filled
        /// </summary>
        void ClearPages();

        /// <summary>
        /// Cleans until layout item arranging
        /// </summary>
        void Clear();

        /// <summary>
        /// Returns offset for swiping (without any animations)
        /// </summary>
        float GetPageOffset(FlipDirection direction);

        /// <summary>
        /// Scrolls respecting top panel size if required only within the scrollable area.
        /// </summary>
        void ScrollTo(Vector2D offset);

        /// <summary>
        /// Scrolls respecting top panel size if required only within the scrollable area. Waits till scroll
        /// process is done and then exits.
        /// </summary>
        Task ScrollToAsync(Vector2D offset);
    }
}
