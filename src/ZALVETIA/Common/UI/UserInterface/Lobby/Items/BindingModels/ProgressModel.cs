/*
 * Stores the latest progress info, starting from ProgressInfo.EmptyProgress, and pushes each new
 * value to a single subscriber; a new subscription replaces the old one.
 */
namespace ZALVETIA.Common.UI.UserInterface.Lobby.Items.BindingModels
{
	using System;
	using ZALVETIA.Common.UI.Model.Progress;
	using ZALVETIA.Common.UI.UserInterface.Progress;

	public class ProgressModel : ILobbySlotProgress
	{
		private Action<ProgressInfo> _action;

		public ProgressInfo Progress { get; private set; } = ProgressInfo.EmptyProgress;

		public void SetProgress(ProgressInfo progress)
		{
			// Stored before notifying, so a late subscriber can read Progress to catch up, as
			// LobbyInline2MachinesProgressHolder does in SetData.
			Progress = progress;
			_action?.Invoke(progress);
		}

		public void SubscribeOnUpdate(Action<ProgressInfo> action)
		{
			_action = action;
		}

		public void UnsubscribeOnUpdate(Action<ProgressInfo> action)
		{
			// Only the current subscriber can clear itself; a mismatched delegate changes nothing.
			if (_action == action)
			{
				_action = null;
			}
		}
	}
}
