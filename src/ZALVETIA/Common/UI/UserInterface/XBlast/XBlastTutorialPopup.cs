/*
 * Drives a paged tutorial popup whose pages are states of the "pages" node's state machine.
 * InitializeComponents finds the nodes. OnInitialize counts the page states and joins a page-state
 * behavior and a rewind-one behavior into one aggregator, whose index changes go out through
 * PageIndexChanged. SetPages then hands the images to the factory and builds the swipe table from
 * the aggregator. It must therefore follow OnInitialize. The base layout switches the arrow
 * buttons through the Enable and Disable overrides, which map them to the "up" and "dis" states.
 */
using System;
using System.Collections.Generic;
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UI.Utilities;
using ZALVETIA.Common.UserInterface.Widgets.SwipeTable;
using Monosyne;
using Monosyne.Fsm;
using Monosyne.Messaging;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Models;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.Scene.Text;
using Slots.Common.Screen;
using Slots.Common.Utility.Commands;
using Slots.Common.Utility.Events;

namespace ZALVETIA.Common.UI.UserInterface.XBlast
{
    [SceneResource("XBlast/Tutorial/scene.object")]
    public class XBlastTutorialPopup : TutorialPopupLayout<XBlastTutorialPage, XBlastTutorialPageFactory, Unit>
    {
        public static class States
        {
            public const string Page0 = "page0";
            public const string Page1 = "page1";
            public const string Page2 = "page2";
            public const string Up = "up";
            public const string Dis = "dis";
        }

        /// <summary>
        /// Raised with the new page index each time the aggregator reports a page change.
        /// </summary>
        public event Action<int> PageIndexChanged;
		
        /// <summary>
        /// Passed to SetSwipeDuration on every SetPages call.
        /// </summary>
        private const int SwipeDuration = 0;
        private ScrollControlsBehaviorAggregator _behaviorAggregator;

        protected ProjectionBoundsNode _tutorialRoot;
        protected ControlNode _pages;
        protected ButtonNode _nextBtn;
        protected ButtonNode _prevBtn;
        protected ButtonNode _closeBtn;
        protected ControlNode _pagePlaceholder;
        protected WidgetNode _touchPage;

        public XBlastTutorialPopup(ContainerNode node, ScreenManager screenManager, XBlastTutorialPageFactory pageFactory) : base(node, screenManager, pageFactory)
        {
        }

        protected override void EnableNextButton()
        {
            NextBtn_Up();
        }

        protected override void DisableNextButton()
        {
            NextBtn_Dis();
        }

        protected override void EnablePreviousButton()
        {
            PrevBtn_Up();
        }

        protected override void DisablePreviousButton()
        {
            PrevBtn_Dis();
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // The page count comes from the number of states in the scene, not from the number of
            // images supplied.
            var totalPages = _pages.StateMachine.Children.Count;

            _prevBtn.Clicked += ClickPreviousButton;
            _nextBtn.Clicked += ClickNextButton;

            // Formatting "page{0}" with index 1 gives "page1", matching the States names.
            var pageNavigationBehavior = new PageNavigationBehavior(_pages.StateMachine, "page{0}");
            var rewindOneNavigationBehavior = new RewindOneNavigationBehavior(this, totalPages);

            // Both behaviors receive the aggregator's navigation; it owns them from here and is
            // disposed with the popup.
            _behaviorAggregator = new ScrollControlsBehaviorAggregator(rewindOneNavigationBehavior, pageNavigationBehavior);

            _behaviorAggregator.CurrentPageIndexChanged += PageChanged;
        }

        public void SetPages(List<WebImageNode> assets)
        {
            PageFactory.SetPages(assets);
            // Sizes each table page to the placeholder's current bounds, so layout must be
            // complete first. The table gets one page per state, even when fewer images exist;
            // those pages stay blank.
            CreateTable<object, XBlastTutorialPage>(_behaviorAggregator, new Size(_pagePlaceholder.BoundingRect.Size().Width, _pagePlaceholder.BoundingRect.Size().Height), _pagePlaceholder, _pages.StateMachine.Children.Count);
            SetSwipeDuration(SwipeDuration);
        }

        private void PageChanged(int index)
        {
            PageIndexChanged?.Invoke(index);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Unsubscribes before disposing, so the aggregator no longer holds this popup's
                // handler.
                _behaviorAggregator.CurrentPageIndexChanged -= PageChanged;
                _behaviorAggregator.Dispose();
            }

            base.Dispose(disposing);
        }

        // Pages is a State Machine
        public void Pages_Page0()
        {
            // Jumps the pages state machine straight to the first page, bypassing the aggregator.
            _pages.StateMachine.SendEvent("page0");
        }

        public void Pages_Page1()
        {
            _pages.StateMachine.SendEvent("page1");
        }

        public void Pages_Page2()
        {
            _pages.StateMachine.SendEvent("page2");
        }

        public void NextBtn_Up()
        {
            _nextBtn.StateMachine.SendEvent("up");
        }

        public void NextBtn_Dis()
        {
            // "dis" is the disabled state that DisableNextButton selects.
            _nextBtn.StateMachine.SendEvent("dis");
        }

        public void PrevBtn_Up()
        {
            _prevBtn.StateMachine.SendEvent("up");
        }

        public void PrevBtn_Dis()
        {
            _prevBtn.StateMachine.SendEvent("dis");
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent("up");
        }

        protected override void InitializeComponents()
        {
            _tutorialRoot = _sceneObject.FindById<ProjectionBoundsNode>("tutorialRoot");
            _pages = _tutorialRoot.FindById<ControlNode>("pages");
            _nextBtn = _tutorialRoot.FindById<ButtonNode>("nextBtn");
            _prevBtn = _tutorialRoot.FindById<ButtonNode>("prevBtn");
            // Ids are case-sensitive as written: "CloseBtn" differs in case from the other button
            // ids.
            _closeBtn = _tutorialRoot.FindById<ButtonNode>("CloseBtn");
            _pagePlaceholder = _tutorialRoot.FindById<ControlNode>("pagePlaceholder");
            _touchPage = _tutorialRoot.FindById<WidgetNode>("touchPage");

            base.InitializeComponents();
        }
    }
}
