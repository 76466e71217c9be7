/*
 * When the start-game response reports pending re-spins, this replaces every initial-reel icon
 * that is not a rose or jackpot sticky id with a random low icon. It also sets the shared previous
 * re-spin count that the spin provider checks.
 */
namespace TelmeRia.Slot.Slot.Slot155
{
    using System;
    using System.Linq;
    using Core.ReelNetAPI;
    using ReelNetAPI.Providers;

    internal class Slot155StartGameResponseProvider : StartGameResponseProvider
    {
        private readonly Random _random = new Random();

        public override StartGameResponse ConvertObject(global::Slots.Common.API.Model.Machine.StartGameResponse gameResponse)
        {
            var response = base.ConvertObject(gameResponse);
            // Without re-spins, the reels are left untouched and the shared count is not updated.
            if (response.SpinResponse.ReSpinCount == 0)
            {
                return response;
            }

            var reels = response.InitialReels;
            for (var i = 0; i < reels.Count; i++)
            {
                for (var j = 0; j < reels[i].Count; j++)
                {
                    if (!Slot155Helper.RoseStickyIconsIds.Contains(reels[i][j])
                        && !Slot155Helper.JackpotStickyIconsIds.Contains(reels[i][j]))
                    {
                        // The list is edited in place, so the returned response carries the
                        // replaced icons.
                        reels[i][j] = Slot155Helper.LowIcons[_random.Next(Slot155Helper.LowIcons.Length)];
                    }
                }
            }

            Slot155NetApiProviderHelper.PreviousRespinsCount = response.SpinResponse.ReSpinCount;
            return response;
        }
    }
}
