/*
 * Top panel contract with a logo container, three layout holders, pick, round and promotion
 * setters, badge state triggers, and three click events.
 */
using System;
using Monosyne.Scene.V3.Layout;
using Monosyne.Scene.V3;

namespace ZALVETIA.Common.UI.UserInterface.MemoryBoardGame
{
    public interface IMemoryBoardGameTopPanel
    {
        ControlNode LogoContainer { get; }
        LinearLayoutGroupNode MileStoneHolder { get; }
        LinearLayoutGroupNode BoardPrizeHolder { get; }
        LinearLayoutGroupNode GamePrizeHolder { get; }

        /// <summary>
        /// Picks arrive as an int, while round and promotion arrive as strings, so those two texts
        /// must be formatted by the caller.
        /// </summary>
        void SetPicksAmount(int amount);
        void SetRoundTxt(string round);
        void SetPromotionTxt(string promotion);
        void RoundBadge_Default();
        void RoundBadge_Visible();
        void StarBadge_Default();
        void StarBadge_Visible();
        void CentralBoardStates_Static();

        event Action BackButtonClicked;
        event Action InfoButtonClicked;
        event Action OpenExtraPicksPPClicked;
    }
}
