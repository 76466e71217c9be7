/*
 * Holds the user level and status passed to SaveData, then pushes them to the game session when
 * UpdateUserBalance is called. SaveData must run first, or default field values are sent. Each
 * later SaveData overwrites the stored pair.
 */
using Slots.Common;
using Slots.Common.API.Model.UserInfo;

namespace TelmeRia.Slot.Slot.Slot252.DataProviders.UserData
{

	internal class Slot252UserDataProvider : ISlot252UserDataProvider
	{
		private readonly IGameSession _gameSession;

		public Slot252UserDataProvider(IGameSession gameSession)
		{
			_gameSession = gameSession;
		}

		private UserLevel _userLevel;
		private UserStatus _userStatus;

		public void SaveData(UserLevel userLevel, UserStatus userStatus)
		{
			_userLevel = userLevel;
			_userStatus = userStatus;
		}

		public void UpdateUserBalance()
		{
			_gameSession.UpdateData(_userLevel, _userStatus);
		}
	}
}
