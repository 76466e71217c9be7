/*
 * Compile-time numbers and strings for the collectible albums. Shared limits for pages, summaries,
 * history and tooltips come first, then one region per album. Each region gives the album id, the
 * first id of its set-id block, its set, page and per-page group counts, and the texts that name
 * its chests, tutorials, story videos and restart-popup counter. From LantavexJourney on, set-id
 * blocks sit back to back: each first id is the previous first id plus that album's set count,
 * with LantavexJourney's extra star converter set 70 in between. Because these are const, each
 * value is copied into the code that reads it when that code is built, so a change reaches only
 * rebuilt callers.
 */
namespace ZALVETIA.Common.Model.Collectibles
{
    /// <summary>
    /// Static and made only of const members, so it holds no state and is read as
    /// CollectiblesConstants.Name; the #region blocks group members in the editor and have no
    /// effect on access.
    /// </summary>
    public static class CollectiblesConstants
    {
        /// <summary>
        /// All four per-page counts are 5, so four full pages hold 4 × 5 = 20 items; they are
        /// separate constants, so one page's count can change without the others.
        /// </summary>
        public const int FirstPageItemsCount = 5;
        public const int SecondPageItemsCount = 5;
        public const int ThirdPageItemsCount = 5;
        public const int FourthPageItemsCount = 5;
        public const int MaxSummaryPages = 5;
        /// <summary>
        /// Caps per summary page; with MaxSummaryPages at 5, the summary can show at most 5 × 1 = 5
        /// ace cards and 5 × 3 = 15 cards in all.
        /// </summary>
        public const int MaxAceCardsOnSummaryPage = 1;
        public const int MaxCardsOnSummaryPage = 3;
        public const int MaxPowerItemsCount = 8;
        public const int AlbumTutorialPagesCount = 11;
        public const int MaxHistoryItemsCount = 10;
        public const int MaxCardItemsPerScroll = 3;
        public const int AverageCountItemsAtChest = 5;
        public const int MaxStarConverterTooltipShownCount = 3;
        public const int MaxProgressTooltipShownCount = 3;
        public const int DefaultTypeId = 21;
        /// <summary>
        /// Same package type as LantavexJourneyTutorialChestPackageType. Change both together or
        /// they diverge.
        /// </summary>
        public const int DefaultTutorialChestPackageType = 1094;
        public const string DefaultPackageName = "Wooden Chest";
        /// <summary>
        /// CalroVio and CalroVioMini declare their own amount of 4, and RomanRiddle declares 5, the
        /// same as this one; changing this value does not change theirs.
        /// </summary>
        public const int DefaultStarConverterOptionsAmount = 5;

        public const string PowerItemCardType = "POWER";
        public const string OdysseyPegasusType = "PEGASUS";

        /// <summary>
        /// Sits outside the album regions though its text starts with the Hercules prefix; the
        /// value is the exact text, casing and hyphens included.
        /// </summary>
        public const string BingoBoardWalkthroughType = "Hercules-BingoBoard-Walkthrough";

        #region Video extensions

        /// <summary>
        /// Includes the leading dot, so it joins a base file name directly without an added
        /// separator.
        /// </summary>
        public const string VideoFileExtension = ".bik";

        #endregion

        #region CalroVio

        /// <summary>
        /// CalroVio sets 33 to 44: 12 sets = 3 pages × 4 groups.
        /// </summary>
        public const int CalroVioAlbumId = 4;
        public const int CalroVioFirstSetId = 33;

        public const int CalroVioAlbumSetsCount = 12;
        public const int CalroVioAlbumPagesCount = 3;
        public const int CalroVioAlbumGroupsOnPage = 4;
        public const int CalroVioStarConverterOptionsAmount = 4;
        public const string CalroVioAlbumName = "CalroVio";
        public const string CalroVioErrorMessage = "Lantavex' Show is currently unavailable";
        /// <summary>
        /// Any value kept under this key text is reachable only while the text stays the same.
        /// </summary>
        public const string CalroVioRestartPopupCounterKey = "OdysseyAlbumRestartPopupCounter";
        public const string CalroVioTutorialType = "CalroVio-Tutorial";
        public const string CalroVioStarConverterTutorialType = "CalroVio-StarConverter-Tutorial";
        public const string CalroVioStarConverterStoryVideoType = "CalroVio-StarConverter-StoryVideo";

        #endregion

        #region FourKingdoms

        public const int FourKingdomsAlbumId = 8;
        public const int FourKingdomsAlbumFirstSetId = 75;

        /// <summary>
        /// 13 sets from 75 give ids 75 to 87, but 4 pages × 3 groups place only 12 of them; the
        /// thirteenth, 75 + 12 = 87, is the id named FourKingdomsAlbumStarConverterSetId.
        /// </summary>
        public const int FourKingdomsAlbumSetsCount = 13;
        public const int FourKingdomsAlbumPagesCount = 4;
        public const int FourKingdomsAlbumGroupsOnPage = 3;
        public const string FourKingdomsAlbumName = "FourKingdoms";
        public const string FourKingdomsErrorMessage = "Four Kingdoms is currently unavailable";

        public const int FourKingdomsSpecialItemTypeId = 46;
        public const string FourKingdomsAceCardPackageName = "Gryphix Chest";

        public const int FourKingdomsAlbumStarConverterSetId = 87;

        public const string FourKingdomsCrownTutorialType = "FourKingdoms-Crown-StoryVideo-2";
        public const string FourKingdomsStarConverterTutorialType = "FourKingdoms-StarConverter-Tutorial-2";
        public const string FourKingdomsStarConverterStoryVideoType = "FourKingdoms-StarConverter-StoryVideo";
        public const string FourKingdomsRestartPopupCounterKey = "FourKingdomsAlbumRestartPopupCounter-2";
        public const string FourKingdomsInteractiveWalkthroughPath = "Monster-Interactive-Walkthrough-2";
        public const string FourKingdomsTutorialType = "FourKingdoms-Tutorial";
        public const string MonsterMiniGameVideoTutorial = "Monster-MiniGame-Video-Tutorial-2";

        #endregion

        #region LantavexJourney

        public const int LantavexJourneyAlbumId = 6;
        public const int LantavexJourneyAlbumFirstSetId = 58;

        /// <summary>
        /// 12 sets = 4 pages × 3 groups, ids 58 to 69; the star converter set 70 is 58 + 12, one
        /// past that block, whereas FourKingdoms counts its star converter set inside its 13.
        /// </summary>
        public const int LantavexJourneyAlbumSetsCount = 12;
        public const int LantavexJourneyAlbumPagesCount = 4;
        public const int LantavexJourneyAlbumGroupsOnPage = 3;
        public const int LantavexJourneyAlbumStarConverterSetId = 70;

        public const int LantavexJourneyTutorialChestPackageType = 1094;
        public const string LantavexJourneyAlbumName = "LantavexJourney";
        public const string LantavexJourneyErrorMessage = "Lantavex Journey is currently unavailable";

        public const int LantavexJourneySpecialItemTypeId = 71;
        public const string LantavexJourneyAceCardPackageName = "Centaur Chest";

        public const string LantavexJourneyStarConverterTutorialType = "LantavexJourney-StarConverter-Tutorial";
        public const string LantavexJourneyStarConverterStoryVideoType = "LantavexJourney-StarConverter-StoryVideo";
        public const string LantavexJourneyCrownTutorialType = "LantavexJourney-Crown-StoryVideo";
        public const string LantavexJourneyRestartPopupCounterKey = "FourKingdomsAlbumRestartPopupCounter";
        public const string LantavexJourneyInteractiveWalkthroughPath = "Heroes-Interactive-Walkthrough";
        public const string LantavexJourneyHeroesName = "HEROES' OBSERVATORY";

        public const string LantavexJourneyTutorialType = "LantavexJourney-Tutorial";

        #endregion

        #region CalroVioMini

        public const int MiniCalroVioAlbumId = 7;
        /// <summary>
        /// 71 follows LantavexJourney's sets 58 to 70. 4 sets = 1 page × 4 groups, so ids 71 to 74.
        /// </summary>
        public const int MiniCalroVioFirstSetId = 71;

        public const int MiniCalroVioAlbumSetsCount = 4;
        public const int MiniCalroVioAlbumPagesCount = 1;
        public const int MiniCalroVioAlbumGroupsOnPage = 4;
        public const int MiniCalroVioStarConverterOptionsAmount = 4;

        public const int MiniCalroVioTutorialChestPackageType = 2;
        public const string MiniCalroVioAlbumName = "CalroVioMini";
        /// <summary>
        /// Same text as CalroVioErrorMessage but a separate constant, so editing one leaves the
        /// other unchanged.
        /// </summary>
        public const string MiniCalroVioErrorMessage = "Lantavex' Show is currently unavailable";
        public const string MiniCalroVioTutorialType = "MiniAlbum-Tutorial";
        public const string MiniCalroVioPathTutorialType = "MiniAlbum-Path-Tutorial";

        public const string MiniCalroVioStarConverterTutorialType = "MiniAlbum-StarConverter-Tutorial";
        public const string MiniCalroVioStarConverterStoryVideoType = "MiniAlbum-StarConverter-StoryVideo";

        /// <summary>
        /// Declared in the CalroVioMini region though named for CalroVio; regions don't scope
        /// names, so these are reached by name like any other member.
        /// </summary>
        public const string CalroVioAceType = "ACE";
        public const string CalroVioAceCardPackageName = "Phoenix Chest";
        public const int CalroVioPhoenixTypeId = 24;

        /// <summary>
        /// Group 10 within CalroVio maps to absolute group 42 = 33 + 10 − 1. Keep the pair
        /// consistent with CalroVioFirstSetId.
        /// </summary>
        public const int CSSecretCharacterGroupId = 10;
        public const int CSSecretCharacterAbsoluteGroupId = 42;

        /// <summary>
        /// Same rule as the CalroVio pair: 71 + 3 − 1 = 73, so this pair must stay consistent with
        /// MiniCalroVioFirstSetId.
        /// </summary>
        public const int CSMiniSecretCharacterGroupId = 3;
        public const int CSMiniSecretCharacterAbsoluteGroupId = 73;

        #endregion

        #region FortunesOdyssey

        public const int FortunesOdysseyAlbumId = 9;
        /// <summary>
        /// 88 = 75 + 13, the first id after FourKingdoms' block; 12 sets = 3 pages × 4 groups give
        /// ids 88 to 99.
        /// </summary>
        public const int FortunesOdysseyAlbumFirstSetId = 88;

        public const int FortunesOdysseyAlbumSetsCount = 12;
        public const int FortunesOdysseyAlbumPagesCount = 3;
        public const int FortunesOdysseyAlbumGroupsOnPage = 4;
        public const string FortunesOdysseyAlbumName = "FortunesOdyssey";
        public const string FortunesOdysseyErrorMessage = "Fortunes Relaunch is currently unavailable";

        /// <summary>
        /// Type id 81 and the Pegasus Chest package name recur as separate constants in the
        /// FortunesBattles, Hercules and Odysseus regions, so changing one album's value leaves the
        /// rest as they are.
        /// </summary>
        public const int FortunesOdysseySpecialItemTypeId = 81;
        public const string FortunesOdysseyAceCardPackageName = "Pegasus Chest";

        public const string FortunesOdysseyStarConverterTutorialType = "FortunesOdyssey-StarConverter-Tutorial";
        public const string FortunesOdysseyStarConverterStoryVideoType = "FortunesOdyssey-StarConverter-StoryVideo";
        public const string FortunesOdysseyRestartPopupCounterKey = "FortunesOdyssey-RestartPopupCounter";
        public const string FortunesOdysseyTutorialType = "FortunesOdyssey-Tutorial";
        public const string FortunesOdysseyPathTutorialType = "FortunesOdyssey-Path-Tutorial";
        public const string FortunesOdysseyPathStoryVideoType = "FortunesOdyssey-Path-StoryVideo";

        #endregion

        #region FortunesBattles

        public const int FortunesBattleAlbumId = 10;
        /// <summary>
        /// 100 = 88 + 12, right after FortunesOdyssey's ids 88 to 99; 12 sets = 3 pages × 4 groups
        /// give ids 100 to 111.
        /// </summary>
        public const int FortunesBattleAlbumFirstSetId = 100;

        public const int FortunesBattleAlbumSetsCount = 12;
        public const int FortunesBattleAlbumPagesCount = 3;
        public const int FortunesBattleAlbumGroupsOnPage = 4;

        /// <summary>
        /// Named for FortunesOdyssey though placed under FortunesBattles; callers refer to it by
        /// this name alone.
        /// </summary>
        public const int FortunesOdysseyPowerItemTypeId = 87;
        public const string FortunesOdysseyPowerCardPackageName = "Power Chest";

        public const string FortunesBattleAlbumName = "FortuneBattles";

        public const int FortunesBattleSpecialItemTypeId = 81;
        public const string FortunesBattleAceCardPackageName = "Pegasus Chest";

        public const string FortunesBattleRestartPopupCounterKey = "FortunesBattle-RestartPopupCounter";
        public const string FortunesBattleTutorialType = "FortunesBattle-Tutorial";
        public const string FortunesBattlePathTutorialType = "FortunesBattle-Path-Tutorial";
        public const string FortunesBattlePathStoryVideoType = "FortunesBattle-Path-StoryVideo";
        public const string FortunesBattlePowerItemTutorialType = "FortunesBattle-PowerItems-Tutorial";

        #endregion

        #region Hercules

        public const int HerculesAlbumId = 11;
        /// <summary>
        /// 112 = 100 + 12, following FortunesBattles; ids 112 to 123 as 3 pages × 4 groups.
        /// </summary>
        public const int HerculesAlbumFirstSetId = 112;

        public const int HerculesAlbumSetsCount = 12;
        public const int HerculesAlbumPagesCount = 3;
        public const int HerculesAlbumGroupsOnPage = 4;
        public const string HerculesAlbumName = "Hercules";

        public const int HerculesSpecialItemTypeId = 81;
        public const string HerculesAceCardPackageName = "Pegasus Chest";

        public const string HerculesRestartPopupCounterKey = "Hercules-RestartPopupCounter";
        public const string HerculesTutorialType = "Hercules-Tutorial";
        public const string HerculesPathTutorialType = "Hercules-Path-Tutorial";
        public const string HerculesPathStoryVideoType = "Hercules-Path-StoryVideo";
        public const string HerculesPowerItemTutorialType = "Hercules-PowerItems-Tutorial";

        #endregion

        #region Odysseus

        public const int OdysseusAlbumId = 12;
        /// <summary>
        /// 124 = 112 + 12, following Hercules; ids 124 to 135.
        /// </summary>
        public const int OdysseusAlbumFirstSetId = 124;
        /// <summary>
        /// Only Odysseus and RomanRiddle declare a first card id; the other albums here give set
        /// ids alone.
        /// </summary>
        public const int OdysseusAlbumFirstCardId = 1614;

        public const int OdysseusAlbumSetsCount = 12;
        public const int OdysseusAlbumPagesCount = 3;
        public const int OdysseusAlbumGroupsOnPage = 4;
        public const string OdysseusAlbumName = "Odysseus";

        public const int OdysseusSpecialItemTypeId = 81;
        public const string OdysseusAceCardPackageName = "Pegasus Chest";

        public const string OdysseusRestartPopupCounterKey = "Odysseus-RestartPopupCounter";
        public const string OdysseusTutorialType = "Odysseus-Tutorial";
        public const string OdysseusPathTutorialType = "Odysseus-Path-Tutorial";
        public const string OdysseusPathStoryVideoType = "Odysseus-Path-StoryVideo";
        public const string OdysseusPowerItemTutorialType = "Odysseus-PowerItems-Tutorial";

        #endregion

        #region RomanRiddle

        public const int RomanRiddleAlbumId = 13;
        public const string RomanRiddleAlbumName = "RomanRiddle";
        public const string RomanRiddleErrorMessage = "Roman Riddle is currently unavailable";

        /// <summary>
        /// 136 = 124 + 12, following Odysseus; ids 136 to 147 as 3 pages × 4 groups.
        /// </summary>
        public const int RomanRiddleAlbumFirstSetId = 136;
        public const int RomanRiddleAlbumFirstCardId = 1767;

        public const int RomanRiddleAlbumSetsCount = 12;
        public const int RomanRiddleAlbumPagesCount = 3;
        public const int RomanRiddleAlbumGroupsOnPage = 4;
        public const int RomanRiddleStarConverterOptionsAmount = 5;

        public const int RomanRiddleSpecialItemTypeId = 103;
        public const string RomanRiddleAceCardPackageName = "Ace Chest";

        public const string RomanRiddleRestartPopupCounterKey = "RomanRiddle-RestartPopupCounter";
        public const string RomanRiddleTutorialType = "RomanRiddle-Tutorial";
        public const string RomanRiddlePathTutorialType = "RomanRiddle-Path-Tutorial";
        public const string RomanRiddlePathStoryVideoType = "RomanRiddle-Path-StoryVideo";
        public const string RomanRiddlePowerItemTutorialType = "RomanRiddle-PowerItems-Tutorial";

        #endregion
    }
}
