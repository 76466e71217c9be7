/*
 * Wraps a tutorial page scene object. It exposes the page's close button and touch area as two
 * events, and offers methods that send named states to three state machines. InitializeComponents
 * looks nodes up by id, each under a node found before it. OnInitialize subscribes to the button
 * and touch area found there, so those lookups must have run first. A small factory creates and
 * initializes a page control of any requested type by index.
 */
using System;
using Monosyne.Events;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.BustedFixes;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.SuperBonus
{
    [DynamicSceneResource("SuperBonus/DiceTutorial/page{1}Item.object", SceneAspect.RescaledObject)]
    [NotUniquePerMoment(3)]
    public class SuperBonusDiceTutorialPage : UiControl
    {
        public SuperBonusDiceTutorialPage(ContainerNode root) : base(root)
        {
        }

        protected ControlNode _pageStates;
        protected WidgetNode _touchPage;
        protected ControlNode _closeBtnStates;
        protected ButtonNode _closeBtn;

        public event Action CloseClicked;
        public event Action<WidgetNode, AbstractTouchEvent> PageClicked;

        protected override void OnInitialize()
        {
            base.OnInitialize();

            _closeBtn.Clicked += CloseBtnOnClicked;
            _touchPage.TouchEvent += OnTouchEvent;
        }

        /// <summary>
        /// Forwards every touch on the touch area unfiltered, passing the widget and event through;
        /// with no subscribers nothing happens.
        /// </summary>
        private void OnTouchEvent(WidgetNode sceneNode, AbstractTouchEvent e)
        {
            PageClicked?.Invoke(sceneNode, e);
        }

        private void CloseBtnOnClicked()
        {
            CloseClicked?.Invoke();
        }

        /// <summary>
        /// Each state method sends one name from States to a node's state machine; the effect of
        /// that name is defined by the scene object.
        /// </summary>
        public void PageStates_Empty()
        {
            _pageStates.StateMachine.SendEvent(States.Empty);
        }

        public void PageStates_Intro()
        {
            _pageStates.StateMachine.SendEvent(States.Intro);
        }

        public void PageStates_Outro()
        {
            _pageStates.StateMachine.SendEvent(States.Outro);
        }

        public void CloseBtnStates_Empty()
        {
            _closeBtnStates.StateMachine.SendEvent(States.Empty);
        }

        public void CloseBtnStates_On()
        {
            _closeBtnStates.StateMachine.SendEvent(States.On);
        }

        public void CloseBtn_Up()
        {
            _closeBtn.StateMachine.SendEvent(States.Up);
        }

        public static class States
        {
            public const string Empty = "empty";
            public const string Intro = "intro";
            public const string Outro = "outro";

            public const string On = "on";
            public const string Up = "up";
        }

        protected override void InitializeComponents()
        {
            _pageStates = _sceneObject.FindById<ControlNode>("pageStates");
            // touchPage and closeBtnStates are searched only under pageStates, and CloseBtn only
            // under closeBtnStates, so each lookup depends on the one before it.
            _touchPage = _pageStates.FindById<WidgetNode>("touchPage");

            _closeBtnStates = _pageStates.FindById<ControlNode>("closeBtnStates");
            _closeBtn = _closeBtnStates.FindById<ButtonNode>("CloseBtn");

            base.InitializeComponents();
        }
    }

    public class SuperBonusDiceTutorialPageFactory
    {
        private readonly IUiControlFactory _controlFactory;

        public SuperBonusDiceTutorialPageFactory(IUiControlFactory controlFactory)
        {
            _controlFactory = controlFactory;
        }

        /// <summary>
        /// The index goes straight to CreateAndInitialize, and T is chosen by the caller, so it
        /// need not be SuperBonusDiceTutorialPage.
        /// </summary>
        public T GetPage<T>(int index) where T : UiControl
        {
            return _controlFactory.CreateAndInitialize<T>(index);
        }
    }
}
