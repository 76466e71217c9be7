/*
 * One progress-bar level driven through its scene object's state machine. Restore and Reset post
 * restore and default events. GetFillAction plays the level sound only for offset 0, then posts
 * AnimState and waits for it.
 */
#region using

using System;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

#endregion

namespace TelmeRia.Slot.Slot.Slot154.BreakingTiles
{
    public class Slot154LevelItem : ILevelItem
    {
        protected readonly GameComponent _scene;
        private readonly ISoundPlayerWrapper _sound;

        /// <summary>
        /// Virtual, so a subclass can supply another animation state name.
        /// </summary>
        protected virtual string AnimState => "anim";

        public GameComponent TargetHolder { get; }

        public int Index { get; }

        public Slot154LevelItem(GameComponent scene, ISoundPlayerWrapper sound, int index, GameComponent targetHolder)
        {
            _scene = scene;
            _sound = sound;
            Index = index;
            TargetHolder = targetHolder;
        }

        public void Restore()
        {
            _scene.PostStateMachineEvent("restore");
        }

        public void Reset()
        {
            _scene.PostStateMachineEvent("default");
        }

        public AbstractIntervalAction GetFillAction(int offset)
        {
            // Only the first tile of a run plays the sound, so parallel fills do not stack copies
            // of it.
            var target = offset == 0
                ? (AbstractIntervalAction)new FuncIntervalAction(() => _sound.Play(), true)
                : new EmptyIntervalAction(0);
            var animation = _scene.PostStateMachineEventAndWait(AnimState);

            return new SequenceInterval(target, animation);
        }
    }
}
