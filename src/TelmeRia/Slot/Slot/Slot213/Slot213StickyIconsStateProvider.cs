/*
 * Copies each sticky state entry of a spin response into a StickyRockState holding its position id
 * and rock state name. A null response or a null feature yields an empty list.
 */
using System.Collections.Generic;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Slot.Slot.Slot213.Models;
using Slots.Common.Utils;

namespace TelmeRia.Slot.Slot.Slot213
{
    internal class Slot213StickyIconsStateProvider
    {
        public IList<StickyRockState> GetStates(SpinResponse spinResponse)
        {
            var stickyStates = spinResponse?.GetStickyStatesFeature();
            var newStates = new List<StickyRockState>();
            stickyStates?.ForEach((state, id) =>
            {
                newStates.Add(new StickyRockState {Position = state.PositionId, State = state.RockState});
            });

            return newStates;
        }
    }
}
