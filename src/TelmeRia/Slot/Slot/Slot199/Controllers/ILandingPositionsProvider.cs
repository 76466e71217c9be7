/*
 * Computes landing icon positions from the position-state map, given the position models already
 * created.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot199.Models;

namespace TelmeRia.Slot.Slot.Slot199.Controllers {
    public interface ILandingPositionsProvider {
        IList<IconPositionsModel> GetLandingPositions(
            IDictionary<int, PositionState> positionsStates,
            IList<IconPositionsModel> createdPositionsModels);
    }
}
