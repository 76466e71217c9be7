/*
 * Reel engine that differs from its base only in supplying Slot221NudgeReelSystem as the nudge
 * system, built from this engine's own entities, config, cache and components.
 */
using TelmeRia.Core;
using TelmeRia.Core.Nudging;
using Monosyne;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Slot.Slot.Slot221
{
    public class Slot221ReelEngine : ReelEngine
    {
        public Slot221ReelEngine(Game game, IReelsIconsObject iconRenderObject, IReelsIconsObject animIconRenderObject, 
            IIconModel iconModel, IReelsConfig config, IIconEnumerator iconEnumerator, bool fixFirstLineShift = false)
            : base(game, iconRenderObject, animIconRenderObject, iconModel, config, iconEnumerator, fixFirstLineShift)
        {
        }
        
        protected override NudgeReelSystem CreateNudgeSystem()
        {
            // The "as" cast yields null when the icon enumerator lacks the dynamic nudging
            // interface.
            return new Slot221NudgeReelSystem(EntitiesEngine, IconEnumerator as IDynamicNudgingIconEnumerator, 
                ReelConfig, EntityCache, EntityComponents);
        }
    }
}
