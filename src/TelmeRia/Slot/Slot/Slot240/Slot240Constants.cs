/*
 * Holds fixed values shared by the Slot240 components: state names for the two special wins, the
 * regular engine index, grid sizes, icon ids and rapid-win limits.
 */
namespace TelmeRia.Slot.Slot.Slot240;

public class Slot240Constants
{
    public const string RapidFireWinState = "jackpot";

    public const string ScatterWinState = "freespins";

    public const int RegularEngineIndex = 0;
    public const int ReelsCount = 5;
    public const int LinesCount = 3;

    public const int PinatasIconId = 1;
    public const int ScatterIconId = 12;
    public const int RapidIconId = 11;
    public const int RapidAnimIconId = 15;
    public const int PlusFreeSpinIconId = 13;
    public const int FsWildIconId = 14;

    public const int FreeSpinsProgressiveId = 7;
    public const int ProgressIconsCount = 10;

    public const int RapidLinesCount = 5;
    /// <summary>
    /// Rapid wins need between MinRapidsToWin and MaxRapidsToWin icons. The footer sender uses the
    /// same threshold of 3, written as a literal.
    /// </summary>
    public const int MaxRapidsToWin = 9;
    public const int MinRapidsToWin = 3;
    public const int RapidWinStateOffset = 3;
}
