/*
 * Controls overlay icons placed in a GameComponent holder. It builds the rocks overlay animation
 * model from position states, maps positions to vectors, deletes icons by position, by state or
 * all at once, sets a rock state, and hides icons.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot199.Models;
using TelmeRia.Slot.Slot.Slot213.Models;
using Monosyne;
using Monosyne.Components;
using ReelsEngine;

namespace TelmeRia.Slot.Slot.Slot213.Controllers {
    interface IOverlayIconsController {
        /// <summary>
        /// Awaitable and cancellable; it takes the reels config and the holder on each call,
        /// together with the position states.
        /// </summary>
        Task<RocksOverlayAnimationIcons> GetRocksOverlayAnimationModel(
            IDictionary<int, PositionState> positionsStates,
            IReelsConfig reelsConfig,
            GameComponent holder,
            CancellationToken token);
        IList<Vector2D> GetIconsVectorByPositions(IList<int> positions);
        void DeleteModelsByPositions(GameComponent holder, IList<int> positions);
        void DeleteAllItems(GameComponent iconsHolder);
        int PositionsCount { get; }
        void SetOverlayIconsModelState(int rockState);
        IList<OverlayIconModelWithState> GetOverlayIconsModels();
        void DeleteRemovedIcons(GameComponent holder, IDictionary<int, PositionState> states);
        void HideIcons(IList<int> icons, bool hidden);
    }
}
