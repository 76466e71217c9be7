/*
 * Stops one reel engine reel by reel, with the anticipation and landing animation handled by the
 * base class. The override builds a single series in reel order. Each reel's stop, its optional
 * anticipator sound and the anticipator shutdown run before the next reel starts stopping.
 */
using System.Collections.Generic;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Common.Infra;
using TelmeRia.Slot.Components.LandingAnimator;
using ContentSystem.BingoSlotMachine.Data.Framework.ReelEngine;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;

namespace TelmeRia.Slot.Slot.Slot213.Components
{
    /// <summary>
    /// Логика анимированной остановки барабанов для Slot213.
    /// Звук остановки барабанов + анимация приземления + Scatter анимация.
    /// </summary>
    internal class Slot213SequentialAnticipatedSlotStopActionWithLandingAnimation : SequentialAnticipatedSlotStopActionWithLandingAnimation
    {
        public Slot213SequentialAnticipatedSlotStopActionWithLandingAnimation(int engineIndex,
            ReelEngine engine,
            List<List<int>> viewReels,
            ISpinConfig spinConfig,
            IAnticipationConfig anticipationConfig,
            IReelSoundModel sounds,
            IReelAnimationActivator anticipatorActivator,
            IList<ILandingAnimator> landingAnimators,
            bool isUseAnticipation,
            ISoundPlayerWrapper startAnticipationSound = null
            ) : base(engineIndex, engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivator, landingAnimators, isUseAnticipation, startAnticipationSound)
        {
        }

        protected override AbstractIntervalAction GetReelsStopAction()
        {
            List<AbstractIntervalAction> actions = new();
            // ReelStopParamsList must hold an entry for every reel up to ReelCount. Each reel adds
            // two or three actions, so five reels with one anticipator give eleven.
            for (int reelIndex = 0; reelIndex < Engine.ReelConfig.ReelCount; reelIndex++)
            {
                SequentialAnticipatedReelStopParams state = ReelStopParamsList[reelIndex];
                actions.Add(CreateReelStopAction(reelIndex, state));
                if (state.ShowAnticipator)
                {
                    // The sound is chosen by the reel index, which is passed for both arguments.
                    actions.Add(new PlaySoundAction(Sounds.GetAnticipatorSound(reelIndex, reelIndex)));
                }
                // Added for every reel, whether or not its anticipator was shown.
                actions.Add(state.DisableAnticipatorAction);
            }
            return new SeriesAction(actions);
        }
    }
}
