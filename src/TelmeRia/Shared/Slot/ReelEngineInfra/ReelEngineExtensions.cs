using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Entities;
using Monosyne.Utils;
using ReelsEngine;
using ReelsEngine.Components;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.ReelEngineInfra.Systems;

namespace TelmeRia.Shared.Slot.ReelEngineInfra
{
    /// <summary>
    /// Icons the slots lay over a reel cell as entities of the reel engine's entity engine: sticky icons carry
    /// the "WildAnim" marker (StickyWildSystem keeps them still while the reels spin under them), substitutes
    /// the "SubstituteAnim" marker (the slots clear them with RemoveEntitiesByFilter once the stopped entity
    /// has taken the new icon). Each entity stands at its cell: reel times the symbol width, line times the
    /// symbol height.
    /// </summary>
    public static class ReelEngineExtensions
    {
        public static Entity CreateStickyWildIconEntity(this IReelEngine reelEngine, int reelIndex, int lineIndex, int drawableIndex)
        {
            return reelEngine.CreateStickyWildIconEntity(reelIndex, lineIndex, drawableIndex, CellPosition(reelEngine, reelIndex, lineIndex));
        }

        public static Entity CreateStickyWildIconEntity(this IReelEngine reelEngine, int reelIndex, int lineIndex, int drawableIndex, Vector2D position)
        {
            return CreateMarkedEntity(reelEngine.EntitiesEngine, StickyWildSystem.StickyWildMarker, reelIndex, lineIndex, drawableIndex, position);
        }

        /// <summary>
        /// A sticky icon that plays its default animation at once; callers time their action by the icon
        /// model's animation of the same icon.
        /// </summary>
        public static Entity CreateStickyWildEntity(this IReelEngine reelEngine, int reelIndex, int lineIndex, int drawableIndex, IIconModel iconModel)
        {
            var entity = reelEngine.CreateStickyWildIconEntity(reelIndex, lineIndex, drawableIndex);
            if (iconModel.Icon(drawableIndex, true, reelIndex) != null)
            {
                reelEngine.StartAnimation(entity, string.Empty);
            }

            return entity;
        }

        /// <summary>
        /// The sticky icon standing at the cell, or null.
        /// </summary>
        public static Entity GetStickyIconEntity(this IReelEngine reelEngine, int reelIndex, int lineIndex)
        {
            return FindSticky(reelEngine.EntitiesEngine, reelIndex, lineIndex, null);
        }

        /// <summary>
        /// The sticky icon with this drawable standing at the cell, or null.
        /// </summary>
        public static Entity GetStickyIconEntity(this IReelEngine reelEngine, int reelIndex, int lineIndex, int drawableIndex)
        {
            return FindSticky(reelEngine.EntitiesEngine, reelIndex, lineIndex, drawableIndex);
        }

        public static IArrayHolder<Entity> GetStickyEntities(this Engine engine)
        {
            return engine.GetEntities(engine.GetFilterByName(StickyWildSystem.StickyWildMarker));
        }

        public static void RemoveAllStickyIconEntities(this Engine engine)
        {
            engine.RemoveEntitiesByFilter(StickyWildSystem.StickyWildMarker);
        }

        /// <summary>
        /// Removes the sticky icons with this drawable at the cell; the line comes first here.
        /// </summary>
        public static void RemoveStickyWildEntity(this Engine engine, int lineIndex, int reelIndex, int drawableIndex)
        {
            Entity entity;
            while ((entity = FindSticky(engine, reelIndex, lineIndex, drawableIndex)) != null)
            {
                entity.Unregister();
            }
        }

        /// <summary>
        /// Lays the substitute icon newId over the cell that shows matchId, and plays the named animation on it
        /// when asked (transformDraw). The stopped entity keeps its drawable: callers set it themselves, then clear
        /// the substitutes.
        /// </summary>
        public static Entity SubstituteEntity(this IReelEngine reelEngine, int reel, int line, int matchId,
            int newId, bool transformDraw = false, string animation = "")
        {
            var entity = CreateMarkedEntity(reelEngine.EntitiesEngine, SubstituteSystem.SubstituteMarker, reel, line,
                newId, CellPosition(reelEngine, reel, line));
            if (transformDraw)
            {
                reelEngine.StartAnimation(entity, animation);
            }

            return entity;
        }

        /// <summary>
        /// Where the icon's cell stands on the reels (its top-left corner in the reels' own space).
        /// </summary>
        public static Vector2D GetIconPositionOnReels(this IReelEngine reelEngine, int reelIndex, int lineIndex)
        {
            return CellPosition(reelEngine, reelIndex, lineIndex);
        }

        /// <summary>
        /// Where the reel stands on the reels: its top cell.
        /// </summary>
        public static Vector2D GetIconPositionOnReels(this IReelEngine reelEngine, int reelIndex)
        {
            return CellPosition(reelEngine, reelIndex, 0);
        }

        public static Vector2D GetIconPositionOnReels(this IReelEngine reelEngine, IconIndex icon)
        {
            return CellPosition(reelEngine, icon.Reel, icon.Line);
        }

        /// <summary>
        /// The cell of a point given as (reel, line).
        /// </summary>
        public static Vector2D GetIconPositionOnReels(this IReelEngine reelEngine, Point cell)
        {
            return CellPosition(reelEngine, cell.X, cell.Y);
        }

        /// <summary>
        /// From a cell's top-left to its middle: half the symbol size.
        /// </summary>
        public static Vector2D GetIconMiddlePositionOffset(this IReelEngine reelEngine)
        {
            return reelEngine.ReelConfig.SymbolSize / 2f;
        }

        /// <summary>
        /// The middle of the cell the icon entity stands at (its reel and line).
        /// </summary>
        public static Vector2D GetIconMiddlePosition(this IReelEngine reelEngine, Entity entity)
        {
            var engine = reelEngine.EntitiesEngine;
            return CellPosition(reelEngine, entity.Get<int>(engine.GetComponentIndex(ComponentNames.ReelIndex)),
                entity.Get<int>(engine.GetComponentIndex(ComponentNames.LineIndex))) + reelEngine.GetIconMiddlePositionOffset();
        }

        public static Vector2D GetIconMiddlePosition(this IReelEngine reelEngine, IconIndex icon)
        {
            return CellPosition(reelEngine, icon.Reel, icon.Line) + reelEngine.GetIconMiddlePositionOffset();
        }

        /// <summary>
        /// Plays the named animation on the stopped entities of the icons at once; lasts until every one has ended.
        /// The entities are looked up when the action starts.
        /// </summary>
        public static AbstractIntervalAction GetIconAnimation(this IReelEngine reelEngine, IList<IconIndex> icons, string animation = "")
        {
            return new ParallelInterval(icons.Select(icon =>
            {
                var wait = new WaitAction();
                return new SeriesAction(new FuncIntervalAction(() => reelEngine.StartAnimation(
                    reelEngine.GetForceStopedEntity(icon.Reel, icon.Line), animation, () => wait.Skip = true), true), wait);
            }));
        }

        /// <summary>
        /// Plays the named animation on the stopped entity of the icon's cell; ends with the animation.
        /// </summary>
        public static Task StartAnimationAsync(this IReelEngine reelEngine, IconIndex icon, string animation = "")
        {
            return reelEngine.StartAnimationAsync(reelEngine.GetStopedEntity(icon.Reel, icon.Line), animation, CancellationToken.None);
        }

        /// <summary>
        /// Plays the named animation on the force-stopped entity of the icon's cell; ends with the animation, and
        /// quietly when the animation is cancelled (Slot279's random wilds).
        /// </summary>
        public static async Task StartForceStoppedAnimationSafeAsync(this IReelEngine reelEngine, IconIndex icon, string animation)
        {
            try
            {
                await reelEngine.StartAnimationAsync(reelEngine.GetForceStopedEntity(icon.Reel, icon.Line), animation, CancellationToken.None);
            }
            catch (System.OperationCanceledException)
            {
            }
        }

        /// <summary>
        /// Shows iconId in the stopped cell: the stopped entity there takes it as its drawable.
        /// </summary>
        public static void SetIconId(this IReelEngine reelEngine, int reelIndex, int lineIndex, int iconId)
        {
            var entity = reelEngine.GetStopedEntity(reelIndex, lineIndex);
            entity?.Set(reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex), iconId);
        }

        public static void SetIconId(this IReelEngine reelEngine, IconIndex icon)
        {
            reelEngine.SetIconId(icon.Reel, icon.Line, icon.DrawableIndex);
        }

        public static void SetIconsId(this IReelEngine reelEngine, IEnumerable<IconIndex> icons)
        {
            foreach (var icon in icons)
                reelEngine.SetIconId(icon);
        }

        /// <summary>
        /// Shows the given icons in the stopped cells at once: lines[line][reel], lines in the engine's order.
        /// </summary>
        public static void ForceUpdate(this IReelEngine reelEngine, List<List<int>> lines)
        {
            for (var line = 0; line < lines.Count; line++)
                for (var reel = 0; reel < lines[line].Count; reel++)
                    reelEngine.SetIconId(reel, line, lines[line][reel]);
        }

        /// <summary>
        /// Brings the spinning reel to the spin speed (down the reel) over the duration in milliseconds.
        /// </summary>
        public static void ChangeReelVelocity(this IReelEngine reelEngine, int reelIndex, int spinSpeed, int duration)
        {
            reelEngine.ChangeVelocity(reelIndex, new Vector2D(0, spinSpeed), duration);
        }

        private static Vector2D CellPosition(IReelEngine reelEngine, int reelIndex, int lineIndex)
        {
            var symbolSize = reelEngine.ReelConfig.SymbolSize;
            return new Vector2D(symbolSize.X * reelIndex, symbolSize.Y * lineIndex);
        }

        private static Entity CreateMarkedEntity(Engine engine, string marker, int reelIndex, int lineIndex, int drawableIndex, Vector2D position)
        {
            var entity = new Entity(engine);
            entity.AddComponent(ComponentNames.Position, position);
            entity.AddComponent(ComponentNames.DrawableIndex, drawableIndex);
            entity.AddComponent(ComponentNames.ReelIndex, reelIndex);
            entity.AddComponent(ComponentNames.LineIndex, lineIndex);
            entity.AddComponent(ComponentNames.Visible, true);
            entity.AddComponent(marker, true);
            entity.Register();
            return entity;
        }

        private static Entity FindSticky(Engine engine, int reelIndex, int lineIndex, int? drawableIndex)
        {
            var reel = engine.GetComponentIndex(ComponentNames.ReelIndex);
            var line = engine.GetComponentIndex(ComponentNames.LineIndex);
            var drawable = engine.GetComponentIndex(ComponentNames.DrawableIndex);
            var placed = engine.GetEntities(engine.GetFilterByIndex(engine.GetComponentIndex(StickyWildSystem.StickyWildMarker), reel, line, drawable));
            return placed.Array.FirstOrDefault(e => e.Get<int>(reel) == reelIndex && e.Get<int>(line) == lineIndex
                && (drawableIndex == null || e.Get<int>(drawable) == drawableIndex));
        }
    }
}
