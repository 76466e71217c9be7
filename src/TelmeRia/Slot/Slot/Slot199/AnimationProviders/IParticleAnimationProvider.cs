using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using System;

namespace TelmeRia.Slot.Slot.Slot199.AnimationProviders
{
    /// <summary>
    /// Provides convention for partciles animations
    /// </summary>
    internal interface IParticleAnimationProvider
    {
        /// <summary>
        /// Method of creating animation actions of particle movement where is first state fly by bezier curve path
        /// and second state staic.
        /// </summary>
        /// <param name="startFlyObject">Gets position of ending particle movement</param>
        /// <param name="particleObject">Component to animate</param>
        /// <param name="flyDestinationObject">Get position of moving object</param>
        /// <param name="startState">Form starting state</param>
        /// <param name="endState">Form ending state</param>
        /// <returns>Action of particle movement animation</returns>
        AbstractIntervalAction GetParticleFlyAnimation(
            AbstractNode startFlyObject,
            ControlNode particleObject,
            AbstractNode flyDestinationObject,
            string startState,
            string endState);
    }
}
