// Stand-in for the engine's Monosyne.Graphics.States.RasterizerDescription: the rasterizer's settings.
namespace Monosyne.Graphics.States
{
    public struct RasterizerDescription
    {
        /// <summary>Whether drawing is limited to the rasterizer context's own view port.</summary>
        public bool ViewPortEnable { get; set; }
    }
}
