// Stand-in for the engine's Monosyne.Scene.Components.RenderStatesComponent: the states a node draws its subtree
// with; a state left null is inherited from the parent.
using Monosyne.Graphics.Effects;
using Monosyne.Graphics.States;

namespace Monosyne.Scene.Components
{
    public class RenderStatesComponent
    {
        public BlendState BlendState { get; set; }

        public RasterizerContext RasterizerContext { get; set; }

        public ProjectionState ProjectionState { get; set; }

        public Effect Effect { get; set; }
    }
}
