/*
 * Drives the bingo ticket drawn over the slot scene. Initialize looks up the ticket, ball, jackpot
 * and fly nodes once, and later calls turn ticket data into state-machine events on those nodes.
 * Ticket updates set cell numbers and states, and bonus messages replay as cell, progress and
 * prize animations, either all at once or one after another. Fly animations move a sprite from a
 * ball or cell to its target through one shared ActionLauncher, and counters update when the
 * sprite lands. The win display gets a full line or an instant cell from BingoWinLineFinder and
 * paces it with BingoHelper waits.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
using TelmeRia.Shared.Slot.SlotCommon;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using ReelsEngine.Components;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine.Features;
using Slots.Common.Infra.API;
using Slots.Common.MachineState;
using Slots.Common.Scene.Resources.Slot;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot188.Bingo
{
    /// <summary>
    /// Initialize must run before any other member, because every node field, the three
    /// dictionaries and the launcher stay empty or null until then.
    /// </summary>
    internal class BingoController
    {
        private readonly MachineEnvironment _environment;
        private readonly IBingoConfig _config;
        private readonly BingoHelper _helper;
        /// <summary>
        /// Created in Initialize from the game frame pulse, and every fly action is started on it.
        /// </summary>
        private ActionLauncher _actionLauncher;
        private BingoWinLineFinder _winLineFinder;

        private const int DiamondsCount = 5;
        /// <summary>
        /// Positions 0 to 24 run row by row, so position 7 is row 1, column 2, as GetWinLineIndex
        /// reads them.
        /// </summary>
        private const int TicketCellCount = 25;
        /// <summary>
        /// Balls are found as icon_ball_0 to icon_ball_19 across the whole scene.
        /// </summary>
        private const int BallPositionCount = 20;
        private const int CellsPerLine = 5;

        private const string BingoId = "bingo";
        private const string BananaId = "banana";
        private const string TicketPrizeId = "prize";
        private const string TicketNumberId = "num";

        // state ids
        private const string CrossedStateId = "crossed";
        private const string InstantStateId = "INSTANT";
        private const string DiamondStateId = "diamond";
        private const string JackpotStateId = "jp_diamonds";

        // bonus message state ids
        private const string ChestAddStateId = "chest_add";
        private const string DiamondAddStateId = "diamond_add";
        private const string InstantAddStateId = "instant_add";
        private const string WinLineStateId = "win_line";
        private const string WinAddStateId = "win_add";

        // scene object ids
        private const string CollectiblesId = "collectibles";
        private const string BackgroundId = "background";
        private const string PrizeId = "prize_holder";
        private const string WinSoundId = "win_sound";

        // bingo rule events id
        private const string MessageProgressive = "ADDITIONAL_PROGRESSIVE_CHEST";
        /// <summary>
        /// Compared against each message's randomEventType in the two ExecuteTicketMessages
        /// methods.
        /// </summary>
        private const string MessageEventChest = "ADDITIONAL_NUMBER_CHEST";
        private const string MessageEventBingo = "INSTANT_BINGO";
        private const string MessageEventPrize = "INCREASE_PRIZE";
        private const string MessageEventDiamond = "DIAMOND_CELL";
        private const string MessageEventMark = "MARK_CELL";

        /// <summary>
        /// Keyed 0 to count-1 by InitItems, so a lookup with any other key throws
        /// KeyNotFoundException.
        /// </summary>
        private readonly IDictionary<int, ControlNode> _cells = new Dictionary<int, ControlNode>();
        private readonly IDictionary<int, AbstractNode> _balls = new Dictionary<int, AbstractNode>();
        private readonly IDictionary<int, AbstractNode> _jackpots = new Dictionary<int, AbstractNode>();

        private ControlNode _bingo;
        private AbstractNode _bonus;
        private ControlNode _diamonds;
        private ControlNode _backgroundId;
        private ControlNode _bingoFly;
        private ControlNode _bonusFly;
        private ControlNode _diamondFly;
        private ControlNode _collect;
        private ControlNode _banana;
        private ControlNode _prize;
        private ControlNode _winSound;

        private readonly ReplaceableIconFactory _iconFactory = new ReplaceableIconFactory(DiamondsCount);

        /// <summary>
        /// Raised by UpdateProgress with the new progress value, before the collectibles counter
        /// animates toward it.
        /// </summary>
        public event Action<int> BonusProgressIncreased;

        public BingoController(MachineEnvironment environment, IBingoConfig config, BingoHelper helper)
        {
            _environment = environment;
            _config = config;
            _helper = helper;
        }

        /// <summary>
        /// The fly objects, bonus holder and prize are found at scene level, while banana,
        /// diamonds, background, win sound and collectibles are searched inside the bingo node.
        /// </summary>
        public void Initialize()
        {
            var scene = _environment.SlotScene;
            _bingo = scene.FindById<ControlNode>(BingoId);
            _bonus = scene.FindById<AbstractNode>("bonus_holder");
            _prize = scene.FindById<ControlNode>(PrizeId);
            _bingoFly = scene.FindById<ControlNode>("bingo_fly_object");
            _bonusFly = scene.FindById<ControlNode>("bonus_fly_object");
            _diamondFly = scene.FindById<ControlNode>("diamond_fly_object");
            _banana = _bingo.FindById<ControlNode>(BananaId);
            _diamonds = _bingo.FindById<ControlNode>(JackpotStateId);
            _backgroundId = _bingo.FindById<ControlNode>(BackgroundId);
            _winSound = _bingo.FindById<ControlNode>(WinSoundId);
            _collect = _bingo.FindById<ControlNode>(CollectiblesId);

            InitItems(_cells, "cell_", _bingo, TicketCellCount);
            InitItems(_balls, "icon_ball_", scene, BallPositionCount);
            InitItems(_jackpots, "diamond_holder_", _bingo, DiamondsCount);

            _actionLauncher = new ActionLauncher(_environment.Game.FramePulse, null);
            _winLineFinder = new BingoWinLineFinder(CellsPerLine, InstantStateId);
        }

        /// <summary>
        /// Adds pattern plus index for 0 to count-1, for example cell_0 to cell_24. Add throws on a
        /// repeated key, so the dictionary must start empty and Initialize can run only once.
        /// </summary>
        private void InitItems<T>(IDictionary<int, T> items, string pattern, GameComponent scene, int count)
            where T : AbstractNode
        {
            for (var i = 0; i < count; i++)
            {
                var item = scene.FindById<T>(pattern + i);
                items.Add(i, item);
            }
        }

        /// <summary>
        /// Counts only cells that are crossed and whose lowercased type is diamond, so an uncrossed
        /// diamond cell is not counted.
        /// </summary>
        public int GetDiamondCount(BingoTicket ticket)
        {
            return ticket.cells.Count(x => x.crossed && x.type.ToLower() == DiamondStateId);
        }

        public void ShowBingo()
        {
            _bingo.PostStateMachineEvent("on");
        }

        public void HideBingo()
        {
            _bingo.PostStateMachineEvent("off");
        }

        /// <summary>
        /// Redraws the whole ticket: the background state from the lowercased ticket type, the
        /// multiplier, and each cell's number and state. Any bonus messages are then applied at
        /// once.
        /// </summary>
        public void UpdateTicket(BingoTicket ticket)
        {
            _backgroundId.PostStateMachineEvent(ticket.ticketType.ToLower());
            SetMultiplier(ticket.multiplier);
            foreach (var cell in ticket.cells)
            {
                SetCellText(_cells[cell.position], cell.value.ToString());
                // A cell that is listed in a message gets default here, so the state set
                // afterwards by the message is the one that shows.
                SetCellState(cell.position, GetNewCellState(ticket, cell.position));
            }

            if (ticket.bingoEventMessages != null)
                ExecuteTicketMessages(ticket);
        }

        private void SetMultiplier(double value)
        {
            // Shows X followed by the multiplier, for example X2 for 2.
            _bingo.FindById<BitmapTextNode>(TicketPrizeId).TextRenderer.Text = "X" + value;
        }

        private void SetCellText(AbstractNode cell, string value)
        {
            // A cell may hold several num text nodes, and all of them get the same value.
            cell.FindAllById<BitmapTextNode>(TicketNumberId)
                .ForEach(x => x.TextRenderer.Text = value);
        }

        private void SetCellState(int position, string state)
        {
            _cells[position].PostStateMachineEvent(state);
        }

        private void SetCellState(IList<int> positions, string state)
        {
            foreach (var position in positions)
                _cells[position].PostStateMachineEvent(state);
        }

        /// <summary>
        /// Resets the sound node to default and then posts play. It is called once per win-line
        /// phase and once per instant repeat.
        /// </summary>
        private void PlayWinSound()
        {
            _winSound.PostStateMachineEvent("default");
            _winSound.PostStateMachineEvent("play");
        }

        /// <summary>
        /// Waits for each cell's state change before it posts the next one, so the cells animate
        /// one after another in list order.
        /// </summary>
        private async Task SetCellStateAsync(IList<int> positions, string state)
        {
            foreach (var position in positions)
                await _cells[position].PostStateMachineEventAsync(state);
        }

        /// <summary>
        /// A crossed cell gets crossed, and any other cell gets its lowercased type. When the
        /// ticket has messages, a cell listed in any message gets default instead. Single throws
        /// unless exactly one cell has the given position.
        /// </summary>
        private string GetNewCellState(BingoTicket ticket, int position)
        {
            var cell = ticket.cells.Single(x => x.position == position);
            var state = cell.crossed ? CrossedStateId : cell.type.ToLower();
            if (ticket.bingoEventMessages != null)
            {
                // remove mark animation if cell would be playing
                // bonus message sort of animation
                var message = ticket.bingoEventMessages.FirstOrDefault(x => x.positions.Contains(position));
                return message == null ? state : "default";
            }

            return state;
        }

        /// <summary>
        /// Applies the four cell-marking message types at once, without waiting. Progressive, prize
        /// and unknown types are skipped. bingoEventMessages must not be null, which UpdateTicket
        /// checks before calling.
        /// </summary>
        public void ExecuteTicketMessages(BingoTicket ticket)
        {
            foreach (var message in ticket.bingoEventMessages)
            {
                switch (message.randomEventType)
                {
                    case MessageEventMark:
                        SetCellState(message.positions, WinAddStateId);
                        break;
                    case MessageEventBingo:
                        SetCellState(message.positions, InstantAddStateId);
                        break;
                    case MessageEventChest:
                        SetCellState(message.positions, ChestAddStateId);
                        break;
                    case MessageEventDiamond:
                        SetCellState(message.positions, DiamondAddStateId);
                        break;
                }
            }
        }

        /// <summary>
        /// Replays the messages in order and awaits each one. Besides cell states, it advances the
        /// progress counter and replays the prize multiplier. Unknown types are skipped, and
        /// bingoEventMessages must not be null.
        /// </summary>
        public async Task ExecuteTicketMessagesAsync(BingoTicket ticket)
        {
            foreach (var message in ticket.bingoEventMessages)
            {
                switch (message.randomEventType)
                {
                    case MessageEventMark:
                        await SetCellStateAsync(message.positions, WinAddStateId);
                        break;
                    case MessageEventBingo:
                        await SetCellStateAsync(message.positions, InstantAddStateId);
                        break;
                    case MessageEventChest:
                        await SetCellStateAsync(message.positions, ChestAddStateId);
                        break;
                    case MessageEventDiamond:
                        await SetCellStateAsync(message.positions, DiamondAddStateId);
                        break;
                    case MessageProgressive:
                        await UpdateProgress(message.progress);
                        break;
                    case MessageEventPrize:
                        await UpdatePrize(ticket.multiplier);
                        break;
                }
            }
        }

        /// <summary>
        /// For 3 the event is raised with 3 and the counter plays value_to_3.
        /// </summary>
        private Task UpdateProgress(int value)
        {
            BonusProgressIncreased?.Invoke(value);
            return _collect.PostStateMachineEventAsync(GetStateId(value, false));
        }

        private Task UpdatePrize(double value)
        {
            SetMultiplier(value);
            return _prize.PostStateMachineEventAsync("prize_win");
        }

        /// <summary>
        /// Swaps the icon at the ball's reel position, then stops reel animations and clears
        /// substitute entities. It then flies the bingo sprite from the ball to the ticket cell,
        /// and the cell turns to win when the flight is done.
        /// </summary>
        public Task ShowBingoSymbolAnimationAsync(int ballPosition, int ticketPosition)
        {
            SubstituteIcon(_iconFactory.Create(ballPosition, 14));
            RemoveSubstitutedIcons();

            var flyAction = GetFlyAction(_bingoFly, _balls[ballPosition], _cells[ticketPosition], _config.BingoFlyDuration);
            flyAction.Done += () => { SetCellState(ticketPosition, "win"); };
            return _actionLauncher.StartActionAsync(flyAction);
        }

        /// <summary>
        /// Places element at the position of from, then moves it to the target with linear timing
        /// over duration milliseconds. The anim state is posted when the action begins, not when it
        /// is built.
        /// </summary>
        private AbstractIntervalAction GetFlyAction(ControlNode element, AbstractNode from, AbstractNode to, int duration)
        {
            element.TransformModel.Position = from.TransformModel.Position;

            var action = new MoveToObjectV3(element, to)
            {
                TimeFunction = t => t,
                InterpolateFunction = Vector2D.LinearInterpolationDelegate,
                DurationInMilliseconds = duration
            };

            action.Beginning += () => { element.PostStateMachineEvent("anim"); };
            return action;
        }

        public void SetCollectiblesValue(int value, bool skipAnim = true)
        {
            _collect.PostStateMachineEvent(GetStateId(value, skipAnim));
        }

        public void SetDiamondsValue(int value, bool skipAnim = true)
        {
            _diamonds.PostStateMachineEvent(GetStateId(value, skipAnim));
        }

        /// <summary>
        /// For 4 this gives value_4 when skipAnim is true and value_to_4 when it is false.
        /// </summary>
        private static string GetStateId(int value, bool skipAnim)
        {
            return skipAnim ? $"value_{value}" : $"value_to_{value}";
        }

        public void SetBananaCount(int count)
        {
            _banana.PostStateMachineEvent($"count_{count}");
        }

        /// <summary>
        /// Flies the bonus sprite from the cell to the bonus holder, and on arrival animates the
        /// collectibles counter to bonusItemsCount.
        /// </summary>
        public Task SetCollectiblesValueAsync(int ticketPosition, int bonusItemsCount)
        {
            var flyAction = GetFlyAction(_bonusFly, _cells[ticketPosition], _bonus, _config.BonusFlyDuration);
            flyAction.Done += () => { SetCollectiblesValue(bonusItemsCount, false); };
            return _actionLauncher.StartActionAsync(flyAction);
        }

        /// <summary>
        /// For a positive count the diamond flies to holder count-1, so the third diamond lands on
        /// holder 2 and the counter animates on arrival. Zero or less resets the counter to value_0
        /// with no flight. Counts above five have no holder and throw KeyNotFoundException.
        /// </summary>
        public async Task SetDiamondsValueAsync(int ticketPosition, int diamondCount)
        {
            if (diamondCount > 0)
            {
                var flyAction = 
                    GetFlyAction(_diamondFly, _cells[ticketPosition], _jackpots[diamondCount - 1], _config.BonusFlyDuration);
                flyAction.Done += () => { SetDiamondsValue(diamondCount, false); };
                await _actionLauncher.StartActionAsync(flyAction);
            }
            else
            {
                SetDiamondsValue(0);
            }
        }

        /// <summary>
        /// Waits the configured delay before looking for the win. Five positions mean a full line,
        /// and any other nonzero count means a single instant cell. The background then plays the
        /// ticket type followed by _win.
        /// </summary>
        public async Task ShowBingoWinAsync(string ticketType, IList<BingoCell> crossedCell)
        {
            await _helper.Wait(_config.BingoDelayBeforePlayWinLine);
            var cells = _winLineFinder.GetWinLineCells(crossedCell);
            if (cells.Count == CellsPerLine)
                await ShowWinBingoLineAnimationAsync(cells);
            else if (cells.Count != 0)
                await ShowWinBingoInstantCellAnimationAsyn(cells.First());
            
            await _backgroundId.PostStateMachineEventAsync(ticketType + "_win");
        }

        /// <summary>
        /// Runs one phase for each configured flag. Each phase reverses the list, so consecutive
        /// phases sweep the line in alternating directions.
        /// </summary>
        public async Task ShowWinBingoLineAnimationAsync(List<int> cellPositions)
        {
            foreach (var state in _config.BingoWinLineDelayStates)
                await PlayWinLinePhaseAnimationAsync(cellPositions, state);
        }

        public async Task ShowWinBingoInstantCellAnimationAsyn(int cellPositions)
        {
            // Repeats the sound, the win_line state and the wait BingoInstantPlayAmount times, so
            // a value of zero plays nothing.
            for (var i = 0; i < _config.BingoInstantPlayAmount; i++)
            {
                PlayWinSound();
                SetCellState(cellPositions, WinLineStateId);
                await _helper.Wait(_config.BingoInstantPlayDelay);
            }
        }

        /// <summary>
        /// When delayBetweenCells is true, it waits BingoWinLineDuration before each cell and
        /// lights the cells one by one. When it is false, all cells light at once. Either way it
        /// ends with a BingoWinLineDelayDuration wait.
        /// </summary>
        public async Task PlayWinLinePhaseAnimationAsync(List<int> cells, bool delayBetweenCells)
        {
            PlayWinSound();
            foreach (var position in cells)
            {
                if (delayBetweenCells)
                    await _helper.Wait(_config.BingoWinLineDuration);

                SetCellState(position, WinLineStateId);
            }

            // Reverses the caller's list in place, which sets the direction of the next phase.
            cells.Reverse();
            await _helper.Wait(_config.BingoWinLineDelayDuration);
        }

        /// <summary>
        /// Reads the stopped entity and its icon index, substitutes the new icon id in the reel
        /// engine, and writes the same id into the entity's drawable index component so it is drawn
        /// as that icon.
        /// </summary>
        private void SubstituteIcon(ReplaceableIcon substitutedIcon)
        {
            var reelEngine = _environment.ReelEngine;
            var entity = reelEngine.GetStopedEntity(substitutedIcon.ReelId, substitutedIcon.LineId);
            var iconIndex = reelEngine.GetStopedIconIndex(substitutedIcon.ReelId, substitutedIcon.LineId);
            reelEngine.SubstituteEntity(substitutedIcon.ReelId, substitutedIcon.LineId, iconIndex,
                substitutedIcon.IconId);
            var drawableIndex = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);
            entity.Set(drawableIndex, substitutedIcon.IconId);
        }

        private void RemoveSubstitutedIcons()
        {
            _environment.ReelEngine.StopAllAnimations();
            _environment.ReelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
        }
    }
}
