// Stand-in for the engine's Monosyne.Graphics.States.ProjectionState: a projection set on the device.
namespace Monosyne.Graphics.States
{
    public class ProjectionState
    {
        public ProjectionState(ProjectionDescription description)
        {
            Description = description;
        }

        public ProjectionDescription Description { get; }
    }
}
