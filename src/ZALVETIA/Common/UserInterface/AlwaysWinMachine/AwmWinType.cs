/*
 * Enumerates always-win machine outcomes numbered 1 to 17, with no zero member; each symbol has X2
 * and X3 variants on consecutive values, and Any is 17.
 */
namespace ZALVETIA.Common.UserInterface.AlwaysWinMachine
{
    public enum AwmWinType
    {
        TripleSevenX2 = 1,
        TripleSevenX3 = 2,
        DoubleSevenX2 = 3,
        DoubleSevenX3 = 4,
        SevenX2 = 5,
        SevenX3 = 6,
        CherryX2 = 7,
        CherryX3 = 8,
        GrapeX2 = 9,
        GrapeX3 = 10,
        LemonX2 = 11,
        LemonX3 = 12,
        MelonX2 = 13,
        MelonX3 = 14,
        MixedSevenX2 = 15,
        MixedSevenX3 = 16,
        Any = 17
    }
}
