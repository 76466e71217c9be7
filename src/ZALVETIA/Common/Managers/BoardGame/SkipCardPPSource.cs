/*
 * Enumerates the clicks and automatic triggers that can be recorded as the source of a skip-card
 * PP.
 */
namespace ZALVETIA.Common.Managers.BoardGame
{
    public enum SkipCardPPSource
    {
        ChallengeIndicatorClick,
        BoardPPButtonClick,
        MissionCardPPButtonClick,
        LoginTrigger,
        ExitBuyCoinsPPTrigger,
        BackToLobbyTrigger,
        FtdTrigger
    }
}
