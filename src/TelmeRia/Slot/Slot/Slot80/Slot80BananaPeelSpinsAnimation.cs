/*
 * Builds the opening animation of a banana peel spin. The feature video plays while, in parallel,
 * a fixed delay is followed by starting the wild animation on each reel that shows
 * BANANA_PEEL_WILD_INDEX. If no reel shows it, the result is an empty action and no video is
 * loaded.
 */
namespace TelmeRia.Slot.Slot.Slot80
{
    using System.Collections.Generic;
    using TelmeRia.Core.AnimationActivators;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Slot.SlotCommon;
    using Monosyne.Actions;
    using Monosyne.Actions.Interval;
    using Monosyne.Components;
    using Monosyne.Ext;
    using Monosyne.Scene.V3;

    internal class Slot80BananaPeelSpinsAnimation : Slot80AnimationBase
    {
        private const string FeatureScenePath = "slot/features/special.object";
        private const string FeatureVideoId = "gorila_special_video";
        
        /// <summary>
        /// Delay in milliseconds before the first wild starts, counted from the start of the video.
        /// </summary>
        private const int ShowBananaPeelWildsDelay = 3750;

        public Slot80BananaPeelSpinsAnimation(LoadContext context)
            : base(context)
        {
        }

        public AbstractIntervalAction GetStartAnimationActions(
            SpinResponse response,
            IReelAnimationActivator wildActivator)
        {
            var startAnimations = new List<AbstractIntervalAction>();

            for (var reel = 0; reel < response.ViewReels.Count; reel++)
            {
                for (var row = 0; row < response.ViewReels[reel].Count; row++)
                {
                    // Example: wilds on reels 1 and 3 give wait 3750 ms, start reel 1, start reel
                    // 3. The break keeps it to one start per reel even if the id appears in
                    // several rows.
                    if (Slot80Constants.BANANA_PEEL_WILD_INDEX == response.ViewReels[reel][row])
                    {
                        // Copied into a local so each delegate keeps its own reel number instead
                        // of the loop variable.
                        var reelIdx = reel;
                        startAnimations.Add(
                            new FuncIntervalAction(
                                delegate
                                    {
                                        // Row 0 is passed whatever row the wild was found in.
                                        wildActivator.Start(
                                            reelIdx,
                                            0,
                                            Slot80Constants.BANANA_PEEL_WILD_INDEX,
                                            0);
                                    }));
                        break;
                    }
                }
            }

            if (startAnimations.Count == 0)
            {
                return new EmptyIntervalAction();
            }

            startAnimations.Insert(0, new EmptyIntervalAction(ShowBananaPeelWildsDelay));

            return new ParallelInterval(
                ShowVideoActions(FeatureScenePath, FeatureVideoId),
                new SequenceInterval(startAnimations));
        }
    }
}
