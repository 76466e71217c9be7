/*
 * Declares a disposable jackpot wheel that exposes its init, start and end FSM states, a target
 * angle and a settable current angle. InitializeData takes a parent node and the win info.
 */
using System;
using ZALVETIA.Common.Model.Jackpot;
using Monosyne.Fsm;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UserInterface.Jackpot
{
    public interface IJackpotWheel : IDisposable
    {
        AbstractState WheelStartState { get; }
        AbstractState WheelEndState { get; }
        AbstractState WheelInitState { get; }

        float TargetAngle { get; }
        float CurrentAngle { get; set; }

        void InitializeData(ContainerNode parent, JackpotWinInfo winInfo);
    }
}
