/*
 * Progress bar filling durations per hero, read by casting to int: 4000, 2000, 1250, 625 and 200,
 * getting shorter for each later hero.
 */
namespace ZALVETIA.Common.UI.UserInterface.LantavexJourney.MiniGame
{
    /// <summary>
    /// Internal, so only code in the same assembly can use it.
    /// </summary>
    internal enum ProgressBarDuration
    {
        FirstHeroProgressBarFillingDuration = 4000,
        SecondHeroProgressBarFillingDuration = 2000,
        ThirdHeroProgressBarFillingDuration = 1250,
        FourthHeroProgressBarFillingDuration = 625,
        FifthHeroProgressBarFillingDuration = 200
    }
}
