/*
 * Runs an eight-item pick game. While it runs, the top panel is hidden, and each server response
 * becomes round messages that reveal the pick and drive bat flights; earlier picks are restored on
 * re-entry. When round 1 is ready, it builds the flight component and captures the fly destination
 * and each item's bat_holder world position. The bat actions index into those positions. A
 * repeating timer counts ticks, and after a random 1 to 3 of them a random unpicked item plays an
 * idle animation. _notSelectedIndexes is shared by the idle choice, restore and the final reveal,
 * and it shrinks as picks are made.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Shared;
using TelmeRia.Slot.Events.TopPanelEvents;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Slot;
using Slots.Common.Machines;

namespace TelmeRia.Minigame.MiniGame122
{
    /// <summary>Миниигра Летучие мыши</summary>
    public class MiniGame122 : MiniGamePluginV3<BonusLevelResponse>
    {
        /// <summary>
        /// Created once, when round 1 is ready; the bat flight actions dereference it, so they must
        /// not run before then.
        /// </summary>
        private MiniGame122FliyngAnimationComponent _fliyngAnimationComponent;        
        /// <summary>
        /// Upper bound of the random idle wait: GetNextIdleAnimationStep yields 1 to this many
        /// timer ticks.
        /// </summary>
        private const int MaxIdleIterations = 3;
        private const int PicksCount = 8;
        private const string StartBatActionKey = "BatFlyAction";
        private const string ResetBatActionKey = "ResetBatFlyAction";
        private const string DeinitVideosKey = "DeinitVideosAction";
        /// <summary>
        /// Keys read from the bonus response on restore: the picked indexes and the stored values
        /// of those picks.
        /// </summary>
        private const string SELECTED_INDEXES_KEY = "USER_CHOISE_IN_NEW_LEWEL";
        private const string SELECTED_VALUES_KEY = "RESTORE_ICONS";

        /// <summary>
        /// Filled by InitReferenceBats; entry i is the world position of item_i's bat_holder, where
        /// that item's bat flight starts.
        /// </summary>
        private Vector2D[] _itemsPositions;
        private Vector2D _batTargetPosition;
        private GameTimer _idleTimer;
        private const int IdleAnimationInterval = 1000;
        /// <summary>
        /// Ticks since the last idle animation, compared against _idleAnimationInterval, the
        /// randomly drawn wait.
        /// </summary>
        private int _idleStepsCounter;
        private int _idleAnimationInterval;

        private readonly string[] _idleAnimationsIds = { "jump", "wiggle" };

        /// <summary>
        /// Items still unpicked, starting as 0 to 7; picks and restores remove from it, and the
        /// final reveal lists what remains.
        /// </summary>
        private readonly List<int> _notSelectedIndexes = Enumerable.Range(0, PicksCount).ToList();

        private readonly Random _random = new Random();

        /// <summary>инициализирует новый экземпляр</summary>
        public MiniGame122(IGameService gameService, MinigameStartParams startParams, SlotsGame game)
            : base(122, gameService, startParams, game)
        {
            // The first wait is drawn here so the timer has a target from its first tick.
            _idleAnimationInterval = GetNextIdleAnimationStep();
        }

        private int GetNextIdleAnimationStep()
        {
            // Next(3) returns 0, 1 or 2, so the wait is 1 to 3 ticks.
            return _random.Next(MaxIdleIterations) + 1;
        }

        /// <summary>выполняемые действия при запуске</summary>
        public override void Start()
        {
            base.Start();
            EventAggregator.SendMessageAsync(new TopPanelVisible(visible: false));
        }

        /// <summary>выполняемые действия при остановке</summary>
        public override void Stop()
        {
            base.Stop();
            // Null until round 1 is ready, hence the conditional call.
            _idleTimer?.Stop();

            // Shows the panel again, pairing with the hide in Start.
            EventAggregator.SendMessageAsync(new TopPanelVisible(visible: true));
        }

        protected override void OnRoundReady(object sender, RoundReadyEventArgs e)
        {
            base.OnRoundReady(sender, e);
            // The null check keeps the bats and the timer from being built twice if round 1 is
            // reported ready again.
            if (e.RoundIndex == 1 && _fliyngAnimationComponent == null)
            {
                InitReferenceBats();
            }
        }

        /// <summary>Инициализация референсных летучих мышей</summary>
        private void InitReferenceBats()
        {
            // Built before positions are read; its constructor locates the win_fly_L and win_fly_R
            // objects in this scene and rewraps them.
            _fliyngAnimationComponent =
                new MiniGame122FliyngAnimationComponent(MiniGameEngine.CurrentRound.Scene);

            GameComponent miniGameScene = MiniGameEngine.CurrentRound.Scene;
            _batTargetPosition =
                miniGameScene.BfSearch<AbstractNode>("win_fly_destination").TransformModel.WorldTransform.Position;

            _itemsPositions = new Vector2D[PicksCount];
            for (int i = 0; i < PicksCount; i++)
            {
                // Items are found by the names item_0 to item_7, so index i always maps to the
                // node named item_i.
                AbstractNode item = miniGameScene.BfSearch<AbstractNode>(string.Format("item_{0}", i));
                _itemsPositions[i] = item.BfSearch<AbstractNode>("bat_holder").TransformModel.WorldTransform.Position;
            }

            // Interval mode repeats the tick; RunIdleAnimation decides on which ticks an idle
            // animation actually plays.
            _idleTimer = new GameTimer(IdleAnimationInterval, miniGameScene.Game.FramePulse, GameTimer.TimerMode.Interval);
            _idleTimer.Elapsed += RunIdleAnimation;
            _idleTimer.Start();
        }

        private AbstractAction BatFlyAction(List<int> indexes)
        {
            // The lambda captures indexes and iterates them only when the engine invokes the
            // action, not when it is created.
            return new FuncIntervalAction(() =>
            {
                foreach (int itemIndex in indexes)
                {
                    // Items 0 to 3 use the left bat object (index 0), items 4 to 7 the right one
                    // (index 1).
                    _fliyngAnimationComponent.StartAnimation(_itemsPositions[itemIndex], _batTargetPosition,
                        itemIndex < 4 ? 0 : 1);
                }
            });
        }

        private AbstractAction ResetBatFlyAction(List<int> indexes)
        {
            return new FuncIntervalAction(() =>
            {
                foreach (int itemIndex in indexes)
                {
                    // Must get the same positions and object index as the matching start, because
                    // the activator finds the flight by its computed start point.
                    _fliyngAnimationComponent.StopAnimation(_itemsPositions[itemIndex], _batTargetPosition,
                        itemIndex < 4 ? 0 : 1);
                }
            });
        }

        private AbstractAction DisposeVideosAction()
        {
            return new FuncIntervalAction(DisposeVideos);
        }

        private void RunIdleAnimation()
        {
            // Example: with a wait of 2, the first tick makes the counter 1 and does nothing; the
            // second makes it 2, plays an idle animation, draws a new wait and restarts the count.
            _idleStepsCounter++;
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
            // Restarts the timer stopped in OnUserSelection once a non-final pick has been turned
            // into messages.
            _idleTimer.Start();
        }

        private void ProcessIdleAnimation()
        {
            var message = new RoundMessage(MessageResult.Informational)
            {
                Result = MessageResult.IdleAnimation
            };

            // The item index comes only from unpicked items, and the animation name is either jump
            // or wiggle.
            message.SetValue("idleId", GetIdleAnimationItemId());
            message.SetValue("idleAnimatioId", GetIdleAnimationName());
            MiniGameEngine.ProceedMessage(message, forse: false);
        }

        private int GetIdleAnimationItemId()
        {
            int notSelectedIndex = _random.Next(_notSelectedIndexes.Count);
            return _notSelectedIndexes[notSelectedIndex];
        }

        private string GetIdleAnimationName()
        {
            int randomAnimationIndex = _random.Next(_idleAnimationsIds.Length);
            return _idleAnimationsIds[randomAnimationIndex];
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);
            // Announces eight picks and seeds the start screen with the multiplier and bonus win
            // from the response.
            initMessage.Picks = PicksCount;
            initMessage.SetValue("multiplier", bonusMessage.multiplayer);
            initMessage.TotalWin = bonusMessage.bonusWinSum;
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            // No idle animations while restoring; the next non-final pick restarts the timer.
            _idleTimer?.Stop();

            var selectMessage = new RoundMessage(MessageResult.Informational)
            {
                Result = MessageResult.Restoring
            };

            List<int> restoreIndexes = bonusMessage.GetAdditionalValueList<int>(SELECTED_INDEXES_KEY);
            List<int> restoreValues = bonusMessage.GetAdditionalValueList<int>(SELECTED_VALUES_KEY);


            // Restored picks leave the unpicked pool so that idle animations and the final reveal
            // skip them.
            for (int i = 0; i < restoreIndexes.Count; i++)
            {
                _notSelectedIndexes.Remove(restoreIndexes[i]);
            }

            for (int i = 0; i < restoreValues.Count; i++)
            {
                // Stored values keep a sign, as in ConvertResponseToMessage where negative means
                // TakeBonus; the restore view gets magnitudes only, so -3 becomes 3.
                restoreValues[i] = Math.Abs(restoreValues[i]);
            }

            selectMessage.SetValue("multiplier", bonusMessage.multiplayer);
            selectMessage.TotalWin = bonusMessage.bonusWinSum;
            selectMessage.SetValue("selectedIndexes", restoreIndexes);
            selectMessage.SetValue("selectedValues", restoreValues);
            selectMessage.SelectionArgs = new SelectionEventArgs(restoreIndexes);
            // The select message is queued for replay, while the returned message reopens round 1
            // in restoring mode.
            RestoreMessages.Add(selectMessage);

            var initMessage = new RoundMessage(MessageResult.Informational)
            {
                Result = MessageResult.RestoringPreviusData,
                Picks = PicksCount
            };

            initMessage.SetValue("multiplier", bonusMessage.multiplayer);
            initMessage.TotalWin = bonusMessage.bonusWinSum;
            return new NextRoundMessage(1, initMessage);
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // Stopped before the base handler so no idle animation plays while the pick is
            // resolved.
            _idleTimer.Stop();
            base.OnUserSelection(sender, e);
        }

        /// <summary>
        /// Iterator method: the body runs only as the caller enumerates. Removing the pick from the
        /// pool and each step after a yield happen only when reached, so
        /// SendProgressiveCompletedEvent or ResetIdleCounter run only if the caller asks past the
        /// last message.
        /// </summary>
        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response,
            int localSelection)
        {
            int sectorId = response.userSelection;
            // With a single icon, icons[0] is the value whatever the sector; otherwise the picked
            // sector's icon is used.
            long winValue = response.icons.Count > 1 ? response.icons[sectorId] : response.icons[0];

            var selectMessage = new RoundMessage(MessageResult.Informational);
            _notSelectedIndexes.Remove(sectorId);

            selectMessage.SetValue("selectedIndex", sectorId);
            selectMessage.SetValue("selectedValue", Math.Abs(winValue));
            
            // The sign picks the outcome: negative gives TakeBonus with a bat flight, zero gives
            // LooseBonus, and positive gives RiseJackpot with a flight. Only the last two take
            // TotalWin from the response.
            if (winValue < 0)
            {
                selectMessage.Result = MessageResult.TakeBonus;
                // The bat start position is chosen by localSelection, not by sectorId.
                selectMessage.DynamicActions.Add(StartBatActionKey, BatFlyAction(new List<int> { localSelection }));
                selectMessage.DynamicActions.Add(ResetBatActionKey, ResetBatFlyAction(new List<int> { localSelection }));
            }
            else
                if (winValue == 0)
                {
                    selectMessage.Result = MessageResult.LooseBonus;
                    selectMessage.TotalWin = response.totalWin;
                }
                else
                {
                    selectMessage.Result = MessageResult.RiseJackpot;
                    selectMessage.TotalWin = response.totalWin;
                    selectMessage.DynamicActions.Add(StartBatActionKey, BatFlyAction(new List<int> { localSelection }));
                    selectMessage.DynamicActions.Add(ResetBatActionKey, ResetBatFlyAction(new List<int> { localSelection }));
                }

            selectMessage.SetValue("multiplier", response.multiplayer);
            selectMessage.SelectionArgs = GetSelectionArgs(response.userSelection);
            // On the final pick every remaining item is revealed.
            if(BonusGameState == BonusState.Finished)
            {
                var notSelectedValues = new List<string>();
                var stateValues = new List<string>();
                var flyngIndexes = new List<int>();
                var flyngValues = new List<int>();
                for (int i = 0; i < _notSelectedIndexes.Count; i++)
                {
                    int item = _notSelectedIndexes[i];
                    // Example: remaining items 2 and 5 with icons -3 and 0 give the values "3" and
                    // "" and the states pick_again and win_all. Only item 2 flies, with its
                    // multiplier -3 kept signed.
                    var icon = (int) response.icons[item];
                    notSelectedValues.Add(icon == 0 ? "" : Math.Abs(icon).ToString());
                    stateValues.Add(icon < 0 ? "pick_again" : icon == 0 ? "win_all" : "multi");
                    if (icon != 0)
                    {
                        flyngIndexes.Add(item);
                        flyngValues.Add(icon);
                    }
                }

                selectMessage.SetValue("flyingIndexes", flyngIndexes);
                selectMessage.SetValue("flyingMultipliers", flyngValues);
                selectMessage.SetValue("notSelectedIndexes", _notSelectedIndexes);
                selectMessage.SetValue("notSelectedValues", notSelectedValues);
                selectMessage.SetValue("notSelectedStates", stateValues);
                // Leftover bats fly only when the final pick was zero; a nonzero final pick
                // already got its own flight actions above.
                if (winValue == 0)
                {
                    selectMessage.DynamicActions.Add(StartBatActionKey, BatFlyAction(flyngIndexes));
                    selectMessage.DynamicActions.Add(ResetBatActionKey, ResetBatFlyAction(flyngIndexes));
                }
            }

            yield return selectMessage;

            if (BonusGameState == BonusState.Finished)
            {
                var finish = new RoundMessage(MessageResult.Informational)
                {
                    Result = MessageResult.OverlayAdded
                };
                // The overlay message removes the video nodes before the last round is shown.
                finish.DynamicActions.Add(DeinitVideosKey, DisposeVideosAction());
                yield return finish;

                // The last round shows the formula text built by GetFormula.
                IRoundMessage finishRound = GetFinishMessage(response, GetFormula(response));
                yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, finishRound);

                SendProgressiveCompletedEvent();
            }
            else
            {
                ResetIdleCounter();
            }
        }

        /// <summary>
        /// Example: totalWin 1500 and multiplayer 3 give 500 X 3 = 1500, each number formatted by
        /// StringFormater; the first term is divided in double.
        /// </summary>
        private string GetFormula(BonusLevelResponse response)
        {
            return string.Format(
                "{0} X {1} = {2}",
                StringFormater.StringSeparatedByCommaFromNumber((double) response.totalWin / response.multiplayer),
                StringFormater.StringSeparatedByCommaFromNumber(response.multiplayer),
                StringFormater.StringSeparatedByCommaFromNumber(response.totalWin));
        }

        public override void Dispose()
        {
            _idleTimer?.Stop();
            base.Dispose();
        }

        private void DisposeVideos()
        {
            // Each video node is detached from its parent and disposed; null entries from the
            // search are skipped.
            foreach (VideoSpriteNode videoSpriteNode in MiniGameEngine.CurrentRound.Scene.FindByType<VideoSpriteNode>())
            {
                if (videoSpriteNode == null)
                {
                    continue;
                }

                videoSpriteNode.Parent.RemoveChild(videoSpriteNode, ComponentRemoveMode.Dispose);
            }
        }
    }
}
