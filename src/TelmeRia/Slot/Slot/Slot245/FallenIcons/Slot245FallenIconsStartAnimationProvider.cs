/*
 * Supplies the opening animation for the fallen icons. The icons with the configured ids play
 * their anim animation while a start sound from the sound scene plays alongside. If the current
 * stage's token is already cancelled, a zero-length empty action is returned instead, so nothing
 * plays.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Shared.Slot;
using TelmeRia.Shared.Slot.ReelEngineInfra;
using TelmeRia.Slot.Scene;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.StagesBase;

namespace TelmeRia.Slot.Slot.Slot245.FallenIcons
{
    public class Slot245FallenIconsStartAnimationProvider
    {
        private readonly IReelEngine _reelEngine;
        private readonly IFallenIconsProvider _fallenIconsProvider;
        private readonly ISlotSceneProvider _sceneProvider;
        private readonly IList<int> _iconIds;
        private readonly IStageHolder _stageHolder;

        private ControlNode _iconSound;

        private ControlNode IconSound =>
            _iconSound ?? _sceneProvider.SoundScene.FindById<ControlNode> ("respin_start_sound");

        public Slot245FallenIconsStartAnimationProvider ( IReelEngine reelEngine,
            IFallenIconsProvider fallenIconsProvider,
            ISlotSceneProvider sceneProvider,
            IList<int> iconIds,
            IStageHolder stageHolder )
        {
            _reelEngine = reelEngine;
            _fallenIconsProvider = fallenIconsProvider;
            _sceneProvider = sceneProvider;
            _iconIds = iconIds;
            _stageHolder = stageHolder;
        }

        public AbstractIntervalAction GetAnimation ( )
        {
            if ( _stageHolder.CurrentStage.StageCancellationToken.IsCancellationRequested )
                return new EmptyIntervalAction (0);

            var icons = _fallenIconsProvider.GetIcons (_iconIds);
            // The sound's play event and the icon animation run as one parallel action.
            return new ParallelInterval (IconSound.PostStateMachineEventAndWait ("play"),
                _reelEngine.GetIconAnimation (icons, "anim"));
        }
    }
}
