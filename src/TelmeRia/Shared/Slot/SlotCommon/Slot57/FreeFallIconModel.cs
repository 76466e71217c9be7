using System.Collections.Generic;
using Monosyne.Components;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Shared.Slot.SlotCommon.Slot57
{
    /// <summary>
    /// Icon model of the free fall machines; adds the explosion sound the bang animation plays, chosen by
    /// the exploding symbol (Slot57FreeFallActionPlanBuilder passes -1 when only wilds explode).
    /// </summary>
    public class FreeFallIconModel : DefaultIconModel
    {
        private const string ExplodeSoundFormat = "explode_{0}";

        private readonly GameComponent _soundsScene;

        public FreeFallIconModel(GameComponent icons, GameComponent soundsScene, IIconNameConvention nameConvention,
            List<IconDescr> longIcons, params string[] animationNames)
            : base(icons, soundsScene, nameConvention, longIcons, animationNames)
        {
            _soundsScene = soundsScene;
        }

        /// <summary>
        /// Sound nodes are numbered from 1 as the icon sounds are, so "explode_0" is the wilds' explosion.
        /// </summary>
        public GameComponent GetExplodeSound(int iconId)
        {
            return _soundsScene.FindById<GameComponent>(string.Format(ExplodeSoundFormat, iconId + 1));
        }
    }
}
