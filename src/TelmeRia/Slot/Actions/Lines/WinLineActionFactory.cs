using System.Collections.Generic;
using Monosyne.Actions.Interval;

namespace TelmeRia.Slot.Actions.Lines
{
    /// <summary>
    /// Builds the win-line presentation of a kind (regular, free spin, scatter ...) from the action
    /// provider registered for it. A machine registers one provider per kind; where two claim the same
    /// kind, the later one is used, as with any Autofac registration.
    /// </summary>
    public class WinLineActionFactory
    {
        private readonly Dictionary<WinLineActionType, ISlotActionProvider<WinLineActionType>> _providers =
            new Dictionary<WinLineActionType, ISlotActionProvider<WinLineActionType>>();

        public WinLineActionFactory(IEnumerable<ISlotActionProvider<WinLineActionType>> providers)
        {
            foreach (var provider in providers)
            {
                _providers[provider.ActionType] = provider;
            }
        }

        /// <summary>
        /// A new action on each call, made from the current response by the provider of this kind.
        /// </summary>
        public AbstractIntervalAction Create(WinLineActionType actionType)
        {
            return _providers[actionType].GetAction();
        }
    }
}
