using Monosyne;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.EventArgs;
using TelmeRia.Shared.Slot.Events;
using TelmeRia.Slot.Events.ReelsEvents;
using TelmeRia.Slot.SlotCommon;

namespace TelmeRia.Slot.EnvironmentComponents
{
    /// <summary>
    /// The component of the machine's game logic (BaseGameLogic), which advances on the game's frame pulse, kept
    /// here when the slot loads. A machine without a game state machine of its own plays on it: once every component
    /// has processed the environment, the game logic is put on it and the reels game is started with it and the
    /// start answer (StartGame), before the components hook its states. What the reels game tells is sent on as the
    /// game state machine's event senders send it: the reels speed up when a spin is asked, slow down when its answer
    /// comes and stop once they stopped (the spin's end goes on at once); the win, with the session's balance of the
    /// answer; the free spins' start and end, each awaiter released once its listeners took their references (no popup
    /// holds them here), and their counter and recovery at the next frame (a recovery is told as the reels game starts,
    /// before the components listen). Its subclasses make a game state machine instead
    /// (NewGameStateMachineComponent) and leave the environment without game logic.
    /// </summary>
    public class BaseGameLogicComponent : EnvironmentComponent
    {
        protected IFramePulse _framePulse;

        private BaseReelsGame ReelsGame => MachineEnvironment.ReelsGame;

        public override void Load(LoadContext context)
        {
            base.Load(context);
            _framePulse = context.Game.FramePulse;
        }

        public override void ProcessEnvironment()
        {
            base.ProcessEnvironment();
            MachineEnvironment.GameLogic = new BaseGameLogic(_framePulse);
        }

        /// <summary>
        /// The reels game's events are hooked before it starts: its game logic's states take the request's
        /// start and end handlers as they stand then.
        /// </summary>
        public override void InitializeStateMachine()
        {
            base.InitializeStateMachine();
            if (MachineEnvironment.GameLogic == null)
                return;
            ReelsGame.StartMakeRequest += Send<Accelerate>;
            ReelsGame.EndMakeRequest += Send<Decelerate>;
            ReelsGame.OnUpdateBalance += SendWin;
            ReelsGame.EndSpin += SendStop;
            ReelsGame.StartFreeSpins += SendAndRelease;
            ReelsGame.EndFreeSpins += SendAndRelease;
            ReelsGame.OnUpdateFreeSpinCount += SendNextFrame;
            ReelsGame.FreeSpinRecovery += SendNextFrame;
            ReelsGame.StartGame(MachineEnvironment, MachineEnvironment.ResponseWrapper.REStartGameResponse);
        }

        private void Send<T>() where T : new()
        {
            Send(new T());
        }

        private void Send<T>(T message)
        {
            MachineEnvironment.EventAggregator.SendMessage(message);
        }

        private void SendNextFrame<T>(T message)
        {
            MachineEnvironment.EventAggregator.SendMessage(message, MachineEnvironment.Dispatcher);
        }

        private void SendAndRelease<T>(T message) where T : IAwaitEvent
        {
            Send(message);
            message.Awaiter.Release();
        }

        private void SendWin(long winAmount, double freeSpinsAmount)
        {
            var answer = MachineEnvironment.ResponseWrapper.SpinGameResponse;
            if (answer != null)
                MachineEnvironment.GameSession.UpdateData(answer.userLevel, answer.userStatus);
            Send(new SlotEvents.Win(winAmount, freeSpinsAmount));
        }

        private void SendStop(Awaiter<bool> awaiter)
        {
            awaiter.AddRef();
            Send<Stop>();
            awaiter.Release();
        }
    }
}
