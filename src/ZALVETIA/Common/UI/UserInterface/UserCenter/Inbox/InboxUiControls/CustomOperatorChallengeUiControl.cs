/*
 * Binds the nodes of a custom-challenge inbox row and fills them with the title, remaining time,
 * progress text, a completed-state description, and background and ribbon assets placed into two
 * placeholders. SetChallengeState chooses one of three states on the custom_challenge_states node
 * from the completion flag and the prize amount. The info button raises OnViewPrizesButtonClicked
 * through a lambda with no argument, which stays attached for the control's whole life. Dispose
 * disposes the Strategy.
 */
using System;
using ZALVETIA.Common.UI.Model.Inbox;
using ZALVETIA.Common.UserInterface.Challenges.Custom.Assets;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.Scene;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.UserCenter.Inbox.InboxUiControls
{
    /// <summary>
    ///     UiControl CustomOperatorChallengeUiControl,
    ///     <br />
    ///     located at 'UserInbox/TabContentPane/custom_operator_challenge.object'
    /// </summary>
    [NotUniquePerMoment(2)]
    [SceneResource("UserInbox/TabContentPane/custom_operator_challenge.object")]
    public sealed class CustomOperatorChallengeUiControl : ScrollItemUiControl, IInboxCustomChallengeUiControl
    {
        /// <summary>
        /// Only the first three go to the custom_challenge_states node; Up goes to the info button.
        /// </summary>
        public static class States
        {
            /// <summary>
            ///     custom_challenge_states, FSM state 'custom_challenge_progress'
            /// </summary>
            public const string CustomChallengeProgress = "custom_challenge_progress";

            /// <summary>
            ///     custom_challenge_states, FSM state 'custom_challenge_done'
            /// </summary>
            public const string CustomChallengeDone = "custom_challenge_done";

            /// <summary>
            ///     custom_challenge_states, FSM state 'custom_challenge_done_no_coins'
            /// </summary>
            public const string CustomChallengeDoneNoCoins = "custom_challenge_done_no_coins";

            /// <summary>
            ///     infoBtn, FSM state 'up'
            /// </summary>
            public const string Up = "up";
        }

        protected ControlNode _root;
        protected ControlNode _placeholderBgColor;
        protected ControlNode _custom_challenge_states;
        protected ControlNode _placeholderIcon;
        protected ButtonNode _infoBtn;
        protected BitmapTextNode _missionProgressAmountTxt;
        protected BitmapTextNode _timer_active;
        protected BitmapTextNode _custom_challenge_title_txt;
        protected ContainerNode _formula;
        /// <summary>
        /// Parent of both the coin amount text and the no-coins description text.
        /// </summary>
        protected ContainerNode _coinsBalans;
        protected BitmapTextNode _coinsNumber;
        protected MultilineBitmapTextNode _coinsNumberNoCoins;

        /// <summary>
        /// Raised with no arguments and without passing Strategy, on every click.
        /// </summary>
        public event Action OnViewPrizesButtonClicked;

        public IInboxItemHandlingStrategy Strategy { get; set; }

        public CustomOperatorChallengeUiControl(ContainerNode root) : base(root)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // A lambda cannot be detached with -=, so this handler stays attached to the button
            // until the button itself goes away.
            _infoBtn.Clicked += () => { OnViewPrizesButtonClicked?.Invoke(); };
        }

        public void SetChallengeName(string name)
        {
            _custom_challenge_title_txt.TextRenderer.Text = name;
        }

        public void SetChallengeRemainigTime(string time)
        {
            _timer_active.TextRenderer.Text = time;
        }

        /// <summary>
        /// Not completed always selects the progress state, whatever the prize. Completed with
        /// prize above 1, for example 2500, selects the done state and writes the prize with
        /// ToCommaSeparatedString. Completed with prize 1, 0.5 or 0 selects the no-coins state and
        /// leaves the coin text unchanged.
        /// </summary>
        public void SetChallengeState(bool completed, double prize)
        {
            if (completed)
            {
                if (prize > 1)
                {
                    CustomChallengeStates_CustomChallengeDone();
                    _coinsNumber.TextRenderer.Text = prize.ToCommaSeparatedString();
                }
                else
                {
                    CustomChallengeStates_CustomChallengeDoneNoCoins();
                }
            }
            else
            {
                CustomChallengeStates_CustomChallengeProgress();
            }
        }

        public void SetCompletedStateDescription(string description)
        {
            // A null description becomes an empty string, so the text is cleared and never set to
            // null.
            _coinsNumberNoCoins.TextRenderer.Text = description ?? string.Empty;
        }

        public void SetChallengeProgress(string progress)
        {
            _missionProgressAmountTxt.TextRenderer.Text = progress;
        }

        /// <summary>
        /// A null argument leaves both placeholders unchanged. Otherwise SetSingleChild puts the
        /// background into the colour placeholder and the ribbon into the icon placeholder.
        /// </summary>
        public void SetChallengeAssets(CustomChallengeInboxAssets assets)
        {
            if (assets == null)
            {
                return;
            }

            assets.SetSingleChild(assets.InboxBackground, _placeholderBgColor);
            assets.SetSingleChild(assets.InboxRibbon, _placeholderIcon);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose calls this without a check, so Strategy is expected to be set before the
                // control is disposed.
                Strategy.Dispose();
            }

            base.Dispose(disposing);
        }

        public void CustomChallengeStates_CustomChallengeProgress()
        {
            _custom_challenge_states.StateMachine.SendEvent(States.CustomChallengeProgress);
        }
        public void CustomChallengeStates_CustomChallengeDone()
        {
            _custom_challenge_states.StateMachine.SendEvent(States.CustomChallengeDone);
        }
        public void CustomChallengeStates_CustomChallengeDoneNoCoins()
        {
            _custom_challenge_states.StateMachine.SendEvent(States.CustomChallengeDoneNoCoins);
        }
        public void InfoBtn_Up()
        {
            _infoBtn.StateMachine.SendEvent(States.Up);
        }

        /// <summary>
        /// The lookups form a chain (root, then the state node, then Formula, then CoinsBalans), so
        /// each line needs the field set by an earlier one. The base method runs last.
        /// </summary>
        protected override void InitializeComponents()
        {
            _root = _sceneObject.FindById<ControlNode>("root");
            _placeholderBgColor = _root.FindById<ControlNode>("PlaceholderBgColor");
            _custom_challenge_states = _root.FindById<ControlNode>("custom_challenge_states");
            _placeholderIcon = _root.FindById<ControlNode>("PlaceholderIcon");
            _infoBtn = _root.FindById<ButtonNode>("infoBtn");
            _missionProgressAmountTxt = _custom_challenge_states.FindById<BitmapTextNode>("missionProgressAmountTxt");
            _timer_active = _custom_challenge_states.FindById<BitmapTextNode>("timer_active");
            _custom_challenge_title_txt = _custom_challenge_states.FindById<BitmapTextNode>("custom_challenge_title_txt");
            _formula = _custom_challenge_states.FindById<ContainerNode>("Formula");
            _coinsBalans = _formula.FindById<ContainerNode>("CoinsBalans");
            _coinsNumber = _coinsBalans.FindById<BitmapTextNode>("CoinsNumber");
            _coinsNumberNoCoins = _coinsBalans.FindById<MultilineBitmapTextNode>("CoinsNumberNoCoins");
            base.InitializeComponents();
        }
    }
}
