/*
 * Paged scrolling contract that shows or hides the next and previous buttons, sets the page and
 * hides the navigation container.
 */
namespace ZALVETIA.Common.UserInterface
{
    public interface IScrollableObject
    {
        void SetNextBtnVisible(bool isVisible);
        void SetPrevBtnVisible(bool isVisible);
        void SetPage(int pageNumber);
        void NavigationsContainer_Hide();
    }
}
