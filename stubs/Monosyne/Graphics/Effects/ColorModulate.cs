// Stand-in for the engine's colour-modulate effect: what is drawn under it is tinted by its node's colour; IntType is
// its number with the effect factory.
namespace Monosyne.Graphics.Effects
{
    public class ColorModulate : Effect
    {
        public const int IntType = 2;

        public ColorModulate(RenderSupport renderSupport) : base(renderSupport)
        {
        }
    }
}
