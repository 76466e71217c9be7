/*
 * Names used to find parts of the auto play mini game scene: object ids, state ids for coins, free
 * spins and jackpot tiers, an item pattern, suffixes for static, win and last variants, and text
 * field ids.
 */
using System.Collections.Generic;

namespace TelmeRia.Slot.Slot.Slot197.Minigame
{
    internal interface IAutoPlayMiniGameNameConvention
    {
        string CoinsStateId { get; }
        string FieldObjectId { get; }
        string FreeSpinsStateId { get; }
        string GameObjectId { get; }
        string GrandStateId { get; }
        string ItemPattern { get; }
        string JackpotTitleStateId { get; }
        string LastSuffixId { get; }
        string MajorStateId { get; }
        string MinorStateId { get; }
        string StaticSuffixId { get; }
        string TitleObjectId { get; }
        string WinSuffixId { get; }
        IList<string> TextFieldIds { get; }
    }
}
