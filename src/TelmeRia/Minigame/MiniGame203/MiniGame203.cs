/*
 * Runs a pick bonus on a board of 24 scene items, where each round allows three picks, and turns
 * server responses into round messages for the minigame engine. A user click goes through
 * OnUserSelection, which records the pick in order and forwards it. Each server reply comes back
 * through ConvertResponseToMessage, which emits a pick message and, once icons arrive, one reveal
 * per pick followed by a reset message. That reset message's action sends selection -1, and its
 * reply produces either the board reset or, when the bonus is closed, the finish messages. Pick
 * order, collected goblin ids and the prize catalog live in fields shared by all of these steps.
 */
namespace TelmeRia.Minigame.MiniGame203
{
    using System.Collections.Generic;
    using System.Linq;
    using TelmeRia.Minigame.MiniGamePluginV3;
    using TelmeRia.Shared.Slot.Events;
    using TelmeRia.Slot.SlotCommon.Slot203;
    using global::MinigameEngine.Core.Messaging;
    using global::MinigameEngine.Infrastructure.Messaging;
    using Monosyne.Actions;
    using Monosyne.Actions.Interval;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;
    using ReelsEngine.V2ToV3Migration;
    using Slots.Common.API.Model.Machine;
    using Slots.Common.Machines;
    using Slots.Common.Slot;
    using Slots.Common.Utils;

    public class MiniGame203 : MiniGamePluginWithIdleTimer<MiniGame203BonusLevelResponse, Slot203Config>
    {
        /// <summary>
        /// Number of item_N nodes looked up under line0, and also the index range used for the
        /// selected and not-selected lists.
        /// </summary>
        private const int ItemsCount = 24;
        /// <summary>
        /// Picks allowed per round before icons are revealed and the board is reset.
        /// </summary>
        private const int MaxPicksCount = 3;
        private const int MainRoundIndex = 1;

        private const string PicksLeft = "picksLeft";
        private const string GoblinsIndexes = "goblinsIndexes";
        private const string ResetBonus = "ResetBonus";

        /// <summary>
        /// Item indexes in the order they were picked; RevealItems pairs the i-th returned icon
        /// with the i-th entry here.
        /// </summary>
        private readonly List<int> _selectedItems = new List<int>();
        /// <summary>
        /// Progress ids of goblins already found; finding the same id again is shown as a win
        /// instead of a new goblin.
        /// </summary>
        private readonly List<int> _goblinsIds = new List<int>();
        private readonly List<AbstractNode> _items = new List<AbstractNode>();
        /// <summary>
        /// Prize catalog taken from the response; GetPrize looks up entries here by id.
        /// </summary>
        private readonly List<MiniGame203BonusPrizeMessage> _bonusPrizeMessages = new List<MiniGame203BonusPrizeMessage>();

        public MiniGame203(IGameService gameService, MinigameStartParams startParams, Slots.Common.SlotsGame game)
            : base(startParams.SubGameId, gameService, startParams, ItemsCount, game)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            var line0 = Scene.FindById<AbstractNode>("line0");

            // Fills _items so that index i matches node item_i, which lets OnUserSelection disable
            // every node after the third pick.
            for (var i = 0; i < ItemsCount; i++)
            {
                _items.Add(line0.FindById<AbstractNode>($"item_{i}"));
            }
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, MiniGame203BonusLevelResponse response)
        {
            // Picks already made in the current round; a missing list counts as zero picks, so 3
            // remain.
            var picked = response.GetAdditionalValueList<int>("USER_CHOISE_IN_NEW_LEWEL") ?? new List<int>();

            _goblinsIds.AddRange(response.goblinsIds);
            _bonusPrizeMessages.AddRange(response.bonusPrizeMessages);
            // The engine's own pick count never ends the round, because the three-pick limit is
            // enforced in OnUserSelection instead.
            initMessage.Picks = int.MaxValue;
            initMessage.SetValue(PicksLeft, MaxPicksCount - picked.Count);
            initMessage.SetValue("totalWin", response.amount.ToShortenedString());
            // The jackpot is shown scaled by average bet and line count, e.g. 50 × 2 × 20 = 2000.
            initMessage.SetValue("jackpot", (response.jackpot * response.averageBet * this.InitialLines).ToCommaSeparatedString());
            initMessage.SetValue(GoblinsIndexes, response.goblinsIds);
        }

        protected override INextRoundMessage CreateRestoreMessages(MiniGame203BonusLevelResponse restore)
        {
            var initMessage = new RoundMessage(MessageResult.Start);

            this.InitializeStartMessage(initMessage, restore);

            // Restores the pick order and removes those items from the not-selected pool, so a
            // later reset lists only untouched items.
            var selectedIndexes = restore.GetAdditionalValueList<int>("USER_CHOISE_IN_NEW_LEWEL") ?? new List<int>();
            this._selectedItems.AddRange(selectedIndexes);
            selectedIndexes.ForEach(x => this._notSelectedItems.Remove(x));
            initMessage.SetValue("selectedIndexes", selectedIndexes);

            // Replays the earlier picks on the board after the restored start round is shown.
            var selectMessage = new RoundMessage(MessageResult.SpesialSymbol1);

            selectMessage.SetValue("selectedIndexes", selectedIndexes);
            selectMessage.Picks = int.MaxValue;
            this.RestoreMessages.Add(selectMessage);

            var icons = restore.GetAdditionalValueList<int>("RESTORE_ICONS") ?? new List<int>();

            // Three icons mean the round's picks were all answered but the board was not reset, so
            // the reveals and the reset are replayed.
            if (icons.Count == MaxPicksCount)
            {
                var reveal = icons.Select(x => (long)x).ToList();

                // The start total leaves out these icons' coins so that RevealItems can add them
                // back one by one and end on restore.amount.
                initMessage.SetValue("totalWin", (restore.amount - this.GetWinAmountFromIcons(reveal)).ToShortenedString());

                foreach (var message in this.RevealItems(reveal, restore.amount))
                {
                    this.RestoreMessages.Add(message);
                }

                var resetMessage = new RoundMessage(MessageResult.SpesialSymbol4);
                resetMessage.DynamicActions.Add(ResetBonus, this.GetBonusResetAction());
                this.RestoreMessages.Add(resetMessage);
            }

            return new NextRoundMessage(MainRoundIndex, initMessage) { PlayStartAnimation = false };
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(MiniGame203BonusLevelResponse response, int localSelection)
        {
            // A negative selection is the reset request sent by GetBonusResetAction, not a user
            // pick.
            if (response.userSelection < 0)
            {
                // Read before the messages are built; a closed state turns this reset into the end
                // of the bonus.
                var isClosed = this.BonusGameState == BonusState.Closed;
                var resetMessage = new RoundMessage(MessageResult.SpesialSymbol1)
                    {
                        DynamicActions = { { "ShowJackpotPopup", this.GetJackpotPopupAction(response) } }
                    };

                // Goblins 0 through 6 are cleared on screen only when a jackpot was won and the
                // bonus goes on.
                resetMessage.SetValue("resetGoblinsIds", this.IsJackpotWin(response) && !isClosed ? Enumerable.Range(0, 7) : new List<int>());
                resetMessage.SetValue("selectedIndexes", isClosed ? new List<int>() : Enumerable.Range(0, ItemsCount));
                resetMessage.SetValue("notSelectedIndexes", new List<int>(this._notSelectedItems));
                // response.values gives a prize id for each item index, so every unpicked item
                // shows its prize value, a dim state and its goblin name.
                resetMessage.SetValue("notSelectedValues", this._notSelectedItems.Select(x => this.GetPrizeValue(this.GetPrize(response.values[x]))).ToList());
                resetMessage.SetValue("notSelectedStates", this._notSelectedItems.Select(x => this.GetPrizeState(this.GetPrize(response.values[x]), false)).ToList());
                resetMessage.SetValue("notSelectedGoblinStates", this._notSelectedItems.Select(x => this.GetGoblinState(this.GetPrize(response.values[x]))).ToList());
                resetMessage.SetValue("jackpotAnimState", this.IsJackpotWin(response) ? "win" : "default");
                resetMessage.SetValue(PicksLeft, isClosed ? 0 : MaxPicksCount);
                // An empty selection with index -1 marks this message as not coming from a click.
                resetMessage.SelectionArgs = new SelectionEventArgs(new List<int>(), -1);
                yield return resetMessage;

                // When closed, the last-round marker and finish message follow, and the
                // progressive-completed event is sent once the consumer enumerates past them.
                if (isClosed)
                {
                    yield return new RoundMessage(MessageResult.LastRound);
                    var finish = this.GetFinishMessage(response);
                    yield return new NextRoundMessage(this.MiniGameEngine.LastRoundIndex, finish);

                    this.SendProgressiveCompletedEvent();
                }

                // Because this method is an iterator, this reset of pick state runs only when
                // enumeration continues past the last yield; after it, all 24 items can be picked
                // again.
                this._selectedItems.Clear();
                this._notSelectedItems.Clear();
                this._notSelectedItems.AddRange(Enumerable.Range(0, ItemsCount));

                // A jackpot starts the goblin collection over.
                if (this.IsJackpotWin(response))
                {
                    this._goblinsIds.Clear();
                }
            }
            else
            {
                // _selectedItems already holds this pick, since OnUserSelection adds it before the
                // request, so after the first pick picksLeft is 3 - 1 = 2.
                this._notSelectedItems.Remove(response.userSelection);
                var selectMessage = new RoundMessage(MessageResult.Response);
                selectMessage.SetValue("selectedIndex", response.userSelection);
                selectMessage.SetValue(PicksLeft, MaxPicksCount - this._selectedItems.Count);
                yield return selectMessage;

                // When icons are present, each one is revealed, and then the reset message asks
                // for the next state by sending -1.
                if (response.icons != null)
                {
                    foreach (var message in this.RevealItems(response.icons, response.amount))
                    {
                        yield return message;
                    }

                    var resetMessage = new RoundMessage(MessageResult.SpesialSymbol4);
                    resetMessage.DynamicActions.Add(ResetBonus, this.GetBonusResetAction());

                    yield return resetMessage;
                }
            }
        }

        /// <summary>
        /// Drops clicks after the third pick and clicks on an item already picked; an accepted pick
        /// is recorded before base sends it.
        /// </summary>
        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // NOTE: Another WP contain bug with double clicked items.
            // Server return error: "reelEngineException":"invalid level icon type 0".
            if (this._selectedItems.Count >= MaxPicksCount || this._selectedItems.Contains(e.Index))
            {
                return;
            }

            this._selectedItems.Add(e.Index);

            // The third pick disables touch on every item node.
            if (this._selectedItems.Count == MaxPicksCount)
            {
                this._items.ForEach(x => x.SetIsTouchable(false));
            }

            base.OnUserSelection(sender, e);
        }

        /// <summary>
        /// Adds the goblin count, hidden when none were found, and the total win, and publishes the
        /// win type through the event aggregator.
        /// </summary>
        protected override IRoundMessage GetFinishMessage(MiniGame203BonusLevelResponse response, string formula = null)
        {
            var message = base.GetFinishMessage(response, formula);
            message.SetValue("goblinsCount", response.goblinsIds.Count);
            message.SetValue("goblinsCountState", response.goblinsIds.Count > 0 ? "default" : "hide");
            message.SetValue("TotalWinResult", response.totalWin.ToCommaSeparatedString());
            this.EventAggregator.SendMessage(new SlotEvents.BonusExtraWin(response.winType));

            return message;
        }

        /// <summary>
        /// Sums the coin prizes among the icons, times the total bet; coins 2 and 1 at bet 100 give
        /// 300. An id missing from the catalog throws in GetPrize.
        /// </summary>
        private double GetWinAmountFromIcons(List<long> icons)
        {
            return icons.Select(x => this.GetPrize(x)).Where(y => y.type == BonusPrizeType.CoinsPrize).Sum(z => z.coinsPrize) * this.GetBet();
        }

        /// <summary>
        /// Yields one reveal per icon with a running total that starts at winAmount minus the
        /// icons' coin value and reaches winAmount. For example, with amount 500, icons coin 2,
        /// goblin, coin 1 and bet 100, the total starts at 200 and then shows 400, 400, 500.
        /// </summary>
        private IEnumerable<IMessageCore> RevealItems(List<long> icons, double winAmount)
        {
            var progressWIn = this.GetWinAmountFromIcons(icons);
            var totalWin = winAmount - progressWIn;

            for (var i = 0; i < icons.Count; i++)
            {
                var prize = this.GetPrize(icons[i]);
                var goblinIndex = new List<int>();
                var goblinState = new List<string>();
                var totalState = "default";

                if (prize.type == BonusPrizeType.ProgressPrize)
                {
                    // The first find of a goblin shows it and records its id; a later find of the
                    // same id shows it as a win.
                    goblinIndex.Add(prize.progressId);

                    if (this._goblinsIds.Contains(prize.progressId))
                    {
                        goblinState.Add("win");
                    }
                    else
                    {
                        goblinState.Add("show");
                        this._goblinsIds.Add(prize.progressId);
                    }
                }
                else if (prize.type == BonusPrizeType.CoinsPrize)
                {
                    totalWin += prize.coinsPrize * this.GetBet();
                    totalState = "win";
                }

                // Icon i is placed on the i-th picked item, so _selectedItems must hold at least
                // as many entries as there are icons.
                yield return this.GetPrizeRevealMessage(prize, this._selectedItems[i], goblinIndex, goblinState, totalWin, totalState);
            }
        }

        private RoundMessage GetPrizeRevealMessage(MiniGame203BonusPrizeMessage prize, int itemIndex, List<int> goblinIndex, List<string> goblinState, double totalWin, string totalWinState)
        {
            var revealMessage = new RoundMessage(MessageResult.SpesialSymbol3);

            revealMessage.SetValue("selectedIndex", itemIndex);
            revealMessage.SetValue("selectedValue", this.GetPrizeValue(prize));
            revealMessage.SetValue("selectedState", this.GetPrizeState(prize, true));
            revealMessage.SetValue("goblinIndex", goblinIndex);
            revealMessage.SetValue("goblinState", goblinState);
            revealMessage.SetValue("totalWin", totalWin.ToShortenedString());
            revealMessage.SetValue("totalWinState", totalWinState);
            revealMessage.SetValue("selectedIndexes", Enumerable.Range(0, ItemsCount));

            return revealMessage;
        }

        /// <summary>
        /// Returns an action that raises the jackpot-win event with the user's level and status, or
        /// a zero-length action when there is no jackpot.
        /// </summary>
        private AbstractIntervalAction GetJackpotPopupAction(MiniGame203BonusLevelResponse response)
        {
            if (this.IsJackpotWin(response))
            {
                return new FuncIntervalAction(() => this.EventAggregator.SendMessage(new Slot203Events.JackpotWin(response.userLevel, response.userStatus)));
            }

            return new EmptyIntervalAction(0);
        }

        /// <summary>
        /// The action sends selection -1, whose reply enters the reset branch of
        /// ConvertResponseToMessage.
        /// </summary>
        private AbstractIntervalAction GetBonusResetAction()
        {
            return new FuncIntervalAction(async () => await this.SendSelectionRequestAsync(-1));
        }

        /// <summary>
        /// Any positive jackpot counts as a win.
        /// </summary>
        private bool IsJackpotWin(MiniGame203BonusLevelResponse response)
        {
            return response.jackpot > 0;
        }

        /// <summary>
        /// First throws when the id is not in the catalog from the response.
        /// </summary>
        private MiniGame203BonusPrizeMessage GetPrize(long id)
        {
            return this._bonusPrizeMessages.First(x => x.id == id);
        }

        /// <summary>
        /// Combines win or dim with goblin or coins; for example, an unpicked progress prize gives
        /// dim_goblin.
        /// </summary>
        private string GetPrizeState(MiniGame203BonusPrizeMessage prize, bool isWin)
        {
            var state = isWin ? "win" : "dim";

            return prize.type == BonusPrizeType.ProgressPrize ? state + "_goblin" : state + "_coins";
        }

        private string GetGoblinState(MiniGame203BonusPrizeMessage prize)
        {
            return "goblin" + prize.progressId;
        }

        private string GetPrizeValue(MiniGame203BonusPrizeMessage prize)
        {
            // The coin multiplier times the total bet, in short form.
            return (prize.coinsPrize * this.GetBet()).ToShortenedString(3, 2, "0.#");
        }

        /// <summary>
        /// The total bet is the bet per line times the lines, and it is the scale applied to every
        /// coin prize.
        /// </summary>
        private double GetBet()
        {
            return this.InitialBet * this.InitialLines;
        }
    }
}
