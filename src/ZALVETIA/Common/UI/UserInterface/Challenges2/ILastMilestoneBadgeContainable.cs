/*
 * Exposes the layout group that holds last-milestone badges.
 */
using Monosyne.Scene.V3.Layout;

namespace ZALVETIA.Common.UI.UserInterface.Challenges2
{
    public interface ILastMilestoneBadgeContainable
    {
        LinearLayoutGroupNode BadgesHolder { get; }
    }
}
