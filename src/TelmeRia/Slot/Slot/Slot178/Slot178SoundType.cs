namespace TelmeRia.Slot.Slot.Slot178
{
    /// <summary>
    /// Slot178 sound types
    /// </summary>
    public enum Slot178SoundType : byte
    {
        /// <summary>
        /// Burst wilds transition sound type
        /// </summary>
        BurstWildTransiton = 0,
        /// <summary>
        /// Mighty cash feature trigger sound type
        /// </summary>
        MightyCashTrigger = 1,
        /// <summary>
        /// Mighty cash icon feature win sound type
        /// </summary>
        MightyCashWin = 2,
        /// <summary>
        /// Respin jackpot win mini sound type
        /// </summary>
        RespinJpMini = 3,
        /// <summary>
        /// Respin jackpot win minor sound type
        /// </summary>
        RespinJpMinor = 4,
        /// <summary>
        /// Respin jackpot win major sound type
        /// </summary>
        RespinJpMajor = 5,
        /// <summary>
        /// Respin jackpot win super sound type
        /// </summary>
        RespinJpSuper = 6,
        /// <summary>
        /// Respin jackpot win grand sound type
        /// </summary>
        RespinJpGrand = 7,
        /// <summary>
        /// Respin coins fly to ORDINARY player balance
        /// </summary>
        RespinCoinsFly = 8,
        /// <summary>
        /// Mighty cash icon landing sound type
        /// </summary>
        MightyCashLanding = 9,
    }
}
