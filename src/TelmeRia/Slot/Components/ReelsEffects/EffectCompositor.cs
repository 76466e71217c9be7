/*
 * Combines several reel effects into one whose action plays them either one after another or all
 * at once. Actions are requested from the items on each call, in the order the items were added.
 */
using System.Collections.Generic;
using System.Linq;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Components.ReelsEffects
{
    internal class EffectCompositor : IReelsEffect
    {
        public enum CompositionType
        {
            Sequential,
            Parallel
        }

        private readonly IList<IReelsEffect> _items = new List<IReelsEffect>();
        private readonly CompositionType _compositionType;

        public EffectCompositor(CompositionType compositionType)
        {
            _compositionType = compositionType;
        }

        /// <summary>
        /// Items are never removed; adding the same effect twice plays it twice.
        /// </summary>
        public void Add(IReelsEffect animator)
        {
            _items.Add(animator);
        }

        public AbstractIntervalAction GetEffectAction()
        {
            switch (_compositionType)
            {
                case CompositionType.Sequential:
                    return GetSequential();
                case CompositionType.Parallel:
                    return GetParallel();
                // An unlisted composition value falls back to sequential.
                default:
                    return GetSequential();
            }
        }

        private AbstractIntervalAction GetSequential()
        {
            return new SequenceInterval(_items.Select(i => i.GetEffectAction()).ToArray());
        }

        private AbstractIntervalAction GetParallel()
        {
            return new ParallelInterval(_items.Select(i => i.GetEffectAction()).ToArray());
        }
    }
}
