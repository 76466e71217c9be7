// Stand-in for the engine's Monosyne.Scene.V2.Glow2SceneObject: a glow effect over its children; nothing is drawn.
namespace Monosyne.Scene.V2
{
    public class Glow2SceneObject : SceneObject
    {
        public Glow2SceneObject(Game game) : base(game)
        {
        }
    }
}
