/*
 * Manages sticky icons on the reel engine during respins. StickOnIcons creates a sticky entity at
 * the stopped icon's position for each listed cell that has none yet. The start and stop methods
 * run or stop the animation of every sticky entity and play or stop the character's icon sound.
 * ClearIcons removes all sticky entities from the entities engine.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using Monosyne;
using Monosyne.Entities;
using ReelsEngine.Components;

namespace TelmeRia.Slot.Slot.Slot106.ReSpin
{
    class Slot106RespinsStickyActivator
    {
        private readonly BaseReelsGame _reelsGame;

        public Slot106RespinsStickyActivator(BaseReelsGame reelsGame)
        {
            _reelsGame = reelsGame;
        }

        public void StickOnIcons(List<IconIndex> icons)
        {
            var reelEngine = _reelsGame.ReelEngine;
            // The position component index is looked up once and reused for every icon in the
            // loop.
            var pos = reelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.Position);
            foreach (var icon in icons)
            {
                // Cells that already hold a sticky entity are skipped, so duplicate or repeated
                // calls never stack entities.
                if (reelEngine.GetStickyIconEntity(icon.Reel, icon.Line) == null)
                {
                    // A cell with no stopped entity is skipped without creating anything.
                    var entity = reelEngine.GetStopedEntity(icon.Reel, icon.Line);
                    if (entity != null)
                    {
                        Vector2D xy = entity.Get<Vector2D>(pos);
                        CreateStickyEntity(reelEngine, xy, icon.Reel, icon.Line, icon.DrawableIndex);
                    }
                }
            }
        }

        public void StartStickyAnimation(int character)
        {
            // Operates on every sticky entity in the engine, not only on those created by this
            // class.
            var entities = _reelsGame.ReelEngine.EntitiesEngine.GetStickyEntities().Array;
            var sound = _reelsGame.ReelEngine.IconModel.GetIconSound(character);
            for (int i = 0; i < entities.Length; i++)
            {
                _reelsGame.ReelEngine.StartAnimation(entities[i], string.Empty);
            }
            // The character sound plays once for the whole group, and only if there is at least
            // one sticky entity.
            if (entities.Length > 0 && sound != null)
            {
                sound.Play();
            }
        }

        public void StopStickyAnimation(int character)
        {
            var entities = _reelsGame.ReelEngine.EntitiesEngine.GetStickyEntities().Array;
            var sound = _reelsGame.ReelEngine.IconModel.GetIconSound(character);
            for (int i = 0; i < entities.Length; i++)
            {
                _reelsGame.ReelEngine.StopAnimation(entities[i], string.Empty);
            }
            // Mirrors the start method: the sound is stopped only when sticky entities exist.
            if (entities.Length > 0 && sound != null)
            {
                sound.Stop();
            }
        }

        public void ClearIcons()
        {
            _reelsGame.ReelEngine.EntitiesEngine.RemoveAllStickyIconEntities();
        }

        /// <summary>
        /// The drawable index comes from the icon, and the WildAnim flag is set on every entity.
        /// Register must come after all components are added.
        /// </summary>
        private static Entity CreateStickyEntity(ReelEngine engine, Vector2D position, int reel, int line, int id)
        {
            var entity = new Entity(engine.EntitiesEngine);

            entity.AddComponent(ComponentNames.Position, position);
            entity.AddComponent(ComponentNames.DrawableIndex, id);
            entity.AddComponent(ComponentNames.ReelIndex, reel);
            entity.AddComponent(ComponentNames.LineIndex, line);
            entity.AddComponent(ComponentNames.Visible, true);

            entity.AddComponent("WildAnim", true);
            entity.Register();
            return entity;
        }
    }
}
