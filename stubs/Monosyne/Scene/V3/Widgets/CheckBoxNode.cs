// Stand-in for the engine's Monosyne.Scene.V3.Widgets.CheckBoxNode: a button that is checked or not; a click
// turns it over.
using Monosyne.Scene.V3;

namespace Monosyne.Scene.V3.Widgets
{
    public class CheckBoxNode : AbstractButtonNode
    {
        public CheckBoxNode(Game game) : base(game)
        {
            Clicked += () => Checked = !Checked;
        }
    }
}
