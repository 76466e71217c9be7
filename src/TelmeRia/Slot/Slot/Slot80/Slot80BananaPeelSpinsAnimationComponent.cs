/*
 * Wires the banana peel opening animation into the spin state machine and clears its wilds
 * afterwards. Load creates the animation helper and ProcessEnvironment creates the wild activator.
 * Initialize wraps the four request-to-stop transitions so that, during banana peel free spins, a
 * popup message, the video and the wild starts run before the transition's own animation. Wild
 * animations on every reel are stopped when a new request starts and when free spins end, and the
 * video scene is unloaded at the end of free spins.
 */
namespace TelmeRia.Slot.Slot.Slot80
{
    using System.Collections.Generic;
    using TelmeRia.Core.AnimationActivators;
    using TelmeRia.Core.BaseGame;
    using TelmeRia.Core.BaseGame.GameStateMachine.Transitions.Infra;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Shared.Slot.Events;
    using TelmeRia.Slot.EnvironmentComponents;
    using TelmeRia.Slot.Footer;
    using TelmeRia.Slot.SlotCommon;
    using Monosyne.Actions;
    using Monosyne.Actions.Interval;
    using ReelsEngine;

    internal class Slot80BananaPeelSpinsAnimationComponent : CommonWildActivatorComponent
    {
        private readonly FooterComponent _footerComponent;
        /// <summary>
        /// Created in ProcessEnvironment and null before that; HideExpandedWilds does nothing while
        /// it is null because of the null-conditional call.
        /// </summary>
        private IReelAnimationActivator _wildActivator;
        private Slot80BananaPeelSpinsAnimation _animation;

        public Slot80BananaPeelSpinsAnimationComponent(
            FooterComponent footerComponent, 
            int slotColumns,
            IEnumerable<IconDescr> wildIndexes,
            int maxWildsPerReel = 1)
            : base(slotColumns, wildIndexes, maxWildsPerReel)
        {
            _footerComponent = footerComponent;
        }

        public override void Load(LoadContext context)
        {
            // _scene is set before base.Load, and ProcessEnvironment later passes it to
            // CreateWildActivator.
            _scene = context.Scene;
            _animation = new Slot80BananaPeelSpinsAnimation(context);

            base.Load(context);
        }

        public override void ProcessEnvironment()
        {
            _wildActivator = CreateWildActivator(_scene, _resourceFactory, MachineEnvironment);
            // The activator gets the reel engine from the machine environment, which is only read
            // at this step.
            _wildActivator.Engine = MachineEnvironment.ReelEngine;
        }

        public override void Initialize()
        {
            base.Initialize();

            // Handlers are added here and removed in Unsubscribe. Both lists must stay in step, or
            // a handler survives unsubscription.
            GameStateMachine.EndOfFreeSpins.Entered += HideExpandedWilds;
            GameStateMachine.EndOfFreeSpins.Entered += UnloadAnimationResources;

            GameStateMachine.MakeRequest.Entering += HideExpandedWilds;

            AddAnimationOnTransition(GameStateMachine.MakeRequestToStopRegularSpin);
            AddAnimationOnTransition(GameStateMachine.MakeRequestToStopBeginFreeSpin);
            AddAnimationOnTransition(GameStateMachine.MakeRequestToStopFreeSpin);
            AddAnimationOnTransition(GameStateMachine.MakeRequestToStopScatter);
        }

        public override void Unsubscribe()
        {
            // Returns early when the state machine or either needed state is missing, so it can
            // run even if the state machine was never set up.
            if (GameStateMachine?.EndOfFreeSpins == null
                || GameStateMachine.MakeRequest == null)
            {
                return;
            }

            GameStateMachine.EndOfFreeSpins.Entered -= HideExpandedWilds;
            GameStateMachine.EndOfFreeSpins.Entered -= UnloadAnimationResources;

            GameStateMachine.MakeRequest.Entering -= HideExpandedWilds;
        }

        private void HideExpandedWilds()
        {
            // Stops the wild at row 0 of each reel index below _wildReels.Count, the same row the
            // banana peel animation starts.
            for (var reel = 0; reel < _wildReels.Count; reel++)
            {
                _wildActivator?.Stop(
                    reel, 
                    0, 
                    Slot80Constants.BANANA_PEEL_WILD_INDEX,
                    0);
            }
        }

        private void AddAnimationOnTransition(IResponseTransition<SpinResponse> transition)
        {
            // Captured once here, so the lazy delegate always falls back to the transition's
            // action as it was at wiring time.
            var currentAnimation = transition.TransitionAction;

            transition.SetLazyAnimation(
                delegate(SpinResponse response)
                    {
                        // Checked each time the transition builds its animation. The footer must
                        // be in free spins and CurrentResponse must carry mode id
                        // BANANA_PEEL_FREESPINS_ID; otherwise the original animation is kept. The
                        // wild scan reads CurrentResponse, not the response argument.
                        if (_footerComponent.Footer.IsFreeSpins
                            && CurrentResponse.freeSpinModeId == Slot80Constants.BANANA_PEEL_FREESPINS_ID)
                        {
                            return new SequenceInterval(
                                new FuncIntervalAction(
                                    delegate
                                        {
                                            // Sent when the sequence starts, before the video and
                                            // the wilds.
                                            MachineEnvironment.EventAggregator.SendMessageAsync<SlotEvents.PopupIsOpened>(null);
                                        }),
                                new SequenceInterval(
                                    _animation.GetStartAnimationActions(
                                        CurrentResponse,
                                        _wildActivator)),
                                currentAnimation);
                        }

                        return currentAnimation;
                    });
        }

        private void UnloadAnimationResources()
        {
            // Only the video scene is released; the helper object stays for the next free spins.
            _animation.UnLoadVideoScene();
        }

        public override void Dispose()
        {
            // The animation is disposed before the base, which stops its latest started action and
            // detaches the video.
            _animation?.Dispose();
            base.Dispose();
        }
    }
}
