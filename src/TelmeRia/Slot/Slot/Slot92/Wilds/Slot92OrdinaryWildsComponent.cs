/*
 * Runs the ordinary variant of the wild feature on ordinary free spins. It only counts a wild
 * whose cell lies on a winning line of the current response. FeatureAnimation does not change
 * entities directly. It sets IsWin and stores a three-step SequenceInterval in the public
 * Animation property. The steps redraw the entities as long wilds and start their animations,
 * pause for Duration, then stop the animations and clear IsWin.
 */
namespace TelmeRia.Slot.Slot.Slot92.Wilds
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using TelmeRia.Core.ReelNetAPI;
    using LongIcons;
    using Monosyne.Actions;
    using Monosyne.Actions.Interval;
    using Monosyne.Entities;
    using ReelsEngine;
    using ReelsEngine.Components;
    using ReelsEngine.V2ToV3Migration;
    using Slots.Common.Utils.Machines;

    /// <inheritdoc />
    /// <summary>
    /// Обычные дикие фриспины
    /// </summary>
    internal class Slot92OrdinaryWildsComponent : Slot92BaseWildsComponent
    {
        /// <summary>
        /// Gets the animation.
        /// </summary>
        /// <value>The animation.</value>
        public AbstractIntervalAction Animation { get; private set; }

        /// <summary>
        /// Gets a value indicating whether this instance is win.
        /// </summary>
        /// <value><c>true</c> if this instance is win; otherwise, <c>false</c>.</value>
        public bool IsWin { get; private set; }

        /// <inheritdoc />
        protected override int WildIndex => Slot92Constants.OrdinaryWildIcons.Item2;

        /// <inheritdoc />
        protected override int OrdinaryIconIndex => Slot92Constants.OrdinaryWildIcons.Item1;

        /// <inheritdoc />
        protected override BeerFestFreeSpinsType FreeSpinsType => BeerFestFreeSpinsType.Ordinary;

        /// <inheritdoc />
        public override void Initialize()
        {
            base.Initialize();

            this.AdditionalSound = this.Sounds.BfSearch<Monosyne.Scene.V3.ControlNode>("helga").GetSound();
        }

        protected override async Task FeatureAnimation(List<Entity> entities, SpinResponse response)
        {
            if (this.CancellationTokenSource.Token.IsCancellationRequested)
            {
                return;
            }

            // Run only calls this with a non-empty list, so IsWin becomes true here; the last step
            // of Animation sets it back to false.
            this.IsWin = entities.Count > 0;

            // The steps run in order: redraw and animate, an empty action lasting Duration, then
            // stop and reset.
            this.Animation = new SequenceInterval(new List<AbstractIntervalAction>
            {
                new FuncIntervalAction(() =>
                {
                    foreach (var entity in entities)
                    {
                        entity.Set(this.DrawIdx, this.WildIndex.GetLongIconIndex());
                        ReelEngine.StartAnimation(entity);
                    }
                }),
                new EmptyIntervalAction { DurationInMilliseconds = this.Duration },
                new FuncIntervalAction(() =>
                {
                    foreach (var entity in entities)
                    {
                        ReelEngine.StopAnimation(entity);
                    }
                    this.IsWin = false;
                })
            });

            if (this.CancellationTokenSource.Token.IsCancellationRequested) return;

            await Task.CompletedTask;
        }

        /// <summary>
        /// Works like the base lookup, but the entity is added only when the wild's cell appears in
        /// some win line's IconsIndexes.
        /// </summary>
        protected override void CheckIconForWild(IReadOnlyList<List<int>> viewReels, int i, int j, List<Entity> entities)
        {
            if (viewReels[i][j] == this.WildIndex)
            {
                var correctLongIconLine = this.WildIndex.GetCorrectLongIconLine(j, IconLength, viewReels[i]);

                var entity = ReelEngine.GetStopedEntity(i, correctLongIconLine);

                if (!entities.Contains(entity) && entity != null)
                {
                    var isOverlap = false;
                    var winLines = this.GameStateMachine.Stop.CurrentResponse.WinLines;
                    // With no win lines in the current response, no wild is added.
                    if (winLines == null)
                    {
                        return;
                    }

                    // Cells are numbered row by row using the raw row j: with ReelCount 5, reel 2
                    // row 1 gives 5 * 1 + 2 = 7.
                    var positionInWinLine = this.SlotParams.ReelCount * j + i;

                    // Every win line is checked even after a match; one match is enough to add the
                    // entity.
                    foreach (var winLine in winLines)
                    {
                        if (winLine.IconsIndexes.Any(iconPosition => iconPosition == positionInWinLine))
                        {
                            isOverlap = true;
                        }
                    }

                    if (isOverlap)
                    {
                        entities.Add(entity);
                    }
                }
            }
        }
    }
}
