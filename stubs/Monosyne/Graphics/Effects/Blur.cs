// Stand-in for the engine's blur effect: what is drawn under it is blurred by Radius; the stand-in draws nothing.
namespace Monosyne.Graphics.Effects
{
    public class Blur : Effect
    {
        public Blur(RenderSupport renderSupport) : base(renderSupport)
        {
        }

        public int Radius { get; set; }
    }
}
