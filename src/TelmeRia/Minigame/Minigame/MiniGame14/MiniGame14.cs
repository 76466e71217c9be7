/*
 * Runs a three-part bonus minigame: round 0 is a lobby where level buttons start one of three
 * sub-games, and each sub-game has its own rounds (0 goes to 1 then 2, 1 goes to 3 then 4, 2 goes
 * to 5), with finish rounds 6, 7 and 8. Server responses reach ConvertResponseToMessage, which
 * calls whatever _converter currently holds. It starts as Arena, which reads the chosen sub-game
 * and swaps in round1, Round2 or Round3 for the picks that follow. After a restore,
 * CreateRestoreMessages sets the same converter and rebuilds the counters from the saved picks, so
 * play resumes where it stopped. The converters share the pick lists, the step and fail counters
 * and the per-pack reveal counts.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Minigame.Configs;
using TelmeRia.Minigame.MiniGamePluginV3;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TelmeRia.Slot.Events.TopPanelEvents;
using Monosyne.Components;
using MinigameEngine.Infrastructure.Messaging;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using MinigameEngine.Core.Messaging;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Scene.V2ToV3Migration;
using ReelsEngine.V2ToV3Migration;
using Monosyne.Events;
using Monosyne.Ext;
using System.Linq;
using System.Threading.Tasks;

namespace TelmeRia.Minigame.Minigame.MiniGame14
{
    public class MiniGame14 : MiniGamePluginV3.MiniGamePluginV3
    {
        /// <summary>
        /// Used only to choose cosmetic state ids from the win and lose lists below, never to
        /// decide an outcome.
        /// </summary>
        private readonly Random _random = new Random();
        private readonly IDispatcher _dispatcher;
        /// <summary>
        /// Sorted RESTORE_ICONS values; sent as "pinkValues" by SkipIntro and by the sub-game 0
        /// restore.
        /// </summary>
        private List<int> _additionalValues = new List<int>();
        /// <summary>
        /// Amounts ordered by pack; GetPack returns the position of an amount here. Filled from
        /// response.values in Arena, or from RESTORE_ICONS on restore.
        /// </summary>
        private List<int> _round3Paytable = new List<int>();

        /// <summary>
        /// Filled in InitializeStartMessage with lobby ids 1 and 2 that are open.
        /// </summary>
        private readonly List<int> _openedLevels = new List<int>();
        /// <summary>
        /// Ids above 0 that are not open; OnRoundReady gives these lobby buttons a "show_steps"
        /// handler instead of a start handler.
        /// </summary>
        private readonly List<int> _lockedLevels = new List<int>();
        private readonly int _userLevel;
        /// <summary>
        /// Picks made in the current sub-game, used to leave them out of the dimmed reveals; Round2
        /// clears it after every pick, while round1 and Round3 keep adding to it.
        /// </summary>
        private readonly List<int> _selectedIds = new List<int>();
        /// <summary>
        /// Positions still pickable; its Count is sent as Picks. Reset to 0..14 for sub-game 0 and
        /// 0..11 for sub-game 2.
        /// </summary>
        private List<int> _notSelectedIds = new List<int>();
        private readonly List<BonusGameInfo> _bonusLobbyInfo;
        /// <summary>
        /// Handler for the next server response; starts as Arena and is swapped when a sub-game
        /// begins or is restored.
        /// </summary>
        private Func<BonusLevelResponse, IEnumerable<IMessageCore>> _converter;

        /// <summary>
        /// Items revealed so far per pack in sub-game 2. The value forms the item_{pack}_{step} ids
        /// and rises after every reveal; when a pack reaches 3, the remaining board is revealed.
        /// </summary>
        private readonly Dictionary<int, int> _round3Steps = new Dictionary<int, int>
        {
            {0, 0},
            {1, 0},
            {2, 0},
            {3, 0}
        };

        /// <summary>
        /// Three win and four lose variants, matching the upper bounds of the _random.Next calls
        /// that index them.
        /// </summary>
        private readonly List<string> _winIds = new List<string>
        {
            "win_1",
            "win_2",
            "win_3"
        };

        /// <summary>
        /// Dimmed variants used by GetFinalMessage1 for unpicked positions.
        /// </summary>
        private readonly List<string> _winDimIds = new List<string>
        {
            "win_dim_1",
            "win_dim_2",
            "win_dim_3"
        };

        private readonly List<string> _loseIds = new List<string>
        {
            "lose_1",
            "lose_2",
            "lose_3",
            "lose_4"
        };

        private readonly List<string> _loseDimIds = new List<string>
        {
            "lose_dim_1",
            "lose_dim_2",
            "lose_dim_3",
            "lose_dim_4"
        };

        private readonly StartParams14 _params;
        /// <summary>
        /// Lobby choice stored by GoToLevel before its request; Arena switches on it.
        /// </summary>
        private int _subId;
        /// <summary>
        /// In sub-game 0, the number of wins so far; in sub-game 1, the current fence round, which
        /// appears in the button ids.
        /// </summary>
        private int _step;
        private int _fail;
        /// <summary>
        /// Round index Arena moves to: 1, 3 or 5.
        /// </summary>
        private int _level;

        public MiniGame14(
            Slots.Common.Slot.IGameService gameService,
            MinigameStartParams startParams,
            SlotsGame game,
            IDispatcher dispatcher) : base(14, gameService, startParams, game)
        {
            _dispatcher = dispatcher;
            // startParams must be a StartParams14; otherwise _params is null and reading UserLevel
            // on the next lines throws a NullReferenceException.
            _params = startParams as StartParams14;
            // The first real response is the lobby choice, so Arena handles it and then hands over
            // to a sub-game converter.
            _converter = Arena;
            _userLevel = _params.UserLevel;
            _bonusLobbyInfo = _params.BonusLobbyInfo;
        }

        public override void Start()
        {
            base.Start();
            // The top panel stays hidden while the minigame runs and Stop shows it again.
            EventAggregator.SendMessageAsync(new TopPanelVisible(false));
        }

        public override void Stop()
        {
            base.Stop();
            EventAggregator.SendMessageAsync(new TopPanelVisible(true));
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            return _converter(response);
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            // Levels open against the total progress across all lobby entries. Example: progress
            // 2, 3 and 0 gives 5, so a level with termToOpen 7 stays locked and gets 2 in
            // stepsToOpen.
            var bonusTimeLeft = _bonusLobbyInfo.Sum(param => param.userProgress);
            var turnedOffLevels = new List<int>();
            var remainSteps = new List<int>();
            var levelEnabled = false;
            foreach (var bonusGameInfo in _bonusLobbyInfo)
            {
                // Only ids 1 and 2 can be opened. Any other id above 0 goes to the locked lists,
                // and id 0 is never put in either list.
                if (bonusGameInfo.availableFromlevel < _userLevel && bonusGameInfo.termToOpen <= bonusTimeLeft && bonusGameInfo.id > 0 && bonusGameInfo.id < 3)
                {
                    _openedLevels.Add(bonusGameInfo.id);
                    if (bonusGameInfo.userProgress == 0)
                    {
                        // Any open level, or id 0, with zero userProgress makes the lobby show a
                        // current level; otherwise "currentLevel" is "hide".
                        levelEnabled = true;
                    }
                }
                else if (bonusGameInfo.id > 0)
                {
                    _lockedLevels.Add(bonusGameInfo.id);
                    turnedOffLevels.Add(bonusGameInfo.availableFromlevel);
                    remainSteps.Add(bonusGameInfo.termToOpen - bonusTimeLeft);
                }
                else if (bonusGameInfo.id == 0 && bonusGameInfo.userProgress == 0)
                {
                    levelEnabled = true;
                }
            }

            // Equals the number of opened levels, so opening ids 1 and 2 gives "level_2".
            var currentLevel = _openedLevels.Count;
            if (currentLevel < 0)
            {
                currentLevel = 0;
            }
            
            initMessage.SetValue("currentLevel", levelEnabled ? $"level_{currentLevel}" : "hide");
            initMessage.SetValue("openedLevels", _openedLevels);
            initMessage.SetValue("lockedLevels", _lockedLevels);
            initMessage.SetValue("openOnLevel", turnedOffLevels);
            initMessage.SetValue("stepsToOpen", remainSteps);
            base.InitializeStartMessage(initMessage, bonusMessage);
        }

        protected override async Task<BonusLevelResponse> StartRequestAsync(int bonusId)
        {
            // A restored session replays the saved sub-game. Otherwise an empty response is
            // returned with no server call, because the real request is made by GoToLevel once the
            // player picks a level.
            if (_params.IsRestored && _params.RestoreSubGameId != -1)
            {
                return await base.StartRequestAsync(_params.RestoreSubGameId);
            }

            return await Task.FromResult(new BonusLevelResponse());
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            // Sub-game ids 0 to 2 each have a restore routine; any other value finishes at once
            // through a round 0 finish message.
            switch (_params.RestoreSubGameId)
            {
                case 0:
                    return RestoreGame1(bonusMessage);
                case 1:
                    return RestoreGame2(bonusMessage);
                case 2:
                    return RestoreGame3(bonusMessage);
                default:
                    var finishMessage = new RoundMessage(MessageResult.None) { Result = MessageResult.Finish };
                    return new NextRoundMessage(0, finishMessage) { PlayStartAnimation = false };
            }
        }

        private INextRoundMessage RestoreGame1(BonusLevelResponse bonusMessage)
        {
            // Rebuilds sub-game 0 by replaying each saved pick in order. It returns round 2 (the
            // board) when picks exist, or round 1 (the intro) when none do.
            _notSelectedIds = Enumerable.Range(0, 15).ToList();
            _converter = round1;
            var winValues = new List<float>();
            var winStates = new List<string>();
            var loseValues = new List<float>();
            var loseStates = new List<string>();
            var initMessage = new RoundMessage(MessageResult.None) { Result = MessageResult.Finish };
            var levelIndex = 0;
            if (bonusMessage.icons != null)
            {
                for (; levelIndex < bonusMessage.icons.Count; levelIndex++)
                {
                    var message = new RoundMessage(MessageResult.None);
                    // additionalIcons is read in parallel with icons; a positive entry marks that
                    // pick as a win.
                    if (bonusMessage.additionalIcons[levelIndex] > 0)
                    {
                        message.Result = MessageResult.Success;
                        winValues.Add(bonusMessage.icons[levelIndex]);
                        winStates.Add(_winIds[_random.Next(0, 3)]);
                        message.SetValue("selectedIndex", bonusMessage.icons[levelIndex]);
                        // winStates and loseStates grow across the loop, so each message carries
                        // every state chosen so far.
                        message.SetValue("winState", winStates);
                        // Pre-increment gives the first win nextStep 1, while a fail reports _fail
                        // before it rises, so the first fail gets fail_0 and nextFail 0.
                        message.SetValue("nextStep", ++_step);
                    }
                    else
                    {
                        message.Result = MessageResult.Fail;
                        loseValues.Add(bonusMessage.icons[levelIndex]);
                        loseStates.Add(_loseIds[_random.Next(0, 4)]);
                        message.SetValue("selectedIndex", bonusMessage.icons[levelIndex]);
                        message.SetValue("loseState", loseStates);
                        message.SetValue("failState", $"fail_{_fail}");
                        message.SetValue("nextFail", _fail);
                        _fail++;
                    }

                    // Removing the pick keeps Picks at the count left; after three picks from 15
                    // it is 12.
                    _notSelectedIds.Remove((int)bonusMessage.icons[levelIndex]);
                    message.Picks = _notSelectedIds.Count;
                    RestoreMessages.Add(message);
                }
            }
            else
            {
                // With no picks yet the intro round still comes first, and SkipIntro later sends
                // these values as "pinkValues".
                _additionalValues = bonusMessage.GetAdditionalValueList<int>("RESTORE_ICONS");
                _additionalValues.Sort();
                RestoreMessages.Add(new RoundMessage(MessageResult.None) { Picks = _notSelectedIds.Count });
                return new NextRoundMessage(1, initMessage) { PlayStartAnimation = false };
            }

            _additionalValues = bonusMessage.GetAdditionalValueList<int>("RESTORE_ICONS");
            _additionalValues.Sort();
            initMessage.SetValue("pinkValues", _additionalValues);
            return new NextRoundMessage(2, initMessage) { PlayStartAnimation = false };
        }

        private INextRoundMessage RestoreGame2(BonusLevelResponse bonusMessage)
        {
            var stopMessage = new RoundMessage(MessageResult.None) { Result = MessageResult.End };
            _converter = Round2;
            // bonusLevel holds the fence round reached; 0 resumes at the intro round 3, and
            // anything higher resumes at round 4 with the "idle_1" pose.
            _step = (int)bonusMessage.bonusLevel;
            stopMessage.SetValue("currentRound", _step);
            stopMessage.SetValue("pantherPos", _step > 0 ? "idle_1" : "idle");
            stopMessage.SetValue("totalWin", bonusMessage.amount);
            RestoreMessages.Add(stopMessage);
            var finishMessage = new RoundMessage(MessageResult.None) { Result = MessageResult.Finish };
            return _step == 0
                ? new NextRoundMessage(3, finishMessage) { PlayStartAnimation = false }
                : new NextRoundMessage(4, finishMessage) { PlayStartAnimation = false };
        }

        private INextRoundMessage RestoreGame3(BonusLevelResponse bonusMessage)
        {
            // Rebuilds sub-game 2 on a 12-slot board. Each saved pick yields a dim message and
            // then a success message, with the same _round3Steps updates Round3 makes, so the pack
            // counters resume where they were.
            _notSelectedIds = Enumerable.Range(0, 12).ToList();
            _converter = Round3;
            _round3Paytable = bonusMessage.GetAdditionalValueList<int>("RESTORE_ICONS");
            if (bonusMessage.icons != null && bonusMessage.icons.Count > 0)
            {
                for (var i = 0; i < bonusMessage.icons.Count; i++)
                {
                    var dimMessage = new RoundMessage(MessageResult.None);
                    // Saved values are amounts; GetPack maps them to pack indexes through the
                    // RESTORE_ICONS paytable read above.
                    var pack = GetPack(bonusMessage.values[i]);
                    _notSelectedIds.Remove((int)bonusMessage.icons[i]);
                    dimMessage.Result = MessageResult.DimmedState;
                    dimMessage.SetValue("selectedItem", $"item_{pack}_{_round3Steps[pack]}");
                    dimMessage.SetValue("selectedIndex", bonusMessage.icons[i]);
                    var message = new RoundMessage(MessageResult.None);
                    _selectedIds.Add((int)bonusMessage.icons[i]);
                    message.Result = MessageResult.Success;
                    message.SetValue("selectedIndex", bonusMessage.icons[i]);
                    message.SetValue("selectedValue", bonusMessage.values[i]);
                    message.SetValue("selectedPack", pack);
                    message.SetValue("selectedItem", $"item_{pack}_{_round3Steps[pack]}");
                    message.SetValue("pickedItem", $"picked_item_{pack}_{_round3Steps[pack]}");
                    message.SetValue("selectedStep", _round3Steps[pack]);
                    // The step is read before the increment, so "show" marks the second item of a
                    // pack.
                    message.SetValue("shineState", _round3Steps[pack] == 1 ? "show" : "default");
                    message.Picks = _notSelectedIds.Count;
                    _round3Steps[pack]++;
                    RestoreMessages.Add(dimMessage);
                    RestoreMessages.Add(message);
                }
            }
            else
            {
                RestoreMessages.Add(new RoundMessage(MessageResult.None) { Picks = _notSelectedIds.Count });
            }

            var actionResult = new RoundMessage(MessageResult.None) { Result = MessageResult.Finish };
            return new NextRoundMessage(5, actionResult) { PlayStartAnimation = false };
        }

        private IEnumerable<IMessageCore> Arena(BonusLevelResponse response)
        {
            // Caches the sorted extra values (empty when missing) and the paytable, then uses
            // _subId to choose the next converter and target round. Example: _subId 2 sets Round3,
            // a 12-slot board and a move to round 5 with Picks 12.
            _additionalValues = response.GetAdditionalValueList<int>("RESTORE_ICONS") ?? new List<int>();
            _additionalValues.Sort();
            _round3Paytable = response.values;
            var screenMessage = new RoundMessage(MessageResult.None) { Result = MessageResult.Success };
            var levelsMessage = new RoundMessage(MessageResult.Finish);
            switch (_subId)
            {
                case 0:
                    _level = 1;
                    _notSelectedIds = Enumerable.Range(0, 15).ToList();
                    _converter = round1;
                    break;
                case 1:
                    _level = 3;
                    _converter = Round2;
                    break;
                case 2:
                    _level = 5;
                    _notSelectedIds = Enumerable.Range(0, 12).ToList();
                    _converter = Round3;
                    levelsMessage.Picks = 12;
                    break;
                // An unknown id still moves to round 1 but keeps Arena as the converter.
                default:
                    _level = 1;
                    break;
            }

            screenMessage.SetValue("selectedIndex", _subId);
            yield return screenMessage;
            yield return new NextRoundMessage(_level, levelsMessage);
        }

        private IEnumerable<IMessageCore> round1(BonusLevelResponse response)
        {
            var arenaRound1 = new RoundMessage(MessageResult.None);
            _selectedIds.Add(response.userSelection);
            // A positive first value means the pick won.
            if (response.values.FirstOrDefault() > 0)
            {
                arenaRound1.Result = MessageResult.Success;
                arenaRound1.SetValue("nextStep", ++_step);
            }
            else
            {
                arenaRound1.Result = MessageResult.Fail;
                // nextFail reports the count before this fail; the server's failsCount then
                // replaces the local count.
                arenaRound1.SetValue("nextFail", _fail);
                _fail = response.failsCount;
            }

            _notSelectedIds.Remove(response.userSelection);
            arenaRound1.SetValue("winState", _winIds[_random.Next(0, 3)]);
            arenaRound1.SetValue("loseState", _loseIds[_random.Next(0, 4)]);
            arenaRound1.SetValue("selectedIndex", response.userSelection);
            yield return arenaRound1;
            
            // Until the server reports the bonus stopped, the round just waits for the next pick.
            if (BonusGameState != BonusState.Stopped)
            {
                yield break;
            }

            // Stopping and clearing the queue first keeps pending pick messages from playing after
            // the final reveal.
            StopMessagesQueue(true);
            ClearMessagesQuery();
            yield return GetFinalMessage1(response);
            var finishMessage = GetFinishMessage(response, GetFormula(response));
            yield return new NextRoundMessage(6, finishMessage);
            // Code after the last yield runs only when the consumer asks for one more element, as
            // a foreach does.
            EventAggregator.SendMessageAsync(new ProgressiveBonusCompleted(null));
        }

        private IEnumerable<IMessageCore> Round2(BonusLevelResponse response)
        {
            var arena = new RoundMessage(MessageResult.None);
            // The pick is added and then cleared below, so during the loop it excludes only this
            // round's choice.
            _selectedIds.Add(response.userSelection);
            if (response.levelAmount > 0)
            {
                arena.Result = MessageResult.Success;
                arena.SetValue("selectedValue", response.levelAmount);
                arena.SetValue("CurrentRound", _step);
            }
            else
            {
                arena.Result = MessageResult.Fail;
            }

            arena.SetValue("selectedIndex", response.userSelection);
            arena.SetValue("selectedBtn", $"Round_{_step}_fenceBtn_{response.userSelection}");
            arena.SetValue("totalWin", response.amount);
            var dimmedIds = new List<string>();
            var dimmedValues = new List<float>();
            var dimmedLoseIds = new List<string>();
            var dimmedLoseValues = new List<float>();
            // Splits every other fence by the sign of its icon value. Example: icons [5, 0, 10]
            // with pick 0 dims fence 2 as a win and fence 1 as a lose.
            for (var i = 0; i < response.icons.Count; i++)
            {
                if (!_selectedIds.Contains(i))
                {
                    if (response.icons[i] > 0)
                    {
                        dimmedIds.Add($"Round_{_step}_fenceBtn_{i}");
                        dimmedValues.Add(response.icons[i]);
                    }
                    else
                    {
                        dimmedLoseIds.Add($"Round_{_step}_fenceBtn_{i}");
                        dimmedLoseValues.Add(response.icons[i]);
                    }
                }
            }
            _selectedIds.Clear();
            arena.SetValue("dimWin", dimmedIds);
            arena.SetValue("dimWinValue", dimmedValues);
            arena.SetValue("dimLose", dimmedLoseIds);
            arena.SetValue("dimLoseValue", dimmedLoseValues);
            yield return arena;

            // When the server stops the bonus, a Win message and the round 7 finish follow;
            // otherwise the game moves on to the next fence round.
            if (BonusGameState == BonusState.Stopped)
            {
                StopMessagesQueue(true);
                ClearMessagesQuery();
                var selectedMessage = new RoundMessage(MessageResult.None) { Result = MessageResult.Win };
                yield return selectedMessage;
                var finishMessage = GetFinishMessage(response, GetFormula(response));
                yield return new NextRoundMessage(7, finishMessage);
                EventAggregator.SendMessageAsync(new ProgressiveBonusCompleted(null));
                yield break;
            }

            var arenaRound = new RoundMessage(MessageResult.None) { Result = MessageResult.FailState };
            arenaRound.SelectionArgs = GetSelectionArgs(response.userSelection);
            arenaRound.Picks = 1;
            // RestoreDefaults resets the selection so the next fence round can be picked again
            // with one pick.
            arenaRound.SelectionArgs.RestoreDefaults = true;
            // Pre-increment, so the next response builds fence ids with the new round number.
            arenaRound.SetValue("nextRound", ++_step);
            yield return arenaRound;
        }

        private IEnumerable<IMessageCore> Round3(BonusLevelResponse response)
        {
            var message = new RoundMessage(MessageResult.None);
            // The server amount identifies the pack, and the dim message uses the pack counter
            // before it rises.
            var pack = GetPack((float)response.amount);
            _notSelectedIds.Remove(response.userSelection);
            message.Result = MessageResult.DimmedState;
            message.SetValue("selectedItem", $"item_{pack}_{_round3Steps[pack]}");
            message.SetValue("selectedIndex", response.userSelection);
            yield return message;
            var selectedMessage = new RoundMessage(MessageResult.None);
            _selectedIds.Add(response.userSelection);
            selectedMessage.Result = MessageResult.Success;
            selectedMessage.SetValue("selectedIndex", response.userSelection);
            selectedMessage.SetValue("selectedValue", response.amount);
            selectedMessage.SetValue("selectedPack", pack);
            selectedMessage.SetValue("selectedItem", $"item_{pack}_{_round3Steps[pack]}");
            selectedMessage.SetValue("pickedItem", $"picked_item_{pack}_{_round3Steps[pack]}");
            selectedMessage.SetValue("selectedStep", _round3Steps[pack]);
            selectedMessage.SetValue("shineState", _round3Steps[pack] == 1 ? "show" : "default");
            _round3Steps[pack]++;
            yield return selectedMessage;
            // A pack's third item ends the board: a message with result None is yielded first, and
            // then every unpicked position is revealed.
            if (_round3Steps[pack] >= 3)
            {
                var actionResult = new RoundMessage(MessageResult.None) { Result = MessageResult.None };
                yield return actionResult;
            }

            if (_round3Steps[pack] >= 3)
            {
                var indexes = new List<int>();
                var dimmedStates = new List<string>();
                for (var i = 0; i < response.icons.Count; i++)
                {
                    if (!_selectedIds.Contains(i))
                    {
                        indexes.Add(i);
                        // Each unpicked position is matched to its own pack and advances that
                        // counter, so two hidden items of pack 1 at step 1 become item_1_1 and
                        // item_1_2.
                        var currentPack = GetPack(response.icons[i]);
                        dimmedStates.Add($"item_{currentPack}_{_round3Steps[currentPack]}");
                        _round3Steps[currentPack]++;
                    }
                }

                for (var i = 0; i < indexes.Count; i++)
                {
                    var dimmed = new RoundMessage(MessageResult.FailState);
                    dimmed.SetValue("selectedItem", dimmedStates[i]);
                    dimmed.SetValue("selectedIndex", indexes[i]);
                    yield return dimmed;
                }

                // The FinalWin message reuses the index and state lists just yielded one by one,
                // with winId set to the finishing pack.
                yield return GetFinalMessage3(response, pack, indexes, dimmedStates);
            }

            // The finish round 8 plays only after the server reports the bonus stopped.
            if (BonusGameState == BonusState.Stopped)
            {
                StopMessagesQueue(true);
                ClearMessagesQuery();
                var finishMessage = GetFinishMessage(response, GetFormula(response));
                yield return new NextRoundMessage(8, finishMessage);
                EventAggregator.SendMessageAsync(new ProgressiveBonusCompleted(null));
            }
        }

        /// <summary>
        /// Linear search for the first paytable entry equal to the amount, returning -1 when none
        /// match. Example: paytable [10, 20, 50, 100] and amount 50 give 2.
        /// </summary>
        private int GetPack(float amount)
        {
            for (var i = 0; i < _round3Paytable.Count; i++)
            {
                if (_round3Paytable[i] == amount)
                {
                    return i;
                }
            }

            return -1;
        }

        private IMessageCore GetFinalMessage1(BonusLevelResponse response)
        {
            var message = new RoundMessage(MessageResult.FinalWin);
            var dimList = new List<int>();
            var dimWin = new List<string>();
            var dimLose = new List<int>();
            var dimLoseFoo = new List<string>();
            // Every unpicked position in zIcons is split by value sign, and each list gets a
            // parallel list of randomly chosen dimmed states.
            dimList.AddRange(response.zIcons.Where(item => item.value > 0 && !_selectedIds.Contains(item.position)).Select(item => item.position));
            dimLose.AddRange(response.zIcons.Where(item => item.value <= 0 && !_selectedIds.Contains(item.position)).Select(item => item.position));
            for (var i = 0; i < dimList.Count; i++)
            {
                dimWin.Add(_winDimIds[_random.Next(0, 3)]);
            }
            
            for (var i = 0; i < dimLose.Count; i++)
            {
                dimLoseFoo.Add(_loseDimIds[_random.Next(0, 4)]);
            }

            message.SetValue("dimWin", dimList);
            message.SetValue("dimWinState", dimWin);
            message.SetValue("dimLose", dimLose);
            message.SetValue("dimLoseState", dimLoseFoo);
            return message;
        }

        private IMessageCore GetFinalMessage3(BonusLevelResponse response, int pack, List<int> indexes, List<string> dimmedStates)
        {
            var message = new RoundMessage(MessageResult.FinalWin);
            message.SetValue("winId", pack);
            message.SetValue("selectedItem", dimmedStates);
            message.SetValue("selectedIndex", indexes);
            return message;
        }

        protected override IRoundMessage GetFinishMessage(BonusLevelResponse response, string formula = null)
        {
            var finishmessage = base.GetFinishMessage(response, formula);
            // Round 5 is sub-game 2, whose finish reports a 1-based pack: winId is the GetPack
            // index plus 1.
            if (MiniGameEngine.CurrentRoundIndex == 5)
            {
                var level = GetPack((float)response.amount);
                finishmessage.SetValue("winId", level + 1);
            }

            // Turns off sharing for every finish message of this minigame.
            finishmessage.IsShare = false;
            return finishmessage;
        }

        private string GetFormula(BonusLevelResponse response)
        {
            // Builds "multiplier x bet = win". Example: totalWin 500 and totalbet 50 give 10 x 50
            // = 500, with each number formatted by ToCommaSeparatedString.
            return (response.totalWin / response.totalbet).ToCommaSeparatedString() + " x " +
                   response.totalbet.ToCommaSeparatedString() + " = " + response.totalWin.ToCommaSeparatedString();
        }

        protected override void OnRoundReady(object sender, RoundReadyEventArgs e)
        {
            // Lobby round: buttons are wired on the game thread. Because id 0 is never locked,
            // button 0 always gets a start handler, and buttons 1 and 2 get either a start handler
            // or a show_steps handler.
            if (MiniGameEngine.CurrentRoundIndex == 0 && MiniGameEngine.CurrentRound?.Scene != null)
            {
                _dispatcher.ToGameThreadAsync(() =>
                {
                    var popup = MiniGameEngine.CurrentRound.Scene;
                    for (var i = 0; i < 3; i++)
                    {
                        var btn = popup.FindById<ButtonNode>($"LevelBtn_{i}");
                        if (i > 0 && _lockedLevels.Contains(i))
                        {
                            // A for-loop variable is shared by every iteration, so each closure
                            // captures its own copy.
                            var k = i;
                            btn.Clicked += () =>
                            {
                                popup?.FindById<ControlNode>($"Table_{k}")?.StateMachine.SendEvent(new ParamEvent<string>("show_steps"));
                            };
                        }
                        else if (!_lockedLevels.Contains(i))
                        {
                            if (i > 0)
                            {
                                // Open buttons above 0 are raised to the "up" state.
                                popup?.FindById<ControlNode>($"LevelBtn_{i}").StateMachine.SendEvent(new ParamEvent<string>("up"));
                            }

                            var k = i;

                            void OnLevelClicked()
                            {
                                // The handler removes itself first, so a second click cannot start
                                // another request for the same level.
                                btn.Clicked -= OnLevelClicked;
                                GoToLevel(popup, k);
                            }

                            btn.Clicked += OnLevelClicked;
                        }
                    }
                });
            }
            else if (MiniGameEngine.CurrentRoundIndex == 1 || MiniGameEngine.CurrentRoundIndex == 3)
            {
                // Rounds 1 and 3 are intros; either a tap or leaving the "default" state advances
                // through SkipIntro.
                var popup = MiniGameEngine.CurrentRound?.Scene;
                var node = (popup as SceneObject2Node)?.Node as ControlNode;
                var tapBtn = popup.FindById<ButtonNode>("tapBtn");
                tapBtn.Clicked += SkipIntro;
                var defaultState = node?.StateMachine.FindStateById("default");
                if (defaultState != null)
                {
                    defaultState.Exited += SkipIntro;
                }
            }
            else if (MiniGameEngine.CurrentRoundIndex == 5)
            {
                // Round 5 start button closes the start popup by sending "default" to it.
                var popup = MiniGameEngine?.CurrentRound?.Scene;
                var startBtn = popup.FindById<ButtonNode>("start");
                var startPopup = popup.FindById<ControlNode>("start_popup");
                startBtn.Clicked += () =>
                {
                    startPopup.StateMachine.SendEvent(new ParamEvent<string>("default"));
                };
            }
        }

        /// <summary>
        /// Shows the chosen table and sets _subId before the request, because Arena, called
        /// directly here, reads it. A failed request raises AppException, which ends the minigame
        /// instead of starting the level.
        /// </summary>
        private async void GoToLevel(GameComponent popup, int k)
        {
            popup?.FindById<ControlNode>($"Table_{k}")?.StateMachine.SendEvent(new ParamEvent<string>("show"));
            _subId = k;
            BonusLevelResponse response;
            try
            {
                response = await base.StartRequestAsync(k);
            }
            catch (global::Core.AppException)
            {
                OnMiniGameEnded(this, new GameMessage());
                return;
            }
            foreach (var message in Arena(response))
            {
                MiniGameEngine?.ProceedMessage(message, false);
            }
        }

        private void SkipIntro()
        {
            // Moves from an intro to the next round and sends the cached pink values; only the
            // sub-game 0 intro sets Picks, to 15, matching its 15-position board.
            var arena2Message = new RoundMessage(MessageResult.None);
            arena2Message.SetValue("pinkValues", _additionalValues);
            if (MiniGameEngine.CurrentRoundIndex == 1)
            {
                arena2Message.Picks = 15;
            }

            var movemessage = new NextRoundMessage(MiniGameEngine.CurrentRoundIndex + 1, arena2Message);
            MiniGameEngine.ProceedMessage(movemessage, false);
        }
    }
}
