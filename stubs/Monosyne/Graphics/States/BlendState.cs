// Stand-in for the engine's Monosyne.Graphics.States.BlendState: how drawn colours mix with those beneath;
// nothing is drawn here, the state only has its name.
namespace Monosyne.Graphics.States
{
    public class BlendState
    {
        public BlendState(string name)
        {
            Name = name;
        }

        public string Name { get; }

        public override string ToString() => Name;
    }
}
