/*
 * Builds the series of reel stops and picks a stop order and a per-reel anticipation step. If
 * three-hole anticipation is needed and not skipped, it uses the three-hole order with the portal
 * and rose drop. If it is needed but skipped, it uses the two-hole order with the skip variant.
 * Otherwise it uses the two-hole order with dim, open-right and undim. Each reel's stop is
 * preceded by its anticipation step and followed by its anticipator-disable action. After the last
 * reel, the sequence waits for every reel to stop and then ends the spin sounds.
 */
using System;
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions;
using TelmeRia.Slot.Actions.Sounds;
using TelmeRia.Slot.Actions.Stop;
using TelmeRia.Slot.Slot.Slot210.Config;
using Monosyne.Actions;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Slot.Slot210.ReelAnticipator
{
    internal class Slot210SlotStopAction : SlotStopAction
    {
        private readonly Slot210Config _config;
        private readonly ISpecialReelAnimator _animator;
        private readonly ISlot210ReelFeatureDetector _reelFeatureDetector;

        internal Slot210SlotStopAction(Slot210Config config, ISpecialReelAnimator animator, ISlot210ReelFeatureDetector reelFeatureDetector, ReelEngine engine, List<List<int>> viewReels, ISpinConfig spinConfig, IAnticipationConfig anticipationConfig, IReelSoundModel sounds, IReelAnimationActivator anticipatorActivator)
            : base(engine, viewReels, spinConfig, anticipationConfig, sounds, anticipatorActivator)
        {
            _config = config;
            _animator = animator;
            _reelFeatureDetector = reelFeatureDetector;
        }

        protected override AbstractIntervalAction Build()
        {
            if (_reelFeatureDetector.IsThreeHolesAnticipationNeeded())
            {
                if (_reelFeatureDetector.IsThreeHolesNoSkip())
                {
                    // With the defaults (order 1,3,2,0,4; delays 1000,100,1500,1000,1000), the
                    // steps run as follows. Reel 1 waits 100 ms and reel 3 waits 1000 ms. Reel 2
                    // opens the portal, drops roses and waits 1500 ms. Reel 0 undims and waits
                    // 1000 ms. Reel 4 waits 1000 ms.
                    return BuildAnticipatingStopAction(_config.ThreeHolesStopOrder, GetThreeHolesAnticipationAction);
                }
                else
                {
                    // The skip case stops reels in two-hole order and takes its delays from the
                    // two-hole array. The portal and rose drop are never triggered.
                    return BuildAnticipatingStopAction(_config.TwoHolesStopOrder, GetThreeHolesAnticipationSkipAction);
                }
            }

            // With the defaults (order 1,3,0,2,4; delays 1000,2500,300,1000,300), the steps run as
            // follows. Reel 1 dims and waits 2500 ms. Reel 3 waits 1000 ms, then opens the right
            // reel. Reel 0 waits 1000 ms, then undims. Reels 2 and 4 wait 300 ms each.
            return BuildAnticipatingStopAction(_config.TwoHolesStopOrder, GetTwoHolesAnticipationAction);
        }

        private AbstractIntervalAction BuildAnticipatingStopAction(int[] reelsStopOrder, Func<int, AbstractIntervalAction> reelAnticipationBuilder)
        {
            // Fresh arrays on every build, one entry per anticipation icon, so values from an
            // earlier build are discarded.
            IsLocked = new bool[AnticipationConfig.AnticipationIcons.Length];
            AllAttempts = new int[AnticipationConfig.AnticipationIcons.Length];

            List<AbstractIntervalAction> stopActions = new List<AbstractIntervalAction>();
            // The stop sound action comes before any reel's anticipation or stop.
            stopActions.Add(new ReelStopSoundAction(Engine, Sounds.GetStopReelSound()));

            foreach (int reelNumber in reelsStopOrder)
            {
                // The anticipation step comes first, so its delay holds back this reel's stop and
                // every reel after it in the order.
                stopActions.Add(reelAnticipationBuilder(reelNumber));
                ReelStopParams reelStopParams = CollectParams(reelNumber);
                stopActions.Add(CreateReelStopAction(reelNumber, reelStopParams));
                // The disable action from the same collected params closes this reel's
                // anticipation before the next reel is handled.
                stopActions.Add(reelStopParams.DisableAnticipatorAction);
            }

            // Only after the final reel is queued does the series wait for the whole slot to stop
            // and then end the acceleration and spin sounds.
            stopActions.Add(new WaitForSlotStop(Engine));
            stopActions.Add(new StopSoundAction(Sounds.GetReelAccelerationSound()));
            stopActions.Add(new FadeStopSoundAction(Sounds.GetStartSpinSound()));

            return new SeriesAction(stopActions);
        }

        private AbstractIntervalAction GetThreeHolesAnticipationAction(int reelId)
        {
            switch (reelId)
            {
                case 0:
                    // The undim call is started and the delay follows. The delay does not wait for
                    // the async undim to finish.
                    return new SequenceInterval(new List<AbstractIntervalAction>
                                            {
                                                    new FuncIntervalAction(() => _animator.UnDimWholeScene()),
                                                    new DelayAction(_config.ThreeHolesOpenReelDelays[reelId])
                                            });
                case 2:
                    // Portal and rose drop start together. DropRosesAnim is async void, so this
                    // delay runs alongside its own internal waits.
                    return new SequenceInterval(new List<AbstractIntervalAction>
                                            {
                                                    new FuncIntervalAction(()=>_animator.Open3HolesPortal()),
                                                    new FuncIntervalAction(() => _animator.DropRosesAnim()),
                                                    new DelayAction(_config.ThreeHolesOpenReelDelays[reelId])
                                            });
            }

            // Reels without a special step just wait their configured delay.
            return new EmptyIntervalAction(_config.ThreeHolesOpenReelDelays[reelId]);
        }
        private AbstractIntervalAction GetTwoHolesAnticipationAction(int reelId)
        {
            switch (reelId)
            {
                case 1:
                    return new SequenceInterval(new List<AbstractIntervalAction>
                                            {
                                                    new FuncIntervalAction(()=>_animator.DimWholeScene()),
                                                    new DelayAction(_config.TwoHolesOpenReelDelays[reelId])
                                            });
                case 3:
                    return new SequenceInterval(new List<AbstractIntervalAction>
                                            {
                                                    new DelayAction(_config.TwoHolesOpenReelDelays[reelId]),
                                                    new FuncIntervalAction(()=>_animator.OpenRightReel())
                                            });

                case 0:
                    return new SequenceInterval(new List<AbstractIntervalAction>
                                            {
                                                    new DelayAction(_config.TwoHolesOpenReelDelays[reelId]),
                                                    new FuncIntervalAction(()=>_animator.UnDimWholeScene())
                                            });
            }

            return new EmptyIntervalAction(_config.TwoHolesOpenReelDelays[reelId]);
        }



        /// <summary>
        /// Unlike the two-hole builder, reel 1 gets no dimming, so only the right-reel opening and
        /// undim happen.
        /// </summary>
        private AbstractIntervalAction GetThreeHolesAnticipationSkipAction(int reelId)
        {
            switch (reelId)
            {
                case 0:
                    return new SequenceInterval(new List<AbstractIntervalAction>
                                            {
                                                    new DelayAction(_config.TwoHolesOpenReelDelays[reelId]),
                                                    new FuncIntervalAction(() => _animator.UnDimWholeScene())
                                            });
                case 3:
                    return new SequenceInterval(new List<AbstractIntervalAction>
                                            {
                                                    new DelayAction(_config.TwoHolesOpenReelDelays[reelId]),
                                                    new FuncIntervalAction(()=>_animator.OpenRightReel())
                                            });
            }

            return new EmptyIntervalAction(_config.TwoHolesOpenReelDelays[reelId]);
        }


    }
}
