// Stand-in for the engine's Monosyne.Graphics.Batchers.QuadBatch: draws textured quads in one batch; nothing is
// drawn.
namespace Monosyne.Graphics.Batchers
{
    public class QuadBatch
    {
        public void BeginBatch(Texture2D texture, int quadCount)
        {
        }

        public void AddQuad(ref RectangleF rectangle, float u1, float v1, float u2, float v2, ref Vector2D origin, ref Matrix2D transform, ref Color color)
        {
        }
    }
}
