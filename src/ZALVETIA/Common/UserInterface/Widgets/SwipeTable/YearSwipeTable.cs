using Monosyne;
using Monosyne.MVC;
using Monosyne.Scene.V3.Widgets;

namespace ZALVETIA.Common.UserInterface.Widgets.SwipeTable
{
    /// <summary>
    /// Vertical table of years. Its own node takes no swipes: the container that holds it passes
    /// the year swipes in through ClickUp and ClickDown.
    /// </summary>
    public class YearSwipeTable : SwipeTable
    {
        public YearSwipeTable(Game game,
            IDataViewBinding dataViewBinding,
            IScrollControlsBehavior controlsBehavior,
            Size itemSize,
            int pagesCount,
            bool isPortraitOrientation)
            : base(game, dataViewBinding, controlsBehavior, itemSize, pagesCount, isPortraitOrientation,
                SwipeTableDirection.Vertical)
        {
        }

        protected override TableNode CreateSwipeTableView()
        {
            return new TableNode(Game, DataViewBinding);
        }

        /// <summary>
        /// A swipe up shows the next year, a swipe down the previous one.
        /// </summary>
        public void ClickUp()
        {
            OnIncreaseClicked(NavigationWayType.RewindOne);
        }

        public void ClickDown()
        {
            OnDecreaseClicked(NavigationWayType.RewindOne);
        }
    }
}
