// Stand-in for the engine's fluent action helpers (Monosyne.Actions).
using System;

namespace Monosyne.Actions
{
    public static class ActionExtensions
    {
        /// <summary>Calls the handler each time the action begins; returns the action.</summary>
        public static T OnBeginning<T>(this T action, Action handler) where T : AbstractAction
        {
            action.Beginning += handler;
            return action;
        }
    }
}
