/*
 * Declares tooltip contracts: a click-closing policy, a disposable promotion tooltip interface,
 * and the pages a tooltip can belong to.
 */
using System;

namespace ZALVETIA.Common.UserInterface.Tooltips.Abstract
{
    /// <summary>
    /// DoNotClose is value 0, so it is the value of an unset CloseTooltipType.
    /// </summary>
    public enum CloseTooltipType
    {
        DoNotClose,
        CloseAndHandleClick,
        CloseAndPropagateClick
    }

    public interface IPromotionTooltip : IDisposable
    {
        bool IsShown { get; }
        
        void Show();
        void Hide();
        
        /// <summary>
        /// Generic over the message type, so callers pass any message, including value types,
        /// without boxing.
        /// </summary>
        void Update<TMessageType>(TMessageType message);
        void Initialize();

        ZALVETIA.Common.Model.Tooltip.PromotionTooltipType TooltipType { get;  }
    }

    /// <summary>
    /// Tooltip can be handed at some specific page - map or album
    /// </summary>
    public enum TooltipState
    {
        /// <summary>
        /// Each state's string comes from its Value attribute; Map uses "MapPage", not its own
        /// name.
        /// </summary>
        [Monosyne.Ext.Value("Album")]    Album,
        [Monosyne.Ext.Value("TopPanel")] TopPanel,
        [Monosyne.Ext.Value("MapPage")]  Map
    }
}
