/*
 * Runs a three-stage pick bonus: an intro pick that sets the number of lives, a garden where each
 * pick costs one life, and a second garden pick that either finishes the bonus or loops back to
 * the intro. The converter field holds the handler for the next server response, and each handler
 * reassigns it to move the game to the next stage. Garden picks and the loop-back message use the
 * shared lives counter, and the garden handler also updates the selected and not-selected item
 * lists. When a session resumes, CreateRestoreMessages replays earlier picks into RestoreMessages
 * from the saved bonus level, values and icons. While the first garden round is active,
 * OnRoundReady rotates six cloud messages through two queues on a timer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Slot.Events.TopPanelEvents;
using TelmeRia.Shared.Slot.Events;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using Monosyne.Ext;

using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne;

namespace TelmeRia.Minigame.Minigame.Minigame26
{
    public class MiniGame26 : MiniGamePluginV3.MiniGamePluginV3
    {
        /// <summary>
        /// Number of pickable items and clouds, used to size the item lists and the cloud queue,
        /// and to reduce icon values to item indices with modulo.
        /// </summary>
        private const int ItemsCount = 6;

        private readonly Random _random = new Random();
        private readonly List<int> _selectedItems = new List<int>();

        /// <summary>
        /// Holds indices 0..5 that have not been picked yet. Intro refills it, Garden removes each
        /// pick, and GetFinalMessage removes indices whose icon is not positive.
        /// </summary>
        private readonly List<int> _notSelectedItems = Enumerable.Range(0, ItemsCount).ToList();

        /// <summary>
        /// Minimum number of milliseconds between two cloud renders in OnRoundReady.
        /// </summary>
        private int _roudCycle = 1000;


        private DateTime _lastRenderTime = DateTime.Now;
        /// <summary>
        /// Lets the first cloud render without waiting for the timer. InitializeStartMessage sets
        /// it back to true.
        /// </summary>
        private bool _isFirstMessage = true;

        /// <summary>
        /// Counts clouds dequeued since the queues were last merged. OnRoundReady compares it with
        /// ShowClouds to decide when to refill _list.
        /// </summary>
        private int _renderedClouds = 0;
        /// <summary>
        /// Cloud keys up to this index are held back once. When the matching key has been dequeued,
        /// it becomes -1 so that every later key is shown.
        /// </summary>
        private int _startIndex = 0;


        public MiniGame26(IGameService gameService, MinigameStartParams startParams, SlotsGame game)
            : base(26, gameService, startParams, game)
        {
            // A fresh bonus always starts with the intro handler. CreateRestoreMessages and
            // GetRoomNumber may replace it when a session resumes.
            _converter = Intro;
        }

        public override void Start()
        {
            base.Start();
            // The top panel is hidden after base.Start has run, and Stop shows it again.
            EventAggregator.SendMessageAsync(new TopPanelVisible(false));
        }

        public override void Stop()
        {
            base.Stop();
            EventAggregator.SendMessageAsync(new TopPanelVisible(true));
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            // Passes the response to whichever stage handler is current and ignores
            // localSelection. The returned sequence is lazy, so the handler only advances
            // _converter once the caller has enumerated past its last yield.
            return _converter(response);
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            RoundMessage startRound = new RoundMessage(MessageResult.NextStep);
            var roundType = (int)bonusMessage.bonusLevel;
            // The restore starts lives from the saved fails count. The garden branches then add
            // back one life for each replayed pick and remove them again one at a time.
            _lives = bonusMessage.failsCount;
            // This call also rebuilds the cloud queues and sets _isFirstMessage, so it must come
            // before any branch that uses _startIndex or the clouds.
            InitializeStartMessage(startRound, bonusMessage);
            // Bonus level 0 resumes in room 1, level 1 in the first garden, and any higher level
            // in the second garden.
            switch (roundType)
            {
                case 0:
                    return FirstRoomRestore(bonusMessage, roundType);
                case 1:
                    {
                        _converter = Garden;
                        if (bonusMessage.values != null && bonusMessage.values.Count > 0)
                        {
                            // Picks already made decide which cloud index the rotation skips up
                            // to. For example, 8 picks give 8 % 6 = 2.
                            _startIndex = bonusMessage.values.Count % ItemsCount;
                            double totalWin = bonusMessage.amount;
                            _lives += bonusMessage.values.Count;
                            // Starts from the final amount minus every saved value, so the running
                            // total climbs back to the amount. For example, an amount of 500 with
                            // values [100, 150] starts at 250, then shows 350, then 500.
                            totalWin = bonusMessage.values.Aggregate(totalWin, (current, value) => current - value);
                            for (int i = 0; i < bonusMessage.values.Count; i++)
                            {
                                RoundMessage selection = new RoundMessage(MessageResult.NextStep) { Result = MessageResult.RestoringStep };
                                _lives--;
                                int item = bonusMessage.values[i];
                                totalWin+= item;
                                selection.Picks = _lives;
                                selection.SetValue("winAmount", item.ToCommaSeparatedString());
                                selection.SetValue("selectedIndex", bonusMessage.icons[i] % ItemsCount);
                                selection.SetValue("stoneId", _random.Next(5));
                                selection.SetValue("picksLeft", _lives);
                                selection.SetValue("selectedValues", item.ToCommaSeparatedString());
                                selection.SetValue("totalWin", totalWin.ToCommaSeparatedString());
                                selection.SelectionArgs = new SelectionEventArgs((int)bonusMessage.icons[i], bonusMessage.icons.Count);

                                // Each replayed pick is queued as an idle animation, then the
                                // cloud for that item, then the restored selection.
                                RestoreMessages.Add(new RoundMessage(MessageResult.NextStep) { Result = MessageResult.IdleAnimation });
                                RoundMessage cloudMessage = new RoundMessage(MessageResult.NextStep);
                                cloudMessage.SetValue("cloudId", bonusMessage.icons[i] % ItemsCount);
                                RestoreMessages.Add(cloudMessage);
                                RestoreMessages.Add(selection);
                            }

                            var clouds =
                                new RoundMessage(MessageResult.RestoringSelection)
                                {
                                    SelectionArgs = GetSelectionArgs(0)
                                };
                            // A final selection with RestoreDefaults set closes the replay so the
                            // board returns to its default look.
                            clouds.SelectionArgs.RestoreDefaults = true;
                            RestoreMessages.Add(clouds);
                        }
                        else
                        {
                            // With no saved garden picks, the saved crystal result is replayed
                            // instead.
                            return WinRoundRestore(bonusMessage, roundType);
                        }
                    }
                    // Falls through to the shared tail, where GetRoomNumber(1) returns room 2 and
                    // keeps the Garden handler.
                    break;
                default:
                    {
                        _converter = Garden2;
                        if (bonusMessage.values != null && bonusMessage.values.Count > 0)
                        {
                            // For a level of 2 or more with saved picks, the second garden is
                            // replayed; with none, the shared tail is used.
                            return SecondGardenRoundMessage(bonusMessage, roundType);
                        }
                    }
                    break;
            }

            // Shared resume message for the first-garden replay and for bonus levels of 2 or more
            // with no saved picks. It carries the saved bonus win sum and the lives left after any
            // replay.
            RoundMessage roundMessage = new RoundMessage(MessageResult.NextStep) { Result = MessageResult.BonusComplete };
            roundMessage.SetValue("totalWin", bonusMessage.bonusWinSum.ToCommaSeparatedString());
            roundMessage.SetValue("picksLeft", _lives);
            return new NextRoundMessage(GetRoomNumber(roundType), roundMessage) { PlayStartAnimation = true };
        }

        private INextRoundMessage SecondGardenRoundMessage(BonusLevelResponse bonusMessage, int roomNumber)
        {
            // Uses the same modulo and running-total reconstruction as the first-garden replay.
            // Here each replayed pick is followed by a RestoringRound message and no idle
            // animation.
            _startIndex = bonusMessage.values.Count % ItemsCount;
            double totalWin = bonusMessage.amount;
            _lives += bonusMessage.values.Count;
            totalWin = bonusMessage.values.Aggregate(totalWin, (current, value) => current - value);
            for (int i = 0; i < bonusMessage.values.Count; i++)
            {
                RoundMessage selection = new RoundMessage(MessageResult.NextStep) { Result = MessageResult.RestoringStep };
                _lives--;
                totalWin += bonusMessage.values[i];
                selection.Picks = _lives;
                selection.SetValue("winAmount", bonusMessage.values[i].ToCommaSeparatedString());
                selection.SetValue("selectedIndex", bonusMessage.icons[i] % ItemsCount);
                selection.SetValue("stoneId", _random.Next(5));
                selection.SetValue("picksLeft", _lives);
                selection.SetValue("selectedValues", bonusMessage.values[i].ToCommaSeparatedString());
                selection.SetValue("totalWin", totalWin.ToCommaSeparatedString());
                selection.SelectionArgs = new SelectionEventArgs((int)bonusMessage.icons[i], bonusMessage.icons.Count);
                RoundMessage cloudMessage =
                    new RoundMessage(MessageResult.NextStep);
                cloudMessage.SetValue("cloudId", bonusMessage.icons[i] % ItemsCount);
                RestoreMessages.Add(cloudMessage);
                RestoreMessages.Add(selection);
                RoundMessage roundMessage = new RoundMessage(MessageResult.RestoringRound);
                RestoreMessages.Add(roundMessage);
            }

            var clouds2 =
                new RoundMessage(MessageResult.RestoringRound);

            RestoreMessages.Add(clouds2);

            RoundMessage round = new RoundMessage(MessageResult.NextStep) { Result = MessageResult.BonusComplete };
            round.SetValue("totalWin", bonusMessage.bonusWinSum.ToCommaSeparatedString());
            round.SetValue("picksLeft", _lives);
            round.Picks = _lives;
            round.SetValue("instrState", "instr_1");
            round.SetValue("transitionState", "default");

            // GetRoomNumber sets the converter as a side effect. Bonus level 2 gives room 3 with
            // Garden2, and any higher level gives room 1 with Intro.
            var nextMessage = new NextRoundMessage(GetRoomNumber(roomNumber), round)
            { PlayStartAnimation = true };

            RestoreMessages.Add(nextMessage);
            // The resume target returned to the caller is room 2, while the room from
            // GetRoomNumber is only queued in RestoreMessages.
            return new NextRoundMessage(2, round) { PlayStartAnimation = true };

        }

        private INextRoundMessage WinRoundRestore(BonusLevelResponse bonusMessage, int roomNumber)
        {
            // Rebuilds the finished crystal pick from the MULTIPLIERS list and the ITEM_COLOR
            // selection stored in the response's additional values.
            RoundMessage selectionCrystal = new RoundMessage(MessageResult.NextStep)
            {
                Result = MessageResult.FinalStep,
                AllValues = bonusMessage.GetAdditionalValueList<object>("MULTIPLIERS"),
                SelectionArgs = GetSelectionArgs(bonusMessage.GetAdditionalValue<int>("ITEM_COLOR"))
            };
            RestoreMessages.Add(selectionCrystal);

            RoundMessage round = new RoundMessage(MessageResult.NextStep) { Result = MessageResult.BonusComplete };
            round.SetValue("totalWin", bonusMessage.bonusWinSum.ToCommaSeparatedString());
            round.SetValue("picksLeft", _lives);
            round.Picks = _lives;
            round.SetValue("instrState", "instr_1");
            round.SetValue("transitionState", "default");

            var nextMessage = new NextRoundMessage(GetRoomNumber(roomNumber), round)
            { PlayStartAnimation = true };

            RestoreMessages.Add(nextMessage);
            // Returns room 1 as the resume target. The queued message goes to room 2 because
            // roomNumber is 1 on this path.
            return new NextRoundMessage(1, round) { PlayStartAnimation = true };
        }
        private INextRoundMessage FirstRoomRestore(BonusLevelResponse bonusMessage, int roomNumber)
        {
            RoundMessage round = new RoundMessage(MessageResult.NextStep) { Result = MessageResult.BonusComplete };
            round.SetValue("totalWin", bonusMessage.bonusWinSum.ToCommaSeparatedString());
            round.SetValue("picksLeft", _lives);
            round.Picks = _lives;
            round.SetValue("instrState", "instr_1");
            round.SetValue("transitionState", "default");
            // With level 0, GetRoomNumber falls to its default branch, returns room 1 and leaves
            // the Intro handler in place.
            return new NextRoundMessage(GetRoomNumber(roomNumber), round) { PlayStartAnimation = true };
        }

        /// <summary>
        /// Maps a saved round index to the room to resume in and sets the matching handler as a
        /// side effect. The case values are the enum values, so index 0 reaches the default branch
        /// together with 3 and above.
        /// </summary>
        private int GetRoomNumber(int index)
        {
            switch (index)
            {
                case (int)MiniGame26Rounds.Intro:
                    _converter = Garden;
                    return 2;
                case (int)MiniGame26Rounds.Garden1:
                    _converter = Garden2;
                    return 3;
                default:
                    _converter = Intro;
                    return 1;
            }
        }

        IEnumerable<IMessageCore> Intro(BonusLevelResponse response)
        {

            // The icon value under the intro pick gives the number of garden picks. For example,
            // icons [3, 5, 4] with userSelection 1 give 5 lives.
            _lives = (int)response.icons[response.userSelection];
            _selectedItems.Clear();
            _notSelectedItems.Clear();
            // Resets both item lists so that a loop back from Garden2 starts a clean garden.
            _notSelectedItems.AddRange(Enumerable.Range(0, ItemsCount));
            var selection = new RoundMessage(MessageResult.NextStep)
            {
                Result = MessageResult.FinalStep,
                AllValues = response.icons.Cast<object>(),
                SelectionArgs = GetSelectionArgs(response.userSelection)
            };

            yield return selection;

            yield return new NextRoundMessage((int)MiniGame26Rounds.Garden1,
                                              GetStartGardenMessage(response));

            // Runs only after the consumer has asked for a third element, so a caller that stops
            // after two messages keeps the Intro handler.
            _converter = Garden;
        }

        IEnumerable<IMessageCore> Garden(BonusLevelResponse response)
        {
            RoundMessage roundMessage = new RoundMessage(MessageResult.NextStep);
            // Recorded picks later exclude those indices from the dim lists in GetFinalMessage.
            _selectedItems.Add(response.userSelection);
            _notSelectedItems.Remove(response.userSelection);
            _lives -= 1;
            roundMessage.Result = MessageResult.FinalStep;
            roundMessage.SetValue("winAmount", response.levelAmount.ToCommaSeparatedString());
            roundMessage.SetValue("selectedIndex", LastSelection.Index);
            roundMessage.SetValue("stoneId", _random.Next(5));
            roundMessage.SetValue("picksLeft", _lives);
            roundMessage.SetValue("selectedValues", response.amount.ToCommaSeparatedString());
            roundMessage.Picks = _lives;
            yield return roundMessage;
            // While lives remain the handler stays on Garden. The last pick goes on to a splicing
            // sound and the move to room 3.
            if (_lives > 0)
            {
                yield break;
            }
            var thunderSpliceingSound = new RoundMessage(MessageResult.NextStep) { Result = MessageResult.SplicingSound };
            yield return thunderSpliceingSound;
            // From here the next response goes to Garden2, which also sets lives back to 1.
            _converter = Garden2;
            IRoundMessage finalRoundMessage = getRoundFinishMessage(response);
            yield return new NextRoundMessage(3, finalRoundMessage);


        }

        IEnumerable<IMessageCore> Garden2(BonusLevelResponse response)
        {
            // The second garden has four choices, so any icon index of 4 or more never gets a
            // state.
            List<int> notSelectedIds = new List<int>() { 0, 1, 2, 3 };
            notSelectedIds.Remove(response.userSelection);
            RoundMessage roundMessage = new RoundMessage(MessageResult.NextStep);
            _lives = 1;
            int i = 0;
            List<string> states = new List<string>();
            // States follow ascending index order for the unpicked choices. For example, icons [5,
            // 0, 3, 0] with pick 2 give dimmedwin, dimmedlose, dimmedlose for ids 0, 1 and 3.
            for (; i < response.icons.Count; i++)
            {
                if (notSelectedIds.Contains(i))
                {
                    states.Add(response.icons[i] > 0 ? "dimmedwin" : "dimmedlose");
                }
            }
            roundMessage.SetValue("selectedId", response.userSelection);
            roundMessage.SetValue("notSelectedIds", notSelectedIds);
            roundMessage.SetValue("states", states);
            // Once the base class reports the bonus complete, this ends the game; otherwise it
            // loops back to the intro room.
            if (BonusGameState == BonusState.Complete)
            {
                roundMessage.Result = MessageResult.InitialStep;
                yield return roundMessage;
                // The idle timer is stopped and pending messages are cleared before the final and
                // finish messages are produced.
                _idleTimer?.Stop();
                StopMessagesQueue(true);
                ClearMessagesQuery();

                yield return GetFinalMessage(response);
                IRoundMessage finalMessage = GetFinishMessage(response, GetFormula(response));
                yield return new NextRoundMessage(4, finalMessage);
                // Sent only after the consumer has enumerated past the room 4 message.
                EventAggregator.SendMessageAsync(new SlotEvents.ProgressiveBonusCompleted(null));
            }
            else
            {
                // The loop back switches to Intro before yielding, so the switch holds even if
                // enumeration stops early.
                _converter = Intro;
                roundMessage.Result = MessageResult.FinalStep;
                yield return roundMessage;
                RoundMessage round = new RoundMessage(MessageResult.NextStep);
                {
                    round.SetValue("totalWin", response.levelAmount.ToCommaSeparatedString());
                    round.SetValue("picksLeft", _lives);
                    round.Picks = _lives;
                    round.SetValue("transitionState", "default");
                    round.SetValue("instrState", "instr_2");
                }

                yield return
                    new NextRoundMessage((int)MiniGame26Rounds.Intro, round);
            }

        }

        /// <summary>
        /// Pairs a cloud message with its index, which OnRoundReady uses as the key to skip and
        /// de-duplicate clouds.
        /// </summary>
        KeyValuePair<int, IRoundMessage> GetCicleCloudMessage(int index)
        {
            RoundMessage cloudMessage = new RoundMessage(MessageResult.NextStep);
            cloudMessage.SetValue("cloudId", index);
            return new KeyValuePair<int, IRoundMessage>(index, cloudMessage);

        }


        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)   
        {
            base.InitializeStartMessage(initMessage, bonusMessage);
            _isFirstMessage = true;
            _lastRenderTime = DateTime.Now;
            // Every start or resume message shows one pick and the first instruction state.
            initMessage.Picks = 1;
            initMessage.SetValue("instrState", "instr_1");
            initMessage.SetValue("transitionState", "default");
            initMessage.SetValue("totalWin", bonusMessage.levelAmount.ToCommaSeparatedString());
            // Both cloud queues are created here, so OnRoundReady depends on this having run
            // first. _list is filled with clouds 0..5 in order and _listQueue starts empty.
            _list = new Queue<KeyValuePair<int, IRoundMessage>>();
            _listQueue = new Queue<KeyValuePair<int, IRoundMessage>>();
            for (int i = 0; i < ItemsCount; i++)
            {
                _list.Enqueue(GetCicleCloudMessage(i));
            }
        }

        IRoundMessage GetStartGardenMessage(BonusLevelResponse response)
        {
            RoundMessage roundMessage = new RoundMessage(MessageResult.NextStep) { Result = MessageResult.RestoringBoard };
            roundMessage.Picks = _lives;
            roundMessage.SetValue("picksLeft", _lives);
            roundMessage.SetValue("totalWin", response.levelAmount.ToCommaSeparatedString());
            return roundMessage;
        }

        IMessageCore GetFinalMessage(BonusLevelResponse response)
        {
            List<int> notSelectedIds = new List<int>();
            List<int> notSelectedValues = new List<int>();
            List<int> randomedItems = new List<int>();

            for (int i = 0; i < response.icons.Count; i++)
            {

                // Skips the garden picks. Positive icons add their value, not their index, to
                // dimStates, and other icons add their index to dimPickItems and drop it from
                // _notSelectedItems.
                if (!_selectedItems.Contains(i))
                {
                    if (response.icons[i] > 0)
                    {
                        notSelectedIds.Add((int)response.icons[i]);
                    }
                    else
                    {
                        notSelectedValues.Add((int)response.icons[i]);
                        randomedItems.Add(i);
                        _notSelectedItems.Remove(i);
                    }
                }
            }
            RoundMessage dimStates = new RoundMessage(MessageResult.NextStep) { Result = MessageResult.RestoringState };
            dimStates.SetValue("dimStates", notSelectedIds);
            // Sends the shared list itself, so dimItems holds the indices not yet picked after the
            // removals above.
            dimStates.SetValue("dimItems", _notSelectedItems);
            dimStates.SetValue("dimPickItems", randomedItems);
            return dimStates;
        }

        IRoundMessage getRoundFinishMessage(BonusLevelResponse response)
        {
            RoundMessage roundMessage = new RoundMessage(MessageResult.NextStep);
            roundMessage.Result = MessageResult.BonusComplete;
            roundMessage.Picks = 1;
            roundMessage.SetValue("totalWin", response.levelAmount.ToCommaSeparatedString());
            return roundMessage;
        }

        protected override IRoundMessage GetFinishMessage(BonusLevelResponse response, string formula = null)
        {
            IRoundMessage roundMessage = base.GetFinishMessage(response, formula);
            roundMessage.SetValue("TotalWinResult", response.totalWin.ToCommaSeparatedString());
            roundMessage.IsShare = false;
            return roundMessage;
        }
        string GetFormula(BonusLevelResponse response)
        {
            // Builds a text of the form multiplier X bet = win. For example, a total win of 300 on
            // a bet of 50 gives 6 X 50 = 300, with each number formatted by
            // ToCommaSeparatedString.
            return $"{(response.totalWin / response.totalbet).ToCommaSeparatedString()} X {response.totalbet.ToCommaSeparatedString()} = {response.totalWin.ToCommaSeparatedString()}";
        }
        #region Render Clouds

        protected override void OnRoundReady(object sender, RoundReadyEventArgs e)
        {
            // Clouds rotate only while the first garden is the current round.
            if (this.MiniGameEngine.CurrentRoundIndex != (int)MiniGame26Rounds.Garden1)
            {
                return;
            }
            DateTime now = DateTime.Now;
            bool cloudRendered = false;
            // More than five entries means all six clouds are back in _list. After one is
            // dequeued, no further cloud renders until the queues are merged.
            if (_list.Count > 5)
            {
                // Renders when more than _roudCycle milliseconds have passed since the last
                // render, or on the first call after a start.
                if (_lastRenderTime.AddMilliseconds(_roudCycle).ToUnixTimeTotalMilliseconds() - now.ToUnixTimeTotalMilliseconds() < 0 || _isFirstMessage)
                {
                    _isFirstMessage = false;
                    KeyValuePair<int, IRoundMessage> mess = _list.Dequeue();
                    // Keys below _startIndex are dequeued silently. For example, with _startIndex
                    // 2, clouds 0, 1 and 2 are skipped, and after that every key is shown because
                    // the index becomes -1.
                    if (mess.Key > _startIndex)
                    {
                        this.MiniGameEngine.ProceedMessage(mess.Value, false);
                    }
                    if (mess.Key == _startIndex)
                    {
                        _startIndex = -1;
                    }
                    // Skipped clouds are still kept, so the rotation never loses an entry, and a
                    // key already waiting is not added twice.
                    if (_listQueue.All(i => i.Key != mess.Key))
                    {
                        _listQueue.Enqueue(mess);
                    }
                    _renderedClouds++;
                    _lastRenderTime = now;
                    cloudRendered = true;
                }
            }

            // On a call that renders nothing, once ShowClouds clouds have been taken, the waiting
            // clouds go back to the end of _list. This turns the queue into a rotation.
            if (!cloudRendered && _renderedClouds >= ShowClouds)
            {
                MoveMessagesInMainQueue();
                _renderedClouds = 0;
            }
            // Every ready event in the first garden also sends an idle animation, whether or not a
            // cloud rendered.
            this.MiniGameEngine.ProceedMessage(new RoundMessage(MessageResult.IdleAnimation), false);
        }

        /// <summary>
        /// Appends the waiting clouds in the order they were taken, which restores _list to six
        /// entries for the next render.
        /// </summary>
        private void MoveMessagesInMainQueue()
        {
            while (_listQueue.Count > 0)
            {
                _list.Enqueue(_listQueue.Dequeue());
            }
        }

        #endregion

        private Queue<KeyValuePair<int, IRoundMessage>> _list;
        private Queue<KeyValuePair<int, IRoundMessage>> _listQueue;
        private int _lives;

        private GameTimer _idleTimer;
        /// <summary>
        /// Round indices start at 1. GetRoomNumber and OnRoundReady compare against these values.
        /// </summary>
        private enum MiniGame26Rounds
        {
            Intro = 1,
            Garden1 = 2,
            Garden2 = 3,
            End = 4
        }
        /// <summary>
        /// Number of clouds that may be taken before the waiting queue is merged back into _list.
        /// </summary>
        private const int ShowClouds = 1;
        private const int TotalClouds = 6;

        /// <summary>
        /// The current stage handler. Intro, Garden and Garden2 each reassign it, as do
        /// GetRoomNumber and CreateRestoreMessages.
        /// </summary>
        private Func<BonusLevelResponse, IEnumerable<IMessageCore>> _converter;
    }
}
