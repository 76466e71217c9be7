/*
 * Runs the shared part of the wild free-spin features. After a spin stops, Run reads the current
 * response and asks IsRun whether this variant applies. FindEntities and CheckIconForWild then
 * collect the stopped reel entities under wild icons, and the subclass's FeatureAnimation plays on
 * them while the runner's awaiter is held. Load must come before Initialize, because Initialize
 * reads the ReelsGame and GameEnvironment that Load stores. TransformationIcon is the common
 * helper that redraws entities as the long wild and animates them for Duration milliseconds. When
 * free spins end, long wilds left on the reels are drawn back as the ordinary icon.
 */
namespace TelmeRia.Slot.Slot.Slot92.Wilds
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Threading.Tasks;
    using TelmeRia.Core;
    using TelmeRia.Core.BaseGame;
    using TelmeRia.Core.ReelNetAPI;
    using TelmeRia.Slot.LongIcons;
    using TelmeRia.Slot.SlotCommon;
    using TelmeRia.Slot.Components;
    using Monosyne;
    using Monosyne.Components;
    using Monosyne.Entities;
    using ReelsEngine;
    using ReelsEngine.Components;
    using ReelsEngine.V2ToV3Migration;

    /// <inheritdoc />
    internal abstract class Slot92BaseWildsComponent : SlotComponent, IRunnerComponent
    {
        /// <summary>
        /// Number of rows a long icon spans; it is passed to GetCorrectLongIconLine with the row
        /// and the reel's icons to find the row of the stopped entity that holds the wild.
        /// </summary>
        protected const int IconLength = 2;

        protected GameComponent SlotScene;
        protected GameComponent Sounds;
        /// <summary>
        /// Milliseconds of the wild icon's action, read in Initialize; TransformationIcon waits
        /// this long before stopping the animations.
        /// </summary>
        protected int Duration;

        protected GameEnvironment GameEnvironment;
        protected BaseReelsGame ReelsGame;
        protected ReelEngine ReelEngine;
        /// <summary>
        /// Component index of the drawable index; Get/Set through it reads or changes which icon an
        /// entity draws.
        /// </summary>
        protected Index DrawIdx;

        protected ISoundPlayerWrapper IconSound;
        protected Monosyne.Scene.V3.SoundPlayerNode AdditionalSound;

        /// <summary>
        /// Shared token that features check before and between stages so they can return early.
        /// </summary>
        protected CancellationTokenSource CancellationTokenSource;

        protected IGraphicsSlotParams SlotParams;

        /// <summary>
        /// Plays the variant's feature on the collected entities; Run awaits it before releasing
        /// the awaiter.
        /// </summary>
        protected abstract Task FeatureAnimation(List<Entity> entities, SpinResponse response);

        protected abstract int WildIndex { get; }

        protected abstract int OrdinaryIconIndex { get; }

        protected abstract BeerFestFreeSpinsType FreeSpinsType { get; }

        /// <inheritdoc />
        public override void Load(LoadContext context)
        {
            ReelsGame = context.ReelsGame;
            GameEnvironment = context.GameEnvironment;
            SlotScene = context.Scene;
            Sounds = context.SoundsScene;
            SlotParams = context.SlotParams;
            CancellationTokenSource = context.CancellationTokenSource;
        }

        /// <inheritdoc />
        public override void Subscribe()
        {
            base.Subscribe();

            GameStateMachine.EndOfFreeSpins.ParamedExited += EndOfFreeSpinsOnParamedExited;
        }

        /// <inheritdoc />
        public override void Initialize()
        {
            ReelEngine = ReelsGame.ReelEngine;

            DrawIdx = ReelEngine.EntitiesEngine.GetComponentIndex(ComponentNames.DrawableIndex);

            // Needs Load to have run, since ReelsGame and GameEnvironment are stored there.
            Duration = (int)GameEnvironment.IconModel.Icon(this.WildIndex).GetActions()[string.Empty].DurationInMilliseconds;

            this.IconSound = GameEnvironment.IconModel.GetIconSound(this.OrdinaryIconIndex);
        }

        /// <summary>Called when [end of free spins paramed exited].</summary>
        /// <param name="current">The current.</param>
        /// <param name="previous">The previous.</param>
        protected virtual void EndOfFreeSpinsOnParamedExited(SpinResponse current, SpinResponse previous)
        {
            for (var i = 0; i < SlotParams.ReelCount; i++)
            {
                // When previous is non-null, j starts at -1, so row index -1 is checked on each
                // reel as well; any stopped entity drawn as the long wild is switched to the
                // ordinary icon's long form.
                for (var j = previous == null ? 0 : -1; j < SlotParams.LineCount; j++)
                {
                    var entity = ReelEngine.GetStopedEntity(i, j);

                    if (entity != null)
                    {
                        if (entity.Get<int>(this.DrawIdx) == this.WildIndex.GetLongIconIndex())
                        {
                            entity.Set(this.DrawIdx, this.OrdinaryIconIndex.GetLongIconIndex());
                        }
                    }
                }
            }
        }

        /// <inheritdoc />
        public async void Run(Awaiter<bool> awaiter)
        {
            // Returns before touching the awaiter if the feature was cancelled.
            if (this.CancellationTokenSource.Token.IsCancellationRequested)
            {
                return;
            }

            var response = this.GameStateMachine.Stop.CurrentResponse;
            var currentFreeSpinsType = Slot92Utils.GetFreeSpinsType(response);
            // By default only the variant whose FreeSpinsType matches the response's type runs;
            // subclasses may override IsRun.
            if (this.IsRun(currentFreeSpinsType))
            {
                var entities = FindEntities(response.ViewReels);

                if (entities.Count > 0)
                {
                    // The reference is taken only when entities were found, and it is released
                    // after the feature and a 10 ms pause; with no entities the awaiter is never
                    // held.
                    awaiter.AddRef();

                    await this.FeatureAnimation(entities, response);
                    await GameTimer.Wait(10);

                    awaiter.Release();
                }
            }
        }

        protected virtual bool IsRun(BeerFestFreeSpinsType currentFreeSpinsType) => currentFreeSpinsType == FreeSpinsType;

        private List<Entity> FindEntities(IReadOnlyList<List<int>> viewReels)
        {
            var entities = new List<Entity>();

            for (var i = 0; i < viewReels.Count; i++)
            {
                for (var j = 0; j < viewReels[i].Count; j++)
                {
                    this.CheckIconForWild(viewReels, i, j, entities);
                }
            }

            return entities;
        }

        /// <summary>
        /// Looks up the entity for a wild at reel i, row j, using the row from
        /// GetCorrectLongIconLine; Contains stops one entity from being added twice when two rows
        /// resolve to the same row, and null entities are skipped.
        /// </summary>
        protected virtual void CheckIconForWild(IReadOnlyList<List<int>> viewReels, int i, int j, List<Entity> entities)
        {
            if (viewReels[i][j] == this.WildIndex)
            {
                var correctLongIconLine = this.WildIndex.GetCorrectLongIconLine(j, IconLength, viewReels[i]);

                var entity = ReelEngine.GetStopedEntity(i, correctLongIconLine);

                if (!entities.Contains(entity) && entity != null)
                {
                    entities.Add(entity);
                }
            }
        }

        /// <summary>
        /// Transformation icon.
        /// </summary>
        /// <param name="entities">The entities.</param>
        /// <returns>Task.</returns>
        protected async Task TransformationIcon(List<Entity> entities)
        {
            // All entities are switched to the long wild and started together, then stopped
            // together after a single Duration wait.
            foreach (var entity in entities)
            {
                entity.Set(this.DrawIdx, this.WildIndex.GetLongIconIndex());
                ReelEngine.StartAnimation(entity);
            }

            await GameTimer.Wait(this.Duration);

            foreach (var entity in entities)
            {
                ReelEngine.StopAnimation(entity);
            }
        }

        /// <inheritdoc />
        public override void Unsubscribe()
        {
            // Guarded because GameStateMachine may be null at this point.
            if (GameStateMachine != null)
            {
                GameStateMachine.EndOfFreeSpins.ParamedExited -= EndOfFreeSpinsOnParamedExited;
            }
        }
    }
}
