/*
 * Shows the reward result of a scratch card. SetRewardData writes the total coins, stores whether
 * the jackpot or the amazing title applies, and picks the background for the card source. When
 * popupAnim emits startOfAnimation, the stored title animation is played, so SetRewardData needs
 * to run before that event. The collect button raises CollectClicked, and
 * ExecuteActionWithCoinsFlyingSound brackets a caller's task between the play and stop sound
 * events. HideAsync lets callers await the hide transition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ZALVETIA.Common.ScratchCard.Models;
using ZALVETIA.Common.UI.UserInterface.Popups;
using ZALVETIA.Common.UI.UserInterface.ScratchCard.Enums;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.Scene.Resources;
using Slots.Common.StagesBase;

namespace ZALVETIA.Common.UI.UserInterface.ScratchCard
{
    [DynamicSceneResource("{Odysseus}/ScratchRewardPopup/promoPopup.object")]
    public class ScratchCardRewardPopup : PopupV3Layout<Unit>
    {
        public static class States
        {
            public const string Show = "show";
            public const string Hide = "hide";
            public const string Empty = "empty";
            public const string Default = "default";
            public const string Power = "power";
            public const string Up = "up";
            public const string Jackpot = "jackpot";
            public const string Amazing = "amazing";
            public const string SoundStop = "soundStop";
            public const string SoundPlay = "soundPlay";
        }

        public override OrientationInPortrait OrientationInPortrait => OrientationInPortrait.PortraitOnly;

        public ContainerNode FlyingCoinsAnimationHolder => _coinsFlyingHolder;

        public ContainerNode BackgroundPlaceHolder => _placeholder;

        public event Action CollectClicked;

        protected ControlNode _popupAnim;
        protected RenderStatesNode _results;
        protected ControlNode _jackpotAnim;
        protected ContainerNode _coinsFlyingHolder;
        protected ControlNode _coinsFlyingSounds;
        protected ControlNode _popupBgStates;
        protected ButtonNode _collectBtn;
        protected MultilineBitmapTextNode _rewardTxt;
        protected ContainerNode _placeholder;

        public ScratchCardRewardPopup(ContainerNode node) : base(node)
        {
        }

        protected override void OnInitialize()
        {
            base.OnInitialize();

            // Forwards the collect button click to CollectClicked. This relies on _collectBtn
            // having been assigned in InitializeComponents.
            _collectBtn.Clicked += () => CollectClicked?.Invoke();
            // Existing filters are cleared, so the only listener on popupAnim is the one that
            // turns startOfAnimation into the title animation.
            _popupAnim.EventFilters.Clear();
            _popupAnim.EventFilters.Add(new EventFilterByEventName(
                "startOfAnimation", OpenAnimationFinished));
        }

        /// <summary>
        /// Written by SetRewardData and read when startOfAnimation fires. Before the first
        /// SetRewardData it holds the enum's default value.
        /// </summary>
        private ScratchCardRewardTitleType _titleType;

        /// <summary>
        /// Sends the title animation chosen from _titleType. Values other than Jackpot and Amazing
        /// send nothing.
        /// </summary>
        private void OpenAnimationFinished()
        {
            switch (_titleType)
            {
                case ScratchCardRewardTitleType.Jackpot:
                    JackpotAnim_Jackpot();
                    break;
                case ScratchCardRewardTitleType.Amazing:
                    JackpotAnim_Amazing();
                    break;
            }
        }

        /// <summary>
        /// The total is the sum of all coin rewards times multiplier. For example, [100, 250, 50]
        /// with multiplier 3 gives 400 × 3 = 1200. An empty list sums to 0, so the text shows the
        /// formatted 0, and Enumerable.Sum throws OverflowException if the coin sum exceeds the
        /// long range.
        /// </summary>
        public void SetRewardData(List<long> coinsReward, long multiplier, bool isJackpotAchieved,
            ScratchCardSourceType collectModelSource)
        {
            var amount = coinsReward.Sum() * multiplier;

            _rewardTxt.TextRenderer.Text = amount.ToCommaSeparatedString();
            _titleType = isJackpotAchieved
                ? ScratchCardRewardTitleType.Jackpot
                : ScratchCardRewardTitleType.Amazing;

            // POWER_CHASE gets the power background and the three other listed sources get the
            // default one. Unlisted values leave the background state unchanged.
            switch (collectModelSource)
            {
                case ScratchCardSourceType.POWER_CHASE:
                    PopupBgStates_Power();
                    break;
                case ScratchCardSourceType.PROGRESSION_PATH_REWARD:
                case ScratchCardSourceType.COLLECTIBLES_BINGO:
                case ScratchCardSourceType.UNKNOWN:
                    PopupBgStates_Default();
                    break;
            }
        }

        /// <summary>
        /// Posts the same Hide event that PopupAnim_Hide sends, but returns the task so callers can
        /// await it and cancel it with cancellationToken.
        /// </summary>
        public System.Threading.Tasks.Task HideAsync(System.Threading.CancellationToken cancellationToken)
        {
            return _popupAnim.PostStateMachineEventAsync(States.Hide, cancellationToken);
        }

        /// <summary>
        /// Sends SoundPlay, awaits the task that was already started, then sends SoundStop. The
        /// sound therefore covers only the time action still has left when this is called.
        /// </summary>
        public async Task ExecuteActionWithCoinsFlyingSound(Task action)
        {
            CoinsFlyingSounds_SoundPlay();
            await action;
            CoinsFlyingSounds_SoundStop();
        }

        public void PopupAnim_Show()
        {
            _popupAnim.StateMachine.SendEvent(States.Show);
        }

        public void PopupAnim_Hide()
        {
            _popupAnim.StateMachine.SendEvent(States.Hide);
        }

        public void PopupAnim_Empty()
        {
            _popupAnim.StateMachine.SendEvent(States.Empty);
        }

        public void PopupBgStates_Default()
        {
            _popupBgStates.StateMachine.SendEvent(States.Default);
        }

        public void PopupBgStates_Power()
        {
            _popupBgStates.StateMachine.SendEvent(States.Power);
        }

        public void CollectBtn_Up()
        {
            _collectBtn.StateMachine.SendEvent(States.Up);
        }

        public void JackpotAnim_Default()
        {
            _jackpotAnim.StateMachine.SendEvent(States.Default);
        }

        public void JackpotAnim_Jackpot()
        {
            _jackpotAnim.StateMachine.SendEvent(States.Jackpot);
        }

        public void JackpotAnim_Amazing()
        {
            _jackpotAnim.StateMachine.SendEvent(States.Amazing);
        }

        public void CoinsFlyingSounds_SoundStop()
        {
            _coinsFlyingSounds.StateMachine.SendEvent(States.SoundStop);
        }

        public void CoinsFlyingSounds_SoundPlay()
        {
            _coinsFlyingSounds.StateMachine.SendEvent(States.SoundPlay);
        }

        /// <summary>
        /// Order matters, because the button, reward text and background are searched for inside
        /// the results node, and placeholder inside the background node. The base call runs last,
        /// after every field is set.
        /// </summary>
        protected override void InitializeComponents()
        {
            _popupAnim = _sceneObject.FindById<ControlNode>("popupAnim");
            _results = _popupAnim.FindById<RenderStatesNode>("results");
            _jackpotAnim = _popupAnim.FindById<ControlNode>("jackpotAnim");
            _coinsFlyingHolder = _popupAnim.FindById<ContainerNode>("coinsFlyingHolder");
            _coinsFlyingSounds = _popupAnim.FindById<ControlNode>("coinsFlyingSounds");
            _popupBgStates = _results.FindById<ControlNode>("popupBgStates");
            _collectBtn = _results.FindById<ButtonNode>("collectBtn");
            _rewardTxt = _results.FindById<MultilineBitmapTextNode>("rewardTxt");
            _placeholder = _popupBgStates.FindById<ContainerNode>("placeholder");
            base.InitializeComponents();
        }
    }
}
