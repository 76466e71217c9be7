/*
 * Sets one named property to a fixed value on each listed component, through that component's
 * property map, when started, and finishes at once if the instance is initial.
 */
using Monosyne.Components;
using System.Collections.Generic;

namespace MinigameEngine.Infrastructure.Executor.OnceExecute
{
    internal class PropertyChangeOnceExecute : BaseOnceExecute
    {
        private readonly object _value;
        private readonly string _propertyName;
        private readonly List<GameComponent> _propertyHolders;

        public PropertyChangeOnceExecute(List<GameComponent> holders, object value, string propertyName, bool isPersistent) : base(isPersistent)
        {
            _propertyHolders = holders;
            _value = value;
            _propertyName = propertyName;
        }

        public override void Dispose()
        {
            // Clears the same list instance passed to the constructor.
            _propertyHolders.Clear();
            base.Dispose();
        }

        protected override void InternalStart()
        {
            foreach (GameComponent holder in _propertyHolders)
            {
                // The property holder is looked up per component, so each component resolves the
                // name through its own map.
                holder.GetPropertyMap()
                    .GetPropertyHolder(_propertyName)
                    .SetObject(holder, _value);
            }
            // A non-initial instance never raises Done.
            if (IsInitial)
            {
                RaiseDoneEvent();
            }
        }
    }
}
