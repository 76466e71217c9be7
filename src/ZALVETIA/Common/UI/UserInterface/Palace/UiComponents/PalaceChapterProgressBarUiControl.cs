/*
 * Drives a chapter progress bar scene object by sending named state machine events to child nodes
 * and by setting bitmap text. InitializeComponents resolves every node below "dim" and "panel".
 * SetInitialBarConfiguration sets the bar's numeric range and the "current/target" text. The
 * animated methods then read the bar's Value and Max, so that call has to come first. The one-line
 * setters send an event and return at once. The async methods post an event, await it, and then
 * send a hide or default event so the node can play again. Dimming and highlighting for
 * walkthroughs go through the "dim" and "walkthroughFx" nodes.
 */
using System.Threading.Tasks;
using ZALVETIA.Common.UI.UserInterface.Palace.Walkthrough;
using ZALVETIA.Common.UI.UserInterface.Themed;
using ZALVETIA.Common.UI.UserInterface.Themed.UiComponents.Base;
using JetBrains.Annotations;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common.API.Model.Palace;
using Slots.Common.Screen;
using Slots.Common.Scene.Resources;

namespace ZALVETIA.Common.UI.UserInterface.Palace.UiComponents
{
    [SceneResource("Palace/UiComponents/chapterProgressBar.object")]
    public class PalaceChapterProgressBarUiControl : UiControl, IDimableWalkthroughComponent
    {
        /// <summary>
        /// Names of the states and events, grouped under comments that give the node path each
        /// belongs to. The methods below send string literals with these same values rather than
        /// these constants, so editing a constant does not change any event that is sent.
        /// </summary>
        public static class States
        {
            //root
            [UsedImplicitly]
            public const string Default = "default";
            [UsedImplicitly]
            public const string On = "on";
            [UsedImplicitly]
            public const string Off = "off";
            [UsedImplicitly]
            public const string Dimmed = "dimmed";
            [UsedImplicitly]
            public const string Show = "show";

            //root/chapterBarBack, root/title
            public const string Bonus = "bonus";

            //root/bgSound
            [UsedImplicitly]
            public const string Regular = "regular";

            [UsedImplicitly]
            public const string BonusRound = "bonus_round";

            [UsedImplicitly]
            public const string Mute = "mute";

            //root/panel
            [UsedImplicitly]
            public const string Progress = "progress";

            [UsedImplicitly]
            public const string RegularChapterNext = "regularChapterNext";

            [UsedImplicitly]
            public const string RegularChapterCurrent = "regularChapterCurrent";

            [UsedImplicitly]
            public const string ProgressBonus = "progressBonus";

            [UsedImplicitly]
            public const string BonusChapterNext = "bonusChapterNext";

            [UsedImplicitly]
            public const string BonusChapterCurrent = "bonusChapterCurrent";

            //root/panel/ : shineAnim, lightningReduceAnim, lightningAnim
            [UsedImplicitly]
            public const string Hide = "hide";
            [UsedImplicitly]
            public const string Anim = "anim";

            //root/panel/coinStates
            [UsedImplicitly]
            public const string AnimChange = "animChange";
            [UsedImplicitly]
            public const string AnimLong = "animLong";
            [UsedImplicitly]
            public const string Reducing = "reducing";
            [UsedImplicitly]
            public const string ReducingJump = "reducingJump";

            //root/panel/coinsAmount
            [UsedImplicitly]
            public const string AmountReducing = "amountReducing";

            //root/title
            [UsedImplicitly]
            public const string Chapter = "chapter";

            [UsedImplicitly]
            public const string NextChapter = "nextChapter";

            [UsedImplicitly]
            public const string NextChapterBonus = "nextChapterBonus";

            [UsedImplicitly]
            public const string ChapterToBonus = "chapterToBonus";

            [UsedImplicitly]
            public const string BonusToChapter = "bonusToChapter";

            [UsedImplicitly]
            public const string ChapterToNextChapter = "chapterToNextChapter";

            [UsedImplicitly]
            public const string NextChapterToChapter = "nextChapterToChapter";
            
            [UsedImplicitly]
            public const string BonusToNextChapter = "bonusToNextChapter";

            [UsedImplicitly]
            public const string NextChapterToBonus = "nextChapterToBonus";

            //empty
            [UsedImplicitly]
            public const string Empty = "empty";
        }

        /// <summary>
        /// Duration given to the progress bar value animation, both when progress grows in
        /// UpdateProgressAnimated and when the bar empties in UpdateProgressBarOnChapterCompletion.
        /// </summary>
        private const int ProgressAnimationDuration = 500;
        /// <summary>
        /// Total time spread over the text countdown in SetChapterProgressTextIteratively, divided
        /// by Max to get the wait per step.
        /// </summary>
        private const int TextDecreaseAnimationDuration = 1300;

        /// <summary>
        /// All node fields are null until InitializeComponents runs; every other node is found
        /// beneath _dim.
        /// </summary>
        protected ControlNode _dim;
        protected ControlNode _walkthroughFx;
        protected ControlNode _chapterBarBack;
        protected ControlNode _bgSound;
        protected ControlNode _panel;
        protected ControlNode _title;
        protected ControlNode _underConstruction;
        protected ProgressBarNode _progressBar;
        protected ControlNode _coinStates;
        protected ControlNode _coinsAmount;
        protected ControlNode _chapterAmountTxt;
        protected ContainerNode _nextChaptersCoinAmount;
        protected ContainerNode _chapter;
        protected ContainerNode _nextChapter;
        protected ContainerNode _bonus;
        protected ControlNode _shineAnim;
        protected ControlNode _lightningReduceAnim;
        protected ControlNode _lightningAnim;
        protected ControlNode _lightningAnimLong;
        protected ContainerNode _coins;
        protected BitmapTextNode _coinsAmountTxt;
        protected BitmapTextNode _chapterAmount;
        protected BitmapTextNode _nextChaptersReward;
        protected BitmapTextNode _chapterTxt;
        protected BitmapTextNode _nextChapterTxt;
        protected BitmapTextNode _bonusTxt;

        /// <summary>
        /// Exposes the coin text nodes as their TextRendererNode base so callers can write the
        /// amounts directly.
        /// </summary>
        public TextRendererNode CurrentChapterCoinsAmount => _coinsAmountTxt;

        public TextRendererNode NextChaptersCoinsAmount => _nextChaptersReward;

        /// <summary>
        /// The cast truncates the bar's numeric value toward zero.
        /// </summary>
        public int CurrentProgress => (int) _progressBar.Numeric.Value;

        public PalaceChapterProgressBarUiControl(AbstractNode rootNode)
            : base(rootNode)
        {
        }

        /// <summary>
        /// Writes the three title captions into the text nodes inside the chapter, bonus and
        /// nextChapter containers of the title node.
        /// </summary>
        public void SetChapterLabels(string regularChapterLabel, string bonusChapterLablel, string nextChaptersLabel)
        {
            _chapterTxt.TextLineRenderer.Text = regularChapterLabel;
            _bonusTxt.TextLineRenderer.Text = bonusChapterLablel;
            _nextChapterTxt.TextLineRenderer.Text = nextChaptersLabel;
        }

        public void SetInitialBarConfiguration(int currentProgress, int targetProgress)
        {
            // Sets the minimum to 0 and uses the target as the maximum. Later calls read that
            // maximum back as the target for the text and for the countdown.
            _progressBar.Numeric.SetValues(0, currentProgress, targetProgress);
            SetChapterProgressText(currentProgress, targetProgress);
        }

        /// <summary>
        /// Animates the bar from its current value to newProgress while a lightning effect plays.
        /// isLastAnimation picks the long lightning node instead of the regular one, and the same
        /// node is hidden afterwards.
        /// </summary>
        public async Task UpdateProgressAnimated(int newProgress, bool isLastAnimation)
        {
            var progressAnimationAction = _progressBar.GetAnimateProgressBarValueAction(_progressBar.Numeric.Value, newProgress, ProgressAnimationDuration);

            //animate lightnings and don't wait for it to complete
            Task animationTask = isLastAnimation
                ? _lightningAnimLong.PostStateMachineEventAsync("show")
                : _lightningAnim.PostStateMachineEventAsync("show");;

            // The text jumps to the final value before the bar starts moving. The maximum stays
            // the same, so for example 7 of 10 shows "7/10" at once.
            SetChapterProgressText(newProgress, (int) _progressBar.Numeric.Max);
            await _progressBar.StartActionAsync(progressAnimationAction);
            await animationTask;

            // Hiding the same node that was shown resets it so that a later call can show it
            // again.
            if (isLastAnimation)
            {
                LightningAnimLong_Hide();
            }
            else
            {
                LightningAnim_Hide();
            }
        }

        /// <summary>
        /// Empties the bar to 0 at the same duration and returns the animation task without
        /// awaiting it. The text is left as it is; SetChapterProgressTextIteratively counts it down
        /// separately.
        /// </summary>
        public Task UpdateProgressBarOnChapterCompletion()
        {
            var progressAnimationAction = _progressBar.GetAnimateProgressBarValueAction(_progressBar.Numeric.Value, 0,
                                                                                        ProgressAnimationDuration);

            return _progressBar.StartActionAsync(progressAnimationAction);
        }

        public async Task LightningReduceAnimationShowAsync()
        {
            // Waits for the show sequence to finish, then sends hide so the effect can be posted
            // again.
            await _lightningReduceAnim.PostStateMachineEventAsync("show");
            LightningReduceAnim_Hide();
        }

        /// <summary>
        /// Counts the text down from Max to 0 inclusive, waiting one step on the bar's frame pulse
        /// between values. With Max 20 each step waits 1300/20 = 65 over 21 steps. Max must not be
        /// zero, because the integer division throws. Any Max above 1300 gives a wait of 0.
        /// </summary>
        public async Task SetChapterProgressTextIteratively()
        {
            int maxProgress = (int) _progressBar.Numeric.Max;
            int iterationDuration = TextDecreaseAnimationDuration / maxProgress;

            for (int i = maxProgress; i >= 0; i--)
            {
                SetChapterProgressText(i, maxProgress);
                await GameTimer.Wait(iterationDuration, _progressBar.FramePulse);
            }
        }

        private void SetChapterProgressText(int currentProgress, int targetProgress)
        {
            // Produces "current/target", for example 3 and 10 give "3/10".
            _chapterAmount.TextLineRenderer.Text = string.Format("{0}/{1}", currentProgress, targetProgress);
        }

        /// <summary>
        /// Awaits the title's switch from the bonus caption to the chapter caption;
        /// TitleChapterToBonusAsync below does the reverse.
        /// </summary>
        public Task TitleBonusToChapterAsync()
        {
            return _title.PostStateMachineEventAsync("bonusToChapter");
        }

        public Task TitleChapterToBonusAsync()
        {
            return _title.PostStateMachineEventAsync("chapterToBonus");
        }

        /// <summary>
        /// Only sends "on" to the underConstruction node; the bar's value and text are left
        /// unchanged.
        /// </summary>
        public void HideBar()
        {
            UnderConstruction_On();
        }

        public async Task AnimateCoinsJumpAsync()
        {
            // If the coins are already in reducingJump, the event is not posted again and the node
            // is sent straight to default. Otherwise the jump is awaited first.
            if (!_coinStates.IsInState("reducingJump"))
            {
                await _coinStates.PostStateMachineEventAsync("reducingJump");
            }
            CoinStates_Default();
        }

        /// <summary>
        /// Puts the panel into the "next" state for the given chapter type. Any type other than
        /// Regular or Bonus leaves the panel unchanged.
        /// </summary>
        public void StartRotation(PalaceChapterType type)
        {
            if (type == PalaceChapterType.Regular)
            {
                Panel_RegularChapterNext();
            }
            if (type == PalaceChapterType.Bonus)
            {
                Panel_BonusChapterNext();
            }
        }

        /// <summary>
        /// Returns the panel to its progress state and the title to its caption for the given type.
        /// This undoes StartRotation for the same type; other types are ignored.
        /// </summary>
        public void StopRotation(PalaceChapterType type)
        {
            if (type == PalaceChapterType.Regular)
            {
                Panel_Progress();
                Title_Chapter();
            }
            if (type == PalaceChapterType.Bonus)
            {
                Panel_ProgressBonus();
                Title_Bonus();
            }
        }

        /// <summary>
        /// Dim and undim post "on" or "off" to the dim node and can be cancelled through the token.
        /// </summary>
        public Task DimUiComponent(System.Threading.CancellationToken token)
        {
            return _dim.PostStateMachineEventAsync("on", token);
        }

        public Task UndimUiComponent(System.Threading.CancellationToken token)
        {
            return _dim.PostStateMachineEventAsync("off", token);
        }

        /// <summary>
        /// Highlighting is the walkthroughFx node's show state; unhighlighting returns it to
        /// default.
        /// </summary>
        public void HighlightComponent()
        {
            WalkthroughFx_Show();
        }

        public void UnhighlightComponent()
        {
            WalkthroughFx_Default();
        }

        /// <summary>
        /// From here down each method sends one event synchronously through StateMachine.SendEvent
        /// and does not wait for any transition to finish, unlike the Post...Async calls above.
        /// </summary>
        public void Dim_Default()
        {
            _dim.StateMachine.SendEvent("default");
        }

        public void Dim_On()
        {
            _dim.StateMachine.SendEvent("on");
        }

        public void Dim_Off()
        {
            _dim.StateMachine.SendEvent("off");
        }

        public void Dim_Dimmed()
        {
            _dim.StateMachine.SendEvent("dimmed");
        }

        public void WalkthroughFx_Default()
        {
            _walkthroughFx.StateMachine.SendEvent("default");
        }

        public void WalkthroughFx_Show()
        {
            _walkthroughFx.StateMachine.SendEvent("show");
        }

        public void ChapterBarBack_Default()
        {
            _chapterBarBack.StateMachine.SendEvent("default");
        }

        public void ChapterBarBack_Bonus()
        {
            _chapterBarBack.StateMachine.SendEvent("bonus");
        }

        public void BgSound_Regular()
        {
            _bgSound.StateMachine.SendEvent("regular");
        }

        public void BgSound_BonusRound()
        {
            _bgSound.StateMachine.SendEvent("bonus_round");
        }

        public void BgSound_Mute()
        {
            _bgSound.StateMachine.SendEvent("mute");
        }

        public void Panel_Progress()
        {
            _panel.StateMachine.SendEvent("progress");
        }

        public void Panel_RegularChapterNext()
        {
            _panel.StateMachine.SendEvent("regularChapterNext");
        }

        public void Panel_RegularChapterCurrent()
        {
            _panel.StateMachine.SendEvent("regularChapterCurrent");
        }

        public void Panel_ProgressBonus()
        {
            _panel.StateMachine.SendEvent("progressBonus");
        }

        public void Panel_BonusChapterNext()
        {
            _panel.StateMachine.SendEvent("bonusChapterNext");
        }

        public void Panel_BonusChapterCurrent()
        {
            _panel.StateMachine.SendEvent("bonusChapterCurrent");
        }

        public void ShineAnim_Hide()
        {
            _shineAnim.StateMachine.SendEvent("hide");
        }

        public void ShineAnim_Show()
        {
            _shineAnim.StateMachine.SendEvent("show");
        }

        public void LightningReduceAnim_Hide()
        {
            _lightningReduceAnim.StateMachine.SendEvent("hide");
        }

        public void LightningReduceAnim_Show()
        {
            _lightningReduceAnim.StateMachine.SendEvent("show");
        }

        public void LightningAnim_Hide()
        {
            _lightningAnim.StateMachine.SendEvent("hide");
        }

        public void LightningAnim_Show()
        {
            _lightningAnim.StateMachine.SendEvent("show");
        }
        
        public void LightningAnimLong_Hide()
        {
            _lightningAnimLong.StateMachine.SendEvent("hide");
        }

        public void LightningAnimLong_Show()
        {
            _lightningAnimLong.StateMachine.SendEvent("show");
        }

        public void CoinStates_Default()
        {
            _coinStates.StateMachine.SendEvent("default");
        }

        public void CoinStates_Anim()
        {
            _coinStates.StateMachine.SendEvent("anim");
        }

        public void CoinStates_AnimChange()
        {
            _coinStates.StateMachine.SendEvent("animChange");
        }

        public void CoinStates_AnimLong()
        {
            _coinStates.StateMachine.SendEvent("animLong");
        }

        public void CoinStates_Reducing()
        {
            _coinStates.StateMachine.SendEvent("reducing");
        }

        public void CoinStates_ReducingJump()
        {
            _coinStates.StateMachine.SendEvent("reducingJump");
        }

        public void CoinsAmount_Default()
        {
            _coinsAmount.StateMachine.SendEvent("default");
        }

        public void CoinsAmount_AmountReducing()
        {
            _coinsAmount.StateMachine.SendEvent("amountReducing");
        }

        public void ChapterAmountTxt_Default()
        {
            _chapterAmountTxt.StateMachine.SendEvent("default");
        }

        public void ChapterAmountTxt_Anim()
        {
            _chapterAmountTxt.StateMachine.SendEvent("anim");
        }

        public void Title_Chapter()
        {
            _title.StateMachine.SendEvent("chapter");
        }

        public void Title_Bonus()
        {
            _title.StateMachine.SendEvent("bonus");
        }

        public void Title_NextChapter()
        {
            _title.StateMachine.SendEvent("nextChapter");
        }

        public void Title_NextChapterBonus()
        {
            _title.StateMachine.SendEvent("nextChapterBonus");
        }

        public void Title_ChapterToBonus()
        {
            _title.StateMachine.SendEvent("chapterToBonus");
        }

        public void Title_BonusToChapter()
        {
            _title.StateMachine.SendEvent("bonusToChapter");
        }

        public void Title_ChapterToNextChapter()
        {
            _title.StateMachine.SendEvent("chapterToNextChapter");
        }

        public void Title_NextChapterToChapter()
        {
            _title.StateMachine.SendEvent("nextChapterToChapter");
        }

        public void Title_BonusToNextChapter()
        {
            _title.StateMachine.SendEvent("bonusToNextChapter");
        }

        public void Title_NextChapterToBonus()
        {
            _title.StateMachine.SendEvent("nextChapterToBonus");
        }

        public void Title_Empty()
        {
            _title.StateMachine.SendEvent("empty");
        }

        public void UnderConstruction_Default()
        {
            _underConstruction.StateMachine.SendEvent("default");
        }

        public void UnderConstruction_On()
        {
            _underConstruction.StateMachine.SendEvent("on");
        }

        /// <summary>
        /// Lookups run parent first, since each search starts from a node resolved earlier in the
        /// method. base.InitializeComponents runs after every field is assigned.
        /// </summary>
        protected override void InitializeComponents()
        {
            _dim = _sceneObject.FindById<ControlNode>("dim");
            _walkthroughFx = _dim.FindById<ControlNode>("walkthroughFx");
            _chapterBarBack = _dim.FindById<ControlNode>("chapterBarBack");
            _bgSound = _dim.FindById<ControlNode>("bgSound");
            _panel = _dim.FindById<ControlNode>("panel");
            _title = _dim.FindById<ControlNode>("title");
            _underConstruction = _dim.FindById<ControlNode>("underConstruction");
            _progressBar = _panel.FindById<ProgressBarNode>("progressBar");
            _coinStates = _panel.FindById<ControlNode>("coinStates");
            _coinsAmount = _panel.FindById<ControlNode>("coinsAmount");
            _chapterAmountTxt = _panel.FindById<ControlNode>("chapterAmountTxt");
            _nextChaptersCoinAmount = _panel.FindById<ContainerNode>("nextChaptersCoinAmount");
            _chapter = _title.FindById<ContainerNode>("chapter");
            _nextChapter = _title.FindById<ContainerNode>("nextChapter");
            _bonus = _title.FindById<ContainerNode>("bonus");
            _shineAnim = _progressBar.FindById<ControlNode>("shineAnim");
            _lightningReduceAnim = _progressBar.FindById<ControlNode>("lightningReduceAnim");
            _lightningAnim = _progressBar.FindById<ControlNode>("lightningAnim");
            _lightningAnimLong = _progressBar.FindById<ControlNode>("lightningAnimLong");
            _coins = _coinStates.FindById<ContainerNode>("coins");
            _coinsAmountTxt = _coinsAmount.FindById<BitmapTextNode>("coinsAmountTxt");
            _chapterAmount = _chapterAmountTxt.FindById<BitmapTextNode>("chapterAmount");
            _nextChaptersReward = _nextChaptersCoinAmount.FindById<BitmapTextNode>("nextChaptersReward");
            _chapterTxt = _chapter.FindById<BitmapTextNode>("chapterTxt");
            _nextChapterTxt = _nextChapter.FindById<BitmapTextNode>("nextChapterTxt");
            _bonusTxt = _bonus.FindById<BitmapTextNode>("bonusTxt");

            base.InitializeComponents();
        }
    }
}
