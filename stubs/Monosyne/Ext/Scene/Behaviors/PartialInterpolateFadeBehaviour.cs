// Stand-in for the engine's Monosyne.Ext.Scene.Behaviors.PartialInterpolateFadeBehaviour: fades a node in to a part
// of full dimming (the given fade) and out to none, interpolating on the game's frame pulse through Action.
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using Monosyne.Utils;

namespace Monosyne.Ext.Scene.Behaviors
{
    public class PartialInterpolateFadeBehaviour : AbstractFadeBehaviour
    {
        private const float DurationInMilliseconds = 500f;

        private readonly float _fade;
        private ActionActivator _activator;

        public PartialInterpolateFadeBehaviour(float fade)
        {
            _fade = fade;
        }

        /// <summary>The interpolation run for each fade; its time function shapes the fade.</summary>
        public InterpolateIntervalAction<float> Action { get; } = new InterpolateIntervalAction<float>();

        public override void AnimateFadeIn()
        {
            AnimateTo(_fade);
        }

        public override void AnimateFadeOut()
        {
            AnimateTo(0f);
        }

        /// <summary>Stops a running fade where it is and interpolates from there to the value.</summary>
        private void AnimateTo(float fade)
        {
            _activator?.Stop();
            Action.WithParameters(DurationInMilliseconds, Node.Fade, fade, MathHelper.LinearInterpolation);
            Action.ValueChange -= SetFade;
            Action.ValueChange += SetFade;
            _activator = new ActionActivator(Node.Game.FramePulse, Action);
            _activator.Start();
        }

        private void SetFade(float fade)
        {
            Node.Fade = fade;
        }
    }
}
