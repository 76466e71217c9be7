/*
 * Swipe table for tutorial pages that builds its view as a SwipeTableNode and turns each swipe
 * into a one-step page move. Every constructor argument except the screen manager goes to
 * SwipeTable, and the screen manager is kept to give the node its orientation.
 */
using Monosyne;
using Monosyne.MVC;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ZALVETIA.Common.UserInterface.Widgets.SwipeTable;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups {
    public class SwipeTableTutorial : SwipeTable {
        private readonly ScreenManager _screenManager;

        public SwipeTableTutorial(
            ScreenManager screenManager,
            Game game,
            IDataViewBinding dataViewBinding,
            IScrollControlsBehavior controlsBehavior,
            Size itemSize,
            int pagesCount,
            bool isPortraitOrientation,
            SwipeTableDirection direction = SwipeTableDirection.Horizontal
        )
            : base(
                game,
                dataViewBinding,
                controlsBehavior,
                itemSize,
                pagesCount,
                isPortraitOrientation,
                direction
            ) {
            _screenManager = screenManager;
        }

        protected override TableNode CreateSwipeTableView() {
            // The node reads orientation from the screen manager, not from the
            // isPortraitOrientation argument, which goes only to the base.
            var swipeTable = new SwipeTableNode(Game, DataViewBinding, _screenManager.IsPortraitOrientation);
            swipeTable.SwipeNext += () => {
                OnIncreaseClicked(NavigationWayType.RewindOne);
            };
            swipeTable.SwipePrevious += () => {
                OnDecreaseClicked(NavigationWayType.RewindOne);
            };

            return swipeTable;
        }
    }
}
