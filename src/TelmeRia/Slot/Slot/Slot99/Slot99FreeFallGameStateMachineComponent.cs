/*
 * Sends the free-fall spin request and passes the view reels through Slot99Builder.ChangeIcons
 * whenever the raw response reports free spins.
 */
using System.Threading.Tasks;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.PririTix.Components;
using TelmeRia.Slot.Slot.Slot57;
using Slots.Common.API.Model;
using Slots.Common.API.Model.Machine;
using Slots.Common.Network.ApiRequests;

namespace TelmeRia.Slot.Slot.Slot99
{
	internal class Slot99FreeFallGameStateMachineComponent : FreeFallGameStateMachineComponent
	{
		public override async Task<SpinResponse> DoRequest()
		{
			SpinResponse finalSpinResponse = await MachineEnvironment.SpinFacade.SpinAsync(_gameFeatureManager, _gameInfo.gameSubTypeId, _cheatArea, null, _cancellationTokenSource.Token, delegate(SpinGameResponse response)
			{
				if (response.spinResult.freeSpins > 0)
				{
					Slot99Builder.ChangeIcons(response.spinResult.viewReels);
				}
			});
			// Reached only when SpinAsync completes; if it throws, the cheat stays set.
			_cheatArea.LastCheat = ApiRequest.Cheat.None;
			return finalSpinResponse;
		}
	}
}
