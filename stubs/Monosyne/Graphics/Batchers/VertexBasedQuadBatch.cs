// Stand-in for the engine's Monosyne.Graphics.Batchers.VertexBasedQuadBatch: draws quads given by their vertices
// (the lines) in one batch; nothing is drawn.
using Monosyne.Graphics.Primitives;

namespace Monosyne.Graphics.Batchers
{
    public class VertexBasedQuadBatch
    {
        public void BeginBatch(Texture2D texture, int quadCount)
        {
        }

        public void AddQuads(PolylineVertex[] vertices, int quadCount, ref Vector2D position, ref Vector2D origin, ref Matrix2D transform, ref Color color)
        {
        }
    }
}
