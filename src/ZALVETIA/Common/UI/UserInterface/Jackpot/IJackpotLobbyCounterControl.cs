/*
 * Lobby jackpot counter contract that exposes its scene node and one setter per prize tier, five
 * tiers in all.
 */
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.Jackpot
{
    public interface IJackpotLobbyCounterControl
    {
        /// <summary>
        /// The node through which the counter is placed in a scene.
        /// </summary>
        AbstractNode SceneNode { get; }
        void SetMinorPrizePool(double value);
        void SetMajorPrizePool(double value);
        void SetGrandPrizePool(double value);
        void SetSuperPrizePool(double value);
        void SetUltimatePrizePool(double value);
    }
}
