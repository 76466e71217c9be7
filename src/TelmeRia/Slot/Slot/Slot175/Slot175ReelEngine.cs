/*
 * Reel engine that matches the base except that braking is done by Slot175BrakingSystem, built
 * from this engine's entities engine and component set. Every constructor argument is passed
 * straight to the base.
 */
using TelmeRia.Core;
using Monosyne;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.Systems;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot175
{
    internal class Slot175ReelEngine : ReelEngine
    {
        public Slot175ReelEngine(Game game, IReelsIconsObject iconRenderObject, IReelsIconsObject animIconRenderObject, IIconModel iconModel, IReelsConfig config, IIconEnumerator iconEnumerator, bool fixFirstLineShift = false)
            : base(game, iconRenderObject, animIconRenderObject, iconModel, config, iconEnumerator, fixFirstLineShift)
        {
            
        }

        protected override BrakingSystem CreateBrakingSystem()
        {
            return new Slot175BrakingSystem(EntitiesEngine, EntityComponents);
        }
    }
}
