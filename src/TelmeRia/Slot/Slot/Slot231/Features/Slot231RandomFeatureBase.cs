/*
 * Shared helpers for the wild feature processors. It builds IconsInfo entries placed on the reel
 * grid, posts state events to an icon's animated form and reads its action durations, and plays a
 * landing sound for each icon id. Subclasses combine these helpers inside their ShowFeature
 * actions.
 */
using TelmeRia.Shared;
using Monosyne;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine;
using ReelsEngine.ReelsSceneObjects;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot231.Features
{
    public abstract class Slot231RandomFeatureBase
    {
        private readonly GameComponent _soundsScene;
        private readonly IIconModel _iconModel;
        private readonly IReelsConfig _reelConfig;

        protected Slot231RandomFeatureBase(GameComponent soundsScene, IIconModel iconModel, IReelsConfig reelConfig)
        {
            _soundsScene = soundsScene;
            _iconModel = iconModel;
            _reelConfig = reelConfig;
        }

        protected IconsInfo CreateIconInfo(int iconId, int reel, int line, bool anim = false)
        {
            return new IconsInfo
            {
                Id = iconId,
                Icon = _iconModel.Icon(iconId, anim),
                Position = PositionOnReel(reel, line)
            };
        }

        protected void SetAnimState(int iconId, string state)
        {
            // The state machine event goes to the first child of the animated icon, so the
            // animated icon must have at least one child.
            _iconModel.Icon(iconId, true).GetChildren()[0].PostStateMachineEvent(state);
        }

        protected int GetActionLength(int iconId, string state)
        {
            // Fractional milliseconds are truncated by the int cast.
            return (int) _iconModel.Icon(iconId, true).GetChildren()[0].GetActions()[state]
                .DurationInMilliseconds;
        }

        protected Vector2D PositionOnReel(int reelIndex, int lineIndex)
        {
            return new Vector2D(_reelConfig.SymbolSize.X * reelIndex, _reelConfig.SymbolSize.Y * lineIndex);
        }

        protected void PlayLandingForIcon(int iconId)
        {
            // The sound node id is built from the icon id; icon 12 looks up
            // "icon_landing_12_sound" in the sounds scene.
            var iconIdSoundName = $"icon_landing_{iconId}_sound";
            Utils.PlaySound(_soundsScene.FindById(iconIdSoundName).ToSoundWrapper());
        }
    }
}
