// Stand-in for the engine's Monosyne.Scene.V3.ProjectionSizeNode: a container sized by the projection.
namespace Monosyne.Scene.V3
{
    public class ProjectionSizeNode : ContainerNode
    {
        public ProjectionSizeNode(Game game) : base(game)
        {
        }
    }
}
