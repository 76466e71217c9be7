/*
 * Render system that rebuilds the static and animated icon draw lists on every update, skipping
 * icons above a per-reel cutoff. The cutoff map is supplied from outside through
 * VisibleEntitiesPositions. It must hold an entry for every reel index that has a visible entity
 * before the first Update, or the dictionary lookup throws.
 */
using System.Collections.Generic;
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Entities;
using ReelsEngine;
using ReelsEngine.EntityTools;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.Systems;

namespace TelmeRia.Slot.Slot.Slot146.ExpandableReel
{
    internal class ExpandableReelUpdateRenderSystem : UpdateRenderSystem
    {
        private Dictionary<int, Vector2D> _visibleEntitiesPositions;
        /// <summary>
        /// Write-only. Each assignment replaces the whole map rather than merging into it.
        /// </summary>
        public Dictionary<int, Vector2D> VisibleEntitiesPositions { set => _visibleEntitiesPositions = value; }

        public ExpandableReelUpdateRenderSystem(Engine entitiesEngine, IIconModel iconModel, IReelsIconsObject iconRenderObject,
            IReelsIconsObject animIconRenderObject, EntityComponentCollection components) :
            base(entitiesEngine, iconModel, iconRenderObject, animIconRenderObject, components) { }

        public override void Update(GameTime time)
        {
            var entities = Drawable.Array;
            
            // Both draw lists are emptied at the start of each update, so each frame holds only
            // the icons gathered below.
            if (AnimIconRenderObject.DrawableIcons.Count > 0)
            {
                AnimIconRenderObject.DrawableIcons.Clear();
            }

            if (IconRenderObject.DrawableIcons.Count > 0)
            {
                IconRenderObject.DrawableIcons.Clear();
            }

            for (uint i = 0; i < entities.Length; i++)
            {
                var currentDrawableIndex = entities[i].Get<int>(Components.DrawableIndex);
                var reelIndex = entities[i].Get<int>(Components.ReelIndex);
                
                if (entities[i].Get<bool>(Components.Visible))
                {
                    var position = entities[i].Get<Vector2D>(Components.Position);

                    // Skips any entity whose Y is below its reel's cutoff Y. For example, with a
                    // cutoff of 200 an icon at Y 180 is not drawn, while one at Y 200 is.
                    if (_visibleEntitiesPositions[reelIndex].Y > position.Y) continue;
                    // An entity without a draw animation goes to the static list with the
                    // non-animated icon. One with an animation goes to the animated list with the
                    // animated icon.
                    if (entities[i].Get<AbstractIntervalAction>(Components.DrawAnimation) == null)
                    {
                        var sprite = new IconsInfo()
                        {
                            Icon = IconModel.Icon(currentDrawableIndex, false, reelIndex),
                            Position = position,
                            Id = currentDrawableIndex,
                        };

                        IconRenderObject.DrawableIcons.Add(sprite);
                    }
                    else
                    {
                        var sprite = new IconsInfo()
                        {
                            Icon = IconModel.Icon(currentDrawableIndex, true, reelIndex),
                            Position = position,
                            Id = currentDrawableIndex,
                        };

                        AnimIconRenderObject.DrawableIcons.Add(sprite);
                    }
                }
            }
        }
    }
}
