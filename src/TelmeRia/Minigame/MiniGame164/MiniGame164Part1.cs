/*
 * Runs a pick game over 14 domino picks, turning the server's bonus responses into round messages
 * for the minigame engine. The start message carries each level's icon split into two digits and
 * the prizes scaled by the average bet, and it caches the raw prizes for the final win. Each pick
 * yields a selection message with rotation actions taken from a per-path angle table. On
 * completion it also reveals the unpicked items and sends the final win. A repeating timer,
 * created once round 1 is ready, plays idle animations on unpicked items; it stops on each pick
 * and restarts after a pick that does not finish the game.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Components;
using Monosyne.Ext.Utils;
using Monosyne.Scene.V3;
using MinigameEngine.Core;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using TelmeRia.Slot.Events.TopPanelEvents;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using Slots.Common.Utils;
using Slots.Common.Utils.AnimatePropertyActions;

namespace TelmeRia.Minigame.MiniGame164
{
    public class MiniGame164Part1 : MiniGamePluginV3.MiniGamePluginV3
    {
        private const int FlyingDuration = 500;
        private const int IdleAnimationInterval = 2000;
        private const int PicksCount = 14;
        private const int MaxIdleIterations = 3;
        
        private AbstractNode _flyingObject;
        private AbstractNode _boomObject;
        private GameTimer _idleTimer;
        private int _idleStepsCounter;
        /// <summary>
        /// Starts at 0, so the first timer tick already reaches the threshold and plays an idle
        /// animation.
        /// </summary>
        private int _idleAnimationInterval;

        private readonly List<long> _prizes = new List<long>();
        /// <summary>
        /// Indexes still open for picking; idle animations choose only from these, and picks remove
        /// them.
        /// </summary>
        private readonly List<int> _notSelectedIndexes = Enumerable.Range(0, PicksCount).ToList();
        /// <summary>
        /// The outer index is the winning path (winningSet) and the inner index is the step on that
        /// path, giving the rotation angle for the flying and boom nodes.
        /// </summary>
        private readonly List<List<int>> _dominoAnglePatterns = new List<List<int>> {
            new List<int> { -90, -90, 0 }, new List<int> { 0, 0, 0 }, new List<int> { 90, 0, 0 }
        };
        
        public MiniGame164Part1(IGameService gameService, MinigameStartParams startParams, SlotsGame game, int subGameId = 164) : 
            base(subGameId, gameService, startParams, game)
        {
        }

        public override void Start()
        {
            base.Start();
            EventAggregator.SendMessageAsync(new TopPanelVisible(false));
        }

        public override void Stop()
        {
            base.Stop();
            _idleTimer?.Stop();
            EventAggregator.SendMessageAsync(new TopPanelVisible(true));
        }

        protected override void OnRoundReady(object sender, RoundReadyEventArgs e)
        {
            base.OnRoundReady(sender, e);

            // The nodes are looked up only once, on the first round-1 ready event, so later rounds
            // reuse the same nodes.
            if (_flyingObject == null && e.RoundIndex == 1)
            {
                _flyingObject = MiniGameEngine.CurrentRound.Scene.FindById<AbstractNode>("domino_on_table_anim_container");
                _boomObject = MiniGameEngine.CurrentRound.Scene.FindById<AbstractNode>("boom_effect_anim");

                if (_idleTimer == null)
                {
                    InitIdleAnimationTimer();
                }
            }
        }

        private void InitIdleAnimationTimer()
        {
            var game = MiniGameEngine.CurrentRound.Scene;
            // Interval mode driven by the game's frame pulse, so the handler fires every 2000 ms
            // until it is stopped.
            _idleTimer = new GameTimer(IdleAnimationInterval, game.Game.FramePulse, GameTimer.TimerMode.Interval);
            _idleTimer.Elapsed += RunIdleAnimation;
            _idleTimer.Start();
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);
            initMessage.Picks = PicksCount;

            var uselessIcons = new System.Collections.Generic.List<string>();
            var rubbishIcons = new System.Collections.Generic.List<string>();
            for (var i = 0; i < bonusMessage.savedDataByLevels.Count; i++)
            {
                // Each level's first saved value is a two-digit icon code; for example 42 gives
                // "2" in AllValues and "4" in OtherValues.
                var icon = System.Convert.ToInt32(bonusMessage.savedDataByLevels[i].First());
                uselessIcons.Add((icon % 10).ToString());
                rubbishIcons.Add((icon / 10).ToString());
            }

            initMessage.AllValues = uselessIcons;
            initMessage.OtherValues = rubbishIcons;

            var prizesList = new System.Collections.Generic.List<string>();
            for (var i = 0; i < bonusMessage.values.Count; i++)
            {
                // Multiplies before storing, so _prizes holds the win in currency; FinalMessage
                // later reads it by path index.
                var prize = (long)bonusMessage.averageBet * bonusMessage.values[i];
                _prizes.Add(prize);
                prizesList.Add(prize.ToShortenedString(4, 1, "#.#"));
            }

            initMessage.SetValue("Prizes", prizesList);
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            base.OnUserSelection(sender, e);
            // Stops idle animations while a pick is being resolved; ResetIdleCounter restarts them
            // if the game continues.
            _idleTimer.Stop();
        }

        private void RunIdleAnimation()
        {
            _idleStepsCounter++;
            // Counts 2000 ms ticks, so with a threshold of 1 to 3 ticks an idle animation plays
            // every 2 to 6 seconds.
            if (_idleStepsCounter >= _idleAnimationInterval)
            {
                ProcessIdleAnimation();
                _idleAnimationInterval = GetNextIdleAnimationStep();
                _idleStepsCounter = 0;
            }
        }

        private void ResetIdleCounter()
        {
            _idleStepsCounter = 0;
            _idleTimer.Start();
        }

        private void ProcessIdleAnimation()
        {
            var message = new RoundMessage(MessageResult.IdleAnimation);
            message.SetValue("idleId", GetIdleAnimationItemId());
            MiniGameEngine.ProceedMessage(message, false);
        }

        private int GetIdleAnimationItemId()
        {
            return _notSelectedIndexes[RandomUtils.Next(_notSelectedIndexes.Count)];
        }

        private int GetNextIdleAnimationStep()
        {
            // Adds one so that the next threshold is never zero.
            return RandomUtils.Next(MaxIdleIterations) + 1;
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            _idleTimer?.Stop();

            var initMessage = new RoundMessage(MessageResult.RestoreInitMessage);
            InitializeStartMessage(initMessage, bonusMessage);

            // Each entry is one path's saved list; its element 0 is the icon code and the later
            // elements are the picks made on that path.
            var values = bonusMessage.GetAdditionalValueList<object>("STATE_ITEMS");
            int valueIndex = 0;
            var result = new System.Collections.Generic.List<int>();
            // Picked item indexes are collected in ascending order, and the saved pick values are
            // later matched to them in that same order.
            for (var i = 0; i < bonusMessage.userChoices.Count; i++)
            {
                if (bonusMessage.userChoices[i] <= 0)
                {
                    continue;
                }

                _notSelectedIndexes.Remove(i);
                result.Add(i);
            }

            for (var i = 0; i < values.Count; i++)
            {
                var messages = ((System.Collections.IEnumerable)values[i]).Cast<int>().ToList();

                // Starts at 1 to skip the icon code; each later value uses up the next picked
                // item, so the total count of these values must not exceed the number of picked
                // items.
                for (var j = 1; j < messages.Count; j++)
                {
                    var userSelectMessage = new RoundMessage(MessageResult.ProtoUserSelection);
                    userSelectMessage.SelectionArgs = GetSelectionArgs(result[valueIndex]);
                    userSelectMessage.SelectedValue = result[valueIndex];
                    userSelectMessage.SetValue("Top", (messages[j] % 10).ToString());
                    userSelectMessage.SetValue("Bottom", (messages[j] / 10).ToString());
                    userSelectMessage.SetValue("ItemIndex", $"{i}_{j}");
                    userSelectMessage.SetValue("ItemId", result[valueIndex]);
                    valueIndex++;
                    RestoreMessages.Add(userSelectMessage);
                }
            }

            // Restored play resumes in round 1 with the rebuilt start message; the pick messages
            // wait in RestoreMessages.
            return new NextRoundMessage(1, initMessage);
        }

        /// <summary>
        /// An iterator, so none of the body runs, not even the removal below, until the caller
        /// enumerates it; BonusGameState is read only after the first message has been consumed.
        /// </summary>
        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response,
            int localSelection)
        {
            _notSelectedIndexes.Remove(localSelection);

            var partId = response.winningSet;
            // Element 0 of the path's saved list is the icon, so the rest counts the picks made so
            // far on that path, including this one.
            var totalSelections = response.savedDataByLevels[partId].Count - 1;

            {
                var proto = new RoundMessage(MessageResult.ProtoUserSelection);
                proto.SelectionArgs = GetSelectionArgs(localSelection);
                
                proto.SetValue("Top", (response.userSelection % 10).ToString());
                proto.SetValue("Bottom", (response.userSelection / 10).ToString());
                proto.SetValue("ItemIndex", $"{partId}_{totalSelections}");
                // Uses step totalSelections - 1; for example path 2 with its first pick reads
                // _dominoAnglePatterns[2][0] = 90, and a fourth pick on one path would run past
                // the three-angle lists.
                proto.DynamicActions.Add("FlyingAction", GetFlyingAction(partId, totalSelections - 1));
                proto.DynamicActions.Add("RotateBoomObjectAction", GetBoomRotateActionAction(partId, totalSelections - 1));
                proto.SetValue("ItemId", localSelection);
                yield return proto;
            }

            if (BonusGameState == BonusState.Completed)
            {
                var indexes = new List<int>();

                    // Collects the never-picked indexes in ascending order; additionalIcons are
                    // assigned to them in that order, so there must be no more icons than unpicked
                    // items.
                    for (var i = 0; i < PicksCount; i++)
                    {
                        if (response.userChoices[i] == 0)
                        {
                            indexes.Add(i);
                        }
                    }

                    for (var i = 0; i < response.additionalIcons.Count; i++)
                    {
                        var message = new RoundMessage(MessageResult.ProtoUserSelectionRevert);
                        message.SetValue("Top", (response.additionalIcons[i] % 10).ToString());
                        message.SetValue("Bottom", (response.additionalIcons[i] / 10).ToString());
                        message.SetValue("ItemId", indexes[i]);
                        yield return message;
                    }
                    var idleCompleteMessage = new RoundMessage(MessageResult.IdleComplete);
                    idleCompleteMessage.SetValue("ItemId", partId);
                    yield return idleCompleteMessage;

                    var finalMessage = new RoundMessage(MessageResult.FinalMessage);
                    finalMessage.SetValue("TotalWinResult", _prizes[partId]);
                    // Sent to the last round, carrying the prize cached for the winning path.
                    yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, finalMessage);
            }
            else
            {
                // The game goes on, so idle animations restart after the timer was stopped in
                // OnUserSelection.
                ResetIdleCounter();
            }
        }

        private AbstractAction GetFlyingAction(int pathId, int itenId)
        {
            // The flying node turns for 500 ms, while the boom node below turns to the same angle
            // for 100 ms.
            return new RotateAction(_flyingObject, FlyingDuration, 0, _dominoAnglePatterns[pathId][itenId]);
        }

        private AbstractAction GetBoomRotateActionAction(int pathId, int itemId)
        {
            return new RotateAction(_boomObject, 100, 0, _dominoAnglePatterns[pathId][itemId]);
        }

        public override void Dispose()
        {
            if (_idleTimer != null)
            {
                _idleTimer.Stop();
                // Unsubscribes so that the timer no longer holds this plugin through its handler.
                _idleTimer.Elapsed -= RunIdleAnimation;
            }

            base.Dispose();
        }
    }
}
