// Stand-in for the engine's Monosyne.Scene.V2.Widgets.Button: the plain V2 push button.
namespace Monosyne.Scene.V2.Widgets
{
    public class Button : AbstractButton
    {
        public Button(Game game) : base(game)
        {
        }
    }
}
