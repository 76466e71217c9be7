/*
 * Bottom-panel carousel of bonus buttons. Buttons and their dots are added first. Initialize then
 * builds a horizontal SwipeTable with one page per button, sized to the holder node, and pages are
 * fetched from the shared factory by column. A behavior given through UpdateButtonsBehavior picks
 * the start page and raises a timer event. This control turns that event into ScrollToNext or
 * ScrollToPrevious, with the direction flipped when next or previous is reported unavailable. Page
 * changes refresh the dots, notify listeners and reset the behavior's switcher.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Components;
using Monosyne.Fsm;
using Monosyne.Fsm.Builder;
using Monosyne.MVC;
using Index = Monosyne.MVC.Index;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Tools.Logging;
using Monosyne.Utils;
using ZALVETIA.Common.UserInterface.Widgets.SwipeTable;
using Slots.Common.Assets;
using Slots.Common.Models;
using Slots.Common.Rewards;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.Sessions;
using Slots.Common.UserInterface.UserCenter.BottomPanel.Buttons.Types;
using Slots.Common.Utils;
using Slots.Core.Context;
using XLog;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.BonusButtons
{
    [SceneResource("UserCenter/BottomPanel/bonusButtons.object")]
    public class UserCenterBonusButtonsUiControl : LayoutElementUiControl,
        IRewindOneNavigationControl, ISmoothScrollOneNavigationControl
    {
        #region MVC

        /// <summary>
        /// Holds the shared Buttons list that ButtonsCount, page creation, AddButton and Dispose
        /// all read or change.
        /// </summary>
        private readonly UserCenterBonusButtonsFactory _buttonsFactory;
        private IUserCenterBonusButtonsBehavior _bonusButtonsBehavior;
        private SwipeTable _swipeTable;
        /// <summary>
        /// Direction of the next automatic move. It is changed only when SetNextState or
        /// SetPreviousState receives false.
        /// </summary>
        private PageChangedDirection _autoPageChangedDirection;

        private const int MinSwipeItemsCount = 2;

        #endregion

        #region Scene objects

        protected ControlNode _bonusButtonsHolder;
        protected LinearLayoutGroupNode _dotsPlaceholder;
        protected ButtonNode _btnPrev;
        protected ButtonNode _btnNext;
        protected ControlNode _tabTitle0;
        protected ControlNode _tooltipPH;
        protected ControlNode _bonusButtonAnimationHolder;

        protected LinearLayoutGroupNode _activeCarousel;

        #endregion

        #region Events

        public event Action NextClicked;
        public event Action PreviousClicked;
        public event Action ScrollToNext;
        public event Action ScrollToPrevious;
        public event Action VisibleButtonChanged;

        #endregion

        public int ButtonsCount => _buttonsFactory.Buttons.Count;
        public ContainerNode TooltipHolder => _tooltipPH;
        public ContainerNode AnimationHolder => _bonusButtonAnimationHolder;

        /// <summary>
        /// One dot per added button; each dot's Index is its position here and is compared with the
        /// table's current index.
        /// </summary>
        private readonly IList<UserCenterBonusButtonDotItemBase> _dots = new List<UserCenterBonusButtonDotItemBase>();

        /// <summary>
        /// True for zero or one button, which hides the dots and both arrows.
        /// </summary>
        private bool _isNavElementsHidden => ButtonsCount < MinSwipeItemsCount;

        public UserCenterBonusButtonsUiControl(BoundsLayoutElementNode root, UserCenterBonusButtonsFactory buttonsFactory) : base(root)
        {
            _buttonsFactory = buttonsFactory;

            DrawOrder = Int32.MaxValue;
        }

        /// <summary>
        /// The page count and the navigation behavior both take ButtonsCount at this moment, so
        /// buttons are meant to be added first. CreateTable must come before UpdateDots, which
        /// reads _swipeTable.CurrentIndex.
        /// </summary>
        public void Initialize()
        {
            InitializeNavButtons();

            var buttonBehavior = new RewindOneNavigationBehavior(this, ButtonsCount);
            var smoothScrollBehavior = new SmoothScrollOneBehavior(this);

            var aggregateBehaviors = new ScrollControlsBehaviorAggregator(buttonBehavior, smoothScrollBehavior);

            CreateTable<object, UserCenterBonusButtonItemLayout>(aggregateBehaviors,
                _bonusButtonsHolder.BoundingRect.Size(), _bonusButtonsHolder, ButtonsCount);

            UpdateDots();
        }

        /// <summary>
        /// Disposes any previous behavior before taking the new one. If the table exists, it jumps
        /// to the default index and refreshes the dots. Before Initialize the default index is
        /// computed but not applied. The switcher is started with FramePulse on every call.
        /// </summary>
        public void UpdateButtonsBehavior(IUserCenterBonusButtonsBehavior bonusButtonsBehavior)
        {
            _bonusButtonsBehavior?.Dispose();
            _bonusButtonsBehavior = bonusButtonsBehavior;
            var defaultButtonIndex = _bonusButtonsBehavior.GetDefaultButtonIndex(_buttonsFactory.Buttons);

            if (_swipeTable != null)
            {
                _swipeTable.CurrentIndex = defaultButtonIndex;
                UpdateDots();
            }

            InitButtonsSwitcher();
        }

        private void InitializeNavButtons()
        {
            _btnNext.Clicked += OnNextClicked;
            _btnPrev.Clicked += OnPrevClicked;
        }

        private void OnNextClicked()
        {
            NextClicked?.Invoke();
        }

        private void OnPrevClicked()
        {
            PreviousClicked?.Invoke();
        }

        private void CreateTable<TDataType, TViewType>(IScrollControlsBehavior controlsBehavior, Size itemSize,
            ContainerNode container, Int32 pagesCount) where TViewType : IDataView<TDataType> where TDataType : class
        {
            var dataViewByIndexBinding = new DataViewByIndexBinding();
            dataViewByIndexBinding.Bind<TDataType, TViewType>();
            dataViewByIndexBinding.RegisterViewFactory<TViewType>(CreateUiControl);

            _swipeTable = new SwipeTable(_sceneObject.Game, dataViewByIndexBinding, controlsBehavior, itemSize,
                pagesCount, false, SwipeTableDirection.Horizontal);
            _swipeTable.Initialize();

            _swipeTable.PageChanged += SwipeTableOnPageChanged;
            container.AddChild(_swipeTable.SceneView);
        }

        /// <summary>
        /// In the horizontal table the index column is passed to the factory as the page number.
        /// </summary>
        private UserCenterBonusButtonItemLayout CreateUiControl(Index index)
        {
            return _buttonsFactory.GetPage<UserCenterBonusButtonItemLayout>(index.Column);
        }

        /// <summary>
        /// The null check covers page changes that happen before any behavior has been set.
        /// </summary>
        private void SwipeTableOnPageChanged(PageChangedDirection direction)
        {
            VisibleButtonChanged?.Invoke();
            UpdateDots();
            _bonusButtonsBehavior?.ResetButtonSwitcher();
        }

        /// <summary>
        /// Hides every shown dot, then shows the one matching the current page. If none matches, as
        /// with no dots added, no dot stays shown.
        /// </summary>
        private void UpdateDots()
        {
            _dots.Where(d => d.Shown).ForEach(d => d.Shown = false);
            var item = _dots.FirstOrDefault(d => d.Index == _swipeTable.CurrentIndex);

            if (item != null)
            {
                item.Shown = true;
            }
        }

        private void InitButtonsSwitcher()
        {
            _bonusButtonsBehavior.Elapsed += TimerOnElapsed;
            _bonusButtonsBehavior.InitButtonSwitcher(FramePulse);
        }

        /// <summary>
        /// Any direction other than Increase or Decrease raises nothing.
        /// </summary>
        private void TimerOnElapsed()
        {
            switch (_autoPageChangedDirection)
            {
                case PageChangedDirection.Increase:
                    ScrollToNext?.Invoke();
                    break;
                case PageChangedDirection.Decrease:
                    ScrollToPrevious?.Invoke();
                    break;
            }
        }

        /// <summary>
        /// The dot gets the count before adding, so the first dot is 0 and the second 1. This
        /// matches button positions while buttons and dots are added together only here.
        /// </summary>
        public void AddButton(UserCenterBonusButtonItemLayout button, UserCenterBonusButtonDotItemBase dotItem)
        {
            _buttonsFactory.Buttons.Add(button);

            dotItem.Index = _dots.Count;

            _dots.Add(dotItem);
            _dotsPlaceholder.AddLayoutElementAsChild(dotItem);
            SetNavigationElementsState();
        }

        private void SetNavigationElementsState()
        {
            // One chained assignment hides or shows the dots and both arrows together. With zero
            // or one button the title gets LegacyBonus; with two or more it is hidden.
            _dotsPlaceholder.Hidden = _btnPrev.Hidden = _btnNext.Hidden = _isNavElementsHidden;

            if (_isNavElementsHidden)
            {
                TabTitle0_LegacyBonus();
            }
            else
            { 
                TabTitle0_Hide();
            }
        }

        /// <summary>
        /// Only false has an effect. With three pages, reaching the last page sets Decrease. Later,
        /// SetPreviousState(false) on the first page sets Increase, so automatic scrolling bounces
        /// between the ends.
        /// </summary>
        public void SetNextState(Boolean isEnabled)
        {
            if (!isEnabled)
            {
                _autoPageChangedDirection = PageChangedDirection.Decrease;
            }
        }

        public void SetPreviousState(Boolean isEnabled)
        {
            if (!isEnabled)
            {
                _autoPageChangedDirection = PageChangedDirection.Increase;
            }
        }

        /// <summary>
        /// Clearing the factory's list leaves ButtonsCount at 0. The dot nodes are disposed through
        /// the placeholder, while _dots only drops its references.
        /// </summary>
        protected override void Dispose(Boolean disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                _bonusButtonsBehavior?.Dispose();
                _swipeTable?.Dispose();

                _buttonsFactory.Buttons.ForEach(b => b.Dispose());
                _buttonsFactory.Buttons.Clear();

                _dots.Clear();
                _dotsPlaceholder.RemoveAllChildren(ComponentRemoveMode.Dispose);
            }
        }

        #region SCSM methods

        public void BtnPrev_Up()
        {
            _btnPrev.StateMachine.SendEvent(States.Up);
        }

        public void BtnNext_Up()
        {
            _btnNext.StateMachine.SendEvent(States.Up);
        }

        public void TabTitle0_Hide()
        {
            _tabTitle0.StateMachine.SendEvent(States.Hide);
        }

        public void TabTitle0_LegacyBonus()
        {
            _tabTitle0.StateMachine.SendEvent(States.LegacyBonus);
        }

        public static class States
        {
            public const string Up = "up";
            public const string Hide = "hide";
            public const string LegacyBonus = "LegacyBonus";
        }

        #endregion

        /// <summary>
        /// Every node is looked up under the scene object except ActiveCarousel, which is searched
        /// inside the buttons holder, so the holder must be found first.
        /// </summary>
        protected override void InitializeComponents()
        {
            _bonusButtonsHolder = _sceneObject.FindById<ControlNode>("bonusButtonsHolder");
            _dotsPlaceholder = _sceneObject.FindById<LinearLayoutGroupNode>("dotsPlaceholder");
            _btnPrev = _sceneObject.FindById<ButtonNode>("btnPrev");
            _btnNext = _sceneObject.FindById<ButtonNode>("btnNext");
            _tabTitle0 = _sceneObject.FindById<ControlNode>("tabTitle0");
            _tooltipPH = _sceneObject.FindById<ControlNode>("tooltipPH");
            _bonusButtonAnimationHolder = _sceneObject.FindById<ControlNode>("bonusButtonAnimationHolder");
            _activeCarousel = _bonusButtonsHolder.FindById<LinearLayoutGroupNode>("ActiveCarousel");

            base.InitializeComponents();
        }
    }
}
