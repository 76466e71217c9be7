/*
 * Each update, rebuilds both icon draw lists from the entities that have a drawable index and a
 * position. Both lists are cleared first. Every visible entity is then added to exactly one of
 * them: the animated list when it has a draw animation, the static list otherwise. Static icons at
 * rest are snapped to whole pixels, while moving ones keep their fractional position. Invisible
 * entities are skipped, so SetVisible controls what is drawn.
 */
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Entities;
using Monosyne.Utils;
using ReelsEngine;
using ReelsEngine.EntityTools;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.Systems;

namespace TelmeRia.Slot.Slot.Slot80
{
    internal class Slot80UpdateRenderSystem : UpdateRenderSystem
    {
        private Filter filter;
        private readonly IArrayHolder<Entity> _drawable;

        private readonly IIconModel _iconModel;
        private readonly IReelsIconsObject _iconRenderObject;
        private readonly IReelsIconsObject _animIconRenderObject;

        public Slot80UpdateRenderSystem(Engine entitiesEngine, IIconModel iconModel, IReelsIconsObject iconRenderObject, IReelsIconsObject animIconRenderObject, EntityComponentCollection components)
            : base(entitiesEngine, iconModel, iconRenderObject, animIconRenderObject, components)
        {
            _iconModel = iconModel;
            _iconRenderObject = iconRenderObject;
            _animIconRenderObject = animIconRenderObject;

            // The filter selects entities that carry both DrawableIndex and Position, and the
            // holder returns them on each update.
            filter = entitiesEngine.GetFilterByIndex(Components.DrawableIndex, Components.Position);
            _drawable = entitiesEngine.GetEntities(filter);
        }

        public void SetVisible(Entity entity, bool isVisible)
        {
            entity.Set(Components.Visible, isVisible);
        }

        public override void Update(Monosyne.GameTime time)
        {
            var entities = _drawable.Array;

            // Clearing first keeps icons from the previous frame out of the lists.
            if (_animIconRenderObject.DrawableIcons.Count > 0)
            {
                _animIconRenderObject.DrawableIcons.Clear();
            }

            if (_iconRenderObject.DrawableIcons.Count > 0)
            {
                _iconRenderObject.DrawableIcons.Clear();
            }

            for (uint i = 0; i < entities.Length; i++)
            {
                int iconIndex = entities[i].Get<int>(Components.DrawableIndex);
                // The reel index is passed to the icon model together with the icon index when the
                // icon is looked up.
                int reelIndex = entities[i].Get<int>(Components.ReelIndex);

                if (entities[i].Get<bool>(Components.Visible))
                {
                    var velocity = entities[i].Get<Monosyne.Vector2D>(Components.Velocity);
                    var position = entities[i].Get<Monosyne.Vector2D>(Components.Position);
                    // A zero velocity means the icon is at rest, so its position is cut to
                    // integers by the int casts, for example (10.7, 3.2) becomes (10, 3). Moving
                    // icons keep their exact position.
                    var iconPosition = Monosyne.Vector2D.Zero.Equals(velocity) ? new Monosyne.Vector2D(((int)position.X), ((int)position.Y)) : position;

                    // Without a draw animation, the static icon is fetched (second argument false)
                    // and goes to the static render object. Otherwise the animated icon is fetched
                    // and goes to the animated render object.
                    if (entities[i].Get<AbstractIntervalAction>(Components.DrawAnimation) == null)
                    {
                        var info = new IconsInfo()
                        {
                            Icon = _iconModel.Icon(iconIndex, false, reelIndex),
                            Position = iconPosition,
                            Id = iconIndex,
                        };

                        _iconRenderObject.DrawableIcons.Add(info);
                    }
                    else
                    {
                        var info = new IconsInfo()
                        {
                            Icon = _iconModel.Icon(iconIndex, true, reelIndex),
                            Position = iconPosition,
                            Id = iconIndex,
                        };

                        _animIconRenderObject.DrawableIcons.Add(info);
                    }
                }
            }
        }
    }
}
