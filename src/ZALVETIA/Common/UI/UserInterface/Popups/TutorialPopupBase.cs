/*
 * Tutorial popup that shows its pages in a horizontal swipe table. A subclass calls CreateTable
 * with its container, and the table's data-view binding then builds each page through
 * CreateUiControl, which asks the page factory for the page and lets the subclass adjust it in
 * OnCreateUiControl. Button enable/disable and page-change handling are virtual hooks with empty
 * bodies here. ClickNextButton and ClickPreviousButton raise the NextClicked and PreviousClicked
 * events. The swipe table is created by CreateTable and disposed with the popup.
 */
using System;
using Monosyne;
using Monosyne.MVC;
using Index = Monosyne.MVC.Index;
using Monosyne.Scene.V3;
using ZALVETIA.Common.UserInterface.Popups;
using ZALVETIA.Common.UserInterface.Widgets.SwipeTable;
using Slots.Common.Models;
using Slots.Common.Scene;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Popups {
    public abstract class TutorialPopupBase<TPage, TPageFactory, TResult> : PopupV3Base<TResult>,
        IRewindOneNavigationControl where TPage : ScrollItemUiControl
        where TPageFactory : ITutorialPageFactory {
        public event Action NextClicked;
        public event Action PreviousClicked;

        protected readonly TPageFactory PageFactory;
        protected readonly ScreenManager ScreenManager;

        /// <summary>
        /// Null until CreateTable runs, so SetSwipeDuration and GoToIndex throw
        /// NullReferenceException if called earlier; Dispose checks for null instead.
        /// </summary>
        private SwipeTable _swipeTable;

        protected TutorialPopupBase(
            ContainerNode node,
            ScreenManager screenManager,
            TPageFactory pageFactory
        )
            : base(node) {
            ScreenManager = screenManager;
            PageFactory = pageFactory;
        }

        /// <summary>
        /// Routes to the virtual enable or disable hook. Both hooks are empty here, so the flag has
        /// an effect only if a subclass overrides them; SetPreviousState works the same way.
        /// </summary>
        public void SetNextState(bool isEnabled) {
            if (isEnabled) {
                EnableNextButton();
            }
            else {
                DisableNextButton();
            }
        }

        public void SetPreviousState(bool isEnabled) {
            if (isEnabled) {
                EnablePreviousButton();
            }
            else {
                DisablePreviousButton();
            }
        }

        protected ScrollItemUiControl CreateUiControl(Index index) {
            TPageFactory pageFactory = PageFactory;
            // Only index.Column selects the page, since each column of the horizontal table is one
            // page; column 3 becomes GetPage(3).
            var page = pageFactory.GetPage<TPage>(index.Column);
            OnCreateUiControl(page);

            return page;
        }

        protected virtual void OnCreateUiControl(ScrollItemUiControl uiControl) {
        }

        protected void CreateTable<TDataType, TViewType>(
            IScrollControlsBehavior controlsBehavior,
            Size itemSize,
            ContainerNode container,
            int pagesCount
        )
            where TDataType : class where TViewType : IDataView<TDataType> {
            // Binds TDataType to TViewType and registers CreateUiControl as the view factory for
            // TViewType, so every page view the table needs is built through the page factory.
            var dataViewBinding = new DataViewByIndexBinding();
            dataViewBinding.Bind<TDataType, TViewType>();
            dataViewBinding.RegisterViewFactory<TViewType>(CreateUiControl);

            // The base SwipeTable gets false as its portrait flag, while the node built by
            // SwipeTableTutorial takes its orientation from the screen manager.
            _swipeTable = new SwipeTableTutorial(
                ScreenManager,
                _sceneObject.Game,
                dataViewBinding,
                controlsBehavior,
                itemSize,
                pagesCount,
                false,
                SwipeTableDirection.Horizontal
            );
            // Initialization comes before the PageChanged subscription and before the table's
            // SceneView is added to the container.
            _swipeTable.Initialize();
            _swipeTable.PageChanged += SwipeTableOnPageChanged;

            container.AddChild(_swipeTable.SceneView);
        }

        protected virtual void SwipeTableOnPageChanged(PageChangedDirection direction) {
        }

        protected void SetSwipeDuration(int durationInMilliseconds) {
            _swipeTable.SetSwipeDuration(durationInMilliseconds);
        }

        public void GoToIndex(int currentIndex) {
            _swipeTable.CurrentIndex = currentIndex;
        }

        protected virtual void EnableNextButton() {
        }

        protected virtual void DisableNextButton() {
        }

        protected virtual void EnablePreviousButton() {
        }

        protected virtual void DisablePreviousButton() {
        }

        protected void ClickNextButton() {
            // The null-conditional invoke turns a click with no subscribers into a no-op.
            NextClicked?.Invoke();
        }

        protected void ClickPreviousButton() {
            PreviousClicked?.Invoke();
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                // Only the disposing path releases the swipe table, which is still null if
                // CreateTable never ran.
                _swipeTable?.Dispose();
            }

            base.Dispose(disposing);
        }
    }
}
