/*
 * Drives two floating text objects on the slot scene: an instruction text that cycles through
 * random texts on a timer, and a good-fortune text. The instruction text switches to a free-spins
 * text during free spins and to 'default' while good fortune shows. Aggregator messages and
 * state-machine hooks call the three Set methods, and each one also starts or stops the timer. A
 * good-fortune start sets a flag that Run consumes once. Run then picks the free-spins text or a
 * new random text based on the Stop state's responses.
 */
using System;
using Slots.Common.Log;
using TelmeRia.Slot.Components;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine.States;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame.GameStateMachine.Transitions;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.Events;
using static TelmeRia.Shared.Slot.Events.SlotEvents;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using Monosyne.Animations;
using ReelsEngine;
using Monosyne.Actions;
using Slots.Common;
using Monosyne.Components;
using Monosyne.Events;
using TelmeRia.Core.EventArgs.FreeSpins;
using TelmeRia.Slot.Events.SoundEvents;
using ReelsEngine.ConfigParsing;
using ReelsEngine.Config;

namespace TelmeRia.Slot.Slot.Slot147
{
    internal class Slot147FloatingTextComponent : ListenerSlotComponent,
        IListener<BonusFinished>,
        IListener<Slot147Events.GoodFortuneStart>,
        IListener<StartFreeSpinsClose>,
        IListener<Recovery>,
        IRunnerComponent
    {
        /// <summary>
        /// Random texts are posted as the states random_text_0 to random_text_3.
        /// </summary>
        private const int RandomTextsCount = 4;

        private readonly Slot147Config _slotConfig;

        private GameTimer _timer;
        private GameComponent _floatingTextObject;
        private GameComponent _goodFortuneFloatingTextObject;

        private readonly Random _random = new Random();
        private bool _isGoodFortuneStarted = false;
        private int _currentRandomIndex;

        public Slot147FloatingTextComponent(Slot147Config slotConfig)
        {
            _slotConfig = slotConfig;
        }

        public override void Initialize()
        {
            base.Initialize();

            // Interval mode calls SetRandomText repeatedly. The timer is stopped at once, so no
            // text changes before the game starts.
            _timer = new GameTimer(_slotConfig.RandomTextsInterval, MachineEnvironment.Game.FramePulse, GameTimer.TimerMode.Interval);
            _timer.Elapsed += SetRandomText;
            _timer.Stop();


            _floatingTextObject = MachineEnvironment.SlotScene.FindById("instruction_text");
            _goodFortuneFloatingTextObject = MachineEnvironment.SlotScene.FindById("good_fortune_text");

            // OnGameStart unsubscribes itself, so only the first entry into InitGame shows the
            // first random text.
            GameStateMachine.InitGame.ParamedEntered += OnGameStart;
            GameStateMachine.EndFreeSpinToIdle.Triggered += OnFreeSpinsEnded;
        }

        public override void Deinitialize()
        {
            _timer.Stop();
            base.Deinitialize();
        }

        public override void Unsubscribe()
        {
            if (GameStateMachine != null)
            {
                GameStateMachine.EndFreeSpinToIdle.Triggered -= OnFreeSpinsEnded;
            }

            base.Unsubscribe();
        }

        private int GetNextRandom()
        {
            var next = _currentRandomIndex;
            // Draws again until the index differs from the last one, so the same text never shows
            // twice in a row. Because the field starts at 0, the first call returns 1, 2 or 3.
            while (next == _currentRandomIndex)
            {
                next = _random.Next(0, RandomTextsCount);
            }

            return _currentRandomIndex = next;
        }

        private void OnGameStart(SpinResponse current, SpinResponse previous)
        {
            GameStateMachine.InitGame.ParamedEntered -= OnGameStart;
            SetRandomText();
        }

        public void SetRandomText()
        {
            // The timer runs only while random texts are shown, since the other two Set methods
            // stop it.
            _timer.Start();
            _floatingTextObject.PostStateMachineEvent($"random_text_{GetNextRandom()}");
            _goodFortuneFloatingTextObject.PostStateMachineEvent("default");
        }

        public void SetFreeSpindText()
        {
            _timer.Stop();
            _floatingTextObject.PostStateMachineEvent($"free_spins_text");
            _goodFortuneFloatingTextObject.PostStateMachineEvent("default");
        }

        public void SetGoodFortuneText()
        {
            _timer.Stop();
            _floatingTextObject.PostStateMachineEvent($"default");
            _goodFortuneFloatingTextObject.PostStateMachineEvent("show");
        }

        public void Handle(BonusFinished message)
        {
            SetRandomText();
        }

        public void Handle(Slot147Events.GoodFortuneStart message)
        {
            // The flag makes the next Run restore a text once the feature has played.
            _isGoodFortuneStarted = true;
            SetGoodFortuneText();
        }

        public void Handle(StartFreeSpinsClose message)
        {
            SetFreeSpindText();
        }

        public void Handle(Recovery message)
        {
            SetFreeSpindText();
        }

        private void OnFreeSpinsEnded(Event e)
        {
            SetRandomText();
        }

        public void Run(Awaiter<bool> awaiter)
        {
            // Run acts once per good-fortune start, and the flag is cleared before the text is
            // chosen.
            if (!_isGoodFortuneStarted)
            {
                return;
            }

            _isGoodFortuneStarted = false;

            var current = GameStateMachine.Stop.CurrentResponse;
            var previous = GameStateMachine.Stop.PreviousResponse;
            // The free-spins text comes back only when both the current and the previous response
            // have free spins. Otherwise a random text shows and the timer starts again.
            if (current.FreeSpins.Count > 0 && previous.FreeSpins.Count > 0)
            {
                SetFreeSpindText();
                return;
            }

            SetRandomText();
        }
    }
}
