/*
 * Builds the fly-to-target animation for collected particles. Each particle plays its start-state
 * action while a linear move carries it to the target object over the same duration, alongside a
 * fixed empty wait. When that parallel step is over, the particle's end-state action runs. The
 * list method applies the single-particle builder to every model, with one shared animation data
 * object.
 */
using System.Collections.Generic;
using ContentSystem.Machine.ButtonPanels.Coins.Coins.ButtonPanel;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Scene.V3;
using TelmeRia.Slot.Slot.Slot213.Models;
using MinigameEngine.Infrastructure.Executor.CustomAction;

namespace TelmeRia.Slot.Slot.Slot213.AnimationProviders
{
    /// <summary>
    /// Стандартная анимация частиц для Slot213.
    /// Проигрывается анимация появления частицы и анимация передвижения к точке финиша с помощью MoveToObject,
    /// затем анимация исчезновения частицы.
    /// </summary>
    internal class Slot213ParticleAnimationProvider : IParticleAnimationProvider
    {
        /// <summary>
        /// Length in milliseconds of the empty action that runs beside the show and move steps
        /// inside the parallel step.
        /// </summary>
        private const int WaitDelay = 1000;

        public virtual AbstractIntervalAction GetParticleFlyAnimation(ParticleViewModel particleModel, ParticleAnimationData particleAnimationData)
        {
            AbstractIntervalAction startFlyAnimation = particleModel.GetActionByState(particleAnimationData.StartFlyParticleState);
            AbstractIntervalAction endFlyAnimation = particleModel.GetActionByState(particleAnimationData.EndFlyParticleState);

            var moveToObject = new MoveToObject(particleModel.Particle, particleAnimationData.ObjectToFly)
            {
                InterpolateFunction = Vector2D.LinearInterpolationDelegate,
                DurationInMilliseconds = startFlyAnimation.DurationInMilliseconds
            };

            var animationMoveToObjectWithoutLag = new ParallelInterval(startFlyAnimation, 
                moveToObject, 
                new EmptyIntervalAction(WaitDelay));

            return new SequenceInterval(animationMoveToObjectWithoutLag, 
                endFlyAnimation);
        }

        public IList<AbstractIntervalAction> GetParticlesFlyAnimations(IList<ParticleViewModel> particleModels, ParticleAnimationData animationData)
        {
            var flyAnimations = new List<AbstractIntervalAction>();

            // Produces one animation per model, in the same order, and an empty list gives an
            // empty result. Because the per-particle method is virtual, an override of it is used
            // here too.
            foreach (ParticleViewModel particleModel in particleModels)
            {
                flyAnimations.Add(GetParticleFlyAnimation(particleModel, animationData));
            }

            return flyAnimations;
        }
    }
}
