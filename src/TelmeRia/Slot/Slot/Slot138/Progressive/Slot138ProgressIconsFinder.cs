/*
 * Finds every cell in the current stop response's view reels whose icon id is in the given list,
 * and returns reel, line and id for each. The scan runs reel by reel, lowest line first.
 * Initialize must run before FindIcons, since the response is reached through the game state
 * machine it stores.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.BaseGame.GameStateMachine;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using TelmeRia.Slot.Slot.Slot134.SubstituteWild;

namespace TelmeRia.Slot.Slot.Slot138.Progressive
{
	internal class Slot138ProgressIconsFinder : IIconsFinder
	{
		private IGameStateMachine<SpinResponse> _gameStateMachine;
		/// <summary>
		/// The response is read again on each access, so every lookup sees the current stop
		/// response.
		/// </summary>
		private SpinResponse Response => _gameStateMachine.Stop.CurrentResponse;

		public void Initialize (MachineEnvironment machineEnvironment)
		{
			_gameStateMachine = machineEnvironment.ReelsGame.GameEnvironment.GetGameStateMachine<IGameStateMachine<SpinResponse>>();
		}

		public IList<IconIndex> FindIcons (params int[] icons)
		{
			var resultList = new List<IconIndex>();

			for (var i = 0; i < Response.ViewReels.Count; i++)
			{
				for (var j = 0; j < Response.ViewReels[i].Count; j++)
				{
					// Each cell is tested once, so a repeated id in icons does not add a cell
					// twice.
					if (icons.Contains (Response.ViewReels[i][j]))
					{
						resultList.Add (new IconIndex (i, j, Response.ViewReels[i][j]));
					}
				}
			}

			return resultList;
		}
	}
}
