/*
 * Deposit box promotion states, each paired with a string through Value; None is 0 and maps to
 * "empty", not "none".
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.Model.Promotions.Types
{
    public enum DepositBoxPromotionState
    {
        [Value("empty")]
        None = 0,

        [Value("doubleSeed")]
        DoubleSeed,

        [Value("moreCoins")]
        MoreCoins,

        [Value("vaultSale")]
        VaultSale
    }
}
