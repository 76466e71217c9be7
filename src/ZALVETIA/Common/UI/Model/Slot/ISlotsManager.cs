/*
 * Holds the lobby's game list and answers questions about single games: featured, tall-icon and
 * elite machines, availability, lock state, whether an update is needed, room id and contest
 * display. The game data is replaced through two SetGamesInfo overloads, which take either a
 * GameType or a GetGamesInfoResponse and return a bool.
 */
using System.Collections.Generic;
using Slots.Common.API.Model.LobbyService.Games;

namespace ZALVETIA.Common.UI.Model.Slot
{
	public interface ISlotsManager
	{
		List<GameSubType> Games { get; }

		GameSubType GetFeaturedMachine();

		GameSubType GetMachineWithTallIcon();

		GameSubType GetGameInfo(int gameSubTypeId);

		GameSubType GetEliteMachine();

		int GetGoldenRoomLevel();

		bool IsAvailable(GameSubType gameInfo);

		bool IsGameSupported(int gameSubTypeId);
        /// <summary>
        /// Maps a sub-game id to the id of the room that holds it.
        /// </summary>
        int GetRoomIdForGame(int subGameId);

        /// <summary>
        /// IsLocked is overloaded to take either a GameSubType or a plain id.
        /// </summary>
        bool IsLocked(GameSubType gameInfo);

		bool IsLocked(int gameSubTypeId);

		bool NeedApplicationUpdate(GameSubType gameInfo);

		GameType RootGame { get; }

		bool SetGamesInfo(GameType gamesInfo);

		bool SetGamesInfo(GetGamesInfoResponse getGamesInfoResponse);

		bool ShowInContests(int gameSubTypeId);
	}
}
