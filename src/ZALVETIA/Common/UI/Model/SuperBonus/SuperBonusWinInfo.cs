/*
 * Plain data holder for one super bonus result; every property can be set on its own and nothing
 * is validated.
 */
using System.Collections.Generic;
using Slots.Common.API.Model.Bonus;

namespace ZALVETIA.Common.UI.Model.SuperBonus
{
	public class SuperBonusWinInfo
	{
		public int AmountSegmentId { get; set; }

		public int MultiplierSegmentId { get; set; }

		public long TotalWinAmount { get; set; }

		public long SuperBonusAmount { get; set; }

		public long Amount { get; set; }

		public int Multiplier { get; set; }

		public bool ShowInfoPopup { get; set; }

		/// <summary>
		/// Null until assigned; no list is created by default.
		/// </summary>
		public List<int> NextGoldenWedgeIds { get; set; }

		public int DiceRollOutcome { get; set; }

		public long DiceSecondsAdded { get; set; }
		
		public long JackpotAddition { get; set; }
		
		public long NextJackpotAddition { get; set; }
		
		public long JackpotPrize { get; set; }
		
		public JackpotStatus JackpotStatus { get; set; }
		
		/// <summary>
		/// Nullable here and in ScoreAccumulation, so an absent value stays distinct from zero.
		/// </summary>
		public int? Target { get; set; }
		
		public int? ScoreAccumulation { get; set; }
		
	}
}
