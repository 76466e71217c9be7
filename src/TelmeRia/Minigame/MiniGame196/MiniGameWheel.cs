/*
 * Drives a chain of wheels. InitializeStartMessage builds WheelData for every wheel in the
 * response, sends the main wheel's sectors, and marks the main wheel as the one to spin. Each
 * ConvertResponseToMessage yields one message with start and stop animations for that wheel. It
 * then switches _wheelToStart to response.wheelId and adds an action that loads the switched-to
 * wheel's scene hidden. When the helper raises WheelStopped, OnWheelStopped either reveals that
 * scene with a Next button that triggers another selection, or, once the bonus has ended, queues
 * ShowResults. ShowResults starts the second bonus or sends the jackpot or coins finish popup.
 */
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Interface;
using MinigameEngine.Infrastructure.Messaging;
using TelmeRia.Minigame.MiniGame153;
using Slots.Common.API.Model.Machine;
using System;
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Minigame.MiniGame196.Data;
using TelmeRia.Minigame.MiniGame196.StateParsers;
using TelmeRia.Minigame.MiniGame196.StateProovider;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Slot.SlotCommon.Slot196;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;

namespace TelmeRia.Minigame.MiniGame196
{
    public class MiniGameWheel : MiniGameBase<MiniGame196BonusLevelResponse>
    {
        private const int MainWheelId = 0;
        private const string SpinAnimationName = "SpinAnimation";
        private const string SpinSoundName = "SpinSound";
        private readonly Action _bonusEndAction;
        private readonly Action _secondBonusStartAction;
        private readonly int _coinsFinalPopupIndex;
        private readonly int _jackpotFinalPopupIndex;
        /// <summary>
        /// The wheel whose animations the next response drives. ConvertResponseToMessage replaces
        /// it only after those animations are built.
        /// </summary>
        private IWheelData _wheelToStart;

        private IWheelData MainWheel => GetWheel(MainWheelId);
        /// <summary>
        /// First throws if no collected wheel has this id.
        /// </summary>
        private IWheelData GetWheel(int id) => _wheels.First(x => x.WheelId == id);
        public override bool IsIdleAnimationSupported => false;

        private readonly WheelHelper<MiniGame196BonusLevelResponse> _wheelHelper = new WheelHelper<MiniGame196BonusLevelResponse>();
        private readonly IPrizeStateProvider<IBonusPrizeMessage> _prizeStateProvider = new PrizeStateProvider();
        /// <summary>
        /// CollectWheels fills this and nothing clears it, so repeated initialisation appends more
        /// entries, and GetWheel returns the earliest match.
        /// </summary>
        private readonly List<IWheelData> _wheels = new List<IWheelData>();

        /// <summary>
        /// Ids 1 and 2 share one scene path. An id missing from this map makes CollectWheels throw,
        /// because it looks up entries with First.
        /// </summary>
        private readonly IReadOnlyDictionary<int, string> _wheelIdToBonusRoundMapping = new Dictionary<int, string>
        {
            {0, "bonus/wheel_main/scene.object" },
            {1, "bonus/wheel_multiplier/scene.object" },
            {2, "bonus/wheel_multiplier/scene.object" },
            {3, "bonus/wheel_jackpot/scene.object" },
            {4, "bonus/wheel_bonus/scene.object" }
        };

        public MiniGameWheel(double bet, Slot196Config config, IMiniGame miniGameEngine, List<IMessageCore> restoreMessages, MinigameResourceManager resourceManager, Func<BonusState> bonusGameStateFunc, Func<int, SelectionEventArgs> getSelectionArgsFunc, Action<object, SelectionEventArgs> onUserSelectionFunc, Action bonusEndAction, Action secondBonusStartAction, int coinsFinalPopupIndex, int jackpotFinalPopupIndex) : base(bet, config, miniGameEngine, restoreMessages, resourceManager, bonusGameStateFunc, getSelectionArgsFunc, onUserSelectionFunc)
        {
            _bonusEndAction = bonusEndAction;
            _secondBonusStartAction = secondBonusStartAction;
            _coinsFinalPopupIndex = coinsFinalPopupIndex;
            _jackpotFinalPopupIndex = jackpotFinalPopupIndex;
            // Subscribed once for the lifetime of this object; every WheelStopped raised by the
            // helper reaches OnWheelStopped.
            _wheelHelper.WheelStopped += OnWheelStopped;
        }

        private WheelInfo GetMainWheelInfo()
        {
            return new WheelInfo()
            {
                Index = MainWheelId,
                StartDuration = CustomConfig.Wheels.Wheel1StartDuration,
                StopDuration = CustomConfig.Wheels.Wheel1StopDuration,
                RotationDuration = CustomConfig.Wheels.Wheel1RotationDuration,
                RotationFrequency = CustomConfig.Wheels.Wheel1RotationFrequency,
                Properties = new Dictionary<string, object>
                {
                    {SpinAnimationName, "spin_effect_outer"},
                    {SpinSoundName, "outer_wheel_spin_sound"}
                }
            };
        }

        /// <summary>
        /// The Index is 1 for every non-main wheel, whatever its id, and all of them share the
        /// second-wheel timings.
        /// </summary>
        private WheelInfo GetSlaveWheelInfo()
        {
            return new WheelInfo()
            {
                Index = 1,
                StartDuration = CustomConfig.Wheels.Wheel2StartDuration,
                StopDuration = CustomConfig.Wheels.Wheel2StopDuration,
                RotationDuration = CustomConfig.Wheels.Wheel2RotationDuration,
                RotationFrequency = CustomConfig.Wheels.Wheel2RotationFrequency,
                Properties = new Dictionary<string, object>
                {
                    {SpinAnimationName, "spin_effect_inner"},
                    {SpinSoundName, "inner_wheel_spin_sound"}
                }
            };
        }

        private void CollectWheels(MiniGame196BonusLevelResponse response)
        {
            foreach (var wheelMessage in response.greeksGodsWheelMessages)
            {
                var wheelId = wheelMessage.id;
                var wheelInfo = wheelId == MainWheelId ? GetMainWheelInfo() : GetSlaveWheelInfo();
                var roundPath = _wheelIdToBonusRoundMapping.First(x => x.Key == wheelId).Value;
                // Each WheelData gets the full wheel message list and finds its own entry by id.
                var wheelData = new WheelData(
                    wheelId,
                    roundPath,
                    wheelInfo,
                    _prizeStateProvider,
                    response.bonusPrizeMessages,
                    response.greeksGodsWheelMessages);
                _wheels.Add(wheelData);
            }
        }

        public override void InitializeStartMessage(IRoundMessage initMessage, MiniGame196BonusLevelResponse response)
        {
            CollectWheels(response);
            SetWheelParametersToMessage(initMessage, MainWheel);
            _wheelToStart = MainWheel;
            // One pick means one spin of the main wheel.
            initMessage.Picks = 1;
        }

        private void SetWheelParametersToMessage(IRoundMessage message, IWheelData wheel)
        {
            message.SetValue("WheelSectorsIndexes", wheel.WheelSectorIndexes);
            message.SetValue("WheelSectorsValues", wheel.WheelSectorStrings);
            message.SetValue("WheelSectorsStates", wheel.WheelSectorStates);
        }

        public override INextRoundMessage CreateRestoreMessages(MiniGame196BonusLevelResponse restore)
        {
            var initMessage = new RoundMessage(MessageResult.BaseGame);
            InitializeStartMessage(initMessage, restore);
            // Restore rebuilds the wheels, then takes the first saved choice as userSelection;
            // FirstOrDefault yields 0 when there is none.
            List<int> choices = restore.GetAdditionalValueList<int>("USER_CHOISE_IN_NEW_LEWEL");
            restore.userSelection = choices.FirstOrDefault();

            RestoreMessages.Add(new RoundMessage(MessageResult.BaseGame) { Result = MessageResult.End });
            // AddRange enumerates the iterator immediately, so _wheelToStart already moves to the
            // response's wheel during restore.
            RestoreMessages.AddRange(ConvertResponseToMessage(restore, restore.userSelection));
            initMessage.Picks = 0;
            initMessage.SelectionArgs = GetSelectionArgs(0);
            return new NextRoundMessage(0, initMessage);
        }

        public override IEnumerable<IMessageCore> ConvertResponseToMessage(MiniGame196BonusLevelResponse response, int localSelection)
        {
            var message = new RoundMessage(MessageResult.BaseGame);
            // These animations must be built from the current wheel before the reassignment below;
            // swapping the order would animate the next wheel instead.
            message.DynamicActions.Add("StartWheel",
                _wheelHelper.GetStartWheelAnimation(_wheelToStart.WheelInfo, response, MiniGameEngine));

            message.DynamicActions.Add("StopWheel",
                _wheelHelper.GetStopWheelAnimation(_wheelToStart.WheelInfo, response.userSelection));

            // This copies the spin animation and sound names for the spinning wheel into the
            // message.
            foreach (var kvp in _wheelToStart.WheelInfo.Properties)
            {
                message.SetValue(kvp.Key, kvp.Value);
            }

            // response.wheelId names the wheel shown next. ShowResults later uses the same id to
            // find the won sector's type.
            _wheelToStart = GetWheel(response.wheelId);

            // The action is only built here; the scene is loaded when the engine plays it.
            message.DynamicActions.Add("LoadNextWheel",
                GetLoadNextWheelAction(_wheelToStart));

            yield return message;
        }

        private void ShowResults(MiniGame196BonusLevelResponse response)
        {

            if (response.bonus)
            {
                _secondBonusStartAction();
            }
            else
            {
                // userSelection is used as a sector index into that wheel; an index outside its
                // sector list throws.
                bool isJackpot = (GetWheel(response.wheelId).WheelSectorTypes[response.userSelection] == BonusPrizeType.Jackpot);
                var nextMessageIndex = isJackpot ? _jackpotFinalPopupIndex : _coinsFinalPopupIndex;
                var finishMessage = GetFinishMessage(response);
                var finishRoundMessage = new NextRoundMessage(nextMessageIndex, finishMessage);
                // The finish popup is sent before the end callback runs.
                MiniGameEngine.ProceedMessage(finishRoundMessage);
                _bonusEndAction();
            }
        }

        private AbstractIntervalAction GetLoadNextWheelAction(IWheelData wheel)
        {
            if (BonusGameState == BonusState.End)
            {
                // No scene is loaded once the bonus has ended; in that case OnWheelStopped takes
                // the branch that does not touch WheelScene.
                return new EmptyIntervalAction(0);

            }
            else
            {
                return new FuncIntervalAction(() =>
                {
                    wheel.WheelScene = LoadWheelScene(wheel.MappedBonusScenePath);
                });
            }
        }

        private GameComponent LoadWheelScene(string path)
        {
            // The scene is drawn at order 100, stays hidden until OnWheelStopped shows it, and is
            // attached under the current round's scene.
            var wheelScene = ResourceManager.LoadScene(path, "root");
            wheelScene.DrawOrder = 100;
            wheelScene.Hidden = true;
            MiniGameEngine.CurrentRound.Scene.AddChild(wheelScene);
            return wheelScene;
        }

        private void OnWheelStopped(WheelInfo wheel, MiniGame196BonusLevelResponse response)
        {
            // The bonus state is read when the wheel stops, not when the spin message was built.
            if (BonusGameState != BonusState.End)
            {
                // WheelScene is set by the LoadNextWheel action, which has to have run before this
                // point.
                _wheelToStart.WheelScene.Hidden = false;
                var nextWheelMessage= new RoundMessage(MessageResult.RestoreBaseGame);
                SetWheelParametersToMessage(nextWheelMessage, _wheelToStart);
                nextWheelMessage.DynamicActions.Add("NextButtonClick", new FuncIntervalAction(() => {
                    // Pressing Next raises a user selection with zeros, which requests the next
                    // spin.
                    OnUserSelection?.Invoke(this, new SelectionEventArgs(0, 0));
                }));
                MiniGameEngine.ProceedMessage(nextWheelMessage);
            }
            else
            {
                var message = new RoundMessage(MessageResult.UserSelection);
                message.DynamicActions.Add("ShowResults", new FuncIntervalAction(() => { ShowResults(response); }));
                MiniGameEngine.ProceedMessage(message);
            }
        }

        public override IRoundMessage GetFinishMessage(MiniGame196BonusLevelResponse response, string formula = null)
        {
            IRoundMessage roundMessage = base.GetFinishMessage(response, formula);
            // The third formula argument is the value of the prize at position levelAmount in
            // bonusPrizeMessages, cast to int, so it is indexed by position and not by id. For
            // example, a value of 3.0 gives 3.
            formula = BonusHelper.GetFinishFormula(response.totalWin, response.totalbet, (int)response.bonusPrizeMessages[(int)response.levelAmount].value);
            roundMessage.SetValue("WinState", JackpotStateParser.GetJackpotState(response.userSelection));
            roundMessage.SetValue("FinishFormula", formula);
            return roundMessage;
        }
    }
}
