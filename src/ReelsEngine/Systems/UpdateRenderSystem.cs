/*
 * Rebuilds the static and animated icon draw lists from entity state on every update. Both lists
 * are cleared first. Each visible entity that has DrawableIndex and Position is then added to one
 * list, with an icon looked up from the icon model by drawable id and reel. SetVisible changes the
 * Visible component that decides whether an entity is drawn.
 */
using Monosyne;
using Monosyne.Actions.Interval;
using Monosyne.Entities;
using Monosyne.Scene.V2;
using Monosyne.Utils;
using ReelsEngine.EntityTools;
using ReelsEngine.ReelsSceneObjects;
using System;

namespace ReelsEngine.Systems
{
    public class UpdateRenderSystem : AbstractSystem
    {
        protected readonly EntityComponentCollection Components;
        private Filter _filter;
        protected readonly IArrayHolder<Entity> Drawable;

        protected readonly IIconModel IconModel;
        protected readonly IReelsIconsObject IconRenderObject;
        protected readonly IReelsIconsObject AnimIconRenderObject;

        public UpdateRenderSystem(Engine entitiesEngine, IIconModel iconModel, IReelsIconsObject iconRenderObject,
           IReelsIconsObject animIconRenderObject, EntityComponentCollection components) : base(entitiesEngine)
        {
            IconModel = iconModel;
            IconRenderObject = iconRenderObject;
            AnimIconRenderObject = animIconRenderObject;
            Components = components;

            _filter = entitiesEngine.GetFilterByIndex(Components.DrawableIndex, Components.Position);
            Drawable = entitiesEngine.GetEntities(_filter);
        }

        /// <summary>
        /// Writes Visible immediately; CommandSystem.SetVisible queues this same call, so that
        /// route runs only during that system's Update.
        /// </summary>
        public void SetVisible(Entity entity, bool isVisible) 
        {
            entity.Set(Components.Visible, isVisible);
        }

        public override void Update(GameTime time)
        {
            var entities = Drawable.Array;
            // Both lists are rebuilt from scratch, so an entity skipped in this pass, such as an
            // invisible one, drops out of both.
            if (AnimIconRenderObject.DrawableIcons.Count > 0)
                AnimIconRenderObject.DrawableIcons.Clear();

            if (IconRenderObject.DrawableIcons.Count > 0)
                IconRenderObject.DrawableIcons.Clear();
                        
           
            for (uint i = 0; i < entities.Length; i++)
            {
                var id = entities[i].Get(Components.DrawableIndex);
                var reel = entities[i].Get(Components.ReelIndex);
                if (entities[i].Get(Components.Visible))
                {
                    var velocity = entities[i].Get(Components.Velocity);
                    var position = entities[i].Get(Components.Position);
                    // A stationary entity is drawn at whole-number coordinates truncated toward
                    // zero, e.g. (12.7, -3.4) becomes (12, -3); a moving entity keeps its
                    // fractional position.
                    var displayPosition = Vector2D.Zero.Equals(velocity) ? new Vector2D((int)position.X, (int)position.Y) : position;

                    // Entities with no DrawAnimation value go to the static list with the
                    // non-animated icon; the rest go to the animated list with the animated icon.
                    if (entities[i].Get(Components.DrawAnimation) == null)
                    {
                        var iconsInfo = new IconsInfo
                        {
                            Icon = IconModel.Icon(id, false, reel),
                            Position = displayPosition,
                            Id = id
                        };

                        IconRenderObject.DrawableIcons.Add(iconsInfo);
                    }
                    else
                    {
                        var iconsInfo = new IconsInfo
                        {
                            Icon = IconModel.Icon(id, true, reel),
                            Position = displayPosition,
                            Id = id
                        };

                        AnimIconRenderObject.DrawableIcons.Add(iconsInfo);
                    }
                }
            }
        }
    }
}
