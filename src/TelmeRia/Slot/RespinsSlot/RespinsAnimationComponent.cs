/*
 * Attaches animation builders to the transitions of the machine's respins state machine. Load
 * keeps the load context, GetStateMachineInternal stores the typed state machine, and Initialize
 * installs the default builder. Load must therefore precede Initialize, and the state machine must
 * be resolved before SetAnimation runs.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.RespinsSlot;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.RespinsSlot
{
    /// <summary>
    /// Plays the re-spins' animations on the respins state machine: each re-spin transition takes its
    /// animation from the builder, asked when the transition runs. The default builder is the
    /// DefaultRespinsAnimationBuilder; machines pass their own to SetAnimation in Initialize.
    /// </summary>
    class RespinsAnimationComponent : SlotComponent
    {
        /// <summary>
        /// This is set only in Load; GameEnvironment dereferences it, so reading that property
        /// earlier throws NullReferenceException.
        /// </summary>
        protected LoadContext LoadContext { get; private set; }

        protected GameEnvironment GameEnvironment => LoadContext.ReelsGame.GameEnvironment;

        protected IRespinsStateMachine<SpinResponse> RespinsStateMachine { get; private set; }

        protected override IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            // Stores the typed machine as a side effect of returning it. SetAnimation dereferences
            // RespinsStateMachine and throws NullReferenceException if this has not run.
            return RespinsStateMachine = MachineEnvironment.GetGameStateMachine<IRespinsStateMachine<SpinResponse>>();
        }

        public override void Load(LoadContext context)
        {
            base.Load(context);
            LoadContext = context;
        }

        public override void Initialize()
        {
            base.Initialize();
            SetAnimation(new DefaultRespinsAnimationBuilder(GameEnvironment.GetActionPlanBuilder<BaseActionPlanBuilder>(),
                new RespinsAnimationContext(LoadContext)));
        }

        protected void SetAnimation(IRespinsAnimationBuilder builder)
        {
            // Lazy animations receive the builder's method itself, so each animation is built when
            // its transition runs, not when it is installed.
            RespinsStateMachine.InitToRespinsRecovery.SetLazyAnimation<SpinResponse>(builder.RespinsRecoveryAnimation);
            // This transition takes no response argument, so the lambda reads CurrentResponse at
            // the moment the animation is built.
            RespinsStateMachine.RespinsToMakeRequest.SetLazyAnimation(() => builder.RespinsToMakeRequestAnimation(CurrentResponse));
            RespinsStateMachine.MakeRequestToStopBeginRespins.SetLazyAnimation<SpinResponse>(builder.MakeRequestToStopBeginRespinsAnimation);
            RespinsStateMachine.StopToBeginRespins.SetLazyAnimation<SpinResponse>(builder.StopToBeginRespinsAnimation);
            RespinsStateMachine.MakeRequestToStopRespins.SetLazyAnimation<SpinResponse>(builder.MakeRequestToStopRespinsAnimation);
            // The last respin's stop reuses the ordinary respin stop animation.
            RespinsStateMachine.MakeRequestToEndRespins.SetLazyAnimation<SpinResponse>(builder.MakeRequestToStopRespinsAnimation);
            RespinsStateMachine.StopToRespins.SetLazyAnimation<SpinResponse>(builder.StopToRespinsAnimation);
            RespinsStateMachine.StopToEndRespins.SetLazyAnimation<SpinResponse>(builder.StopToEndRespinsAnimation);
        }
    }
}
