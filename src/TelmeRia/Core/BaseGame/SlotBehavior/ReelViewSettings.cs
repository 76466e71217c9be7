/*
 * Two enums: one selects the spin mode, the other whether wilds are normal or expanding.
 */
namespace TelmeRia.Core.BaseGame.SlotBehavior
{
    public enum SpinBehaviorMode
    {
        Regular,
        Free,
        Scatter,
        Bonus,
        ReSpin
    }

    public enum WildBehaviorMode
    {
        NormalWild,
        ExpandingWild
    }
}
