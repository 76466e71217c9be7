// Stand-in for the engine's Monosyne.Graphics.States.RasterizerContext: a rasterizer state with the view port
// it draws into.
namespace Monosyne.Graphics.States
{
    public class RasterizerContext
    {
        public RasterizerContext(RasterizerState state, ViewPort viewPort)
        {
            State = state;
            ViewPort = viewPort;
        }

        public RasterizerState State { get; }

        public ViewPort ViewPort { get; }
    }
}
