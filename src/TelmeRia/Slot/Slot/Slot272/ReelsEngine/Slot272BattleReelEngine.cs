/*
 * Reel engine subclass whose only change is to install Slot272InternalReelsConfig as its internal
 * config. The reel engine component creates it for counter engines and passes true for
 * fixFirstLineShift.
 */
using TelmeRia.Core;
using Monosyne;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;

namespace TelmeRia.Slot.Slot.Slot272.ReelsEngine
{
    internal class Slot272BattleReelEngine : global::TelmeRia.Core.ReelEngine
    {
        public Slot272BattleReelEngine(Game game, IReelsIconsObject iconRenderObject, IReelsIconsObject animIconRenderObject, IIconModel iconModel, IReelsConfig config, IIconEnumerator iconEnumerator, bool fixFirstLineShift = false) : base(game, iconRenderObject, animIconRenderObject, iconModel, config, iconEnumerator, fixFirstLineShift)
        {
        }

        protected override void CreateInternalConfig(IReelsConfig config)
        {
            InternalConfig = new Slot272InternalReelsConfig(config);
        }
    }
}
