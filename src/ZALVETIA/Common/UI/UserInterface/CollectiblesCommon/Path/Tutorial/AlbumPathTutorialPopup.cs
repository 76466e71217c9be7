/*
 * Shows the path tutorial as a four-page swipe table inside a popup. InitializeComponents finds
 * the close button, the two arrows and the page holder. OnInitialize wires the arrows to previous
 * and next, builds the table through a rewind navigation behavior wrapped in an aggregator, and
 * re-raises the aggregator's page changes as PageIndexChanged. The Enable and Disable overrides
 * map onto arrow state events. Disabling next also sets the close button to up, undoing the off
 * state that SetCloseButtonState(true) sends. Dispose unsubscribes from the aggregator and
 * disposes it.
 */
using System;
using ZALVETIA.Common.UserInterface.Widgets.SwipeTable;
using ZALVETIA.Common.UI.UserInterface.Popups;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.Path.Tutorial
{
    [DynamicSceneResource("{FortunesOdyssey}/PathTutorial/pathTutorialScene.object")]
    public class AlbumPathTutorialPopup : TutorialPopupLayout<AlbumPathTutorialPageItem, AlbumPathTutorialPageFactory, Monosyne.Unit>
    {
        /// <summary>
        /// Passed to SetSwipeDuration once the table has been created.
        /// </summary>
        private const int SwipeDuration = 0;
        /// <summary>
        /// Used by both the rewind behavior and CreateTable, so the two always agree on the page
        /// count.
        /// </summary>
        private const int PagesCount = 4;
        
        /// <summary>
        /// Event names for the close and arrow buttons' state machines, matched against the
        /// tutorial scene.
        /// </summary>
        public static class States
        {
            public const string Up = "up";
            
            public const string Off = "off";
            
            public const string Disable = "disable";
        }
        
        private ScrollControlsBehaviorAggregator _behaviorAggregator;
        
        protected ProjectionBoundsNode _sceneTutorial;

        protected BoundsLayoutElementNode _tutorialScene;

        protected ButtonNode _closeBtn;

        protected ButtonNode _arrowLeft;

        protected ButtonNode _arrowRight;

        protected ControlNode _pageHolder;
        
        public override OrientationInPortrait OrientationInPortrait => OrientationInPortrait.Both;
        public event Action<int> PageIndexChanged;

        /// <summary>
        /// Write-only; forwards to the page factory, which reads it only when page 1 is created, so
        /// it has to be set before that page is built.
        /// </summary>
        public int AvailableSteps
        {
            set => PageFactory.AvailableSteps = value; 
        }
        
        public AlbumPathTutorialPopup(ContainerNode root, ScreenManager screenManager, AlbumPathTutorialPageFactory pageFactory) : base(root, screenManager, pageFactory)
        {
        }
        
        /// <summary>
        /// A first-time tutorial starts with the close button off (true); otherwise it is set to up
        /// at once (false).
        /// </summary>
        public void SetCloseButtonState(bool firstTimeTutorial)
        {
            if (firstTimeTutorial)
            {
                CloseBtn_Off();
            }
            else
            {
                CloseBtn_Up();
            }
        }
        
        protected override void OnInitialize()
        {
            base.OnInitialize();
            
            _arrowLeft.Clicked += ClickPreviousButton;
            _arrowRight.Clicked += ClickNextButton;
            
            RewindOneNavigationBehavior rewindBehavior = new RewindOneNavigationBehavior(this, PagesCount);
            
            _behaviorAggregator = new ScrollControlsBehaviorAggregator(rewindBehavior);
            _behaviorAggregator.CurrentPageIndexChanged += PageChanged;
            
            // The page size is the page holder's bounding size at initialization time; a later
            // change to the holder does not resize the pages here.
            CreateTable<object, AlbumPathTutorialPageItem>(_behaviorAggregator, new Monosyne.Size(_pageHolder.BoundingRect.Size().Width, _pageHolder.BoundingRect.Size().Height), _pageHolder, PagesCount);
            SetSwipeDuration(SwipeDuration);
        }

        protected override void EnableNextButton()
        {
            ArrowRight_Up();
        }

        /// <summary>
        /// Along with disabling the right arrow, the close button is set to up.
        /// </summary>
        protected override void DisableNextButton()
        {
            ArrowRight_Disable();
            CloseBtn_Up();
        }

        protected override void EnablePreviousButton()
        {
            ArrowLeft_Up();
        }

        protected override void DisablePreviousButton()
        {
            ArrowLeft_Disable();
        }
        
        private void PageChanged(int index)
        {
            PageIndexChanged?.Invoke(index);
        }

        /// <summary>
        /// Only on disposing: the handler is removed before the aggregator is disposed, and the
        /// base is disposed in either case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _behaviorAggregator.CurrentPageIndexChanged -= PageChanged;
                _behaviorAggregator.Dispose();
            }
            
            base.Dispose(disposing);
        }
        
        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent(States.Up);
        }

        public void CloseBtn_Off()
        {
            _closeBtn.StateMachine.SendEvent(States.Off);
        }

        public void ArrowLeft_Up()
        {
            _arrowLeft.StateMachine.SendEvent(States.Up);
        }

        public void ArrowLeft_Disable()
        {
            _arrowLeft.StateMachine.SendEvent(States.Disable);
        }

        public void ArrowRight_Up()
        {
            _arrowRight.StateMachine.SendEvent(States.Up);
        }

        public void ArrowRight_Disable()
        {
            _arrowRight.StateMachine.SendEvent(States.Disable);
        }

        protected override void InitializeComponents()
        {
            _sceneTutorial = _sceneObject.FindById<ProjectionBoundsNode>("sceneTutorial");
            
            _tutorialScene = _sceneTutorial.FindById<BoundsLayoutElementNode>("tutorialScene");
            _closeBtn = _tutorialScene.FindById<ButtonNode>("CloseBtn");
            _arrowLeft = _tutorialScene.FindById<ButtonNode>("arrowLeft");
            _arrowRight = _tutorialScene.FindById<ButtonNode>("arrowRight");
            _pageHolder = _tutorialScene.FindById<ControlNode>("pageHolder");
            
            base.InitializeComponents();
        }
    }
}
