// Stand-in for the engine's Monosyne.Scene.V2.Widgets.CheckBox: a button that is checked or not.
namespace Monosyne.Scene.V2.Widgets
{
    public class CheckBox : AbstractButton
    {
        public CheckBox(Game game) : base(game)
        {
        }

        public bool Checked { get; set; }
    }
}
