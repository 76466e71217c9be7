// Stand-in for the engine's Monosyne.Scene.V3.ProjectionBoundsNode: a container bounded by the projection.
namespace Monosyne.Scene.V3
{
    public class ProjectionBoundsNode : ContainerNode
    {
        public ProjectionBoundsNode(Game game) : base(game)
        {
        }
    }
}
