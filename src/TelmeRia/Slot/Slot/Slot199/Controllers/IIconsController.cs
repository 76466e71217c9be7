/*
 * Builds and manages overlay icon models keyed by position. One awaitable call turns a map of
 * position states into an animation model, others return landing, shown and to-delete models, and
 * the rest delete or reset them. Initialize receives the ContainerNode holder and the Vector2D
 * icon size.
 */
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using TelmeRia.Slot.Slot.Slot199.Models;
using Monosyne;
using Monosyne.Scene.V3;

namespace TelmeRia.Slot.Slot.Slot199.Controllers {
    internal interface IIconsController {
        /// <summary>
        /// By default icons without a merge are left out and landing is included, since the two
        /// flags default to false and true.
        /// </summary>
        Task<OverlayIconsAnimationModel> GetIconsAnimationModelAsync(
            IDictionary<int, PositionState> positionsStates,
            CancellationToken token,
            bool isNeedAddIconWithoutMerge = false,
            bool isNeedLanding = true);
        IList<OverlayIconModel> GetLandingModels(
            IDictionary<int, PositionState> positionsStates,
            CancellationToken token);
        IList<OverlayIconModel> GetLandingModelsToDelete(IList<OverlayIconModel> landingIconsModels);
        IList<OverlayIconModel> GetModelsToDelete(IList<OverlayIconModel> transformedIconsModels);
        IList<OverlayIconModel> GetShowedModels();
        void ResetCreatedIconsModels();
        void DeleteIconsModels(IList<OverlayIconModel> models);
        void Initialize(ContainerNode holder, Vector2D iconSize);
    }
}
