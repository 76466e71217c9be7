/*
 * Holds bet ranges in the order they were added, together with a current index. Any lookup by
 * value picks the first range that contains it, so the order matters when ranges overlap.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Slot.Slot.Slot213.Models
{
	class Slot213DenominationModel
	{
		private readonly IList<Slot213BetDenominationModel> _bets = new List<Slot213BetDenominationModel>();
		private int _currentIndex = 0;

		public Slot213BetDenominationModel MaxBetDenominationModel => _bets.LastOrDefault();
		/// <summary>
		/// Throws when no bets have been added, because index 0 does not exist in an empty list.
		/// </summary>
		public Slot213BetDenominationModel Current => _bets[_currentIndex];


		public void AddBet(Slot213BetDenominationModel bet)
		{
			if (bet == null)
				return;

			_bets.Add(bet);
		}

		/// <summary>
		/// Stops at the last range. With three bets and the index at 2, it returns false and keeps
		/// the index.
		/// </summary>
		public bool TryIncrease()
		{
			if (_currentIndex + 1 >= _bets.Count)
				return false;

			_currentIndex++;
			return true;
		}

		public void SetCurrentDenominationByValue(double betValue)
		{
			// Throws when no range contains the value; TryGetBetDenominationModel is the lookup
			// that does not throw.
			var model = _bets.First(i => i.InRange(betValue));
			_currentIndex = _bets.IndexOf(model);
		}

		public bool TryGetBetDenominationModel(double betValue, out Slot213BetDenominationModel model)
		{
			var betModel = _bets.FirstOrDefault(i => i.InRange(betValue));
			if (betModel != null)
			{
				model = betModel;
				return true;
			}

			model = null;
			return false;
		}
	}
}
