// Stand-in for the engine's Monosyne.Scene.V2.Widgets.ProgressBar: a V2 scene object showing a value in a range.
using Monosyne.Scene.V3.Widgets;

namespace Monosyne.Scene.V2.Widgets
{
    public class ProgressBar : SceneObject
    {
        public ProgressBar(Game game) : base(game)
        {
        }

        public Numeric Numeric { get; } = new Numeric();
    }
}
