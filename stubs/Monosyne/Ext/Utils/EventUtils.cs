// Stand-in for the engine's Monosyne.Ext.Utils.EventUtils: subscribes a handler that runs on the next raise only.
using System;

namespace Monosyne.Ext.Utils
{
    public static class EventUtils
    {
        public static void SubscribeFireOnceEvent(Action<Action> subscribe, Action<Action> unsubscribe, Action action)
        {
            Action handler = null;
            handler = () =>
            {
                unsubscribe(handler);
                action();
            };
            subscribe(handler);
        }

        public static void SubscribeFireOnceEvent(Action<EventHandler> subscribe, Action<EventHandler> unsubscribe, Action action)
        {
            EventHandler handler = null;
            handler = (sender, args) =>
            {
                unsubscribe(handler);
                action();
            };
            subscribe(handler);
        }

        /// <summary>The same, called on the object whose event it is.</summary>
        public static void SubscribeFireOnceEvent(this object source, Action<Action> subscribe, Action<Action> unsubscribe, Action action)
        {
            SubscribeFireOnceEvent(subscribe, unsubscribe, action);
        }
    }
}
