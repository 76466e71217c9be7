/*
 * Binds the nodes of a tournament completion popup and sets its visuals by sending named events to
 * several state machines. InitializeComponents resolves contentStates first and every other node
 * beneath it or its children, then calls the base. OnInitialize forwards the button click to
 * CollectBtnClicked. SetFinishPopupState picks the winner state from the rank, and callers fill
 * PrizeContainer and drive the confetti, text and title states through the paired methods.
 */
using System;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Slots.Common.Scene.Resources;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Screen;

namespace ZALVETIA.Common.UI.UserInterface.Tournaments
{
    [SceneResource("Tournaments/CompletePopup/completeTournament.object")]
    public class TournamentsCompleteFeaturePopup : UiControl
    {
        protected ControlNode _contentStates;
        protected ButtonNode _btn;
        protected RenderStatesNode _prizeContainer;
        protected ControlNode _confettiStates;
        protected ControlNode _textStates;
        protected ControlNode _titleStates;
        protected ControlNode _winnerStates;
        protected LinearLayoutGroupNode _prizeLineHolder;
        protected BitmapTextNode _userPosition;
        /// <summary>
        /// Returns the prizeLineHolder layout group found inside the prizeContainer node, not the
        /// _prizeContainer render-states node itself.
        /// </summary>
        public LinearLayoutGroupNode PrizeContainer => _prizeLineHolder;
        public event Action CollectBtnClicked;

        public TournamentsCompleteFeaturePopup(ContainerNode node) : base(node)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // Dereferences _btn, so it depends on InitializeComponents having run first. The
            // null-conditional invoke makes a click with no subscribers do nothing.
            _btn.Clicked += () => CollectBtnClicked?.Invoke();
        }

        public void SetFinishPopupState(int rank, long score)
        {
            // Ranks 1, 2 and 3 each get their own winner state; every other value, including 0 and
            // negatives, falls to the simple winner state and writes the rank as text. For rank 7
            // the popup gets simpleWinner and userPosition shows 7. For rank 2, userPosition keeps
            // whatever text it had before.
            switch (rank)
            {
                case 1:
                    WinnerStates_FirstWinner();
                    break;
                case 2:
                    WinnerStates_SecondWinner();
                    break;
                case 3:
                    WinnerStates_ThrethWinner();
                    break;
                default:
                    WinnerStates_SimpleWinner();
                    _userPosition.TextRenderer.Text = rank.ToString();
                    break;
            }
        }

        /// <summary>
        /// Only sends show to contentStates; the confetti, text, title and winner states are left
        /// for the caller to set.
        /// </summary>
        public void ShowIntroAnimation()
        {
            ContentStates_Show();
        }

        public void ContentStates_Show()
        {
            _contentStates.StateMachine.SendEvent("show");
        }

        public void ContentStates_Hide()
        {
            _contentStates.StateMachine.SendEvent("hide");
        }

        public void Btn_Up()
        {
            _btn.StateMachine.SendEvent("up");
        }

        public void ConfettiStates_ConfettiOne()
        {
            _confettiStates.StateMachine.SendEvent("confettiOne");
        }

        public void ConfettiStates_ConfettiTwo()
        {
            _confettiStates.StateMachine.SendEvent("confettiTwo");
        }

        public void ConfettiStates_ConfettiThree()
        {
            _confettiStates.StateMachine.SendEvent("confettiThree");
        }

        public void ConfettiStates_Default()
        {
            _confettiStates.StateMachine.SendEvent("default");
        }

        public void TextStates_TextWinner()
        {
            _textStates.StateMachine.SendEvent("textWinner");
        }

        public void TextStates_TextOtherWinner()
        {
            _textStates.StateMachine.SendEvent("textOtherWinner");
        }

        public void TextStates_TextSimpleWinner()
        {
            _textStates.StateMachine.SendEvent("textSimpleWinner");
        }

        public void TitleStates_TitleWinner()
        {
            _titleStates.StateMachine.SendEvent("titleWinner");
        }

        public void TitleStates_TitleSimpleWinner()
        {
            _titleStates.StateMachine.SendEvent("titleSimpleWinner");
        }

        public void WinnerStates_FirstWinner()
        {
            _winnerStates.StateMachine.SendEvent("firstWinner");
        }

        public void WinnerStates_SecondWinner()
        {
            _winnerStates.StateMachine.SendEvent("secondWinner");
        }

        public void WinnerStates_ThrethWinner()
        {
            _winnerStates.StateMachine.SendEvent("threthWinner");
        }

        public void WinnerStates_SimpleWinner()
        {
            _winnerStates.StateMachine.SendEvent("simpleWinner");
        }
        protected override void InitializeComponents()
        {
            // Lookups run parent first: contentStates, then its children, then prizeLineHolder
            // under prizeContainer and userPosition under winnerStates. Reordering them would call
            // FindById on a null field.
            _contentStates = _sceneObject.FindById<ControlNode>("contentStates");
            _btn = _contentStates.FindById<ButtonNode>("btn");
            _prizeContainer = _contentStates.FindById<RenderStatesNode>("prizeContainer");
            _confettiStates = _contentStates.FindById<ControlNode>("confettiStates");
            _textStates = _contentStates.FindById<ControlNode>("textStates");
            _titleStates = _contentStates.FindById<ControlNode>("titleStates");
            _winnerStates = _contentStates.FindById<ControlNode>("winnerStates");
            _prizeLineHolder = _prizeContainer.FindById<LinearLayoutGroupNode>("prizeLineHolder");
            _userPosition = _winnerStates.FindById<BitmapTextNode>("userPosition");
            base.InitializeComponents();
        }
        /// <summary>
        /// Event names matching the string literals the methods above send; the methods do not read
        /// these constants.
        /// </summary>
        public static class States
        {
            public const string Show = "show";
            public const string Hide = "hide";
            public const string Up = "up";
            public const string ConfettiOne = "confettiOne";
            public const string ConfettiTwo = "confettiTwo";
            public const string ConfettiThree = "confettiThree";
            public const string Default = "default";
            public const string TextWinner = "textWinner";
            public const string TextOtherWinner = "textOtherWinner";
            public const string TextSimpleWinner = "textSimpleWinner";
            public const string TitleWinner = "titleWinner";
            public const string TitleSimpleWinner = "titleSimpleWinner";
            public const string FirstWinner = "firstWinner";
            public const string SecondWinner = "secondWinner";
            public const string ThrethWinner = "threthWinner";
            public const string SimpleWinner = "simpleWinner";
        }
    }
}
