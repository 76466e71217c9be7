/*
 * Runs a pick bonus from server responses. Lives are bonusMaxLevel minus bonusLevel, and the
 * multiplier and prize catalog come from the same response. Either InitializeStartMessage or
 * CreateRestoreMessages must run first, because GetPrize reads the catalog they store. Each
 * ConvertResponseToMessage turns one pick into an update message with particle hints, counters and
 * the picked prize's state and value. It records the pick in _selectedItems and removes it from
 * _notSelectedItems. Once the bonus state is End, it runs the end callback, reveals any unpicked
 * items, and then yields the finish popup message.
 */
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using TelmeRia.Minigame.MiniGame153;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Minigame.MiniGame196.StateProovider;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Slot.SlotCommon.Slot196;

namespace TelmeRia.Minigame.MiniGame196
{
    public class MiniGameBonus : MiniGameBase<MiniGame196BonusLevelResponse>
    {
        private readonly Action _bonusEndAction;
        private readonly int _itemsCount;
        /// <summary>
        /// This list comes from the caller and is changed in place: each pick or restored choice is
        /// removed, so the caller's list shrinks too. The indexes left in it are revealed at the
        /// end.
        /// </summary>
        private readonly List<int> _notSelectedItems;
        private readonly int _startRoundIndex;
        private readonly int _finalPopupIndex;
        /// <summary>
        /// Remaining picks, always recomputed from the response rather than decremented here. For
        /// example, bonusMaxLevel 10 and bonusLevel 7 give 3.
        /// </summary>
        private int _lives;
        private int _multiplier;
        /// <summary>
        /// Only Coins prizes add to this. InitializeStartMessage does not reset it, so the total
        /// rebuilt during a restore survives the start message that follows.
        /// </summary>
        private double _totalWin;
        public override bool IsIdleAnimationSupported => true;
        private readonly IPrizeStateProvider<IBonusPrizeMessage> _prizeStateProvider = new PrizeStateProvider();
        private readonly List<int> _selectedItems = new List<int>();

        /// <summary>
        /// Null until InitializeStartMessage or CreateRestoreMessages assigns it.
        /// </summary>
        private IList<MiniGame196BonusPrizeMessage> _bonusPrizeMessages;

        public MiniGameBonus(double bet, Slot196Config config, IMiniGame miniGameEngine, List<IMessageCore> restoreMessages, MinigameResourceManager resourceManager, Func<BonusState> bonusGameStateFunc, Func<int, SelectionEventArgs> getSelectionArgsFunc, Action<object, SelectionEventArgs> onUserSelectionFunc, Action bonusEndAction, int itemsCount, List<int> notSelectedItems, int startRoundIndex, int finalPopupIndex) : base(bet, config, miniGameEngine, restoreMessages, resourceManager, bonusGameStateFunc, getSelectionArgsFunc, onUserSelectionFunc)
        {
            _bonusEndAction = bonusEndAction;
            _itemsCount = itemsCount;
            _notSelectedItems = notSelectedItems;
            _startRoundIndex = startRoundIndex;
            _finalPopupIndex = finalPopupIndex;
        }

        public override void InitializeStartMessage(IRoundMessage initMessage, MiniGame196BonusLevelResponse response)
        {
            _lives = response.bonusMaxLevel - (int)response.bonusLevel;
            _multiplier = response.multiplayer;
            _bonusPrizeMessages = response.bonusPrizeMessages;
            initMessage.Picks = _itemsCount;
            initMessage.SetValue("picksLeft", _lives);
            initMessage.SetValue("totalWin", _totalWin.ToShortenedString());
            initMessage.SetValue("multiplier", _multiplier);
        }

        public override INextRoundMessage CreateRestoreMessages(MiniGame196BonusLevelResponse restore)
        {
            var restoreMessage = new RoundMessage(MessageResult.End);

            _lives = restore.bonusMaxLevel - (int)restore.bonusLevel;
            _multiplier = restore.multiplayer;
            _bonusPrizeMessages = restore.bonusPrizeMessages;
            // The choices are item indexes picked before the restore. RESTORE_ICONS holds the
            // prize ids of those picks, so the total win is rebuilt by summing their Coins values.
            List<int> choices = restore.GetAdditionalValueList<int>("USER_CHOISE_IN_NEW_LEWEL");
            List<MiniGame196BonusPrizeMessage> restoreIcons = restore.GetAdditionalValueList<int>("RESTORE_ICONS").Select(x => GetPrize(x)).ToList();
            _totalWin = restoreIcons.Where(x => _prizeStateProvider.GetType(x) == BonusPrizeType.Coins).Sum(x => _prizeStateProvider.GetValue(x));

            _selectedItems.AddRange(choices);

            // List.Remove drops only the first matching entry and ignores indexes that are not
            // present.
            choices.ForEach(x => _notSelectedItems.Remove(x));

            restoreMessage.SetValue("picksLeft", _lives);
            restoreMessage.SetValue("totalWin", _totalWin.ToShortenedString());
            restoreMessage.SetValue("multiplier", _multiplier);
            restoreMessage.SetValue("selectedIndexes", choices);
            // These Select calls are not materialised, so they are evaluated only when the message
            // values are read.
            restoreMessage.SetValue("selectedStates", restoreIcons.Select(x => _prizeStateProvider.GetState(x)));
            restoreMessage.SetValue("selectedValues", restoreIcons.Select(x => _prizeStateProvider.GetString(x)));

            // The End message goes into RestoreMessages. A fresh Start message is then returned to
            // open the round at _startRoundIndex; it recomputes the same lives and multiplier from
            // the restore response.
            restoreMessage.SelectionArgs = new SelectionEventArgs(choices);
            RestoreMessages.Add(restoreMessage);

            var initMessage = new RoundMessage(MessageResult.Start);
            InitializeStartMessage(initMessage, restore);
            return new NextRoundMessage(_startRoundIndex, initMessage);
        }

        public override IEnumerable<IMessageCore> ConvertResponseToMessage(MiniGame196BonusLevelResponse response, int localSelection)
        {
            var roundMessage = new RoundMessage(MessageResult.Update);
            // Only the first value is used as the prize id; First throws if values is empty.
            int id = response.values.First();
            MiniGame196BonusPrizeMessage prize = GetPrize(id);
            _lives = response.bonusMaxLevel - (int)response.bonusLevel;
            _multiplier = response.multiplayer;

            // Prize types other than these three get no particle keys.
            switch (_prizeStateProvider.GetType(prize))
            {
                case BonusPrizeType.Coins:
                    roundMessage.SetValue("particle_name", "part_coins");
                    roundMessage.SetValue("particle_target", "total_win");
                    // Multiplier prizes leave _totalWin alone; the multiplier shown always comes
                    // from response.multiplayer.
                    _totalWin += _prizeStateProvider.GetValue(prize);
                    break;
                case BonusPrizeType.Picks:
                    roundMessage.SetValue("particle_name", "part_picks");
                    roundMessage.SetValue("particle_target", "picks_left");
                    break;
                case BonusPrizeType.Multiplayer:
                    roundMessage.SetValue("particle_name", "part_multiplier");
                    roundMessage.SetValue("particle_target", "multiplier");
                    break;
            }

            _selectedItems.Add(response.userSelection);
            _notSelectedItems.Remove(response.userSelection);
            // The pick's picksNumber is subtracted from the lives already reported after the pick.
            // For example, 5 lives and a prize of 2 picks give 3.
            roundMessage.SetValue("picksLeftBeforePick", _lives - prize.picksNumber);
            roundMessage.SetValue("picksLeft", _lives);
            roundMessage.SetValue("totalWin", _totalWin.ToShortenedString());
            roundMessage.SetValue("multiplier", _multiplier);
            roundMessage.SetValue("selectedIndex", response.userSelection);
            roundMessage.SetValue("selectedState", _prizeStateProvider.GetState(prize));
            roundMessage.SetValue("selectedValue", _prizeStateProvider.GetString(prize));
            roundMessage.SetValue("DefaultPosition", new Monosyne.Vector2D(-2000, -2000));


            // This is an iterator, so nothing below runs until the caller asks for the next item.
            // On the last pick the sequence is the update, an optional reveal, then the finish
            // round.
            yield return roundMessage;

            // The state is read only after the update message has been consumed.
            if (BonusGameState == BonusState.End)
            {
                // The end callback runs before the reveal and finish messages are built.
                _bonusEndAction();
                if (_notSelectedItems.Count > 0)
                    yield return GetFinalMessage(response);
                var finishMessage = GetFinishMessage(response);

                yield return new NextRoundMessage(_finalPopupIndex, finishMessage);
            }
        }

        private IMessageCore GetFinalMessage(MiniGame196BonusLevelResponse response)
        {
            IRoundMessage roundMessage = new RoundMessage(MessageResult.RestoreFinish);
            // Each unpicked index is mapped to its icon id in response.icons and then to its prize
            // message, so every remaining index must be valid in icons.
            List<MiniGame196BonusPrizeMessage> notSelectedIcons = _notSelectedItems.Select(x => (int)response.icons[x]).ToList().Select(x => GetPrize(x)).ToList();
            List<string> notSelectedStates = notSelectedIcons.Select(x => _prizeStateProvider.GetState(x)).ToList();
            List<string> notSelectedValues = notSelectedIcons.Select(x => _prizeStateProvider.GetString(x)).ToList();
            // This passes the live _notSelectedItems list rather than a copy.
            roundMessage.SetValue("notSelectedIndexes", _notSelectedItems);
            roundMessage.SetValue("notSelectedStates", notSelectedStates);
            roundMessage.SetValue("notSelectedValues", notSelectedValues);

            return roundMessage;
        }

        public override IRoundMessage GetFinishMessage(MiniGame196BonusLevelResponse response, string formula = null)
        {
            var roundMessage = base.GetFinishMessage(response, formula);
            // The formula argument reaches only the base call. FinishFormula is always recomputed
            // from totalWin, totalbet and multiplayer.
            formula = BonusHelper.GetFinishFormula(response.totalWin, response.totalbet, response.multiplayer);
            roundMessage.SetValue("FinishFormula", formula);
            return roundMessage;
        }

        private MiniGame196BonusPrizeMessage GetPrize(int id)
        {
            // Throws if no prize message has this id.
            return _bonusPrizeMessages.First(x => x.id == id);
        }
    }
}
