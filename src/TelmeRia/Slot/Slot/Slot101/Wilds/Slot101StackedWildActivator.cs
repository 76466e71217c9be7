/*
 * Plays a cascade over one reel's force-stopped icons, together with a wild-stop sound. Load finds
 * the sound node and Initialize stores the engine and its drawable index; both must run before
 * Activate. Activate builds the action without running it: each icon's draw index is swapped, its
 * animation restarted, and then its draw index restored.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using static TelmeRia.Core.BaseGame.ActionPlans;
using TelmeRia.Core.Sounds;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Entities;
using ReelsEngine;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot101.Wilds
{
    internal class Slot101StackedWildActivator
    {
        private ISoundPlayerWrapper _sound;
        private ReelEngine _reelEngine;
        private Monosyne.Entities.Index _drawIndex;

        public void Load(GameComponent scene)
        {
            _sound = scene.FindById<Monosyne.Scene.V3.AbstractNode>("wild_stop").ToSoundWrapper();
        }

        public void Initialize(ReelEngine reelEngine)
        {
            _reelEngine = reelEngine;
            _drawIndex = _reelEngine.EntitiesEngine.GetComponentIndex(ReelsEngine.Components.ComponentNames.DrawableIndex);
        }

        public AbstractIntervalAction Activate(int reel)
        {
            var actions = new List<AbstractIntervalAction>();

            // Rows are walked bottom to top and index counts from the bottom. With LineCount 4,
            // row 3 gets index 0, no delay and draw index 19, while row 0 gets index 3, a delay of
            // 300 and draw index 22.
            for (var i = _reelEngine.ReelConfig.LineCount - 1; i >= 0; i--)
            {
                var entity = _reelEngine.GetForceStopedEntity(reel, i);
                // Rows with no force-stopped entity add no cascade.
                if (entity != null)
                {
                    // Captured when the action is built, so the value restored after the 700 wait
                    // is the one present at that time.
                    var draw = entity.Get<int>(_drawIndex);
                    var index = (_reelEngine.ReelConfig.LineCount-i-1);
                    var cascadeAction = new SequenceInterval(
                        new Monosyne.Actions.Interval.EmptyIntervalAction(index * 100),
                        new Monosyne.Actions.FuncIntervalAction(() => entity.Set(_drawIndex, 19+index), true),
                        new Monosyne.Actions.FuncIntervalAction(() => _reelEngine.StopAnimation(entity), true),
                        new Monosyne.Actions.FuncIntervalAction(() => _reelEngine.StartAnimation(entity), true),
                        new Monosyne.Actions.Interval.EmptyIntervalAction(700),
                        new Monosyne.Actions.FuncIntervalAction(() => entity.Set(_drawIndex, draw), true),
                        new Monosyne.Actions.FuncIntervalAction(() => _reelEngine.StopAnimation(entity), true));

                    actions.Add(cascadeAction);
                }
            }

            if (actions.Count>0)
            {
                // The sound is stopped before it is played so an earlier activation's sound does
                // not overlap, and it is stopped again after all cascades.
                return new SequenceInterval(
                    Sounds.Stop(_sound),
                    Sounds.Play(_sound),
                    new ParallelInterval(actions),
                    Sounds.Stop(_sound));
            }

            // A zero-length action is returned instead of null when the reel had no entities.
            return new Monosyne.Actions.Interval.EmptyIntervalAction(0);
        }

        public void StopSound()
        {
            _sound.Stop();
        }
    }
}
