/*
 * Replaces the anticipator sound of the inherited bonus animation with one taken from the sounds
 * scene. Initialize finds the "anticipationStart" node once, after base initialization, and caches
 * it as a sound wrapper. GetAnticipatorSound returns that cached wrapper, so it returns null until
 * Initialize has run.
 */
using TelmeRia.Slot.Components.LandingAnimator;
using TelmeRia.Slot.Slot.Slot142.Animations;
using System.Collections.Generic;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;
using Monosyne.Scene.V3;
using Monosyne.Components;

namespace TelmeRia.Slot.Slot.Slot231.ReelAnimationComponents
{
    /// <summary>
    /// Bonus animation that uses this game's anticipation sound for the anticipator.
    /// </summary>
    internal class Slot231BonusAnimationComponent : Slot142BonusAnimationComponent
    {
        private ISoundPlayerWrapper _anticipationSound;

        public Slot231BonusAnimationComponent(IList<ILandingAnimator> landingAnimators) : base(landingAnimators)
        {
        }

        public override void Initialize()
        {
            base.Initialize();
            _anticipationSound = MachineEnvironment.SoundsScene
                .FindById<GameComponent>("anticipationStart")
                .ToSoundWrapper();
        }

        protected override ISoundPlayerWrapper GetAnticipatorSound()
        {
            return _anticipationSound;
        }
    }
}
