/*
 * Runs a pick-style bonus game in which each server response names a jackpot, and the game counts
 * picks per jackpot until the round completes. The start message scales prize values by the bet
 * and dims jackpots listed under "EXCLUDES". Each pick goes through GetMessage, which updates the
 * shared Progress counters. On completion, finish messages carry the jackpot states, and the last
 * round counts the win up to TotalWin. Restore replays stored picks through the same GetMessage
 * path, so the counters end up as they were. CreateLoadingScreen must run before
 * StartFinalPopupAnimation or Stop, because both use the activator it creates.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Minigame.MiniGamePluginV3;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Utils;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Minigame.MiniGame125
{
    public class MiniGame125 : MiniGamePluginWithIdleTimer
    {
        /// <summary>
        /// A jackpot is treated as won once its pick count reaches this value.
        /// </summary>
        private const int WinStepsCount = 3;
        /// <summary>
        /// Duration passed to the total-win count-up animation.
        /// </summary>
        private const int CountingTime = 8000;

        private readonly double _currentBet;
        private readonly int _picksCount;

        private ActionActivator _actionActivator;

        /// <summary>
        /// Holds one counter per jackpot; every GetMessage call increments one, restore replays
        /// included, and no shown code resets it.
        /// </summary>
        protected readonly WinProgress Progress = new WinProgress();
        /// <summary>
        /// Set only when the bonus completes; the final animation counts up to it.
        /// </summary>
        protected double TotalWin;

        public MiniGame125(Slots.Common.Slot.IGameService gameService, MinigameStartParams startParams, SlotsGame game, int miniGameId = 125, int picksCount = 15) : base(miniGameId, gameService, startParams, picksCount, game)
        {
            _currentBet = startParams.Bet.Value;
            _picksCount = picksCount;
        }

        public override void CreateLoadingScreen()
        {
            base.CreateLoadingScreen();
            _actionActivator = new ActionActivator(((Game)SlotsGame).FramePulse, null);
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse response)
        {
            initMessage.Picks = _picksCount;

            var prizes = response.bonusGamePrizes;
            var prizeValues = response.values;

            var totalValues = new long[prizes.Count];
            for (int i = 0; i < prizes.Count; i++)
            {
                // Example: value 2.5, bet 4, prize 100 gives 110; the long cast drops any
                // fraction. The values list needs at least as many entries as prizes.
                totalValues[i] = (long)(prizeValues[i] * _currentBet + prizes[i]);
            }

            initMessage.AllValues = totalValues.Cast<object>();

            var jackpotIndexes = new List<int>();
            var jackpotLockStates = new List<string>();

            var excludes = GetExcludes(response);
            for (int i = 0; i < prizes.Count; i++)
            {
                jackpotIndexes.Add(i);
                // Exclude keys are 1-based jackpot numbers as strings, so key "2" dims index 1.
                jackpotLockStates.Add(excludes.ContainsKey((i + 1).ToString()) ? "dimmed" : "active");
            }
            initMessage.SetValue("JackpotIndexes", jackpotIndexes);
            initMessage.SetValue("JackpotLockStates", jackpotLockStates);

            // Added on every call, including the call made while restoring.
            RestoreMessages.Add(GetExcludedIconsMessage(excludes));
        }

        protected override void OnRoundLoaded(object sender, EventArgs e)
        {
            base.OnRoundLoaded(sender, e);

            // The count-up animation starts only when the last round loads.
            if (MiniGameEngine.CurrentRoundIndex == MiniGameEngine.LastRoundIndex)
            {
                StartFinalPopupAnimation();
            }
        }

        public override void Stop()
        {
            base.Stop();
            _actionActivator.Stop();
        }

        protected virtual void StartFinalPopupAnimation()
        {
            var backButton = MiniGameEngine.CurrentRound.Scene.FindById("back_button");
            var skipButton = MiniGameEngine.CurrentRound.Scene.FindById("skip_button");
            var totalWinTxt = MiniGameEngine.CurrentRound.Scene.FindById("totalWin_text");

            EnableSkip(skipButton, backButton, true);
            // A new click handler is subscribed each time this method runs.
            skipButton.SubscribeOnClicked(() =>
            {
                EnableSkip(skipButton, backButton, false);
                // Skipping swaps the buttons back and ends the activator's current action.
                _actionActivator.End();
            });

            // ReSharper disable once SpecifyACultureInStringConversionExplicitly
            var countAnimation = new InterpolateIntervalAction<double>().WithParameters(CountingTime, 0d, TotalWin, MathHelper.LinearInterpolation);
            // Each interpolated value is rounded before being shown with thousands separators.
            countAnimation.ValueChange += x => totalWinTxt.GetFormattedTextLine().Text = Math.Round(x).ToCommaSeparatedString();
            countAnimation.Done += () =>
            {
                EnableSkip(skipButton, backButton, false);
                // Writes the exact total so the text ends on TotalWin rather than on the last
                // interpolated value.
                totalWinTxt.GetFormattedTextLine().Text = TotalWin.ToCommaSeparatedString();
            };
            _actionActivator.Action = countAnimation;
            _actionActivator.Start();
        }

        private void EnableSkip(GameComponent skipButton, GameComponent backButton, bool value)
        {
            skipButton.Visible = value;
            skipButton.SetIsTouchable(value);
            backButton.Visible = !value;
            backButton.SetIsTouchable(!value);
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            base.OnUserSelection(sender, e);
            // The picked index is removed from the base's unselected collection.
            _notSelectedItems.Remove(e.Index);
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse restore)
        {
            var message = new RoundMessage(MessageResult.Initializing);
            InitializeStartMessage(message, restore);

            // Both lists are paired by position; the loop runs over icons, so choices needs at
            // least as many entries.
            var choices = restore.GetAdditionalValueList<int>("USER_CHOISE_IN_NEW_LEWEL");
            var icons = restore.GetAdditionalValueList<int>("RESTORE_ICONS");
            if (icons != null && choices != null)
            {
                for (var i = 0; i < icons.Count; i++)
                {
                    // Only levelAmount and userSelection are filled, which are the two fields
                    // GetMessage and Readin read.
                    var response = new BonusLevelResponse()
                    {
                        levelAmount = icons[i],
                        userSelection = choices[i]
                    };

                    _notSelectedItems.Remove(choices[i]);
                    // Replaying through GetMessage increments Progress, rebuilding the counts from
                    // before the interruption.
                    RestoreMessages.Add(GenerateRestoreMessage(response));
                }
            }

            return new NextRoundMessage(0, message);
        }

        private IMessageCore GenerateRestoreMessage(BonusLevelResponse response)
        {
            return GetMessage(response, MessageResult.Jackpot);
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            // Every response first yields a BeforeJackpot message, which also counts the pick.
            yield return GetMessage(response, MessageResult.BeforeJackpot);

            // As an iterator, this block runs only when the caller enumerates this far, so
            // StopTimer and the TotalWin assignment happen at that point.
            if (BonusGameState == BonusState.Complete)
            {
                StopTimer();
                TotalWin = response.totalWin;

                var steps = Progress.GetSteps();
                yield return new RoundMessage(MessageResult.Finish)
                {
                    AllValues = response.icons.Select(IconSelector).Cast<object>(),
                    OtherValues = steps.Select(x => x < WinStepsCount ? "default" : "show"),
                };

                yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, GetFinishMessage(response));

                // Runs only after the caller enumerates past the final yield.
                SendProgressiveCompletedEvent();
            }
        }

        protected virtual long IconSelector(long iconId)
        {
            // The icon's sign is ignored, so both 3 and -3 map to index 2.
            return WinProgress.GetWinId(iconId);
        }

        private Dictionary<string, List<int>> GetExcludes(BonusLevelResponse response)
        {
            // An empty dictionary is passed as the fallback, so later loops simply do nothing when
            // no excludes exist.
            return response.GetAdditionalValue("EXCLUDES", new Dictionary<string, List<int>>());
        }

        private IMessageCore GetExcludedIconsMessage(Dictionary<string, List<int>> excludes)
        {
            var jackpots = new List<int>();
            var selections = new List<int>();
            foreach (var item in excludes)
            {
                // Key "1" maps to jackpot 0; int.Parse throws on a non-numeric key.
                var jackpot = int.Parse(item.Key) - 1;
                foreach (var selection in item.Value)
                {
                    jackpots.Add(jackpot);
                    selections.Add(selection);
                    _notSelectedItems.Remove(selection);
                }
            }

            // All excluded indexes go into one selection message, paired with their jackpots in
            // the two parallel lists.
            var result = new RoundMessage(MessageResult.Selection) {SelectionArgs = new SelectionEventArgs(selections, -1)};
            result.SetValue("ExcludedJackpots", jackpots);
            result.SetValue("ExcludedIndexes", selections);
            return result;
        }

        protected virtual IMessageCore GetMessage(BonusLevelResponse response, MessageResult result)
        {
            // Readin changes Progress, so calling this twice for one response counts that pick
            // twice.
            int winId = Progress.Readin(response);
            var progressSteps = Progress.GetSteps();

            var message = new RoundMessage(result)
            {
                SelectionArgs = GetSelectionArgs(response.userSelection),
            };
            message.SetValue("WinId", winId);
            message.SetValue("WinProgress", progressSteps);

            return message;
        }

        protected override IRoundMessage GetFinishMessage(BonusLevelResponse response, string formula = null)
        {
            var steps = Progress.GetSteps();
            var result = new RoundMessage(MessageResult.Initializing);
            result.SetValue("TotalWinResult", response.totalWin);
            // FindIndex returns the first jackpot with exactly three picks, or -1 if there is
            // none, which falls to the default. Example: [0,1,3,0,0] gives 2, which maps to
            // "major_txt".
            result.SetValue("WinState", GetFinishJackpotState(steps.FindIndex(x => x == WinStepsCount)));
            return result;
        }

        protected virtual string GetFinishJackpotState(int jackpotId)
        {
            // Indexes 0 to 4 map to the five labels; -1 or any other value gives "mini_txt".
            switch (jackpotId)
            {
                case 0:
                    return "mini_txt";
                case 1:
                    return "minor_txt";
                case 2:
                    return "major_txt";
                case 3:
                    return "grand_txt";
                case 4:
                    return "mega_txt";
                default:
                    return "mini_txt";
            }
        }
    }

    /// <summary>
    /// Keeps five pick counters, one for each jackpot index from 0 to 4.
    /// </summary>
    public class WinProgress
    {
        private readonly int[] _steps = new int[5];

        public List<int> GetSteps()
        {
            // Returns a copy, so callers cannot change the counters through it.
            return _steps.ToList();
        }

        public int GetStep(int id)
        {
            return _steps[id];
        }

        public static int GetWinId(long icon)
        {
            // Icon 5 gives 4; icon 0 gives -1. Readin therefore needs the icon's magnitude to be
            // in 1..5, or the array index throws.
            return Math.Abs((int)icon) - 1;
        }

        public int Readin(BonusLevelResponse response)
        {
            // levelAmount is narrowed to int before the lookup.
            var currentStep = GetWinId((int)response.levelAmount);

            _steps[currentStep]++;

            return currentStep;
        }
    }
}
