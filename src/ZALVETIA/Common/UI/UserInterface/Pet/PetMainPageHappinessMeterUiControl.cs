/*
 * Drives a happiness meter widget: a progress bar, a smiley whose face follows the bar value, and
 * glow, arrow, sound and percent-text sub-states. Each part is a node whose state machine receives
 * named events. InitializeComponents resolves the nodes by id, walking down the tree, and
 * OnInitialize then hooks the smiley button. A smiley click raises SmileClicked only while the
 * meter is collapsed, and Fall is sent only from Rise or RiseDelay. The bar value is either
 * written directly or animated over half a second, and SetProgressBarValue also picks one of four
 * smiley faces from the value.
 */
#region Using Directives

using System;
using System.Threading;
using System.Threading.Tasks;

using Monosyne.Actions;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;

using Slots.Common.Helpers;
using Slots.Common.Scene.Resources;
using Slots.Common.Screen;

#endregion Using Directives

namespace ZALVETIA.Common.UI.UserInterface.Pet
{
    [SceneResource("Pet/MainPage/happiness.object")]
    public class PetMainPageHappinessMeterUiControl : UiControl
    {
        #region Private Fields

        /// <summary>
        /// Length of the bar animation in SetProgressAnimated; it is passed on as whole
        /// milliseconds, so 500.
        /// </summary>
        private readonly TimeSpan _animationDuration = TimeSpan.FromMilliseconds(500);

        #endregion Private Fields

        /// <summary>
        /// Top-level state node of the meter; its state decides whether the meter counts as
        /// collapsed, and every other node of this control is found beneath it.
        /// </summary>
        protected ControlNode _heppinessStates;

        protected ControlNode _smiley;

        protected RenderStatesNode _arrowProgress;

        protected ControlNode _glowStates;

        protected ControlNode _arrowSoundStates;

        protected ControlNode _smileyStates;

        protected ButtonNode _smileyBtn;

        protected ProgressBarNode _happinessPbar;

        protected ControlNode _arrowStates;

        protected ControlNode _textPercentStates;

        protected BitmapTextNode _percentTxt;

        #region Public Events

        /// <summary>
        /// Raised only through HappinessMeterRise, which a smiley click reaches only while the
        /// meter is collapsed.
        /// </summary>
        public event Action SmileClicked;

        #endregion Public Events

        #region Constructors and Destructors

        public PetMainPageHappinessMeterUiControl(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        #endregion Constructors and Destructors

        #region Methods

        protected override void OnInitialize()
        {
            base.OnInitialize();
            // _smileyBtn is assigned in InitializeComponents; the handler checks the collapsed
            // state before raising SmileClicked.
            _smileyBtn.Clicked += OnSmileClickedShowHappinessBar;
        }

        public void SetPercentText(int percent)
        {
            // Adds a plus sign in front and a percent sign after, so 12 renders as "+12%".
            _percentTxt.TextRenderer.Text = $"+{percent}%";
        }

        private void OnSmileClickedShowHappinessBar()
        {
            // Clicks while the meter is in Rise, RiseDelay or Outro are ignored.
            if (IsHappinessMeterCollapsed())
            {
                HappinessMeterRise();
            }
        }

        #region Animations

        /// <summary>
        /// Posts no state event itself and only raises SmileClicked; called directly, it skips the
        /// collapsed check that the click handler applies.
        /// </summary>
        public void HappinessMeterRise()
        {
            SmileClicked?.Invoke();
        }

        public bool IsHappinessMeterCollapsed()
        {
            // Collapsed means exactly one of four states: Empty, Intro, IntroDelay or Fall; any
            // other state, including Rise, RiseDelay and Outro, counts as raised.
            return _heppinessStates.IsInState(States.Empty) ||
                   _heppinessStates.IsInState(States.Intro) ||
                   _heppinessStates.IsInState(States.IntroDelay) ||
                   _heppinessStates.IsInState(States.Fall);
        }

        public Task HappinessMeterIntroWithDelayAsync(CancellationToken disposeToken)
        {
            // Posts IntroDelay and returns that task wrapped by WithCancellation, with the same
            // token used for both calls.
            return _heppinessStates.PostStateMachineEventAsync(States.IntroDelay, disposeToken)
                                   .WithCancellation(disposeToken);
        }

        public Task HappinessMeterRiseWithDelayAsync(CancellationToken disposeToken)
        {
            // Same pattern as the intro method, posting RiseDelay instead.
            return _heppinessStates.PostStateMachineEventAsync(States.RiseDelay, disposeToken)
                                   .WithCancellation(disposeToken);
        }

        /// <summary>
        /// Sets the bar without animation, then picks a face by quarter: up to 25 gives smiley1, up
        /// to 50 smiley2, up to 75 smiley3, above that smiley4. For example, 60 gives smiley3.
        /// </summary>
        public void SetProgressBarValue(int value)
        {
            SetProgressValue(value);
            // Bounds are inclusive, so 25 exactly still gives smiley1 and 26 gives smiley2; values
            // at or below zero land on smiley1, and anything past 100 on smiley4.
            if (value <= 25)
            {
                SmileyStates_Smiley1();
            }
            else if (value <= 50)
            {
                SmileyStates_Smiley2();
            }
            else if (value <= 75)
            {
                SmileyStates_Smiley3();
            }
            else
            {
                SmileyStates_Smiley4();
            }
        }

        /// <summary>
        /// Writes the bar's numeric value directly; unlike SetProgressBarValue, it leaves the
        /// smiley face unchanged.
        /// </summary>
        public void SetProgressValue(float value)
        {
            _happinessPbar.Numeric.Value = value;
        }

        public Task SetProgressAnimated(float value, CancellationToken token)
        {
            // The animation starts from the bar's present numeric value and ends at the target
            // after _animationDuration; the smiley face is not updated here.
            var animateAction = _happinessPbar.GetAnimateProgressBarValueAction(
                _happinessPbar.Numeric.Value,
                value,
                (int) _animationDuration.TotalMilliseconds);
            // The token is handed to StartActionAsync, which runs the animation action on the bar
            // node.
            return _happinessPbar.StartActionAsync(animateAction, token);
        }

        public void HappinessMeterFall()
        {
            // Fall is sent only from Rise or RiseDelay; in any other state the call does nothing.
            if (_heppinessStates.IsInState(States.Rise) || _heppinessStates.IsInState(States.RiseDelay))
            {
                HeppinessStates_Fall();
            }
        }

        public void Glow(int level)
        {
            // Builds the event name from the level, so 2 posts "glow2"; levels 1 to 4 match the
            // Glow1 to Glow4 constants.
            _glowStates.PostStateMachineEvent(string.Format("glow{0}", level));
        }

        public Task TextOn(CancellationToken disposeToken)
        {
            // Posts TextOn to the percent-text node and returns the task wrapped by
            // WithCancellation with the same token.
            return _textPercentStates.PostStateMachineEventAsync(States.TextOn, disposeToken)
                                     .WithCancellation(disposeToken);
        }

        public void SetSmileState(int smileyLevel)
        {
            // Same naming as Glow: level 3 posts "smiley3". After the face changes, the smiley
            // node is also sent "anim".
            _smileyStates.PostStateMachineEvent(string.Format("smiley{0}", smileyLevel));
            Smiley_Anim();
        }

        #endregion Animations

        #region States

        /// <summary>
        /// Event names posted to the nodes' state machines; the SendEvent wrappers below use the
        /// same string values.
        /// </summary>
        public static class States
        {
            #region Constants

            public const string Empty = "empty";

            public const string Intro = "intro";

            public const string IntroDelay = "introDelay";

            public const string Rise = "rise";

            public const string RiseDelay = "riseDelay";

            public const string Fall = "fall";

            public const string Outro = "outro";

            public const string Static = "static";

            public const string Anim = "anim";

            public const string Smiley1 = "smiley1";

            public const string Smiley2 = "smiley2";

            public const string Smiley3 = "smiley3";

            public const string Smiley4 = "smiley4";

            public const string Up = "up";

            public const string TextOff = "textOff";

            public const string TextOn = "textOn";

            public const string GlowEmpty = "glowEmpty";

            public const string Glow1 = "glow1";

            public const string Glow2 = "glow2";

            public const string Glow3 = "glow3";

            public const string Glow4 = "glow4";

            public const string NoSound = "noSound";

            public const string Increase = "increase";

            public const string Decrease = "decrease";

            #endregion Constants
        }

        #endregion States

        #region Genated part V3. 7.0.5039.31684 (Unity) Wed Mar 21 19:11:11 2018

        /// <summary>
        /// Each wrapper sends one fixed event name through StateMachine.SendEvent, rather than
        /// through the Post calls used above.
        /// </summary>
        public void HeppinessStates_Empty()
        {
            _heppinessStates.StateMachine.SendEvent("empty");
        }

        public void HeppinessStates_Intro()
        {
            _heppinessStates.StateMachine.SendEvent("intro");
        }

        public void HeppinessStates_IntroDelay()
        {
            _heppinessStates.StateMachine.SendEvent("introDelay");
        }

        public void HeppinessStates_Rise()
        {
            _heppinessStates.StateMachine.SendEvent("rise");
        }

        public void HeppinessStates_RiseDelay()
        {
            _heppinessStates.StateMachine.SendEvent("riseDelay");
        }

        public void HeppinessStates_Fall()
        {
            _heppinessStates.StateMachine.SendEvent("fall");
        }

        public void HeppinessStates_Outro()
        {
            _heppinessStates.StateMachine.SendEvent("outro");
        }

        public void Smiley_Static()
        {
            _smiley.StateMachine.SendEvent("static");
        }

        public void Smiley_Anim()
        {
            _smiley.StateMachine.SendEvent("anim");
        }

        public void SmileyStates_Smiley1()
        {
            _smileyStates.StateMachine.SendEvent("smiley1");
        }

        public void SmileyStates_Smiley2()
        {
            _smileyStates.StateMachine.SendEvent("smiley2");
        }

        public void SmileyStates_Smiley3()
        {
            _smileyStates.StateMachine.SendEvent("smiley3");
        }

        public void SmileyStates_Smiley4()
        {
            _smileyStates.StateMachine.SendEvent("smiley4");
        }

        public void SmileyBtn_Up()
        {
            _smileyBtn.StateMachine.SendEvent("up");
        }

        public void ArrowStates_Anim()
        {
            _arrowStates.StateMachine.SendEvent("anim");
        }

        public void ArrowStates_Static()
        {
            _arrowStates.StateMachine.SendEvent("static");
        }

        public void TextPercentStates_TextOff()
        {
            _textPercentStates.StateMachine.SendEvent("textOff");
        }

        public void TextPercentStates_TextOn()
        {
            _textPercentStates.StateMachine.SendEvent("textOn");
        }

        public void GlowStates_GlowEmpty()
        {
            _glowStates.StateMachine.SendEvent("glowEmpty");
        }

        public void GlowStates_Glow1()
        {
            _glowStates.StateMachine.SendEvent("glow1");
        }

        public void GlowStates_Glow2()
        {
            _glowStates.StateMachine.SendEvent("glow2");
        }

        public void GlowStates_Glow3()
        {
            _glowStates.StateMachine.SendEvent("glow3");
        }

        public void GlowStates_Glow4()
        {
            _glowStates.StateMachine.SendEvent("glow4");
        }

        public void ArrowSoundStates_NoSound()
        {
            _arrowSoundStates.StateMachine.SendEvent("noSound");
        }

        public void ArrowSoundStates_Increase()
        {
            _arrowSoundStates.StateMachine.SendEvent("increase");
        }

        public void ArrowSoundStates_Decrease()
        {
            _arrowSoundStates.StateMachine.SendEvent("decrease");
        }

        #endregion Genated part V3

        /// <summary>
        /// Each lookup searches under a node found earlier (heppinessStates, then smiley and
        /// arrowProgress, then happinessPbar, then textPercentStates), so these lines must follow
        /// the tree order. base.InitializeComponents runs after every field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _heppinessStates = _sceneObject.FindById<ControlNode>("heppinessStates");
            _smiley = _heppinessStates.FindById<ControlNode>("smiley");
            _arrowProgress = _heppinessStates.FindById<RenderStatesNode>("arrowProgress");
            _glowStates = _heppinessStates.FindById<ControlNode>("glowStates");
            _arrowSoundStates = _heppinessStates.FindById<ControlNode>("arrowSoundStates");
            _smileyStates = _smiley.FindById<ControlNode>("smileyStates");
            _smileyBtn = _smiley.FindById<ButtonNode>("smileyBtn");
            _happinessPbar = _arrowProgress.FindById<ProgressBarNode>("happinessPbar");
            _arrowStates = _happinessPbar.FindById<ControlNode>("arrowStates");
            _textPercentStates = _happinessPbar.FindById<ControlNode>("textPercentStates");
            _percentTxt = _textPercentStates.FindById<BitmapTextNode>("percentTxt");
            base.InitializeComponents();
        }

        #endregion Methods
    }
}
