/*
 * Binds the wheel bonus to the slot scene. The constructor finds the wheel, sound, button,
 * darkness and sparkle nodes. It builds one holder and one movable item for each item_N node under
 * the wheel, using those nodes' own X values. The bonus calls ExecuteActionBeforeRotateAsync,
 * RotateAsync, WinAsync and HideAsync in that order. The first shows the wheel and waits for one
 * press of the spin button. Each sector change plays the click sound.
 */
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Widgets;
using Monosyne.Scene.V3.Migration;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel.DirectionHelpers;

namespace TelmeRia.Slot.Slot.Slot148.Scatter
{
    public class Slot148WheelOfFortuneScene : IWheelOfFortuneScene
    {
        private readonly CancellationToken _token;

        private ControlNode _wheelButton;
        private ControlNode _click;
        private ControlNode _darkness;
        private ControlNode _winSparkle;
        private ControlNode _buttonSound;
        private ButtonNode _startButton;

        public ControlNode Wheel { get; private set; }
        public List<HolderItem> Holders { get; private set; }
        public List<IMovableItem> Items { get; private set; }
        public IStopHolderItem StopHolder { get; private set; }

        /// <summary>
        /// Starts empty with a maximum of one; released once per start-button press.
        /// </summary>
        private readonly SemaphoreSlim _buttonTrigger = new SemaphoreSlim(0, 1);

        public Slot148WheelOfFortuneScene(MachineEnvironment machineEnvironment)
        {
            _token = machineEnvironment.CancellationTokenSource.Token;
            Initialize(machineEnvironment);
        }

        private void Initialize(MachineEnvironment machineEnvironment)
        {
            var rootNode = machineEnvironment.SlotScene;
            Wheel = rootNode.FindById<ControlNode>("wheel");
            _click = rootNode.FindById<ControlNode>("click_sound");
            _startButton = rootNode.FindById<ButtonNode>("btn_spin");
            _wheelButton = rootNode.FindById<ControlNode>("wheel_btn");
            _buttonSound = rootNode.FindById<ControlNode>("wheel_btn_sound");
            _darkness = rootNode.FindById<ControlNode>("wheel_darkness");
            _winSparkle = rootNode.FindById<ControlNode>("win_sparkle");

            // wheel_middle marks where the wheel stops, and its width serves as every item's
            // width.
            StopHolder = new StopHolderItem(Wheel.FindById<AbstractNode>("wheel_middle"));
            Holders = new List<HolderItem>();
            Items = new List<IMovableItem>();

            // Scans item_0, item_1 and so on until the first missing id, so the numbering must be
            // contiguous. The loop index becomes the item Id, which the chosen sector must match.
            for (int i = 0;; i++)
            {
                var wheelPosition = Wheel.FindById<AbstractNode>($"item_{i}");
                if (wheelPosition == null)
                    break;

                // Each holder keeps its item's starting local X, so the holders stay fixed while
                // the items move.
                Holders.Add(new HolderItem { X = wheelPosition.TransformModel.Position.X });

                var item = new MovableItem(i, wheelPosition);
                Items.Add(item);
            }
        }

        public async Task ExecuteActionBeforeRotateAsync(bool isRestore)
        {
            _darkness.PostStateMachineEvent("show");
            await _wheelButton.PostStateMachineEventAsync("show");

            if (!isRestore)
                _buttonSound.PostStateMachineEvent("play");

            _startButton.Clicked += OnStartButtonClicked;
            // Waits until OnStartButtonClicked releases the semaphore, or throws once the
            // machine's token is cancelled.
            await _buttonTrigger.WaitAsync(_token);
            await _wheelButton.PostStateMachineEventAsync("default");
        }

        public Task RotateAsync()
        {
            _click.PostStateMachineEvent("play");

            // Completes at once; only the click sound is started.
            return Task.FromResult(new object());
        }

        public void WheelControllerSectorChanged(int sector) => _click.PostStateMachineEvent("play");

        public Task WinAsync()
        {
            return _winSparkle.PostStateMachineEventAsync("show");
        }

        public async Task HideAsync()
        {
            await _winSparkle.PostStateMachineEventAsync("hide");
            await _darkness.PostStateMachineEventAsync("hide");
        }

        private void OnStartButtonClicked()
        {
            // Unsubscribes first, so a second click cannot release the semaphore again, which
            // would exceed its maximum of one and throw.
            _startButton.Clicked -= OnStartButtonClicked;
            _buttonTrigger.Release();
        }
    }
}
