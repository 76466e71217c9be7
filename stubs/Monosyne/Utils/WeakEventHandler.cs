// Stand-in for the engine's Monosyne.Utils.WeakEventHandler: makes event handlers that hold their target weakly.
using System;

namespace Monosyne.Utils
{
    public static class WeakEventHandler
    {
        /// <summary>A handler for the source's event that calls the handler on the target while the target lives; once
        /// the target is collected, the next raise unsubscribes it through unsubscribe.</summary>
        public static WeakEventHandler<TSource, TTarget> Make<TSource, TTarget>(TSource source, TTarget target, Action<TTarget> handler,
            Action<TSource, WeakEventHandler<TSource, TTarget>> unsubscribe) where TTarget : class
        {
            return new WeakEventHandler<TSource, TTarget>(source, target, handler, unsubscribe);
        }
    }
}
