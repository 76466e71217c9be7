/*
 * Tooltip for the user inbox promotion; rather than updating nodes itself, it passes the coins
 * multiplier from each UserInboxTooltipEvent to a callback supplied by its owner.
 */
using System;
using ZALVETIA.Common.Model.Tooltip;
using ZALVETIA.Common.Model.Promotions;
using ZALVETIA.Common.UserInterface.Tooltips.Abstract;
using Monosyne.Scene.V3;
using Slots.Common;

namespace ZALVETIA.Common.UserInterface.Tooltips.Promotions
{
    internal class UserInboxPromotionTooltip : AbstractPromotionTooltip
    {
        private Action<int> _setMultiplier;
        public UserInboxPromotionTooltip(IEventAggregator eventAggregator, ControlNode controlNode,
            ContainerNode parentScene)
            : base(PromotionTooltipType.UserInboxPromotion, eventAggregator, controlNode, parentScene, null)
        {
        }

        /// <summary>
        /// This is an overload, not the base Initialize; until it is called, the callback stays
        /// null and multipliers from events are dropped.
        /// </summary>
        public void Initialize(Action<int> setMultiplier)
        {
            _setMultiplier = setMultiplier;
        }

        public override void Update<TMessageType>(TMessageType message)
        {
            if (message is UserInboxTooltipEvent promotionEvent)
            {
                _setMultiplier?.Invoke(promotionEvent.CoinsMultiplier);
            }

            base.Update(message);
        }
    }
}
