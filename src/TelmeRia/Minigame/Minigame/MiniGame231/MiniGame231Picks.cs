/*
 * Runs the picks level of the bonus: a board of 26 tiles, indices 0 to 25, where each server
 * response reveals one prize as a round message carrying the tile's state name and value. The
 * class tracks picked and unpicked tiles, a free-spins counter shown on screen and a progress bar
 * out of 250, both first filled in Initialize. When the response says the bonus is finished, it
 * reveals random contents for the unopened tiles and raises OnStartFreeSpins. When the level
 * changes instead, it hands off through OnStartNextRound. Saved picks in the response are replayed
 * as a single restore message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Core;
using TelmeRia.Minigame.MiniGame196;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Slot.SlotCommon.Slot231;
using Monosyne.Actions;
using Monosyne.Components;
using Monosyne.Core;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Minigame.Minigame.MiniGame231
{
    public class MiniGame231Picks : MiniGameBase<Slot231BonusResponse>, ISeparatedMiniGame231<Slot231BonusResponse>
    {
        private const string UpdateProgressKey = "updateProgress";
        private const string TicketsStateKey = "ticketsState";
        private const string ProgressStateKey = "progressState";

        private const string NotSelectedItems = "notSelectedItems";

        /// <summary>
        /// State names sent to the scene for a revealed prize; the first three are free-spin
        /// features looked up by mode id in _mapIdToCode.
        /// </summary>
        private const string RandomMulti = "random_multi";
        private const string TallWild = "tall_wild";
        private const string RandomWild = "random_wild";
        private const string FreeSpins = "free_spins";
        private const string Progress = "progress";

        private const int PicksBonusLevelId = 0;
        private const int MaxPicks = 26;
        private const int MaxProgress = 250;
        /// <summary>
        /// Upper bound of the random values shown on unopened tiles, which run from 1 to 7.
        /// </summary>
        private const int MaxProgressIncrement = 7;

        private readonly IReadOnlyList<Slot231BonusPrizeMessage> _prizes;
        private readonly List<int> _notSelectedItems;
        private readonly List<int> _selectedItems;
        /// <summary>
        /// Only mode ids 1 to 3 are present, so GetState throws KeyNotFoundException for a mode
        /// award with any other id.
        /// </summary>
        private readonly Dictionary<int, string> _mapIdToCode = new Dictionary<int, string>
        {
            { 1, RandomMulti },
            { 2, TallWild },
            { 3, RandomWild }
        };

        private readonly Random _random;

        private AbstractTextRendererNode _fsCounter;
        private ProgressBarNode _progressBar;
        private AbstractTextRendererNode _pointsText;

        /// <summary>
        /// Starts at the response's multiplayer value and grows by one for each free-spins pick.
        /// </summary>
        private int _currentFs;

        public MiniGame231Picks(double bet, IMiniGame miniGameEngine, List<IMessageCore> restoreMessages, MinigameResourceManager resourceManager, IReadOnlyList<Slot231BonusPrizeMessage> prizes)
            : base(bet, null, miniGameEngine, restoreMessages, resourceManager, null, null, null)
        {
            _selectedItems = new List<int>();
            _notSelectedItems = new List<int>(Enumerable.Range(0, MaxPicks));
            _prizes = prizes;
            _random = new Random();
        }

        public event StartFreeSpins OnStartFreeSpins;
        public event StartNextRound OnStartNextRound;
        public override bool IsIdleAnimationSupported => false;

        public void Initialize(Slot231BonusResponse response, GameComponent scene)
        {
            _fsCounter = scene.FindById<AbstractTextRendererNode>("freespin_text");
            // Initialize must run before a free-spins pick is converted, since HandleFreeSpinsWin
            // writes to this node.
            _fsCounter.TextRenderer.Text = response.multiplayer.ToString();
            _currentFs = response.multiplayer;

            _progressBar = scene.FindById<ProgressBarNode>(Progress);
            _progressBar.Numeric.Value = GetCurrentProgressBarValue(response.winningSet);

            _pointsText = scene.FindById<AbstractTextRendererNode>("points_txt");
            _pointsText.TextRenderer.Text = RenderProgressLabel(response.winningSet);
        }

        public override void InitializeStartMessage(IRoundMessage initMessage, Slot231BonusResponse response)
        {
            // Reuses the restore path so saved picks are applied on a normal start too; the
            // returned round message is discarded and only the pick count is set on initMessage.
            CreateRestoreMessages(response);
            initMessage.Picks = MaxPicks;
        }

        public override INextRoundMessage CreateRestoreMessages(Slot231BonusResponse restore)
        {
            var userChosen = restore.GetAdditionalValueList<int>("USER_CHOISE_IN_NEW_LEWEL");
            var restorePrizes = restore.GetAdditionalValueList<int>("RESTORE_ICONS");

            var startMessage = new RoundMessage(MessageResult.Custom) { Picks = MaxPicks };
            var startNextRoundMessage = new NextRoundMessage(PicksBonusLevelId, startMessage);

            // Without both lists there is nothing to replay, and no restore message is added.
            if (userChosen == null || restorePrizes == null)
            {
                return startNextRoundMessage;
            }

            userChosen.ForEach(x =>
            {
                _selectedItems.Add(x);
                // Same bookkeeping as the live path in ConvertResponseToMessage.
                _notSelectedItems.Remove(x);
            });

            startMessage.SelectionArgs = new SelectionEventArgs(_selectedItems);

            var roundMessage = new RoundMessage(MessageResult.Restore);
            roundMessage.SetValue("selectedIndexes", userChosen);
            // These Select calls are deferred, so GetPrize runs, and can throw, only when the
            // values are enumerated; each id must match exactly one prize.
            roundMessage.SetValue("selectedStates", restorePrizes.Select(x => GetState(GetPrize(x))));
            roundMessage.SetValue("selectedValues", restorePrizes.Select(x => GetPrize(x).value));

            RestoreMessages.Add(roundMessage);

            return startNextRoundMessage;
        }

        public override IEnumerable<IMessageCore> ConvertResponseToMessage(Slot231BonusResponse response, int localSelection)
        {
            // Iterator method: nothing here runs until the caller starts enumerating, and each
            // event fires only when enumeration moves past the yield before it.
            _selectedItems.Add(response.userSelection);
            _notSelectedItems.Remove(response.userSelection);

            // levelAmount carries the id of the prize won by this pick and is truncated to int.
            var prize = GetPrize((int)response.levelAmount);

            var currentWin = GetState(prize);

            var roundMessage = new RoundMessage(MessageResult.Continue);
            roundMessage.SetValue("selectedIndex", response.userSelection);
            roundMessage.SetValue("selectedState", currentWin);
            roundMessage.SetValue("progressResult", prize.value);
            roundMessage.SelectionArgs = new SelectionEventArgs(_selectedItems);

            // The counter is updated before OnStartFreeSpins reads _currentFs, so a free-spins
            // award on the last pick is included.
            HandleFreeSpinsWin(currentWin);
            HandleProgressWin(currentWin, roundMessage, response.winningSet, response.userSelection);

            yield return roundMessage;

            if (response.GetBonusState() == BonusState.Finished)
            {
                var dimmedRoundMessage = new RoundMessage(MessageResult.End);
                dimmedRoundMessage.SetValue(NotSelectedItems, _notSelectedItems);
                // Unopened tiles get random states and values; the feature state just won is left
                // out of the extra features placed.
                dimmedRoundMessage.SetValue("notSelectedStates", FakeDimmedStates(currentWin));
                dimmedRoundMessage.SetValue("notSelectedValues", FakeDimmedValues());

                yield return dimmedRoundMessage;
                // Fires only after the End message has been handed out, passing the last prize's
                // mode, the running free-spins count and winningSet as the progress.
                OnStartFreeSpins?.Invoke(prize.freeSpinModeId, _currentFs, response.winningSet);
            }
            else if (response.bonusLevel != PicksBonusLevelId)
            {
                // A level change without finishing yields NextRound and then whatever the host
                // handler returns, which is null when nothing is subscribed.
                yield return new RoundMessage(MessageResult.NextRound);
                yield return OnStartNextRound?.Invoke(response);
            }
        }

        private void HandleProgressWin(string currentWin, RoundMessage roundMessage, int winningSet, int userSelection)
        {
            var isProgress = currentWin == Progress;

            // An action is always registered under the same key, as a no-op for non-progress wins,
            // so every Continue message carries it.
            var updateAction = isProgress ?
                (AbstractAction) new FuncIntervalAction(() =>
                {
                    // Runs when the action runs, not when the message is built, using the
                    // winningSet captured from this response.
                    _progressBar.Numeric.Value = GetCurrentProgressBarValue(winningSet);
                    _pointsText.TextRenderer.Text = RenderProgressLabel(winningSet);
                }, true) :
                (AbstractAction)new FuncIntervalAction(() => { }, true);

            roundMessage.DynamicActions.Add(UpdateProgressKey, updateAction);
            // For example, a progress win on tile 5 sets "fly_5".
            roundMessage.SetValue(ProgressStateKey, isProgress ? $"fly_{userSelection}" : "default");
            roundMessage.SetValue(TicketsStateKey, isProgress ? "win" : "default");
        }

        private void HandleFreeSpinsWin(string currentWin)
        {
            if (currentWin == FreeSpins)
            {
                _currentFs++;
                _fsCounter.TextRenderer.Text = _currentFs.ToString();
            }
        }

        private float GetCurrentProgressBarValue(int currentProgress)
        {
            // Not clamped: 125 gives 0.5 and 300 gives 1.2.
            return (float)currentProgress / MaxProgress;
        }

        private string RenderProgressLabel(int winningSet)
        {
            // Clamped for the label only: 300 renders as "250/250".
            var progress = winningSet < MaxProgress ? winningSet : MaxProgress;
            return $"{progress}/{MaxProgress}";
        }

        private List<int> FakeDimmedValues()
        {
            // Next(7) returns 0 to 6, so each unopened tile gets a value from 1 to 7.
            return _notSelectedItems.Select(x => _random.Next(MaxProgressIncrement) + 1).ToList();
        }

        private List<string> FakeDimmedStates(string win)
        {
            var availableWins = new List<string> { Progress, FreeSpins };
            // Next(10) % 2 is 0 or 1, choosing Progress or FreeSpins for each unopened tile.
            var result = _notSelectedItems.Select(x => _random.Next(10) % 2)
                .Select(x => availableWins[x])
                .ToList();

            var additionalWins = new List<string>
            {
                RandomMulti, TallWild, RandomWild
            };

            // Remove does nothing when the won state is Progress or FreeSpins, which leaves all
            // three features to place.
            additionalWins.Remove(win);

            // If fewer unopened tiles remain than features to place, only as many features as
            // there are unopened tiles are placed, one per tile.
            var step = Math.Max(1, result.Count / additionalWins.Count);

            // Features go at tiles 0, step, 2·step and so on: with 20 unopened tiles and two
            // features, step is 10 and they land at 0 and 10. With no unopened tiles the loop does
            // not run.
            for (int i = 0; i < additionalWins.Count && step * i < result.Count; i++)
            {
                result[step * i] = additionalWins[i];
            }

            return result;
        }

        private string GetState(Slot231BonusPrizeMessage prize)
        {
            switch (prize.type)
            {
                case BonusPrizeType.FreeSpinModeAward:
                    // A mode id outside 1 to 3 throws here.
                    return _mapIdToCode[prize.freeSpinModeId];
                case BonusPrizeType.FreeSpinsAward:
                    return FreeSpins;
                case BonusPrizeType.ProgressionAward:
                    return Progress;
                default:
                    throw new AppException($"Should never get there. Passed value is '{prize.type}'");
            }
        }

        private Slot231BonusPrizeMessage GetPrize(int id)
        {
            // Single throws unless exactly one prize has this id.
            return _prizes.Single(x => x.id == id);
        }
    }
}
