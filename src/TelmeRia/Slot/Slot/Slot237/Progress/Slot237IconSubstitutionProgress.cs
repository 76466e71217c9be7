/*
 * Replaces each visible chest wild with its substitute icon after a configured delay. For every
 * accumulator it finds the cells showing its WildId and turns each one into an action that asks
 * the substitute logic to swap that cell. It then runs, on the frame pulse, a sequence of the
 * delay followed by all swaps in parallel. The replacement id comes from the icon replace rule,
 * and SetProgress is empty.
 */
namespace TelmeRia.Slot.Slot.Slot237.Progress {
    using Slot237.Progress.Accumulator;
    using Slot237.Progress.Data;
    using Shared.Slot.Components.ProgressAccumulator;
    using Core.BaseGame;
    using Actions;
    using Monosyne;
    using Monosyne.Actions.Interval;
    using Monosyne.Ext;
    using Slot142.RandomWild;
    using Slot237.Progress.Substitute;
    using SlotCommon.Slot237;
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;


    /// <summary>
    /// Вычисление изменений в зависимости от выигрыша и от нижних сундуков
    /// </summary>
    public class Slot237IconSubstitutionProgress : IProgress<Slot237ProgressData> {
        private readonly IList<ISlot237ProgressAccumulatorProgressData> _accumulators;
        private readonly IIconReplaceRule _iconReplaceRule;                
        private readonly ISubstituteLogic _substituteLogic;
        private readonly IFramePulse _pulse;
        private readonly ISlot237ChestConfig _accumulatorConfig;
                
        /// <summary>
        /// Конструктор
        /// </summary>
        public Slot237IconSubstitutionProgress(
            IList<ISlot237ProgressAccumulatorProgressData> accumulators,
            IFramePulse pulse,
            IIconReplaceRule iconReplaceRule,
            ISubstituteLogic substituteLogic,
            ISlot237ChestConfig accumulatorConfig)
        {
            _accumulators = accumulators;
            _pulse = pulse;
            _iconReplaceRule = iconReplaceRule;
            _substituteLogic = substituteLogic;
            _accumulatorConfig = accumulatorConfig;
        }

        /// <inheritdoc />
        public void SetProgress(Slot237ProgressData data) { }

        /// <inheritdoc />
        public Task SetProgressAsync(Slot237ProgressData data, CancellationToken token) {
            var animation = new List<AbstractIntervalAction>();

            foreach (var accumulator in _accumulators) {
                var iconsToBeatingChest = data.ViewReels.Find(accumulator.WildId);

                foreach (var iconsToBeatingChest1 in iconsToBeatingChest) {
                    animation.Add(GetSubstituteAction(iconsToBeatingChest1));
                }
            }
            
            var parallelCheckInterval = new ParallelInterval(animation);

            // The order matters: the DelayBeforeSubstitute delay runs first, and the swaps start
            // only when it ends. The delay value is read from the config inside a lambda, not when
            // this list is built.
            var substituteAnimation = new List<AbstractIntervalAction> {
                new OnceFactoredLazyAction(() => new DelayAction(_accumulatorConfig.DelayBeforeSubstitute)),
                parallelCheckInterval
            };
                   
            var winAction = new SequenceInterval(substituteAnimation);
            return _pulse.StartActionAsync(winAction, token);
        }

        private AbstractIntervalAction GetSubstituteAction(IconIndex wild) {
            return new Monosyne.Actions.FuncIntervalAction(delegate {
                _substituteLogic.SubstituteIcon(wild.Reel, wild.Line, _iconReplaceRule.GetReplacedWildIcon(wild.DrawableIndex));
            }, true);
        }
    }              
}
