using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions;
using Monosyne.Actions.Interval;
using TelmeRia.Core;
using TelmeRia.Core.AnimationActivators;
using TelmeRia.Core.BaseGame.Config;
using TelmeRia.Core.Sounds;
using TelmeRia.Slot.Actions.Sounds;

namespace TelmeRia.Slot.Actions.Stop
{
    /// <summary>
    /// Stops the reels one after another. With anticipation on, each anticipation icon is counted on
    /// the reels that have stopped before: a reel whose icons keep a win possible shows its
    /// anticipator, the reel that brings the count one short of a win speeds up, and a reel after
    /// which the win is lost locks the icon and takes its anticipators down once it has landed.
    /// </summary>
    public class SlotStopAction : BaseAction
    {
        protected readonly ReelEngine Engine;
        protected readonly List<List<int>> ViewReels;
        protected readonly ISpinConfig SpinConfig;
        protected readonly IAnticipationConfig AnticipationConfig;
        protected readonly IReelSoundModel Sounds;
        protected readonly IReelAnimationActivator AnticipatorActivator;

        /// <summary>Per anticipation icon: the win can no longer come.</summary>
        protected bool[] IsLocked;

        /// <summary>Per anticipation icon: the anticipation reels stopped so far.</summary>
        protected int[] AllAttempts;

        /// <summary>The reel stopped last asked the next one to speed up.</summary>
        protected bool UseAnticipationDelay;

        public SlotStopAction(ReelEngine engine, List<List<int>> viewReels, ISpinConfig spinConfig, IAnticipationConfig anticipationConfig,
                              IReelSoundModel sounds, IReelAnimationActivator anticipatorActivator)
        {
            Engine = engine;
            ViewReels = viewReels;
            SpinConfig = spinConfig;
            AnticipationConfig = anticipationConfig;
            Sounds = sounds;
            AnticipatorActivator = anticipatorActivator;
        }

        protected override AbstractIntervalAction Build()
        {
            IsLocked = new bool[AnticipationConfig.AnticipationIcons.Length];
            AllAttempts = new int[AnticipationConfig.AnticipationIcons.Length];

            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
            actions.Add(new ReelStopSoundAction(Engine, Sounds.GetStopReelSound()));
            for (int reel = 0; reel < Engine.ReelConfig.ReelCount; reel++)
            {
                ReelStopParams parameters = CollectParams(reel);
                actions.Add(CreateReelStopAction(reel, parameters));
                actions.Add(parameters.DisableAnticipatorAction);
            }
            actions.Add(new WaitForSlotStop(Engine));
            actions.Add(new StopSoundAction(Sounds.GetReelAccelerationSound()));
            actions.Add(new FadeStopSoundAction(Sounds.GetStartSpinSound()));
            return new SeriesAction(actions);
        }

        protected virtual AbstractIntervalAction CreateReelStopAction(int reel, ReelStopParams parameters)
        {
            return new SingleReelStopAction(Engine, reel, ViewReels[reel], parameters.Delay, parameters.ShowAnticipator, AnticipationConfig,
                                            parameters.AddAccelerationFromNextReel, Sounds, AnticipatorActivator);
        }

        protected virtual ReelStopParams CollectParams(int reel)
        {
            if (!SpinConfig.UseAnticipation)
            {
                return new ReelStopParams(SpinConfig.SpinStopDelay, false, false, new EmptyIntervalAction(0));
            }
            return GetReelStopParams(reel, CalculateSuccessAttempts(reel));
        }

        protected virtual ReelStopParams GetReelStopParams(int reel, int[] successAttempts)
        {
            int delay = GetDelay(reel);
            bool accelerate = false;
            bool showAnticipator = false;
            List<AbstractIntervalAction> disableActions = new List<AbstractIntervalAction>();

            for (int i = 0; i < AnticipationConfig.AnticipationIcons.Length; i++)
            {
                bool isLocked = CollectAnticipationParams(reel, i, successAttempts, ref accelerate, ref showAnticipator);
                CheckToAddStopAnticipatiors(i, isLocked, successAttempts, disableActions);
            }
            UseAnticipationDelay = accelerate;
            return new ReelStopParams(delay, showAnticipator, accelerate, GetReelStopResultActions(reel, disableActions));
        }

        /// <summary>
        /// A reel that follows one short of a win waits the anticipation time, the others the spin's stop delay.
        /// </summary>
        protected virtual int GetDelay(int reel)
        {
            return DelayStarted(CalculateSuccessAttempts(reel), reel) ? AnticipationConfig.ContinueDurationAnticipating : SpinConfig.SpinStopDelay;
        }

        protected virtual bool DelayStarted(IList<int> successAttempts, int reel)
        {
            for (int i = 0; i < AnticipationConfig.AnticipationIcons.Length; i++)
            {
                if (!IsLocked[i] && successAttempts[i] >= GetMinIconsForWin(i) - 1 && AnticipationConfig.AnticipationReels[i].Contains(reel))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The anticipation icons counted on the reels stopped before this one.
        /// </summary>
        protected virtual int[] CalculateSuccessAttempts(int reel)
        {
            int[] successAttempts = new int[AnticipationConfig.AnticipationIcons.Length];
            for (int currentReel = 0; currentReel < reel; currentReel++)
            {
                for (int index = 0; index < AnticipationConfig.AnticipationIcons.Length; index++)
                {
                    if (AnticipationConfig.AnticipationReels[index].Contains(currentReel) &&
                        ContainsOnReel(ViewReels[currentReel], AnticipationConfig.AnticipationIcons[index]))
                    {
                        IncrementSuccessAttempts(successAttempts, index, currentReel);
                    }
                }
            }
            return successAttempts;
        }

        protected virtual void IncrementSuccessAttempts(int[] successAttempts, int iconIndex, int reelIndex)
        {
            successAttempts[iconIndex]++;
        }

        /// <summary>
        /// Adds this reel's part for one anticipation icon; true when the icon's win is lost.
        /// </summary>
        protected virtual bool CollectAnticipationParams(int reel, int index, int[] successAttempts, ref bool accelerate, ref bool showAnticipator)
        {
            bool hasReel = AnticipationConfig.AnticipationReels[index].Contains(reel);
            if (hasReel)
            {
                AllAttempts[index]++;
            }

            bool hasIcon = hasReel && ContainsOnReel(ViewReels[reel], AnticipationConfig.AnticipationIcons[index]);
            int minIconsForWin = GetMinIconsForWin(index);
            bool isLose = IsLocked[index] || IsLose(hasReel, hasIcon, index, minIconsForWin, successAttempts);
            accelerate |= !isLose && hasIcon && successAttempts[index] + 1 == minIconsForWin - 1;
            showAnticipator |= !isLose && hasIcon;
            return isLose;
        }

        /// <summary>
        /// The win is lost when an anticipation reel lands without the icon before the win is complete.
        /// </summary>
        protected virtual bool IsLose(bool hasReel, bool hasIcon, int index, int minIconsForWin, int[] successAttempts)
        {
            return hasReel && !hasIcon && successAttempts[index] < minIconsForWin;
        }

        protected virtual int GetMinIconsForWin(int index)
        {
            return AnticipationConfig.MinIconsForWin[index];
        }

        /// <summary>
        /// On the reel where the icon's win is first lost, queues taking down its anticipators.
        /// </summary>
        protected virtual void CheckToAddStopAnticipatiors(int index, bool isLocked, int[] successAttempts, List<AbstractIntervalAction> disableActions)
        {
            if (!IsLocked[index] && isLocked)
            {
                IsLocked[index] = true;
                disableActions.AddRange(StopAnticipatorForIndex(index, successAttempts[index]));
            }
        }

        /// <summary>
        /// Stops the anticipators and their sounds on the anticipation reels that show the icon, and
        /// the acceleration sound; nothing when no icon was counted.
        /// </summary>
        protected virtual IEnumerable<AbstractIntervalAction> StopAnticipatorForIndex(int index, int count)
        {
            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction>();
            if (count <= 0)
            {
                return actions;
            }

            int iconId = AnticipationConfig.AnticipationIcons[index];
            for (int reel = 0; reel < ViewReels.Count; reel++)
            {
                if (!AnticipationConfig.AnticipationReels[index].Contains(reel) || !ContainsOnReel(ViewReels[reel], iconId))
                {
                    continue;
                }
                int reelIndex = reel;
                int iconPosition = ViewReels[reel].IndexOf(iconId);
                actions.Add(new FuncIntervalAction(() => AnticipatorActivator?.Stop(reelIndex, iconPosition, iconId, index), true));
                actions.Add(new StopSoundAction(Sounds.GetAnticipatorSound(reelIndex, index)));
            }
            actions.Add(new StopSoundAction(Sounds.GetReelAccelerationSound()));
            return actions;
        }

        /// <summary>
        /// The actions run once the reel has landed.
        /// </summary>
        protected AbstractIntervalAction GetReelStopResultActions(int reel, List<AbstractIntervalAction> disableActions)
        {
            if (disableActions.Count == 0)
            {
                return new EmptyIntervalAction(0);
            }
            List<AbstractIntervalAction> actions = new List<AbstractIntervalAction> { new WaitForReelStop(Engine, reel) };
            actions.AddRange(disableActions);
            return new SeriesAction(actions);
        }

        protected virtual bool ContainsOnReel(List<int> reel, int iconId)
        {
            return reel.Contains(iconId);
        }
    }
}
