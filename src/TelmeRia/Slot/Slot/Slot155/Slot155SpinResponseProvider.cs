/*
 * Adjusts each converted spin response while a re-spin sequence is running or has just ended. It
 * replaces view-reel icons through the shared helper and stores the current re-spin count in
 * static state for the next call.
 */
namespace TelmeRia.Slot.Slot.Slot155
{
    using System;
    using Core.ReelNetAPI;
    using ReelNetAPI.Providers;
    using Slots.Common.API.Model.Machine;

    internal class Slot155SpinResponseProvider : SpinResponseProvider
    {
        private readonly Random _random = new Random();

        public override SpinResponse ConvertObject(SpinGameResponse spinResponse)
        {
            var response = base.ConvertObject(spinResponse);
            // When there is no re-spin now and none on the previous response, the reels pass
            // through unchanged.
            if (response.ReSpinCount == 0 && Slot155NetApiProviderHelper.PreviousRespinsCount == 0)
            {
                return response;
            }

            Slot155NetApiProviderHelper.ReplaceIcons(response.ViewReels, _random);
            // This static value is also set by the start-game provider, so the first spin after
            // loading knows about pending re-spins.
            Slot155NetApiProviderHelper.PreviousRespinsCount = response.ReSpinCount;
            return response;
        }
    }
}
