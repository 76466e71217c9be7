/*
 * Runs a pick-then-spin wheel bonus. The server response for each of eight picks becomes either a
 * Selection message, or a Prize message once the bonus is complete. A Selection message carries
 * the won set mapped to a button id, the triangle markers and the matching wheel sectors. A Prize
 * message carries dynamic actions that spin the wheel and later stop it on the server's sector,
 * and a finish round follows it. Restore rebuilds the same state from saved additional values. The
 * idle voice loop relies on _actionActivator from CreateLoadingScreen, and stopping the wheel
 * relies on the controller that StartWheel creates.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Minigame.Common;
using TelmeRia.Minigame.MiniGame125;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Slot.Events.TopPanelEvents;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;
using Slots.Common.Utils;

namespace TelmeRia.Minigame
{
    public class MiniGame135 : MiniGamePluginV3.MiniGamePluginV3
    {
        /// <summary>
        /// Hides the base PicksCount with eight buttons; half of it becomes AddToButtonName.
        /// </summary>
        protected new const int PicksCount = 8;
        protected const int SectorsCount = 14;
        /// <summary>
        /// Raw winning-set values that latch a triangle marker; once a pick or a restore sets a
        /// flag, nothing in this class clears it.
        /// </summary>
        protected const int TriangleRightWinningSet = 2;
        protected const int TriangleLeftWinningSet = 1;

        private const float LugOffsetAngle = 77.14285f;

        private const int StopDelay = 5000; //5 sec
        private const float MaxVelocity = 4.5f;

        /// <summary>
        /// Offset added to positive winning sets to form button ids: 8 / 2 = 4, so set 2 becomes id
        /// 6, while zero or negative sets use their absolute value.
        /// </summary>
        private const int AddToButtonName = PicksCount / 2;

        private const string SelectedIndexesKey = "USER_CHOISE_IN_NEW_LEWEL";

        private const string SelectedValuesKey = "RESTORE_ICONS";

        // dynamic action
        private const string StartWheelKey = "StartWheel";

        private const string StopWheelKey = "StopWheel";

        // scene object
        private const string WheelSceneObject = "wheel_1";

        private const string WheelSound = "wheel_spin_sound";

        private const string WheelSpinSoundState = "spin_wheel";

        private const string WheelStopSoundState = "stop_wheel";

        /// <summary>
        /// Assigned by StartWheel and read by the StopWheel action; it stays null until the wheel
        /// has been started.
        /// </summary>
        private RotationController _currentRotationController;

        /// <summary>
        /// Open pick indexes 0..7. Restore and each response remove the chosen index, and the
        /// remaining list is sent with every message.
        /// </summary>
        protected List<int> _notSelectedIndexes;

        /// <summary>
        /// Fixed sector indexes 0..13, sent as wheelIndexes.
        /// </summary>
        private readonly int[] _wheelIndexes;
        /// <summary>
        /// Colour of each wheel sector, taken from the server's additionalIcons at start or
        /// restore; ChooseSectors matches winning sets against it.
        /// </summary>
        protected int[] _wheelColors;

        protected bool IsTriangleRightVis { get; set; }

        protected bool IsTriangleLeftVis { get; set; }

        private const string PickAgainSound = "vo_soundMC";

        private const string PickAgainSoundState = "pick_again";

        private const string PickAgainStopState = "off";

        private const int PickAgainSoundDelay = 20000; //20 sec

        /// <summary>
        /// Drives the idle voice sequence; it is created in CreateLoadingScreen, so IdleSoundReturn
        /// cannot work before that has run.
        /// </summary>
        private ActionActivator _actionActivator;
        private GameComponent _pickAgainSound;

        public MiniGame135(IGameService gameService, MinigameStartParams startParams, SlotsGame game)
            : base(startParams.SubGameId, gameService, startParams, game)
        {

            _wheelIndexes = Enumerable.Range(0, SectorsCount).ToArray();
            _notSelectedIndexes = Enumerable.Range(0, PicksCount).ToList();
        }

        public override void CreateLoadingScreen()
        {
            base.CreateLoadingScreen();

            _actionActivator = new ActionActivator(SlotsGame.FramePulse, null);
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

        public override void Initialize()
        {
            _pickAgainSound = MiniGameEngine.CurrentRound.Scene.BfSearch(PickAgainSound);

            // Whenever the pick-again state's enter action finishes, the idle timer is re-armed,
            // so the prompt repeats after each silent interval until a finale call stops replaying
            // it.
            var deferAction = _pickAgainSound.GetStateMachine().FindStateById(PickAgainSoundState).EnterAction;
            ((AbstractAction)deferAction).Done += () =>
            {
                IdleSoundReturn(false);
            };

            IdleSoundReturn(false);
        }

        protected virtual void IdleSoundReturn(bool isFinale)
        {
            // Silences the prompt at once, waits PickAgainSoundDelay, then replays the prompt
            // unless isFinale is true.
            var actionSequence = new SequenceInterval(new FuncIntervalAction(() =>
            {
                _pickAgainSound.PostStateMachineEvent(PickAgainStopState);
            }), new EmptyIntervalAction(PickAgainSoundDelay), new FuncIntervalAction(() =>
            {
                if (!isFinale)
                {
                    _pickAgainSound.PostStateMachineEvent(PickAgainSoundState);
                }
            }));

            _actionActivator.Action = actionSequence;
            _actionActivator.Start();
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage,
            BonusLevelResponse bonusMessage)
        {
            base.InitializeStartMessage(initMessage, bonusMessage);

            initMessage.SetValue("wheelIndexes", _wheelIndexes);
            initMessage.Picks = PicksCount;

            // Stored for ChooseSectors; wheel values go to the scene as shortened prize strings.
            _wheelColors = bonusMessage.additionalIcons.ToArray();
            initMessage.SetValue("wheelValues", bonusMessage.bonusGamePrizes.Select(x => x.ToShortenedString()));
        }

        private AbstractAction StartWheelAnimation()
        {
            return new FuncIntervalAction(StartWheel);
        }

        private void StartWheel()
        {
            // With no current round scene it returns without spinning and leaves
            // _currentRotationController unchanged.
            GameComponent scene = MiniGameEngine.CurrentRound?.Scene;
            if (scene == null)
            {
                return;
            }

            _currentRotationController = CreateRotationController(scene);

            scene.BfSearch(WheelSound).PostStateMachineEvent(WheelSpinSoundState);
            _currentRotationController.Start(1000f);
        }

        private RotationController CreateRotationController(GameComponent scene)
        {
            // Wraps the wheel_1 scene object as a rotatable with 14 sectors, driven by the game
            // frame pulse and capped at MaxVelocity.
            return new RotationController(new SceneObjectRotateableAdapter(scene.FindById(WheelSceneObject)),
                                          null,
                                          SectorsCount, LugOffsetAngle, scene.Game.FramePulse, MaxVelocity);
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            // Replays earlier picks: it is created as an Event message, but its Result is switched
            // to Selection.
            var result = new RoundMessage(MessageResult.Event)
            {
                Result = MessageResult.Selection
            };

            var selectedIndexes = bonusMessage.GetAdditionalValueList<int>(SelectedIndexesKey);
            var selectedValues = bonusMessage.GetAdditionalValueList<int>(SelectedValuesKey);

            // Saved values hold raw winning sets, so a stored 2 turns the right marker on and a
            // stored 1 the left one.
            IsTriangleLeftVis = selectedValues.Contains(TriangleLeftWinningSet);
            IsTriangleRightVis = selectedValues.Contains(TriangleRightWinningSet);
            _wheelColors = bonusMessage.additionalIcons.ToArray();

            result.SetValue("selections", selectedIndexes);
            // Saved sets are mapped to button ids the same way as live picks.
            result.SetValue("WinIds", FixValues(selectedValues));
            result.SetValue("triangleRight", IsTriangleRightVis ? "restore" : "default");
            result.SetValue("triangleLeft", IsTriangleLeftVis ? "restore" : "default");
            result.SetValue("wheelIndexes", _wheelIndexes);

            result.SelectionArgs = new SelectionEventArgs(selectedIndexes);
            RestoreMessages.Add(result);

            // Picks already made are removed, so later messages list only the open buttons.
            foreach (int selectedIndex in selectedIndexes)
            {
                _notSelectedIndexes.Remove(selectedIndex);
            }

            var prizeMessage = new RoundMessage(MessageResult.Event)
            {
                Result = MessageResult.Prize
            };

            prizeMessage.SetValue("wheelIndexes", _wheelIndexes);
            prizeMessage.Picks = PicksCount;
            prizeMessage.SetValue("wheelValues", bonusMessage.bonusGamePrizes.Select(x => x.ToShortenedString()));

            // The prize message opens round 0 with the wheel data, while the selection message
            // above waits in RestoreMessages.
            return new NextRoundMessage(0, prizeMessage);
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            // Iterator method: this removal and everything below it run only when the caller
            // starts enumerating, not when the method is called.
            _notSelectedIndexes.Remove(localSelection);

            if (BonusGameState == BonusState.Complete)
            {
                var message = new RoundMessage(MessageResult.Prize);
                message.SetValue("selection", localSelection);
                // On completion WinId is the absolute set, without the +4 offset that picks use.
                message.SetValue("WinId", Math.Abs(response.winningSet));
                message.SetValue("notSelectedIndexes", _notSelectedIndexes);
                message.SetValue("triangleRight", IsTriangleRightVis ? "win" : "default");
                message.SetValue("triangleLeft", IsTriangleLeftVis ? "win" : "default");
                message.SetValue("DimIds", FixValues(response.values));

                // StartWheel builds the controller and spins the wheel; StopWheel waits, then
                // stops the wheel on response.userSelection.
                message.DynamicActions.Add(StartWheelKey, StartWheelAnimation());
                message.DynamicActions.Add(StopWheelKey, StopWheelAnimation(response.userSelection));
                // The fraction of totalWin is dropped, so 12.7 gives 12.
                message.SetValue("TotalWinResult", Math.Truncate((double)response.totalWin));

                // Silences the idle prompt for good before the wheel spins.
                IdleSoundReturn(true);
                yield return message;

                var finishMessage = GetFinishMessage(response);
                finishMessage.SetValue("resultState", "win");
                finishMessage.SetValue("TotalWinResult", Math.Truncate((double)response.totalWin));
                yield return new NextRoundMessage(MiniGameEngine.LastRoundIndex, finishMessage);
                // Runs only if the caller keeps enumerating after the finish message.
                SendProgressiveCompletedEvent();
            }
            else
            {
                var message = new RoundMessage(MessageResult.Selection);
                message.SetValue("selection", localSelection);
                // Example: set -3 gives 3, set 0 gives 0 and set 2 gives 6.
                message.SetValue("WinId", response.winningSet <= 0 ? Math.Abs(response.winningSet) : response.winningSet + AddToButtonName);

                if (response.winningSet == TriangleRightWinningSet)
                {
                    IsTriangleRightVis = true;
                }

                message.SetValue("triangleRight", IsTriangleRightVis ? "show" : "default");

                if (response.winningSet == TriangleLeftWinningSet)
                {
                    IsTriangleLeftVis = true;
                }

                message.SetValue("triangleLeft", IsTriangleLeftVis ? "show" : "default");
                message.SetValue("wheelIndexes", _wheelIndexes);
                message.SetValue("notSelectedIndexes", _notSelectedIndexes);
                // Sectors whose colour equals the won set, for the scene to highlight.
                message.SetValue("chooseSectors", ChooseSectors(response.winningSet));
                message.SetValue("wheelValues", response.bonusGamePrizes.Select(x => x.ToShortenedString()));

                IdleSoundReturn(false);
                yield return message;
            }
        }

        /// <summary>
        /// Applies the same id mapping as a live pick's WinId to a whole list; the result is
        /// evaluated lazily.
        /// </summary>
        private IEnumerable<int> FixValues(List<int> values)
        {
            return values.Select(value => value <= 0 ? Math.Abs(value) : value + AddToButtonName);
        }

        /// <summary>
        /// Linear scan of _wheelColors: colours [1, 2, 1] with set 1 give [0, 2], and no match
        /// gives an empty list. _wheelColors must already be set by InitializeStartMessage or
        /// restore.
        /// </summary>
        protected List<int> ChooseSectors(int winningSet)
        {
            var sectors = new List<int>();

            for (var i = 0; i < _wheelColors.Length; i++)
            {
                if (_wheelColors[i] == winningSet)
                {
                    sectors.Add(i);
                }
            }

            return sectors;
        }

        private AbstractIntervalAction StopWheelAnimation(int sectorToStop)
        {
            // Holds the sequence open until the StopAsync task completes and sets Skip, so the
            // round waits for the wheel to actually halt.
            var delayAction = new WaitAction();
            return new SequenceInterval(new EmptyIntervalAction(StopDelay),
                                        new FuncIntervalAction(() =>
                                        {
                                            // Declared first so the lambda can unsubscribe itself;
                                            // it handles only the first Stopping event of this
                                            // stop.
                                            Action<float> onStopping = null;
                                            onStopping = t =>
                                                         {
                                                             OnWheelStopping(t);
                                                             MiniGameEngine.CurrentRound.Scene.BfSearch(WheelSound).PostStateMachineEvent(WheelStopSoundState);
                                                             if (_currentRotationController != null)
                                                             {
                                                                 _currentRotationController.Stopping -= onStopping;    
                                                             }
                                                         };

                                            // Relies on the controller that StartWheel created.
                                            _currentRotationController.Stopping += onStopping;
                                            _currentRotationController.StopAsync(sectorToStop)
                                                                      .ContinueWith(t => delayAction.Skip = true);

                                        }),
                                        delayAction);
        }

        /// <summary>
        /// Times the stop sound to end with the wheel. With time 3 and a stop-state duration of 1,
        /// the event is posted after 2 in the same units. If the sound is as long as the remaining
        /// time or longer, it is posted at once.
        /// </summary>
        private void OnWheelStopping(float time)
        {
            GameComponent sound = MiniGameEngine.CurrentRound.Scene.BfSearch(WheelSound);
            float wheelStopTime = time - sound.FindStateDuration(WheelStopSoundState);
            if (wheelStopTime > 0)
            {
                var timer = new GameTimer(wheelStopTime, GameTimer.TimerMode.Once);
                Action onTimer = null;
                // The handler detaches itself and stops the timer, so it runs once.
                onTimer = () =>
                {
                    sound.PostStateMachineEvent(WheelStopSoundState);

                    timer.Elapsed -= onTimer;
                    timer.Stop();
                };

                timer.Elapsed += onTimer;
            }
            else
            {
                sound.PostStateMachineEvent(WheelStopSoundState);
            }
        }
    }
}
