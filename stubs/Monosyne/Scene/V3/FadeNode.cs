// Stand-in for the engine's Monosyne.Scene.V3.FadeNode: a container that dims what lies under it by its Fade (0 none,
// 1 full); its behaviour animates the fade in and out, its renderer would draw it: nothing is drawn.
namespace Monosyne.Scene.V3
{
    public class FadeNode : ContainerNode
    {
        private AbstractFadeBehaviour _fadeBehaviour;

        public FadeNode(Game game) : base(game)
        {
        }

        public float Fade { get; set; }

        public AbstractFadeBehaviour FadeBehaviour
        {
            get => _fadeBehaviour;
            set
            {
                _fadeBehaviour = value;
                if (value != null) value.Node = this;
            }
        }

        public AbstractFadeRenderer FadeRenderer { get; set; }
    }
}
