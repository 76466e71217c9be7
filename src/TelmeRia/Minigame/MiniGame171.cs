/*
 * Runs a bonus wheel minigame with up to three wheels, where the bonus game id picks the first
 * wheel and landing on an upgrade sector moves play to the next one. CreateLoadingScreen fills a
 * queue of wheel configs, and this must happen before InitializeStartMessage or
 * CreateRestoreMessages, since those Dequeue and Peek from it. Initialize finds the scene nodes
 * and plays the intro. Each spin response becomes a message with a timed action that starts a
 * rotation controller and stops it on the server-chosen sector. When the wheel stops,
 * OnWheelStopped posts the win, upgrades the wheel when needed, and either shows the finish popup
 * or re-enables the button.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.BellGame.UI;
using TelmeRia.Minigame.MiniGamePluginV3;
using TelmeRia.Shared;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.SlotCommon.Slot106;
using TelmeRia.Slot.SlotCommon.Slot171;
using MinigameEngine.Core.Messaging;
using MinigameEngine.Infrastructure.Messaging;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Models;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Machines;
using Slots.Common.Slot;

namespace TelmeRia.Minigame
{
    public class MiniGame171 : MiniGamePluginV3<BonusLevelResponse, Slot171Config>
    {
        private const string TotalWin = "TotalWin";
        private const string WinBoxState = "WinBoxState";
        private const int MinorJackpotBonusGameId = 0;
        private const int MajorJackpotBonusGameId = 16;
        private const int MegaJackpotBonusGameId = 17;
        private const int WinPopupIndex = 1;
        private const int CoinsWinPopupState = 3;
        private const int WheelsMaxCount = 3;
        private const int WheelUpgradeDelay = 500;
        private const float IpadOffsetY = 43f;
        private const float IpadFadeObjectOffsetX = 47f;
        private const float IpadFadeObjectScaleX = 1.08f;

        /// <summary>
        /// Maps a bonus game id to the index of the first wheel in play. For example, id 16 starts
        /// at wheel 1. An id not in the map throws KeyNotFoundException in InitializeWheels and
        /// GetWheelId.
        /// </summary>
        private static readonly Dictionary<int, int> WheelIndexes = 
            new Dictionary<int, int> { { MinorJackpotBonusGameId, 0 }, { MajorJackpotBonusGameId, 1 }, { MegaJackpotBonusGameId, 2 } };

        /// <summary>
        /// The front of the queue is the wheel in play; PrepareNextWheel and GetWheelRotateMessage
        /// Peek it, and an upgrade dequeues it.
        /// </summary>
        private readonly Queue<WheelInfo> _wheels = new Queue<WheelInfo>();
        private readonly Slot171MiniGameHelper _helper = new Slot171MiniGameHelper();
        private ActionActivator _actionActivator;
        private ControlNode[] _wheelObjects;
        private ControlNode _arrow;
        private ControlNode _wheelTickSound;
        private ControlNode _spinEffect;
        private ControlNode _winEffect;
        private ButtonNode _button;
        private IList<int> _upgradeSectors;
        private IList<int> _prizeTypes;
        private readonly int _bonusGameId;
        /// <summary>
        /// Rotation offset passed to each new controller, so a spin starts where the last one
        /// landed; it is set after every stop and reset to 0 when the wheel is upgraded.
        /// </summary>
        private float _offset;
        private double _totalWin;
        /// <summary>
        /// Index into _wheelObjects, computed as the entry wheel index plus the bonus level.
        /// </summary>
        private int _currentWheelId;

        public MiniGame171(
            IGameService gameService,
            MinigameStartParams startParams,
            int subGameId,
            SlotsGame game)
            : base(subGameId, gameService, startParams, game)
        {
            // StartRound carries the bonus game id here, which is used as the key into
            // WheelIndexes.
            _bonusGameId = startParams.StartRound;
        }

        public override void CreateLoadingScreen()
        {
            _actionActivator = new ActionActivator(SlotsGame.FramePulse, null);
            InitializeWheels();
        }

        private void InitializeWheels()
        {
            // The do-while enqueues the wheels from the start index through index 2. For example,
            // a start index of 1 enqueues wheels 1 and 2. Each config entry is cloned before its
            // handler is set.
            var wheelIdx = WheelIndexes[_bonusGameId];
            do
            {
                var wheel = CustomConfig.BonusGameWheelInfos[wheelIdx].Clone();
                wheel.SectorChanged = WheelSectorChanged;
                _wheels.Enqueue(wheel);
                ++wheelIdx;
            }
            while (wheelIdx < WheelsMaxCount);
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse response)
        {
            // bonusLevel counts the upgrades already passed. For example, with id 0 and bonusLevel
            // 1 the current wheel is 1, and RemoveWheels drops one wheel so that Peek returns
            // wheel 1.
            _currentWheelId = GetWheelId(response.bonusLevel);
            RemoveWheels((int)response.bonusLevel);
            PrepareNextWheel(initMessage, response);
        }

        protected override void OnRoundReady(object sender, RoundReadyEventArgs e)
        {
            // A round that comes back with no result leaves the start button disabled.
            if (e.RoundContext.Result == MessageResult.None)
                _button.Disabled = true;
        }

        public override void Initialize()
        {
            var baseScene = MiniGameEngine.CurrentRound.Scene as ControlNode;

            // On iPad the whole scene moves down by 43. The fade node moves left by 47 and up by
            // 43 to offset that shift, and is widened by a factor of 1.08.
            if (Utils.IsIPad)
            {
                var gameTransformModel = baseScene.TransformModel;
                gameTransformModel.Position = new Vector2D(gameTransformModel.PositionX, gameTransformModel.PositionY + IpadOffsetY);

                var fadeTransformModel = baseScene.FindById<AbstractNode>("fade").TransformModel;
                fadeTransformModel.Position = new Vector2D(
                    fadeTransformModel.PositionX - IpadFadeObjectOffsetX, 
                    fadeTransformModel.PositionY - IpadOffsetY);
                fadeTransformModel.Scale = new Vector2D(fadeTransformModel.ScaleX * IpadFadeObjectScaleX, fadeTransformModel.ScaleY);
            }

            _arrow = baseScene.FindById<ControlNode>("arrow");
            _wheelTickSound = baseScene.FindById<ControlNode>("wheel_spin_sound");
            _spinEffect = baseScene.FindById<ControlNode>("spin_effect");
            _winEffect = baseScene.FindById<ControlNode>("win_anim");
            _button = baseScene.FindById<ButtonNode>("start_button");

            // The wheel nodes are named wheel_0 to wheel_2, using the same indexes as the values
            // in WheelIndexes.
            _wheelObjects = new ControlNode[WheelsMaxCount];
            for (var i = 0; i < WheelsMaxCount; i++)
                _wheelObjects[i] = baseScene.FindById<ControlNode>($"wheel_{i}");

            ShowCurrentWheel();
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse response)
        {
            // A restore builds a Bonus round through the same path as the start message and wraps
            // it with round index 0.
            var round = new RoundMessage(MessageResult.Bonus);
            InitializeStartMessage(round, response);
            return new NextRoundMessage(0, round);
        }

        private AbstractIntervalAction GetWheelStartAnimation()
        {
            var actions = new List<AbstractIntervalAction>();
            actions.Add(new FuncIntervalAction(SetArrow));
            actions.Add(new DelayAction(1000f));
            // Plays "start" on each wheel from the last one down to the current one, waiting for
            // each animation's length. For example, with current wheel 1 it plays wheel 2, then
            // wheel 1. After that the sequence announces the jackpot, shows the current wheel and
            // enables the button.
            for (var i = WheelsMaxCount - 1; i >= _currentWheelId; --i)
            {
                // The loop variable is copied so that each lambda captures its own index rather
                // than the shared loop variable.
                var index = i;
                actions.Add(new FuncIntervalAction(() => StartWheelAnimation(index, "start")));
                actions.Add(new DelayAction(_wheelObjects[index].GetAnimation("start").DurationInMilliseconds));
            }
            actions.Add(new FuncIntervalAction(() => EventAggregator.SendMessage(new Slot171Events.BonusJackpotChange(_currentWheelId))));
            actions.Add(new FuncIntervalAction(() => StartWheelAnimation(_currentWheelId, "show")));
            actions.Add(new FuncIntervalAction(() => EnableButton(true)));
            return new SequenceInterval(actions);
        }

        private void ShowCurrentWheel()
        {
            _actionActivator.Action = GetWheelStartAnimation();
            _actionActivator.Start();
        }

        private void StartWheelAnimation(int wheelId, string state)
        {
            _wheelObjects[wheelId].PostStateMachineEvent(state);
        }

        private Task StartWheelAnimationAsync(int wheelId, string state)
        {
            return _wheelObjects[wheelId].PostStateMachineEventAsync(state);
        }

        private void SetArrow()
        {
            _arrow.PostStateMachineEvent($"arrow_{_currentWheelId}");
        }

        private void EnableButton(bool enable)
        {
            _button.Disabled = !enable;
            _button.PostStateMachineEvent(enable ? "up" : "dis");
        }

        private int GetWheelId(long bonusLevel)
        {
            // For example, id 16 (index 1) with bonusLevel 1 gives wheel 2.
            return (int)(WheelIndexes[_bonusGameId] + bonusLevel);
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            // Resets the win effect and locks the button before the spin, then yields exactly one
            // rotate message.
            _winEffect.PostStateMachineEvent("default");
            EnableButton(false);
            yield return GetWheelRotateMessage(response);
        }

        private RoundMessage GetWheelRotateMessage(BonusLevelResponse response)
        {
            var wheel = _wheels.Peek();
            return new RoundMessage(MessageResult.Bonus)
            {
                DynamicActions =
                {
                    { "StartWheel", (AbstractAction)GetWheelAnimation(response, wheel) }
                }
            };
        }

        private AbstractIntervalAction GetWheelAnimation(BonusLevelResponse response, WheelInfo wheel)
        {
            // The sequence starts the spin effect and the controller, waits the start and rotation
            // durations, ends the effect, stops on the result sector, and then waits the stop
            // duration.
            return new SequenceInterval(
                new FuncIntervalAction(() =>
                {
                    _spinEffect.PostStateMachineEvent("anim");
                    wheel.Controller = CreateRotationController(wheel);
                    wheel.Controller.Start(wheel.StartDuration, wheel.RotationFrequency);
                    wheel.Controller.WheelStopped += () => OnWheelStopped(response, wheel);
                    wheel.Controller.SectorChanged += wheel.SectorChanged;
                }, 
                    false),
                new DelayAction(wheel.StartDuration),
                new DelayAction(wheel.RotationDuration),
                new FuncIntervalAction(() => _spinEffect.PostStateMachineEvent("default"), false), 
                new FuncIntervalAction(() =>
                {
                    // The helper converts the server's userSelection into the sector argument that
                    // the controller's Stop takes.
                    var controllerSector = _helper.GetSectorForController(response.userSelection, wheel.SectorsCount);

                    wheel.Controller.Stop(controllerSector, wheel.StopDuration, out _);
                }, 
                    false), 
                new DelayAction(wheel.StopDuration));
        }

        private IWheelController CreateRotationController(WheelInfo wheel)
        {
            // The controller rotates the wheel_content child of the wheel node, starting from the
            // stored _offset.
            return new RobinHoodWheelController((GameComponent)_wheelObjects[wheel.Index].FindById("wheel_content"), wheel.SectorsCount, _offset);
        }

        private async void OnWheelStopped(BonusLevelResponse response, WheelInfo wheel)
        {
            // Returns without posting anything when no engine is set.
            if (MiniGameEngine == null) 
                return;

            var win = response.userSelection;
            // Stored so that the next controller on the same wheel starts from the sector that was
            // just landed.
            _offset = _helper.GetOffsetForWheelSector(wheel, win);
            _totalWin = response.totalWin;

            var round = new RoundMessage(MessageResult.Win);
            round.SetValue(TotalWin, _totalWin.ToCommaSeparatedString());
            round.SetValue(WinBoxState, _totalWin > 0 ? "win" : "default");
            round.SetValue("WinItem", $"wheel_{wheel.Index}.sector_{win}_win");
            // The win sound state is chosen by the prize type of the landed sector, taken from
            // response.values.
            round.SetValue("WinSoundState", $"win_{_prizeTypes[win]}");
            MiniGameEngine.ProceedMessage(round);

            // Sectors of MinorJackpot type mark an upgrade. The upgrade is awaited so the
            // end-of-game check below runs only after the next wheel is shown.
            if (_upgradeSectors.Contains(win))
            {
                await UpgradeWheelAsync(response);
            }

            if (BonusGameState == BonusState.End)
            {
                // A non-negative multiplayer marks a jackpot win; the popup state is then the
                // current wheel id, otherwise it is 3, the coins popup.
                var isJackpotWin = response.multiplayer >= 0;

                MiniGameEngine.ProceedMessage(new RoundMessage(MessageResult.Restore));

                var finishMessage = GetFinishMessage(response);
                finishMessage.SetValue("WinPopupState", isJackpotWin ? _currentWheelId : CoinsWinPopupState);
                // The finish total uses bonusWinSum when it is positive and falls back to the
                // running totalWin otherwise.
                finishMessage.SetValue(TotalWin, (response.bonusWinSum > 0 ? response.bonusWinSum : _totalWin).ToCommaSeparatedString());
                MiniGameEngine.ProceedMessage(new NextRoundMessage(WinPopupIndex, finishMessage));

                if (isJackpotWin)
                    EventAggregator.SendMessage(new Slot171Events.BonusJackpotWin(_currentWheelId));
            }
            else
            {
                EnableButton(true);
            }
        }

        private async Task UpgradeWheelAsync(BonusLevelResponse response)
        {
            // Waits 500 ms so the win on the old wheel stays visible before the wheels swap.
            await Task.Delay(WheelUpgradeDelay);

            // Dequeues the finished wheel and detaches its handlers; the new front of the queue is
            // what PrepareNextWheel Peeks.
            ClearWheel(_wheels.Dequeue());

            _offset = 0f;

            var message = new RoundMessage(MessageResult.WheelUpgrade);
            PrepareNextWheel(message, response);
            MiniGameEngine.ProceedMessage(message);

            await _winEffect.PostStateMachineEventAsync("default");
            // The old wheel is hidden before _currentWheelId is recomputed, because the id changes
            // to the next wheel using the upgraded bonusLevel.
            await StartWheelAnimationAsync(_currentWheelId, "hide");

            _currentWheelId = GetWheelId(response.bonusLevel);

            EventAggregator.SendMessage(new Slot171Events.BonusJackpotChange(_currentWheelId));

            SetArrow();
            await StartWheelAnimationAsync(_currentWheelId, "show");
        }

        private void PrepareNextWheel(IRoundMessage message, BonusLevelResponse response)
        {
            _totalWin = response.totalWin;
            var wheel = _wheels.Peek();

            // The prize type for each sector index, which OnWheelStopped also reads for the landed
            // sector.
            _prizeTypes = response.values;
            var sectorsIndexes = new List<string>();
            var sectorsValues = new List<string>();
            _upgradeSectors = new List<int>();
            // MiniJackpot and MajorJackpot sectors get a label path and a prize string.
            // MinorJackpot sectors are recorded as upgrade sectors. Other types get neither. Both
            // values and bonusGamePrizes are indexed up to SectorsCount.
            for (var i = 0; i < wheel.SectorsCount; i++)
            {
                var valueType = _prizeTypes[i];
                if (valueType == (int) SectorResultType.MiniJackpot ||
                    valueType == (int) SectorResultType.MajorJackpot)
                {
                    sectorsIndexes.Add($"wheel_{wheel.Index}.sector_{i}.prize");
                    var value = (long) response.bonusGamePrizes[i];
                    sectorsValues.Add(_helper.GetPrizeString(value));
                }
                else if (valueType == (int) SectorResultType.MinorJackpot)
                {
                    _upgradeSectors.Add(i);
                }
            }

            message.SetValue("WheelSectorsIndexes", sectorsIndexes);
            message.SetValue("WheelSectorsValues", sectorsValues);
            message.SetValue(TotalWin, _totalWin.ToCommaSeparatedString());
            message.SetValue(WinBoxState, _totalWin > 0 ? "win" : "default");
            // Each round allows one pick.
            message.Picks = 1;
        }

        private void RemoveWheels(int bonusLevel)
        {
            // Dequeues bonusLevel wheels; a level of 0 removes none.
            for (var i = 0; i < bonusLevel; i++) 
                ClearWheel(_wheels.Dequeue());
        }

        private void ClearWheel(WheelInfo info)
        {
            // Drops the tick handler and controller references held by the wheel info.
            info.SectorChanged = null;
            info.Controller = null;
        }

        private void WheelSectorChanged(int sector)
        {
            // Resets to "default" before posting "spin_1" so the tick sound plays again on each
            // sector change.
            _wheelTickSound.PostStateMachineEvent("default");
            _wheelTickSound.PostStateMachineEvent("spin_1");
        }

        public override void Stop()
        {
            // Detaches every wheel still queued and stops the intro action if it was created,
            // before the base stop runs.
            foreach (var wheel in _wheels)
                ClearWheel(wheel);

            _actionActivator?.Stop();

            base.Stop();
        }
    }
}
