/*
 * Data shapes for game start and scatter results. StartGameResponse carries the reel layouts,
 * free-spin and bonus state, an embedded spin response, features, the pay table and user status,
 * while ScatterResponse and ScatterGameBoostItem describe a scatter outcome and its boost. Most
 * members are public fields and a few are properties.
 */
using System.Collections;
using System.Collections.Generic;

namespace TelmeRia.Core.ReelNetAPI
{
	public class ScatterResponse
	{
		public int Choose;
		public List<long> PossibleWins;
		public List<ScatterInfo> ScatterInfos;
		public double ProgressivePrize;
		public bool JackpotWon;
		public bool ProceedEvaluation;
		public double TotalWin;
		public double AverageBet;
		public int InnerChoice;
		public ScatterGameBoostItem ScatterGameBoost;
		public ExtraWinType WinType;
	}

	public class ScatterGameBoostItem
	{
		public string BoostType;
		public double BoostValue;
	}

	public class StartGameResponse
	{
		public List<List<int>> InitialReels;
		public List<List<int>> ViewReels;
		public List<List<int>> SpinedReels;
		public int CurrentFreeSpins;
		public bool HasBonus;
		public int BonusNumber;
		public SpinResponse SpinResponse;
		/// <summary>
		/// This is a non-generic IList, so readers must cast its items.
		/// </summary>
		public IList PreviousCollapsedIcons;
		public bool Collapsing;
		public bool ProceedEvaluation;
		public int LinesCount { get; set; }
		public List<GameFeatureModel> GameFeatures { get; set; }
		public IReadOnlyDictionary<int, PayTableItem> Paytable;
		public UserStatusModel UserStatusModel { get; set; }
		public UserLevelModel UserLevelModel { get; set; }
	}
}
