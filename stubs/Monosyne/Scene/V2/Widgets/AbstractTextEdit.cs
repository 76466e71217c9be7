// Stand-in for the engine's Monosyne.Scene.V2.Widgets.AbstractTextEdit: a V2 scene object in which a text is typed.
namespace Monosyne.Scene.V2.Widgets
{
    public class AbstractTextEdit : SceneObject
    {
        public AbstractTextEdit(Game game) : base(game)
        {
        }
    }
}
