/*
 * Adds sticky wild handling for free spins on top of StickyWildComponent. Initialize appends a
 * lazily built step to the free-spin request action and swaps the free-spin recovery action. That
 * step reads SpinResult.restoredIconsIndexes and, when it begins, creates a WildAnim entity at
 * each position that has no matching sticky wild yet. A created entity first plays its anim
 * animation; once that finishes, it is re-tagged with the sticky wild id times 100, a form
 * CheckStickyIcon also recognises. InitStickyWildAction overrides the base hook and places wilds
 * through the shared ReelEngineExtensions helper without that check.
 */
namespace TelmeRia.Slot.Slot.Slot115
{
    using Monosyne;
    using Monosyne.Actions.Interval;
    using Monosyne.Ext;
    using System;
    using System.Runtime.CompilerServices;
    using TelmeRia.Core.Actions;
    using TelmeRia.Shared.Slot.ReelEngineInfra;
    using TelmeRia.Slot.Components;
    using ReelsEngine.V2ToV3Migration;

    internal class Slot115StickyWildComponent : StickyWildComponent
    {
        public Slot115StickyWildComponent(int stickyWildId) : base(stickyWildId)
        {
        }

        public override void Initialize()
        {
            // The existing request action runs first and the sticky wild step runs after it; the
            // factory method itself is handed to LazyAction, not an action built at this point.
            _reelsGame.GameLogic.FreeSpinToMakeRequest.Action = new SequenceInterval(new AbstractIntervalAction[] { _reelsGame.GameLogic.FreeSpinToMakeRequest.Action, new LazyAction(CreateCustomStickyWildAction) });
            _reelsGame.GameLogic.IdleToFreeSpinsRecovery.Action = new LazyAction(CreateStickyWildAction);
        }

        private AbstractIntervalAction CreateCustomStickyWildAction()
        {
            var action = new EmptyIntervalAction();
            var restoredIconsIndexes = SpinResult.restoredIconsIndexes;
            if (restoredIconsIndexes == null)
            {
                return action;
            }
            foreach (var restoredIconIndex in restoredIconsIndexes)
            {
                var index = restoredIconIndex;
                var reelIndex = index % _slotParams.ReelCount;
                var lineIndex = index / _slotParams.ReelCount;
                // Positions that already hold a matching sticky wild when the step is built get no
                // new entity.
                if (CheckStickyIcon(reelIndex, lineIndex, StickyWildId))
                {
                    action.Beginning += () => CreateStickyWildEntity(_reelsGame.ReelEngine, reelIndex, lineIndex, 0, StickyWildId, _reelsGame.ReelEngine.IconModel);
                    action.DurationInMilliseconds =
                        _reelsGame.ReelEngine.IconModel.Icon(StickyWildId, true, 0).CollectParallelAction().DurationInMilliseconds;
                }
            }
            return action;
        }

        /// <summary>
        /// Returns true when no WildAnim entity sits at this reel and line with the given drawable
        /// id or that id times 100; the loop ends at the first match.
        /// </summary>
        private bool CheckStickyIcon(int reelIndex, int lineIndex, int drawableId)
        {
            var isHadNotSticky = true;
            var wildAnimIdx = _reelsGame.ReelEngine.EntitiesEngine.GetComponentIndex("WildAnim");
            var stickyWilds = _reelsGame.ReelEngine.EntitiesEngine.GetFilterByIndex(wildAnimIdx,
                _reelsGame.ReelEngine.EntitiesEngine.GetComponentIndex("WildAnim"));

            var lineIndexIdx = _reelsGame.ReelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.LineIndex);
            var reelIndexIdx = _reelsGame.ReelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.ReelIndex);
            var drawableIndexIdx = _reelsGame.ReelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);

            var stickyWildsEntities = _reelsGame.ReelEngine.EntitiesEngine.GetEntities(stickyWilds);
            for (var index = 0; index < stickyWildsEntities.Array.Length && isHadNotSticky; index++)
            {
                var stickyWildReelIndex = stickyWildsEntities.Array[index].Get<int>(reelIndexIdx);
                var stickyWildLineIndex = stickyWildsEntities.Array[index].Get<int>(lineIndexIdx);
                var stickyWildDrawbleId = stickyWildsEntities.Array[index].Get<int>(drawableIndexIdx);
                if (reelIndex == stickyWildReelIndex && stickyWildLineIndex == lineIndex && (stickyWildDrawbleId == drawableId || stickyWildDrawbleId == drawableId * 100))
                {
                    isHadNotSticky = false;
                }
            }

            return isHadNotSticky;
        }

        /// <summary>
        /// Registers a WildAnim entity showing oldDrawbleId at the position and starts its anim
        /// animation. If the icon has an anim action, its Done handler replaces the drawable, reel,
        /// line and visible components and sets the drawable to newDrawableId times 100. It then
        /// restarts the entity's animation with an empty name.
        /// </summary>
        private void CreateStickyWildEntity(TelmeRia.Core.ReelEngine engine, int reelIndex, int lineIndex, int oldDrawbleId, int newDrawableId, ReelsEngine.IIconModel iconModel)
        {
            var visual = iconModel.Icon(oldDrawbleId, true, 0);
            var wild = GetEntity(engine, reelIndex, lineIndex, oldDrawbleId, "WildAnim");
            wild.Register();

            if (visual.GetActions().TryGetValue("anim", out var animAction))
            {
                animAction.Done += () =>
                 {
                     wild.RemoveComponent(ReelsEngine.Components.ComponentNames.DrawableIndex); 
                     wild.RemoveComponent(ReelsEngine.Components.ComponentNames.ReelIndex);
                     wild.RemoveComponent(ReelsEngine.Components.ComponentNames.LineIndex);
                     wild.RemoveComponent(ReelsEngine.Components.ComponentNames.Visible); 

                     wild.AddComponent(ReelsEngine.Components.ComponentNames.DrawableIndex, newDrawableId * 100);
                     wild.AddComponent(ReelsEngine.Components.ComponentNames.ReelIndex, reelIndex);
                     wild.AddComponent(ReelsEngine.Components.ComponentNames.LineIndex, lineIndex);
                     wild.AddComponent(ReelsEngine.Components.ComponentNames.Visible, true);
                     engine.StartAnimation(wild, "", null);
                 };
            }

            engine.StartAnimation(wild, "anim", null);
        }

        /// <summary>
        /// Builds an unregistered entity at the cell's pixel position: reel index times symbol
        /// width, line index times symbol height. It carries a true-valued component named by
        /// marker, and the caller registers it.
        /// </summary>
        private Monosyne.Entities.Entity GetEntity(TelmeRia.Core.ReelEngine engine, int reelIndex, int lineIndex, int drawbleId, string marker)
        {
            var entity = new Monosyne.Entities.Entity(engine.EntitiesEngine);
            entity.AddComponent(ReelsEngine.Components.ComponentNames.Position,
                    new Vector2D(engine.ReelConfig.SymbolSize.X * reelIndex, engine.ReelConfig.SymbolSize.Y * lineIndex));
            entity.AddComponent(ReelsEngine.Components.ComponentNames.DrawableIndex,
                drawbleId);

            entity.AddComponent(ReelsEngine.Components.ComponentNames.ReelIndex, reelIndex);
            entity.AddComponent(ReelsEngine.Components.ComponentNames.LineIndex, lineIndex);
            entity.AddComponent(ReelsEngine.Components.ComponentNames.Visible, true);

            entity.AddComponent(marker, true);
            return entity;
        }

        /// <summary>
        /// Unlike CreateCustomStickyWildAction, places a wild at every restored index without
        /// checking for an existing one, through the shared ReelEngineExtensions helper; index
        /// decoding and duration work the same way.
        /// </summary>
        protected override EmptyIntervalAction InitStickyWildAction(System.Collections.Generic.List<int> restoredIconsIndexes, System.Collections.Generic.List<System.Collections.Generic.List<int>> viewReels, EmptyIntervalAction action)
        {
            foreach (int restoredIconIndex in restoredIconsIndexes)
            {
                var index = restoredIconIndex;
                var reelIndex = index % _slotParams.ReelCount;
                var lineIndex = index / _slotParams.ReelCount;
                var icon = viewReels[lineIndex][reelIndex];
                action.Beginning += () => ReelEngineExtensions.CreateStickyWildEntity(_reelsGame.ReelEngine, reelIndex, lineIndex, StickyWildId, _reelsGame.ReelEngine.IconModel);
                action.DurationInMilliseconds =
                    _reelsGame.ReelEngine.IconModel.Icon(StickyWildId, true, 0).CollectParallelAction().DurationInMilliseconds;
            }

            return action;
        }
    }
}
