// Stand-in for the engine's Monosyne.Graphics.Effects.VertexColor: the effect that colours each vertex by its own
// colour; IntType is its number with the effect factory.
namespace Monosyne.Graphics.Effects
{
    public class VertexColor : Effect
    {
        public const int IntType = 1;

        public VertexColor(RenderSupport renderSupport) : base(renderSupport)
        {
        }
    }
}
