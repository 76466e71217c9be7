// Stand-in for the engine's Monosyne.Scene.V2.Blur2SceneObject: a blur effect over its children; nothing is drawn.
namespace Monosyne.Scene.V2
{
    public class Blur2SceneObject : SceneObject
    {
        public Blur2SceneObject(Game game) : base(game)
        {
        }
    }
}
