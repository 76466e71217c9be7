// Stand-in for the engine's Monosyne.Scene.V3.SpriteNode: a sprite; nothing is drawn.
namespace Monosyne.Scene.V3
{
    public class SpriteNode : SpriteRendererNode
    {
        public SpriteNode(Game game) : base(game)
        {
        }

        /// <summary>Sets the bounding rectangle to the size the sprite is drawn at.</summary>
        public void CalculateBounds()
        {
            BoundingRect = new Rectangle(0, 0, SpriteRenderer.Size.Width, SpriteRenderer.Size.Height);
        }
    }
}
