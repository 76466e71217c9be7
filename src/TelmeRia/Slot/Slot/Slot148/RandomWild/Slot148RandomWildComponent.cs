/*
 * Runs the random-wild feature as a runner step. Load creates the animation, and Initialize
 * prepares both the animation and the icons finder, so they must be called in that order. Run asks
 * the finder for icons and, when it finds any, holds the awaiter until the animation completes.
 */
using TelmeRia.Core;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.Slot.Slot148.RandomWild
{
    internal class Slot148RandomWildComponent:SlotComponent,IRunnerComponent
    {
        private readonly IIconsFinder _iconsFinder;
        private readonly IRandomWildAnimationParameters _parameters;


        private Slot148RandomWildAnimation _animation;

        public Slot148RandomWildComponent(IIconsFinder iconsFinder,IRandomWildAnimationParameters parameters)
        {
            _iconsFinder = iconsFinder;
            _parameters = parameters;

        }

        public override void Load(LoadContext context)
        {
            _animation = new Slot148RandomWildAnimation(context,_parameters);
        }

        public override void Initialize()
        {
            _animation.Initialize(MachineEnvironment);
            _iconsFinder.Initialize(MachineEnvironment);
        }

        public async void Run(Awaiter<bool> awaiter)

        {
            var icons = _iconsFinder.FindIcons();

            // With no icons the awaiter is never referenced, so the runner has nothing to wait
            // for.
            if (icons.Count == 0)
            {
                return;
            }

            // Taking a reference before awaiting and releasing it afterwards keeps the runner
            // waiting while the animation plays.
            awaiter.AddRef();
            await _animation.StartAnimationAsync(icons);
            awaiter.Release();

        }

        public override void Dispose()
        {
            // Null-conditional, because the animation exists only after Load has run.
            _animation?.Dispose();
            base.Dispose();
        }
    }
}
