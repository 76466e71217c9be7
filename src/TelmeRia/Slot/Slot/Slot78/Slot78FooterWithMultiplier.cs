/*
 * A footer that links free-spin states of the game state machine to the multiplier display, sounds
 * and win animation. Initialize stores the machine and subscribes to its handlers; Dispose
 * unsubscribes; both do nothing before a machine is given. Scatter entry and BeginFreeSpins set
 * the starting multiplier. Leaving a free spin shows the next multiplier with fire and two delayed
 * sounds. Stop entry starts the win animation through the base class, because the override here is
 * empty.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared;
using TelmeRia.Slot.Footer;
using TelmeRia.Slot.Slot.Slot78;
using Monosyne;
using Monosyne.Components;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot78
{
    using TelmeRia.Core.BaseGame.GameStateMachine;
    using Slots.Common;

    public class Slot78FooterWithMultiplier : FooterWithMultiplier
    {
        /// <summary>
        /// The wait passed to GameTimer.Wait before the panel-hide sound.
        /// </summary>
        private const int HideMultiplierPanelSoundDelay = 1400;

        private IGameStateMachine<SpinResponse> _gameStateMachine;

        public Slot78FooterWithMultiplier(bool autoSpinEnabled,
            AbstractNode freeSpinsFooter,
            MultiplierSoundComponent soundComponent, IEventAggregator eventAggregator)
            : base(
                autoSpinEnabled, freeSpinsFooter, soundComponent,
                new Slot78FooterWithMultiplierView(freeSpinsFooter), eventAggregator)
        {
        }

        /// <summary>
        /// Call this once; a second call adds every handler again, so each would fire twice.
        /// </summary>
        public void Initialize(IGameStateMachine<SpinResponse> gameStateMachine)
        {
            _gameStateMachine = gameStateMachine;
            SubscribeReels();
        }

        protected void SubscribeReels()
        {
            if (_gameStateMachine == null)
                return;

            _gameStateMachine.Scatter.ParamedEntered += OnStartFreeSpins;
            _gameStateMachine.FreeSpin.ParamedExited += OnFreeSpinParamedExited;

            _gameStateMachine.Stop.ParamedEntered += OnStopSlotParamedEntered;

            _gameStateMachine.BeginFreeSpins.ParamedEntered += OnBeginFreeSpins;
        }

        protected void UnSubscribeReels()
        {
            if (_gameStateMachine == null)
                return;

            _gameStateMachine.Scatter.ParamedEntered -= OnStartFreeSpins;
            _gameStateMachine.FreeSpin.ParamedExited -= OnFreeSpinParamedExited;

            _gameStateMachine.Stop.ParamedEntered -= OnStopSlotParamedEntered;

            _gameStateMachine.BeginFreeSpins.ParamedEntered -= OnBeginFreeSpins;
        }

        /// <summary>
        /// Switches to additional free-spins mode before setting the starting multiplier.
        /// </summary>
        private void OnBeginFreeSpins(SpinResponse current, SpinResponse previous)
        {
            SetAdditionalFreeSpinsMode(true);
            SetInitMultiplierCount(current.IncreasingFreeSpinMultiplier);
        }

        private void OnStartFreeSpins(SpinResponse current, SpinResponse previous)
        {
            SetInitMultiplierCount(current.IncreasingFreeSpinMultiplier);
        }

        private void OnStopSlotParamedEntered(SpinResponse current, SpinResponse previous)
        {
            // Calls the base implementation directly, skipping the empty override below.
            // FreeSpinsAmount is cast to long.
            base.StartWinAnimstion(current.WinAmount, (long)current.FreeSpinsAmount);
        }

        private void OnFreeSpinParamedExited(SpinResponse current, SpinResponse previous)
        {
            // Shows the multiplier one above the response's current value.
            StartSetMultiplierCountAnimation(current.IncreasingFreeSpinMultiplier + 1);
        }

        /// <summary>
        /// Shows the regular footer and stops any running view action before hiding the free-spins
        /// panel. The view cast skips the stop if the view is another type.
        /// </summary>
        protected override void HideFreeSpinsFooter()
        {
            Utils.SetVisibility(_regularFooter.RootComponent, true);

            (_view as Slot78FooterWithMultiplierView)?.StopActionActivator();

            Utils.SetVisibility(_freeSpinsFooter, false);
        }

        /// <summary>
        /// Left empty, so calls through the base class do not change the count; the multiplier
        /// changes only through the fire animation.
        /// </summary>
        protected override void SetMultiplierCount(long count)
        {
        }

        /// <summary>
        /// Left empty, so the win animation runs only from the Stop state handler.
        /// </summary>
        protected override void StartWinAnimstion(long win, long freeSpinsAmount)
        {
        }

        private void StartSetMultiplierCountAnimation(long count)
        {
            _view.MultiplierOnFire = count;

            _view.ShowFire();

            PlaySoundByIndex(0);
            PlayHideMultiplierPanelSound();
        }

        /// <summary>
        /// An index outside the sound list plays nothing. Stopping first restarts a sound that is
        /// already playing.
        /// </summary>
        private void PlaySoundByIndex(int soundIndex)
        {
            if (soundIndex < _soundComponent.MultiplierSounds.Count)
            {
                _soundComponent.MultiplierSounds[soundIndex].Stop();
                _soundComponent.MultiplierSounds[soundIndex].Play();
            }
        }

        /// <summary>
        /// This is async void, so callers cannot await it or observe its exceptions. Sound 1 plays
        /// after the wait whatever state the game is in by then.
        /// </summary>
        private async void PlayHideMultiplierPanelSound()
        {
            await GameTimer.Wait(HideMultiplierPanelSoundDelay);
            PlaySoundByIndex(1);
        }

        /// <summary>
        /// Win sound is slot 2 of the multiplier sound list.
        /// </summary>
        protected override void PlayWinSound()
        {
            PlaySoundByIndex(2);
        }

        /// <summary>
        /// Unsubscribes before base disposal, so that the state machine no longer reaches this
        /// footer.
        /// </summary>
        public override void Dispose()
        {
            UnSubscribeReels();
            base.Dispose();
        }
    }
}
