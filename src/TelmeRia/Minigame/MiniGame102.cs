/*
 * Runs a three-wheel bonus round with 36, 24 and 12 sectors. The server's icon array holds all
 * three wheels' prizes end to end, and the mini, major and mega multipliers sit at fixed indices
 * in it, scaled by the total bet. Each server response becomes a lazily built sequence of round
 * messages: stop the spinning wheel on the chosen sector, record the win, and on a zero result
 * open and spin the next wheel, ending with a finish popup chosen by the jackpot won.
 * _currentWheelIndex is the state these steps share and advance, and restore rebuilds it from the
 * saved choices. One RotationController for the active wheel is driven by the frame pulse hooked
 * in Start and released in Stop.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Minigame.Common;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Slot.Events;
using TelmeRia.Slot.Events.TopPanelEvents;
using MinigameEngine.Core;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Base;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine.V2ToV3Migration;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Base;
using Slots.Common.Machines;
using Slots.Common.Slot;
using Slots.Common.Slot.Events.ClientStateParameters;
using TelmeRia.Core.BaseGame;

namespace TelmeRia.Minigame
{
    public class MiniGame102 : MiniGamePluginV3<BonusLevelResponse>
    {
        private const int Wheel1Sectors = 36;
        private const int Wheel2Sectors = 24;
        private const int Wheel3Sectors = 12;

        /// <summary>
        /// These are indices into BonusLevelResponse.icons, not sector numbers. With wheels of 36
        /// and 24 sectors, index 56 falls in the second wheel's block (36–59), and 65 and 71 fall
        /// in the third's (60–71).
        /// </summary>
        private const int MiniWinPosition = 56;
        private const int MajorWinPosition = 65;
        private const int MegaWinPosition = 71;

        private const int MaxPicks = 3;
        private const string MiniValueKey = "MiniValue";
        private const string MajorValueKey = "MajorValue";
        private const string MegaValueKey = "MegaValue";
        private const string WinTypeKey = "WinType";

        //Wheels
        private const string StartWheelKey = "StartWheel";
        private const string StopWheelKey = "StopWheel";
        private const string WheelPattern = "wheel_{0}";
        private const string Wheel1Values = "Wheel1Values";
        private const string Wheel2Values = "Wheel2Values";
        private const string Wheel3Values = "Wheel3Values";
        private const string WheelIndexKey = "WheelIndex";
        private const string StepIndexKey = "StepIndex";
        
        private const string SpinKey = "SpinState";
        private const string SpinState = "spin";

        private const string WheelDim = "WheelDim";

        private const string BgSound = "bg_sound";
        private const string BgSoundStatePattern = "bg_{0}";

        private const string Arrows = "Arrows";
        private const string WinIndex = "WinIndex";

        private const string WheelArrowPattern = "wheel_{0}.arrow_{1}";
        private const string WheelSpinSound = "wheel_spin_sound";
        private const string StopStatePattern = "stop_{0}";
        private const string SpinStatePattern = "spin_{0}";

        private RotationController _currentRotationController;
        
        private GameTimer _gameTimer;

        private int _currentWheelIndex;
        private long _megaWinValue;
        private long _majorWinValue;
        private long _miniWinValue;
                
        /// <summary>
        /// Both arrays are indexed by the zero-based wheel index and handed to each
        /// RotationController.
        /// </summary>
        private readonly int[] _wheelSectorsCount = new[] {Wheel1Sectors, Wheel2Sectors, Wheel3Sectors};
        private readonly float[] _lugOffsetAngle = new float[] { 260, 210, 420 };

        public MiniGame102(IGameService gameService, MinigameStartParams startParams, SlotsGame game, int gameId = 1, int subGameId = 102) : base(subGameId, gameService, startParams, game)
        {
        }
        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse bonusMessage)
        {
            var winValues = bonusMessage.icons;

            _megaWinValue = winValues[MegaWinPosition];
            _majorWinValue = winValues[MajorWinPosition];
            _miniWinValue = winValues[MiniWinPosition];

            // The amounts shown are multiplier times total bet, e.g. a mini multiplier of 5 at a
            // total bet of 200 gives 1000.
            initMessage.SetValue(MiniValueKey, bonusMessage.totalbet * _miniWinValue);
            initMessage.SetValue(MajorValueKey, bonusMessage.totalbet * _majorWinValue);
            initMessage.SetValue(MegaValueKey, bonusMessage.totalbet * _megaWinValue);
                        
            // Wheel 1 is icons 0–35 with zeros dropped. Wheel 2 is icons 36–59 without zeros or
            // the mini value. Wheel 3 is icons 60–71 without the mega and major values, with zeros
            // kept.
            initMessage.SetValue(Wheel1Values, winValues.Take(_wheelSectorsCount[0]).Where(v => v > 0));
            initMessage.SetValue(Wheel2Values, winValues.Skip(_wheelSectorsCount[0]).Take(_wheelSectorsCount[1]).Where(v => v > 0 && v != winValues[MiniWinPosition]));
            initMessage.SetValue(Wheel3Values, winValues.Skip(_wheelSectorsCount[0] + _wheelSectorsCount[1]).Take(_wheelSectorsCount[2]).Where(v => v != winValues[MegaWinPosition] && v != winValues[MajorWinPosition]));

            // The action holds the current index, 0 on a fresh start, and spins that wheel when
            // the client runs it.
            initMessage.DynamicActions.Add(StartWheelKey, StartWheelAnimation(_currentWheelIndex));
            initMessage.Picks = MaxPicks;
            initMessage.SetValue(SpinKey, SpinState);
            base.InitializeStartMessage(initMessage, bonusMessage);
        }

        /// <summary>
        /// This is an iterator, so the _currentWheelIndex increments below happen only as the
        /// caller enumerates, and each message captures the index value at that moment.
        /// </summary>
        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            var stopWheelMessage = new RoundMessage(MessageResult.AddState);
            // The wheel index is captured here, before any increment below changes it.
            stopWheelMessage.DynamicActions.Add(StopWheelKey, StopWheelAnimation(response.userSelection, _currentWheelIndex));
            yield return stopWheelMessage;

            var message = new RoundMessage(MessageResult.SetWinMinimum);
            message.SetValue(WheelIndexKey, _currentWheelIndex+1);
            // WinIndex is 0 for a paying stop and 1 for a zero result.
            message.SetValue(WinIndex, response.levelAmount > 0 ? 0 : 1);
            yield return message;

            // A zero result advances to the next wheel. WheelIndex carries the finished wheel's
            // 1-based number and StepIndex the new one's, e.g. leaving index 0 sends WheelIndex 1
            // and StepIndex 2.
            if ((int) response.levelAmount == 0)
            {
                var openNextWheelAndStartItMessage = new RoundMessage(MessageResult.BonusGainSpin);
                
                openNextWheelAndStartItMessage.SetValue(WheelIndexKey, _currentWheelIndex+1);
                _currentWheelIndex++;
                
                openNextWheelAndStartItMessage.SetValue(StepIndexKey, _currentWheelIndex+1);
                openNextWheelAndStartItMessage.DynamicActions.Add(StartWheelKey, StartWheelAnimation(_currentWheelIndex));
                // These are seventeen arrow ids for the newly opened wheel, built with the
                // zero-based index, e.g. wheel_1.arrow_0 to wheel_1.arrow_16 when moving to index
                // 1.
                openNextWheelAndStartItMessage.SetValue(Arrows, Enumerable.Range(0,17).Select( i => string.Format(WheelArrowPattern, _currentWheelIndex, i)));
                yield return openNextWheelAndStartItMessage;

                // This is reached when the third wheel opens.
                if (_currentWheelIndex == 2)
                {
                    yield return new RoundMessage(MessageResult.SendBigWinUpdate);
                }

            }
            // A result equal to the unscaled mega multiplier shows the mega win and moves the
            // wheel index on once more.
            if ((int) response.levelAmount == _megaWinValue)
            {
                var megaMessage = new RoundMessage(MessageResult.ShowMegaWin);
                
                _currentWheelIndex++;

                yield return megaMessage;
            }

            // The pending queue is stopped and cleared before the finish round is sent.
            if (this.BonusGameState == BonusState.End)
            {
                yield return new RoundMessage(MessageResult.EndBonus);
                StopMessagesQueue(true);
                ClearMessagesQuery();
                var finishMessage = GetFinishMessage(response);
                finishMessage.SetValue(WinTypeKey, GetWinState((int) response.levelAmount));
                var popupIndex = GeFinishPopupIndex((int)response.levelAmount);
                yield return new NextRoundMessage(popupIndex, finishMessage);
            }
        }

        /// <summary>
        /// Picks the finish round counted back from the last: mini and major share LastRoundIndex -
        /// 1, mega uses LastRoundIndex - 2, and any other amount the last round. Mini and major are
        /// checked first, so if mega equalled one of them the earlier branch wins.
        /// </summary>
        private int GeFinishPopupIndex(int amount)
        {
            if (amount == _miniWinValue || amount == _majorWinValue)
            {
                return MiniGameEngine.LastRoundIndex - 1;
            }

            if (amount == _megaWinValue)
            {
                return MiniGameEngine.LastRoundIndex - 2;
            }

            return MiniGameEngine.LastRoundIndex;
        }

        /// <summary>
        /// Gives the WinType value; mega and ordinary prizes both yield an empty string.
        /// </summary>
        private string GetWinState(int amount)
        {
            if (amount == _miniWinValue)
            {
                return "mini";
            }

            if (_majorWinValue == amount)
            {
                return "major";
            }

            return string.Empty;
        }

        /// <summary>
        /// The number of saved choices is the number of wheels already stopped, so it becomes the
        /// active wheel index, e.g. two choices resume on wheel index 2.
        /// </summary>
        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse bonusMessage)
        {
            var userChoices = bonusMessage.GetAdditionalValueList<int>("USER_CHOISE_IN_NEW_LEWEL");
            _currentWheelIndex = userChoices.Count;

            var mainMessage = new RoundMessage(MessageResult.AddState);
            
            InitializeStartMessage(mainMessage, bonusMessage);


            // Overwrites the StartWheel action set by InitializeStartMessage so the stopped wheels
            // are placed on their sectors before the current one spins.
            mainMessage.DynamicActions[StartWheelKey] = RestoreWheel(userChoices);
            mainMessage.SetValue(SpinKey, "default");

            var wheelRestoreMessage = new RoundMessage(MessageResult.StartBonus);
            wheelRestoreMessage.SetValue(StepIndexKey, _currentWheelIndex+1);
            // WheelDim lists the 1-based numbers of the finished wheels, e.g. 1 and 2 after two
            // choices.
            wheelRestoreMessage.SetValue(WheelDim, Enumerable.Range(1, _currentWheelIndex));
            RestoreMessages.Add(wheelRestoreMessage);

            return new NextRoundMessage(0, mainMessage);
        }

        /// <summary>
        /// Targets scene object wheel_{index+1} with that wheel's sector count and lug offset, e.g.
        /// index 0 gives wheel_1, 36 sectors and 260. Without a scene it returns null.
        /// </summary>
        private RotationController CreateRotationController(GameComponent scene, int wheelIndex)
        {

            if (scene == null)
            {
                return null;
            }

            return new RotationController(
                new SceneObjectRotateableAdapter(scene.FindById($"{string.Format(WheelPattern, wheelIndex+1)}")), null,
                _wheelSectorsCount[wheelIndex], _lugOffsetAngle[wheelIndex], scene.Game.FramePulse, 2f);
        }

        private AbstractAction StartWheelAnimation(int wheelIndex)
        {
            // Deferred so the wheel spins only when the action runs against the current round's
            // scene.
            return new FuncIntervalAction(() => StartWheel(wheelIndex), true);
        }

        private void StartWheel(int wheelIndex)
        {
            var scene = MiniGameEngine.CurrentRound.Scene;
            if (scene == null)
            {
                return;
            }

            // Replaces the active controller, so OnRoundFramePulsate and the stop sequence act
            // only on the latest wheel.
            _currentRotationController = CreateRotationController(scene, wheelIndex);
            
            _currentRotationController?.Start(1000);

            // The background and spin sound states use the 1-based wheel number.
            scene.BfSearch(BgSound)?.PostStateMachineEvent(string.Format(BgSoundStatePattern, wheelIndex+1));

            scene.BfSearch(WheelSpinSound)?.PostStateMachineEvent(string.Format(SpinStatePattern, wheelIndex+1));
        }

        /// <summary>
        /// Places each already-chosen wheel on its saved sector with controllers that are not kept,
        /// then spins the next one, e.g. choices [5, 3] set wheel_1 to 5 and wheel_2 to 3 and spin
        /// index 2.
        /// </summary>
        private AbstractAction RestoreWheel(List<int> userChoices)
        {
            return new FuncIntervalAction( () =>
            {
                var currentTopIndex = 0;
                
                foreach (var choice in userChoices)
                {
                    var rotationController = CreateRotationController(MiniGameEngine.CurrentRound.Scene, currentTopIndex++);
                    rotationController?.SetStoppedSector(choice);
                }

                StartWheel(currentTopIndex);

            }, true);
        }


        

        /// <summary>
        /// The wait action holds the sequence open until StopAsync completes, or it is skipped at
        /// once when there is no controller. The Stopping handler removes itself after its first
        /// call, so the stop sound is scheduled once per stop.
        /// </summary>
        private AbstractIntervalAction StopWheelAnimation(int sectorToStop, int wheelIndex)
        {
            var waitAction = new WaitAction();
            // It is declared before it is assigned so the lambda can unsubscribe itself.
            Action<float> onStopping = null;
            onStopping = t =>
            {
                OnWheelStopping(t, wheelIndex);
                if (_currentRotationController != null)
                {
                    _currentRotationController.Stopping -= onStopping;
                }
            };
            return new SequenceInterval(
                    new FuncIntervalAction( () =>
                        {
                            if (_currentRotationController != null)
                            {
                                _currentRotationController.Stopping += onStopping;
                                _currentRotationController.StopAsync(sectorToStop, 0).ContinueWith(t => waitAction.Skip = true);
                                
                            }
                            else
                            {
                                waitAction.Skip = true;
                            }  
                            
                        }, true),
                waitAction
                );
        }

        /// <summary>
        /// Advances the active controller each frame; Start subscribes it.
        /// </summary>
        private void OnRoundFramePulsate(float time)
        {
            _currentRotationController?.Update(time);
        }

        /// <summary>
        /// Subtracts the stop sound state's duration from the time given by Stopping. Any time left
        /// delays the sound, e.g. 3 minus a 1.2 second state waits 1.8; otherwise the sound posts
        /// at once.
        /// </summary>
        private void OnWheelStopping(float time, int wheelIndex)
        {
            if (MiniGameEngine.CurrentRound == null)
            {
                return;
            }

            var sound = MiniGameEngine.CurrentRound.Scene.BfSearch(WheelSpinSound);
            var state = string.Format(StopStatePattern, wheelIndex + 1);
            var duration = time - sound.FindStateDuration(state);
            if (duration > 0)
            {
                _gameTimer = new GameTimer(duration);
                Action onElapsed = null;
                // The handler fires once: after posting it detaches and stops its timer.
                onElapsed = () =>
                {
                    sound.PostStateMachineEvent(state);    
                    _gameTimer.Elapsed -= onElapsed;
                    _gameTimer.Stop();
                };
                _gameTimer.Elapsed += onElapsed;
            }
            else
            {
                sound.PostStateMachineEvent(state);
            }
        }
        

        /// <summary>
        /// The frame pulse is hooked only if a round exists at this point.
        /// </summary>
        public override void Start()
        {
            if (MiniGameEngine.CurrentRound != null)
            {
                MiniGameEngine.CurrentRound.Scene.Game.FramePulse.FramePulsate += OnRoundFramePulsate;
            }
            base.Start();
        }

        public override void Stop()
        {
            
            if (MiniGameEngine.CurrentRound != null)
            {
                MiniGameEngine.CurrentRound.Scene.Game.FramePulse.FramePulsate -= OnRoundFramePulsate;
            }
            
            // Releases the active controller and any pending stop-sound timer before the base
            // stop.
            _currentRotationController?.Dispose();
            _gameTimer?.Stop();
            base.Stop();
        }
    }
}
