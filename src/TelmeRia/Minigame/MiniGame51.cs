/*
 * Runs a nine-pick collect game over four item kinds, counting how often each kind is picked. The
 * start step records which kinds grant free spins, from positive additional icons, and the restore
 * path replays earlier choices through the same counting. When the bonus ends, a kind in that set
 * with three picks sets FreeSpinsCount from the response amount. The game then ends on the next
 * round-ready event instead of showing the round-1 finish message.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Minigame.MiniGamePluginV3;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Enums;
using MinigameEngine.Infrastructure.Messaging;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using Slots.Common;

namespace TelmeRia.Minigame
{
    public class MiniGame51 : MiniGamePluginV3.MiniGamePluginV3
    {
        /// <summary>
        /// Pick count per item kind, indexed like _templates.
        /// </summary>
        private readonly List<int> _winCombination;
        private readonly List<string> _templates;
        /// <summary>
        /// Kind indices whose additional icon is positive; sent to the client as "PigIndex".
        /// </summary>
        private readonly List<int> _freespeens;

        public MiniGame51(IGameService gameService, MinigameStartParams startParams, SlotsGame game) : base(51, gameService, startParams, game)
        {
            _freespeens = new List<int>();
            _winCombination = new List<int>();
            _templates = new List<string> {
                "dollar_{0}",
                "gold_{0}",
                "ring_{0}",
                "diam_{0}"
            };
        }
        
        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);
            var values = bonusMessage.values.Cast<object>();
            var icons = bonusMessage.additionalIcons.ToList();

            // One counter slot per additional icon, so item indices from later responses must fall
            // within this count.
            for (byte i = 0; i < icons.Count; i++)
            {
                if (icons[i] > 0)
                {
                    _freespeens.Add(i);
                }

                _winCombination.Add(0);
            }

            initMessage.Picks = 9;
            initMessage.AllValues = values;
            initMessage.SetValue("PigIndex", _freespeens);
            initMessage.SetValue("StartAnimation", BonusGameState == BonusState.Game ? "game" : "init");
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // Automatic selections send no server request; they only send a WildAbilitySelection
            // message.
            if (e.SendType == SendType.Auto)
            {
                MiniGameEngine.ProceedMessage(new RoundMessage(MessageResult.TransactionStarted) { Result = MessageResult.WildAbilitySelection}, false);
            }
            else
            {
                base.OnUserSelection(sender, e);
            }
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            var message = new RoundMessage(MessageResult.TransactionStarted);
            InitializeStartMessage(message, bonusMessage);

            // Replays every earlier choice with its item kind from the matching icon, rebuilding
            // the pick counters.
            for (int i = 0; i < bonusMessage.userChoices.Count; i++)
            {
                var selection = bonusMessage.userChoices[i];
                RestoreMessages.Add(GetRoundMessage(selection, (int)bonusMessage.icons[i]));
            }

            // With no choices to replay, a single highlight message is queued instead.
            if(!RestoreMessages.Any())
            {
                RestoreMessages.Add(new RoundMessage(MessageResult.TransactionStarted) {Result = MessageResult.HighLightAnimation});
            }

            return new NextRoundMessage(0, message);
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            // The response's levelAmount is the item kind picked this time.
            yield return GetRoundMessage(response.userSelection, (int) response.levelAmount);

            if (BonusGameState == BonusState.End)
            {
                StopMessagesQueue(true);
                ClearMessagesQuery();
                yield return GetLastRoundMessage(response.icons);

                // Free spins apply only when a free-spin kind reached exactly three picks; the
                // first match sets the count.
                foreach (var selectionIndex in _freespeens)
                {
                    if (_winCombination[selectionIndex] == 3)
                    {
                        FreeSpinsCount = (int) response.amount;
                        break;
                    }
                }

                // Without free spins, the game ends on the round-1 finish message; with them,
                // OnRoundReady ends it.
                if (FreeSpinsCount == 0)
                {
                    yield return new NextRoundMessage(1, GetFinishMessage(response, null));
                }
            }
        }

        protected override void OnRoundReady(object sender, RoundReadyEventArgs e)
        {
            base.OnRoundReady(sender, e);

            if (FreeSpinsCount > 0)
            {
                OnMiniGameEnded(this, new GameMessage());
            }
        }

        private IRoundMessage GetRoundMessage(int selectionIndex, int index)
        {
            var message = new RoundMessage(MessageResult.TransactionStarted)
            {
                SelectionArgs = GetSelectionArgs(selectionIndex)
            };

            SetWinItem(message, index);
            return message;
        }

        private void SetWinItem(IRoundMessage message, int index)
        {
            // Increments before formatting, so the first pick of kind 1 gives ItemId "1_1" and
            // particle "gold_1", and the second "1_2" and "gold_2".
            _winCombination[index]++;
            var template = _templates[index];
            message.SetValue("ItemIndex", index);
            message.SetValue("ItemId", $"{index}_{_winCombination[index]}");
            message.SetValue("ParticlePosition", string.Format(template, _winCombination[index]));
        }

        /// <summary>
        /// Sends the final icon values for the reveal as a FinishRound message.
        /// </summary>
        private IMessageCore GetLastRoundMessage(IEnumerable<long> values)
        {
            return new RoundMessage(MessageResult.TransactionStarted) { Result = MessageResult.FinishRound, AllValues = values.Cast<object>()};
        }
    }
}
