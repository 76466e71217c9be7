/*
 * Builds the reel effect for the start of a respin. A frame glow plays its "active" animation and
 * then its "default" animation, while the respin start sound plays alongside. Initialize must run
 * before GetEffectAction, because it looks up both scene objects that the action uses.
 */
using System.Linq;
using TelmeRia.Shared;
using TelmeRia.Slot.Components;
using TelmeRia.Slot.Components.ReelsEffects;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Scene;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot170.Animations
{
    public class Slot170FrameGlowEffect : SlotComponent, IReelsEffect
    {
        private GameComponent _frameGlow;
        private ISoundPlayerWrapper _startRespinSound;

        public override void Initialize()
        {
            base.Initialize();
            _frameGlow = MachineEnvironment.SlotScene.FindById<GameComponent>("frame_glow");
            // If the sound component is not found, the null-conditional chain short-circuits and
            // this field is left null.
            _startRespinSound = MachineEnvironment.SoundsScene.FindById<GameComponent>("respin_start_sound")
                ?.GetChildren()
                .FirstOrDefault()
                .ToSoundWrapper();
        }

        public AbstractIntervalAction GetEffectAction()
        {
            // The sound call and the glow sequence start together, and the glow finishes "active"
            // before it returns to "default".
            return new ParallelInterval(
                new FuncIntervalAction(() => _startRespinSound.PlaySound()),
                new SequenceInterval(
                    _frameGlow.GetAnimation("active"),
                    _frameGlow.GetAnimation("default")));
        }
    }
}
