/*
 * Runs the cloning variant of the wild feature, only on cloning free spins. It first turns the
 * found wilds into long wilds with TransformationIcon. It then redraws every other qualifying
 * stopped entity with draw index TransformationToWildIndex and animates it for that icon's action
 * duration. Cancellation is checked between stages, so a cancelled spin stops before the next
 * stage starts.
 */
namespace TelmeRia.Slot.Slot.Slot92.Wilds
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using TelmeRia.Core.ReelNetAPI;
    using Monosyne;
    using Monosyne.Components;
    using Monosyne.Entities;
    using ReelsEngine;
    using ReelsEngine.Components;
    using Slots.Common.Utils.Machines;
    using ReelsEngine.V2ToV3Migration;

    /// <inheritdoc />
    /// <summary>
    /// Клонирующие дикие фриспины
    /// </summary>
    internal class Slot92CloningWildsComponent : Slot92BaseWildsComponent
    {
        /// <summary>
        /// Draw index given to the entities chosen by FindEntitiesToWilds; Initialize reads its
        /// action duration.
        /// </summary>
        private const int TransformationToWildIndex = 2;

        private int _wildsTransformationDuration;

        /// <inheritdoc />
        protected override int WildIndex => Slot92Constants.CloningWildIcons.Item2;

        /// <inheritdoc />
        protected override int OrdinaryIconIndex => Slot92Constants.CloningWildIcons.Item1;

        /// <inheritdoc />
        protected override BeerFestFreeSpinsType FreeSpinsType => BeerFestFreeSpinsType.Cloning;

        /// <inheritdoc />
        public override void Initialize()
        {
            base.Initialize();

            this._wildsTransformationDuration = (int)GameEnvironment.IconModel.Icon(TransformationToWildIndex).GetActions()[string.Empty].DurationInMilliseconds;

            // Sound node found by name in the sounds scene and played when the feature starts; it
            // relies on base.Initialize having run first.
            this.AdditionalSound = this.Sounds.BfSearch<Monosyne.Scene.V3.ControlNode>("ingrid").GetSound();
        }

        protected override async Task FeatureAnimation(List<Entity> entities, SpinResponse response)
        {
            if (this.CancellationTokenSource.Token.IsCancellationRequested)
            {
                return;
            }

            this.AdditionalSound.Play();

            await this.TransformationIcon(entities);

            if (this.CancellationTokenSource.Token.IsCancellationRequested) return;

            // Entities are collected only after the wild transformation finishes, from the same
            // response's view reels.
            var entitiesToWild = this.FindEntitiesToWilds(response);

            foreach (var entity in entitiesToWild)
            {
                entity.Set(DrawIdx, TransformationToWildIndex);
                ReelEngine.StartAnimation(entity);
            }

            if (this.CancellationTokenSource.Token.IsCancellationRequested) return;

            // The second stage waits for the duration of the transformation icon's action, not the
            // wild's Duration.
            await GameTimer.Wait(_wildsTransformationDuration);

            foreach (var entity in entitiesToWild)
            {
                ReelEngine.StopAnimation(entity);
            }
        }

        /// <summary>
        /// Returns entities by their raw row j, with no long-icon row adjustment and no duplicate
        /// check.
        /// </summary>
        private List<Entity> FindEntitiesToWilds(SpinResponse response)
        {
            var viewReels = response.ViewReels;
            var entities = new List<Entity>();

            for (var i = 0; i < viewReels.Count; i++)
            {
                for (var j = 0; j < viewReels[i].Count; j++)
                {
                    var iconIndex = viewReels[i][j];

                    // For example, a cell with index 16 that differs from the random variant's
                    // wild index is selected, while any index of 15 or less is skipped.
                    var isNotWild = iconIndex > 15 && iconIndex != Slot92Constants.RandomWildIcons.Item2;
                    if (isNotWild)
                    {
                        var entity = ReelEngine.GetStopedEntity(i, j);
                        if (entity != null)
                        {
                            entities.Add(entity);
                        }
                    }
                }
            }

            return entities;
        }
    }
}
