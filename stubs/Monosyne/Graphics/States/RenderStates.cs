// Stand-in for the engine's Monosyne.Graphics.States.RenderStates: the states a node draws its subtree with;
// a state left null is inherited from the parent.
namespace Monosyne.Graphics.States
{
    public class RenderStates
    {
        public BlendState BlendState { get; set; }

        public RasterizerContext RasterizerContext { get; set; }

        public ProjectionState ProjectionState { get; set; }
    }
}
