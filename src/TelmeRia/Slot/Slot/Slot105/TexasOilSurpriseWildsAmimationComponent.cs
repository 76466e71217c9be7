/*
 * Plays the surprise-wilds animation as a runner step. Load stores the reels game and creates the
 * animation builder and a runner activator bound to the scene and the load cancellation token.
 * Initialize must follow so the builder receives the reels game. Run builds the animation from the
 * current response and hands it and the awaiter to the activator.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;
using Monosyne.Actions;
using ReelsEngine;
using ReelsEngine.Animation;
using Slots.Common;

namespace TelmeRia.Slot.Slot.Slot105
{
    class TexasOilSurpriseWildsAmimationComponent : SlotComponent, IRunnerComponent
    {
        private BaseReelsGame _reelsGame;
        private TexasOilSurpriseWildsAnimationBuilder _animationBuilder;
        private RunnerActionActivator _actionActivator;

        private readonly object _locker = new object();

        public override void Load(LoadContext context)
        {
            _reelsGame = context.ReelsGame;

            _animationBuilder = new TexasOilSurpriseWildsAnimationBuilder(context);
            _actionActivator = new RunnerActionActivator(context.Scene, context.CancellationTokenSource.Token);
        }

        public override void Initialize()
        {
            _animationBuilder.Initialize(_reelsGame);
        }

        public void Run(Awaiter<bool> awaiter)
        {
            // With no response, no wild positions or no win lines, Run returns without starting
            // anything or using the awaiter.
            if (CurrentResponse == null || 
                CurrentResponse.WildPositions == null ||
                CurrentResponse.WildPositions.Count == 0 ||
                CurrentResponse.WinLines.Count == 0)
            {
                return;
            }

            // Sent before the lock, so the popup message also goes out when an animation is
            // already running and Run returns early.
            MachineEnvironment.EventAggregator.SendMessageAsync<Shared.Slot.Events.SlotEvents.PopupIsOpened>();
            // The lock together with the started check keeps concurrent or repeated Run calls from
            // starting a second animation.
            lock (_locker)
            {
                if (_actionActivator.IsAnimationStarted)
                {
                    return;
                }
                _actionActivator.Start(_animationBuilder.BuildAnimation(CurrentResponse), awaiter);
            }
        }
    }
}
