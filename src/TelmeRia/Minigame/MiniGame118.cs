/*
 * Turns each server bonus response into the round messages the engine plays for a ladder-climbing
 * bonus game. The start message carries the prize ladder as rounded strings, plus the music and
 * lightbulb state for the current tier. A restore replays one add-step message for each level
 * already reached. Each response first yields a button-text message, then add-step messages for
 * the levels moved and, for a gain, a win message whose action switches the music and lightbulb
 * tier. When the bonus is finished, a final result and a finish message follow. Level 10 is the
 * top of the ladder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Shared.Extensions;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne.Actions;
using Monosyne.Components;
using Monosyne.Ext;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame
{
    public class MiniGame118 : MiniGamePluginV3.MiniGamePluginV3
    {
        private const string LoseText = "COLLECT";

        private const string UpTemplate = "UP {0}";

        private const string UpAndCollectTemplate = "UP {0} COLLECT";

        private const string WinTypeKey = "WinType";

        private const string BgMusicSoundKey = "BgMusicSound";

        private const string WinButtonTextKey = "WinButtonText";

        private const string LoseButtonTextKey = "LoseButtonText";

        private const string ActualLevelIndexKey = "ActualLevelIndex";

        private const string PreviousLevelIndexKey = "PreviousLevelIndex";

        private const string ShowProgressActionKey = "ShowProgressAction";

        private const string LightbulbStateKey = "LightbulbState";

        private const string JackpotAmountKey = "JackpotAmount";

        /// <summary>
        /// Reaching this level index counts as the maximum win; it decides the final message type
        /// and the "win" or "lose" WinType.
        /// </summary>
        private const int MaxStepIndex = 10;

        /// <summary>
        /// Tier thresholds used by GetAnticipationIndex: levels 0-3 map to tier 0, 4-6 to tier 1
        /// and 7 or more to tier 2.
        /// </summary>
        private const int MaxAnticipationLevel = 7;

        private const int AnticipationLevel = 4;

        private const int Billion = 1000000000;

        private const int Million = 1000000;

        private const int Thousand = 1000;

        private GameComponent _lightbulb;

        /// <summary>
        /// The "top_panel" component is looked up on first use and then cached in _lightbulb.
        /// </summary>
        private GameComponent Lightbulb => _lightbulb ?? (_lightbulb = Scene.FindById("top_panel"));

        private string GetBgMusicName(int index) => $"bg_music_{index}";

        private string GetLightbulbStateName(int index) => $"speed_{index}";

        public MiniGame118(IGameService gameService, MinigameStartParams startParams, SlotsGame game, int miniGameId = 118) : base(miniGameId, gameService, startParams, game)
        {
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);
            initMessage.SetValue(BgMusicSoundKey, GetBgMusicName(0));
            initMessage.SetValue(LightbulbStateKey, GetLightbulbStateName(0));

            // One suffix scale is chosen for the whole ladder from the first prize, so every entry
            // uses the same unit. For example, icons[1]=2 with totalbet=500000 gives 1,000,000, so
            // every value is shown in M.
            var jackpotStartValue = bonusMessage.icons[1] * bonusMessage.totalbet;
            var useBillion = jackpotStartValue >= Billion;
            var useMillion = jackpotStartValue >= Million;

            var values = new List<object>();
            // The loop starts at 1, so icons[0] is not part of the ladder, and the last entry
            // becomes the jackpot amount.
            for (var i = 1; i < bonusMessage.icons.Count; i++)
            {
                var icon = bonusMessage.icons[i] * bonusMessage.totalbet;
                values.Add(ToRoundedString(icon, useBillion, useMillion));
            }

            initMessage.AllValues = values;
            initMessage.SetValue(JackpotAmountKey, values.Last());
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            var initMessage = new RoundMessage(MessageResult.Ok);
            InitializeStartMessage(initMessage, bonusMessage);

            // Restoring replays an add-step message for levels 0 to currentLevel-1, so the ladder
            // is redrawn up to the saved level.
            var currentLevel = (int) bonusMessage.bonusLevel;
            for (var i = 0; i < currentLevel; i++)
            {
                RestoreMessages.Add(GetAddRoundMessage(i));
            }

            // Music and lightbulb match the restored tier; level 5, for example, gives bg_music_1
            // and speed_1.
            var anticipationIndex = GetAnticipationIndex(currentLevel);
            initMessage.SetValue(BgMusicSoundKey, GetBgMusicName(anticipationIndex));
            initMessage.SetValue(LightbulbStateKey, GetLightbulbStateName(anticipationIndex));

            return new NextRoundMessage(1, initMessage) { PlayStartAnimation = true };
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response,
            int localSelection)
        {
            // The button texts and the selection are always sent first, before any level movement.
            yield return GetCustomRoundMessage(response);

            var expectedLevel = (int) response.bonusLevel;
            var addSteps = (int) response.levelAmount;

            if (addSteps != 0)
            {
                // The levels moved are the |levelAmount| levels just below bonusLevel. For
                // example, bonusLevel 6 with levelAmount 3 gives add steps for 3, 4 and 5;
                // levelAmount -2 with bonusLevel 4 gives 2 and 3.
                var startLevel = expectedLevel - Math.Abs(addSteps);
                for (var i = startLevel; i < expectedLevel; i++)
                {
                    yield return GetAddRoundMessage(i);
                }

                // A win animation is produced only for a gain that stops short of level 10;
                // reaching the top is handled by the final message instead.
                if (addSteps > 0 && !IsMaxWin(expectedLevel))
                {
                    yield return GetWinRoundMessage(startLevel, expectedLevel);
                }
            }

            if (BonusGameState == BonusState.Finished)
            {
                // Pending queued messages are stopped and cleared before the final round and
                // finish message are yielded.
                StopMessagesQueue(true);
                ClearMessagesQuery();
                yield return GetFinalRoundMessage(response, expectedLevel);

                var finishMessage = GetFinishMessage(response, BonusHelper.GetFinishFormula(response.totalWin, response.totalbet * InitialLines));
                // WinType is "win" only when the game ended on the top level; every other end
                // counts as "lose".
                finishMessage.SetValue(WinTypeKey, IsMaxWin(expectedLevel) ? "win" : "lose");
                yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, finishMessage);
            }
        }

        private RoundMessage GetCustomRoundMessage(BonusLevelResponse response)
        {
            var message = new RoundMessage(MessageResult.CardSelected);
            message.SetValue(WinButtonTextKey, GetButtonText(response, true));
            message.SetValue(LoseButtonTextKey, GetButtonText(response, false));
            message.SetValue("SelectedId", response.userSelection);
            // The opposite of the chosen button: a selection of 0 gives 1, and any other selection
            // gives 0.
            message.SetValue("OtherId", response.userSelection == 0 ? 1 : 0);
            return message;
        }

        private IRoundMessage GetAddRoundMessage(int currentLevel)
        {
            var message = new RoundMessage(MessageResult.AddStep);
            message.SetValue(ActualLevelIndexKey, currentLevel);
            // Level 0 has no level below it, so its previous index is clamped to 0.
            message.SetValue(PreviousLevelIndexKey, currentLevel > 0 ? currentLevel - 1 : currentLevel);
            return message;
        }

        private IRoundMessage GetWinRoundMessage(int startLevel, int expectedLevel) => new RoundMessage(MessageResult.Win)
        {
            DynamicActions =
            {
                {ShowProgressActionKey, GetDynamicAction(startLevel, expectedLevel)}
            }
        };

        private IRoundMessage GetLoseRoundMessage(BonusLevelResponse response, int expectedLevel)
        {
            // The caller passes one level below the reached level. For bonusLevel 5, this sets
            // Actual to 4 and Previous to 3.
            var message = GetRoundMessage((long) response.totalWin, 0, 0, response.userSelection);
            message.Result = MessageResult.GameFailure;

            message.SetValue(ActualLevelIndexKey, expectedLevel);
            message.SetValue(PreviousLevelIndexKey, expectedLevel - 1);

            return message;
        }

        private IMessageCore GetFinalRoundMessage(BonusLevelResponse response, int expectedLevel)
        {
            if (IsMaxWin(expectedLevel))
            {
                // The initializer overrides the constructor's Ok result with GameWin.
                var message = new RoundMessage(MessageResult.Ok) {Result = MessageResult.GameWin, TotalWin = (long) response.totalWin};
                message.SetValue(PreviousLevelIndexKey, expectedLevel - 1);
                return message;
            }

            return GetLoseRoundMessage(response, expectedLevel - 1);
        }

        private bool IsMaxWin(int expectedLevel) => expectedLevel == MaxStepIndex;

        private string GetButtonText(BonusLevelResponse response, bool isSelectedButton)
        {
            // The chosen button shows the server's levelAmount, and the other button shows
            // values[0]. A step of 0 gives "COLLECT", 3 gives "UP 3", and -2 gives "UP 2 COLLECT".
            var step = isSelectedButton ? (int) response.levelAmount : response.values[0];

            if (step == 0)
            {
                return LoseText;
            }
            return step > 0 ? string.Format(UpTemplate, step) : string.Format(UpAndCollectTemplate, -step);
        }

        private int GetAnticipationIndex(int level)
        {
            if (level >= MaxAnticipationLevel)
            {
                return 2;
            }

            if (level >= AnticipationLevel)
            {
                return 1;
            }

            return 0;
        }

        /// <summary>
        /// Tier change example: moving from level 3 to level 5 goes from tier 0 to tier 1. This
        /// turns bg_music_0 off, turns bg_music_1 on and posts speed_1 to the lightbulb. Without a
        /// tier change, a no-op action is returned, so the win message always has an action.
        /// </summary>
        private FuncIntervalAction GetDynamicAction(int startLevel, int expectedLevel)
        {
            var previousIndexName = GetAnticipationIndex(startLevel);
            var newIndexName = GetAnticipationIndex(expectedLevel);
            if (previousIndexName != newIndexName)
            {
                return new FuncIntervalAction(() =>
                {
                    Scene.FindById(GetBgMusicName(previousIndexName)).PostStateMachineEvent("off");
                    Scene.FindById(GetBgMusicName(newIndexName)).PostStateMachineEvent("on");
                    Lightbulb.PostStateMachineEvent(GetLightbulbStateName(newIndexName));
                }, true);
            }
            return new FuncIntervalAction(() => { }, true);
        }

        /// <summary>
        /// The billion and million flags come from the caller, but the thousands scale is decided
        /// per value at 10000 or more. So 25000 becomes 25 with a K suffix, while 9999 stays a
        /// plain comma-separated number.
        /// </summary>
        public static string ToRoundedString(double value, bool useBillion, bool useMillion)
        {
            if (useBillion)
            {
                return GetCorrectedValue(value, Billion, "B");
            }

            if (useMillion)
            {
                return GetCorrectedValue(value, Million, "M");
            }

            if (value >= 10000)
            {
                return GetCorrectedValue(value, Thousand, "K");
            }

            return value.ToCommaSeparatedString();
        }

        /// <summary>
        /// The value is divided by the scale before formatting; the string argument is appended
        /// after the number.
        /// </summary>
        private static string GetCorrectedValue(double value, int denominator, string prefix) => $"{(value / denominator).ToCommaSeparatedString()}{prefix}";
    }
}
