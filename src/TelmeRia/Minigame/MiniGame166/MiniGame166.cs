/*
 * Runs a bonus wheel minigame driven by server responses. Initialize finds the wheel nodes and
 * builds _wheel. InitializeStartMessage turns the first response into the opening round message:
 * sector states, coin values and spins left. Each later response becomes one rotate message whose
 * StartWheel and StopWheel actions spin and stop the wheel. When the controller reports the stop,
 * OnWheelStopped sorts the level amount into a jackpot, coins or picks win, posts the matching
 * message, and at BonusState.End posts the closing messages. _spinsLeft, _totalWin, _offset and
 * _currentJackpotIndex carry state from spin to spin, and _stateProvider must be set by
 * InitializeStartMessage before any wheel stop is handled.
 */
namespace TelmeRia.Minigame.MiniGame166
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using TelmeRia.Minigame.MiniGamePluginV3;
    using TelmeRia.Shared;
    using TelmeRia.Shared.Slot.Events;
    using TelmeRia.Slot.Actions;
    using TelmeRia.Slot.SlotCommon.Slot106;
    using static TelmeRia.Slot.SlotCommon.Slot144.SlotEvents;
    using TelmeRia.Slot.SlotCommon.Slot166;
    using global::ContentSystem.GameMachine;
    using global::Slots.Common;
    using global::Slots.Common.API.Model.Machine;
    using global::Slots.Common.Machines;
    using global::Slots.Common.Slot;
    using global::Slots.Common.UI.Display;
    using MinigameEngine.Core.Messaging;
    using MinigameEngine.Infrastructure.Executor.CustomAction;
    using MinigameEngine.Infrastructure.Messaging;
    using MinigameEngine.StateControl;
    using Monosyne;
    using Monosyne.Actions;
    using Monosyne.Actions.Interval;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;
    using Monosyne.Content;
    using ReelsEngine.V2ToV3Migration;

    public class MiniGame166 : MiniGamePluginV3<BonusLevelResponse, Slot166Config>
    {
        /// <summary>
        /// GetLastRoundMessage adds this to response.multiplayer to get JackpotItemsCount, so a
        /// multiplayer of 2 reports 7.
        /// </summary>
        public const int StartJackpotsId = 5;

        private const string SetWinActionKey = "SetWinAction";
        private const string FlyCoinsParticleActionKey = "FlyCoinsParticle";
        protected const string JackpotIncreaseActionKey = "JackpotIncrease";
        protected const string JackpotFlyActionKey = "JackpotFly";
        private const string IconHideActionKey = "IconHideAction";

        /// <summary>
        /// Expression-bodied, so every access searches the scene again rather than caching the
        /// node.
        /// </summary>
        private AbstractNode SlotNode =>
            TelmeRia.Shared.Utils.FindSlotScreen((AbstractNode)this.Scene);

        protected WheelInfo _wheel;
        private ContainerNode _wheelScene;
        private ContainerNode _flyHolder;
        private ControlNode _coinsParticle;
        private ControlNode _jackpotParticle;
        private ControlNode _flyCoinsTarget;
        private BitmapTextNode _winCoinsText;
        private int _spinsLeft;
        /// <summary>
        /// Wheel angle in degrees left by the last stop. OnWheelStopped sets it and
        /// GetStartWheelAnimation passes it to the next controller, so each new spin begins where
        /// the previous one ended.
        /// </summary>
        private float _offset;
        private double _startAmount;
        /// <summary>
        /// Starts at response.amount and grows by every coin prize. It is the value shown in the
        /// win_text node.
        /// </summary>
        private double _totalWin;
        private ControlNode _wheelTickSound;
        private ControlNode _firstRoundHolder;
        private ControlNode _spinEffect;
        protected WheelStateProvider _stateProvider;
        protected int _currentJackpotIndex;
        /// <summary>
        /// True only for a restored start, and cleared after the first send, so the restore event
        /// goes out at most once per instance.
        /// </summary>
        private bool _isNeedSendRestoreRapidFire;

        public MiniGame166(IGameService gameService, MinigameStartParams startParams, SlotsGame game) : base(
            166,
            gameService,
            startParams, game)
        {
            this._isNeedSendRestoreRapidFire = startParams.IsRestored;
        }

        public override void Start()
        {
            base.Start();
            // Paired with PopupIsClosed in Stop.
            EventAggregator.SendMessage(new SlotEvents.PopupIsOpened());
        }

        public override void Initialize()
        {
            base.Initialize();
            this._flyCoinsTarget = this.SlotNode.FindById<ControlNode>("win_holder");
            this._winCoinsText = this.SlotNode.FindById<BitmapTextNode>("win_text");
            // Shows the current _totalWin, which is zero unless InitializeStartMessage has already
            // set it.
            this._winCoinsText.TextRenderer.Text = this._totalWin.ToCommaSeparatedString();

            // All the wheel nodes are searched under the parent of "main_wheel", so they must live
            // beneath that parent.
            var wheelContainer = this.Scene.FindById("main_wheel").GetParent();
            this._wheelScene = wheelContainer.FindById<ContainerNode>("wheel");
            this._coinsParticle = wheelContainer.FindById<ControlNode>("fly_coins");
            this._jackpotParticle = wheelContainer.FindById<ControlNode>("fly_jackpot");
            this._flyHolder = wheelContainer.FindById<ContainerNode>("fly_placeholder");
            this._wheelTickSound = wheelContainer.FindById<ControlNode>("wheel_spin_sound");
            this._spinEffect = wheelContainer.FindById<ControlNode>("spin_effect");

            var wheelConfig = this.CustomConfig.BonusWheel;
            this._wheel = new WheelInfo
            {
                SectorsCount = wheelConfig.SectorsCount,
                StartDuration = wheelConfig.StartDuration,
                StopDuration = wheelConfig.StopDuration,
                RotationDuration = wheelConfig.RotationDuration,
                Controller = this.CreateRotationController(wheelConfig.SectorsCount),
                RotationFrequency = wheelConfig.RotationFrequency,
                SectorChanged = this.WheelSectorChanged
            };
            // A continued bonus moves the round scene into the slot's holder at once. Otherwise
            // the move waits until round 1 finishes loading.
            if (this.BonusGameState == BonusState.Continue)
            {
                this.SetWheelPosition();
            }
            else
            {
                this.MiniGameEngine.OnRoundLoaded += this.MiniGameEngineOnRoundLoaded;
            }
        }

        public override void Deinitialize()
        {
            // Matches the subscription made in Initialize for a new bonus.
            this.MiniGameEngine.OnRoundLoaded -= this.MiniGameEngineOnRoundLoaded;
            base.Deinitialize();
        }

        protected override void LoadRound(bool isRestore)
        {
            this.MiniGameEngine.LoadRound(this.StartMessage, isRestore);
        }

        protected override void InitializeStartMessage(IRoundMessage initMessage, BonusLevelResponse response)
        {
            // Sent before _currentJackpotIndex is set, with the raw multiplayer as the item count.
            this.SendRestoreRapidFire(response.multiplayer);

            this._currentJackpotIndex = response.multiplayer;

            // One index per sector, so 8 sectors give 0 through 7.
            var sectorsIndexes = Enumerable.Range(0, this.CustomConfig.BonusWheel.SectorsCount).ToList();

            var states = new List<string>();
            var coinsIndexes = new List<int>();
            var coinsValues = new List<string>();
            this._stateProvider = new WheelStateProvider(response.bonusGamePrizes);
            // States cover every sector, while coinsIndexes and coinsValues are parallel lists
            // filled only for coin sectors: coinsValues[k] belongs to sector coinsIndexes[k].
            for (int i = 0; i < this.CustomConfig.BonusWheel.SectorsCount; i++)
            {
                states.Add(this._stateProvider.GetState(i));
                if (!this._stateProvider.IsCoinsWin(i))
                {
                    continue;
                }

                coinsIndexes.Add(i);
                coinsValues.Add(this._stateProvider.GetFormatedValue(i));
            }

            initMessage.SetValue("SectorsIndexes", sectorsIndexes);
            initMessage.SetValue("SectorsStates", states);
            initMessage.SetValue("CoinsIndexes", coinsIndexes);
            initMessage.SetValue("CoinsValues", coinsValues);
            initMessage.DynamicActions.Add(IconHideActionKey, this.GetHideIconsAction());
            // bonusMaxLevel is used as the number of spins and also as the round's Picks count.
            this._spinsLeft = response.bonusMaxLevel;
            initMessage.SetValue("SpinsLeft", this._spinsLeft);
            initMessage.Picks = this._spinsLeft;
            this._startAmount = response.amount;
            // The running total restarts from the response's amount, and later coin prizes are
            // added on top of it.
            this._totalWin = this._startAmount;
        }

        private void SendRestoreRapidFire(int itemsCount)
        {
            if (!this._isNeedSendRestoreRapidFire)
            {
                return;
            }

            EventAggregator.SendMessage(new Slot166BonusRestoreEvent(itemsCount));
            this._isNeedSendRestoreRapidFire = false;
        }

        protected override INextRoundMessage CreateRestoreMessages(BonusLevelResponse response)
        {
            var startInitMessage = new RoundMessage(MessageResult.Initial);
            // Builds an ordinary initial message first, then relabels its result as WheelStopped
            // and wraps it as round 1.
            this.InitializeStartMessage(startInitMessage, response);
            startInitMessage.Result = MessageResult.WheelStopped;
            return new NextRoundMessage(1, startInitMessage);
        }

        private AbstractIntervalAction GetHideIconsAction()
        {
            return new FuncIntervalAction(() =>
            {
                // The true flag collapses the icons; Stop sends the same event with false.
                this.EventAggregator.SendMessage(new CollapseIconsEvent(this.CustomConfig.IconHideDuration, true));
            }, true);
        }

        protected override IEnumerable<IMessageCore> ConvertResponseToMessage(BonusLevelResponse response, int localSelection)
        {
            // Each response yields exactly one message, the wheel rotation.
            yield return this.GetWheelRotateMessage(response);
        }

        private void MiniGameEngineOnRoundLoaded(object sender, EventArgs e)
        {
            // Only the load of round 1 moves the scene; other rounds are ignored here.
            if (this.MiniGameEngine.CurrentRoundIndex == 1)
                this.SetWheelPosition();
        }

        private void SetWheelPosition()
        {
            var scene = this.MiniGameEngine.CurrentRound.Scene;
            // Makes the round scene visible at the origin, detaches it, reads CurrentRound.Scene
            // again, and attaches that node at the origin of the slot's "bonus_holder".
            scene.Visible = true;

            scene.GetTransformModel().Position = Vector2D.Zero;

            scene.GetParent().RemoveChild(scene);
            scene = this.MiniGameEngine.CurrentRound.Scene;
            scene.GetTransformModel().Position = Vector2D.Zero;
            this._firstRoundHolder = this.SlotNode.FindById<ControlNode>("bonus_holder");
            this._firstRoundHolder.TransformModel.Position = Vector2D.Zero;
            this._firstRoundHolder.AddChild(scene);
        }

        protected virtual RoundMessage GetWheelRotateMessage(BonusLevelResponse response)
        {
            var message = new RoundMessage(MessageResult.Initial);
            // Pre-decrement, so the message shows the spins left after this one: 3 before the spin
            // shows 2.
            message.SetValue("SpinsLeft", --this._spinsLeft);

            message.DynamicActions.Add("StartWheel", this.GetStartWheelAnimation(response, this._wheel));
            message.DynamicActions.Add("StopWheel", this.GetStopWheelAnimation(response.userSelection, this._wheel));

            return message;
        }

        protected AbstractIntervalAction GetStartWheelAnimation(BonusLevelResponse response, WheelInfo wheel)
        {
            // The controller is created when this action runs, not when the message is built. That
            // way it picks up the _offset stored by the previous stop.
            var createRotationCommand = new FuncIntervalAction(() =>
            {
                _spinEffect.PostStateMachineEvent("anim");
                wheel.Controller = this.CreateRotationController(wheel.SectorsCount, this._offset);
                this.StartWheel(response, wheel);
            }, true);

            // The action lasts StartDuration after the instant start command.
            return new SequenceInterval(createRotationCommand, new DelayAction(wheel.StartDuration));
        }

        private RobinHoodWheelController CreateRotationController(int sectorsCount, float offset = 0)
        {
            return new RobinHoodWheelController(this._wheelScene, sectorsCount, offset);
        }

        private void StartWheel(BonusLevelResponse response, WheelInfo wheel)
        {
            wheel.Controller.Start(wheel.StartDuration, wheel.RotationFrequency);
            // Handlers are attached to the controller just created, so each spin's controller
            // reports to the response of that spin.
            wheel.Controller.WheelStopped += () => this.OnWheelStopped(response);
            wheel.Controller.SectorChanged += wheel.SectorChanged;
        }

        protected AbstractIntervalAction GetStopWheelAnimation(int stopSector, WheelInfo wheel)
        {
            // Converts the server sector into the controller's counting: with 12 sectors,
            // stopSector 3 becomes 9, and 0 becomes 12 % 12 = 0.
            int sectorForController = (wheel.SectorsCount - stopSector) % wheel.SectorsCount;
            
            FuncIntervalAction stopRotationCommand = new FuncIntervalAction(() =>
            {
                wheel.Controller.Stop(sectorForController, wheel.StopDuration, out _);
            }, true);

            FuncIntervalAction setStaticEffectCommand = new FuncIntervalAction(() =>
            {
                this._spinEffect.PostStateMachineEvent("default");
            }, true);
            // Timeline: wait RotationDuration, issue the stop, wait StopDuration for the wheel to
            // settle, then return the spin effect to "default".
            return new SequenceInterval(
                new DelayAction(wheel.RotationDuration),
                stopRotationCommand,
                new DelayAction(wheel.StopDuration),
                setStaticEffectCommand);
        }

        public override void Stop()
        {
            // Null-conditional because the holder is only found in SetWheelPosition.
            this._firstRoundHolder?.RemoveAllChildren();
            this.EventAggregator.SendMessage(new CollapseIconsEvent(this.CustomConfig.IconHideDuration, false));
            this.EventAggregator.SendMessage(new SlotEvents.PopupIsClosed());
            base.Stop();
        }

        private void OnWheelStopped(BonusLevelResponse response)
        {
            var stopIndex = response.userSelection;
            // Saved so the next spin's controller starts from this sector's angle.
            this._offset = this.GetOffsetForWheelSector(stopIndex);
            // Math.Round uses round-half-to-even by default, so a levelAmount of 2.5 gives 2 and
            // 3.5 gives 4.
            long result = (int)Math.Round(response.levelAmount);

            this.ProcessWinResult(response, result);

            // End messages are posted after the win message for this stop.
            if (this.BonusGameState == BonusState.End)
            {
                this.ProcessEndMessages(response);
            }
        }

        private void ProcessWinResult(BonusLevelResponse response, long result)
        {
            // Checked in the order jackpot, coins, picks, and the first match wins. A result
            // matching none of them posts no message.
            if (this._stateProvider.IsJackpotWin(result))
            {
                this.ProcessJackpotWinResult(result);
            }
            else if (this._stateProvider.IsCoinsWin(result))
            {
                this.ProcessCoinsWinResult(response, result);
            }
            else if (this._stateProvider.IsPicksWin(result))
            {
                this.ProcessPickWinResult(response, result);
            }
        }

        protected virtual void ProcessJackpotWinResult(long result)
        {
            // The index is advanced before the fly target is chosen. An index of 2 with a result
            // of 1 flies to "fly_jackpot_3".
            this._currentJackpotIndex += (int)result;

            var flyMessage = new RoundMessage(MessageResult.JackpotEvent);
            // "win_0" for a positive result, "win_1" for zero or negative.
            flyMessage.SetValue("WinSoundState", result > 0 ? "win_0" : "win_1");

            var flyJackpotAction = this.GetFlyJackpotAction(this._currentJackpotIndex);
            flyMessage.DynamicActions.Add(JackpotFlyActionKey, flyJackpotAction);

            // The jackpot counter is raised by result only when this action runs, not when the
            // message is built.
            var increaseCounterAction = new FuncIntervalAction(() =>
            {
                this.EventAggregator.SendMessage(new Slot166IncrementJackpotEvent((int)result));
            }, true);

            flyMessage.DynamicActions.Add(JackpotIncreaseActionKey, increaseCounterAction);

            this.MiniGameEngine.ProceedMessage(flyMessage);
        }

        private void ProcessCoinsWinResult(BonusLevelResponse response, long result)
        {
            // The prize is the wheel multiplier times the total bet: 5 × 200 adds 1000 to
            // _totalWin.
            var prize = result * response.totalbet;
            this._totalWin += prize;

            var coinsMessage = new RoundMessage(MessageResult.CoinsWinEvent)
            {
                SelectedValue = response.userSelection
            };

            coinsMessage.SetValue("WinSoundState", result > 0 ? "win_0" : "win_1");
            coinsMessage.DynamicActions.Add(
                FlyCoinsParticleActionKey,
                this.GetFlyCoinsAction());

            // The total is passed by value, so the label shows the total as of this win even if
            // later wins change _totalWin.
            coinsMessage.DynamicActions.Add(SetWinActionKey, this.SetWinAction(this._totalWin));

            this.MiniGameEngine.ProceedMessage(coinsMessage);
        }

        private void ProcessPickWinResult(BonusLevelResponse response, long result)
        {
            var restoreWheelMessage = new RoundMessage(MessageResult.RestoreWheel);
            // A picks win resets the spin count to bonusMaxLevel instead of counting down.
            this._spinsLeft = response.bonusMaxLevel;
            restoreWheelMessage.SetValue("SpinsLeft", this._spinsLeft);
            restoreWheelMessage.SetValue("WinSoundState", result > 0 ? "win_0" : "win_1");
            this.MiniGameEngine.ProceedMessage(restoreWheelMessage);
        }

        protected virtual void ProcessEndMessages(BonusLevelResponse response)
        {
            // BonusEnd goes first, then the summary is sent as the message for the last round.
            this.MiniGameEngine.ProceedMessage(new RoundMessage(MessageResult.BonusEnd));
            var endMessage = this.GetLastRoundMessage(response);
            var nextRoundMessage = new NextRoundMessage(this.MiniGameEngine.LastRoundIndex, endMessage);
            this.MiniGameEngine.ProceedMessage(nextRoundMessage);
        }

        private float GetOffsetForWheelSector(int sector)
        {
            // The cast applies to the numerator, so the division is floating point. With 12
            // sectors, sector 3 gives -(9)/12 × 360 = -270, and sector 0 gives -360 % 360, which
            // is 0.
            return -(float)(this.CustomConfig.BonusWheel.SectorsCount - sector) / this.CustomConfig.BonusWheel.SectorsCount * 360 % 360; 
        }

        private AbstractIntervalAction SetWinAction(double amount)
        {
            return new FuncIntervalAction(
                () => { this._winCoinsText.TextRenderer.Text = amount.ToCommaSeparatedString(); }, true);
        }

        private AbstractIntervalAction GetFlyCoinsAction()
        {
            // Linear timing and interpolation move the coin particle from the fly placeholder to
            // the win holder over FlyCoinsDuration milliseconds.
            return new MoveFromToObject(this._coinsParticle, this._flyHolder, this._flyCoinsTarget)
                {
                    TimeFunction = (t) => t,
                    InterpolateFunction = (a, b, t) => a + (b - a) * t,
                    DurationInMilliseconds = this.CustomConfig.FlyCoinsDuration
                };
        }

        protected AbstractIntervalAction GetFlyJackpotAction(int index)
        {
            // The target is chosen by jackpot index, so each index needs a node named
            // "fly_jackpot_{index}" in the slot screen.
            var target = this.SlotNode.FindById($"fly_jackpot_{index}");
            return new MoveFromToObject(this._jackpotParticle, this._flyHolder, target)
                {
                    TimeFunction = (t) => t,
                    InterpolateFunction = (a, b, t) => a + (b - a) * t,
                    DurationInMilliseconds = this.CustomConfig.FlyJackpotDuration
                };
        }

        protected IRoundMessage GetLastRoundMessage(BonusLevelResponse response)
        {
            // The casts truncate. Jackpots are whatever of totalWin the spins did not earn: a
            // totalWin of 5000 and a bonusWinSum of 1200 give 3800 jackpot and 1200 coins.
            // WinTypeId is 1 when the spins earned anything, else 2.
            var result = (long)response.totalWin;
            var resultMessage = this.GetFinishMessage(result);
            var spinsResult = (long)response.bonusWinSum;
            resultMessage.SetValue("JackpotPrize", result - spinsResult);
            resultMessage.SetValue("CoinsPrize", spinsResult);
            resultMessage.SetValue("JackpotItemsCount", StartJackpotsId + response.multiplayer);
            resultMessage.SetValue("WinTypeId", spinsResult > 0 ? 1 : 2);
            return resultMessage;
        }

        protected IRoundMessage GetFinishMessage(long totalWin)
        {
            var result = new RoundMessage(MessageResult.Initial);
            result.SetValue("TotalWinResult", totalWin);
            return result;
        }

        private void WheelSectorChanged(int sector)
        {
            // Posting "default" before "play" restarts the tick sound on every sector change, even
            // if the last tick is still playing.
            this._wheelTickSound.PostStateMachineEvent("default");
            this._wheelTickSound.PostStateMachineEvent("play");
        }

        public override void Dispose()
        {
            base.Dispose();
            // Disposes the controller _wheel holds at this point, which is the one from the most
            // recent spin.
            this._wheel.Controller.Dispose();
        }
    }
}
