/*
 * Wraps the board-games toaster scene object so callers can drive its look and react to its
 * buttons. InitializeComponents looks up the state nodes, buttons and placeholders by id and
 * stores them in fields. Every public method and event accessor uses those fields, so none of them
 * can be used before that lookup has run. Layout and button looks change only by sending named
 * events to the state machines of the toaster node, the play-button state node and the individual
 * buttons. Click events are forwarded straight to the button nodes rather than stored here.
 */
using System;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Contests.Panels.WidgetSidebar.BoardGames
{
    [SceneResource("WidgetSidebar/Widgets/gamesToaster.object", SceneAspect.Independent)]
    public class BoardGamesToasterUiControl : UiControl
    {
        #region States
        /// <summary>
        /// These names match the event strings sent by the methods below, but those methods use
        /// their own string literals. Renaming a state in the scene means changing both places.
        /// </summary>
        public static class States
        {
            public const string HideToaster = "hideToaster";
            public const string OneBtn = "oneBtn";
            public const string TwoBtns = "twoBtns";
            public const string Up = "up";
            public const string NormalBtn = "normalBtn";
            public const string DisabledBtn = "disabledBtn";
            public const string Hide = "hide";
        }
        #endregion

        #region Events
        /// <summary>
        /// Each accessor adds or removes the handler directly on the button node's Clicked event,
        /// with no copy kept here. Subscribing before InitializeComponents has set the button field
        /// would dereference null. Buy maps to the green button and play to the blue one.
        /// </summary>
        public event Action BuyButtonClicked { add { _greenBtn.Clicked += value; } remove { _greenBtn.Clicked -= value; } }
        public event Action PlayButtonClicked { add { _blueBtn.Clicked += value; } remove { _blueBtn.Clicked -= value; } }

        public event Action SkipButtonClicked { add { _skipItBtn.Clicked += value; } remove { _skipItBtn.Clicked -= value; } }
        #endregion

        #region Private variables
        /// <summary>
        /// All of these fields are filled only in InitializeComponents. They are protected, so
        /// subclasses can reach the same nodes.
        /// </summary>
        protected ControlNode _toasterGamesStates;
        protected ControlNode _logoPlaceholder;
        protected ButtonNode _skipItBtn;
        protected MultilineBitmapTextNode _txt;
        protected ButtonNode _greenBtn;
        protected ControlNode _playBtnStates;
        /// <summary>
        /// This node is only used as the parent in which the button icon placeholder is looked up.
        /// </summary>
        protected ColorCorrectionNode _placeholder;
        protected ButtonNode _blueBtn;
        protected ContainerNode _btnIconPlaceholder;
        #endregion

        #region Properties
        /// <summary>
        /// Gives callers the logo placeholder node, found directly under the scene object, so they
        /// can attach logo content to it.
        /// </summary>
        public ContainerNode ToasterLogo
        {
            get => _logoPlaceholder;
        }

        /// <summary>
        /// This is the icon holder nested inside the green button's placeholder, so content added
        /// here sits within the green button.
        /// </summary>
        public ContainerNode ButtonImageHolder
        {
            get => _btnIconPlaceholder;
        }
        #endregion

        public BoardGamesToasterUiControl(AbstractNode rootNode)
            : base(rootNode)
        {

        }

        #region Public methods
        /// <summary>
        /// These two wrappers switch the whole toaster between its one-button and two-button
        /// layouts through the toaster's own state machine.
        /// </summary>
        public void OneButtonState()
        {
            ToasterGamesStates_OneBtn();
        }

        public void TwoButtonsState()
        {
            ToasterGamesStates_TwoBtns();
        }

        /// <summary>
        /// Enabling and disabling act on the play-button state node that contains the blue button,
        /// not on the button's own state machine.
        /// </summary>
        public void EnableBlueButton()
        {
            PlayBtnStates_NormalBtn();
        }

        public void DisbleBlueButton()
        {
            PlayBtnStates_DisabledBtn();
        }

        /// <summary>
        /// Replaces the whole text of the multiline label. It does not append to it.
        /// </summary>
        public void SetLabelText(string text)
        {
            _txt.TextRenderer.Text = text;
        }

        //BoardGamesToaster/toasterGamesStates/hideToaster
        public void ToasterGamesStates_HideToaster()
        {
            _toasterGamesStates.StateMachine.SendEvent("hideToaster");
        }
        //BoardGamesToaster/toasterGamesStates/oneBtn
        public void ToasterGamesStates_OneBtn()
        {
            _toasterGamesStates.StateMachine.SendEvent("oneBtn");
        }
        //BoardGamesToaster/toasterGamesStates/twoBtns
        public void ToasterGamesStates_TwoBtns()
        {
            _toasterGamesStates.StateMachine.SendEvent("twoBtns");
        }

        //BoardGamesToaster/toasterGamesStates/contentEnable/skipItBtn/up
        public void SkipItBtn_Up()
        {
            _skipItBtn.StateMachine.SendEvent("up");
        }

        //BoardGamesToaster/toasterGamesStates/contentEnable/greenBtn/up
        public void GreenBtn_Up()
        {
            _greenBtn.StateMachine.SendEvent("up");
        }
        //BoardGamesToaster/toasterGamesStates/contentEnable/playBtnStates/normalBtn
        public void PlayBtnStates_NormalBtn()
        {
            _playBtnStates.StateMachine.SendEvent("normalBtn");
        }
        //BoardGamesToaster/toasterGamesStates/contentEnable/playBtnStates/disabledBtn
        public void PlayBtnStates_DisabledBtn()
        {
            _playBtnStates.StateMachine.SendEvent("disabledBtn");
        }
        //BoardGamesToaster/toasterGamesStates/contentEnable/playBtnStates/hide
        public void PlayBtnStates_Hide()
        {
            _playBtnStates.StateMachine.SendEvent("hide");
        }

        //BoardGamesToaster/toasterGamesStates/contentEnable/blueBtn/up
        public void BlueBtn_Up()
        {
            _blueBtn.StateMachine.SendEvent("up");
        }
        #endregion

        #region Protected methods
        /// <summary>
        /// Each lookup searches inside a node found by an earlier line. For example, the
        /// placeholder is found under the green button, and the icon holder under that placeholder.
        /// Reordering these lines would search inside a field that is still null.
        /// base.InitializeComponents runs only after every field is assigned.
        /// </summary>
        protected override void InitializeComponents()
        {
            // ControlNode
            _toasterGamesStates = _sceneObject.FindById<ControlNode>("toasterGamesStates");
            // ControlNode
            _logoPlaceholder = _sceneObject.FindById<ControlNode>("logoPlaceholder");
            // ButtonNode
            _skipItBtn = _toasterGamesStates.FindById<ButtonNode>("skipItBtn");
            // MultilineBitmapTextNode
            _txt = _toasterGamesStates.FindById<MultilineBitmapTextNode>("Txt");
            // ButtonNode
            _greenBtn = _toasterGamesStates.FindById<ButtonNode>("greenBtn");
            // ControlNode
            _playBtnStates = _toasterGamesStates.FindById<ControlNode>("playBtnStates");
            // ColorCorrectionNode
            _placeholder = _greenBtn.FindById<ColorCorrectionNode>("placeholder");
            // ButtonNode
            _blueBtn = _playBtnStates.FindById<ButtonNode>("blueBtn");
            // ContainerNode
            _btnIconPlaceholder = _placeholder.FindById<ContainerNode>("btnIconPlaceholder");

            base.InitializeComponents();
        }
        #endregion
    }
}
