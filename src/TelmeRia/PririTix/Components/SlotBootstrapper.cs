using System;
using System.Linq;
using Autofac;
using Autofac.Core;
using Autofac.Features.ResolveAnything;
using TelmeRia.Shared.PririTix.Components.Bootstrapper;
using TelmeRia.Slot.Components;

namespace TelmeRia.PririTix.Components
{
    /// <summary>
    /// The ordered list of components a slot is built from, kept by the game's builders, and the
    /// lifetime scope of the slot the components are resolved from. Lookups match the first
    /// unnamed registration of a type; a component type the builders list and no module registers
    /// is made in the machine's scope as it is (the builders add many such), anything else not
    /// registered throws.
    /// </summary>
    public class SlotBootstrapper : IDisposable
    {
        private ILifetimeScope _scope;
        private ILifetimeScope _machineScope;

        public SlotComponentRegistrationCollection Components { get; } = new SlotComponentRegistrationCollection();

        /// <summary>
        /// Autofac passes the scope the bootstrapper is resolved in, which is the slot's scope.
        /// </summary>
        public SlotBootstrapper(ILifetimeScope scope)
        {
            _scope = scope;
        }

        public T Resolve<T>()
        {
            return _scope.Resolve<T>();
        }

        /// <summary>
        /// From here on everything is resolved from a scope inside the slot's scope that holds the
        /// machine's registrations.
        /// </summary>
        public void LoadModule(IModule module)
        {
            _machineScope = _scope.BeginLifetimeScope(builder =>
            {
                builder.RegisterModule(module);
                builder.RegisterSource(new AnyConcreteTypeNotAlreadyRegisteredSource(t => typeof(ISlotComponent).IsAssignableFrom(t)));
            });
            _scope = _machineScope;
        }

        /// <summary>
        /// Resolves the components in the order of the list, named ones by their name. A component of the
        /// machine's scope that the list names twice (the common list's free spins popups, which a machine adds
        /// again) stands once, at its first place.
        /// </summary>
        public ISlotComponent[] ResolveComponents()
        {
            return Components.Registrations
                .Select(r => r.IsNameRegistration
                    ? _scope.ResolveNamed(r.ComponentName, r.ComponentType, r.ComponentParameterSequence)
                    : _scope.Resolve(r.ComponentType, r.ComponentParameterSequence))
                .Cast<ISlotComponent>()
                .Distinct()
                .ToArray();
        }

        /// <summary>
        /// Ends the machine's scope; the slot's own scope belongs to whoever made it.
        /// </summary>
        public void Dispose()
        {
            _machineScope?.Dispose();
        }

        /// <summary>
        /// Appends the component; the parameters go to its constructor by position.
        /// </summary>
        public SlotBootstrapper AddComponent<T>(params object[] parameters) where T : ISlotComponent
        {
            Components.Add<T>("", parameters);
            return this;
        }

        public SlotBootstrapper RemoveComponent<T>() where T : ISlotComponent
        {
            Components.Remove<T>();
            return this;
        }

        /// <summary>
        /// The new component takes the place of the old one in the order.
        /// </summary>
        public SlotBootstrapper ReplaceComponent<TComponentToReplace, TComponent>(params object[] parameters)
            where TComponentToReplace : ISlotComponent where TComponent : ISlotComponent
        {
            Components.Replace<TComponentToReplace, TComponent>("", "", parameters);
            return this;
        }

        public SlotBootstrapper InsertBefore<TComponent, TBeforeComponent>(params object[] parameters)
            where TComponent : ISlotComponent where TBeforeComponent : ISlotComponent
        {
            Components.InsertBefore<TComponent, TBeforeComponent>("", "", parameters);
            return this;
        }

        public SlotBootstrapper InsertAfter<TComponent, TAfterComponent>(params object[] parameters)
            where TComponent : ISlotComponent where TAfterComponent : ISlotComponent
        {
            Components.InsertAfter<TComponent, TAfterComponent>("", "", parameters);
            return this;
        }

        public SlotBootstrapper MoveBefore<TComponent, TBeforeComponent>()
            where TComponent : ISlotComponent where TBeforeComponent : ISlotComponent
        {
            Components.MoveBefore<TComponent, TBeforeComponent>();
            return this;
        }

        public SlotBootstrapper MoveAfter<TComponent, TAfterComponent>()
            where TComponent : ISlotComponent where TAfterComponent : ISlotComponent
        {
            Components.MoveAfter<TComponent, TAfterComponent>();
            return this;
        }
    }
}
