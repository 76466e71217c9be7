/*
 * Runs a four-round pick bonus game: a chest round played locally, then treasure, tomb and result
 * rounds driven by server responses. At start a random queue of key types is drawn, and each chest
 * pick takes the next key and records the picked position under that key type. Only the last key
 * is sent to the server. Each server or simulated response goes through ConvertResponseToMessage
 * to a per-round converter that yields the messages to play. The Restore methods rebuild an
 * interrupted round from the saved bonus state by filling RestoreMessages. The chest lists and the
 * treasure pick counter are shared state across these steps.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne.Ext;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame.MiniGame
{
    public class MiniGame4 : MiniGamePluginV3.MiniGamePluginV3
    {
        #region Fields
        private const int CHEST_ROUND_ID = 1;
        private const int TREASURE_ROUND_ID = 2;
        private const int TOMB_ROUND_ID = 3;
        private const int RESULT_ROUND_ID = 4;
        private const string ITEM_STATE_ID = "ITEM_STATE_ID";
        private const string ITEM_WIN_TYPE = "ITEM_WIN_TYPE";
        private const string CHEST_IDS = "CHEST_IDS";
        private const string KEY_IDS = "KEY_IDS";
        private const string ROUND_STATE = "ROUND_STATE";
        private const string PICKS_LEFT = "PICKS_LEFT";
        private const int CHEST_ROUND_PICKS_COUNT = 12;
        private const int KEY_TYPES_COUNT = 4;
        private const int TARGET_KEYS_COUNT = 3;
        /// <summary>
        /// Pre-drawn key types (0..3) consumed one per chest pick; filled by GenerateKeyEnumerator,
        /// so it must run before the first chest selection.
        /// </summary>
        private Queue<int> _keys;
        private int _totalKeysCount;
        /// <summary>
        /// One list per key type, indexed by type, holding the positions the player picked while
        /// that key type was drawn; a type that completes holds three positions.
        /// </summary>
        private List<int>[] _chestKeys;
        /// <summary>
        /// Remaining picks in the treasure round; set from the server amount or restored
        /// multipliers and decremented once per treasure pick.
        /// </summary>
        private int _treasureRoundPicksCount;
        /// <summary>
        /// Converter chosen for the current round; for a round index other than 1 to 3 the one
        /// chosen last is reused.
        /// </summary>
        private Func<BonusLevelResponse, IEnumerable<IMessageCore>> _responseConverter;
        #endregion

        #region Ctors

        public MiniGame4(IGameService gameService, MinigameStartParams startParams, SlotsGame game) : base(4, gameService, startParams, game)
        {
            // Four lists, one per key type, matching the four chest ids 0..3 sent to the client.
            _chestKeys = new[]
            {
                new List<int>(),
                new List<int>(),
                new List<int>(),
                new List<int>(),
            };
        }
        #endregion

        #region Overrides
        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            // Keys are drawn before the base start message so the picks count shown is the full
            // queue length.
            GenerateKeyEnumerator();

            initMessage.Picks = _totalKeysCount;
            base.InitializeStartMessage(initMessage, bonusMessage);
        }
        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            IRoundMessage currentRoundMessage = null;
            // Levels strictly between the chest level and the max level map to the treasure round,
            // and the max level maps to the tomb round. For example, level 4 with max 6 restores
            // the treasure round. The first condition is tested first, so if the max level is 1,
            // level 1 restores the tomb round.
            int j = (int)bonusMessage.bonusLevel;
            
            if (j > CHEST_ROUND_ID && j < bonusMessage.bonusMaxLevel)
            {
                j = TREASURE_ROUND_ID;
            }
            else if (j == bonusMessage.bonusMaxLevel)
            {
                j = TOMB_ROUND_ID;
            }
            switch (j)
            {
                case CHEST_ROUND_ID:
                    currentRoundMessage = RestoreChestRound(bonusMessage);
                    break;
                case TREASURE_ROUND_ID:
                    currentRoundMessage = RestoreTreasureRound(bonusMessage);
                    break;
                case TOMB_ROUND_ID:
                    currentRoundMessage = RestoreTombRound(bonusMessage);
                    // The tomb restore queues its own transition into the tomb round in
                    // RestoreMessages, so play resumes in the treasure round and replays forward
                    // from there.
                    j = TREASURE_ROUND_ID;
                    break;
                default:
                    currentRoundMessage = new RoundMessage(MessageResult.Round);
                    break;
            }
            return new NextRoundMessage(j, currentRoundMessage);
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            switch (MiniGameEngine.CurrentRoundIndex)
            {
                case CHEST_ROUND_ID:
                    _responseConverter = ChestRoundResponseConverter;
                    break;
                case TREASURE_ROUND_ID:
                    _responseConverter = TreasureRoundResponseConverter;
                    break;
                case TOMB_ROUND_ID:
                    _responseConverter = TombRoundResponseConverter;
                    break;
            }
            return _responseConverter(response);
        }

        /// <summary>
        /// A zero amount marks a response simulated by SimulateKeyPickRequest, where levelAmount is
        /// key type + 1. A nonzero amount marks the server reply to the final key, where
        /// userSelection echoes the key type that was sent.
        /// </summary>
        private IEnumerable<IMessageCore> ChestRoundResponseConverter(BonusLevelResponse response)
        {
            int itemState;

            if (response.amount == 0)
            {
                itemState = (int)response.levelAmount;
            }
            else
            {
                itemState = response.userSelection + 1;
                // Replaces the echoed key type with the third position picked for that type, so
                // the client animates the chest the player actually clicked last. For example, a
                // reply for type 2 gives item state 3 and position _chestKeys[2][2].
                response.userSelection = _chestKeys[response.userSelection][2];
            }

            IRoundMessage resetChestRoundMessage = GetRoundMessage((int)response.amount, 0, 0, response.userSelection);

            resetChestRoundMessage.SetValue(ITEM_STATE_ID, itemState);
            resetChestRoundMessage.Result = MessageResult.AnimationForNextRound;

            yield return resetChestRoundMessage;


            if (response.multiplayer > 0)
            {
                // Win type is clamped to 1 or 2. Type 1 shows the first two positions of the
                // chest's list, and type 2 shows the whole list.
                int possibleItemWinType = response.multiplayer > 2 ? 2 : response.multiplayer;
                List<int> temp = possibleItemWinType == 1 ? _chestKeys[itemState - 1].GetRange(0, 2) : _chestKeys[itemState - 1];

                RoundMessage itemWin = new RoundMessage(MessageResult.AllValues);

                itemWin.SetValue(ITEM_STATE_ID, itemState);
                itemWin.SetValue(ITEM_WIN_TYPE, possibleItemWinType);
                itemWin.AllValues = temp.Cast<object>();
                yield return itemWin;
            }

            if (response.amount > 0)
            {
                // All picked positions are flattened in key-type order for the summary table shown
                // after the chest round.
                List<int> keys = new List<int>();

                foreach (List<int> temp in _chestKeys)
                {
                    keys.AddRange(temp);
                }

                IRoundMessage showTableAfterChestRound = GetRoundMessage((int)response.amount, 0, itemState - 1, 0);

                showTableAfterChestRound.Result = MessageResult.SSMR;
                showTableAfterChestRound.SetValue(CHEST_IDS, Enumerable.Range(0, 4).ToList());
                showTableAfterChestRound.SetValue(KEY_IDS, keys);
                showTableAfterChestRound.AllValues = response.icons.Cast<object>();

                yield return showTableAfterChestRound;

                // The server amount becomes the treasure round's pick count, which
                // TreasureRoundResponseConverter then counts down.
                _treasureRoundPicksCount = (int)response.amount;

                RoundMessage roundInitMessage = new RoundMessage(MessageResult.Round);

                roundInitMessage.Picks = _treasureRoundPicksCount;
                roundInitMessage.SetValue(ROUND_STATE, "default");
                roundInitMessage.SetValue(PICKS_LEFT, _treasureRoundPicksCount);

                NextRoundMessage transitToTreasureRound = new NextRoundMessage(TREASURE_ROUND_ID, roundInitMessage);

                yield return transitToTreasureRound;
            }
        }

        /// <summary>
        /// Local key picks are not in the saved state, so the table is rebuilt with an empty key
        /// list. The pick count is taken from the multiplier at the saved room index.
        /// </summary>
        private IRoundMessage RestoreChestRound(BonusLevelResponse bonusMessage)
        {
            int currentRoom = bonusMessage.GetAdditionalValue("NUMBER_OF_ROOM", 0);
            List<int> mult = bonusMessage.GetAdditionalValueList<int>("MULTIPLIERS");
            int restoreResult = mult[currentRoom];
            IRoundMessage showTableAfterChestRound = GetRoundMessage(restoreResult, 0, currentRoom, 0);

            showTableAfterChestRound.Result = MessageResult.SSMR;
            showTableAfterChestRound.SetValue(CHEST_IDS, Enumerable.Range(0, 4).ToList());
            showTableAfterChestRound.SetValue(KEY_IDS, new List<int>());
            showTableAfterChestRound.AllValues = mult.Cast<object>();

            RoundMessage roundInitMessage = new RoundMessage(MessageResult.Round);

            // Also restores the shared counter so later treasure responses count down from the
            // saved value.
            roundInitMessage.Picks = _treasureRoundPicksCount = restoreResult;
            roundInitMessage.SetValue(PICKS_LEFT, _treasureRoundPicksCount);
            roundInitMessage.SetValue(ROUND_STATE, "default");

            NextRoundMessage transitToTreasureRound = new NextRoundMessage(TREASURE_ROUND_ID, roundInitMessage);

            RestoreMessages.Add(showTableAfterChestRound);
            RestoreMessages.Add(transitToTreasureRound);
            return new RoundMessage(MessageResult.Round);
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // A null result from the queue means the selection is dropped.
            SelectionEventArgs selectMessage = Queue.Proceed(e);
            
            if (selectMessage != null)
            {
                LastSelection = selectMessage;
                if (MiniGameEngine.CurrentRoundIndex == CHEST_ROUND_ID)
                {
                    // Chest picks never reach the server until the last key, so they are answered
                    // locally.
                    SimulateKeyPickRequest(e.ValueToServer);
                }
                else
                {
                    SendSelectionRequestAsync(e.ValueToServer);
                }
            }
        }

        /// <summary>
        /// Draws the next key type and files the picked position under it. While keys remain, a
        /// response with zero amount is fed back through OnResponse. Multiplayer becomes 1 on a
        /// type's second key and 0 otherwise, so the chest converter shows a pair only on that
        /// second key.
        /// </summary>
        private void SimulateKeyPickRequest(int selection)
        {
            int key = _keys.Dequeue();
            _chestKeys[key].Add(selection);

            if (_keys.Count > 0)
            {
                BonusLevelResponse content = new BonusLevelResponse();

                content.levelAmount = key + 1;
                content.multiplayer = _chestKeys[key].Count - 1;
                content.userSelection = selection;
                OnResponse(content, selection);
            }
            else
            {
                // The key type, not the position, is sent on the last pick. The chest converter
                // maps it back through _chestKeys.
                SendSelectionRequestAsync(key);
            }
        }


        private void GenerateKeyEnumerator()
        {
            Random random = new Random();

            _keys = new Queue<int>();
            List<int> keyCountList = new List<int> { 0, 0, 0, 0 };

            bool targetReached = false;

            while (!targetReached)
            {
                // Scaling by 3 and rounding yields 0 to 3, with 0 and 3 half as likely as 1 and 2.
                // Drawing stops as soon as any type reaches three keys, so the queue holds 3 to 9
                // keys, and the last key is always the third of its type.
                int keyValue = (int)Math.Round(random.NextDouble() * (TARGET_KEYS_COUNT));

                _keys.Enqueue(keyValue);
                keyCountList[keyValue]++;
                targetReached = keyCountList[keyValue] == TARGET_KEYS_COUNT;
            }
            _totalKeysCount = _keys.Count;
        }

        private IEnumerable<IMessageCore> TreasureRoundResponseConverter(BonusLevelResponse response)
        {
            // The counter is decremented before building the message, so the last pick reports 0
            // and triggers the end-of-round sequence below.
            IRoundMessage showTreasureRoundMessage = GetRoundMessage((int)response.amount, --_treasureRoundPicksCount, (int)response.levelAmount, response.userSelection);

            showTreasureRoundMessage.Result = MessageResult.AnimationForNextRound;
            showTreasureRoundMessage.SetValue(PICKS_LEFT, _treasureRoundPicksCount);
            yield return showTreasureRoundMessage;

            if (_treasureRoundPicksCount == 0)
            {
                // Each icon becomes its own summary message, with the icon value and its index in
                // the list.
                for (int i = 0; i < response.icons.Count; i++)
                {
                    IRoundMessage freeSpinRoundMessages = GetRoundMessage(0, 0, (int)response.icons[i], i);

                    freeSpinRoundMessages.Result = MessageResult.SSMR;
                    yield return freeSpinRoundMessages;
                }

                RoundMessage changeSkin = new RoundMessage(MessageResult.AllValues);

                yield return changeSkin;

                RoundMessage roundMessage = new RoundMessage(MessageResult.Round);

                roundMessage.Picks = 1;
                // The amount of the final treasure pick is passed on as the tomb round's running
                // win.
                roundMessage.TotalWin = (int)response.amount;
                NextRoundMessage transitToTombRound = new NextRoundMessage(TOMB_ROUND_ID, roundMessage);

                yield return transitToTombRound;
            }

        }

        private IRoundMessage RestoreTreasureRound(BonusLevelResponse bonusMessage)
        {
            int currentRoom = bonusMessage.GetAdditionalValue("NUMBER_OF_ROOM", 0);
            List<int> mult = bonusMessage.GetAdditionalValueList<int>("MULTIPLIERS");
            int restoreResult = mult[currentRoom];

            _treasureRoundPicksCount = restoreResult;

            int multiple = 0;
            // Picks still to make equal the saved total minus the picks already recorded in icons.
            // For example, a multiplier of 5 with 2 icons leaves 3.
            int roundPicks = _treasureRoundPicksCount- bonusMessage.icons.Count;

            for (int i = 0; i < bonusMessage.icons.Count; i++)
            {
                int icon = (int)bonusMessage.icons[i];
                int value = bonusMessage.values[i];

                // Running sum of values, so each replayed pick shows the win accumulated up to
                // that pick.
                multiple += value;

                IRoundMessage restoreTreasureRound = GetRoundMessage(multiple, roundPicks, value, icon);
                
                restoreTreasureRound.Result = MessageResult.AnimationForNextRound;
                // Counts the counter down once per replayed pick, ending at roundPicks. With 5 and
                // 2 icons the messages show 4 and 3.
                restoreTreasureRound.SetValue(PICKS_LEFT, --_treasureRoundPicksCount);
                RestoreMessages.Add(restoreTreasureRound);
            }

            RoundMessage currentRoundMessage = new RoundMessage(MessageResult.Round){ Picks = roundPicks };

            // PICKS_LEFT here carries the full saved count, while Picks carries only the remaining
            // picks.
            currentRoundMessage.SetValue(PICKS_LEFT, restoreResult);
            currentRoundMessage.SetValue(ROUND_STATE, "idle");
            return currentRoundMessage;
        }

        private IEnumerable<IMessageCore> TombRoundResponseConverter(BonusLevelResponse response)
        {
            IRoundMessage tombRoundMessage = GetRoundMessage((int)response.amount, 0, response.multiplayer, response.userSelection);

            tombRoundMessage.Result = MessageResult.AnimationForNextRound;
            yield return tombRoundMessage;

            RoundMessage spinWheelIconsRoundMessage = new RoundMessage(MessageResult.SSMR);

            spinWheelIconsRoundMessage.AllValues = response.icons.Cast<object>();
            yield return spinWheelIconsRoundMessage;

            NextRoundMessage transitToFinishRound = new NextRoundMessage(RESULT_ROUND_ID, GetFinishMessage(response));

            yield return transitToFinishRound;
        }

        private IRoundMessage RestoreTombRound(BonusLevelResponse bonusMessage)
        {
            int currentRoom = bonusMessage.GetAdditionalValue("NUMBER_OF_ROOM", 0);
            List<int> mult = bonusMessage.GetAdditionalValueList<int>("MULTIPLIERS");

            RoundMessage restoreTombMessage = new RoundMessage(MessageResult.Round);

            restoreTombMessage.Picks = _treasureRoundPicksCount = mult[currentRoom];
            restoreTombMessage.SetValue(ROUND_STATE, "idle");
            restoreTombMessage.SetValue(PICKS_LEFT, _treasureRoundPicksCount);

            int windowval = 0;

            for (int i = 0; i < bonusMessage.icons.Count; i++)
            {
                int icon = (int)bonusMessage.icons[i];
                // Unlike the treasure restore, the value is looked up by the icon rather than by
                // the pick's position.
                int value = bonusMessage.values[icon];

                windowval += value;
                IRoundMessage restoreWindowsRoundMessage = GetRoundMessage(windowval, --_treasureRoundPicksCount, value, icon);

                restoreWindowsRoundMessage.Result = MessageResult.AnimationForNextRound;
                restoreWindowsRoundMessage.SetValue(PICKS_LEFT, _treasureRoundPicksCount);
                RestoreMessages.Add(restoreWindowsRoundMessage);
            }
            // Replays the end-of-treasure summary, one message per value with its index, as
            // TreasureRoundResponseConverter does when the counter hits 0.
            for (int i = 0; i < bonusMessage.values.Count; i++)
            {
                IRoundMessage restoreTombRoundMessages = GetRoundMessage(0, 0, bonusMessage.values[i], i);

                restoreTombRoundMessages.Result = MessageResult.SSMR;
                RestoreMessages.Add(restoreTombRoundMessages);
            }

            RoundMessage changeSkin = new RoundMessage(MessageResult.AllValues);

            RestoreMessages.Add(changeSkin);

            RoundMessage currentRoundMessage = new RoundMessage(MessageResult.Round);

            currentRoundMessage.Picks = 1;
            currentRoundMessage.TotalWin = windowval;
            // Queues the transition into the tomb round with the summed window total as its
            // running win. The returned message becomes the treasure round's current message.
            NextRoundMessage transitToFinishRound = new NextRoundMessage(TOMB_ROUND_ID, currentRoundMessage);

            RestoreMessages.Add(transitToFinishRound);
            return restoreTombMessage;
        }
        #region Formating

        protected override IRoundMessage GetFinishMessage(BonusLevelResponse response,  string formula = null)
        {
            // Splits the amount back into its base part for the formula line. For example, an
            // amount of 300 with multiplier 3 gives the line "100 X 3 X bet = total win".
            double totalWin = response.amount / response.multiplayer;

            formula = totalWin.ToCommaSeparatedString() + " X " + response.multiplayer.ToString() + " X " + response.totalbet.ToCommaSeparatedString() + " = " + response.totalWin.ToCommaSeparatedString();
            return base.GetFinishMessage(response, formula);
        }
        #endregion
        #endregion
    }
}
