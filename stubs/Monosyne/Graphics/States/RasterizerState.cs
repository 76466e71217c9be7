// Stand-in for the engine's Monosyne.Graphics.States.RasterizerState: a rasterizer setting made on the device.
namespace Monosyne.Graphics.States
{
    public class RasterizerState
    {
        public RasterizerState(RasterizerDescription description)
        {
            Description = description;
        }

        public RasterizerDescription Description { get; }
    }
}
