// Stand-in for the engine's Monosyne.Unit: the empty result of a popup or task that gives back nothing.
namespace Monosyne
{
    public class Unit
    {
        public static readonly Unit Nothing = new Unit();
    }
}
