/*
 * Builds particle fly animations as interval actions, one for a single particle view model or a
 * list for many, both driven by the same animation data type.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot213.Models;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot213.AnimationProviders {
    interface IParticleAnimationProvider {
        AbstractIntervalAction GetParticleFlyAnimation(ParticleViewModel particleModel,
            ParticleAnimationData particleAnimationData);
        IList<AbstractIntervalAction> GetParticlesFlyAnimations(IList<ParticleViewModel> particleModels,
            ParticleAnimationData animationData);
    }
}
