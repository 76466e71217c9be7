/*
 * Runs an eleven-item pick bonus game, turning each server bonus response into round messages that
 * drive the minigame engine's animations. Start hides the top panel and Stop shows it again.
 * Initialisation and restore both set the remaining picks, the multiplier list and the current
 * multiplier index, and both start a repeating idle timer. Each pick stops that timer and removes
 * the chosen index from the shared list of unpicked indexes. It then fills a message with value,
 * win, multiplier and a flight angle, and restarts the timer unless the bonus is on its last
 * level, where finish messages are produced instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Minigame.SelectionManager;
using TelmeRia.Minigame.UI;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.MiniGames.MiniGame124.Messages;
using MinigameEngine;
using MinigameEngine.Core.Layers;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Core.Sound;
using MinigameEngine.Infrastructure.Messaging;
using MinigameEngine.Infrastructure.Sound;
using MinigameEngine.Infrastructure.Sound.Args;
using Monosyne;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.View.Animation.Args;
using Monosyne.Scene.V3.View.ContentSupport;
using Monosyne.Services.ServiceBus.Message;
using Monosyne.View;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Multiplayer.Slot.Game;
using Slots.Common.Slot;
using Slots.Common.TrackerProvider;
using TopPanelEvents = TelmeRia.Slot.Events.TopPanelEvents;

namespace TelmeRia.Minigame.MiniGame124
{
    public class MiniGame124 : MiniGamePluginV3.MiniGamePluginV3
    {
        /// <summary>
        /// Item indexes 0 to 10 seed _notSelectedIndexes and name the scene nodes item_0 through
        /// item_10 that GetAngle looks up.
        /// </summary>
        private const int PicksCount = 11;
        /// <summary>
        /// Period given to GameTimer in Interval mode, so the idle animation message repeats for as
        /// long as the timer runs.
        /// </summary>
        private const int IdleAnimationInterval = 15000;
        /// <summary>
        /// Keys for values stored on round messages through SetValue.
        /// </summary>
        private const string CurrentMultiplierIndex = "currentMultiplierIndex";
        private const string CurrentMultiplier = "currentMultiplier";
        private const string NextMultiplierIndex = "nextMultiplierIndex";
        private const string ActivatedMultipliers = "activatedMultipliers";
        private const string LevelAmountWithMultiplier = "levelAmountWithMultiplier";
        private const string FlyPlaceholder = "fly_placeholder";
        private const string Angle = "angle";
        private const string NegativeAngle = "negativeAngle";
        private const string DimCoins = "dim_coins";
        private const string DimCollect = "dim_collect";
        private const string Multipliers = "multipliers";

        /// <summary>
        /// Replaced by every InitIdleSound call, stopped on each pick and on Dispose.
        /// </summary>
        private GameTimer _idleTimer;
        /// <summary>
        /// Indexes still unpicked: each message's Picks is its count, and GetFinishMessages reveals
        /// items in this order.
        /// </summary>
        private List<int> _notSelectedIndexes;

        public MiniGame124(IGameService gameService, MinigameStartParams startParams, SlotsGame game)
            : base(124, gameService, startParams, game)
        {
        }

        public override void Start()
        {
            base.Start();

            EventAggregator.SendMessageAsync(new TopPanelEvents.TopPanelVisible(false));
        }

        public override void Stop()
        {
            base.Stop();

            EventAggregator.SendMessageAsync(new TopPanelEvents.TopPanelVisible());
        }

        public override void Dispose()
        {
            // Null-conditional because the timer exists only once AddInitRoundData has run.
            _idleTimer?.Stop();
            base.Dispose();
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);
            _notSelectedIndexes = Enumerable.Range(0, PicksCount).ToList();
            AddInitRoundData(initMessage, bonusMessage, PicksCount, 0);
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            var restoreMessage = new RoundMessage(MessageResult.MachinePay)
            {
                Result = ExtraMessageResult.DistributedCollect
            };
            // Server lists of already chosen item indexes and their icons, used to rebuild a game
            // in progress.
            var selectedIndexes = bonusMessage.GetAdditionalValueList<int>("USER_CHOISE_IN_NEW_LEWEL");
            var restoreIndexes = bonusMessage.GetAdditionalValueList<int>("RESTORE_ICONS");
            // Chosen indexes are removed, so with picks {2, 5} nine indexes remain and Picks
            // becomes 9.
            _notSelectedIndexes = Enumerable.Range(0, PicksCount).Except(selectedIndexes).ToList();
            for (int i = 0; i < restoreIndexes.Count; i++)
            {
                // The sign of a restored icon is dropped and only its magnitude is shown.
                restoreIndexes[i] = Math.Abs(restoreIndexes[i]);
            }

            restoreMessage.AllValues = restoreIndexes.Cast<object>();
            // Each earlier pick used one multiplier slot, so two picks mark slots 0 and 1 active
            // and make 2 the current index.
            restoreMessage.SetValue(ActivatedMultipliers, Enumerable.Range(0, selectedIndexes.Count));
            restoreMessage.SetValue(CurrentMultiplierIndex, selectedIndexes.Count);
            restoreMessage.TotalWin = bonusMessage.bonusWinSum;
            restoreMessage.SelectionArgs = new SelectionEventArgs(selectedIndexes);
            restoreMessage.Picks = _notSelectedIndexes.Count;
            RestoreMessages.Add(restoreMessage);

            var lastMessage = new RoundMessage(MessageResult.MachinePay)
            {
                Result = ExtraMessageResult.DistributedFinish
            };
            // The follow-up message carries the remaining picks and multiplier data, and builds a
            // fresh idle timer.
            AddInitRoundData(lastMessage, bonusMessage, _notSelectedIndexes.Count, selectedIndexes.Count);
            return new NextRoundMessage(0, lastMessage);
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response,
            int localSelection)
        {
            // No idle animation while a pick is being turned into messages.
            _idleTimer.Stop();
            _notSelectedIndexes.Remove(localSelection);
            var message = new RoundMessage(MessageResult.MachinePay);
            var pick = (long)response.levelAmount;
            // The sign picks the result and the magnitude is shown: -50 gives SelectedValue 50
            // with Loss, and with multiplayer 3 the multiplied amount is 150.
            var value = Math.Abs(pick);
            message.SelectedValue = value;
            message.Result = GetMessageResult(pick);
            message.SetValue(LevelAmountWithMultiplier, value * response.multiplayer);
            message.SelectionArgs = GetSelectionArgs(response.userSelection);
            message.TotalWin = (long)response.amount;
            // userChoices already holds this pick, so the third pick gives slot 2 and next slot 3.
            var currentMultiplierIndex = response.userChoices.Count - 1;
            message.SetValue(CurrentMultiplierIndex, currentMultiplierIndex);
            message.SetValue(NextMultiplierIndex, currentMultiplierIndex + 1);
            var angle = GetAngle(localSelection, currentMultiplierIndex);
            message.SetValue(Angle, angle);
            // Both the angle and its negation are stored.
            message.SetValue(NegativeAngle, -angle);
            message.SetValue(CurrentMultiplier, response.multiplayer);
            message.Picks = _notSelectedIndexes.Count;
            // On the last level the finish messages are returned and the idle timer is not
            // restarted.
            if (BonusGameState == BonusState.LastLevel)
            {
                return GetFinishMessages(response, message);
            }

            _idleTimer.Start();
            return new IMessageCore[] {message};
        }

        private void AddInitRoundData(IRoundMessage message, BonusLevelResponse bonusMessage, int picks,
            int currentMultiplierIndex)
        {
            message.Picks = picks;
            message.TotalWin = bonusMessage.bonusWinSum;
            message.SetValue(Multipliers, bonusMessage.values);
            message.SetValue(CurrentMultiplierIndex, currentMultiplierIndex);
            InitIdleSound();
        }

        private void InitIdleSound()
        {
            _idleTimer = new GameTimer(IdleAnimationInterval, Scene.Game.FramePulse, GameTimer.TimerMode.Interval);
            _idleTimer.Elapsed += RunIdleSound;
            _idleTimer.Start();
        }

        private void RunIdleSound()
        {
            var message = new RoundMessage(MessageResult.MachinePay)
            {
                Result = MessageResult.IdleAnimation
            };
            MiniGameEngine.ProceedMessage(message, false);
        }

        private MessageResult GetMessageResult(long pick)
        {
            // Zero counts as a pay, not a loss.
            if (pick < 0)
            {
                return MessageResult.Loss;
            }

            return MessageResult.Pay;
        }

        private double GetAngle(int localSelection, int currentMultiplierIndex)
        {
            // Both lookups go through the fly_placeholder container inside the picked item and
            // inside the current multiplier node.
            var collectPlaceholder =
                Scene.FindById<ControlNode>(string.Format("item_{0}", localSelection))
                    .FindById<ContainerNode>(FlyPlaceholder);
            var multiPlaceholder =
                Scene.FindById<ControlNode>(string.Format("multiplier_{0}", currentMultiplierIndex))
                    .FindById<ContainerNode>(FlyPlaceholder);
            var collectPosition = collectPlaceholder.TransformModel.WorldTransform.Position;
            var multiPosition = multiPlaceholder.TransformModel.WorldTransform.Position;
            // The X difference is the first Atan2 argument and collect Y minus multiplier Y the
            // second, so the result is 0 when the multiplier lies straight along Y at a smaller Y.
            // With both differences 10, the result is 45 degrees after the radians-to-degrees
            // factor.
            return Math.Atan2(multiPosition.X - collectPosition.X, collectPosition.Y - multiPosition.Y) *
                   (180 / Math.PI);
        }

        private IEnumerable<IMessageCore> GetFinishMessages(BonusLevelResponse response, RoundMessage message)
        {
            var restoreIndexes = new List<int>();
            var states = new List<string>();
            // The remaining unpicked items are revealed at the end. A negative icon is dimmed as
            // collect and a non-negative one is dimmed as coins. AllValues and States stay in the
            // same order as _notSelectedIndexes.
            foreach (var index in _notSelectedIndexes)
            {
                // The icon array is indexed by item index; a negative icon is dimmed as collect.
                var icon = (int) response.icons[index];
                restoreIndexes.Add(Math.Abs(icon));
                states.Add(icon < 0 ? DimCollect : DimCoins);
            }

            message.AllValues = restoreIndexes.Cast<object>();
            message.States = states;

            // Every pick made so far marks its multiplier slot active.
            message.SetValue(ActivatedMultipliers, Enumerable.Range(0, response.userChoices.Count));
            yield return message;

            // After the reveal message, an empty DistributedFinish message comes before the final
            // round.
            yield return new RoundMessage(MessageResult.MachinePay)
            {
                Result = ExtraMessageResult.DistributedFinish
            };

            var lastMessage = GetFinishMessage(response, GetFormula(response));
            // The final message is tied to the engine's last round index and built from the
            // formula text.
            yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, lastMessage);
            // As an iterator method, this call runs only when the caller asks for an element past
            // the third yield.
            SendProgressiveCompletedEvent();
        }

        private string GetFormula(BonusLevelResponse response)
        {
            // Joins amount, totalbet and totalWin as "amount X totalbet = totalWin", each
            // formatted by ToCommaSeparatedString.
            return
                $"{response.amount.ToCommaSeparatedString()} X {response.totalbet.ToCommaSeparatedString()} = {response.totalWin.ToCommaSeparatedString()}";
        }
    }
}
