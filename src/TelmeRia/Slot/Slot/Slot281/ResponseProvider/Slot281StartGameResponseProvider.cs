/*
 * Converts a start-game response with the common StartGameResponseProvider, then adds the external
 * bonus feature to its embedded spin response. A start-game response that arrives with a bonus
 * thus carries the feature the same way a spin would.
 */
using TelmeRia.Core.ReelNetAPI;
using Monosyne.Ext;
using Slots.Common.API.Model.Machine;
using Slots.Common.API.Model.Machine.Features;
using Slots.Common.ExternalBonus;
using TelmeRia.Slot.ReelNetAPI.Providers;

namespace TelmeRia.Slot.Slot.Slot281.ResponseProvider
{
	public class Slot281StartGameResponseProvider : Slot281BaseResponseProvider<Slots.Common.API.Model.Machine.StartGameResponse, Core.ReelNetAPI.StartGameResponse>
	{
		public override Core.ReelNetAPI.StartGameResponse ConvertObject(Slots.Common.API.Model.Machine.StartGameResponse gameResponse)
		{
			Core.ReelNetAPI.StartGameResponse startGameResponse = new StartGameResponseProvider().ConvertObject(gameResponse);
			// The converted response must already hold a SpinResponse for the feature to be
			// attached.
			AddExternalBonusGameMessageTo(startGameResponse.SpinResponse);
			return startGameResponse;
		}

		public override void Map(Slots.Common.API.Model.Machine.StartGameResponse source, Core.ReelNetAPI.StartGameResponse target)
		{
			// Map only delegates and adds no feature.
			new StartGameResponseProvider().Map(source, target);
		}
	}
}
