/*
 * Contract for the tournament threshold view: two icon holders, an intro animation, the user's
 * avatar details, and the score set against the score threshold.
 */
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.Tournaments
{
    public interface ITournamentsThreshold 
    {
        ContainerNode IconTopHolder { get; }
        ContainerNode IconProgressHolder { get; }
        void ShowIntroAnimation();
        void SetAvatar(string avatarId, string userSnId, string userName);
        void SetThresholdInfo(long score, long scoreThreshold);
    }
}
