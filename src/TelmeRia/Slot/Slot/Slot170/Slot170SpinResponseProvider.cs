/*
 * Converts a server spin message with the base converter, then swaps each cell recorded as sticky
 * on an earlier conversion for a random free-spin substitute icon and clears that record. When the
 * new response has free spins, its sticky indexes are recorded for the next conversion to use.
 */
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.ReelNetAPI.Providers;
using TelmeRia.Slot.Slot.Slot170.Helpers;
using Monosyne.Ext.Utils;
using Slots.Common.API.Model.Machine;
using System.Linq;
using TelmeRia.Slot.Interfaces;

namespace TelmeRia.Slot.Slot.Slot170
{
    internal class Slot170SpinResponseProvider : SpinResponseProvider
    {
        private readonly IStickyIconHelper _stickyIconHelper;

        public Slot170SpinResponseProvider(IStickyIconHelper stickyIconHelper)
        {
            _stickyIconHelper = stickyIconHelper;
        }

        public override SpinResponse ConvertObject(SpinGameResponse obj)
        {
            var response = base.ConvertObject(obj);
            var stickyIcons = _stickyIconHelper.GetStickedIcons();
            if(stickyIcons.Any())
            {
                foreach(var icon in stickyIcons)
                {
                    // Splits a flat position using the outer list count. With a count of 5,
                    // position 7 gives outer index 2 and inner index 1.
                    var row = icon % response.ViewReels.Count;
                    var column = icon / response.ViewReels.Count;
                    response.ViewReels[row][column] = Slot170Constants.IconsForSubstituteOnFreeSpins.RandomElement();
                }
                _stickyIconHelper.ResetStickedIcons();
            }            
            // Without free spins nothing new is recorded, so the next spin substitutes no cells.
            if (response.FreeSpins.Count == 0)
                return response;

            response.StickyIndexes.ForEach(i => _stickyIconHelper.SetStickyIcon(i));
            return response;
        }
    }
}
