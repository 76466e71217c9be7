// Stand-in for the engine's Monosyne.Utils.WeakEventHandler<TSource, TTarget>: an event handler that holds its
// target weakly; it stands for an EventHandler wherever one is subscribed or unsubscribed.
using System;

namespace Monosyne.Utils
{
    public class WeakEventHandler<TSource, TTarget> where TTarget : class
    {
        private readonly TSource _source;
        private readonly WeakReference<TTarget> _target;
        private readonly Action<TTarget> _handler;
        private readonly Action<TSource, WeakEventHandler<TSource, TTarget>> _unsubscribe;

        public WeakEventHandler(TSource source, TTarget target, Action<TTarget> handler,
            Action<TSource, WeakEventHandler<TSource, TTarget>> unsubscribe)
        {
            _source = source;
            _target = new WeakReference<TTarget>(target);
            _handler = handler;
            _unsubscribe = unsubscribe;
        }

        public void Handle(object sender, EventArgs e)
        {
            if (_target.TryGetTarget(out var target))
            {
                _handler(target);
            }
            else
            {
                _unsubscribe(_source, this);
            }
        }

        public static implicit operator EventHandler(WeakEventHandler<TSource, TTarget> handler)
        {
            return handler.Handle;
        }
    }
}
