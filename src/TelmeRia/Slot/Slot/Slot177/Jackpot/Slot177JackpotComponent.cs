/*
 * Drives this slot's jackpot panel on top of the base single-engine jackpot component. It builds
 * panel items with rolling digit lines, counts displayed values from previous to current amounts,
 * highlights wins with sound and frame glow, and pays the platinum jackpot when a bonus reports
 * it. Icon counting treats icon 13 as the platinum jackpot's icon and icon 12 as the icon for
 * every other jackpot. Panel animations run through ActionActivator, which is paused while the
 * game scene is inactive. The bonus path highlights the win, waits, shows a popup, then refreshes
 * the panel, adds the amount to the stop response and resumes the state machine.
 */
namespace TelmeRia.Slot.Slot.Slot177.Jackpot
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using Monosyne;
    using Monosyne.Actions.Interval;
    using Monosyne.Components;
    using Monosyne.Ext;
    using Monosyne.Ext.Actions;
    using Monosyne.Scene.V3;
    using ReelsEngine.V2ToV3Migration;
    using TelmeRia.Core;
    using TelmeRia.Core.ReelNetAPI;
    using SlotCommon;
    using TelmeRia.PririTix;
    using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
    using Events.BonusEndEvents;
    using static TelmeRia.Shared.Slot.Events.SlotEvents;
    using Components.LandingAnimator;
    using TelmeRia.Shared;
    using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot;
    using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;
    using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel.Item;
    using Slots.Common;
    using Slots.Common.ShiftedCounter;
    using Slots.Common.Utils;

    internal class Slot177JackpotComponent : BaseSingleEngineJackpotComponent,
        IListener<BonusJackpotWin>,
        IListener<FreeSpinWin>
    {
        /// <summary>
        /// Each digit line clones the sample text node this many times, which caps how many
        /// characters a jackpot value can render.
        /// </summary>
        private const int JackpotDigitsBufferSize = 50;
        private const int PlatinumJackpotId = 6;

        private readonly IMultiIconsJackpotHelper _jackpotHelper;
        private readonly Slot177Config _slotConfig;

        private ControlNode _jackpotBackground;
        private ControlNode _jackpotFrameGlow;
        private ControlNode _jackpotSound;

        public Slot177JackpotComponent(IMultiIconsJackpotHelper helper, Slot177Config slotConfig)
            : base(helper)
        {
            _slotConfig = slotConfig;
            _jackpotHelper = helper;
            // The landing calculator receives the configured maximum number of jackpot icons on
            // the reels, the helper's jackpot icon ids and the configured minimum icon count
            // needed to win.
            LandingCalculator = new LandingCalculator(slotConfig.MaxJackpotsOnReels, _jackpotHelper.JackpotIconIds, slotConfig.JackpotMinimumIconsToWin);
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);

            // Anticipation sounds are loaded only for the first jackpot icon id.
            LoadAnticipationSounds<SoundPlayerNode>(_jackpotHelper.JackpotIconIds.First());
        }

        public override void Subscribe()
        {
            base.Subscribe();

            MachineEnvironment.GameScene.ActiveChanged += OnActiveChanged;
            GameStateMachine.Scatter.Entered += OnScatterEntered;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.Scatter.Entered -= OnScatterEntered;
            }
            MachineEnvironment.GameScene.ActiveChanged -= OnActiveChanged;

            base.Unsubscribe();
        }

        private void OnActiveChanged(GameComponent pulser)
        {
            // Counting and shifting actions stop while the game scene is inactive and continue
            // once it becomes active again.
            ActionActivator.Pause = !pulser.Active;
        }

        protected override int GetWinAnimationTime()
        {
            // This is the duration of the first jackpot icon's "anim" action plus 500 ms, so a
            // 1500 ms animation gives 2000 ms.
            return (int)MachineEnvironment.IconModel
                .Icon(_jackpotHelper.JackpotIconIds.First(), true)
                .GetActions()["anim"].DurationInMilliseconds + 500;
        }

        protected override int GetJackpotIconsCount(SpinResponse spinResult, int jackpotId)
        {
            // All reel columns are flattened, so matching icons are counted across the whole
            // visible window.
            return spinResult.ViewReels.SelectMany(icons => icons).Count(GetJackpotIconCondition(jackpotId));
        }

        protected override bool IsJackpotIcon(int iconId, int jackpotId)
        {
            var condition = GetJackpotIconCondition(jackpotId);
            return condition(iconId);
        }

        private Func<int, bool> GetJackpotIconCondition(int jackpotId)
        {
            // Jackpot id 6 matches only icon 13; any other jackpot id matches only icon 12.
            if (jackpotId == PlatinumJackpotId)
                return iconId => iconId == 13;

            return iconId => iconId == 12;
        }

        protected override void InitJackpotItems(GameComponent scene)
        {
            JackpotPanel = scene.FindById<ControlNode>("jackpot");
            JackpotDarkness = scene.FindById<ControlNode>("jackpot_darkness");

            var cellPropsProvider = GetCellPropsProvider();

            var items = new List<Slot177JackpotPanelItem>();
            for (var i = 0; i < Helper.JackpotsCount; i++)
            {
                // Items are created in reverse id order, so with 4 jackpots the list holds ids 3,
                // 2, 1 and 0.
                var itemId = Helper.JackpotsCount - i - 1;

                var item = PostConstructionFactory.Create<Slot177JackpotPanelItem,
                    JackpotPanelItemParameters>(new JackpotPanelItemParameters(JackpotPanel, itemId));

                var panelItem = JackpotPanel.FindById<AbstractNode>(item.SceneId);
                var sample = panelItem.FindById<BitmapTextNode>("symbol_txt");
                var holder = panelItem.FindById<ContainerNode>("symbol_holder");
                item.CountingLine = GetCountingLine(cellPropsProvider, sample, holder);

                // The sample only serves as the template for the cloned digit fields, so it is
                // hidden once the line has been built.
                sample.Visible = false;

                items.Add(item);
            }

            JackpotItems = items;

            _jackpotSound = MachineEnvironment.SoundsScene.FindById<ControlNode>("jackpot_win_sound");
            _jackpotBackground = JackpotPanel.FindById<ControlNode>("jp_panel_bg");
            _jackpotFrameGlow = scene.FindById<ControlNode>("frame_glow");
        }

        protected override void OnInitGameParamEntered(SpinResponse current, SpinResponse previous)
        {
            // The handler detaches itself so that this setup runs only on the first parameterized
            // init entry.
            GameStateMachine.InitGame.ParamedEntered -= OnInitGameParamEntered;

            JackpotIconsWinAnimationTime = GetWinAnimationTime();

            // States are parsed first so that CurValue is filled before each counting line is
            // initialized to it without any count-up.
            ParseProgressiveStates(current, true);
            UpdateJackpots(false);

            InitializeJackpotAnimation();

            // A restored game that still has free spins goes straight into the free-spins setup.
            if (current.FreeSpins.Count > 0)
            {
                OnFreeSpinsStart();
            }
        }

        private void InitializeJackpotAnimation()
        {
            JackpotItems.ForEach(x => x.CountingLine.Initialize(x.CurValue));
        }

        private CellPropsProvider GetCellPropsProvider()
        {
            return new CellPropsProvider();
        }

        private LineCells GetCountingLine(CellPropsProvider cellPropsProvider, BitmapTextNode sample,
             ContainerNode holder)
        {
            var textFields = CloningTextFieldFactory.Clone(sample, holder, JackpotDigitsBufferSize);

            return new HolderCenteringLineCells(holder.BoundingRect.Size(),
                sample.TextLineRenderer.Size,
                _slotConfig.JackpotShiftDuration,
                textFields,
                cellPropsProvider);
        }

        protected override void StartJackpotPanelAnimations(bool doNotCount = false)
        {
            if (IsFreeSpins)
            {
                // During free spins the panel never counts; values always jump.
                doNotCount = true;
            }

            var events = new List<AbstractIntervalAction>();

            foreach (var index in Enumerable.Range(0, JackpotItems.Count()))
            {
                var item = JackpotItems.ElementAt(index);
                var from = item.PrevValue;
                var to = item.CurValue;
                // A value that dropped, for example after a jackpot reset, or a no-count request
                // jumps straight to the target, and PrevValue is synced immediately.
                if (doNotCount || to < from)
                {
                    item.PrevValue = item.CurValue;

                    var shiftAction = item.CountingLine.GetShiftAction(to);
                    events.Add(shiftAction);
                }
                else
                {
                    // Counting from 100 to 103 gives 4 iterations. Each Done sets PrevValue to the
                    // shown value and then advances from, so PrevValue ends at 103.
                    var iterations = (int)(to - from) + 1;

                    var shiftAction = new MultipleFactoredLazyAction(()
                        => item.CountingLine.GetShiftAction(from));
                    shiftAction.Done += () => item.PrevValue = from++;
                    var repeat = new RepeatInterval(shiftAction, iterations);

                    events.Add(repeat);
                }
            }

            // All items animate at the same time under one parallel action.
            ActionActivatorStartAction(new ParallelInterval(events));
        }

        public override void Run(Awaiter<bool> awaiter)
        {
            base.Run(awaiter);

            // CommonJackpotWin is broadcast only after the base run and only when at least one
            // item is marked as a win.
            if (JackpotItems.Any(x => x.IsWin))
            {
                MachineEnvironment.EventAggregator.SendMessage<CommonJackpotWin>();
            }
        }

        protected override void HighlightItem(JackpotPanelItem winItem)
        {
            var isPlatinum = winItem.StateId == PlatinumJackpotId;

            // The events are "play_platinum" or "play_jackpot" for the sound, and "active_silver"
            // or "active" for the glow.
            _jackpotSound.PostStateMachineEvent("play" + (isPlatinum ? "_platinum" : "_jackpot"));
            _jackpotFrameGlow.PostStateMachineEvent("active" + (isPlatinum ? "_silver" : string.Empty));

            base.HighlightItem(winItem);
        }

        protected override void StopHighlightItems()
        {
            base.StopHighlightItems();

            _jackpotFrameGlow.PostStateMachineEvent("default");
            _jackpotSound.PostStateMachineEvent("default");
        }

        public void Handle(BonusJackpotWin message)
        {
            WinJackpotFromBonusAsync();
        }

        public void Handle(FreeSpinWin message)
        {
            StartFreeSpins(0);
        }

        private void OnScatterEntered()
        {
            // On scatter entry the panel snaps to its current values without counting.
            StartJackpotPanelAnimations(true);
        }

        /// <summary>
        /// Pays the platinum jackpot after a bonus: the panel snaps, the item is marked and
        /// highlighted under darkness, the popup is shown, then the panel is refreshed and counted,
        /// and the win is applied before the state machine resumes.
        /// </summary>
        private async void WinJackpotFromBonusAsync()
        {
            StartJackpotPanelAnimations(true);

            var response = GameStateMachine.Stop.CurrentResponse;
            // The current stop response is changed in place: its scatter flag is cleared here, and
            // the jackpot amount is added to its WinAmount further down.
            response.IsScatter = false;

            // Single throws unless exactly one panel item has state id 6.
            var platinumJackpot = JackpotItems.Single(x => x.StateId == PlatinumJackpotId);
            // The win is the platinum item's current displayed value, truncated to a whole number.
            platinumJackpot.WinAmount = (long)platinumJackpot.CurValue;
            platinumJackpot.IsWin = true;

            MachineEnvironment.EventAggregator.SendMessage<PopupIsOpened>();

            StopHighlightItems();
            HighlightItem(platinumJackpot);
            ShowDarkness(true);

            // On cancellation the wait and the popup are skipped, but the cleanup, payout and
            // resume below still run.
            try
            {
                await GameTimer.Wait(JackpotIconsWinAnimationTime, token: MachineEnvironment.CancellationTokenSource.Token);
                await ShowPopupAsync(platinumJackpot);
            }
            catch (OperationCanceledException)
            { }

            StopHighlightItems();
            ShowDarkness(false);

            // Values are refreshed first so the counting animation runs from the old amounts to
            // the new ones.
            UpdateJackpots(false);
            StartJackpotPanelAnimations(false);

            // A response win of 2000 plus a jackpot of 50000 sends Win(52000, 0).
            response.WinAmount += platinumJackpot.WinAmount;
            MachineEnvironment.EventAggregator.SendMessage(new Win(response.WinAmount, 0));

            GameStateMachine.Resume();
            MachineEnvironment.EventAggregator.SendMessage<PopupIsClosed>();
        }

        protected override void ShowDarkness(bool visible)
        {
            base.ShowDarkness(visible);

            // The background is optional; when it is missing, only the base darkness changes.
            _jackpotBackground?.PostStateMachineEvent(visible ? "dimmed" : "default");
        }

        protected override async Task ShowPopupAsync(JackpotPanelItem item)
        {
            var uiControlFactory = MachineEnvironment.SlotUiControlFactory;
            var popup = await uiControlFactory.CreateAndInitializeAsync<Slot177JackpotPopup>(
                MachineEnvironment.CancellationTokenSource.Token, "slot/popups/jackpot/scene.object");

            popup.SetWin(item.WinAmount);

            // Only non-platinum jackpots show the number of icons that triggered them.
            if (item.StateId != PlatinumJackpotId)
            {
                popup.SetRapidFireState(item.IconsAmount);
            }

            await PopupController.ShowAsyncV3(popup);
        }
    }
}
