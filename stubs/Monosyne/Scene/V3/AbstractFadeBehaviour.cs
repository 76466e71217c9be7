// Stand-in for the engine's Monosyne.Scene.V3.AbstractFadeBehaviour: what brings a fade node's dimming in and out.
namespace Monosyne.Scene.V3
{
    public abstract class AbstractFadeBehaviour
    {
        /// <summary>The node whose fade this behaviour drives; set when the behaviour is given to the node.</summary>
        public FadeNode Node { get; internal set; }

        public abstract void AnimateFadeIn();

        public abstract void AnimateFadeOut();
    }
}
