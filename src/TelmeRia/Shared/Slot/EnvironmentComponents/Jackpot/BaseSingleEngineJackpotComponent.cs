/*
 * Drives the jackpot panel of a machine whose reels all come from the single ReelEngine in the
 * environment, on top of the state and helpers of BaseJackpotComponent. Subscribe hooks the
 * InitGame, MakeRequest and Stop states of the game state machine and the engine's reel stop
 * event. The first InitGame sets the panel up, each Stop gives the landing calculator the
 * response's view reels, and each stopping reel starts or ends the landing animation of its
 * jackpot icons. Every jackpot entity made here carries EngineIndex 0, and derived classes supply
 * only the win animation time.
 */
using System.Collections.Generic;
using TelmeRia.Core;
using TelmeRia.Core.ReelNetAPI;
using TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot.Helper;

namespace TelmeRia.Shared.Slot.EnvironmentComponents.Jackpot
{
    /// <summary>
    /// Jackpot panel of a machine with one reel engine: the jackpots start from the start of the game,
    /// follow the bet from each request, and the jackpot icons on the engine's reels play the landing
    /// and win animations. In free spins the panel is dimmed, and lit again when they end.
    /// </summary>
    public abstract class BaseSingleEngineJackpotComponent : BaseJackpotComponent
    {
        private ReelEngine ReelEngine => MachineEnvironment.ReelEngine;

        protected BaseSingleEngineJackpotComponent(IBaseJackpotHelper helper) : base(helper)
        {
        }

        public override void Subscribe()
        {
            base.Subscribe();
            GameStateMachine.InitGame.ParamedEntered += OnInitGameParamEntered;
            GameStateMachine.MakeRequest.ParamedEntered += OnMakeRequestParamEntered;
            GameStateMachine.Stop.ParamedEntering += OnStopParamEntering;
            ReelEngine.ReelStoped += OnReelStopped;
        }

        public override void Unsubscribe()
        {
            ReelEngine.ReelStoped -= OnReelStopped;
            // The state machine handlers are removed only when GameStateMachine is not null, so
            // unsubscribing after it is gone does not throw for them.
            if (GameStateMachine != null)
            {
                GameStateMachine.Stop.ParamedEntering -= OnStopParamEntering;
                GameStateMachine.MakeRequest.ParamedEntered -= OnMakeRequestParamEntered;
                GameStateMachine.InitGame.ParamedEntered -= OnInitGameParamEntered;
            }

            base.Unsubscribe();
        }

        /// <summary>
        /// How long a won jackpot's icons play their win animation (milliseconds).
        /// </summary>
        protected abstract int GetWinAnimationTime();

        protected virtual void OnInitGameParamEntered(SpinResponse current, SpinResponse previous)
        {
            // The handler detaches itself first, so only the first InitGame entry sets up the
            // panel until Subscribe runs again.
            GameStateMachine.InitGame.ParamedEntered -= OnInitGameParamEntered;
            JackpotIconsWinAnimationTime = GetWinAnimationTime();
            ParseProgressiveStates(current, true);
            UpdateJackpots(false);
            // If the initial response already has free spins (for example a FreeSpins list of 3
            // items), the panel goes into its free spins state before its animations start.
            if (current.FreeSpins.Count > 0)
            {
                OnFreeSpinsStart();
            }

            StartJackpotPanelAnimations(false);
        }

        private void OnStopParamEntering(SpinResponse current, SpinResponse previous)
        {
            // LandingCalculator may be null, and then the view reels of this response are not
            // processed.
            LandingCalculator?.ProcessViewReels(current.ViewReels);
        }

        /// <summary>
        /// The jackpot icons of a reel that can still make a jackpot start their landing animation, with
        /// the reel's landing sound; a reel that cannot ends the landing animation of those before it.
        /// </summary>
        private void OnReelStopped(int reelIndex)
        {
            var viewReels = GameStateMachine.Stop.CurrentResponse?.ViewReels;
            // Nothing happens when the user stopped the reels, when Stop holds no response, or
            // when the engine reports a reel the response lacks. For example, index 5 with 5 view
            // reels is ignored.
            if (IsStoppedByUser || viewReels == null || reelIndex >= viewReels.Count)
            {
                return;
            }

            // On a reel that is not anticipated, a jackpot icon stops the "repeated" animation of
            // every icon collected so far. A reel without jackpot icons is ignored. The collected
            // list is not cleared here.
            if (!IsReelAnticipated(reelIndex))
            {
                if (Helper.IsJackpotIconOnReel(viewReels, reelIndex))
                {
                    StopAnimation(AnticipatedEntities, "repeated");
                }

                return;
            }

            var reel = viewReels[reelIndex];
            // Each jackpot icon on an anticipated reel starts "repeated" and is added to
            // AnticipatedEntities, so a later reel can stop it. A cell whose force-stopped entity
            // is null is skipped.
            for (var line = 0; line < reel.Count; line++)
            {
                if (!Helper.IsJackpotIcon(reel[line]))
                {
                    continue;
                }

                var entity = ReelEngine.GetForceStopedEntity(reelIndex, line);
                if (entity != null)
                {
                    ReelEngine.StartAnimation(entity, "repeated");
                    AnticipatedEntities.Add(new JackpotEntity { EngineIndex = 0, Entity = entity });
                }
            }

            // A reel index beyond the sound array plays no sound. Stopping before Play makes a
            // sound still running from an earlier reel start again from its beginning.
            var sound = reelIndex < AnticipationSounds.Length ? AnticipationSounds[reelIndex] : null;
            if (sound != null)
            {
                sound.Stop();
                sound.Play();
            }
        }

        /// <summary>
        /// Walks every reel and line and keeps each cell that IsJackpotIcon matches for jackpotId
        /// and whose stopped entity exists. For example, matches on reels 0 and 3 give two
        /// entities, or one if either entity is null.
        /// </summary>
        protected override IList<JackpotEntity> GetJackpotEntities(List<List<int>> viewReels, int jackpotId)
        {
            var result = new List<JackpotEntity>();
            for (var reel = 0; reel < viewReels.Count; reel++)
            {
                for (var line = 0; line < viewReels[reel].Count; line++)
                {
                    if (!IsJackpotIcon(viewReels[reel][line], jackpotId))
                    {
                        continue;
                    }

                    var entity = ReelEngine.GetStopedEntity(reel, line);
                    if (entity != null)
                    {
                        result.Add(new JackpotEntity { EngineIndex = 0, Entity = entity });
                    }
                }
            }

            return result;
        }

        protected override void StartAnimation(IList<JackpotEntity> entities, string animation)
        {
            foreach (var entity in entities)
            {
                ReelEngine.StartAnimation(entity.Entity, animation);
            }
        }

        protected override void StopAnimation(IList<JackpotEntity> entities, string animation)
        {
            foreach (var entity in entities)
            {
                ReelEngine.StopAnimation(entity.Entity, animation);
            }
        }

        /// <summary>
        /// In free spins, a jackpot that is not active for the given mode dims the panel. Outside
        /// free spins, or when the jackpot is active in that mode, highlighting is stopped instead.
        /// </summary>
        protected override void SwitchPanelVisibility(int freeSpinsModeId)
        {
            if (IsFreeSpins && !IsJackpotActive(freeSpinsModeId))
            {
                DimItems();
            }
            else
            {
                StopHighlightItems();
            }
        }
    }
}
