/*
 * Converts a spin message with the shared converter and then rewrites its view reels. Newly added
 * sticky rocks become the rock icon when a transparent icon is on screen, and during free spins
 * scatter-wild icons are shown as plain scatters.
 */
using TelmeRia.Core.BaseGame;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.SlotCommon.Slot213;
using TelmeRia.Slot.ReelNetAPI.Providers;
using Slots.Common.API.Model.Machine;

namespace TelmeRia.Slot.Slot.Slot213
{
    internal class Slot213SpinResponseProvider : SpinResponseProvider
    {
        private readonly Slot213Config _slotConfig;

        public Slot213SpinResponseProvider(Slot213Config slotConfig)
        {
            _slotConfig = slotConfig;
        }

        public override SpinResponse ConvertObject(SpinGameResponse obj)
        {
            var spinResponse = base.ConvertObject(obj);

            // Rock substitution runs only when at least one transparent icon is visible.
            if (spinResponse.FindIcons(_slotConfig.Regular.TransparentIcon).Count > 0)
            {
                var states = spinResponse.GetStickyStatesFeature();
                foreach (var state in states)
                {
                    if (state.RockState == "JUST_ADDED")
                    {
                        spinResponse.ViewReels[state.PositionId % _slotConfig.ReelsCount][state.PositionId / _slotConfig.ReelsCount] = _slotConfig.Regular.RockIcon;
                    }
                }
            }

            var scatterCollection = spinResponse.FindIcons(_slotConfig.Regular.ScatterWildIcon);
            // Both remaining free spins and at least one scatter-wild are required.
            if (spinResponse.FreeSpins.Count > 0 && scatterCollection.Count > 0)
            {
                foreach (var i in scatterCollection)
                {
                    spinResponse.ViewReels[i.Reel][i.Line] = _slotConfig.Regular.ScatterIconId;
                }
            }

            return spinResponse;
        }
    }
}
