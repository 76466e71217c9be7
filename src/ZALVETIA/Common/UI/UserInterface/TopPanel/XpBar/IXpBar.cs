/*
 * Contract for the experience bar in the top panel. It exposes its root node and two tooltip
 * nodes, and raises events when the multiplier info or the double or triple XP purchase buttons
 * are clicked. Callers feed it a game session, promotions, the XP mode, the progress state and the
 * multiplier ribbon timer.
 */
using System;
using ZALVETIA.Common.Model.Promotions.Types;
using Monosyne;
using Monosyne.Scene.V3;
using Slots.Common;
using Slots.Common.API.Model.SkuData;
using Slots.Common.API.Model.UserInfo;

namespace ZALVETIA.Common.UI.UserInterface.TopPanel.XpBar
{
    public interface IXpBar : IDisposable
    {
        event Action XpMultiplierInfoClicked;

        event Action BuyDoubleXpClick;

        event Action BuyTripleXpClick;

        /// <summary>
        /// Gets the xp bar node.
        /// </summary>
        /// <value>
        /// The xp bar node.
        /// </value>
        ContainerNode Node { get; }

        /// <summary>
        /// Read-only end time of the multiplier ribbon, which UpdateXpMultiplierRibbonTime
        /// refreshes.
        /// </summary>
        DateTime XpMultiplierRibbonEndTime { get; }

        ControlNode PromotionsGroupTooltip { get; }

        ControlNode XpMultiplierTooltip { get; }

        void Redraw();

        void InitializeData(IGameSession gameSession);

        void LoopProgressExperienceAnimation();

        void OnProgressExperienceAnimation();

        void UpdatePromotions(PromotionsGroupInfo promotionsGroupInfo);

        void RemovePromotion(string promotion);

        void UpdateXpMultiplierRibbonTime();

        /// <summary>
        /// The XP mode and whether the buy XP button is active together set the look of the XP
        /// area.
        /// </summary>
        void UpdateXpAreaState(XpMode xpMode, bool buyXpButtonActivated);

        void UpdateProgressState(bool isMaxBetState, XpMode activatedXpMode);

        void MaxBetPromotionSetActive(bool active);
    }
}
