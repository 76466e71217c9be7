/*
 * Attaches the free spins' animations to the game state machine in Initialize. Each one is given
 * as a lambda or a LazyAction, so the action and the MachineEnvironment values it reads are taken
 * when the animation is requested, not at Initialize. The virtual hooks below let a subclass swap
 * the target machine, the spin config or any single animation.
 */
using System.Linq;
using Monosyne.Actions.Interval;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;

namespace TelmeRia.Slot.Actions.Lines.Animations
{
    /// <summary>
    /// The free spins' animations on the game state machine: the scatter win that begins them (after
    /// the stop of the spin that won them), the lines taken down as they begin, and for each free
    /// spin its start, its reel stops and its win lines (also on the last one).
    /// </summary>
    public class FreeSpinAnimationComponent : BaseSpinAnimationComponent
    {
        public override void Initialize()
        {
            base.Initialize();
            // Taken through the virtual hook, so a subclass can point all of these animations at
            // another machine.
            IGameStateMachine<SpinResponse> stateMachine = GetStateMachineInternal();

            // The spin that wins free spins can itself be a free spin. While SlotState.IsFreespins
            // holds, it stops with the free-spin config and sounds; otherwise it uses the regular
            // ones.
            stateMachine.MakeRequestToStopBeginFreeSpin.SetLazyAnimation<SpinResponse>(response => MachineEnvironment.SlotState.IsFreespins
                ? CreateSlotStopAction(response)
                : CreateSlotStopAction(response, GetRegularSpinConfig(), GetRegularSoundModel()));
            // The scatter win uses the regular config and regular sounds, with the scatter icons'
            // indexes taken from SlotParams.
            stateMachine.StopToBeginFreeSpin.SetLazyAnimation<SpinResponse>(response => CreateScatterAnimation(response));
            stateMachine.BeginFreeSpins.StateEnterAction = new LazyAction(GetBeginFreeSpinsEnterAction);
            // Starting a free spin takes no response and uses the free-spin config and the
            // free-spin start sound.
            stateMachine.FreeSpinToMakeRequest.SetLazyAnimation(() => CreateStartSpinAnimation(MachineEnvironment.GameConfig.FreeSpinConfig));
            // Receives both the current and the previous response, and by default stops with the
            // current one only.
            stateMachine.MakeRequestToStopFreeSpin.SetLazyAnimation<SpinResponse>(MakeRequestToStopFreeSpinsAnimation);
            stateMachine.StopToFreeSpin.SetLazyAnimation<SpinResponse>(response => CreateFreeSpinAnimation(response));
            stateMachine.StopToEndFreeSpin.SetLazyAnimation<SpinResponse>(response => CreateFreeSpinAnimation(response));
        }

        protected virtual IGameStateMachine<SpinResponse> GetStateMachineInternal()
        {
            return GameStateMachine;
        }

        protected virtual AbstractIntervalAction GetBeginFreeSpinsEnterAction()
        {
            return new ClearLinesAction(MachineEnvironment.LineRenderObject);
        }

        protected virtual AbstractIntervalAction CreateStartSpinAnimation(ISpinConfig spinConfig)
        {
            // Only the first anticipator activator is used, and a null or empty list passes null.
            return new StartSpinAction(MachineEnvironment.ReelEngine, MachineEnvironment.AnticipatorActivator?.FirstOrDefault(),
                                       MachineEnvironment.GameConfig.AnticipationConfig, MachineEnvironment.LineRenderObject,
                                       MachineEnvironment.FreeSpinSoundModel.GetStartSpinSound(), spinConfig);
        }

        /// <summary>
        /// A free spin stops at the free-spin pace with the free-spin sounds.
        /// </summary>
        protected override AbstractIntervalAction CreateSlotStopAction(SpinResponse response)
        {
            return CreateSlotStopAction(response, MachineEnvironment.GameConfig.FreeSpinConfig, MachineEnvironment.FreeSpinSoundModel);
        }

        protected virtual AbstractIntervalAction MakeRequestToStopFreeSpinsAnimation(SpinResponse current, SpinResponse previous)
        {
            return CreateSlotStopAction(current);
        }

        protected virtual AbstractIntervalAction CreateFreeSpinAnimation(SpinResponse response)
        {
            return BuildFreeSpinLineAction(response, MachineEnvironment.GameConfig.FreeSpinConfig);
        }

        /// <summary>
        /// Takes the spin config as a parameter, and CreateFreeSpinAnimation passes the free-spin
        /// config.
        /// </summary>
        protected virtual AbstractIntervalAction BuildFreeSpinLineAction(SpinResponse response, ISpinConfig spinConfig)
        {
            return new FreeSpinLineAction(MachineEnvironment.ReelEngine, response.WinLines, MachineEnvironment.LineModel, MachineEnvironment.LineRenderObject,
                                          spinConfig, MachineEnvironment.FreeSpinSoundModel.GetWinSound());
        }

        protected virtual AbstractIntervalAction CreateScatterAnimation(SpinResponse response)
        {
            // Although it plays on the way into free spins, it is paced by the regular config and
            // gets both the regular win and start-spin sounds.
            return new ScatterLineAction(MachineEnvironment.ReelEngine, response.ViewReels, response.WinLines, MachineEnvironment.LineModel,
                                         MachineEnvironment.LineRenderObject, GetRegularSpinConfig(), LineAnimationName, GetRegularSoundModel().GetWinSound(),
                                         GetRegularSoundModel().GetStartSpinSound(), MachineEnvironment.SlotParams.ScatterIcons.Select(icon => icon.IconIndex));
        }
    }
}
