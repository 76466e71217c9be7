/*
 * Runs the transform animation as a runner step during free spins. It then sets the footer win to
 * the amount before any multiplier. It also unloads the feature video when free spins end. The
 * animation is created in `Load` and initialized in `Initialize`. The end-of-free-spins handler is
 * attached in `Subscribe` and detached in `Unsubscribe`.
 */
using TelmeRia.Core;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Footer;

namespace TelmeRia.Slot.Slot.Slot80
{
    class Slot80SillyMonkeySpinsAnimationComponent : SlotComponent, IRunnerComponent
    {
        private readonly FooterComponent _footerComponent;
        private readonly Slot80FreeSpinsBgSoundComponent _freeSpinsBgSoundComponent;
        private Slot80SillyMonkeySpinsAnimation _animation;

        public Slot80SillyMonkeySpinsAnimationComponent(FooterComponent footerComponent, Slot80FreeSpinsBgSoundComponent freeSpinsBgSoundComponent)
        {
            _footerComponent = footerComponent;
            _freeSpinsBgSoundComponent = freeSpinsBgSoundComponent;
        }

        public override void Load(global::TelmeRia.Slot.SlotCommon.LoadContext context)
        {
            _animation = new Slot80SillyMonkeySpinsAnimation(context, _freeSpinsBgSoundComponent);
        }

        public override void Initialize()
        {
            base.Initialize();
            _animation.Initialize(MachineEnvironment);
        }

        public override void Subscribe()
        {
            base.Subscribe();
            // The video scene stays loaded across free spins and is unloaded only on entering the
            // end-of-free-spins state.
            GameStateMachine.EndOfFreeSpins.Entered += UnloadAnimationResources;
        }

        public override void Unsubscribe()
        {
            // Guards against an absent state machine or state, so unsubscribing can run even if
            // `Subscribe` never did.
            if (GameStateMachine?.EndOfFreeSpins != null)
            {
                GameStateMachine.EndOfFreeSpins.Entered -= UnloadAnimationResources;
            }

            base.Unsubscribe();
        }

        public async void Run(Awaiter<bool> awaiter)
        {
            // Only free spins with mode id 2 and at least one win line play the animation. The
            // awaiter is held only while the animation runs.
            if (_footerComponent.Footer.IsFreeSpins && CurrentResponse.freeSpinModeId == 2 && CurrentResponse.WinLines.Count > 0)
            {
                awaiter.AddRef();
                await _animation.StartAnimation(CurrentResponse);
                awaiter.Release();
            }
            // Runs on every spin. It shows the win divided by the multiplier, for example 300 with
            // multiplier 3 shows 100, so the multiplier animation can later count it up. A
            // multiplier of 0 or less leaves the win unchanged.
            _footerComponent.Footer.SetWin(CurrentResponse.RandomEventMultiplier > 0 ? CurrentResponse.WinAmount / CurrentResponse.RandomEventMultiplier : CurrentResponse.WinAmount, 0);
        }

        private void UnloadAnimationResources()
        {
            _animation.UnLoadVideoScene();
        }

        public override void Dispose()
        {
            _animation?.Dispose();
            base.Dispose();
        }
    }
}
