/*
 * Base for the wheel's states. GetState returns either the state itself or its successor.
 * ProcessMoving turns the elapsed interval into a step through GetDelta and hands it to the system
 * to move the items.
 */
namespace TelmeRia.Slot.Slot.Slot148.Scatter.LinearWheel.States
{
    public abstract class BaseWheelState
    {
        protected readonly LinearMovingSystem System;
        protected readonly IWheelOfFortuneParameters Parameters;

        public abstract  BaseWheelState GetState();

        protected abstract double GetDelta(double time);

        protected BaseWheelState(LinearMovingSystem system, IWheelOfFortuneParameters parameters)
        {
            System = system;
            Parameters = parameters;
        }

        public virtual void ProcessMoving(double interval)
        {
            double delta = GetDelta(interval);
            System.ProcessMoving(delta);
        }
    }
}
