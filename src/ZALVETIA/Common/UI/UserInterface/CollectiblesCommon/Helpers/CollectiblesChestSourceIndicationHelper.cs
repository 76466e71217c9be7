/*
 * Maps each CollectiblesTriggerType value to an upper-case label that names where a chest came
 * from. Many values share one label, so the text alone cannot tell them apart. Any value without a
 * case here falls through to "GENERAL". The class is static and keeps no state, so it can be
 * called from anywhere in any order.
 */
using Slots.Common.API.Model.Collectibles;

namespace ZALVETIA.Common.UI.UserInterface.CollectiblesCommon.Helpers
{
    public static class CollectiblesChestSourceIndicationHelper
    {
        /// <summary>
        /// Each case returns at once, so the order of the cases does not matter. Only values with
        /// no case reach the fallback at the end.
        /// </summary>
        public static string GetTriggerTypeName(CollectiblesTriggerType triggerType)
        {
            switch (triggerType)
            {
                case CollectiblesTriggerType.PURCHASE: return "PURCHASE";
                case CollectiblesTriggerType.SPIN_LIMIT: return "SPINS";
                case CollectiblesTriggerType.LEVEL_UP: return "LEVEL UP";
                // ADMIN returns the same "GENERAL" text as the fallback, so an admin-sourced chest
                // and an unmapped trigger look the same on screen.
                case CollectiblesTriggerType.ADMIN: return "GENERAL";
                case CollectiblesTriggerType.GIFTING: return "GIFT";
                case CollectiblesTriggerType.TUTORIAL: return "TUTORIAL";
                case CollectiblesTriggerType.COMPENSATION: return "COMPENSATION";
                case CollectiblesTriggerType.CHALLENGE: return "CHALLENGE";
                // Four different triggers (CHEST_COLLECTING, CHEST_CLAIM, AUTO_COLLECT,
                // COLLECTIBLES_COLLECTING) all show "COLLECTIBLES".
                case CollectiblesTriggerType.CHEST_COLLECTING: return "COLLECTIBLES";
                case CollectiblesTriggerType.CHEST_CLAIM: return "COLLECTIBLES";
                case CollectiblesTriggerType.AUTO_COLLECT: return "COLLECTIBLES";
                case CollectiblesTriggerType.COLLECTIBLES_COLLECTING: return "COLLECTIBLES";
                // Both inbox triggers show "INBOX".
                case CollectiblesTriggerType.COLLECTIBLES_SPIN_INBOX: return "INBOX";
                case CollectiblesTriggerType.COLLECTIBLES_CHEST_INBOX: return "INBOX";
                case CollectiblesTriggerType.COLLECTIBLES_VAULT_INVENTORY: return "VAULT";
                // The plain, refund and sale board reward triggers share "BOARD REWARD", so a
                // refund cannot be told from a sale by this label.
                case CollectiblesTriggerType.BOARD_REWARD: return "BOARD REWARD";
                case CollectiblesTriggerType.BOARD_REWARD_REFUND: return "BOARD REWARD";
                case CollectiblesTriggerType.BOARD_REWARD_SALE: return "BOARD REWARD";
                case CollectiblesTriggerType.COLLECTIBLES_RECOMPLETION: return "RECOMPLETION";
                case CollectiblesTriggerType.COLLECTIBLES_PREMIUM_RECOMPLETION: return "RECOMPLETION";
                case CollectiblesTriggerType.CASHBACK: return "CASHBACK";
                // All six JOKER_* triggers collapse to "JOKER CHEST".
                case CollectiblesTriggerType.JOKER_CHEST: return "JOKER CHEST";
                case CollectiblesTriggerType.JOKER_GUARANTEED_CHEST: return "JOKER CHEST";
                case CollectiblesTriggerType.JOKER_GENERAL_CHEST: return "JOKER CHEST";
                case CollectiblesTriggerType.JOKER_STARTER_CHEST: return "JOKER CHEST";
                case CollectiblesTriggerType.JOKER_RECOMPLETION_CHEST: return "JOKER CHEST";
                case CollectiblesTriggerType.JOKER_TRAVEL_CHEST: return "JOKER CHEST";
                case CollectiblesTriggerType.VIDEO_ADS: return "VIDEO ADS";
                case CollectiblesTriggerType.COLUMBUS: return "COLUMBUS";
                case CollectiblesTriggerType.DRAGON_BOARD_DONATED: return "DRAGON RUN";
                case CollectiblesTriggerType.GROWING_FORTUNE_REWARD: return "GROWING FORTUNE";
                case CollectiblesTriggerType.GROWING_FORTUNE_MULTIPLIER: return "GROWING FORTUNE";
                case CollectiblesTriggerType.ARIA_BOARD_FINISHED: return "ARIA";
                case CollectiblesTriggerType.ARIA_BOARD_REFILL_REWARD: return "ARIA";
                case CollectiblesTriggerType.GWT_TASK_BUTTON: return "PICK GAME";
                case CollectiblesTriggerType.GWT_SPECIAL_BUTTON: return "PICK GAME";
                case CollectiblesTriggerType.TREASURED_PEARL_REWARD: return "TREASURED PEARL";
                case CollectiblesTriggerType.TREASURED_PEARL_CHEST_BOARD: return "TREASURED PEARL";
                // UFLS_CHALLENGE gives the plural "CHALLENGES", while CHALLENGE gives the singular
                // "CHALLENGE". These are two distinct strings, not one shared label.
                case CollectiblesTriggerType.UFLS_CHALLENGE: return "CHALLENGES";
                case CollectiblesTriggerType.CHASE_REWARD: return "CHASE";
                case CollectiblesTriggerType.ACORNATION_SHOP: return "PRIZE PET";
                case CollectiblesTriggerType.ACORNATION_BUY_SOFT_CURRENCY: return "PRIZE PET";
                case CollectiblesTriggerType.ACORNATION_EGG_DRAWN: return "PRIZE PET";
                case CollectiblesTriggerType.DQ_LIVE_ROUND_REWARD: return "DAILY QUEST";
                case CollectiblesTriggerType.DQ_RETRY: return "DAILY QUEST";
                case CollectiblesTriggerType.HEIST: return "VEGAS HEIST";
                case CollectiblesTriggerType.BUY_TOURNAMENT_ITEMS: return "SIDE GAME";
                case CollectiblesTriggerType.GET_TOURNAMENT_REWARD: return "SIDE GAME";
                case CollectiblesTriggerType.CONTESTS: return "CONTESTS";
                case CollectiblesTriggerType.PALACE: return "PALACE";
                case CollectiblesTriggerType.STAR_SHOP: return "STAR SHOP"; 
            }
            // Fallback for any enum value without a case above, including values cast from
            // integers outside the declared members.
            return "GENERAL";
        }
    }
}
