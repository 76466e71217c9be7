/*
 * Single-subscriber relay for jackpot pool updates: SetJackpotPool passes the pool name and prize
 * to the one registered action, or does nothing when none is set.
 */
namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels
{
	using System;
	using ZALVETIA.Common.UI.Model.Jackpot;

	public class JackpotModel : IJackpotInitializer
	{
		private Action<JackpotPoolName, double> _action;

		public void SetJackpotPool(JackpotPoolName poolName, double prize)
		{
			_action?.Invoke(poolName, prize);
		}

		public void SubscribeOnUpdate(Action<JackpotPoolName, double> action)
		{
			// Replaces any earlier subscriber rather than adding to it.
			_action = action;
		}

		public void UnsubscribeOnUpdate(Action<JackpotPoolName, double> action)
		{
			// Clears only when the given delegate equals the current one, so an unsubscribe for an
			// older subscriber leaves a newer one in place.
			if (_action == action)
			{
				_action = null;
			}
		}
	}
}
