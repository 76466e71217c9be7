// Stand-in for the engine's Monosyne.Graphics.Effects.Effect: a shader things are drawn with; nothing is drawn.
namespace Monosyne.Graphics.Effects
{
    public abstract class Effect
    {
        protected Effect(RenderSupport renderSupport)
        {
            RenderSupport = renderSupport;
        }

        public RenderSupport RenderSupport { get; }
    }
}
