/*
 * Keeps a slot machine's jackpot panel in step with the server's progressive jackpots and plays
 * the jackpot win sequence. Each spin response's progressive states give every jackpot a prize
 * pool and a bet multiplier. Those values, together with the current total bet, give each
 * jackpot's value, which is shown on its text nodes either at once or by counting up. After a spin
 * that starts re-spins, Run looks for a jackpot icon among the restored icons. If it finds one, it
 * plays the rose animations, shows the popup, turns the icon into a rose and reports the combined
 * win. The panel is dimmed while free spins run and restored when they end.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel.Item;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.InnerTickableJackpot;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Slot.Slot137.Jackpot;
using ContentSystem.Scenes;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V2;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;
using Monosyne.Core;

namespace TelmeRia.Slot.Slot.Slot155
{
    internal class Slot155JackpotComponent : ListenerSlotComponent, IRunnerComponent, IJackpotComponent, IListener<BetChanged>
    {
        /// <summary>
        /// Number of slots allocated per jackpot in Initialize before the "JP_txt" nodes found in
        /// the scene replace them.
        /// </summary>
        private const int JackpotItemTextsCount = 2;
        /// <summary>
        /// Duration given to each counting interpolation in StartJackpotsAnimations.
        /// </summary>
        private const int CountingTime = 2000;
        private const int AnimShowDelay = 500;
        /// <summary>
        /// On a spin, an increase smaller than this is shown at once instead of being counted.
        /// </summary>
        private const double DoNotCountUntil = 100;
        /// <summary>
        /// Largest span a counter animates: with no spin it counts the last 1000 (or half a value
        /// below 1000); on a spin a larger increase is clipped to its last 1000.
        /// </summary>
        private const double CountingDelta = 1000;
        /// <summary>
        /// Indexed by jackpot index in ShowPopup, so a winning jackpot index must be 0, 1 or 2.
        /// </summary>
        private readonly string[] _jackpotPopupStates = { "minor_txt", "major_txt", "grand_txt" };

        private readonly GameComponent[] _jackpots = new GameComponent[Slot155Helper.JackpotStickyIconsIds.Length];
        private readonly Slot155JackpotPanelItem[] _jackpotItems = Enumerable.Range(0, Slot155Helper.JackpotStickyIconsIds.Length).Select(x => new Slot155JackpotPanelItem()).ToArray();
        private readonly Slot155IconsCashComponent _iconCashComponent;

        /// <summary>
        /// Starts at 0, so the first BetChanged with a nonzero total bet always refreshes the
        /// values.
        /// </summary>
        private long _lastTotalBet;

        private GameComponent _jackpotHolder;
        /// <summary>
        /// Runs the parallel counting animations; restarted each time StartJackpotsAnimations is
        /// called.
        /// </summary>
        private ActionActivator _actionActivator;
        /// <summary>
        /// Runs the rose win and transform actions awaited in Run, separately from the counters.
        /// </summary>
        private ActionLauncher _actionLauncher;
        private SlotPopupController _slotPopupController;
        private Slot155JackpotAnimationHelper _animationHelper;

        public Slot155JackpotComponent(Slot155IconsCashComponent iconCashComponent)
        {
            _iconCashComponent = iconCashComponent;
        }

        public override void Initialize()
        {
            _slotPopupController = new SlotPopupController(MachineEnvironment.EventAggregator);
            _animationHelper = new Slot155JackpotAnimationHelper(MachineEnvironment, _iconCashComponent);
            _actionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse, null);
            _actionLauncher = new ActionLauncher(MachineEnvironment.Game.FramePulse, null);
            _jackpotHolder = MachineEnvironment.SlotScene.FindById("jackpot");

            // Jackpot i maps to the scene node "jackpot_i", the same index used by the sticky icon
            // ids, the popup states and CheckJackpotCondition.
            for (var i = 0; i < Slot155Helper.JackpotStickyIconsIds.Length; i++)
            {
                var jackpotItem = _jackpotItems[i];
                jackpotItem.Texts = new BitmapTextNode[JackpotItemTextsCount];

                var jackpotId = $"jackpot_{i}";
                var jackpot = _jackpotHolder.FindById(jackpotId);
                _jackpots[i] = jackpot;

                _jackpotItems[i].Texts = jackpot.FindAllById<GameComponent>("JP_txt").ToArray();
                // The video node's type depends on the scene version; it stays hidden and
                // deinitialized until Run shows it for a win.
                jackpotItem.Video = MachineEnvironment.SlotParams.SceneVersion != SceneVersion.OLD_SCENE_VERSION
                    ? jackpot.FindByType<VideoSpriteSceneObject>().First()
                    : jackpot.FindByType<VideoSpriteNode>().First();
                _jackpotItems[i].Video.Hidden = true;
                _jackpotItems[i].Video.Deinitialize();
            }

            // InitGame fills the first values, Scatter dims the panel when free spins start, and
            // EndOfFreeSpins restores it.
            GameStateMachine.InitGame.ParamedEntered += OnGameStart;
            GameStateMachine.Scatter.ParamedEntered += ScatterOnParamedEntering;
            GameStateMachine.EndOfFreeSpins.Entered += EndOfFreeSpins;
        }

        public override void Deinitialize()
        {
            // Guarded because Deinitialize may run when GameStateMachine is null, in which case
            // there is nothing to unsubscribe.
            if (GameStateMachine != null)
            {
                GameStateMachine.InitGame.ParamedEntered -= OnGameStart;
                GameStateMachine.Scatter.ParamedEntered -= ScatterOnParamedEntering;
                GameStateMachine.EndOfFreeSpins.Entered -= EndOfFreeSpins;
            }

            _actionActivator?.Stop();
            _actionLauncher?.Dispose();

            base.Deinitialize();
        }

        private void ScatterOnParamedEntering(SpinResponse current, SpinResponse previous)
        {
            // Dims only when free spins begin outside a re-spin sequence, checked on both the
            // current and the previous response.
            if (current != null && current.FreeSpins.Count > 0 && current.ReSpinCount == 0 && previous.ReSpinCount == 0)
            {
                SetActive(false);
            }
        }

        private void EndOfFreeSpins()
        {
            // If the final response still has re-spins pending, the panel stays dimmed.
            if (GameStateMachine.Stop.CurrentResponse.ReSpinCount == 0)
            {
                SetActive(true);
            }
        }

        protected void OnGameStart(SpinResponse current, SpinResponse previous)
        {
            // Unsubscribes itself, so the initial setup runs once.
            GameStateMachine.InitGame.ParamedEntered -= OnGameStart;

            if (current.FreeSpins.Count > 0 && current.ReSpinCount == 0)
            {
                SetActive(false);
            }

            // Values are parsed, computed, then shown without counting, because the values on
            // entering the game are not a win.
            ParseProgressiveStates(current);
            UpdateJackpots();
            StartJackpotsAnimations(true);
        }

        #region IListener
        public void Handle(BetChanged message)
        {
            // Only a real change of total bet recomputes the values, since every value includes
            // totalBet × multiplier; the new values are shown at once.
            if (_lastTotalBet != message.TotalBet)
            {
                UpdateJackpots();
                StartJackpotsAnimations(true);
                _lastTotalBet = message.TotalBet;
            }
        }
        #endregion

        #region Utils
        private void ParseProgressiveStates(SpinResponse spinResult)
        {
            // Returns with every item unchanged when there is no response or ProgressiveStates is
            // not a List.
            if (!(spinResult?.ProgressiveStates is List<ProgressiveState> progressiveStates))
            {
                return;
            }

            for (var i = 0; i < progressiveStates.Count; i++)
            {
                var progressiveState = progressiveStates[i];
                // Server ids are 1-based, so id 1 maps to item 0; ids outside the jackpot range
                // are ignored.
                var id = progressiveState.id - 1;

                if (id >= 0 && id < Slot155Helper.JackpotStickyIconsIds.Length)
                {
                    var jackpotItem = _jackpotItems[id];

                    jackpotItem.PrizePool = progressiveState.coinsPrizePool;
                    if (progressiveState.checkpoints != null)
                    {
                        // With checkpoints present but none of this win type, the multiplier falls
                        // back to 1; with null checkpoints the previous multiplier is kept.
                        double multiplier = 1;                    
                        for (var j = 0; j < progressiveState.checkpoints.Count; j++)
                        {
                            if (progressiveState.checkpoints[j].winType == "COLLECT_TOTAL_BET_MULTIPLIER_PRIZE")
                            {
                                // If several checkpoints match, the last one wins.
                                multiplier = progressiveState.checkpoints[j].ValueAsDouble();
                            }
                        }

                        jackpotItem.Multiplier = multiplier;
                    }
                }
            }
        }

        private void UpdateJackpots(bool onSpin = false)
        {
            for (var i = 0; i < Slot155Helper.JackpotStickyIconsIds.Length; i++)
            {
                var jackpotItem = _jackpotItems[i];
                var totalBet = MachineEnvironment.BetManager.TotalFeatureValue;
                var multiplier = jackpotItem.Multiplier;

                // Example: PrizePool 5000, total bet 200, multiplier 10 gives CurValue 7000 and
                // WinAmount 7000.
                var currentValue = jackpotItem.PrizePool + totalBet * multiplier;
                jackpotItem.CurValue = currentValue;
                jackpotItem.WinAmount = (long) Math.Round(currentValue);

                if (onSpin)
                {
                    // PrevValue holds the last shown value, because the counting callback writes
                    // it, so delta is what is still to be counted. A delta of 50 snaps, 600 counts
                    // the full 600, and 5000 counts only from CurValue − 1000. A fall in value
                    // also snaps, because any negative delta is below 100.
                    var delta = jackpotItem.CurValue - jackpotItem.PrevValue;
                    if (delta < DoNotCountUntil)
                    {
                        jackpotItem.PrevValue = jackpotItem.CurValue;
                    }
                    else if (delta > CountingDelta)
                    {
                        jackpotItem.PrevValue = jackpotItem.CurValue - CountingDelta;
                    }
                }
                else
                {
                    // Example: CurValue 7000 counts from 6000; CurValue 600 counts from 300.
                    var countingDelta = jackpotItem.CurValue > CountingDelta ? CountingDelta : jackpotItem.CurValue / 2;
                    jackpotItem.PrevValue = jackpotItem.CurValue - countingDelta;
                }
            }
        }

        /// <summary>
        /// With doNotCount each text gets CurValue at once; otherwise each counts from PrevValue to
        /// CurValue. The extra action, if given, runs in parallel with the counters.
        /// </summary>
        private void StartJackpotsAnimations(bool doNotCount = false, AbstractIntervalAction action = null)
        {
            List<AbstractIntervalAction> actions = null;

            for (var i = 0; i < Slot155Helper.JackpotStickyIconsIds.Length; i++)
            {
                var closureI = i;
                Action<double> action1 = x =>
                {
                    // Writing PrevValue on every frame lets a later UpdateJackpots measure from
                    // what is actually displayed, even if a count is cut short.
                    _jackpotItems[closureI].PrevValue = x;
                    foreach (var text in _jackpotItems[closureI].Texts)
                    {
                        text.GetFormattedTextLine().Text = Math.Round(x).ToCommaSeparatedString();
                    }
                };

                if (doNotCount)
                {
                    action1(_jackpotItems[i].CurValue);
                    _jackpotItems[i].CountingAnimation = null;
                }
                else
                {
                    var jackpotAnimation = new InterpolateIntervalAction<double>()
                        .WithParameters(CountingTime, _jackpotItems[i].PrevValue, _jackpotItems[i].CurValue, MathHelper.LinearInterpolation);
                    
                    jackpotAnimation.ValueChange += action1;
                    _jackpotItems[i].CountingAnimation = jackpotAnimation;

                    if (actions == null)
                    {
                        actions = new List<AbstractIntervalAction>();
                    }

                    actions.Add(jackpotAnimation);
                }
            }

            if (action != null)
            {
                if (actions != null)
                {
                    actions.Add(action);
                }
                else
                {
                    actions = new List<AbstractIntervalAction>
                    {
                        action
                    };
                }
            }

            // Any running count is stopped first, so a new call never overlaps an older one; with
            // doNotCount and no extra action, nothing is restarted.
            _actionActivator.Stop();
            if (actions != null)
            {
                _actionActivator.Action = new ParallelInterval(actions);
                _actionActivator.Start();
            }
        }

        #endregion

        public async void Run(Awaiter<bool> awaiter)
        {
            var spinResponse = GameStateMachine.Stop.CurrentResponse;
            var previousResponse = GameStateMachine.Stop.PreviousResponse;

            ParseProgressiveStates(spinResponse);
            UpdateJackpots(true);
            // The counters run after every stop, before deciding whether a jackpot was won.
            StartJackpotsAnimations(false);

            // Continues only on the spin that starts re-spins: the previous response had none and
            // the current one has some.
            if (previousResponse.ReSpinCount != 0 || spinResponse.ReSpinCount == 0)
            {
                return;
            }

            var restoredIcons = SpinResult.FindRestoredIcons();
            var reels = spinResponse.ViewReels;

            // The outputs describe the last matching jackpot icon found in scan order.
            if (!CheckJackpotCondition(reels, restoredIcons, out var jackpotIndex, out var reel, out var line, out var jackpotIconId))
            {
                return;
            }

            var winItem = _jackpotItems[jackpotIndex];
            winItem.Video.Initialize();
            winItem.Video.Hidden = false;

            _jackpots[jackpotIndex].PostStateMachineEvent("anim");
            // Holds the awaiter so the spin flow waits until the whole win sequence finishes;
            // released only after the finally block.
            awaiter.AddRef();

            MachineEnvironment.EventAggregator.SendMessage<PopupIsOpened>();
            // Cancellation of any step is swallowed so the finally cleanup and the awaiter release
            // still run.
            try
            {
                // Roses are placed from every rose or jackpot icon on the winning line before the
                // win action plays.
                _animationHelper.SetRosesPositons(GetIconsOnReel(reels, line), line);
                await _actionLauncher.StartActionAsync(_animationHelper.GetRosesWinAction(line));
                await ShowPopup(winItem.WinAmount, jackpotIndex);
                await GameTimer.Wait(AnimShowDelay, MachineEnvironment.Game.FramePulse, MachineEnvironment.CancellationTokenSource.Token);
                await _actionLauncher.StartActionAsync(_animationHelper.GetRosesTransformAction(jackpotIconId, reel, line));
                await GameTimer.Wait(AnimShowDelay, MachineEnvironment.Game.FramePulse, MachineEnvironment.CancellationTokenSource.Token);
            }
            catch (OperationCanceledException)
            {

            }
            finally
            {
                // The won jackpot icon becomes the first rose id in both grids. Note that
                // SpinResult.viewReels is indexed [line][reel] while reels is indexed
                // [reel][line].
                SpinResult.viewReels[line][reel] = Slot155Helper.RoseStickyIconsIds.First();
                reels[reel][line] = Slot155Helper.RoseStickyIconsIds.First();
                _jackpots[jackpotIndex].PostStateMachineEvent("default");
                winItem.Video.Hidden = true;
                winItem.Video.Deinitialize();
                _animationHelper.ResetRosesStates();
            }

            awaiter.Release();
            // Values are recomputed without the spin flag and shown at once, ending any count
            // started earlier in Run.
            UpdateJackpots();
            StartJackpotsAnimations(true);

            // The reported win adds the jackpot amount to the spin's own win.
            MachineEnvironment.EventAggregator.SendMessage<Win>(new Win(winItem.WinAmount + spinResponse.WinAmount));
        }

        private bool CheckJackpotCondition(List<List<int>> viewReels, List<IconIndex> restoredIcons, out int jackpotIndex, out int reel, out int line, out int jackpotIconId)
        {
            // Returns true if any jackpot icon id on the reels matches a restored icon's
            // DrawableIndex. The reel, line and index outputs come from the last matching jackpot
            // icon scanned. With no matching jackpot icon, all outputs stay 0.
            var hasRoseAsJackpot = false;
            jackpotIndex = 0;
            reel = 0;
            line = 0;
            jackpotIconId = 0;

            // The outer index is taken as the reel and the inner as the line, so viewReels is read
            // as [reel][line].
            for (var i = 0; i < viewReels.Count; i++)
            {
                for (var j = 0; j < viewReels[i].Count; j++)
                {
                    if (Slot155Helper.JackpotStickyIconsIds.Contains(viewReels[i][j]))
                    {
                        var id = viewReels[i][j];
                        if (restoredIcons.Exists(icon => icon.DrawableIndex == id))
                        {
                            reel = i;
                            line = j;

                            // Index of the id within JackpotStickyIconsIds, which is also the
                            // index into _jackpotItems, _jackpots and the popup states.
                            jackpotIndex = Array.IndexOf(Slot155Helper.JackpotStickyIconsIds, id);
                            jackpotIconId = id;
                            hasRoseAsJackpot = true;
                        }
                    }
                }
            }

            return hasRoseAsJackpot;
        }

        private List<IconIndex> GetIconsOnReel(List<List<int>> viewReels, int line)
        {
            var listOfIcons = new List<IconIndex>();

            // Reads one row: each reel at the given line, keeping rose and jackpot icons and
            // marking them with true.
            for (var reel = 0; reel < MachineEnvironment.ReelConfig.ReelCount; reel++)
            {
                if (Slot155Helper.RoseStickyIconsIds.Contains(viewReels[reel][line]) || Slot155Helper.JackpotStickyIconsIds.Contains(viewReels[reel][line]))
                {
                    listOfIcons.Add(new IconIndex(reel, line, viewReels[reel][line], true));
                }
            }

            return listOfIcons;
        }

        private async Task ShowPopup(long winAmount, int jackpotIndex)
        {
            // Loads a fresh popup from the scene object for each win.
            var popup = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<Slot155JackpotPopupV3>("slot/popups/jackpot/scene.object");
            // The state name chosen by jackpotIndex switches the popup's "page" node to the minor,
            // major or grand text.
            popup.Init(_jackpotPopupStates[jackpotIndex]);
            popup.SetWin(winAmount);

            // Awaited so Run continues only after the popup flow finishes.
            await _slotPopupController.ShowAsyncV3(popup);
        }

        #region IJackpotComponent implementation

        public void UpdateJackpotToMax()
        {
            // Shows each value at once and stops any running count.
            StartJackpotsAnimations(true);
        }

        public long GetJackpotValue(int index)
        {
            // The cast truncates the fractional part, unlike WinAmount, which is rounded.
            return (long)_jackpotItems[index].CurValue;
        }

        public void ResetJackpotManually(int index)
        {
            
        }

        public void SetActive(bool isActive)
        {
            // "default" shows the panel normally and "dimmed" greys it out.
            _jackpotHolder.PostStateMachineEvent(isActive ? "default" : "dimmed");
        }

        #endregion
    }

    #region Slot155JackpotPanelItem
    /// <summary>
    /// Per-jackpot data gains the text nodes showing its value and the video played when it is won.
    /// </summary>
    public class Slot155JackpotPanelItem : JackpotPanelItem
    {
        public GameComponent[] Texts;
        public GameComponent Video;
    }

    public class Slot155JackpotPopupV3 : InnerJackpotPopupWithSkipV3
    {
        /// <summary>
        /// Used as the state until Init sets the won jackpot's state.
        /// </summary>
        private string _popupStateId = "minor_txt";

        public Slot155JackpotPopupV3(ContainerNode node) : base(node)
        {
        }

        public void Init(string popupStateId)
        {
            _popupStateId = popupStateId;
            BfSearch("page").PostStateMachineEvent(_popupStateId);
        }
    }

    internal class Slot155JackpotTooltipComponent : Slot137JackpotTooltipComponent
    {
        /// <summary>
        /// The tooltip is never shown when the game starts.
        /// </summary>
        protected override bool ShowOnStartCondition => false;
        public Slot155JackpotTooltipComponent() : base(null)
        {
        }

        protected override void SetTooltipDenomination(AbstractNode tooltip)
        {
            
        }
    }
    #endregion

}
