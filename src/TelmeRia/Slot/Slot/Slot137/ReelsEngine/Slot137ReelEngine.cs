/*
 * A reel engine that, while it animates an entity, hides the stopped entity at the same reel and
 * line in a linked regular engine. It shows that entity again when the animation stops. The reel
 * and line component indices are resolved once in the constructor and read from each animated
 * entity. Until SetRegularReelEngine is called, the animations run but no visibility changes.
 */
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.MultiEngine;
using ReelsEngine;
using Monosyne;
using Monosyne.Entities;
using ReelsEngine.Components;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Slot.Slot.Slot137.ReelsEngine
{
    internal class Slot137ReelEngine : Core.ReelEngine
    {
        private readonly Index _reelIndex;
        private readonly Index _lineIndex;
        
        private Core.ReelEngine _regularReelEngine;
        
        public Slot137ReelEngine(Game game, IReelsIconsObject iconRenderObject, IReelsIconsObject animIconRenderObject, IIconModel iconModel, IReelsConfig config, IIconEnumerator iconEnumerator, bool fixFirstLineShift = false) : base(game, iconRenderObject, animIconRenderObject, iconModel, config, iconEnumerator, fixFirstLineShift)
        {
            // Resolved once so SetEntityVisible can read an entity's reel and line index without
            // repeated lookups.
            _reelIndex = base.EntitiesEngine.GetComponentIndex(ComponentNames.ReelIndex);
            _lineIndex = base.EntitiesEngine.GetComponentIndex(ComponentNames.LineIndex);
        }

        public void SetRegularReelEngine(Core.ReelEngine regularReelEngine)
        {
            _regularReelEngine = regularReelEngine;
        }

        public override void StartAnimation(Entity entity, string animation, System.Action onAnimEnded = null)
        {
            // onAnimEnded is passed on to the base call.
            base.StartAnimation(entity, animation, onAnimEnded);
            // Hides the regular engine's icon at the same cell after the base animation has been
            // started.
            SetEntityVisible(entity, false);
        }

        public override void StopAnimation(Entity entity, string animation)
        {
            base.StopAnimation(entity, animation);
            // Restores that icon once the base has stopped the animation.
            SetEntityVisible(entity, true);
        }

        private void SetEntityVisible(Entity entity, bool visible)
        {
            // Does nothing when no regular engine is linked or when there is no entity.
            if (_regularReelEngine == null || entity == null)
                return;
            int reelIdx = entity.Get<int>(_reelIndex);
            int lineIdx = entity.Get<int>(_lineIndex);
            // The regular engine may have no stopped entity at that cell, which the next line
            // checks.
            Entity e = _regularReelEngine.GetStopedEntity(reelIdx, lineIdx);
            if (e != null)
                SetVisible(e, visible);
        }
    }
}
