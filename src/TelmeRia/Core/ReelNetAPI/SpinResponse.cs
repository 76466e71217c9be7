/*
 * Describes one spin result as plain classes with only public members and no logic. SpinResponse
 * gathers the visible reels, the winning lines as Line objects, free-spin and re-spin counters,
 * feature messages and win amounts. No member has an initialiser, so every list and object starts
 * as null, and readers must check before use.
 */
using System.Collections;
using System.Collections.Generic;

namespace TelmeRia.Core.ReelNetAPI
{
	/// <summary>
	/// One winning entry; its WinAmount is a long, like the totals in SpinResponse.
	/// </summary>
	public class Line
	{
		public int LineIndex;
		public List<int> IconsIndexes;
		public long WinAmount;
		public bool IsScatter;
		public bool IsBonus;
		public int FreeSpinsCount;
	}

	public class FreeSpin
	{
		public bool IsBegin;
		public int Count;
	}

	public class SuperStack
	{
		public List<int> IconPositions;
		public int WinIcon;
		public int Multiplier;
	}

	public class ScatterInfo
	{
		public double ProgressiveMultiplier;
		public int Id;
		public int FreeSpinsMultiplier;
		public int FreeSpinCount;
		public int ReSpinCount;
		public bool Bonus;
		public int BetMultiplier;
		public List<int> ActiveGameZones;
	}

	public class FeatureMessage
	{
		public int TriggerId;
		/// <summary>
		/// Values may hold items of any type, so each one must be cast by the reader.
		/// </summary>
		public List<object> Values;
		public string TriggerType;
		public int WinType;
	}

	public class SpinResponse
	{
		/// <summary>
		/// Visible symbol ids, one inner list per reel.
		/// </summary>
		public List<List<int>> ViewReels;
		/// <summary>
		/// Entries are the Line objects defined above in this file.
		/// </summary>
		public List<Line> WinLines;
		public int CurrentFreeSpins;
		public int TotalFreeSpins;
		public bool IsBonus;
		public int BonusNumber;
		public bool IsScatter;
		public string ScatterType;
		public Bet Bet;
		public double AverageBet;
		public GameFeatureModel BetMultiplier;
		public int LinesCount;
		/// <summary>
		/// Amounts are kept as long so large coin values do not overflow int.
		/// </summary>
		public long WinAmount;
		public long InitialFsWinAmount;
		public int NewFreeSpinsCount;
		public long CollapsingWinAmount;
		public double FreeSpinsAmount;
		public bool FiveInRow;
		/// <summary>
		/// Typed as object, like RateStatusEnum and LevelRewards below, so its shape is not checked
		/// at compile time.
		/// </summary>
		public object lastScatterChoose;
		public int freeSpinModeId;
		public int miniGameId;
		public int regularSpinsMultiplier;
		public List<Slots.Common.API.Model.Machine.ProgressiveState> ProgressiveStates;
		public List<CollapsedIcon> PreviousCollapsedIcons;
		public object RateStatusEnum;
		public object LevelRewards;
		public List<SuperStack> SuperStacks;
		public double ExperienceMultiplier;
		public int IncreasingFreeSpinMultiplier;
		public List<int> WildPositions;
		public long FreeSpinsMinimalWin;
		public long LastBetValue;
		public bool IsCollapsing;
		/// <summary>
		/// Holds a FreeSpin with its own Count, separate from the int counters CurrentFreeSpins and
		/// TotalFreeSpins above.
		/// </summary>
		public FreeSpin FreeSpins;
		public int ReSpinCount;
		public int TotalReSpins;
		public int ReSpinModeId;
		public double FreeSpinsMultiplier;
		public long RandomEventMultiplier;
		public bool ProceedEvaluation;
		public List<int> ActiveGameZones;
		public int GameStage;

		/// <summary>
		/// Used with ExtraWinHelper to choose the big, mega or super win display.
		/// </summary>
		public ExtraWinType WinType { get; set; }
		/// <summary>
		/// Entries are FeatureMessage objects, whose TriggerType is a string and whose Values are
		/// untyped.
		/// </summary>
		public List<FeatureMessage> Features { get; set; }
		public List<int> StickyIndexes { get; set; }
		public List<int> BrokenTilesPosition { get; set; }
		public int BonusRoom { get; set; }
		public bool LevelUp { get; set; }
		public bool IsTutorialActive { get; set; }
		public object BonusLobbyInfo { get; set; }
		public double MiniGamePoolSize { get; set; }
	}
}
