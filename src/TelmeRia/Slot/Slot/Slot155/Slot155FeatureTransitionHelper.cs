/*
 * Builds the interval actions for the rose feature transition. It finds rose and jackpot sticky
 * icons on the view reels, places up to five roses over those cells with their coin text, plays
 * their win animation, runs the 'red2gold' transform and flies them to target cells. Each
 * Get...Action method only composes actions, so nothing visible happens until a caller runs the
 * returned action. Roses are given out in order of discovery, and any icon beyond the fifth gets
 * no rose.
 */
using System.Collections.Generic;
using System.Linq;
using TelmeRia.Core.BaseGame;
using TelmeRia.Shared.Slot.EnvironmentComponents;
using Monosyne;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using Monosyne.Components;
using Monosyne.Ext;
using Monosyne.Scene.V3;
using ReelsEngine.V2ToV3Migration;
using Slots.Common.Utils;
using Slots.Common.Utils.AnimatePropertyActions;

namespace TelmeRia.Slot.Slot.Slot155
{
    internal class Slot155FeatureTransitionHelper : Slot155BaseRosesHelper
    {
        private const int FlyingDuration = 600;
        private const int RosesMoveDelayDuration = 300;
        private const string RoseTransformActionId = "red2gold";
        private readonly GameComponent _rosesGroupingSound;
        private readonly GameComponent _rosesTransformSound;
        private readonly ISoundPlayerWrapper _rosesWinningSound;

        public Slot155FeatureTransitionHelper(MachineEnvironment environment, Slot155IconsCashComponent iconCashComponent) :
            base(environment, iconCashComponent)
        {
            _rosesGroupingSound = environment.SlotScene.FindById("rose_grouping_snd");
            _rosesTransformSound = environment.SlotScene.FindById("rose_red2gold_snd");
            // The first child of the icon_12_sound node is wrapped as the win sound player.
            // First() throws if that node has no children.
            _rosesWinningSound =
                environment.SoundsScene.FindById("icon_12_sound")
                    .GetChildren().First()
                    .ToSoundWrapper();
        }

        /// <summary>
        /// Each value in lines is used as a reel index. Every rose or jackpot sticky icon on a
        /// listed reel takes the next rose slot in order. The result first runs all 'anim' events
        /// in parallel with a wait, then all 'default' events in parallel.
        /// </summary>
        public AbstractIntervalAction GetRosesWinAction(List<int> lines)
        {
            List<AbstractIntervalAction> animationAction = new List<AbstractIntervalAction>();
            List<AbstractIntervalAction> revertAction = new List<AbstractIntervalAction>();

            animationAction.Add(new FuncIntervalAction(() =>
            {
                // Stop before Play makes a still-playing instance start over.
                _rosesWinningSound.Stop();
                _rosesWinningSound.Play();
            }));

            List<List<int>> icons = SpinResult.viewReels;
            int roseIndex = 0;
            foreach (int reelIndex in lines)
            {
                for (int lineIndex = 0; lineIndex < icons[reelIndex].Count; lineIndex++)
                {
                    int rosePixieIndex = lineIndex;
                    if (Slot155Helper.RoseStickyIconsIds.Contains(icons[reelIndex][rosePixieIndex]) ||
                        Slot155Helper.JackpotStickyIconsIds.Contains(icons[reelIndex][rosePixieIndex]))
                    {
                        // Copied into a local so each closure captures its own index, not the
                        // shared counter.
                        int rosePixieId = roseIndex;
                        animationAction.Add(new FuncIntervalAction(() =>
                        {
                            // Icons past the fifth still use up an index but have no rose, so
                            // their events do nothing.
                            if (rosePixieId >= RosesCount)
                            {
                                return;
                            }

                            Roses[rosePixieId].PostStateMachineEvent("anim");
                        }));
                        revertAction.Add(new FuncIntervalAction(() =>
                        {
                            if (rosePixieId >= RosesCount)
                            {
                                return;
                            }

                            Roses[rosePixieId].PostStateMachineEvent("default");
                        }));
                        roseIndex++;
                    }
                }
            }

            // The wait uses rose 0's 'anim' enter duration for every rose.
            float animationDuration = Roses[0].GetStateMachine().FindStateById("anim").EnterAction.DurationInMilliseconds;
            animationAction.Add(new EmptyIntervalAction(animationDuration));
            // The 'default' events run only after the whole first block, whose length is at least
            // that anim duration.
            return new SequenceInterval(new ParallelInterval(animationAction),
                new ParallelInterval(revertAction));
        }

        /// <summary>
        /// Up to min(count, 5) roses each run the transform event and then 'idle', waiting for each
        /// to finish. All roses and the sound trigger run in parallel.
        /// </summary>
        public AbstractIntervalAction GetRosesTransformAction(int count)
        {
            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
            actions.Add(new FuncIntervalAction(() =>
            {
                // 'default' is posted before 'play' so the sound object re-enters its play state
                // on each call.
                _rosesTransformSound.PostStateMachineEvent("default");
                _rosesTransformSound.PostStateMachineEvent("play");
            }));
            for (int i = 0; i < count; i++)
            {
                if (i >= RosesCount)
                {
                    break;
                }

                int roseId = i;
                actions.Add(new SequenceInterval(Roses[roseId].PostStateMachineEventAndWait(RoseTransformActionId),
                    Roses[roseId].PostStateMachineEventAndWait("idle")));
            }

            return new ParallelInterval(actions);
        }

        /// <summary>
        /// A count of zero returns an immediate empty action and skips the grouping sound.
        /// Otherwise the sound starts after 300 ms while roses fly linearly for 600 ms. Rose i
        /// flies to finalPoints[i], so finalPoints needs at least min(count, 5) entries.
        /// </summary>
        public AbstractIntervalAction GetRosesMoveAction(List<IconIndex> finalPoints, int count)
        {
            if (count == 0)
            {
                return new EmptyIntervalAction(0);
            }

            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
            actions.Add(new SequenceInterval(
                    new EmptyIntervalAction(RosesMoveDelayDuration),
                    new FuncIntervalAction(() =>
                    {
                        _rosesGroupingSound.PostStateMachineEvent("default");
                        _rosesGroupingSound.PostStateMachineEvent("play");
                    })));
            for (int i = 0; i < count; i++)
            {
                if (i >= RosesCount)
                {
                    break;
                }

                int roseId = i;
                actions.Add(new MoveToPositionAction(Roses[roseId], PositionInReels(finalPoints[roseId].Reel, finalPoints[roseId].Line), FlyingDuration)
                    .WithInterpolateFunction(Vector2D.LinearInterpolation));
            }

            return new ParallelInterval(actions);
        }

        /// <summary>
        /// Scans reel by reel, then row by row. For example, stickies at reel 0 row 2 and reel 3
        /// row 0 come out in that order. IconIndex takes the row first, then the reel.
        /// </summary>
        public List<IconIndex> GetFeatureIcons(List<List<int>> veiwReels)
        {
            List<IconIndex> iconsOnReels = new List<IconIndex>();
            for (int reelIndex = 0; reelIndex < veiwReels.Count; reelIndex++)
            {
                for (int lineIndex = 0; lineIndex < veiwReels[reelIndex].Count; lineIndex++)
                {
                    if (Slot155Helper.RoseStickyIconsIds.Contains(veiwReels[reelIndex][lineIndex]) ||
                        Slot155Helper.JackpotStickyIconsIds.Contains(veiwReels[reelIndex][lineIndex]))
                    {
                        iconsOnReels.Add(new IconIndex(lineIndex, reelIndex, veiwReels[reelIndex][lineIndex], true));
                    }
                }
            }

            return iconsOnReels;
        }

        /// <summary>
        /// Places roses over icons whose Line appears in lines, filling rose slots in order and
        /// setting each one's coin text.
        /// </summary>
        public void SetRosesPositons(List<IconIndex> iconsOnReels, List<int> lines)
        {
            int rosesCount = 0;
            for (int i = 0; i < iconsOnReels.Count; i++)
            {
                if (!lines.Contains(iconsOnReels[i].Line))
                {
                    continue;
                }

                // The cap checks the icon position i, not the number of roses placed. Because
                // rosesCount never exceeds i, it also keeps rosesCount below five.
                if (i >= RosesCount)
                {
                    return;
                }

                SetRoseText(Roses[rosesCount], iconsOnReels[i].DrawableIndex);
                Roses[rosesCount].GetTransformModel().Position = PositionInReels(iconsOnReels[i].Reel, iconsOnReels[i].Line);
                rosesCount++;
            }
        }
    }
}
