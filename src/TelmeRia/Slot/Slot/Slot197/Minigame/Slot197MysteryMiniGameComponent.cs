/*
 * Plays won mystery wheel prizes as an auto-play mini game and reports jackpot outcomes to
 * subscribers. Run reads those prizes from the current spin. For each prize it loads data into the
 * controller built in Initialize, plays it, and raises JackpotWon for jackpot prizes. A
 * TaskCompletionSource created in Run lets WaitForGameFinishAsync hold callers until the sequence
 * ends or is cancelled. Slot197PrizeItem binds one scene node, writes its value to each text field
 * found there, and changes visuals by posting its state name plus a suffix from the name
 * convention.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Panel.Item;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Events.BonusEndEvents;
using TelmeRia.Slot.Slot.Slot197.WheelFeature;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.API.Model.Machine;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot197.Minigame
{
    internal class Slot197MysteryMiniGameComponent : Slot197WheelFeatureItemBase, IRunnerComponent, IAutoPlayGameAwaiter
    {
        private readonly IAutoPlayGameConfig _config;
        private readonly IPrizeStateHelper _helper;
        /// <summary>
        /// Null before the first Run that has prizes, so WaitForGameFinishAsync returns at once
        /// until then.
        /// </summary>
        private TaskCompletionSource<bool> _tcs;
        /// <summary>
        /// Built in Initialize, which must run before Run uses it.
        /// </summary>
        private Slot197AutoPlayMiniGameController _gameController;

        public event Func<int, Task> JackpotWon;

        public Slot197MysteryMiniGameComponent(IAutoPlayGameConfig config, IPrizeStateHelper helper) : base(RandomFeatureType.MiniGame)
        {
            _config = config;
            _helper = helper;
        }

        public override void Initialize()
        {
            base.Initialize();

            _gameController = new Slot197AutoPlayMiniGameController(MachineEnvironment.SlotScene, new Slot197MiniGameNameConvention(), _config);
            _gameController.Initialize();
        }

        public override Task TriggerAsync()
        {
            // Completes immediately; the game itself is played from Run.
            return Task.FromResult(0);
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            var prizes = GetMysteryGamePrizes();
            // With no mystery prizes, the awaiter is never referenced and no start or end messages
            // are sent.
            if (prizes.IsNullOrEmpty())
            {
                return;
            }

            SendStartMessages();

            try
            {
                _tcs = new TaskCompletionSource<bool>();
                awaiter.AddRef();

                foreach (var prize in prizes)
                {
                    // After cancellation the remaining prizes are skipped, but the loop still ends
                    // normally and sets the result.
                    if (!MachineEnvironment.CancellationTokenSource.IsCancellationRequested)
                    {
                        var item = _helper.GetItemValueFromPrize(prize.Value);
                        // Each game uses the total feature value as read at that moment.
                        var value = MachineEnvironment.BetManager.TotalFeatureValue;
                        Action sendEventAction = () =>
                        {
                            MachineEnvironment.EventAggregator.SendMessage(new Slot197Events.MysteryMiniGamePrizeShowed(prize.Key));
                        };
                        _gameController.SetGameData(item, value, MachineEnvironment.CancellationTokenSource);
                        // The handler is attached per prize and removed after play, so each
                        // PrizeShowed message carries that prize's wheel index.
                        _gameController.PrizeShowed += sendEventAction;

                        await _gameController.PlayGameAsync();

                        _gameController.PrizeShowed -= sendEventAction;

                        // Jackpot
                        if (prize.Value.Type == PrizeType.Jackpot && JackpotWon != null)
                        {
                            // Awaited, so the jackpot win flow finishes before the next prize
                            // plays. With several subscribers, Invoke returns only the last
                            // handler's task.
                            await JackpotWon.Invoke(_helper.GetJackpotIdByValue(item.Value));
                        }
                    }
                }

                _tcs.TrySetResult(true);
            }
            catch (OperationCanceledException)
            {
                // WaitForGameFinishAsync swallows this cancellation, so its callers simply resume.
                _tcs.TrySetCanceled();
            }

            // Runs after both completion and cancellation, so MysteryMiniGameEnded and Release
            // happen in either case.
            MachineEnvironment.EventAggregator.SendMessage<Slot197Events.MysteryMiniGameEnded>();
            awaiter.Release();
        }

        private void SendStartMessages()
        {
            MachineEnvironment.EventAggregator.SendMessage<Slot197Events.MysteryMiniGameReceived>();
            MachineEnvironment.EventAggregator.SendMessage<CommonJackpotWin>();
        }

        private IDictionary<int, WheelPrize> GetMysteryGamePrizes()
        {
            var response = CurrentResponse ?? MachineEnvironment.ResponseWrapper.REStartGameResponse.SpinResponse;
            // Keys are positions in the full wheel list, taken before filtering. Won mystery
            // prizes at positions 1 and 4 get keys 1 and 4.
            return response
                .GetWheelFeature()
                .Select((data, index) => new { data, index })
                .Where(x => x.data.Won && x.data.Mystery)
                .ToDictionary(x => x.index, x => x.data);
        }

        public async Task WaitForGameFinishAsync()
        {
            try
            {
                if (_tcs != null)
                {
                    await _tcs.Task;
                }
            }
            catch (OperationCanceledException)
            {
            }
        }
    }

    internal class Slot197PrizeItem
    {
        private ControlNode _sceneObject;
        private IList<BitmapTextNode> _textField;
        private IAutoPlayMiniGameNameConvention _names;

        public string State { get; private set; }
        public long Value { get; private set; }

        public int Index { get; set; }
        public bool IsLast { get; set; }
        public bool IsWin { get; set; }

        public Slot197PrizeItem(string state, long value = 0L)
        {
            State = state;
            Value = value;
        }

        public void BindSceneObject(ControlNode sceneObject, IAutoPlayMiniGameNameConvention names)
        {
            _names = names;
            _sceneObject = sceneObject;
            // Only ids found under the node are kept; missing ones are skipped.
            _textField = new List<BitmapTextNode>();

            foreach (var textFieldId in _names.TextFieldIds)
            {
                var node = _sceneObject.FindById<BitmapTextNode>(textFieldId);
                if (node != null)
                {
                    _textField.Add(node);
                }
            }

            // Shows the stored value right after binding. UpdateValue needs binding first, because
            // _textField is null until then.
            UpdateText();
        }

        public void UpdateValue(long value)
        {
            Value = value;

            UpdateText();
        }

        private void UpdateText()
        {
            foreach (var node in _textField)
            {
                // Each bound field shows the same shortened value.
                node.TextRenderer.Text = Value.ToShortenedString();
            }
        }

        public void SetStatic()
        {
            // Before binding, the null-conditional posts nothing. _names is read only when the
            // node exists, and BindSceneObject sets both together.
            _sceneObject?.PostStateMachineEvent(State + _names.StaticSuffixId);
        }

        public void SetLast()
        {
            _sceneObject?.PostStateMachineEvent(State + _names.LastSuffixId);
        }

        public void SetWin()
        {
            _sceneObject?.PostStateMachineEvent(State + _names.WinSuffixId);
        }

        public void Hide()
        {
            // "hide" and "default" are fixed event names and do not depend on State.
            _sceneObject?.PostStateMachineEvent("hide");
        }

        public void Reset()
        {
            _sceneObject?.PostStateMachineEvent("default");
        }
    }
}
