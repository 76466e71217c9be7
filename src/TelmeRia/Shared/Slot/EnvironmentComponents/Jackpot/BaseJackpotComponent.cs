using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel.Item;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.EnvironmentComponents;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot
{
    /// <summary>
    /// The jackpot panel of a machine whose jackpots are progressive states: each panel item shows its
    /// state's prize pool plus its bet multiplier times the total bet, counting up to it. A state that
    /// comes with checkpoints on a spin is a won jackpot: after the stop, the won item is highlighted over
    /// the darkened panel, its jackpot icons play their win animation, the popup is shown and the win is
    /// added to the spin's win. Jackpot icons landing on reels that can still make a jackpot play their
    /// landing animation and sound. In free spins a jackpot is won only where the machine allows it.
    /// </summary>
    public abstract class BaseJackpotComponent : EnvironmentComponent, IRunnerComponent, IListener<BetChanged>
    {
        private const string PanelName = "jackpot";
        private const string DarknessName = "jackpot_darkness";
        private const string ItemNamePattern = "jackpot_{0}";
        private const string ItemTextName = "digital_txt";
        private const string MultiplierCheckpoint = "COLLECT_TOTAL_BET_MULTIPLIER_PRIZE";
        private const string PrizePoolCheckpoint = "COLLECT_COINS_PRIZE_POOL";
        private const string AnticipationSoundPattern = "icon_landing_{0}_sound";
        private const string WinAnimation = "anim";
        private const double CountingDelta = 1000;

        protected readonly IBaseJackpotHelper Helper;
        protected readonly List<JackpotEntity> AnticipatedEntities = new List<JackpotEntity>();

        protected LandingCalculator LandingCalculator { get; set; }

        /// <summary>
        /// How long the won item and its icons play before the popup (milliseconds).
        /// </summary>
        protected int JackpotIconsWinAnimationTime { get; set; }

        protected IEnumerable<JackpotPanelItem> JackpotItems { get; set; } = new List<JackpotPanelItem>();

        protected ControlNode JackpotPanel { get; set; }

        protected ControlNode JackpotDarkness { get; set; }

        protected SlotPopupController PopupController { get; private set; }

        protected ActionActivator ActionActivator { get; private set; }

        /// <summary>
        /// One landing sound for each reel.
        /// </summary>
        protected SoundPlayerNode[] AnticipationSounds { get; private set; } = new SoundPlayerNode[0];

        protected bool IsFreeSpins { get; private set; }

        protected bool IsStoppedByUser { get; private set; }

        protected BaseJackpotComponent(IBaseJackpotHelper helper)
        {
            Helper = helper;
        }

        public override void Initialize()
        {
            base.Initialize();
            PopupController = new SlotPopupController(MachineEnvironment.EventAggregator);
            ActionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse);
            InitJackpotItems(MachineEnvironment.SlotScene);
        }

        public override void Deinitialize()
        {
            ActionActivator?.Stop();
            base.Deinitialize();
        }

        public override void Subscribe()
        {
            base.Subscribe();
            MachineEnvironment.EventAggregator.AddListener(this);
            GameStateMachine.MakeRequest.Entered += OnMakeRequestEntered;
            GameStateMachine.ImmediatelyStop.Entered += OnImmediatelyStopEntered;
            GameStateMachine.BeginFreeSpins.Entered += OnFreeSpinsStart;
            GameStateMachine.EndOfFreeSpins.Entered += OnFreeSpinsEnd;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.EndOfFreeSpins.Entered -= OnFreeSpinsEnd;
                GameStateMachine.BeginFreeSpins.Entered -= OnFreeSpinsStart;
                GameStateMachine.ImmediatelyStop.Entered -= OnImmediatelyStopEntered;
                GameStateMachine.MakeRequest.Entered -= OnMakeRequestEntered;
            }

            MachineEnvironment.EventAggregator.RemoveListener(this);
            base.Unsubscribe();
        }

        /// <summary>
        /// The panel "jackpot" holds one node per jackpot, "jackpot_0" and on, each with its value text;
        /// item i is the jackpot of progressive state JackpotProgressiveStateStartId + i.
        /// </summary>
        protected virtual void InitJackpotItems(GameComponent scene)
        {
            JackpotPanel = (scene as AbstractNode)?.FindById<ControlNode>(PanelName);
            JackpotDarkness = (scene as AbstractNode)?.FindById<ControlNode>(DarknessName);
            JackpotItems = Enumerable.Range(0, Helper.JackpotsCount)
                .Select(i => new JackpotPanelItem
                {
                    StateId = Helper.JackpotProgressiveStateStartId + i,
                    TextComponent = JackpotPanel?.FindById<AbstractNode>(string.Format(ItemNamePattern, i))?.FindById<AbstractTextRendererNode>(ItemTextName),
                    WinAnimations = new List<GameComponent>()
                })
                .ToList();
        }

        /// <summary>
        /// Every reel gets the landing sound of the jackpot icon, a node of type T in the sounds scene.
        /// </summary>
        protected void LoadAnticipationSounds<T>(int jackpotIconId) where T : GameComponent
        {
            var sound = MachineEnvironment.SoundsScene?.FindById<T>(string.Format(AnticipationSoundPattern, jackpotIconId))?.GetSound();
            AnticipationSounds = Enumerable.Repeat(sound, MachineEnvironment.SlotParams.ReelCount).ToArray();
        }

        public void Handle(BetChanged message)
        {
            UpdateJackpots(false);
            StartJackpotPanelAnimations(true);
        }

        protected void OnMakeRequestParamEntered(SpinResponse current, SpinResponse previous)
        {
            UpdateJackpots(true);
            StartJackpotPanelAnimations();
        }

        private void OnMakeRequestEntered()
        {
            IsStoppedByUser = false;
            StopAnimation(AnticipatedEntities, "repeated");
            AnticipatedEntities.Clear();
        }

        private void OnImmediatelyStopEntered()
        {
            IsStoppedByUser = true;
        }

        private void OnFreeSpinsEnd()
        {
            EndFreeSpins(GameStateMachine.Stop.CurrentResponse?.freeSpinModeId ?? 0);
        }

        protected void OnFreeSpinsStart()
        {
            StartFreeSpins(LastResponseOrStart().freeSpinModeId);
        }

        protected virtual void StartFreeSpins(int freeSpinsModeId)
        {
            IsFreeSpins = true;
            SwitchPanelVisibility(freeSpinsModeId);
        }

        protected virtual void EndFreeSpins(int freeSpinsModeId)
        {
            IsFreeSpins = false;
            SwitchPanelVisibility(freeSpinsModeId);
        }

        /// <summary>
        /// Takes the jackpots' prize pools and multipliers from the response's progressive states. On a
        /// spin (not at the start of the game) a state with checkpoints is won: its item keeps the win
        /// amount, the total bet times the multiplier checkpoint plus the prize pool checkpoint, and the
        /// number of its jackpot icons on the reels.
        /// </summary>
        protected void ParseProgressiveStates(SpinResponse response, bool isInit = false)
        {
            if (!(response?.ProgressiveStates is List<ProgressiveState> states))
            {
                return;
            }

            foreach (var item in JackpotItems)
            {
                item.IsAfterWin = item.IsWin;
                item.IsWin = false;
            }

            foreach (var state in states)
            {
                var item = JackpotItems.FirstOrDefault(i => i.StateId == state.id);
                if (item == null)
                {
                    continue;
                }

                item.PrizePool = state.coinsPrizePool;
                if (state.checkpoints == null || state.checkpoints.Count == 0)
                {
                    continue;
                }

                var prizePool = 0d;
                foreach (var checkpoint in state.checkpoints)
                {
                    if (checkpoint.winType == MultiplierCheckpoint)
                        item.Multiplier = checkpoint.ValueAsDouble();
                    if (checkpoint.winType == PrizePoolCheckpoint)
                        prizePool = checkpoint.ValueAsDouble();
                }

                if (isInit || (IsFreeSpins && !IsJackpotActive(response.freeSpinModeId)))
                {
                    continue;
                }

                item.IsWin = true;
                item.WinAmount = (long)Math.Round(GetTotalBetValue() * item.Multiplier + prizePool);
                item.IconsAmount = GetJackpotIconsCount(response, item.StateId);
            }
        }

        /// <summary>
        /// Sets each item's value, prize pool plus multiplier times the total bet (a won item has paid its
        /// pool), and where its count starts: on a spin from the value shown, at most CountingDelta below;
        /// otherwise CountingDelta below, or half way for a small value.
        /// </summary>
        protected void UpdateJackpots(bool onSpin = false)
        {
            var totalBet = GetTotalBetValue();
            foreach (var item in JackpotItems)
            {
                item.CurValue = (!onSpin && item.IsWin ? 0d : item.PrizePool) + totalBet * item.Multiplier;
                if (onSpin && !item.IsAfterWin)
                {
                    if (item.CurValue - item.PrevValue > CountingDelta)
                        item.PrevValue = item.CurValue - CountingDelta;
                }
                else
                {
                    item.PrevValue = item.CurValue - (item.CurValue > CountingDelta ? CountingDelta : item.CurValue / 2);
                }
            }
        }

        /// <summary>
        /// Counts every item's text from its start to its value, or shows the value at once.
        /// </summary>
        protected virtual void StartJackpotPanelAnimations(bool doNotCount = false)
        {
            var actions = new List<AbstractIntervalAction>();
            foreach (var item in JackpotItems)
            {
                var panelItem = item;
                if (doNotCount)
                {
                    panelItem.PrevValue = panelItem.CurValue;
                    ShowValue(panelItem, panelItem.CurValue);
                    continue;
                }

                var counting = new InterpolateIntervalAction<double>()
                    .WithParameters(2000, panelItem.PrevValue, panelItem.CurValue, MathHelper.LinearInterpolation);
                counting.ValueChange += value =>
                {
                    panelItem.PrevValue = value;
                    ShowValue(panelItem, value);
                };
                panelItem.CountingAnimation = counting;
                actions.Add(counting);
            }

            if (actions.Count > 0)
                ActionActivatorStartAction(new ParallelInterval(actions));
        }

        protected void ActionActivatorStartAction(AbstractIntervalAction action)
        {
            ActionActivator.Stop();
            ActionActivator.Action = action;
            if (!MachineEnvironment.CancellationTokenSource.IsCancellationRequested)
                ActionActivator.Start();
        }

        private static void ShowValue(JackpotPanelItem item, double value)
        {
            if (item.TextComponent is AbstractNode text)
                Monosyne.Ext.Utils.TextHelpers.ChangeText(text, Math.Round(value).ToCommaSeparatedString());
        }

        /// <summary>
        /// After the stop: the jackpots follow the response and the won one, if any, is shown and paid.
        /// </summary>
        public virtual async void Run(Awaiter<bool> awaiter)
        {
            var current = GameStateMachine.Stop.CurrentResponse;
            ParseProgressiveStates(current);
            UpdateJackpots(true);
            StartJackpotPanelAnimations(IsFreeSpins);

            var winItem = JackpotItems.FirstOrDefault(i => i.IsWin);
            if (winItem == null)
            {
                return;
            }

            awaiter.AddRef();
            MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsOpened>();
            var entities = GetJackpotEntities(current.ViewReels, winItem.StateId);
            StopHighlightItems();
            HighlightItem(winItem);
            ShowDarkness(true);
            StartAnimation(entities, WinAnimation);
            try
            {
                await GameTimer.Wait(JackpotIconsWinAnimationTime, null, MachineEnvironment.CancellationTokenSource.Token);
                await ShowPopupAsync(winItem);
            }
            catch (OperationCanceledException)
            {
            }

            StopAnimation(entities, WinAnimation);
            StopHighlightItems();
            ShowDarkness(false);
            UpdateJackpots(false);
            StartJackpotPanelAnimations();
            MachineEnvironment.EventAggregator.SendMessage(new SlotEvents.Win(current.WinAmount + winItem.WinAmount));
            MachineEnvironment.EventAggregator.SendMessage<SlotEvents.PopupIsClosed>();
            awaiter.Release();
        }

        protected virtual void HighlightItem(JackpotPanelItem winItem)
        {
            winItem.WinAnimations?.ForEach(animation => animation.PostStateMachineEvent("active"));
            JackpotPanel?.FindById<AbstractNode>(string.Format(ItemNamePattern, JackpotItems.ToList().IndexOf(winItem)))?.PostStateMachineEvent("win");
        }

        protected virtual void StopHighlightItems()
        {
            foreach (var item in JackpotItems)
            {
                item.WinAnimations?.ForEach(animation => animation.PostStateMachineEvent("default"));
                JackpotPanel?.FindById<AbstractNode>(string.Format(ItemNamePattern, JackpotItems.ToList().IndexOf(item)))?.PostStateMachineEvent("default");
            }
        }

        /// <summary>
        /// Shows every item as inactive, as the panel is while its jackpots cannot be won.
        /// </summary>
        protected void DimItems()
        {
            for (var i = 0; i < JackpotItems.Count(); i++)
            {
                JackpotPanel?.FindById<AbstractNode>(string.Format(ItemNamePattern, i))?.PostStateMachineEvent("dimmed");
            }
        }

        protected virtual void ShowDarkness(bool visible)
        {
            JackpotDarkness?.PostStateMachineEvent(visible ? "show" : "hide");
        }

        /// <summary>
        /// A reel lands its jackpot icons when the icons seen so far can still make a jackpot.
        /// </summary>
        protected bool IsReelAnticipated(int reelIndex)
        {
            return LandingCalculator != null && LandingCalculator.IsLandingAllowed(reelIndex);
        }

        protected virtual bool IsJackpotActive(int freeSpinModeId)
        {
            return Helper.IsJackpotActive(freeSpinModeId);
        }

        protected virtual double GetTotalBetValue()
        {
            return MachineEnvironment.BetManager.TotalFeatureValue;
        }

        protected virtual int GetJackpotIconsCount(SpinResponse spinResult, int jackpotId)
        {
            return spinResult.ViewReels.SelectMany(reel => reel).Count(icon => IsJackpotIcon(icon, jackpotId));
        }

        protected virtual bool IsJackpotIcon(int iconId, int jackpotId)
        {
            return Helper.IsJackpotIcon(iconId);
        }

        private SpinResponse LastResponseOrStart()
        {
            return GameStateMachine.Stop.CurrentResponse ?? MachineEnvironment.ResponseWrapper.LastResponse;
        }

        protected abstract IList<JackpotEntity> GetJackpotEntities(List<List<int>> viewReels, int jackpotId);

        protected abstract void StartAnimation(IList<JackpotEntity> entities, string animation);

        protected abstract void StopAnimation(IList<JackpotEntity> entities, string animation);

        /// <summary>
        /// Shows the panel as the free spins mode (or its end) wants it.
        /// </summary>
        protected abstract void SwitchPanelVisibility(int freeSpinsModeId);

        protected abstract Task ShowPopupAsync(JackpotPanelItem item);
    }
}
