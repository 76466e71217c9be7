/*
 * Contract for the tournament scoring help view: a feature icon holder, a linear layout of
 * triggers and an intro animation.
 */
using Monosyne.Scene.V3;
using Monosyne.Scene.V3.Layout;

namespace ZALVETIA.Common.UI.UserInterface.Tournaments
{
    public interface ITournamentsHowToScorePoints
    {
        ContainerNode FeatureIconHolder { get; }
        LinearLayoutGroupNode TriggersHolder { get; }
        void ShowIntroAnimation();
    }
}
