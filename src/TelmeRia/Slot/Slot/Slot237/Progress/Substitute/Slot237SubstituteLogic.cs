/*
 * Swaps icons on stopped reels through the reel engine and later clears those swaps.
 */
namespace TelmeRia.Slot.Slot.Slot237.Progress.Substitute {
    using Shared.Slot.ReelEngineInfra;
    using Core;
    using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;
    using Monosyne.Entities;
    using ReelsEngine.Components;

    /// <summary>
    /// Логика замены элементов левых сундуков для последующего взаимодействия через сообщения (с View)
    /// </summary>
    public class Slot237SubstituteLogic : ISubstituteLogic {
        private readonly IReelEngine _reelEngine;

        /// <summary>
        /// The component index is looked up again on every access rather than cached.
        /// </summary>
        private Index DrawableIndex => _reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

        /// <summary>
        /// Конструктор
        /// </summary>
        public Slot237SubstituteLogic(IReelEngine reelEngine) {
            _reelEngine = reelEngine;                                                
        }

        /// <inheritdoc />    
        public void SubstituteIcon(int reel, int line, int iconId) {
            // The entity at the cell is substituted with the new icon id. If a force-stopped
            // entity exists there, its DrawableIndex is set to the same id; the null-conditional
            // skips that step otherwise.
            var entityIndex = _reelEngine.GetStopedIconIndex(reel, line);
            _reelEngine.SubstituteEntity(reel, line, entityIndex, iconId);

            _reelEngine.GetForceStopedEntity(reel, line)?.Set(DrawableIndex, iconId);
        }               

        /// <inheritdoc />    
        public void RemoveSubstitutedIcons() {
            // Animations are stopped before the entities carrying
            // SubstituteSystem.SubstituteMarker are removed.
            _reelEngine.StopAllAnimations();
            _reelEngine.EntitiesEngine.RemoveEntitiesByFilter(SubstituteSystem.SubstituteMarker);
        }
    }
}
