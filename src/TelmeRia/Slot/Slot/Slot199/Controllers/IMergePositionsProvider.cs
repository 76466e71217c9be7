/*
 * Computes merge icon positions from the landing positions, the position-state map and the
 * position models already created; a flag says whether to add icons that have no merge.
 */
using System.Collections.Generic;
using TelmeRia.Slot.Slot.Slot199.Models;

namespace TelmeRia.Slot.Slot.Slot199.Controllers {
    interface IMergePositionsProvider {
        IList<IconPositionsModel> GetMergeIconsPositions(
            IList<IconPositionsModel> landingIconPositionsModels,
            IDictionary<int, PositionState> positionsStates,
            IList<IconPositionsModel> createdPositionsModels,
            bool isNeedAddIconWithoutMerge);
    }
}
