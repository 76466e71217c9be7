/*
 * Drives the scratch card popup's scene. It looks up named nodes in the loaded scene and changes
 * what is shown only by sending string events to those nodes' state machines. Callers fill the
 * card with SetData, show the pick-area hint for the active side through ShowHighlightAreaAsync,
 * and remove it with HideHighlightAreaAsync. Two private flags make each side's hint appear at
 * most once per instance. Scratch items go into CoinItemsHolder and MultiplierItemsHolder. The
 * help button and the end of the opening animation reach callers as HelpButtonClicked and
 * StartAnimationFinished.
 */
using System;
using System.Threading;
using ZALVETIA.Common.ScratchCard.Models;
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UI.UserInterface.ScratchCard.Enums;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.ScratchCard
{
    [DynamicSceneResource("{Odysseus}/ScratchCard/scene.object")]
    public class ScratchCardPopup : PopupV3Layout<Unit>
    {
        /// <summary>
        /// Each value is the literal event name the scene's state machines receive. Several nodes
        /// share the same name, such as Default, so one constant can drive different nodes.
        /// </summary>
        public static class States
        {
            public const string Show = "show";
            public const string Hide = "hide";
            public const string Violet = "violet";
            public const string Orange = "orange";
            public const string Yellow = "yellow";
            public const string Default = "default";
            public const string Power = "power";
            public const string ShowCoinsCommunications = "showCoinsCommunications";
            public const string HideCoinsCommunications = "hideCoinsCommunications";
            public const string ShowMultiplierCommunications = "showMultiplierCommunications";
            public const string HideMultiplierCommunications = "hideMultiplierCommunications";
            public const string ManyPicks = "manyPicks";
            public const string OnePick = "onePick";
            public const string JackpotShow = "jackpotShow";
            public const string Empty = "empty";
            public const string HideBtn = "hideBtn";
            public const string ShowBtn = "showBtn";
            public const string Up = "up";
        }

        public override OrientationInPortrait OrientationInPortrait => OrientationInPortrait.PortraitOnly;
        /// <summary>
        /// Coins map to the titans side and multipliers to the gods side. Both holders use the id
        /// ScratchFieldHolder and are told apart only by the side node they were looked up under.
        /// </summary>
        public LayoutGroupNode CoinItemsHolder => _titansSideScratchFieldHolder;
        public LayoutGroupNode MultiplierItemsHolder => _godsSideScratchFieldHolder;

        public ContainerNode HelpTooltipHolder => _tooltipHolder;

        public ContainerNode BackgroundPlaceHolder => _placeholder;

        protected ControlNode _popupAnim;
        protected ControlNode _colorGlow;
        protected ControlNode _cardBgStates;
        protected BitmapTextNode _cardNumber;
        protected BitmapTextNode _titleRewardText;

        protected ControlNode _scratchCommunications;
        protected ControlNode _jackpotAnim;
        protected ControlNode _iBtnAnim;
        protected ContainerNode _tooltipHolder;
        protected ContainerNode _placeholder;
        protected ControlNode _squaresTxtStates;
        protected BitmapTextNode _pickAmountCoins;
        protected BitmapTextNode _pickAmountMultiplier;
        protected ContainerNode _godsSide;
        protected ContainerNode _titansSide;
        protected ButtonNode _iBtn;
        protected LayoutGroupNode _godsSideScratchFieldHolder;
        protected LayoutGroupNode _titansSideScratchFieldHolder;

        /// <summary>
        /// Set once the coins or multiplier hint has been shown. Nothing in this class clears them,
        /// so each hint appears at most once for the life of the popup instance.
        /// </summary>
        private bool _coinsHintShowed;
        private bool _multiplierHintShowed;

        public event Action HelpButtonClicked;
        public event Action StartAnimationFinished;

        public ScratchCardPopup(ContainerNode node) : base(node)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Forwards the help button click to HelpButtonClicked. This relies on _iBtn having
            // been assigned in InitializeComponents.
            _iBtn.Clicked += () => HelpButtonClicked?.Invoke();
            // Existing filters are cleared first, so the only listener left on popupAnim turns the
            // scene event initAnimFinished into StartAnimationFinished.
            _popupAnim.EventFilters.Clear();
            _popupAnim.EventFilters.Add(new EventFilterByEventName(
                "initAnimFinished", () => StartAnimationFinished?.Invoke()));
        }

        /// <summary>
        /// Writes the jackpot amount through ToCommaSeparatedString and the card number capped at
        /// eight characters, then picks the card background. POWER_CHASE gets the power look and
        /// the three other listed sources get the default look. Any enum value not listed sends no
        /// event and leaves the background state as it was.
        /// </summary>
        public void SetData(long jackpotAmountReward, ScratchCardSourceType scratchItemType, int cardNumber)
        {
            _titleRewardText.TextLineRenderer.Text = jackpotAmountReward.ToCommaSeparatedString();
            SetFormattedCardNumber(cardNumber);

            switch (scratchItemType)
            {
                case ScratchCardSourceType.POWER_CHASE:
                    CardBgStates_Power();
                    break;
                case ScratchCardSourceType.PROGRESSION_PATH_REWARD:
                case ScratchCardSourceType.COLLECTIBLES_BINGO:
                case ScratchCardSourceType.UNKNOWN:
                    CardBgStates_Default();
                    break;
            }
        }

        public void ShowJackpotAnimation()
        {
            JackpotAnim_JackpotShow();
        }

        /// <summary>
        /// Updates the pick count, then shows the hint for the active area. The coins hint is shown
        /// directly. The multiplier hint first hides the coins hint, waits
        /// SwitchingCommunicationDelay, then appears. If disposeToken cancels that wait, the
        /// exception is swallowed before the flag is set, so _multiplierHintShowed stays false and
        /// a later call can show the hint again. Being async void, this cannot be awaited by
        /// callers.
        /// </summary>
        public async void ShowHighlightAreaAsync(ScratchItemType currentActiveArea, int availablePicks, CancellationToken disposeToken)
        {
            // Runs before the try, so the pick text and wording update even when no hint is due.
            SetPickAmount(currentActiveArea, availablePicks);
            try
            {
                switch (currentActiveArea)
                {
                    case ScratchItemType.Coins:
                        // Skipped if the scratch communications node is already in the shown-coins
                        // state or this instance has shown the coins hint before.
                        if (!_scratchCommunications.IsInState(States.ShowCoinsCommunications) && !_coinsHintShowed)
                        {
                            ScratchCommunications_ShowCoinsCommunications();
                            _coinsHintShowed = true;
                        }
                        break;
                    case ScratchItemType.Multiplier:
                        if (!_scratchCommunications.IsInState(States.ShowMultiplierCommunications) && !_multiplierHintShowed)
                        {
                            ScratchCommunications_HideCoinsCommunications();
                            await GameTimer.Wait(ScratchCardConstants.SwitchingCommunicationDelay,
                                FramePulse, disposeToken);
                            ScratchCommunications_ShowMultiplierCommunications();
                            _multiplierHintShowed = true;
                        }
                        break;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(currentActiveArea), currentActiveArea, null);
                }
            }
            catch (OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Hides whichever hint is up. The multiplier hint is hidden only when the node is in the
        /// shown-multiplier state; in every other state, including none shown, the coins hide event
        /// is posted. The returned task is the one from posting the event with cancellationToken.
        /// </summary>
        public System.Threading.Tasks.Task HideHighlightAreaAsync(CancellationToken cancellationToken)
        {
            if (!_scratchCommunications.IsInState(States.ShowMultiplierCommunications))
                return _scratchCommunications.PostStateMachineEventAsync(States.HideCoinsCommunications, cancellationToken);
            else
                return _scratchCommunications.PostStateMachineEventAsync(States.HideMultiplierCommunications, cancellationToken);
        }

        /// <summary>
        /// A count of 0 returns before anything changes, keeping the previous number and wording.
        /// Otherwise the count goes to the area's own text and the wording follows it. For example,
        /// 3 selects ManyPicks and 1 selects OnePick; any value not above 1 also selects OnePick.
        /// </summary>
        private void SetPickAmount(ScratchItemType scratchItemType, int availablePicks)
        {
            if (availablePicks == 0)
                return;

            switch (scratchItemType)
            {
                case ScratchItemType.Coins:
                    _pickAmountCoins.TextRenderer.Text = availablePicks.ToString();
                    break;
                case ScratchItemType.Multiplier:
                    _pickAmountMultiplier.TextRenderer.Text = availablePicks.ToString();
                    break;
                default:
                    // An unknown area throws before any text or wording is written.
                    throw new ArgumentOutOfRangeException(nameof(scratchItemType), scratchItemType, null);
            }

            if (availablePicks > 1)
                SquaresTxtStates_ManyPicks();
            else
                SquaresTxtStates_OnePick();
        }

        /// <summary>
        /// Sends the hide event without returning a task, unlike HideHighlightAreaAsync, so callers
        /// cannot await the transition here.
        /// </summary>
        public void HideWithAnimation()
        {
            PopupAnim_Hide();
        }

        /// <summary>
        /// Keeps the first eight characters of the decimal text. For example, 123456789 shows as
        /// 12345678 and 42 stays 42. A minus sign counts toward the eight characters.
        /// </summary>
        private void SetFormattedCardNumber(int cardNumber)
        {
            var cardNumberString = cardNumber.ToString();
            _cardNumber.TextLineRenderer.Text = cardNumberString.Length <= 8
                ? cardNumberString
                : cardNumberString.Substring(0, 8);
        }

        /// <summary>
        /// Returns true for every back navigation and sends no hide event.
        /// </summary>
        public override bool OnNavigateBack()
        {
            return true;
        }

        public void PopupAnim_Show()
        {
            _popupAnim.StateMachine.SendEvent(States.Show);
        }

        public void PopupAnim_Hide()
        {
            _popupAnim.StateMachine.SendEvent(States.Hide);
        }

        public void ColorGlow_Violet()
        {
            _colorGlow.StateMachine.SendEvent(States.Violet);
        }

        public void ColorGlow_Orange()
        {
            _colorGlow.StateMachine.SendEvent(States.Orange);
        }

        public void ColorGlow_Yellow()
        {
            _colorGlow.StateMachine.SendEvent(States.Yellow);
        }

        public void CardBgStates_Default()
        {
            _cardBgStates.StateMachine.SendEvent(States.Default);
        }

        public void CardBgStates_Power()
        {
            _cardBgStates.StateMachine.SendEvent(States.Power);
        }

        public void ScratchCommunications_Default()
        {
            _scratchCommunications.StateMachine.SendEvent(States.Default);
        }

        public void ScratchCommunications_ShowCoinsCommunications()
        {
            _scratchCommunications.StateMachine.SendEvent(States.ShowCoinsCommunications);
        }

        public void ScratchCommunications_HideCoinsCommunications()
        {
            _scratchCommunications.StateMachine.SendEvent(States.HideCoinsCommunications);
        }

        public void ScratchCommunications_ShowMultiplierCommunications()
        {
            _scratchCommunications.StateMachine.SendEvent(States.ShowMultiplierCommunications);
        }

        public void ScratchCommunications_HideMultiplierCommunications()
        {
            _scratchCommunications.StateMachine.SendEvent(States.HideMultiplierCommunications);
        }

        public void SquaresTxtStates_ManyPicks()
        {
            _squaresTxtStates.StateMachine.SendEvent(States.ManyPicks);
        }

        public void SquaresTxtStates_OnePick()
        {
            _squaresTxtStates.StateMachine.SendEvent(States.OnePick);
        }

        public void JackpotAnim_Default()
        {
            _jackpotAnim.StateMachine.SendEvent(States.Default);
        }

        public void JackpotAnim_JackpotShow()
        {
            _jackpotAnim.StateMachine.SendEvent(States.JackpotShow);
        }

        public void IBtnAnim_Empty()
        {
            _iBtnAnim.StateMachine.SendEvent(States.Empty);
        }

        public void IBtnAnim_HideBtn()
        {
            _iBtnAnim.StateMachine.SendEvent(States.HideBtn);
        }

        public void IBtnAnim_ShowBtn()
        {
            _iBtnAnim.StateMachine.SendEvent(States.ShowBtn);
        }

        public void IBtn_Up()
        {
            _iBtn.StateMachine.SendEvent(States.Up);
        }

        /// <summary>
        /// Order matters here, because each lookup searches under a node found earlier, so a parent
        /// must be assigned before its children. The two scratch field holders share one id and are
        /// separated only by searching from godsSide or titansSide. The base call runs last, after
        /// every field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _popupAnim = _sceneObject.FindById<ControlNode>("popupAnim");
            _colorGlow = _popupAnim.FindById<ControlNode>("colorGlow");
            _cardBgStates = _popupAnim.FindById<ControlNode>("cardBgStates");
            _cardNumber = _popupAnim.FindById<BitmapTextNode>("cardNumber");
            _titleRewardText = _popupAnim.FindById<BitmapTextNode>("titleRewardText");
            _scratchCommunications = _popupAnim.FindById<ControlNode>("scratchCommunications");
            _jackpotAnim = _popupAnim.FindById<ControlNode>("jackpotAnim");
            _iBtnAnim = _popupAnim.FindById<ControlNode>("iBtnAnim");
            _tooltipHolder = _popupAnim.FindById<ContainerNode>("tooltipHolder");
            _placeholder = _cardBgStates.FindById<ContainerNode>("placeholder");
            _squaresTxtStates = _scratchCommunications.FindById<ControlNode>("squaresTxtStates");
            _pickAmountCoins = _scratchCommunications.FindById<BitmapTextNode>("pickAmountCoins");
            _pickAmountMultiplier = _scratchCommunications.FindById<BitmapTextNode>("pickAmountMultiplier");
            _godsSide = _scratchCommunications.FindById<ContainerNode>("godsSide");
            _titansSide = _scratchCommunications.FindById<ContainerNode>("titansSide");
            _iBtn = _iBtnAnim.FindById<ButtonNode>("iBtn");
            _godsSideScratchFieldHolder = _godsSide.FindById<LayoutGroupNode>("ScratchFieldHolder");
            _titansSideScratchFieldHolder = _titansSide.FindById<LayoutGroupNode>("ScratchFieldHolder");
            base.InitializeComponents();
        }
    }
}
