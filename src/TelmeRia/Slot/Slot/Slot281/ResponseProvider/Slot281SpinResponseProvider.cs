/*
 * Converts a spin response with the common SpinResponseProvider, then appends the external bonus
 * feature when the spin is a bonus. Map only delegates, so a response filled through Map gets no
 * such feature.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI.Providers;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot281.ResponseProvider
{
	public class Slot281SpinResponseProvider : Slot281BaseResponseProvider<SpinGameResponse, SpinResponse>
	{
		public override SpinResponse ConvertObject(SpinGameResponse spinResponse)
		{
			SpinResponse convertedResponse = new SpinResponseProvider().ConvertObject(spinResponse);
			AddExternalBonusGameMessageTo(convertedResponse);
			return convertedResponse;
		}

		public override void Map(SpinGameResponse source, SpinResponse target)
		{
			new SpinResponseProvider().Map(source, target);
		}
	}
}
