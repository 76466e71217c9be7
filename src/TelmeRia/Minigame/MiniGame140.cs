/*
 * Runs a six-item pick bonus game on top of the base plugin. Round 0 waits for its scene's
 * "default" state to exit, then hands over to round 1 with the stored start message. Once round 1
 * is ready, a frame-driven timer plays random idle animations on items not yet picked. Each server
 * response becomes round messages: the picked icon's sign selects pick-again, end, or continue,
 * and while the bonus is in progress the remaining items are revealed, item videos are removed and
 * the finish round is queued. _notSelectedIndexes is shared by picking, restore, idle targeting
 * and reveal, and the top panel is hidden between Start and Stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Slot.Events.TopPanelEvents;
using ContentSystem;
using MinigameEngine.Core;
using MinigameEngine.Core.Content;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Devices;
using MinigameEngine.Infrastructure;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Components;
using Monosyne.Fsm;
using Monosyne.Scene.V3;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame
{
    public class MiniGame140 : MiniGamePluginV3.MiniGamePluginV3
    {
        /// <summary>
        /// Upper bound on timer ticks between two idle animations.
        /// </summary>
        private const int MaxIdleIterations = 3;
        private const int PicksCount = 6;
        private readonly string[] _idleAnimationsIds = { "jump", "wiggle" };
        /// <summary>
        /// Starts as 0..5 and shrinks as items are picked or restored; List.Remove of an index that
        /// is already gone leaves the list unchanged.
        /// </summary>
        private List<int> _notSelectedIndexes = Enumerable.Range(0, PicksCount).ToList();
        /// <summary>
        /// Key under which the video teardown action is attached to a message's DynamicActions.
        /// </summary>
        private const string DeinitVideosKey = "DeinitVideosAction";

        private GameTimer _idleTimer;
        private readonly Random _random = new Random();
        /// <summary>
        /// Period handed to the idle GameTimer, which ticks on the scene's frame pulse.
        /// </summary>
        private const int IdleAnimationInterval = 1000;
        /// <summary>
        /// Ticks counted since the last idle animation, compared against _idleAnimationInterval,
        /// which is a random threshold of 1 to MaxIdleIterations.
        /// </summary>
        private int _idleStepsCounter;
        private int _idleAnimationInterval;
        private AbstractState _default;
        /// <summary>
        /// Kept in a field so the handler can unsubscribe itself; being non-null also marks the
        /// round 0 wiring as done.
        /// </summary>
        private Action _nextRoundAction;
        private IRoundMessage _startMessage;
        private const string SELECTED_INDEXES_KEY = "USER_CHOISE_IN_NEW_LEWEL";
        private const string SELECTED_VALUES_KEY = "RESTORE_ICONS";

        public MiniGame140(IGameService gameService, MinigameStartParams startParams, SlotsGame game)
            : base(140, gameService, startParams, game)
        {
            // Draws the first threshold so the first idle animation waits a random number of
            // ticks.
            _idleAnimationInterval = GetNextIdleAnimationStep();
        }

        private int GetNextIdleAnimationStep()
        {
            // Next(3) yields 0..2, so the result is 1..3 ticks.
            return _random.Next(MaxIdleIterations) + 1;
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
            // Wires the round 0 handoff only once, even if round 0 becomes ready again.
            if (e.RoundIndex == 0 && _nextRoundAction == null) 
            {
                _default = MiniGameEngine.CurrentRound.Scene.GetStateMachine().FindStateById<AbstractState>("default");
                
                _nextRoundAction = () =>
                {
                    // Unsubscribes first so that later exits of "default" do not start round 1
                    // again.
                    _default.Exited -= _nextRoundAction;
                    // Relies on InitializeStartMessage having stored _startMessage before the
                    // "default" state exits.
                    var msg = new NextRoundMessage(1, _startMessage);
                    MiniGameEngine.ProceedMessage(msg);
                };
                
                _default.Exited += _nextRoundAction;
            }

            // Creates the idle timer only the first time round 1 is ready; after that it is only
            // stopped and restarted.
            if (e.RoundIndex == 1 && _idleTimer == null)
            {
                InitIdleAnimationTimer();
            }
        }
        
        private void InitIdleAnimationTimer()
        {
            var scene =  MiniGameEngine.CurrentRound.Scene;
            // Interval mode with the scene game's FramePulse makes Elapsed fire repeatedly, so
            // RunIdleAnimation counts ticks.
            _idleTimer = new GameTimer(IdleAnimationInterval, scene.Game.FramePulse, GameTimer.TimerMode.Interval);
            _idleTimer.Elapsed += RunIdleAnimation;
            _idleTimer.Start();
        }

        private AbstractAction DisposeVideosAction()
        {
            // Collects the videos under item_0..item_5 first and detaches them afterwards, so the
            // tree is not changed while it is being searched; useEndOfFrame defers the work to the
            // end of the frame.
            return new FuncIntervalAction(() =>
                                  {
                                      var scene = MiniGameEngine.CurrentRound.Scene;

                                      var videos = new List<VideoSpriteNode>();
                                      for(var i = 0; i < PicksCount; i++)
                                      {
                                          var itemsPool = scene.FindById<AbstractNode>($"item_{i}");
                                          var itemVideos = itemsPool.FindByType<VideoSpriteNode>();
                                          videos.AddRange(itemVideos);
                                      }

                                      foreach(var video in videos)
                                      {
                                          if(video != null)
                                          {
                                              ((GameComponent)video.Parent).RemoveChild(video, ComponentRemoveMode.ByReparent);
                                          }
                                      }
                                  }, useEndOfFrame:true);
        }

        private void RunIdleAnimation()
        {
            _idleStepsCounter++;

            // Example: with a threshold of 2, the first tick raises the counter to 1 and the
            // second tick plays an animation, draws a new threshold and resets the counter.
            if(_idleStepsCounter >= _idleAnimationInterval)
            {
                ProcessIdleAnimation();
                _idleAnimationInterval = GetNextIdleAnimationStep();
                _idleStepsCounter = 0;
            }
        }

        private void ResetIdleCounter()
        {
            _idleStepsCounter = 0;
            // Restarts the timer that OnUserSelection stopped, so idle animations resume once a
            // pick that keeps the game going has been handled.
            _idleTimer.Start();
        }

        private void ProcessIdleAnimation()
        {
            // An EventHappen message that tells the scene which unpicked item plays which idle
            // animation.
            var idleMessage = new RoundMessage
                              {
                                  Result = MessageResult.EventHappen
                              };

            idleMessage.SetValue("idleId", GetIdleAnimationItemId());
            idleMessage.SetValue("idleAnimatioId", GetIdleAnimationName());

            MiniGameEngine.ProceedMessage(idleMessage);
        }

        private int GetIdleAnimationItemId()
        {
            // Chooses only among items that are not picked, so a revealed item never plays an idle
            // animation.
            return _notSelectedIndexes[_random.Next(_notSelectedIndexes.Count)];
        }
        private string GetIdleAnimationName()
        {
            return _idleAnimationsIds[_random.Next(_idleAnimationsIds.Length)];
        }

        protected override void InitializeStartMessage(
            IRoundMessage initMessage,
            BonusLevelResponse bonusMessage)
        {
            // Stored before the base call because the round 0 exit handler later sends this same
            // message into round 1.
            _startMessage = initMessage;
            
            base.InitializeStartMessage(initMessage, bonusMessage);

            // The start message announces six picks, the server's multiplier and its bonus win
            // sum.
            initMessage.Picks = PicksCount;
            initMessage.SetValue("multiplier", bonusMessage.multiplayer);
            initMessage.TotalWin = (long)bonusMessage.bonusWinSum;
        }
        
        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            // Restore rebuilds the picks from saved data, so idle animations are paused while that
            // happens.
            if (_idleTimer != null)
            {
                _idleTimer.Stop();
            }
            
            var photoSelectMsg = new RoundMessage
            {
                Result = MessageResult.Standard
            };

            var selectedIndexes = bonusMessage.GetAdditionalValueList<int>(SELECTED_INDEXES_KEY);
            var selectedValues = bonusMessage.GetAdditionalValueList<int>(SELECTED_VALUES_KEY);

            for (int i = 0; i < selectedIndexes.Count; i++)
            {
                // Drops picks that were already made, so idle targets and the reveal exclude them.
                _notSelectedIndexes.Remove(selectedIndexes[i]);
            }

            for (int i = 0; i < selectedValues.Count; i++)
            {
                // The sign only marks a pick-again icon; the scene receives magnitudes, the same
                // as for live picks.
                selectedValues[i] = Math.Abs(selectedValues[i]);
            }

            photoSelectMsg.SetValue("multiplier", bonusMessage.multiplayer);
            photoSelectMsg.TotalWin = (long)bonusMessage.bonusWinSum;

            photoSelectMsg.SetValue("selectedIndexes", selectedIndexes);
            photoSelectMsg.SetValue("selectedValues", selectedValues);
            photoSelectMsg.SelectionArgs = new SelectionEventArgs(selectedIndexes);
            
            this.RestoreMessages.Add(photoSelectMsg);
            
            var revealMessage = new RoundMessage
                                {
                                    Result = MessageResult.EntryState,
                                    Picks = PicksCount
                                };
            
            revealMessage.SetValue("multiplier", bonusMessage.multiplayer);
            revealMessage.TotalWin = (long)bonusMessage.bonusWinSum;

            // Restored play resumes in round 1 with an EntryState message carrying six picks, the
            // multiplier and the total win.
            return new NextRoundMessage(1, revealMessage);
        }

        protected override void OnUserSelection(object sender, SelectionEventArgs e)
        {
            // Idle animations stop while a pick is processed; they are restarted only through
            // ResetIdleCounter if the game goes on.
            _idleTimer.Stop();

            var select = new RoundMessage
            {
                Result = MessageResult.PointerDown
            };

            select.SetValue("index", e.Index);

            MiniGameEngine.ProceedMessage(select);

            base.OnUserSelection(sender, e);
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            var userSelection = response.userSelection;
            // With a single icon in the response, that icon is used whatever userSelection says;
            // otherwise the icon at the picked index is used.
            var selectionValue = response.icons.Count > 1
                                     ? response.icons[userSelection]
                                     : response.icons[0];

            var selectionMessage = new RoundMessage
                                   {
                                       Result = MessageResult.Selection
                                   };
            
            // Removed before the reveal loop below, so the picked item is not listed among the
            // unselected ones.
            _notSelectedIndexes.Remove(userSelection);
            selectionMessage.SetValue("selectedIndex", userSelection);
            selectionMessage.SetValue("selectedValue", Math.Abs(selectionValue));

            // The sign decides the outcome: for example -2 gives Failure (pick again, shown as 2),
            // 0 gives SuccessAndEnd and 3 gives SuccessAndContinue; only the last two carry the
            // total win.
            switch (selectionValue)
            {
                case var n when n < 0:
                    selectionMessage.Result = MessageResult.Failure;
                    break;
                case var n when n == 0:
                    selectionMessage.Result = MessageResult.SuccessAndEnd;
                    selectionMessage.TotalWin = (long) response.totalWin;
                    break;
                default:
                    selectionMessage.Result = MessageResult.SuccessAndContinue;
                    selectionMessage.TotalWin = (long) response.totalWin;
                    break;
            }

            selectionMessage.SetValue("multiplier", response.multiplayer);
            selectionMessage.SelectionArgs = GetSelectionArgs(response.userSelection);

            // Builds the reveal for the remaining items. For example, value -2 gives "2" with
            // "pick_again", 0 gives "" with "win_all", and 5 gives "5" with "multi". Every
            // non-zero value also flies, and its sign is kept.
            if (BonusGameState == BonusState.InProgress)
            {
                var notSelectedValues = new List<string>();
                var notSelectedStates = new List<string>();
                var flyingIndexes = new List<int>();
                var flyingMultipliers = new List<int>();
                for (var i = 0; i < _notSelectedIndexes.Count; i++)
                {
                    var index = _notSelectedIndexes[i];
                    var value = (int) response.icons[index];
                    notSelectedValues.Add(value == 0 ? "" : Math.Abs(value).ToString());
                    notSelectedStates.Add(value < 0 ? "pick_again" : value == 0 ? "win_all" : "multi");
                    if (value != 0)
                    {
                        flyingIndexes.Add(index);
                        flyingMultipliers.Add(value);
                    }
                }

                selectionMessage.SetValue("flyingIndexes", flyingIndexes);
                selectionMessage.SetValue("flyingMultipliers", flyingMultipliers);
                selectionMessage.SetValue("notSelectedIndexes", _notSelectedIndexes);
                selectionMessage.SetValue("notSelectedValues", notSelectedValues);
                selectionMessage.SetValue("notSelectedStates", notSelectedStates);
            }
            yield return selectionMessage;

            // As an iterator, SendProgressiveCompletedEvent runs only after the consumer has taken
            // the finish NextRoundMessage and asks for the next element. The else branch restarts
            // the idle timer instead.
            if (BonusGameState == BonusState.InProgress)
            {
                var waitAnimationMessage = new RoundMessage
                                           {
                                               Result = MessageResult.PointerCancel
                                           };
                // The PointerCancel step carries the teardown that removes the item videos before
                // the finish round.
                waitAnimationMessage.DynamicActions.Add(DeinitVideosKey, DisposeVideosAction());
                yield return waitAnimationMessage;


                var finishMessage = GetFinishMessage(response, GetFormula(response));
                // Jumps straight to the last round, with the formula text built from the same
                // response.
                yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, finishMessage);

                SendProgressiveCompletedEvent();
            } 
            else ResetIdleCounter();            
        }

        private string GetFormula(BonusLevelResponse response)
        {
            // Rebuilds the base win by dividing totalWin by the multiplier as a double; for
            // example, a totalWin of 1500 and a multiplier of 3 give 500 as the left operand.
            return $"{((double)response.totalWin / response.multiplayer).StringSeparatedByCommaFromNumber()} X {response.multiplayer.StringSeparatedByCommaFromNumber()} = {response.totalWin.StringSeparatedByCommaFromNumber()}";
        }

        public override void Dispose()
        {
            // Detaches the handler as well as stopping the timer, so a disposed game no longer
            // receives frame ticks.
            if (_idleTimer != null)
            {
                _idleTimer.Stop();
                _idleTimer.Elapsed -= RunIdleAnimation;
            }
            base.Dispose();
        }
    }
}
