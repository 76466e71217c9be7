using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Events;
using Monosyne.Fsm;

namespace TelmeRia.Core.BaseGame
{
    /// <summary>
    /// This is a base class of all game logic classes, that can be accessed externally (i.e. by game integrator)
    /// </summary>
    public abstract class AbstractGameLogic
    {
        public abstract void Update(GameTime time);

        public abstract void PostEvent(Event e);

        public abstract Event WillNextEvent();

        public abstract void AddParallelAction(AbstractTransition transition, AbstractIntervalAction action);

        public abstract void AddSequenceAction(AbstractTransition transition, AbstractIntervalAction action);
    }
}
