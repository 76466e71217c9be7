/*
 * Drives a multi-stage pick game on top of the plugin base: an intro choice among three options
 * sets the number of picks, then tile boards of 16, 12 and then 8 tiles are played until the bonus
 * reports no further round. Each server response is turned into UI messages by whichever converter
 * delegate is current: Ship handles the intro and then swaps in Arena, which handles every board
 * pick. The lives count, the current level, the opened and unopened tile lists and the first-click
 * flag are shared across calls and reset when a board ends. On reconnect, CreateRestoreMessages
 * rebuilds that state and queues replay messages so the UI lands back on the right board.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZALVETIA.Common.UI.Core.Animations;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Slot.Events.TopPanelEvents;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne.Ext;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame.Minigame.MiniGame27
{
    public class MiniGame27 : MiniGamePluginV3.MiniGamePluginV3
    {
        /// <summary>
        /// Current response handler; it starts as Ship for the intro and is set to Arena once the
        /// intro pick is shown or when restoring, so every later response goes to the board logic.
        /// </summary>
        private Func<BonusLevelResponse, IEnumerable<IMessageCore>> _converter;

        /// <summary>
        /// One-based board level; NextRoundMessage takes it directly as the round index, so level 1
        /// is ROUND1 and level minus one is the round before it.
        /// </summary>
        private int _level = 1;
        /// <summary>
        /// Picks left on the board; set from the intro prize, lowered by each winning pick and
        /// reported as the picks value.
        /// </summary>
        private int _lives;
        /// <summary>
        /// Tile indices already opened on the current board; SetIndexesToMessage skips these when
        /// revealing the rest.
        /// </summary>
        private List<int> _selectedIds = new List<int>();
        /// <summary>
        /// Tiles still closed on the current board; starts with 16 entries for level 1 and is
        /// rebuilt with 12 or 8 when a board ends.
        /// </summary>
        private List<int> _notSelectedIds = Enumerable.Range(0, 16).ToList();
        /// <summary>
        /// True until the first pick of a board is shown; that pick gets a light duration of 1
        /// instead of 1000, and the flag is set back whenever a new board starts.
        /// </summary>
        private bool _isFirstClick = true;

        /// <summary>
        /// Registers as minigame 27 with the base and starts on the intro converter.
        /// </summary>
        public MiniGame27(IGameService gameService, MinigameStartParams startParams, SlotsGame game) : base(27,
            gameService, startParams, game)
        {
            _converter = Ship;
        }

        public override void Start()
        {
            base.Start();
            // Hides the top panel after base start; Stop shows it again.
            EventAggregator.SendMessageAsync<TopPanelVisible>(new TopPanelVisible(false));
        }

        public override void Stop()
        {
            base.Stop();
            EventAggregator.SendMessageAsync<TopPanelVisible>(new TopPanelVisible(true));
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response,
            int localSelection)
        {
            // localSelection is ignored; the response alone drives the current converter, which
            // may replace itself while its messages are enumerated.
            return _converter(response);
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);
            // Seeds the start message with the amount already won so the counter opens at that
            // value.
            initMessage.SetValue("totalWin", bonusMessage.amount.ToCommaSeparatedString());
        }

        /// <summary>
        /// Rebuilds state from a reconnect response and queues replay messages in RestoreMessages;
        /// the returned message picks the round the UI restores into. There are three paths: the
        /// intro pick only (level 1 without the new-level flag), a finished board whose next board
        /// has no picks yet (flag false), or picks made on the current board (flag true).
        /// </summary>
        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            // failsCount seeds lives; the replay below adds one per recorded pick and takes one
            // back per winning pick.
            _lives = bonusMessage.failsCount;

            _level = (int) bonusMessage.bonusLevel;

            // The board size follows the level: 16 tiles on level 1, 12 on level 2 and 8 after.
            _notSelectedIds = _level <= 1
                ? Enumerable.Range(0, 16).ToList()
                : _level == 2
                    ? Enumerable.Range(0, 12).ToList()
                    : Enumerable.Range(0, 8).ToList();

            // Every restored session continues with board picks, so the intro converter is
            // skipped.
            _converter = Arena;

            // At level 1 without a new-level choice only the intro pick exists; it is replayed and
            // the UI resumes at the intro round.
            if (_level == 1 && !bonusMessage.GetAdditionalValue<bool>("USER_CHOISE_IN_NEW_LEWEL", false))
            {
                var restoredIcons = bonusMessage.GetAdditionalValueList<int>("RESTORE_ICONS");
                var userChoise = bonusMessage.GetAdditionalValueList<int>("RESTORE_CHOISES");
                return StartRestore(bonusMessage, userChoise, restoredIcons);
            }

            if (bonusMessage.icons.Count > 0)
            {
                double totalWin = bonusMessage.amount;

                if (!bonusMessage.GetAdditionalValue<bool>("USER_CHOISE_IN_NEW_LEWEL", false))
                {
                    return RestoreNewLevelChoise(bonusMessage, totalWin);
                }

                // Each replayed pick is added as a life and winning picks take it back, so lives
                // end as failsCount plus the losing picks: failsCount 2 with icons [100, 0, 200]
                // gives 2 + 3 - 2 = 3.
                _lives += bonusMessage.icons.Count;

                // Start from the amount before these picks: amount 500 with icons [100, 0, 200]
                // gives 200, and the loop adds each value back, showing 300, 300 and finally 500.
                totalWin = bonusMessage.icons.Aggregate(totalWin, (current, t) => current - t);

                for (int i = 0; i < bonusMessage.icons.Count; i++)
                {
                    var userChoices = bonusMessage.userChoices;
                    var icons = bonusMessage.icons;

                    var roundMessage = new RoundMessage()
                    {
                        Result = MessageResult.Persistent
                    };

                    // The first replayed pick is preceded by a Flood message carrying its tile
                    // index and gets the short light duration; later picks use 1000.
                    if (_isFirstClick)
                    {
                        roundMessage.SetValue("lightDuration", 1);

                        var message = new RoundMessage
                        {
                            Result = MessageResult.Persistent
                        };

                        message.SetValue("selectedIndex", bonusMessage.userChoices.FirstOrDefault());
                        message.Result = MessageResult.Flood;

                        RestoreMessages.Add(message);

                        _isFirstClick = false;
                    }
                    else
                    {
                        roundMessage.SetValue("lightDuration", 1000);
                    }

                    // A positive value is a winning tile and costs a pick; otherwise the pick ends
                    // the board, so the unopened tiles are revealed from the icons list.
                    if (bonusMessage.icons[i] > 0)
                    {
                        _selectedIds.Add(userChoices[i]);
                        _notSelectedIds.Remove(userChoices[i]);
                        _lives--;
                        roundMessage.Result = MessageResult.First;
                        roundMessage.SetValue("selectedValue", bonusMessage.icons[i].ToCommaSeparatedString());
                    }
                    else
                    {
                        _selectedIds.Add(userChoices[i]);
                        _notSelectedIds.Remove(userChoices[i]);
                        roundMessage.Result = MessageResult.Last;
                        SetIndexesToMessage(icons.Cast<long>().ToList(), roundMessage);
                    }

                    roundMessage.SetValue("picks", _lives);
                    roundMessage.Picks = _lives;

                    _selectedIds.Add(bonusMessage.userChoices[i]);
                    _notSelectedIds.Remove(bonusMessage.userChoices[i]);

                    roundMessage.SetValue("selectedIndex", bonusMessage.userChoices[i]);

                    totalWin += bonusMessage.icons[i];
                    roundMessage.SetValue("totalWin", totalWin.ToCommaSeparatedString());

                    RestoreMessages.Add(roundMessage);
                }
            }
            else
            {
                // No picks on this board yet, so a single placeholder message is queued.
                RestoreMessages.Add(new RoundMessage {Result = MessageResult.Persistent});
            }

            // The returned message lands the UI on the current level with the full amount and the
            // remaining lives; unopened tiles are passed along as RestoredIndex.
            var animationMessage = new RoundMessage
            {
                Result = MessageResult.Persistent
            };

            animationMessage.Result = MessageResult.Animation;
            animationMessage.SetValue("totalWin", bonusMessage.amount.ToCommaSeparatedString());
            animationMessage.SetValue("picks", _lives);
            animationMessage.Picks = _lives;
            animationMessage.SelectionArgs = GetSelectionArgs(bonusMessage.userSelection);
            animationMessage.SelectionArgs.RestoredIndex.AddRange(_notSelectedIds);

            // PlayStartAnimation is off so the board does not replay its entry animation on
            // reconnect.
            return new NextRoundMessage(_level, animationMessage)
            {
                PlayStartAnimation = false
            };

            
        }
        
        /// <summary>
        /// Restores a board that ended with a losing pick while the next board has no picks yet.
        /// Here icons is the whole previous board indexed by tile and userChoices are tile indices
        /// into it. The previous board is replayed in RestoreMessages, followed by a transition to
        /// the current level, and the return value lands the UI on the previous level first.
        /// </summary>
        private INextRoundMessage RestoreNewLevelChoise(BonusLevelResponse bonusMessage, double totalWin)
        {
            var userChoise = bonusMessage.userChoices;
            var restoredIcons = bonusMessage.icons;

            // Subtract the values of the picked tiles to get the total before that board: amount
            // 400, choices [3, 7], icons[3] = 100 and icons[7] = 0 give 300, which is kept as the
            // starting total.
            totalWin = userChoise.Aggregate(totalWin, (current, u) => current - restoredIcons[u]);

            double restoreInitialMessage = totalWin;


            // One life per pick except the losing last one: with failsCount 1 and choices [3, 7]
            // this gives 2, and the winning pick at tile 3 brings it back to 1.
            _lives += userChoise.Count - 1;

            foreach (var index  in userChoise)
            {
                var roundMessage = new RoundMessage()
                {
                    Result = MessageResult.Persistent
                };
                if (_isFirstClick)
                {
                    roundMessage.SetValue("lightDuration", 1);

                    var firstMessage = new RoundMessage
                    {
                        Result = MessageResult.Persistent
                    };

                    firstMessage.SetValue("selectedIndex", userChoise.FirstOrDefault());
                    firstMessage.Result = MessageResult.Flood;

                    RestoreMessages.Add(firstMessage);

                    _isFirstClick = false;
                }
                else
                {
                    roundMessage.SetValue("lightDuration", 1000);
                }

                if (restoredIcons[index] > 0)
                {
                    _selectedIds.Add(index);
                    _notSelectedIds.Remove(index);

                    _lives--;
                    roundMessage.Result = MessageResult.First;
                    roundMessage.SetValue("selectedValue", restoredIcons[index].ToCommaSeparatedString());

                     
                }
                else
                {
                    _selectedIds.Add(index);
                    _notSelectedIds.Remove(index);

                    roundMessage.Result = MessageResult.Last;

                     

                    List<int> winIds = new List<int>();
                    List<int> loseIds = new List<int>();

                    // The Where filters return the value lists and, as a side effect, fill winIds
                    // and loseIds; ToList runs them before the index lists are stored. Only values
                    // above zero count as wins and exactly zero as losses, and tiles already
                    // opened are skipped.
                    roundMessage.SetValue("dimWinValues",
                        restoredIcons.Where((t, currectIndex) =>
                        {
                            if (t <= 0 || _selectedIds.Contains(currectIndex))
                            {
                                return false;
                            }

                            winIds.Add(currectIndex);
                            return true;
                        }).ToList());

                    roundMessage.SetValue("dimLoseValues",
                        restoredIcons.Where((t, currectIndex) =>
                        {
                            if (t != 0 || _selectedIds.Contains(currectIndex))
                            {
                                return false;
                            }

                            loseIds.Add(currectIndex);
                            return true;
                        }).ToList());

                    roundMessage.SetValue("dimWinIndexes",
                        winIds);
                    roundMessage.SetValue("dimLoseIndexes",
                       loseIds);
                }

                roundMessage.SetValue("picks", _lives);
                roundMessage.Picks = _lives;

                roundMessage.SetValue("selectedIndex", index);

                totalWin += restoredIcons[index];
                roundMessage.SetValue("totalWin", totalWin.ToCommaSeparatedString());

                RestoreMessages.Add(roundMessage);
            }

            var animationMessage = new RoundMessage
            {
                Result = MessageResult.Persistent
            };

            animationMessage.Result = MessageResult.Animation;
            animationMessage.SetValue("totalWin", totalWin.ToCommaSeparatedString());
            animationMessage.SetValue("picks", _lives);
            animationMessage.Picks = _lives;
            // The transition into the current level carries the last picked tile's value and the
            // pick count, and resets selection defaults.
            animationMessage.SelectionArgs = new SelectionEventArgs((int)restoredIcons[userChoise.Last()], userChoise.Count);
 
             
            animationMessage.SelectionArgs.RestoreDefaults = true;

            // Queued after the replayed picks so the UI moves on to the current level once they
            // have played.
            RestoreMessages.Add(new NextRoundMessage(_level, animationMessage));


            var restoreInitialTransitionMessage = new RoundMessage
            {
                Result = MessageResult.Persistent,
            };

            restoreInitialTransitionMessage.Result = MessageResult.Animation;
            // The round-before message shows the total as it was before the previous board's
            // picks.
            restoreInitialTransitionMessage.SetValue("totalWin", restoreInitialMessage.ToCommaSeparatedString());
            restoreInitialTransitionMessage.SetValue("picks", _lives);
            restoreInitialTransitionMessage.Picks = _lives;
            restoreInitialTransitionMessage.SelectionArgs = GetSelectionArgs(bonusMessage.userSelection);

            restoreInitialTransitionMessage.SelectionArgs.RestoreDefaults = true;

            // Board state is reset so picks on the current level start from an empty selection and
            // the first-click timing applies again.
            _selectedIds = new List<int>();
            _isFirstClick = true;
            return new NextRoundMessage(_level - 1, restoreInitialTransitionMessage)
            {
                PlayStartAnimation = false
            };
        }

        /// <summary>
        /// Restores a session that stopped after the intro pick: the pick among three options is
        /// replayed, then a queued transition opens the level with a zero total, and the UI resumes
        /// at the round before it.
        /// </summary>
        private INextRoundMessage StartRestore(BonusLevelResponse bonusMessage, List<int> userChoise,
            List<int> restoredIcons)
        {
            var roundMessage = new RoundMessage
            {
                Result = MessageResult.Persistent
            };

            // The options not chosen are sent so the UI can reveal them; with no recorded choice,
            // FirstOrDefault yields 0 and option 0 is treated as chosen.
            var notSelected = Enumerable.Range(0, 3).ToList();
            notSelected.Remove(userChoise.FirstOrDefault());

            roundMessage.Result = MessageResult.First;
            roundMessage.SetValue("selectedValue", restoredIcons);
            roundMessage.SetValue("selectedIndex", userChoise.FirstOrDefault());
            roundMessage.SetValue("notSelected", notSelected);
            RestoreMessages.Add(roundMessage);

            var animationMessage = new RoundMessage
            {
                Result = MessageResult.Persistent
            };

            animationMessage.Result = MessageResult.Animation;
            animationMessage.SetValue("totalWin", 0);
            animationMessage.SetValue("picks", _lives);
            animationMessage.Picks = _lives;
            animationMessage.SelectionArgs = GetSelectionArgs(bonusMessage.userSelection);
            animationMessage.SelectionArgs.RestoreDefaults = true;

            RestoreMessages.Add(new NextRoundMessage(_level, animationMessage));

            _isFirstClick = true;

            return new NextRoundMessage(_level - 1, new RoundMessage
            {
                Result = MessageResult.Persistent
            })
            {
                PlayStartAnimation = false
            };
        }

        /// <summary>
        /// Intro converter. As an iterator, the statements after each yield run only when the
        /// consumer asks for the next message, so the switch to Arena happens only after the intro
        /// result has been taken.
        /// </summary>
        private IEnumerable<IMessageCore> Ship(BonusLevelResponse response)
        {
            var notSelected = Enumerable.Range(0, 3).ToList();
            notSelected.Remove(response.userSelection);

            var roundMessage = new RoundMessage
            {
                Result = MessageResult.First
            };

            roundMessage.SetValue("selectedValue", response.icons);
            roundMessage.SetValue("selectedIndex", response.userSelection);
            roundMessage.SetValue("notSelected", notSelected);

            yield return roundMessage;

            _converter = Arena;

            var initMessage = new RoundMessage
            {
                Result = MessageResult.Animation,
                TotalWin = (long) response.amount
            };

            initMessage.SetValue("totalWin", response.amount.ToCommaSeparatedString());
            // The value behind the chosen intro option becomes the number of picks for the boards.
            _lives = (int) response.icons[response.userSelection];
            initMessage.SetValue("picks", _lives);
            initMessage.Picks = _lives;

            yield return new NextRoundMessage(MiniGame27Rounds.ROUND1, initMessage);
        }

        /// <summary>
        /// Board converter for one pick. A winning pick (levelAmount above zero) uses up a pick and
        /// a losing one ends the board. While the bonus still has rounds, a loss resets the board
        /// and advances a level; once the state is WithoutRound, the remaining tiles are revealed
        /// and the game finishes.
        /// </summary>
        private IEnumerable<IMessageCore> Arena(BonusLevelResponse response)
        {
            var roundMessage = new RoundMessage
            {
                Result = MessageResult.Persistent
            };

            RoundMessage initMessage = null;

            if (_isFirstClick)
            {
                roundMessage.SetValue("lightDuration", 1);

                _isFirstClick = false;
            }
            else
            {
                roundMessage.SetValue("lightDuration", 1000);
            }

            var isLoseRound = false;

            if (response.levelAmount > 0)
            {
                _lives--;
                roundMessage.Result = MessageResult.First;
                roundMessage.SetValue("selectedValue", response.levelAmount.ToCommaSeparatedString());
            }
            else
            {
                roundMessage.Result = MessageResult.Last;
                isLoseRound = true;
               
            }

            roundMessage.SetValue("picks", _lives);

            _selectedIds.Add(response.userSelection);
            _notSelectedIds.Remove(response.userSelection);
            roundMessage.SetValue("selectedIndex", response.userSelection);

            roundMessage.SetValue("totalWin", response.amount.ToCommaSeparatedString());

            if (BonusGameState != BonusState.WithoutRound)
            {
                if (isLoseRound)
                {
                    _isFirstClick = true;
                    SetIndexesToMessage(response.icons, roundMessage);
                    _selectedIds = new List<int>();
                    // CurrentRoundIndex 1 means the board just lost was the first, 16-tile one, so
                    // the next board has 12 tiles; otherwise it has 8.
                    _notSelectedIds = MiniGameEngine.CurrentRoundIndex == 1
                        ? Enumerable.Range(0, 12).ToList()
                        : Enumerable.Range(0, 8).ToList();

                    initMessage = new RoundMessage
                    {
                        Result = MessageResult.Animation
                    };

                    initMessage.SetValue("totalWin", response.amount.ToCommaSeparatedString());
                    initMessage.SetValue("picks", _lives);
                    initMessage.Picks = _lives;
                }
            }


            yield return roundMessage;
            
            if (initMessage != null)
            {
                // Pre-increment, so a loss on level 1 opens round 2 and _level stays in step with
                // the round index.
                yield return new NextRoundMessage(++_level, initMessage);
            }
            

            // Only the response that leaves no round goes on to the reveal and finish messages.
            if (BonusGameState != BonusState.WithoutRound)
            {
                yield break;
            }


            yield return GetFinalMessage(response);

            // Runs only after the reveal message is consumed; the queue is halted and emptied
            // before the finish message is built.
            StopMessagesQueue(true);
            ClearMessagesQuery();

            var finish = GetFinishMessage(response, GetFormula(response));

            yield return new NextRoundMessage(MiniGame27Rounds.END, finish);

            // Sent only if the consumer asks for more after the END message; stopping the
            // enumeration at END skips it.
            EventAggregator.SendMessageAsync(new ProgressiveBonusCompleted(null));
        }

        /// <summary>
        /// Reveals every tile not yet opened: zero values go to the lose lists and any other value
        /// to the win lists, each with its tile index. For example, icons [0, 50, 0, 20] with tile
        /// 1 opened give lose indexes [0, 2] and win index [3] with value 20.
        /// </summary>
        private void SetIndexesToMessage(List<long> icons, RoundMessage roundMessage)
        {
            var dimWinIndexes = new List<int>();
            var dimLoseIndexes = new List<int>();
            var dimWinValues = new List<long>();
            var dimLoseValues = new List<long>();
            for (int i = 0; i < icons.Count; i++)
            {
                if (_selectedIds.Contains(i))
                {
                    continue;
                }

                if (icons[i] == 0)
                {
                    dimLoseValues.Add(icons[i]);
                    dimLoseIndexes.Add(i);

                }
                else
                {
                    dimWinValues.Add(icons[i]);
                    dimWinIndexes.Add(i);
                }
            }

            roundMessage.SetValue("dimWinValues", dimWinValues);
            roundMessage.SetValue("dimLoseValues", dimLoseValues);
            roundMessage.SetValue("dimWinIndexes", dimWinIndexes);
            roundMessage.SetValue("dimLoseIndexes", dimLoseIndexes);
        }

        /// <summary>
        /// Final reveal of the board, sent with the Default result before the finish message.
        /// </summary>
        private IMessageCore GetFinalMessage(BonusLevelResponse response)
        {
            var round = new RoundMessage
            {
                Result = MessageResult.Default
            };

            SetIndexesToMessage(response.icons, round);

            return round;
        }

        protected override IRoundMessage GetFinishMessage(BonusLevelResponse response, string formula = null)
        {
            var message = base.GetFinishMessage(response, formula);
            // Adds the overall win as TotalWinResult on top of what the base finish message
            // carries.
            message.SetValue("TotalWinResult", response.totalWin.ToCommaSeparatedString());

            return message;
        }

        /// <summary>
        /// Builds "multiplier X bet = win" text, with each number passed through
        /// ToCommaSeparatedString; a win of 500 on a bet of 50 reads as 10 X 50 = 500.
        /// </summary>
        private string GetFormula(BonusLevelResponse response)
        {
            return (response.totalWin / response.totalbet).ToCommaSeparatedString() + " X " +
                   response.totalbet.ToCommaSeparatedString() + " = " + response.totalWin.ToCommaSeparatedString();
        }
    }

    /// <summary>
    /// Round indices passed to NextRoundMessage: INTRO for the three-option pick, ROUND1 to ROUND3
    /// for the boards and END for the finish screen; the board rounds match _level.
    /// </summary>
    public class MiniGame27Rounds
    {
        public static int INTRO = 0;
        public static int ROUND1 = 1;
        public static int ROUND2 = 2;
        public static int ROUND3 = 3;
        public static int END = 4;
    }
}
