/*
 * Keeps an ordered list of component registrations and edits it by type and name: it can append,
 * remove, replace, insert next to an existing entry or move an entry next to another. Every edit
 * that names an existing entry finds it through GetRegistration, which matches the exact type and
 * name and takes the first hit. An entry that is not present makes that edit throw, so a call that
 * looks up a component must run after the call that registered it.
 */
using System.Collections.Generic;
using System.Linq;

namespace TelmeRia.Shared.PririTix.Components.Bootstrapper
{
    public class SlotComponentRegistrationCollection
    {
        private readonly List<SlotComponentRegistration> _registrations = new List<SlotComponentRegistration>();

        public IReadOnlyList<SlotComponentRegistration> Registrations => _registrations;

        /// <summary>
        /// Duplicates are not checked, so adding the same type and name twice keeps both, and later
        /// lookups only ever reach the first one.
        /// </summary>
        public void Add<T>(string componentName = "", params object[] parameters)
        {
            _registrations.Add(new SlotComponentRegistration(typeof(T), parameters.ToList(), componentName));
        }

        /// <summary>
        /// Throws if no entry has this exact type and name; the name must match as given, so the
        /// empty default does not match a registration that was stored with a null name.
        /// </summary>
        public void Remove<T>(string componentName = "")
        {
            _registrations.Remove(GetRegistration<T>(componentName));
        }

        public void Replace<TComponentToReplace, TComponent>(string componentToReplaceName = "",
            string componentName = "", params object[] parameters)
        {
            // The replacement takes over the old entry's index, so its position in the order is
            // kept while its type, name and arguments all change.
            var index = GetRegistrationIndex<TComponentToReplace>(componentToReplaceName);
            _registrations[index] = new SlotComponentRegistration(typeof(TComponent), parameters.ToList(), componentName);
        }

        public void InsertBefore<TComponent, TBeforeComponent>(string componentName = "",
            string beforeComponentName = "", params object[] parameters)
        {
            var beforeRegIndex = GetRegistrationIndex<TBeforeComponent>(beforeComponentName);
            _registrations.Insert(beforeRegIndex,
                new SlotComponentRegistration(typeof(TComponent), parameters.ToList(), componentName));
        }

        public void InsertAfter<TComponent, TAfterComponent>(string componentName = "",
            string afterComponentName = "", params object[] parameters)
        {
            var afterRegIndex = GetRegistrationIndex<TAfterComponent>(afterComponentName);
            // Inserting at index + 1 puts the new entry directly behind the target; for the list
            // [A, B], InsertAfter<X, A> gives [A, X, B].
            _registrations.Insert(afterRegIndex + 1,
                new SlotComponentRegistration(typeof(TComponent), parameters.ToList(), componentName));
        }

        public void MoveAfter<TComponent, TAfterComponent>(string componentName = "",
            string afterComponentName = "")
        {
            // The moved entry is removed before the target index is read, so the index is taken in
            // the shortened list; for [A, B, C], MoveAfter<A, C> removes A to get [B, C], finds C
            // at 1 and inserts at 2, giving [B, C, A].
            var registration = GetRegistration<TComponent>(componentName);
            _registrations.Remove(registration);
            var destinationIndex = GetRegistrationIndex<TAfterComponent>(afterComponentName);
            var adjacentIndex = System.Math.Min(_registrations.Count - 1, destinationIndex);
            _registrations.Insert(adjacentIndex + 1, registration);
        }

        public void MoveBefore<TComponent, TBeforeComponent>(string componentName = "",
            string beforeComponentName = "")
        {
            // As in MoveAfter, the index is read after the removal; for [A, B, C], MoveBefore<C,
            // A> leaves [A, B], finds A at 0 and inserts there, giving [C, A, B].
            var registration = GetRegistration<TComponent>(componentName);
            _registrations.Remove(registration);
            var destinationIndex = GetRegistrationIndex<TBeforeComponent>(beforeComponentName);
            _registrations.Insert(destinationIndex, registration);
        }

        private SlotComponentRegistration GetRegistration<T>(string componentName = "")
        {
            // The type comparison is exact, so a registration of a subclass or of an implementing
            // type does not match T, and First throws InvalidOperationException when nothing
            // matches.
            return _registrations.First(i => i.ComponentType == typeof(T) && i.ComponentName == componentName);
        }

        private int GetRegistrationIndex<T>(string componentName = "")
        {
            // IndexOf searches for the instance that the lookup just returned; the class shown
            // does not override Equals, so the comparison is by reference and gives that entry's
            // own index.
            return _registrations.IndexOf(GetRegistration<T>(componentName));
        }
    }
}
