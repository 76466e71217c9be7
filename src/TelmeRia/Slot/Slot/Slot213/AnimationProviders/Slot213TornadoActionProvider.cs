/*
 * Builds the bonus-mode lightning effects on rocks and on the tornado trigger cell. Each method
 * looks up scene nodes by reel and line position inside the given animation object, posts the
 * "show" state event to each node it finds and waits for it, running the matching sound in
 * parallel. Both sound properties must be assigned before the returned actions run, because the
 * lambdas read them only at that point.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Slot.Slot.Slot199.Models;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;

namespace TelmeRia.Slot.Slot.Slot213.AnimationProviders
{
    /// <summary>
    /// Анимаиция в бонусном режиме при разрушении тафаданой.
    /// Проигрывается анимация молний на камнях и анимация торнадо.
    /// </summary>
    internal class Slot213TornadoActionProvider
    {
        public SoundPlayerNode TornadoLightningSound { get; set; }
        public SoundPlayerNode RocksLightningSound { get; set; }
        
        public AbstractIntervalAction GetRocksLightningAction(IList<PositionState> positionsToTransform, GameComponent animObject)
        {
            // Without an animation object the result is a zero-length action, and no sound plays.
            if (animObject is null)
            {
                return new EmptyIntervalAction(0);
            }
           

            var tasks = new List<AbstractIntervalAction>();

            foreach (PositionState positionState in positionsToTransform)
            {
                GameComponent abstractNode = animObject.FindById($"red_spell_{positionState.Reel}_{positionState.Line}");
                AbstractIntervalAction showRockFire = abstractNode?.PostStateMachineEventAndWait("show", 0);
                // Positions with no matching node are skipped instead of failing the whole action.
                if (showRockFire is not null)
                {
                    tasks.Add(showRockFire);
                }
            }

            // The sound is added after the loop, so it plays even when no node was found.
            tasks.Add(new FuncIntervalAction(() => { RocksLightningSound.Play(); }, true));

            return new ParallelInterval(tasks.ToList());
        }

        public AbstractIntervalAction GetTornadoLightningAction(GameComponent animObject, PositionState positionState)
        {
            if (animObject is null)
            {
                return new EmptyIntervalAction(0);
            }

            GameComponent abstractNode = animObject.FindById($"trigger_{positionState.Reel}_{positionState.Line}");
            AbstractIntervalAction showLightning = abstractNode?.PostStateMachineEventAndWait("show", 0);

            // A missing trigger node is replaced by a zero-length action, so the sound still
            // plays.
            return new ParallelInterval(new FuncIntervalAction(() => TornadoLightningSound.Play(), true), showLightning ?? new EmptyIntervalAction(0));
        }
    }

}
