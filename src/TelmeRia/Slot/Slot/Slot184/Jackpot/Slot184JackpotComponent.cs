/*
 * Keeps four jackpot panel values in step with the server's progressive states and the current
 * bet, and shows a popup when a jackpot is won. Prize pools come from the spin result for the
 * current game stage, and per-jackpot multipliers are read once from the progressive checkpoints.
 * UpdateJackpots turns both into a CurValue and a PrevValue to count from. StartJackpotsAnimations
 * then either writes CurValue straight to the text nodes or counts from PrevValue up to CurValue.
 * Game start and bet changes redraw without counting, a spin counts up, and a Slot184JackpotEvent
 * marks a win that Run shows before resetting that jackpot's pool.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Utils;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.InnerTickableJackpot;
using TelmeRia.Slot.Components.PopupsComponents;
using TelmeRia.Slot.Events.BetEvents;
using TelmeRia.Slot.Slot.Slot184.Events;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel.Item;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using TelmeRia.Shared.Slot.Components.PopupsComponents.InnerJackpot;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using TypeExtensions = Monosyne.Ext.TypeExtensions;

namespace TelmeRia.Slot.Slot.Slot184.Jackpot
{
    internal class Slot184JackpotComponent : ListenerSlotComponent, IRunnerComponent,
        IJackpotComponent, IListener<BetChanged>, IListener<Slot184JackpotEvent>
    {
        private const int CountingTime = 2000;
        private const int JackpotCount = 4;
        /// <summary>
        /// On a spin, rises below 100 are shown at once, and rises above 1000 are counted over
        /// their last 1000 only.
        /// </summary>
        private const double DoNotCountUntil = 100;
        private const double CountingDelta = 1000;
        private readonly Slot184Config _config;
        private ActionActivator _actionActivator;
        private SlotPopupController _popupController;
        private long _lastTotalBet;
        private int _jackpotId;
        private double _jackpotPrize;
        private bool _isJackpotTriggered;

        private readonly Dictionary<int, double> _multipliers = new Dictionary<int, double>();

        private readonly Slot184JackpotPanelItem[] _jackpotItems = Enumerable.Range(0, JackpotCount).Select(x => new Slot184JackpotPanelItem()).ToArray();

        public Slot184JackpotComponent(Slot184Config config)
        {
            _config = config;
        }

        public override void Initialize()
        {
            _popupController = new SlotPopupController(MachineEnvironment.EventAggregator);
            _actionActivator = new ActionActivator(MachineEnvironment.Game.FramePulse);

            var parentNode = MachineEnvironment.SlotScene.FindById<AbstractNode>("jackpot");

            // Each jackpot_i node may hold several nodes named text, and all of them get the same
            // value.
            for (var i = 0; i < JackpotCount; i++)
            {
                var nodeName = $"jackpot_{i}";
                var prizeNode = parentNode.FindById<AbstractNode>(nodeName);
                _jackpotItems[i].TextComponents = prizeNode.FindAllById<BitmapTextNode>("text").ToArray();
            }
        }

        public override void Deinitialize()
        {
            _actionActivator?.Stop();
            base.Deinitialize();
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.ParamedEntered += OnGameStarted;
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
                GameStateMachine.InitGame.ParamedEntered -= OnGameStarted;
            base.Unsubscribe();
        }

        private void OnGameStarted(SpinResponse current, SpinResponse previous)
        {
            // Removes itself, so the first parse and redraw happen only on the first init-game
            // entry.
            GameStateMachine.InitGame.ParamedEntered -= OnGameStarted;
            ParseProgressiveStates(SpinResult);
            UpdateJackpots(false);
            StartJackpotsAnimations(true);
        }

        /// <summary>
        /// Handle for bet changed event.
        /// </summary>
        public void Handle(BetChanged message)
        {
            // An unchanged total bet leaves the values as they are; _lastTotalBet starts at 0, so
            // the first nonzero bet always redraws.
            if (_lastTotalBet == message.TotalBet)
                return;

            UpdateJackpots(false);
            StartJackpotsAnimations(true);
            _lastTotalBet = message.TotalBet;
        }

        private void ParseProgressiveStates(SpinResult spinResult)
        {
            // Without progressive states, the panel keeps its earlier prize pools and multipliers.
            if (spinResult?.progressiveStates == null)
                return;

            InitMultipliers(spinResult.progressiveStates);
            // get only jackpots for current stage
            var currentStage = spinResult.gameStage;
            // The config lists jackpot ids for each game stage. Ids missing from the response are
            // dropped, so the jackpots after them move down and fill the panel slots in list
            // order.
            var jackpots = _config.ProgressiveJackpots[currentStage]
                .Select(t => spinResult.progressiveStates.Find(item => item.id == t))
                .Where(state => state != null)
                .ToList();

            for (var i = 0; i < jackpots.Count; i++)
            {
                var progressive = jackpots[i];

                var jackpotPanelItem = _jackpotItems[i];
                jackpotPanelItem.PrizePool = progressive.coinsPrizePool;
                // Multipliers are keyed by progressive id and filled only on the first call that
                // has states.
                jackpotPanelItem.Multiplier = _multipliers[progressive.id];
            }
        }

        private void InitMultipliers(List<ProgressiveState> progressiveStates)
        {
            // Runs only once: after the first fill, later progressive lists are not read for
            // multipliers.
            if (_multipliers.Count != 0)
                return;

            foreach (var progressiveState in progressiveStates)
            {
                if (_multipliers.ContainsKey(progressiveState.id))
                    continue;

                // Defaults to 1 when no checkpoint carries the total-bet multiplier prize; if
                // several do, the last one's value wins.
                var multiplier = 1d;
                foreach (var checkpoint in progressiveState.checkpoints)
                {
                    if (checkpoint.winType == "COLLECT_TOTAL_BET_MULTIPLIER_PRIZE")
                        multiplier = checkpoint.ValueAsDouble();
                }

                _multipliers[progressiveState.id] = multiplier;
            }
        }

        /// <summary>
        /// Обновить текущие значения джекпотов.
        /// </summary>
        /// <param name="onSpin">Обновляем по вращению или нет.</param>
        private void UpdateJackpots(bool onSpin)
        {
            for (var i = 0; i < JackpotCount; i++)
            {
                var bet = MachineEnvironment.BetManager.TotalFeatureValue;

                var jackpotPanelItem = _jackpotItems[i];

                // calculate new current value
                var multiplier = jackpotPanelItem.Multiplier;
                // Example: prize pool 5000, bet 100 and multiplier 250 give 30000; WinAmount is
                // that value rounded.
                var currentValue = jackpotPanelItem.PrizePool + bet * multiplier;
                jackpotPanelItem.CurValue = currentValue;
                jackpotPanelItem.WinAmount = (long)Math.Round(currentValue);

                // calculate start value for counting
                if (onSpin)
                {
                    // Example: PrevValue 28500 and CurValue 30000 give a delta of 1500, so
                    // PrevValue becomes 29000 and the spin counts 1000. A delta of 60, or a drop,
                    // shows the new value at once, and deltas from 100 to 1000 keep the old start.
                    var delta = jackpotPanelItem.CurValue - jackpotPanelItem.PrevValue;
                    if (delta < DoNotCountUntil)
                        jackpotPanelItem.PrevValue = jackpotPanelItem.CurValue;
                    else if (delta > CountingDelta)
                        jackpotPanelItem.PrevValue = jackpotPanelItem.CurValue - CountingDelta;
                }
                else
                {
                    // Off a spin, the start sits 1000 below the value, or halfway to zero for
                    // small values: a CurValue of 600 gives a PrevValue of 300.
                    var ds = jackpotPanelItem.CurValue > CountingDelta ? CountingDelta : jackpotPanelItem.CurValue / 2;
                    jackpotPanelItem.PrevValue = jackpotPanelItem.CurValue - ds;
                }
            }
        }

        /// <summary>
        /// Запускает анимацию джекпота.
        /// </summary>
        private void StartJackpotsAnimations(bool doNotCount = false, AbstractIntervalAction action = null)
        {
            // Stays null when nothing needs to run, and then the activator is only stopped.
            List<AbstractIntervalAction> allActions = null;
            for (var i = 0; i < JackpotCount; ++i)
            {
                // Copies the loop variable so that each callback updates its own panel item.
                var closureI = i;

                Action<double> onUpdate = x =>
                {
                    // Writing the shown value back to PrevValue lets a count that a later call
                    // cuts off restart from the value on screen.
                    _jackpotItems[closureI].PrevValue = x;
                    foreach (var node in _jackpotItems[closureI].TextComponents)
                        node.TextRenderer.Text = Math.Round(x).ToCommaSeparatedString();
                };

                if (doNotCount)
                {
                    onUpdate(_jackpotItems[i].CurValue);
                    _jackpotItems[i].CountingAnimation = null;
                }
                else
                {
                    var ia = new InterpolateIntervalAction<double>().WithParameters(CountingTime, _jackpotItems[i].PrevValue, _jackpotItems[i].CurValue, MathHelper.LinearInterpolation);
                    ia.ValueChange += onUpdate;
                    _jackpotItems[i].CountingAnimation = ia;
                    if (allActions == null)
                        allActions = new List<AbstractIntervalAction>();
                    allActions.Add(ia);
                }
            }

            // An extra action from the caller runs in parallel with the counts.
            if (action != null)
            {
                if (allActions != null)
                    allActions.Add(action);
                else
                    allActions = new List<AbstractIntervalAction> { action };
            }

            // Stopping first ends any count still running from an earlier call before the new set
            // starts.
            _actionActivator.Stop();
            if (allActions != null)
            {
                _actionActivator.Action = new ParallelInterval(allActions);
                _actionActivator.Start();
            }
        }

        /// <summary>
        /// After each spin, refreshes the values and counts them up. When a jackpot event has set
        /// the trigger, it also holds a reference on the awaiter while the win popup is shown.
        /// </summary>
        public async void Run(Awaiter<bool> awaiter)
        {
            ParseProgressiveStates(SpinResult);
            UpdateJackpots(true);
            StartJackpotsAnimations();

            if (!_isJackpotTriggered)
                return;

            // Clears the trigger first, so a later spin does not show the popup again.
            _isJackpotTriggered = false;
            awaiter.AddRef();
            MachineEnvironment.EventAggregator.SendMessage<PopupIsOpened>();
            try
            {
                // Cancellation while the popup is created or shown is swallowed, so the pool
                // reset, release and redraw below still happen.
                await ShowPopup((long)_jackpotPrize);
            }
            catch (OperationCanceledException)
            {
            }

            // _jackpotId is -1 when the won id is not in the current stage's list, and then no
            // pool is reset.
            if (_jackpotId >= 0)
                _jackpotItems[_jackpotId].PrizePool = 0;
            awaiter.Release();
            // Recomputes with the emptied pool and shows the result at once, without counting.
            UpdateJackpots(false);
            StartJackpotsAnimations(true);
        }

        private async Task ShowPopup(long winAmount)
        {
            var popup = await MachineEnvironment.SlotUiControlFactory.CreateAndInitializeAsync<Slot184JackpotPopup>("slot/popups/jackpot/scene.object", MachineEnvironment.CancellationTokenSource.Token);
            // Title state ids are one-based: jackpot index 0 shows title_1.
            popup.SetTitle(_jackpotId + 1);
            popup.SetWin(winAmount);
            await _popupController.ShowAsyncV3(popup);
        }

        public void UpdateJackpotToMax()
        {
            // Writes the current values to the text at once and stops any count in progress.
            StartJackpotsAnimations(true);
        }

        public long GetJackpotValue(int index) => (long)_jackpotItems[index].CurValue;

        public void SetActive(bool isActive)
        {
        }

        /// <summary>
        /// Returns the live dictionary, so changes made by callers affect this component.
        /// </summary>
        public Dictionary<int, double> GetMultipliers() => _multipliers;

        public void ResetJackpotManually(int index)
        {
        }

        public async void Handle(Slot184JackpotEvent message)
        {
            _isJackpotTriggered = true;
            // Config ids are one above the event's id: an event JackpotId of 0 is looked up as 1,
            // and its position in the stage list becomes the panel index.
            _jackpotId = _config.ProgressiveJackpots[SpinResult.gameStage].IndexOf(message.JackpotId + 1);
            _jackpotPrize = message.PrizePool;

            // Run is started without being awaited; this handler then awaits the awaiter's task.
            var awaiter = new Awaiter<bool>(false);
            Run(awaiter);
            await awaiter.Task;
        }
    }
}
