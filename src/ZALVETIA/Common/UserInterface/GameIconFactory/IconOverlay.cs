/*
 * Lists where a game icon can be placed and the overlay kinds that can be drawn on it. Each
 * overlay kind is tagged with a Value string.
 */
using Monosyne.Ext;

namespace ZALVETIA.Common.UserInterface.GameIconFactory
{
    public enum GameIconLocation
    {
        Page,
        Contest,
        Featured,
        Other
    }

    public enum IconOverlay
    {
        [Value("New")]
        New,
        [Value("Lock")]
        Lock,
        [Value("LockTitle")]
        LockTitle,
        [Value("Featured")]
        Featured,
        [Value("Comingsoon")]
        Comingsoon,
        /// <summary>
        /// Here and on Phoenix, Gryphix, Centaur and Pegasus, the Value text differs from the
        /// member name, so string lookups must match the attribute and not the enum name.
        /// </summary>
        [Value("SlotInProgress")]
        Loading,
        [Value("Maintenance")]
        Maintenance,
        [Value("DownloadIcon")]
        DownloadIcon,
        [Value("PayToUnlock")]
        PayToUnlock,
        [Value("Premium")]
        Premium,
        [Value("Jackpot")]
        Jackpot,
        [Value("Puzzle")]
        Puzzle,
        [Value("Challenge")]
        Challenge,
        [Value("JackpotMission")]
        JackpotMission,
        [Value("EliteIcon")]
        EliteIcon,
        [Value("CalroVio")]
        Phoenix,
        [Value("FourKingdoms")]
        Gryphix,
        [Value("LantavexJourney")]
        Centaur,
        [Value("CustomStamp")]
        CustomStamp,
         
        [Value("Crafting")]
        Crafting,
        [Value("FortunesOdyssey")]
        Pegasus,
        [Value("Opentoall")]
        OpenToAll,
        [Value("OpentoallAndNew")]
        OpenToAllAndNew,
        [Value("SuperWin")]
        SuperWin,
        [Value("TitleRibbon")]
        TitleRibbon,

        /// <summary>
        /// SlotId is the only overlay member without a Value attribute.
        /// </summary>
        SlotId
    }
}
