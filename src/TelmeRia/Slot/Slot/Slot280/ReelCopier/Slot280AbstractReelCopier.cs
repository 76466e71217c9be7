/*
 * Base for reel copiers. It stores the source and target modes that Slot280ReelCopier matches on,
 * along with the configurator that returns each mode's reel engines. CopyEngineToEngine copies
 * each cell's drawable index from one engine's force-stopped entities to another's.
 * SetAllIconsForMode writes a single icon id into every cell of every engine in a mode. Both
 * methods shift the target row by one when the engine's entity cache has no entry at reel 0, row
 * -1.
 */
using TelmeRia.Core;
using TelmeRia.Slot.Slot.Slot280.SlotConfiguration;
using TelmeRia.Slot.Slot.Slot280.SlotSwitcher.SlotModes;
using ReelsEngine.Components;

namespace TelmeRia.Slot.Slot.Slot280.ReelCopier
{
    internal abstract class Slot280AbstractReelCopier : ISlot280ReelCopier
    {
        protected Slot280SlotConfigurator SlotConfigurator { get; }
        public Slot280GameMode FromMode { get; }
        public Slot280GameMode ToMode { get; }

        protected Slot280AbstractReelCopier(
            Slot280GameMode fromMode,
            Slot280GameMode toMode,
            Slot280SlotConfigurator slotConfigurator)
        {
            SlotConfigurator = slotConfigurator;
            FromMode = fromMode;
            ToMode = toMode;
        }

        public abstract void CopyReels(int slotIndex);

        protected void CopyEngineToEngine(IReelEngine fromEngine, IReelEngine toEngine)
        {
            // Engines whose reel or line counts differ are skipped entirely rather than partly
            // copied.
            bool areEnginesEqual = fromEngine.ReelConfig.ReelCount == toEngine.ReelConfig.ReelCount &&
                fromEngine.ReelConfig.LineCount == toEngine.ReelConfig.LineCount;

            if (!areEnginesEqual)
            {
                return;
            }
            
            int reelCount = fromEngine.ReelConfig.ReelCount;
            int lineCount = fromEngine.ReelConfig.LineCount;
            // The component index is looked up once on the source engine and then used for both
            // the source and the target entities.
            var drawableIndex = fromEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

            // Example: with 5 reels, 3 lines and a shifted target, source cell (2, 0) is written
            // to target cell (2, 1), and source cell (2, 2) to target cell (2, 3).
            int toEngineShiftModifier = IsFirstLineShifted(toEngine) ? 1 : 0;

            for (int i = 0; i < reelCount; i++)
            {
                for (int j = 0; j < lineCount; j++)
                {
                    var fromEntity = fromEngine.GetForceStopedEntity(i, j);
                    var toEntity = toEngine.GetForceStopedEntity(i, j + toEngineShiftModifier);
                    
                    // A cell missing on either side is skipped, so the rest of the grid is still
                    // copied.
                    if (fromEntity == null || toEntity == null)
                    {
                        continue;
                    }
                    
                    toEntity.Set(drawableIndex, fromEntity.Get<int>(drawableIndex));
                }
            }
        }

        /// <summary>
        /// Each engine uses its own reel and line counts and its own shift, so engines of different
        /// sizes in one mode are each filled completely.
        /// </summary>
        protected void SetAllIconsForMode(Slot280GameMode mode, int iconId)
        {
            foreach (var engine in SlotConfigurator.GetEnginesByMode(mode))
            {
                SetAllIconsForEngine(engine, iconId);
            }
        }

        private void SetAllIconsForEngine(IReelEngine engine, int iconId)
        {
            int reelCount = engine.ReelConfig.ReelCount;
            int lineCount = engine.ReelConfig.LineCount;
            var drawableIndex = engine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

            int toEngineShiftModifier = IsFirstLineShifted(engine) ? 1 : 0;

            for (int i = 0; i < reelCount; i++)
            {
                for (int j = 0; j < lineCount; j++)
                {
                    var toEntity = engine.GetForceStopedEntity(i, j + toEngineShiftModifier);
                    
                    toEntity?.Set(drawableIndex, iconId);
                }                
            }
        }

        /// <summary>
        /// The shift is decided for each engine from reel 0 alone. It is true when the cache has no
        /// entity at row -1.
        /// </summary>
        protected bool IsFirstLineShifted(IReelEngine engine)
        {
            return !engine.EntityCache.TryGet(0, -1, out _);
        }
    }
}
